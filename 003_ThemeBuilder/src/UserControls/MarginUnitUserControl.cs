/*
 * Edits a CSS-style length as a number in one combo box and a unit in a second, and raises
 * UnitChanaged with both texts whenever either box changes. A combined string such as "10px" is
 * split by UpdateUnit(string) using Unit.Parse and written into both boxes through
 * SetValue2ComboBox. The unit box is enabled while the size text converts to a number, and Value
 * appends the unit only while that box is enabled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Web.UI.WebControls;

namespace ThemeBuilder.UserControls
{
	/// <summary>
	/// The attribute names the event as it is spelled, so a designer double-click wires
	/// UnitChanaged.
	/// </summary>
	[DefaultEvent("UnitChanaged")]
	public class MarginUnitUserControl : System.Windows.Forms.UserControl
	{
		private ThemeBuilder.CustomControls.SizeComboBox sizeComboBox;
		private ThemeBuilder.CustomControls.UnitTypeComboBox unitTypeComboBox;
		private System.ComponentModel.Container components = null;

		public event UnitChangedEventHandler UnitChanaged;

		public MarginUnitUserControl() : this(string.Empty, string.Empty)
		{
			
		}

		public MarginUnitUserControl(string value, string unitType)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			this.UpdateUnit(value, unitType);

			// "(value)" keeps the unit box enabled although it is not a number, empty text
			// disables it, and any other text enables it only when it converts to a number.
			if(this.sizeComboBox.Text.Equals("(value)"))
			{
				this.unitTypeComboBox.Enabled = true;
			}
			else if(this.sizeComboBox.Text.Equals(string.Empty))
			{
				this.unitTypeComboBox.Enabled = false;
			}
			else
			{
				this.unitTypeComboBox.Enabled = ThemeBuilder.Utilities.Common.CanConvert2Number(this.sizeComboBox.Text);
			}
		}

		public string Value
		{
			get
			{
				string v = sizeComboBox.Text;
				// For example, size "12" with an enabled unit "px" gives "12px", while a keyword
				// such as "auto" with the unit box disabled comes back alone.
				if(unitTypeComboBox.Enabled)
				{
					v = string.Format("{0}{1}", v, unitTypeComboBox.Text);
				}
				return v;
			}
			set
			{
				UpdateUnit(value);
			}
		}

		private void OnUnitChanaged()
		{
			if(UnitChanaged != null)
			{
				UnitChangedEventArgs e = new UnitChangedEventArgs(sizeComboBox.Text, unitTypeComboBox.Text);
				UnitChanaged(this, e);
			}
		}

		private void sizeComboBox_TextChanged(object sender, EventArgs e)
		{
			this.unitTypeComboBox.Enabled = ThemeBuilder.Utilities.Common.CanConvert2Number(this.sizeComboBox.Text);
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
				// For example, "1.5em" parses to 1.5 and Em, giving "1.5" and "em"; Pixel and any
				// type not listed below keep the "px" default.
				Unit u = Unit.Parse(value);

				string v = u.Value.ToString();
				string t = "px";
				switch(u.Type)
				{
					case UnitType.Point:
						t = "pt";
						break;
					case UnitType.Inch:
						t = "in";
						break;
					case UnitType.Cm:
						t = "cm";
						break;
					case UnitType.Mm:
						t = "mm";
						break;
					case UnitType.Pica:
						t = "pc";
						break;
					case UnitType.Em:
						t = "em";
						break;
					case UnitType.Ex:
						t = "ex";
						break;
					case UnitType.Percentage:
						t = "%";
						break;
				}
				UpdateUnit(v, t);
			}
			catch
			{
				// When parsing throws, the whole text goes into the size box and the unit box
				// keeps its current text.
				SetValue2ComboBox(sizeComboBox, value);
			}
		}

		private void SetValue2ComboBox(ComboBox cmbBox, object value)
		{
			// The selection is cleared before the text is set, and a matching item is then
			// selected; every item must be a string, because the loop casts each one.
			cmbBox.SelectedIndex = -1;
			if(value is System.Drawing.Color)
			{
				cmbBox.Text = System.Drawing.ColorTranslator.ToHtml((Color)value);
			}
			else 
			{
				cmbBox.Text = value.ToString();
			}
			foreach(string s in cmbBox.Items)
			{
				if(s.Equals(value))
				{
					cmbBox.SelectedItem = s;
					break;
				}
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.sizeComboBox = new ThemeBuilder.CustomControls.SizeComboBox();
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
            // BaseUnitUserControl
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
