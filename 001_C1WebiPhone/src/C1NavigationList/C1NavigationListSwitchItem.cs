using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Collections;

namespace C1.Web.iPhone.C1NavigationList
{
	/// <summary>
	/// Switch item of C1NavigationList control.
	/// </summary>
	[
	DefaultProperty(("Text")),
	ToolboxItem(false)
	]
	public class C1NavigationListSwitchItem : C1NavigationListItem
	{
		/// <summary>
		/// Create instance of <c>C1NavigationListSwitchItem</c> class.
		/// </summary>
		public C1NavigationListSwitchItem()
		{
		}

		/// <summary>
		/// Whether item is checked or not.
		/// </summary>
		[
		Json(true, true, false),
		DefaultValue(false),
		Layout(LayoutType.Behavior)
		]
		public virtual bool Checked
		{
			get
			{
				// A missing ViewState entry reads as false.
				return ViewState["Checked"] != null && (bool)ViewState["Checked"];
			}
			set
			{
				// Unlike the option item, the value is always written to ViewState, even when it
				// does not change, and only the notification depends on a real change.
				bool prevChecked = this.Checked;
				ViewState["Checked"] = value;
				if (prevChecked != value)
					OnItemPropertyChanged("Checked", value);
			}
		}

		/// <summary>
		/// This property is not supported by this type of item.
		/// It is only available for text items.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public override C1NavigationListItemCollection Items
		{
			get
			{
				return base.Items;
			}
		}

		/// <summary>
		/// Client side event string. Js function to be called upon item is checked or unchecked.
		/// </summary>
		[
		Category("Client Side Events"),
		Bindable(false),
		Layout(LayoutType.Behavior),
		Description("Fires on client side when item is checked/unchecked."),
		Editor("C1.Web.iPhone.Design.UITypeEditors.C1ClientHandlerUITypeEditor", typeof(System.Drawing.Design.UITypeEditor)),
		DefaultValue(""),
		Json(true, true, ""),
		ClientSideHandlerArgs("item")]
		public string OnClientCheckedChanged
		{
			get
			{
				if (ViewState["OnClientCheckedChanged"] == null)
					return String.Empty;
				return (string)ViewState["OnClientCheckedChanged"];
			}
			set
			{
				if (this.OnClientCheckedChanged != value)
				{
					ViewState["OnClientCheckedChanged"] = value;
					OnItemPropertyChanged("OnClientCheckedChanged", value);
				}
			}
		}

		/// <summary>
		/// This property is not supported by this type of item.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public override string DetailText
		{
			get
			{
				return base.DetailText;
			}
			set
			{
				base.DetailText = value;
			}
		}

		/// <summary>
		/// This property is not used and is not shown.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public override Unit DetailImageHeight
		{
			get
			{
				return base.DetailImageHeight;
			}
			set
			{
				base.DetailImageHeight = value;
			}
		}


		/// <summary>
		/// This property is not used and is not shown.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public override Unit DetailImagePaddingRight
		{
			get
			{
				return base.DetailImagePaddingRight;
			}
			set
			{
				base.DetailImagePaddingRight = value;
			}
		}


		/// <summary>
		/// This property is not used and is not shown.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public override Unit DetailImagePaddingTop
		{
			get
			{
				return base.DetailImagePaddingTop;
			}
			set
			{
				base.DetailImagePaddingTop = value;
			}
		}

		/// <summary>
		/// This property is not used and is not shown.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public override Unit DetailImageWidth
		{
			get
			{
				return base.DetailImageWidth;
			}
			set
			{
				base.DetailImageWidth = value;
			}
		}

		/// <summary>
		/// This property is not used and is not shown.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public override DetailImageVisibility DetailImageVisibility
		{
			get
			{
				return base.DetailImageVisibility;
			}
			set
			{
				base.DetailImageVisibility = value;
			}
		}

		/// <summary>
		/// This property is not used and is not shown.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public override string DetailImageUrl
		{
			get
			{
				return base.DetailImageUrl;
			}
			set
			{
				base.DetailImageUrl = value;
			}
		}

