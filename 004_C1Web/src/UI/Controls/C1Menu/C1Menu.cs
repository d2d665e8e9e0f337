using System.Web.UI.WebControls;

namespace C1.Web.UI.Controls.C1Menu
{
	/// <summary>
	/// The menu control of this assembly. The localizer names it only to find the assembly
	/// that holds the controls' string resources; it has no menu members of its own.
	/// </summary>
	public class C1Menu : WebControl
	{
	}
}
