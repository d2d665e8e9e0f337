using System.Web.UI;
using System.Web.UI.WebControls;
using C1.Web.UI.Interfaces;

namespace C1.Web.UI.Controls.C1TreeView
{
	/// <summary>
	/// A tree of nested lists; its nodes are added on the client into the list it renders
	/// (the report viewer's outline fills it).
	/// </summary>
	public class C1TreeView : WebControl, IC1ThemeSupport
	{
		/// <summary>
		/// Made by another control of this product, which runs the licence check itself.
		/// </summary>
		public C1TreeView(string key)
			: base(HtmlTextWriterTag.Div)
		{
			this.VisualStyle = C1ThemeHelper.EmbeddedVisualStyles[0];
			this.UseEmbeddedVisualStyles = true;
		}

		public string[] EmbeddedVisualStyles { get { return C1ThemeHelper.EmbeddedVisualStyles; } }
		public bool UseEmbeddedVisualStyles { get; set; }
		public string VisualStyle { get; set; }
		public string VisualStylePath { get; set; }

		protected override void OnPreRender(System.EventArgs e)
		{
			base.OnPreRender(e);
			C1ThemeHelper.RegisterStyleSheet(this, this);
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1TreeViewNodes");
			writer.RenderBeginTag(HtmlTextWriterTag.Ul);
			writer.RenderEndTag();
		}
	}
}