		/// <summary>
		/// List item is never editable.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public override bool AllowEdit
		{
			get
			{
				return base.AllowEdit;
			}
			set
			{
				base.AllowEdit = value;
			}
		}

		/// <summary>
		/// This property is not supported by this type of item.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public override C1.Web.iPhone.C1ViewPort.C1NavigationBarType ViewPortNavigationBarType
		{
			get
			{
				return base.ViewPortNavigationBarType;
			}
			set
			{
				base.ViewPortNavigationBarType = value;
			}
		}

		/// <summary>
		/// This property is not supported by this type of item.
		/// It is only available for normal items.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public override string ViewPortText
		{
			get
			{
				return base.ViewPortText;
			}
			set
			{
				base.ViewPortText = value;
			}
		}


		/// <summary>
		/// Occurs when checked state of switch item has changed.
		/// </summary>
		[
		Browsable(true),
		Category("Events"),
		Description("Fires when an item is checked/unchecked.  Applicable only for option and switch items.")
		]
		new public event C1NavigationListBaseEventHandler CheckedChanged;


		/// <summary>
		/// Indicate whether the given item contains server side event.
		/// Only applicable to checked/uncheced events.
		/// </summary>
		[
		Json(true, true, false),
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public bool PostBackOnCheckedChanged
		{
			get
			{
				// Exposed to the client as JSON to decide whether toggling the switch posts back.
				return (this.CheckedChanged != null);
			}
		}

		/// <summary>
		/// Render switch button, which is pretty much a <c>DIV</c>
		/// element with associated CSS class <c>C1SwitchButton</c>
		/// </summary>
		/// <param name="writer">Writer to write to.</param>
		protected override void RenderDetailTextContents(HtmlTextWriter writer)
		{
			// An empty div with class "C1SwitchButton" is written before the base detail text, so
			// the switch graphic comes from CSS alone and appears ahead of any detail text.
			writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1SwitchButton");
			writer.RenderBeginTag(HtmlTextWriterTag.Div);
			writer.RenderEndTag();

			base.RenderDetailTextContents(writer);
		}

		/// <summary>
		///  Determine css classes based on list items data.
		/// </summary>
		/// <returns>css classes for list items.</returns>
		protected override string DetermineListItemCssClasses()
		{
			string cssClasses = base.DetermineListItemCssClasses();
			if (cssClasses != "") cssClasses += " ";
			cssClasses += "C1SwitchItem";
			// "C1Checked" is emitted from the current state, so the rendered switch shows its
			// position before any client script runs.
			if (Checked)
			{
				if (cssClasses != "") cssClasses += " ";
				// The leading space together with the separator above gives a double space, which
				// browsers still read as one class boundary.
				cssClasses += " C1Checked";
			}
			return cssClasses;
		}

		/// <summary>
		/// Update properties of the item from data returned from client.
		/// This method will be invoked several times, once upon each server side event.
		/// </summary>
		/// <param name="jsonData">Data containing information about the item.</param>
		internal override void LoadPropertiesFromClientData(Hashtable jsonData)
		{
            base.LoadPropertiesFromClientData(jsonData);
            // Parent notification is suppressed while the client value is applied; _fireChangedEvent
            // must be restored to true afterwards.
            this._fireChangedEvent = false; // do not notify parents

            // A missing key counts as unchecked. Assigning without comparing is fine because the
            // setter only notifies on a real change.
            bool newChecked = jsonData["Checked"] != null && (bool)jsonData["Checked"];
            this.Checked = newChecked;

			this._fireChangedEvent = true;
		}

		/// <summary>
		/// This override only calls base and adds no behavior.
		/// </summary>
		internal override void LoadItemViewStateSkipChilds(object itemState)
		{
			base.LoadItemViewStateSkipChilds(itemState);
		}

		internal void OnCheckedChanged(C1NavigationList List)
		{
			// The list is passed as sender and this item travels in the event arguments.
			if (this.CheckedChanged != null)
				this.CheckedChanged(List, new C1NavigationListBaseEventArgs(this));
		}

	}
}
