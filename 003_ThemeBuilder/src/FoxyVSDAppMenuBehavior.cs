/*
 * Runs the application menu commands to create, open, import and export visual styles, and reports
 * their results through two events. Create and export open dialogs, and this class re-raises the
 * dialogs' own events. Open and import show a folder picker, check the chosen folder with
 * GetVisualStyleInfo, and raise VisualStyleCreated tagged with the matching CustomStyleAction.
 * Handlers must be attached before a command runs, because each raise is skipped when nothing is
 * subscribed.
 */
using System;
using C1.Win.C1Ribbon;
using System.Windows.Forms;

using ThemeBuilder.Views;

namespace ThemeBuilder
{
    /// <summary>
    /// Define behavior with button click
    /// </summary>
    class FoxyVSDAppMenuBehavior
    {
        #region Define several delegates for used events
        /// <summary>
        /// Listeners subscribe here. Both events are raised only through OnVisualStyleCreated and
        /// OnVisualStyleExported.
        /// </summary>
        internal event VisualStyleCreatedEventHandler VisualStyleCreated;
        internal event VisualStyleExportedEventHandler VisualStyleExported;

        #endregion

        #region Define several public methods
        /// <summary>
        /// Create visual style
        /// </summary>
        /// <param name="options">Specifies FoxyVSD options</param>
        internal void CreateVisualStyle(FoxyVSDOptions options)
        {
            // Each call builds a new dialog. The handler is attached before the modal ShowDialog,
            // so a creation completed inside the dialog is forwarded before this method returns.
            NewVisualStyleDialog dlgNewVisualStyle = new NewVisualStyleDialog(options);
            dlgNewVisualStyle.VisualStyleCreated += new VisualStyleCreatedEventHandler(this.dlgNewVisualStyle_VisualStyleCreated);
            dlgNewVisualStyle.ShowDialog();
        }

        internal void OpenVisualStyle()
        {
            FolderBrowserDialog dlgBrowerser = new FolderBrowserDialog();
            dlgBrowerser.Description = Properties.Resources.MsgOpenVisualStyle;
            // The new-folder button is hidden because the user must pick a folder that already
            // exists.
            dlgBrowerser.ShowNewFolderButton = false;
            DialogResult result = dlgBrowerser.ShowDialog();
            if (result == DialogResult.OK)
            {
                string visualStylePath = dlgBrowerser.SelectedPath;
                string visualStyle = string.Empty;
                System.Collections.ArrayList controlNames = new System.Collections.ArrayList();
                // The path is passed by ref because GetVisualStyleInfo may rewrite it. Picking a
                // single control folder replaces it with the parent style folder's path. On false
                // the method quietly returns, and any error message has already been shown.
                if (!GetVisualStyleInfo(ref visualStylePath, out visualStyle, out controlNames))
                {
                    return;
                }
                // The style name is passed both as the original and as the current name, since
                // opening keeps the name unchanged.
                VisualStyleCreatedEventArgs eArgs = new VisualStyleCreatedEventArgs(visualStyle, visualStyle, visualStylePath, controlNames, CustomStyleAction.Open);
                this.OnVisualStyleCreated(eArgs);
            }
        }

        /// <summary>
        /// Same flow as OpenVisualStyle, except for a different picker prompt and the
        /// CustomStyleAction.Import tag on the raised event.
        /// </summary>
        internal void ImportVisualStyle()
        {
            FolderBrowserDialog dlgBrowerser = new FolderBrowserDialog();
            dlgBrowerser.Description = Properties.Resources.MsgImportVisualStyle;
            dlgBrowerser.ShowNewFolderButton = false;
            DialogResult result = dlgBrowerser.ShowDialog();
            if (result == DialogResult.OK)
            {
                string visualStylePath = dlgBrowerser.SelectedPath;
                string visualStyle = string.Empty;
                System.Collections.ArrayList controlNames = new System.Collections.ArrayList();
                if (!GetVisualStyleInfo(ref visualStylePath, out visualStyle, out controlNames))
                {
                    return;
                }
                VisualStyleCreatedEventArgs eArgs = new VisualStyleCreatedEventArgs(visualStyle, visualStyle, visualStylePath, controlNames, CustomStyleAction.Import);
                this.OnVisualStyleCreated(eArgs);
            }
        }

