/*
 * Converts the viewer's ReportName to and from text at design time, and offers a fixed drop-down
 * of report names read from the viewer's current file. A localized "(none)" entry stands for null.
 * The viewer comes from ReportHelper, which works whether the context is the control or its action
 * list. Without a viewer, the code falls back to StringConverter.
 */
using System;
using System.Text;

using System.Web.UI;
using System.Data;

using System.ComponentModel;
using System.Globalization;
using System.ComponentModel.Design;
using System.Web.UI.Design;
using System.Windows.Forms;
using C1.Web.UI.Controls.C1Report;
using C1.Web.UI.Controls.Localization;

namespace C1.Web.UI.Controls.Design
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class SubreportFieldConverter : StringConverter
	{
		static string _strNull = C1Localizer.GetString("(none)");

		public override bool CanConvertFrom(ITypeDescriptorContext ctx, Type type)
		{
			return type == typeof(string) || base.CanConvertFrom(ctx, type);
		}

		public override object ConvertFrom(ITypeDescriptorContext ctx, CultureInfo ci, object value)
		{
			string strVal = value as string;
			if (strVal == null)
				return base.ConvertFrom(ctx, ci, value);

			if (strVal == _strNull)
				return null;

			C1ReportViewer viewer = ReportHelper.GetReportViewer(ctx);
			if (viewer == null)
				return base.ConvertFrom(ctx, ci, value);

			return base.ConvertFrom(ctx, ci, value);
		}

		public override bool CanConvertTo(ITypeDescriptorContext ctx, Type type)
		{
			return type == typeof(string) || base.CanConvertTo(ctx, type);
		}

		public override object ConvertTo(ITypeDescriptorContext ctx, CultureInfo ci, object value, Type type)
		{
			if (type == typeof(string))
			{
				if (value == null)
					return _strNull;

				// A report object or a viewer is shown as its ReportName. Other values fall
				// through to the base conversion.
				if (value is C1.C1Report.C1Report)
					return ((C1.C1Report.C1Report)value).ReportName;

				if (value is C1ReportViewer)
					return ((C1ReportViewer)value).ReportName;
			}

			return base.ConvertTo(ctx, ci, value, type);
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext ctx)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext ctx)
		{
			// Exclusive, so the property grid accepts only names from the list.
			return true;
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext ctx)
		{
			C1ReportViewer viewer = ReportHelper.GetReportViewer(ctx);
			if (viewer == null)
				return base.GetStandardValues(ctx);

			// Lists the reports in the file named by the viewer's FileName, so changing FileName
			// changes the choices.
			return new StandardValuesCollection(viewer.GetReportList(viewer.FileName));
		}
	}
}
