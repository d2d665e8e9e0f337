using System;
using System.Windows.Forms;

namespace ThemeBuilder.UserControls
{
    /// <summary>
    /// Combo box control with predefined border size properties
    /// which also publish event when user makes a change.
    /// </summary>
    [System.ComponentModel.DefaultEvent("UnitChanaged")]
    public class BorderWidthUnitUserControl : UserControl
    {
        /// <summary>
        /// Event raised when Unit or Unit Type is changed by the user.
        /// </summary>
        public event UnitChangedEventHandler UnitChanaged;

        private System.ComponentModel.IContainer components;
        private ThemeBuilder.CustomControls.BorderSizeComboBox sizeComboBox;
        private ThemeBuilder.CustomControls.UnitTypeComboBox unitTypeComboBox;

        /// <summary>
        /// Initializes a new instance of BorderWidthUnitUserControl class.
        /// </summary>
        public BorderWidthUnitUserControl()
            : this(string.Empty, string.Empty)
        { }

        /// <summary>
        /// Initializes a new instance of BorderWidthUnitUserControl class.
        /// </summary>
        /// <param name="value">Value associated with the combo box</param>
        /// <param name="unitType">String value associated with the unit type</param>
        public BorderWidthUnitUserControl(string value, string unitType)
        {
            // create default list of events and constants
            InitializeComponent();
            UpdateUnit(value ?? string.Empty, unitType ?? string.Empty);
            
            // decide wheather to enable or disable fields
            if (sizeComboBox.Text.Equals("(value)"))
            {
                // The "(value)" placeholder keeps the unit box enabled.
                unitTypeComboBox.Enabled = true;
            }
            else if (sizeComboBox.Text.Equals(string.Empty))
            {
                unitTypeComboBox.Enabled = false;
            }
            else
            {
                // A numeric size takes a unit; any other text disables the unit box.
                unitTypeComboBox.Enabled = ThemeBuilder.Utilities.Common.CanConvert2Number(sizeComboBox.Text);
            }
        }

        /// <summary>
        /// Represents value of a change that is linked to a CSS property.
        /// </summary>
        public string Value
        {
            get
            {
                // The unit is appended only while the unit box is enabled. Example: "2" and "px"
                // give "2px", while non-numeric text is returned alone.
                string returnValue = sizeComboBox.Text;

                if (unitTypeComboBox.Enabled)
                {
                    returnValue = string.Format("{0}{1}", returnValue, unitTypeComboBox.Text);
                }

                return returnValue;
            }

            set
            {
                // Parses a combined string such as "1.5em" into its size and unit.
                UpdateUnit(value);
            }
        }

        /// <summary>
        /// Calls subscribes event.
        /// </summary>
        private void OnUnitChanaged()
        {
            if (null != UnitChanaged)
            {
                // The event args carry the raw box texts, not the combined Value.
                UnitChangedEventArgs eventArgs = new UnitChangedEventArgs(sizeComboBox.Text, unitTypeComboBox.Text);

                this.UnitChanaged(this, eventArgs);
            }
        }

        /// <summary>
        /// Publish a Unit Changed event when user changes combo box values.
        /// </summary>
        /// <param name="sender">Object that raised the event</param>
        /// <param name="e">Helps to determine the event</param>
        private void sizeComboBox_TextChanged(object sender, EventArgs e)
        {
            // TextChanged also fires when text is set in code, so assigning Value raises
            // UnitChanaged too.
            unitTypeComboBox.Enabled = ThemeBuilder.Utilities.Common.CanConvert2Number(sizeComboBox.Text);
            OnUnitChanaged();
        }

        /// <summary>
        /// Publish a Unit Changed event when user changes the unit type.
        /// </summary>
        /// <param name="sender">Object that raised the event</param>
        /// <param name="e">Helps to determine the event</param>
        private void unitTypeComboBox_TextChanged(object sender, EventArgs e)
        {
            OnUnitChanaged();
        }

        /// <summary>
        /// Provides a flat interface on top of SetValue2ComboBox utility.
        /// </summary>
        /// <param name="value">Value associated with the combo box</param>
        /// <param name="type">String value associated with the unit type</param>
        internal void UpdateUnit(string value, string type)
        {
            // The size is set first; its TextChanged updates the unit box's enabled state before
            // the unit is written.
            SetValue2ComboBox(sizeComboBox, value);
            SetValue2ComboBox(unitTypeComboBox, type);
        }

