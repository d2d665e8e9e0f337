// Stand-in for the licence validation of C1.Util.Licensing (ProviderInfo, LicenseInfo).
// It stands for a licence server and always refuses: ValidateDesigntime answers invalid for
// every type. ShowAboutBox shows a plain about box.
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace C1.Util.Licensing
{
    /// <summary>The answer of a licence check.</summary>
    public class LicenseInfo
    {
        private readonly bool _isValid;

        internal LicenseInfo(bool isValid)
        {
            _isValid = isValid;
        }

        public bool IsValid
        {
            get { return _isValid; }
        }
    }

    public static class ProviderInfo
    {
        /// <summary>No licence can be had here: the answer is always invalid.</summary>
        public static LicenseInfo ValidateDesigntime(Type type, object instance)
        {
            return new LicenseInfo(false);
        }

        /// <summary>
        /// Shows a plain about box naming the owner's product and version. It is modeless;
        /// when the owner is a form not shown yet, the box opens once the form is shown.
        /// </summary>
        public static void ShowAboutBox(object owner)
        {
            Assembly asm = owner == null ? Assembly.GetEntryAssembly() : owner.GetType().Assembly;
            string product = asm == null ? "" : asm.GetName().Name;
            string version = asm == null ? "" : asm.GetName().Version.ToString();

            Form box = new Form();
            box.Text = "About " + product;
            box.FormBorderStyle = FormBorderStyle.FixedDialog;
            box.MinimizeBox = box.MaximizeBox = false;
            box.ShowInTaskbar = false;
            box.StartPosition = FormStartPosition.CenterParent;
            box.ClientSize = new Size(340, 120);
            Label label = new Label();
            label.Text = product + "\nVersion " + version + "\n\nNo valid licence was found.";
            label.SetBounds(12, 12, 316, 66);
            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.SetBounds(253, 86, 75, 24);
            ok.Click += delegate { box.Close(); };
            box.Controls.Add(label);
            box.Controls.Add(ok);
            box.AcceptButton = ok;

            Form form = owner as Form;
            if (form == null)
                box.Show();
            else if (form.Visible)
                box.Show(form);
            else
            {
                EventHandler shown = null;
                shown = delegate { form.Shown -= shown; box.Show(form); };
                form.Shown += shown;
            }
        }
    }
}
