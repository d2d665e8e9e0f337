/*
 * Builds three sliders and a Colorize box. Every slider move or box change copies the three slider
 * values into ImageProcessing's static settings and raises HSLChanged so a listener can redraw.
 * The values live in ImageProcessing, not in the dialog, so they take effect while the dialog is
 * still open. IsColorized lets the caller read the box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ThemeBuilder.Utilities;

namespace ThemeBuilder.Views
{
    /// <summary>
    /// Sets the hue, saturation and lightness that ImageProcessing applies to a style's images and
    /// colours, or with Colorize the single hue they all take. Each change raises HSLChanged so the
    /// preview is filtered again.
    /// </summary>
    internal class HSLDialog : Form
    {
        private TrackBar tbHue = new TrackBar();
        private TrackBar tbSaturation = new TrackBar();
        private TrackBar tbLightness = new TrackBar();
        private CheckBox chkColorize = new CheckBox();

        internal event EventHandler HSLChanged;

        public HSLDialog()
        {
            this.SetUpFixedDialog("Hue/Saturation/Lightness", new Size(360, 230));

            // The rows sit 45 pixels apart: labels at 20, 65 and 110, and sliders at 12, 57 and
            // 102.
            this.AddTrackBar("Hue:", tbHue, -180, 180, 0);
            this.AddTrackBar("Saturation:", tbSaturation, -100, 100, 1);
            this.AddTrackBar("Lightness:", tbLightness, -100, 100, 2);

            chkColorize.Text = "Colorize";
            chkColorize.Location = new Point(12, 160);
            chkColorize.CheckedChanged += delegate { this.OnHSLChanged(); };
            this.Controls.Add(chkColorize);

            Button btnOK = new Button();
            btnOK.Text = "OK";
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new Point(190, 195);
            this.Controls.Add(btnOK);
            this.AcceptButton = btnOK;

            Button btnCancel = new Button();
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(273, 195);
            this.Controls.Add(btnCancel);
            this.CancelButton = btnCancel;

            // This runs before anyone can subscribe, so at construction it only writes zero to all
            // three settings, clearing what an earlier dialog left there.
            this.OnHSLChanged();
        }

        internal bool IsColorized
        {
            get { return chkColorize.Checked; }
        }

        private void AddTrackBar(string text, TrackBar trackBar, int min, int max, int row)
        {
            this.AddLabel(text, 20 + row * 45);

            trackBar.Minimum = min;
            trackBar.Maximum = max;
            trackBar.Value = 0;
            // Each range gets ten steps: 360/10 gives a hue tick every 36, and 200/10 gives a tick
            // every 20 for the others.
            trackBar.TickFrequency = (max - min) / 10;
            trackBar.Location = new Point(90, 12 + row * 45);
            trackBar.Width = 260;
            trackBar.Scroll += delegate { this.OnHSLChanged(); };
            this.Controls.Add(trackBar);
        }

        private void OnHSLChanged()
        {
            // Colorize is not written here; listeners read IsColorized themselves.
            ImageProcessing.Hue = tbHue.Value;
            ImageProcessing.Saturation = tbSaturation.Value;
            ImageProcessing.Lightness = tbLightness.Value;
            if (HSLChanged != null)
                HSLChanged(this, EventArgs.Empty);
        }
    }
}
