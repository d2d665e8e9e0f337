/*
 * Template for a toolbar label. Each InstantiateIn adds a span classed "C1Label" plus the given
 * class, with the content written as markup through InnerHtml.
 */
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace C1.Web.UI.Controls.C1Report.UI
{
	public class C1ToolBarLabelTemplate : ITemplate
	{
		private string _htmlContent;
		private string _labelClass;

		public C1ToolBarLabelTemplate(string htmlContent, string labelClass)
			: base()
		{
			_htmlContent = htmlContent;
			_labelClass = labelClass;
		}

		public void InstantiateIn(System.Web.UI.Control control)
		{
			HtmlGenericControl label = new HtmlGenericControl();
			label.Attributes["class"] = "C1Label " + this._labelClass;
			label.InnerHtml = this._htmlContent;
			control.Controls.Add(label);
		}
	}
}
