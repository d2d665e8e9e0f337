using System.ComponentModel.Design;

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
#if !EXTENDER
	internal class C1ReportSerializer : C1.Web.UI.C1BaseSerializer<C1ReportViewer, object, object>
	{
		public C1ReportSerializer(object serializableObject)
			: base(serializableObject)
		{}

		public C1ReportSerializer(IComponentChangeService componentChangeService, object serializableObject)
			: base(componentChangeService, serializableObject)
		{ }
	}
#endif
}
