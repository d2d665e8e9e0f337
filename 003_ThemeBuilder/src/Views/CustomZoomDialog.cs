/*
 * Shows a text box seeded through PercentageValue. When the dialog closes with OK, the accepted
 * percentage is returned in PercentageValue. OK runs Accept, which validates before closing;
 * Cancel or Escape closes with Cancel and leaves the value as it was.
 */
using System.Drawing;
using System.Windows.Forms;
using ThemeBuilder.Properties;

namespace ThemeBuilder.Views
{
    /// <summary>
    /// Takes a zoom percentage from 10 to 500 for the design view.
    /// </summary>
    internal class CustomZoomDialog : Form
    {
        private TextBox txtPercentage = new TextBox();
        /// <summary>
        /// Starts at 100, but the text box stays empty until PercentageValue is set.
        /// </summary>
        private int _percentageValue = 100;

        public CustomZoomDialog()
        {
            this.SetUpFixedDialog("Zoom", new Size(250, 90));

            this.AddLabel("Percent:", 18);

            txtPercentage.Location = new Point(80, 15);
            txtPercentage.Width = 80;
            this.Controls.Add(txtPercentage);

            Button btnOK = new Button();
            btnOK.Text = "OK";
            btnOK.Location = new Point(80, 55);
            // OK has no DialogResult of its own, so the form stays open unless Accept closes it.
            btnOK.Click += delegate { this.Accept(); };
            this.Controls.Add(btnOK);
            this.AcceptButton = btnOK;

            Button btnCancel = new Button();
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(163, 55);
            this.Controls.Add(btnCancel);
            this.CancelButton = btnCancel;
        }

        internal int PercentageValue
        {
            get { return _percentageValue; }
            set
            {
                _percentageValue = value;
                txtPercentage.Text = value.ToString();
            }
        }

        /// <summary>
        /// Closes with OK only for a whole number from 10 to 500; otherwise says so and stays open.
        /// </summary>
        internal void Accept()
        {
            int value;
            // "250" passes; "5", "501", "12.5" or empty text fail and keep the dialog open.
            if (!int.TryParse(txtPercentage.Text, out value) || value < 10 || value > 500)
            {
                MessageBox.Show(Resources.MsgShoudBetween10and500, "Foxy for ASP.NET", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The value is stored only after it is checked, so a cancelled dialog returns the
            // earlier one.
            _percentageValue = value;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
