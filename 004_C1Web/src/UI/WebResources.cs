using System.Runtime.CompilerServices;
using System.Web.UI;

// The designer's About item looks for the licensing's ProviderInfo in this assembly.
[assembly: TypeForwardedTo(typeof(C1.Util.Licensing.ProviderInfo))]

// Client scripts, styles and images that the controls put on their pages.
[assembly: WebResource("C1.Web.UI.Controls.C1Report.Resources.C1ReportViewer.js", "text/javascript")]
[assembly: WebResource("C1.Web.UI.Controls.C1Report.Resources.C1TabStrip.js", "text/javascript")]
[assembly: WebResource("C1.Web.UI.Controls.C1Report.Resources.button32x32_outline.png", "image/png")]
[assembly: WebResource("C1.Web.UI.Controls.C1Report.Resources.button32x32_search.png", "image/png")]
[assembly: WebResource("C1.Web.UI.Controls.C1Report.VisualStyles.Default.C1ReportViewer.styles.css", "text/css")]
[assembly: WebResource("C1.Web.UI.Controls.C1Report.VisualStyles.Default.C1TabStrip.styles.css", "text/css")]
[assembly: WebResource("C1.Web.UI.Controls.C1Report.VisualStyles.Default.C1MultiPage.styles.css", "text/css")]
[assembly: WebResource("C1.Web.UI.Controls.C1Report.VisualStyles.Default.C1TreeView.styles.css", "text/css")]
