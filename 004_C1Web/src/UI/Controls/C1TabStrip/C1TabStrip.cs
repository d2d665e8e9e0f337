using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using C1.Web.UI.Interfaces;

namespace C1.Web.UI.Controls.C1TabStrip
{
	/// <summary>
	/// The side of the tabs on which their strip joins the pages.
	/// </summary>
	public enum TabDirection
	{
		Top,
		Bottom
	}

	/// <summary>
	/// A tab of a C1TabStrip: an image and the value of the page it opens.
	/// </summary>
	public class C1Tab
	{
		public string ID { get; set; }
		public string ImageUrl { get; set; }
		public string Value { get; set; }
	}

	/// <summary>
	/// A row of tabs; a click on a tab selects it and the page view of the same index in the
	/// C1MultiPage named by MultiPageID (client script C1TabStrip.js).
	/// </summary>
	public class C1TabStrip : WebControl, IC1ThemeSupport
	{
		private List<C1Tab> _tabs = new List<C1Tab>();

		/// <summary>
		/// Made by another control of this product, which runs the licence check itself.
		/// </summary>
		public C1TabStrip(string key)
			: base(HtmlTextWriterTag.Div)
		{
			this.CssClass = "C1TabStrip";
			this.VisualStyle = C1ThemeHelper.EmbeddedVisualStyles[0];
			this.UseEmbeddedVisualStyles = true;
		}

		public List<C1Tab> Tabs { get { return _tabs; } }
		public TabDirection Direction { get; set; }
		public string MultiPageID { get; set; }
		public int SelectedIndex { get; set; }

		public string[] EmbeddedVisualStyles { get { return C1ThemeHelper.EmbeddedVisualStyles; } }
		public bool UseEmbeddedVisualStyles { get; set; }
		public string VisualStyle { get; set; }
		public string VisualStylePath { get; set; }

		protected override void OnPreRender(System.EventArgs e)
		{
			base.OnPreRender(e);
			C1ThemeHelper.RegisterStyleSheet(this, this);
			Page.ClientScript.RegisterClientScriptResource(typeof(C1ThemeHelper), C1ThemeHelper.ResourcePrefix + "Resources.C1TabStrip.js");
		}

		protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
			base.AddAttributesToRender(writer);
			writer.AddAttribute("data-direction", Direction.ToString());
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			for (int i = 0; i < _tabs.Count; i++)
			{
				C1Tab tab = _tabs[i];
				writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ClientID + "_" + tab.ID);
				writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1Tab" + (i == SelectedIndex ? " C1Selected" : ""));
				writer.AddAttribute("data-value", tab.Value);
				writer.RenderBeginTag(HtmlTextWriterTag.Span);
				if (!string.IsNullOrEmpty(tab.ImageUrl))
				{
					writer.AddAttribute(HtmlTextWriterAttribute.Src, ResolveClientUrl(tab.ImageUrl));
					writer.AddAttribute(HtmlTextWriterAttribute.Alt, tab.Value);
					writer.AddAttribute(HtmlTextWriterAttribute.Title, tab.Value);
					writer.RenderBeginTag(HtmlTextWriterTag.Img);
					writer.RenderEndTag();
				}
				writer.RenderEndTag();
			}

			Control multiPage = string.IsNullOrEmpty(MultiPageID) || NamingContainer == null ? null : NamingContainer.FindControl(MultiPageID);
			writer.AddAttribute(HtmlTextWriterAttribute.Type, "text/javascript");
			writer.RenderBeginTag(HtmlTextWriterTag.Script);
			writer.Write("C1TabStrip_init('" + ClientID + "','" + (multiPage == null ? "" : multiPage.ClientID) + "');");
			writer.RenderEndTag();
		}
	}
}
