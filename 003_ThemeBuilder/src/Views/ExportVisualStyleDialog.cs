/*
 * Builds the export form in code and fills its style list when constructed: first the included
 * styles found under the default folder, then each custom style folder that still exists. Choosing
 * a style refills the checked list with that style's controls, all checked. Export checks that a
 * style, a control and a folder are chosen. It then hands them, with the included flag, to
 * VisualStyleExported subscribers and closes; the copying itself is left to them.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace ThemeBuilder.Views
{
    /// <summary>
    /// Picks a visual style, its controls and a folder, and raises VisualStyleExported for them;
    /// the main window then copies the style there.
    /// </summary>
    internal class ExportVisualStyleDialog : Form
    {
        private FoxyVSDOptions _options;
        private ComboBox cmbVisualStyles = new ComboBox();
        private CheckedListBox chkLstControls = new CheckedListBox();
        private TextBox txtExportPath = new TextBox();
        /// <summary>
        /// Listed name to its style folder and whether it is an included style.
        /// </summary>
        private Hashtable _visualStylePaths = new Hashtable();
        /// <summary>
        /// Keyed by the same listed names as _visualStylePaths; Export reads the boxed bool back
        /// from here.
        /// </summary>
        private Hashtable _included = new Hashtable();

        internal event VisualStyleExportedEventHandler VisualStyleExported;

        public ExportVisualStyleDialog(FoxyVSDOptions options)
        {
            _options = options;

            this.SetUpFixedDialog("Export Visual Style", new Size(420, 330));

            this.AddLabel("Visual style:", 15);
            cmbVisualStyles.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbVisualStyles.Location = new Point(100, 12);
            cmbVisualStyles.Width = 300;
            // This also fires when the constructor selects the first style, so the controls list
            // is filled before the form is shown.
            cmbVisualStyles.SelectedIndexChanged += delegate { this.LoadControls(); };
            this.Controls.Add(cmbVisualStyles);

            this.AddLabel("Controls:", 45);
            chkLstControls.Location = new Point(100, 45);
            chkLstControls.Size = new Size(300, 180);
            chkLstControls.CheckOnClick = true;
            this.Controls.Add(chkLstControls);

            this.AddLabel("Export to:", 240);
            txtExportPath.Location = new Point(100, 237);
            txtExportPath.Width = 220;
            this.Controls.Add(txtExportPath);
            Button btnBrowse = new Button();
            btnBrowse.Text = "Browse...";
            btnBrowse.Location = new Point(325, 235);
            btnBrowse.Click += delegate { this.BrowseExportPath(); };
            this.Controls.Add(btnBrowse);

            Button btnOK = new Button();
            btnOK.Text = "Export";
            btnOK.Location = new Point(240, 290);
            btnOK.Click += delegate { this.Export(); };
            this.Controls.Add(btnOK);
            this.AcceptButton = btnOK;

            Button btnCancel = new Button();
            btnCancel.Text = "Cancel";
            btnCancel.Location = new Point(325, 290);
            btnCancel.Click += delegate { this.Close(); };
            this.Controls.Add(btnCancel);
            this.CancelButton = btnCancel;

            // Included styles are added first, so on a name clash AddVisualStyle keeps the
            // included one and drops the custom folder.
            foreach (string visualStyle in FoxyVSDHelper.LoadExistingVisualStyles(options.DefaultVisualStylePath))
                this.AddVisualStyle(visualStyle, string.Format("{0}\\{1}", options.DefaultVisualStylePath, visualStyle), true);
            foreach (string visualStylePath in options.CustomVisualStyles.Keys)
                if (System.IO.Directory.Exists(visualStylePath))
                    this.AddVisualStyle(visualStylePath.Substring(visualStylePath.LastIndexOf('\\') + 1), visualStylePath, false);
            // With no styles at all, nothing is selected, the controls list stays empty and Export
            // refuses.
            if (cmbVisualStyles.Items.Count > 0)
                cmbVisualStyles.SelectedIndex = 0;
        }

        private void AddVisualStyle(string visualStyle, string path, bool included)
        {
            // Names are unique keys, so a second style with the same name is ignored rather than
            // replacing the first.
            if (_visualStylePaths.Contains(visualStyle))
                return;
            _visualStylePaths[visualStyle] = path;
            _included[visualStyle] = included;
            cmbVisualStyles.Items.Add(visualStyle);
        }

        private void LoadControls()
        {
            chkLstControls.Items.Clear();
            string visualStyle = cmbVisualStyles.SelectedItem as string;
            foreach (string control in FoxyVSDHelper.LoadExistingControls((string)_visualStylePaths[visualStyle]))
                chkLstControls.Items.Add(control, true);
        }

        private void BrowseExportPath()
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
                txtExportPath.Text = dialog.SelectedPath;
        }

        /// <summary>
        /// Raises VisualStyleExported for the checked controls and closes; with no style, control
        /// or folder chosen it says so and stays open.
        /// </summary>
        internal void Export()
        {
            string visualStyle = cmbVisualStyles.SelectedItem as string;
            ArrayList controls = new ArrayList();
            foreach (object control in chkLstControls.CheckedItems)
                controls.Add(control.ToString());
            // A path of only spaces counts as empty, and the form stays open so the entries can be
            // corrected.
            if (visualStyle == null || controls.Count == 0 || txtExportPath.Text.Trim().Length == 0)
            {
                MessageBox.Show("Choose a visual style, at least one control and a folder to export to.", "Foxy for ASP.NET", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            bool included = (bool)_included[visualStyle];
            if (VisualStyleExported != null)
                VisualStyleExported(this, new VisualStyleExportedEventArgs(visualStyle, controls, txtExportPath.Text.Replace('/', '\\'), included));
            this.Close();
        }
    }
}
