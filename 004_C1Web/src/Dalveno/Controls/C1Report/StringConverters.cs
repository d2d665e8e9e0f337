using System.Web.UI.Design;
using System.ComponentModel;
#if MODULE
namespace C1.Web.Dalveno.Controls.C1Report
#else
#if CLIENTONLY
namespace C1.Web.Dalveno.Controls.C1Report
#else
namespace C1.Web.UI.Controls.C1Report
#endif
#endif
{
	internal abstract class StringListConverter : System.ComponentModel.StringConverter
	{
		protected System.ComponentModel.TypeConverter.StandardValuesCollection _common;
		protected bool _exclusive;

		protected void SetList(bool exclusive, string[] values)
		{
			_common = new StandardValuesCollection(values);
			_exclusive = exclusive;
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext ctx) { return _common != null; }
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext ctx) { return _exclusive; }
		public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext ctx) { return _common; }
	}

	internal class ZoomValueConverter : StringListConverter
	{
		public ZoomValueConverter()
		{
			SetList(false, new string[] { "10%", "25%", "50%", "75%", "100%", "125%", "150%", "200%", "400%", "Actual Size", "Fit Page", "Fit Width" });
		}
	}
}
