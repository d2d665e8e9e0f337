using System;
using System.Windows.Forms;

namespace C1.Web.iPhone.Design
{
	/// <summary>
	/// Base of the item editor forms. While one is open as a modal dialog, isInModalMode is set,
	/// so the type editors used inside it don't switch the environment to another view.
	/// </summary>
	public class C1BaseItemEditorForm : Form
	{
		internal static bool isInModalMode;

		protected override void OnLoad(EventArgs e)
		{
			isInModalMode = Modal;
			base.OnLoad(e);
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			isInModalMode = false;
			base.OnFormClosed(e);
		}
	}
}
