using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.UI;
using System.ComponentModel;
using System.Web.UI.WebControls;

namespace C1.Web.iPhone.C1NavigationList
{
	/// <summary>
	/// Option item of C1NavigationList control.
	/// </summary>
	[
	DefaultProperty(("Text"))
	]
	[ToolboxItem(false)]
	public class C1NavigationListOptionItem : C1NavigationListItem
	{
		/// <summary>
		/// Create instance of <c>C1NavigationListOptionItem</c> class.
		/// </summary>
		public C1NavigationListOptionItem()
		{
		}

		/// <summary>
		/// Whether item is checked or not. Only one option item can 
		/// be checked per C1NavigationList control.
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
				// A missing ViewState entry reads as false, so an item that was never set is
				// unchecked without storing a default.
				return ViewState["Checked"] != null && (bool)ViewState["Checked"];
			}
			set
			{
				// Only a real change stores the value, unchecks siblings and raises the
				// notification; setting the same value again does nothing.
				if (this.Checked != value)
				{
					ViewState["Checked"] = value;
					// Unchecking does not touch siblings, so clearing the checked item can leave
					// no option in the group checked.
					if (value)
						UncheckSiblings(this.UniqueID);
					// Siblings are unchecked before this item reports its own change, so their
					// notifications come first.
					OnItemPropertyChanged("Checked", value);
				}
			}
		}

		/// <summary>
		/// Alignment of check icon.
		/// </summary>
		[
		DefaultValue(C1CheckIconPosition.Right),
		NotifyParentProperty(true),
		Layout(LayoutType.Appearance)
		]
		public virtual C1CheckIconPosition CheckIconPosition
		{
			get
			{
				if (ViewState["CheckIconPosition"] != null)
					return (C1CheckIconPosition)ViewState["CheckIconPosition"];
				return C1CheckIconPosition.Right;
			}
			set
			{
				if (this.CheckIconPosition != value)
				{
					ViewState["CheckIconPosition"] = value;
					OnItemPropertyChanged("CheckIconPosition", value);
				}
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
		/// Occurs when checked state of option item has changed.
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
		EditorBrowsable(EditorBrowsableState.Never),
		]
		public bool PostBackOnCheckedChanged
		{
			get
			{
				// Sent to the client as JSON so that a postback happens only when a server handler
				// is attached.
				return (this.CheckedChanged != null);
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
		/// Determine css classes based on list items data.
		/// </summary>
		/// <returns>css classes for list items.</returns>
		protected override string DetermineListItemCssClasses()
		{
			// Classes are appended with a space between them, so base classes come first and the
			// result never starts with a space when base returns an empty string.
			string cssClasses = base.DetermineListItemCssClasses();
			if (cssClasses != "") cssClasses += " ";
			cssClasses += "C1OptionItem";
			if (this.CheckIconPosition == C1CheckIconPosition.Left)
			{
				if (cssClasses != "") cssClasses += " ";
				// The leading space here plus the separator above leaves a double space in the
				// class string; browsers split classes on any whitespace, so the result still
				// parses.
				cssClasses += " C1CheckIconAtLeft";
			}
			if (this.Checked)
			{
				if (cssClasses != "") cssClasses += " ";
				cssClasses += " C1Checked";
			}
			return cssClasses;
		}

		/// <summary>
		/// Render entire text element, including text, images, or list.
		/// </summary>
		/// <param name="writer"></param>
		protected override void Render(HtmlTextWriter writer)
		{
			// Siblings are unchecked again at render time so that the markup shows a single
			// checked option even if several were set checked out of order, for example by loading
			// state.
			if (this.Checked)
				UncheckSiblings(this.UniqueID);
			base.Render(writer);
		}

		/// <summary>
		/// Update properties of the item from data returned from client.
		/// This method will be invoked several times, once upon each server side event.
		/// </summary>
		/// <param name="jsonData">Data containing information about the item.</param>
		internal override void LoadPropertiesFromClientData(Hashtable jsonData)
		{
            base.LoadPropertiesFromClientData(jsonData);
            // With _fireChangedEvent cleared, the Checked setter below changes state without notifying
            // parents; it must be set back to true afterwards, or later changes would stay silent.
            this._fireChangedEvent = false; // do not notify parents

            // A missing "Checked" key in the client data means unchecked, not left as it was.
            bool newChecked = jsonData["Checked"] != null && (bool)jsonData["Checked"];
            if (this.Checked != newChecked)
                this.Checked = newChecked;

			this._fireChangedEvent = true;
		}

		/// <summary>
		/// Walks every item from FirstSibling through NextSibling, skipping this item by UniqueID;
		/// only option items are cleared, so switch and text items in the same group keep their
		/// state.
		/// </summary>
		private void UncheckSiblings(string uniqueId)
		{
			C1NavigationListItem sibling = this.FirstSibling;
			while (sibling != null)
			{
				if (sibling.UniqueID != uniqueId)
				{
					if (sibling is C1NavigationListOptionItem)
						((C1NavigationListOptionItem)sibling).Checked = false;
				}
				sibling = sibling.NextSibling;
			}
		}

		internal void OnCheckedChanged(C1NavigationList List)
		{
			// Raised only when a server handler is attached, the same condition that
			// PostBackOnCheckedChanged reports to the client.
			if (this.CheckedChanged != null)
				this.CheckedChanged(List, new C1NavigationListBaseEventArgs(this));
		}
	}
}
