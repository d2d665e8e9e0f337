using System.Web.UI.WebControls;
using System.Web.UI.Design;
using System.Web.UI.Design.WebControls;

namespace C1.Web.iPhone.Design
{
	/// <summary>
	/// Designer for C1Dialog: the design surface shows the dialog and its content template as its
	/// own design-mode rendering draws it, with the visual style's design-time style sheet.
	/// </summary>
	public class C1DialogDesigner : CompositeControlDesigner
	{
		public override string GetDesignTimeHtml()
		{
			// Rebuilds the content panel first, so a changed Content template shows.
			((ICompositeControlDesignerAccessor)Component).RecreateChildControls();
			return VSDesignerHelperMethods.GetDesignTimeHtml(this);
		}
	}
}
