using System.Web;
using System.Timers;
using CP = C1.C1Report;

#if MODULE
namespace C1.Web.Dalveno.Controls.C1Report.ReportService
#else
#if CLIENTONLY
namespace C1.Web.Dalveno.Controls.C1Report.ReportService
#else
namespace C1.Web.UI.Controls.C1Report.ReportService
#endif
#endif
{
	internal class CachedWorkFile
	{
		public string FilePath;
		public CachedWorkFile(string filePath)
		{
			FilePath = filePath;
		}
	}
}
