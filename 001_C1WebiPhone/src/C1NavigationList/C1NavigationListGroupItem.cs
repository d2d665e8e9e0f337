using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.Design.WebControls;
using System.Xml.Serialization;
using System.Web.UI.HtmlControls;

namespace C1.Web.iPhone.C1NavigationList
{
	/// <summary>
	/// Group item of C1NavigationList control.
	/// </summary>
	[
	DefaultProperty(("Text")),
	ToolboxItem(false)
	]
	public class C1NavigationListGroupItem : C1NavigationListItem
	{
		/// <summary>
		/// Create instance of <c>C1NavigationListGroupItem</c> class.
		/// </summary>
		public C1NavigationListGroupItem()
		{
		}

		/// <summary>
		/// Held in a plain field rather than ViewState, so it has to be assigned again on every
		/// request, usually from markup.
		/// </summary>
		private ITemplate _itemsTemplate;

		/// <summary>
		/// Default template of all items. If this property is provided,
		/// and that item does not explicity define default template,
		/// this property will be applied for the item.
		/// </summary>
		[
		Description("If specified, this template will be applied for all items that does not have other defined templates."),
		Browsable(false),
		Bindable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		PersistenceMode(PersistenceMode.InnerProperty),
		TemplateContainer(typeof(C1NavigationListItemTemplateContainer)),
		TemplateInstance(TemplateInstance.Single)
		]
		public virtual ITemplate ItemsTemplate
		{
			get
			{
				return this._itemsTemplate;
			}
			set
			{
				this._itemsTemplate = value;
			}
		}

		/// <summary>
		/// Default template of the Item. If <c>ItemsTemplate</c> is not set, or is
		/// not in line with item type, this template is to be applied.
		/// </summary>
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)     
		]
		public override ITemplate Template
		{
			get
			{
				return base.Template;
			}
			set
			{
				base.Template = value;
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
		/// Render the beginning tag of group item.
		/// </summary>
		/// <param name="writer"></param>
		public override void RenderBeginTag(HtmlTextWriter writer)
		{
			base.RenderBeginTag(writer);
            // The span is still written when Text is empty, only hidden with display:none, so
            // client script can find a text node even for an untitled group.
            if (String.IsNullOrEmpty(this.Text))
				writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
			writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1TextNode");
			writer.RenderBeginTag(HtmlTextWriterTag.Span);
			// Text is written as given, without HTML encoding.
			writer.Write(this.Text);
			writer.RenderEndTag();
		}

		/// <summary>
		/// Determine css classes based on list items data.
		/// </summary>
		/// <returns>css classes for list items.</returns>
		protected override string DetermineListItemCssClasses()
		{
			string cssClasses = base.DetermineListItemCssClasses();
			if (cssClasses != "") cssClasses += " ";
			cssClasses += "C1GroupItem";
			// Removes the base "C1ListItem" class so group headings do not get list item styling.
			// This only matches when a space follows it, for example "C1ListItem C1GroupItem"
			// becomes "C1GroupItem".
			cssClasses = cssClasses.Replace("C1ListItem ", "");
			return cssClasses;
		}
	}
}
