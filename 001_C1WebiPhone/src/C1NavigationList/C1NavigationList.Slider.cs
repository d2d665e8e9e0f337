using System.Web.UI;

namespace C1.Web.iPhone.C1NavigationList
{
	public partial class C1NavigationList
	{
		/// <summary>
		/// Registers the style sheet of the sliders in the items' templates in the list's
		/// visual style.
		/// </summary>
		partial void RegisterSliderStyleSheet()
		{
			if (ContainsSlider(this))
				C1Slider.C1Slider.RegisterRunTimeStyleSheet(ThemeHelper, this, Page);
		}

		private static bool ContainsSlider(Control control)
		{
			foreach (Control child in control.Controls)
				if (child is C1Slider.C1Slider || ContainsSlider(child))
					return true;
			return false;
		}
	}
}
