using System.Web.UI.Design;

namespace C1.Web.iPhone.Design
{
	/// <summary>
	/// Designer for C1CoverFlow: the design surface shows the covers as its own design-mode
	/// rendering draws it, with the visual style's design-time style sheet.
	/// </summary>
	public class C1CoverFlowDesigner : ControlDesigner
	{
		public override string GetDesignTimeHtml()
		{
			return VSDesignerHelperMethods.GetDesignTimeHtml(this);
		}
	}
}
