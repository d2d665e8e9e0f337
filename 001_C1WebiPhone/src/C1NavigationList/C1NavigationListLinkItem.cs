using System.ComponentModel;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.Design;

namespace C1.Web.iPhone.C1NavigationList
{
	/// <summary>
	/// Item of C1NavigationList control that opens a URL.
	/// </summary>
	[
	DefaultProperty(("Text")),
	ToolboxItem(false)
	]
	public class C1NavigationListLinkItem : C1NavigationListItem
	{
		/// <summary>
		/// Create instance of <c>C1NavigationListLinkItem</c> class.
		/// </summary>
		public C1NavigationListLinkItem()
		{
		}

		/// <summary>
		/// Gets or sets the URL that the item opens.
		/// </summary>
		[Json(true, true, "")]
		[UrlProperty]
		[Editor(typeof(UrlEditor), typeof(UITypeEditor))]
		[Category("Behavior")]
		[DefaultValue("")]
		[Description("Gets or sets the URL that the item opens.")]
		[Layout(LayoutType.Behavior)]
		public virtual string NavigateUrl
		{
			get
			{
				if (ViewState["NavigateUrl"] != null)
					return (string)ViewState["NavigateUrl"];
				return string.Empty;
			}
			set
			{
				if (this.NavigateUrl != value)
				{
					ViewState["NavigateUrl"] = value;
					OnItemPropertyChanged("NavigateUrl", value);
				}
			}
		}

		/// <summary>
		/// Wraps the text of the item in a link to <see cref="NavigateUrl"/>.
		/// </summary>
		protected override void RenderTextContainer(HtmlTextWriter writer)
		{
			writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1Link");
			writer.AddAttribute(HtmlTextWriterAttribute.Href, ResolveClientUrl(NavigateUrl));
			writer.RenderBeginTag(HtmlTextWriterTag.A);
			base.RenderTextContainer(writer);
			writer.RenderEndTag();
		}

		/// <summary>
		/// Determine css classes based on list items data.
		/// </summary>
		protected override string DetermineListItemCssClasses()
		{
			return base.DetermineListItemCssClasses() + " C1LinkItem";
		}
	}
}
