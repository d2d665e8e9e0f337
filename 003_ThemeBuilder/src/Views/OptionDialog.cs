/*
 * Edits two saved options, the visual style folder and the number of recent styles, and offers
 * three actions on the main window passed in. The two fields are written to the options and saved
 * only by OK. The reset and start-page buttons act on the main window at once, so Cancel does not
 * undo them.
 */
using System.Drawing;
using System.Windows.Forms;
using ThemeBuilder.Properties;

namespace ThemeBuilder.Views
{
    /// <summary>
    /// Edits the options: the folder new styles are copied to and the length of the recent list.
    /// It also resets the quick access toolbar and the panels, and shows the start page again.
    /// </summary>
    internal class OptionDialog : Form
    {
        private FoxyVSDOptions _options;
        private FoxyVSD _foxyVSD;
        private TextBox txtVisualStylePath = new TextBox();
        private NumericUpDown numMaxRecent = new NumericUpDown();

        public OptionDialog(FoxyVSDOptions options, FoxyVSD foxyVSD)
        {
            _options = options;
            _foxyVSD = foxyVSD;

            this.SetUpFixedDialog("Options", new Size(460, 200));

            this.AddLabel("Visual style folder:", 15);
            txtVisualStylePath.Text = options.VisualStylePath;
            txtVisualStylePath.Location = new Point(150, 12);
            txtVisualStylePath.Width = 220;
            this.Controls.Add(txtVisualStylePath);
            // The Browse button sits to the right of the folder field.
            this.AddButton("Browse...", 378, 10, delegate { this.BrowseVisualStylePath(); });

            this.AddLabel("Recent visual styles:", 50);
            numMaxRecent.Minimum = 1;
            numMaxRecent.Maximum = 50;
            // NumericUpDown rejects values outside its range, so the stored count is clamped
            // first: 0 shows as 1 and 80 shows as 50.
            numMaxRecent.Value = System.Math.Max(1, System.Math.Min(50, options.MaxRecentVisualStyles));
            numMaxRecent.Location = new Point(150, 47);
            numMaxRecent.Width = 60;
            this.Controls.Add(numMaxRecent);

            this.AddButton("Reset Quick Access Toolbar", 12, 90, delegate { this.ResetQat(); }).Width = 190;
            this.AddButton("Reset Panels", 210, 90, delegate { this.ResetPanels(); }).Width = 110;
            this.AddButton("Show Start Page", 328, 90, delegate { _foxyVSD.ShowStartPage(); }).Width = 120;

            // OK closes through Accept, which also sets DialogResult.OK.
            this.AcceptButton = this.AddButton("OK", 290, 160, delegate { this.Accept(); });
            // There is no click handler; the Cancel dialog result alone closes a modal dialog.
            Button btnCancel = this.AddButton("Cancel", 373, 160, null);
            btnCancel.DialogResult = DialogResult.Cancel;
            this.CancelButton = btnCancel;
        }

        private Button AddButton(string text, int left, int top, System.EventHandler click)
        {
            Button button = new Button();
            button.Text = text;
            button.Location = new Point(left, top);
            // With a null handler the button is only added to the form.
            if (click != null)
                button.Click += click;
            this.Controls.Add(button);
            return button;
        }

        private void BrowseVisualStylePath()
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            // The folder browser opens at the folder already in the text box.
            dialog.SelectedPath = txtVisualStylePath.Text;
            if (dialog.ShowDialog() == DialogResult.OK)
                txtVisualStylePath.Text = dialog.SelectedPath;
        }

        private void ResetQat()
        {
            // The toolbar is reset only after the user answers Yes.
            if (MessageBox.Show(Resources.MsgResetQTA, "Foxy for ASP.NET", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                _foxyVSD.ResetQatItems();
        }

        private void ResetPanels()
        {
            // This uses the same Yes/No confirmation as the toolbar reset.
            if (MessageBox.Show(Resources.MsgSureToResetPanels, "Foxy for ASP.NET", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                _foxyVSD.ResetPanels();
        }

        /// <summary>
        /// Stores the entries in the options and saves them.
        /// </summary>
        internal void Accept()
        {
            // Forward slashes become backslashes, so "D:/styles" is stored as "D:\styles"; the
            // text is not checked in any other way.
            _options.VisualStylePath = txtVisualStylePath.Text.Replace('/', '\\');
            _options.MaxRecentVisualStyles = (int)numMaxRecent.Value;
            // The options are saved here rather than by the caller, before the result is set and
            // the form closes.
            _options.Save();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
