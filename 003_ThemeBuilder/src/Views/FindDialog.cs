/*
 * Builds a small tool window that searches the code view of its owner. The owner must be the main
 * window, because the text box is looked up through Owner on every search. Each Find Next
 * continues after the current selection and moves the selection to the match, so repeated clicks
 * walk forward through the text without wrapping. ReplaceDialog reuses the fields and FindNext.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ThemeBuilder.Properties;

namespace ThemeBuilder.Views
{
    /// <summary>
    /// Finds text in the main window's active code view, from the caret on, and selects it. Hidden
    /// is raised when the dialog closes.
    /// </summary>
    internal class FindDialog : Form
    {
        protected TextBox txtFind = new TextBox();
        protected CheckBox chkMatchCase = new CheckBox();
        protected Button btnFindNext = new Button();

        internal event EventHandler Hidden;

        public FindDialog()
        {
            this.Text = "Find";
            // This is a tool window with its own frame, so SetUpFixedDialog is not used here.
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(380, 110);

            this.AddLabel("Find what:", 15);
            txtFind.Location = new Point(95, 12);
            txtFind.Width = 180;
            this.Controls.Add(txtFind);

            chkMatchCase.Text = "Match case";
            chkMatchCase.Location = new Point(12, 75);
            this.Controls.Add(chkMatchCase);

            btnFindNext.Text = "Find Next";
            btnFindNext.Location = new Point(290, 10);
            btnFindNext.Width = 80;
            btnFindNext.Click += delegate { this.FindNext(); };
            this.Controls.Add(btnFindNext);
            this.AcceptButton = btnFindNext;

            Button btnClose = new Button();
            btnClose.Text = "Close";
            btnClose.Location = new Point(290, 75);
            btnClose.Width = 80;
            btnClose.Click += delegate { this.Close(); };
            this.Controls.Add(btnClose);
            this.CancelButton = btnClose;
        }

        /// <summary>
        /// The code view of the main window that owns the dialog, or null.
        /// </summary>
        protected RichTextBox TextBox
        {
            get
            {
                // The owner is read on each call, so the search follows whichever code view is
                // active at that moment.
                FoxyVSD owner = this.Owner as FoxyVSD;
                return owner == null ? null : owner.ActiveRichTextBox;
            }
        }

        protected RichTextBoxFinds FindOptions
        {
            // Without Match case, the search ignores case.
            get { return chkMatchCase.Checked ? RichTextBoxFinds.MatchCase : RichTextBoxFinds.None; }
        }

        /// <summary>
        /// Selects the next match after the selection; false, after a message, when there is none.
        /// </summary>
        internal bool FindNext()
        {
            RichTextBox rtb = this.TextBox;
            if (rtb == null || txtFind.Text.Length == 0)
                return false;
            // The search begins just past the selection. With 3 characters selected from index 10,
            // it starts at 13, so the current match is not found again.
            int start = rtb.SelectionStart + rtb.SelectionLength;
            // At the very end of the text no search is made, and the result counts as not found.
            int index = start < rtb.TextLength ? rtb.Find(txtFind.Text, start, this.FindOptions) : -1;
            if (index < 0)
            {
                MessageBox.Show(string.Format(Resources.MsgCannotFindText, txtFind.Text), "Foxy for ASP.NET", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            rtb.Select(index, txtFind.Text.Length);
            rtb.ScrollToCaret();
            return true;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Hidden is raised after the base handling, however the dialog is closed.
            base.OnFormClosed(e);
            if (Hidden != null)
                Hidden(this, EventArgs.Empty);
        }
    }
}
