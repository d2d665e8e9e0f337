/*
 * Edits a length as a number box plus a unit box and exposes them as one string such as "10px".
 * Value's setter parses text with System.Web.UI.WebControls.Unit and maps its UnitType to a CSS
 * suffix. Edits in either box raise UnitChanaged with both texts. The unit box is enabled only
 * when the size text passes Common.CanConvert2Number, and Value appends the unit only then.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Web.UI.WebControls;
using System.Windows.Forms;

using ThemeBuilder.Utilities;

namespace ThemeBuilder.UserControls
{
    [DefaultEvent("UnitChanaged")]
    public partial class PaddingUnitUserControl : UserControl
    {
        /// <summary>
        /// Backing delegate for the explicitly implemented UnitChanaged event.
        /// </summary>
        private UnitChangedEventHandler unitChanaged;

        public event UnitChangedEventHandler UnitChanaged
        {
            add { unitChanaged += value; }
            remove { unitChanaged -= value; }
        }

        public PaddingUnitUserControl()
            : this("", "")
        { }

        public PaddingUnitUserControl(string value, string unitType)
        {
            InitializeComponent();
            UpdateUnit(value, unitType);

            // These checks run after UpdateUnit has fired the size box's TextChanged, so they set
            // the initial state; "(value)" enables the unit box here whatever the numeric test
            // gives.
            if (sizeComboBox.Text.Equals("(value)"))
            {
                unitTypeComboBox.Enabled = true;
            }
            else if (sizeComboBox.Text.Equals(string.Empty))
            {
                unitTypeComboBox.Enabled = false;
            }
            else
            {
                unitTypeComboBox.Enabled = Common.CanConvert2Number(sizeComboBox.Text);
            }
        }

        public string Value
        {
            get
            {
                string size = sizeComboBox.Text;

                // Example: size "10" with unit "pt" gives "10pt"; with the unit box disabled only
                // "10" is returned.
                if (unitTypeComboBox.Enabled)
                {
                    size = String.Format("{0}{1}", size, unitTypeComboBox.Text);
                }
                return size;
            }

            set { UpdateUnit(value); }
        }

        private void OnUnitChanaged()
        {
            if (this.unitChanaged != null)
            {
                // Both texts are sent even when the unit box is disabled.
                UnitChangedEventArgs e = new UnitChangedEventArgs(sizeComboBox.Text, unitTypeComboBox.Text);
                unitChanaged(this, e);
            }
        }

        private void sizeComboBox_TextChanged(object sender, EventArgs e)
        {
            unitTypeComboBox.Enabled = Common.CanConvert2Number(sizeComboBox.Text);
            this.OnUnitChanaged();
        }

        private void unitTypeComboBox_TextChanged(object sender, EventArgs e)
        {
            this.OnUnitChanaged();
        }

        internal void UpdateUnit(string value, string type)
        {
            this.SetValue2ComboBox(sizeComboBox, value);
            this.SetValue2ComboBox(unitTypeComboBox, type);
        }

        internal void UpdateUnit(string value)
        {
            try
            {
                // Example: "12pt" parses to Value 12 and Type Point, giving UpdateUnit("12",
                // "pt"); Pixel and any type not listed keep the "px" default.
                Unit unit = Unit.Parse(value);
                string size = unit.Value.ToString();
                string utype = "px";
                switch (unit.Type)
                {
                    case UnitType.Point:
                        utype = "pt";
                        break;
                    case UnitType.Inch:
                        utype = "in";
                        break;
                    case UnitType.Cm:
                        utype = "cm";
                        break;
                    case UnitType.Mm:
                        utype = "mm";
                        break;
                    case UnitType.Pica:
                        utype = "pc";
                        break;
                    case UnitType.Em:
                        utype = "em";
                        break;
                    case UnitType.Ex:
                        utype = "ex";
                        break;
                    case UnitType.Percentage:
                        utype = "%";
                        break;
                }

                UpdateUnit(size, utype);
            }
            catch
            {
                // If parsing throws, the raw text goes into the size box and the unit box is left
                // as it was.
                SetValue2ComboBox(sizeComboBox, value);
            }
        }

        private void SetValue2ComboBox(ComboBox cmbBox, object value)
        {
            // Clearing the selection first keeps a previously selected item from standing in for
            // the new text.
            cmbBox.SelectedIndex = -1;
            if (value is Color)
            {
                cmbBox.Text = ColorTranslator.ToHtml((Color)value);
            }
            else
            {
                cmbBox.Text = value.ToString();
            }

            // Selects the item equal to the value so the list shows it; a Color or any other
            // non-string value matches no item.
            foreach (string item in cmbBox.Items)
            {
                if (item.Equals(value))
                {
                    cmbBox.SelectedItem = item;
                    break;
                }
            }
        }
    }
}