        /// <summary>
        /// Provides a flat interface on top of SetValue2ComboBox utility.
        /// </summary>
        /// <param name="value">Value associated with the combo box</param>
        internal void UpdateUnit(string value)
        {
            try
            {
                // Unit.Parse throws on text it cannot read as a unit, such as a keyword; the catch
                // then puts the raw text in the size box.
                System.Web.UI.WebControls.Unit unit = System.Web.UI.WebControls.Unit.Parse(value);

                string type = unit.Value.ToString();
                // The default covers Pixel, which is also what Unit.Parse gives a number with no
                // suffix.
                string unitName = "px";

                switch (unit.Type)
                {
                    case System.Web.UI.WebControls.UnitType.Point:
                        unitName = "pt";
                        break;
                    case System.Web.UI.WebControls.UnitType.Inch:
                        unitName = "in";
                        break;
                    case System.Web.UI.WebControls.UnitType.Cm:
                        unitName = "cm";
                        break;
                    case System.Web.UI.WebControls.UnitType.Mm:
                        unitName = "mm";
                        break;
                    case System.Web.UI.WebControls.UnitType.Pica:
                        unitName = "pc";
                        break;
                    case System.Web.UI.WebControls.UnitType.Em:
                        unitName = "em";
                        break;
                    case System.Web.UI.WebControls.UnitType.Ex:
                        unitName = "ex";
                        break;
                    case System.Web.UI.WebControls.UnitType.Percentage:
                        unitName = "%";
                        break;
                }

                UpdateUnit(type, unitName);

            }
            catch (Exception)
            {
                // The unit box is left unchanged on this path.
                SetValue2ComboBox(sizeComboBox, value);
            }
        }

        /// <summary>
        /// Set a value to combobox and store the original value in Tag variable
        /// </summary>
        /// <param name="cmbBox">Combo box being affected</param>
        /// <param name="value">Value to be assigned</param>
        private void SetValue2ComboBox(ComboBox cmbBox, object value)
        {
            // The selection is cleared first so a previously selected item does not override the
            // new text.
            cmbBox.SelectedIndex = -1;
            if (value is System.Drawing.Color)
            {
                // A Color is shown in its HTML form.
                cmbBox.Text = System.Drawing.ColorTranslator.ToHtml((System.Drawing.Color)value);
            }
            else
            {
                cmbBox.Text = value.ToString();
            }

            foreach (string compareItem in cmbBox.Items)
            {
                // Items must be strings, or the foreach cast throws. A match needs a string value
                // with the exact same text, so a Color value never selects an item.
                if (compareItem.Equals(value))
                {
                    cmbBox.SelectedItem = compareItem;
                    break;
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.sizeComboBox = new ThemeBuilder.CustomControls.BorderSizeComboBox();
            this.unitTypeComboBox = new ThemeBuilder.CustomControls.UnitTypeComboBox();
            this.SuspendLayout();
            // 
            // sizeComboBox
            // 
            this.sizeComboBox.FormattingEnabled = true;
            this.sizeComboBox.Location = new System.Drawing.Point(0, 0);
            this.sizeComboBox.MaxDropDownItems = 10;
            this.sizeComboBox.Name = "sizeComboBox";
            this.sizeComboBox.Size = new System.Drawing.Size(60, 21);
            this.sizeComboBox.TabIndex = 0;
            this.sizeComboBox.TextChanged += new System.EventHandler(this.sizeComboBox_TextChanged);
            // 
            // unitTypeComboBox
            // 
            this.unitTypeComboBox.FormattingEnabled = true;
            this.unitTypeComboBox.Location = new System.Drawing.Point(60, 0);
            this.unitTypeComboBox.MaxDropDownItems = 10;
            this.unitTypeComboBox.Name = "unitTypeComboBox";
            this.unitTypeComboBox.Size = new System.Drawing.Size(35, 21);
            this.unitTypeComboBox.TabIndex = 1;
            this.unitTypeComboBox.TextChanged += new System.EventHandler(this.unitTypeComboBox_TextChanged);
            // Mono raises only SelectedIndexChanged when an empty text becomes one of the items.
            this.unitTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.unitTypeComboBox_TextChanged);
            // 
            // BorderWidthUnitUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.unitTypeComboBox);
            this.Controls.Add(this.sizeComboBox);
            this.Name = "BaseUnitUserControl";
            this.Size = new System.Drawing.Size(95, 21);
            this.ResumeLayout(false);

        }

        #endregion

    }

}
