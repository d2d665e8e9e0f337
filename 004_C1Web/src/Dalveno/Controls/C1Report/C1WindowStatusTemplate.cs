using System.Web.UI;
using System.Web.UI.WebControls;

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
	public class C1WindowStatusTemplate : ITemplate
	{
		private string _statusText;

		public C1WindowStatusTemplate(string statusText)
		{
			_statusText = statusText;
		}

		public void InstantiateIn(Control control)
		{
			Label label = new Label()
					{
						Text = _statusText
					};
			label.CssClass = "C1ReportWindow-StatusText";
			control.Controls.Add(label);
		}
	}
}
