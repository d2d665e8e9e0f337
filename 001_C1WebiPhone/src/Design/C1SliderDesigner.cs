using System.Web.UI.Design;

namespace C1.Web.iPhone.Design
{
	/// <summary>
	/// Designer for C1Slider: the design surface shows the slider as its own design-mode rendering
	/// draws it, with the visual style's design-time style sheet.
	/// </summary>
	public class C1SliderDesigner : ControlDesigner
	{
		public override string GetDesignTimeHtml()
		{
			return VSDesignerHelperMethods.GetDesignTimeHtml(this);
		}
	}
}
