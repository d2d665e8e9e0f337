using System.Web.UI;
using System.Web.UI.WebControls;
using C1.Web.UI.Interfaces;

namespace C1.Web.UI.Controls.C1MultiPage
{
	/// <summary>
	/// How a page view appears when it is selected on the client.
	/// </summary>
	public enum PageSwitchEffect
	{
		None,
		SlideDown
	}

	/// <summary>
	/// A page of a C1MultiPage.
	/// </summary>
	public class C1PageView : Panel
	{
		public C1PageView()
		{
			this.CssClass = "C1PageView";
		}

		public string Value { get; set; }
	}

	/// <summary>
	/// Shows one of its C1PageView children, the one at SelectedIndex; the client script
	/// (C1TabStrip.js) switches it when a tab of a linked C1TabStrip is clicked.
	/// </summary>
	public class C1MultiPage : WebControl, IC1ThemeSupport
	{
		/// <summary>
		/// Made by another control of this product, which runs the licence check itself.
		/// </summary>
		public C1MultiPage(string key)
			: base(HtmlTextWriterTag.Div)
		{
			this.VisualStyle = C1ThemeHelper.EmbeddedVisualStyles[0];
			this.UseEmbeddedVisualStyles = true;
		}

		public PageSwitchEffect Animation { get; set; }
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
			writer.AddAttribute("data-animation", Animation.ToString());
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			int i = 0;
			foreach (Control c in Controls)
			{
				C1PageView view = c as C1PageView;
				if (view != null && i++ != SelectedIndex)
					view.Style[HtmlTextWriterStyle.Display] = "none";
			}
			base.RenderContents(writer);
		}
	}
}
