/*
 * Extends the find window with a replacement field and two buttons, reusing its search box, Match
 * case box and FindNext. Replace works one match at a time and relies on FindNext having selected
 * it. ReplaceAll works on its own, from the start of the text to its end.
 */
using System.Drawing;
using System.Windows.Forms;
using ThemeBuilder.Properties;

namespace ThemeBuilder.Views
{
    /// <summary>
    /// Find with replacing: Replace swaps the selected match and finds the next, Replace All swaps
    /// every match and says how many.
    /// </summary>
    internal class ReplaceDialog : FindDialog
    {
        private TextBox txtReplace = new TextBox();

        public ReplaceDialog()
        {
            this.Text = "Replace";
            this.ClientSize = new Size(380, 140);
            // The window is taller here, so Match case and the inherited Close button move down to
            // make room for the new row.
            chkMatchCase.Location = new Point(12, 105);

            this.AddLabel("Replace with:", 45);
            txtReplace.Location = new Point(95, 42);
            txtReplace.Width = 180;
            this.Controls.Add(txtReplace);

            Button btnReplace = new Button();
            btnReplace.Text = "Replace";
            btnReplace.Location = new Point(290, 40);
            btnReplace.Width = 80;
            btnReplace.Click += delegate { this.Replace(); };
            this.Controls.Add(btnReplace);

            Button btnReplaceAll = new Button();
            btnReplaceAll.Text = "Replace All";
            btnReplaceAll.Location = new Point(290, 70);
            btnReplaceAll.Width = 80;
            btnReplaceAll.Click += delegate { this.ReplaceAll(); };
            this.Controls.Add(btnReplaceAll);
            ((Control)this.CancelButton).Location = new Point(290, 105);
        }

        internal void Replace()
        {
            RichTextBox rtb = this.TextBox;
            if (rtb == null)
                return;
            bool matchCase = chkMatchCase.Checked;
            // Only a selection equal to the search text is replaced, ignoring case unless Match
            // case is on. The first click with nothing selected just finds the first match after
            // the caret.
            if (rtb.SelectionLength > 0 && string.Compare(rtb.SelectedText, txtFind.Text, !matchCase) == 0)
                rtb.SelectedText = txtReplace.Text;
            this.FindNext();
        }

        internal int ReplaceAll()
        {
            RichTextBox rtb = this.TextBox;
            if (rtb == null || txtFind.Text.Length == 0)
                return 0;
            int count = 0;
            int index = rtb.Find(txtFind.Text, 0, this.FindOptions);
            while (index >= 0)
            {
                rtb.Select(index, txtFind.Text.Length);
                rtb.SelectedText = txtReplace.Text;
                count++;
                // The next search starts after the inserted text. Replacing "ab" with "xaby" at
                // index 5 resumes at 9, so the "ab" inside the replacement is not matched again.
                int next = index + txtReplace.Text.Length;
                index = next < rtb.TextLength ? rtb.Find(txtFind.Text, next, this.FindOptions) : -1;
            }
            // The count is shown and also returned, including when it is 0.
            MessageBox.Show(string.Format(Resources.MsgReplaced, count), "Foxy for ASP.NET", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return count;
        }
    }
}
