using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using C1.Util.Licensing;

namespace C1.Web.iPhone
{
	internal partial class LicResolver
	{
		/// <summary>
		/// The designers' About action: shows the product, the control, the assembly version and
		/// whether the control found a licence, through the designer host's message service when
		/// the control is sited in one.
		/// </summary>
		internal static void ShowVersion(object component)
		{
			Type type = component.GetType();
			AssemblyName assembly = type.Assembly.GetName();
			C1ProductInfoAttribute product = (C1ProductInfoAttribute)Attribute.GetCustomAttribute(type.Assembly, typeof(C1ProductInfoAttribute));
			C1ThemeableControl control = component as C1ThemeableControl;

			string text = (product != null ? product.ProductCode : assembly.Name) + Environment.NewLine
				+ type.Name + " " + assembly.Version + Environment.NewLine
				+ (control != null && control.IsLicensed ? "Licensed." : "No valid licence was found.");
			string caption = "About " + type.Name;

			ISite site = component is IComponent ? ((IComponent)component).Site : null;
			IUIService ui = site != null ? site.GetService(typeof(IUIService)) as IUIService : null;
			if (ui != null)
				ui.ShowMessage(text, caption);
			else
				MessageBox.Show(text, caption);
		}
	}
}
