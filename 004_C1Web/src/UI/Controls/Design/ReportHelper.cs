using System.Web.UI;
using System.Web.UI.WebControls;
using System.Security.Permissions;

using System.ComponentModel.Design;
using System.ComponentModel;
using C1.Web.UI.Controls.Design;
using System.Web.UI.Design;

namespace C1.Web.UI.Controls.Design
{
	internal class ReportHelper
	{
		//seems to work around the fact that ctx.PropertyDescriptor.GetValue
		//will throw an exception when the context value is a C1ReportViewerActionList
		internal static C1.Web.UI.Controls.C1Report.C1ReportViewer GetReportViewer(ITypeDescriptorContext ctx)
		{
			// Resolves the viewer whether the edit comes from the property grid, which sets
			// Instance to the viewer, or from the task panel, where the owner is the action list.
			if (ctx == null)
				return null;

			object ctxVal = ctx.Instance;
			if (ctxVal is ICustomTypeDescriptor)
				ctxVal = ((ICustomTypeDescriptor)ctxVal).GetPropertyOwner(ctx.PropertyDescriptor);

			C1.Web.UI.Controls.C1Report.C1ReportViewer rptViewer = ctxVal as C1.Web.UI.Controls.C1Report.C1ReportViewer;

			//edit from the shortcut menu will set Instance
			if (ctxVal is C1.Web.UI.Controls.C1Report.C1ReportViewer)
				rptViewer = (C1.Web.UI.Controls.C1Report.C1ReportViewer)ctxVal;

			//edit from the action list will set PropertyDescriptor
			if (ctxVal is C1ReportViewerActionList)
				rptViewer = ((C1ReportViewerActionList)ctxVal)._reportViewer;

			// Returns null when the owner is neither a viewer nor the viewer's action list.
			return rptViewer;
		}
	}
}