        /// <summary>
        /// Accepts two folder layouts and reports the style name, its root path and its control
        /// folders. Example 1: picking Blue\Button, where Button holds styles.css, gives
        /// visualStyle "Blue", the path of Blue and controls ["Button"]. Example 2: picking Blue,
        /// whose subfolders Button and Grid each hold styles.css, gives visualStyle "Blue", an
        /// unchanged path and controls ["Button","Grid"].
        /// </summary>
        private static bool GetVisualStyleInfo(ref string visualStylePath, out string visualStyle, out System.Collections.ArrayList includedControls)
        {
            System.IO.DirectoryInfo visualStyleDir = new System.IO.DirectoryInfo(visualStylePath);
            bool isVisualStyle = false;
            visualStyle = string.Empty;
            includedControls = new System.Collections.ArrayList();
            // A missing folder returns false without showing any message.
            if (!visualStyleDir.Exists)
            {
                return false;
            }

            //Check whether or not the specified visual style is valid
            foreach (System.IO.FileInfo file in visualStyleDir.GetFiles())
            {
                // The comparison is an exact, case-sensitive match, so a file named Styles.css is
                // not recognised.
                if (file.Name.Equals("styles.css"))
                {
                    isVisualStyle = true;
                    break;
                }
            }

            if (isVisualStyle)
            {
                includedControls.Add(visualStyleDir.Name);
                // A drive root has no parent. In that case visualStyle stays empty and the path is
                // left as picked.
                if (visualStyleDir.Parent != null)
                {
                    visualStyle = visualStyleDir.Parent.Name;
                    visualStylePath = visualStyleDir.Parent.FullName;
                }
            }
            else
            {
                // The picked folder itself is treated as the style, and each subfolder must be one
                // of its controls.
                visualStyle = visualStyleDir.Name;
                foreach (System.IO.DirectoryInfo childDir in visualStyleDir.GetDirectories())
                {
                    //Check whether or not the specified visual style is valid
                    includedControls.Add(childDir.Name);
                    // Reset for every child so each subfolder is judged only by its own files.
                    isVisualStyle = false;
                    foreach (System.IO.FileInfo file in childDir.GetFiles())
                    {
                        if (file.Name.Equals("styles.css"))
                        {
                            isVisualStyle = true;
                        }
                    }
                    // The first subfolder without styles.css stops the scan and rejects the whole
                    // selection. Subfolders already added to includedControls are discarded with
                    // it.
                    if (!isVisualStyle)
                    {
                        string strMsg = Properties.Resources.MsgSpecifiedControlInValid;
                        // The detailed message naming the failing folder and the style is used
                        // only when there are two or more subfolders. With a single subfolder the
                        // generic message is shown.
                        if (visualStyleDir.GetDirectories().Length > 1)
                        {
                            strMsg = string.Format(Properties.Resources.MsgSpecifiedControlInValidP, childDir.Name, visualStyle);
                        }
                        MessageBox.Show(strMsg, "Foxy for ASP.NET", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
                // Still false here only when the folder has no subfolders, because the loop
                // returns on the first invalid one. An empty or files-only folder is therefore
                // rejected with the generic message.
                if (!isVisualStyle)
                {
                    string strMsg = Properties.Resources.MsgSpecifiedControlInValid;
                    MessageBox.Show(strMsg, "Foxy for ASP.NET", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Export visual style
        /// </summary>
        /// <param name="options">Specifies FoxyVSD options</param>
        internal void ExportVisualStyle(FoxyVSDOptions options)
        {
            // Show is modeless, so this method returns at once and the export result arrives later
            // through the handler attached above.
            ExportVisualStyleDialog dlgExportVisualStyle = new ExportVisualStyleDialog(options);
            dlgExportVisualStyle.VisualStyleExported += new VisualStyleExportedEventHandler(this.dlgExportVisualStyle_VisualStyleExported);
            dlgExportVisualStyle.Show();
        }
        #endregion

        #region Define several event handlers

        /// <summary>
        /// Re-raises the dialog's export with this object as sender, so listeners never see the
        /// dialog itself.
        /// </summary>
        private void dlgExportVisualStyle_VisualStyleExported(object sender, VisualStyleExportedEventArgs eArgs)
        {
            this.OnVisualStyleExported(eArgs);
        }

        /// <summary>
        /// Forwards a creation from the new-style dialog through the same event that open and
        /// import use.
        /// </summary>
        private void dlgNewVisualStyle_VisualStyleCreated(object sender, VisualStyleCreatedEventArgs eArgs)
        {
            this.OnVisualStyleCreated(eArgs);
        }

        private void OnVisualStyleCreated(VisualStyleCreatedEventArgs eArgs)
        {
            // The null check skips raising when no handler is attached, which would otherwise
            // throw.
            if (VisualStyleCreated != null)
            {
                VisualStyleCreated(this, eArgs);
            }
        }

        private void OnVisualStyleExported(VisualStyleExportedEventArgs eArgs)
        {
            if (VisualStyleExported != null)
            {
                VisualStyleExported(this, eArgs);
            }
        }
        #endregion
    }
}
