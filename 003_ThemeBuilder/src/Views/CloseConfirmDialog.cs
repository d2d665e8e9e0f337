/*
 * Builds a fixed dialog with the question and three buttons. Each button's DialogResult closes the
 * form and tells the caller from ShowDialog whether to save, discard or keep the styles open;
 * Escape counts as Cancel.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ThemeBuilder.Views
{
    /// <summary>
    /// Asks whether unsaved visual styles are saved before they are closed: Yes saves, No discards,
    /// Cancel keeps them open.
    /// </summary>
    internal class CloseConfirmDialog : Form
    {
        public CloseConfirmDialog()
        {
            this.SetUpFixedDialog("Foxy for ASP.NET", new Size(360, 110));

            Label message = new Label();
            message.Text = "Some visual styles have unsaved changes. Save them before closing?";
            message.Location = new Point(12, 15);
            message.Size = new Size(336, 40);
            this.Controls.Add(message);

            // The buttons share one row at y 72, 85 px apart.
            this.AddButton("&Yes", DialogResult.Yes, 105);
            this.AddButton("&No", DialogResult.No, 190);
            // AddButton returns the button so Cancel can also be bound to Escape.
            this.CancelButton = this.AddButton("Cancel", DialogResult.Cancel, 275);
        }

        private Button AddButton(string text, DialogResult result, int left)
        {
            Button button = new Button();
            button.Text = text;
            button.DialogResult = result;
            button.Location = new Point(left, 72);
            this.Controls.Add(button);
            return button;
        }
    }
}
