/*
 * Gives the dialogs built in code a shared frame and label style, as extension methods on Form.
 * SetUpFixedDialog fixes the title, border, placement and size, and AddLabel puts an auto-sized
 * label at the left edge at the given top.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ThemeBuilder.Views
{
    /// <summary>
    /// The layout the code-built dialogs share: a fixed dialog frame and left-aligned labels.
    /// </summary>
    internal static class DialogLayout
    {
        internal static void SetUpFixedDialog(this Form dialog, string title, Size clientSize)
        {
            dialog.Text = title;
            dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
            dialog.MaximizeBox = false;
            dialog.MinimizeBox = false;
            dialog.ShowInTaskbar = false;
            dialog.StartPosition = FormStartPosition.CenterParent;
            dialog.ClientSize = clientSize;
        }

        internal static void AddLabel(this Form dialog, string text, int top)
        {
            Label label = new Label();
            label.Text = text;
            label.AutoSize = true;
            // Left is always 12 pixels, so callers place their input fields further right, at the
            // same top or a few pixels above it.
            label.Location = new Point(12, top);
            dialog.Controls.Add(label);
        }
    }
}
