using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using Unit = System.Web.UI.WebControls.Unit;

namespace ThemeBuilder.UserControls
{
	public class CSSBoxModelPreview : UserControl
	{
		internal event BoxValueChangedEventHandler BoxValueChanged;

		private BoxMode _enabledBoxMode = BoxMode.Margin;

		private BoxMode _boxMode = BoxMode.Margin;

		private BoxSide _boxSide = BoxSide.Top;

		public CSSBoxModelPreview() : this(null, BoxMode.Margin)
		{
		}

		public CSSBoxModelPreview(BoxMode boxMode) : this(null, boxMode)
		{
		}

		public CSSBoxModelPreview(Hashtable sideValues, BoxMode boxMode)
		{
			this.InitializeComponent();
			this.EnabledBoxMode = boxMode;
			this.UpdateBoxValue(sideValues);
			this.txtBoxInput.LostFocus += new EventHandler(this.txtBoxInput_LostFocus);
			this.txtBoxInput.ContextMenu = new ContextMenu();
		}

		internal BoxMode BoxMode
		{
			get
			{
				return this._boxMode;
			}
			set
			{
				this._boxMode = value;
			}
		}

		internal BoxMode EnabledBoxMode
		{
			get
			{
				return this._enabledBoxMode;
			}
			set
			{
				this._enabledBoxMode = value;
			}
		}

		private BoxSide BoxSide
		{
			get
			{
				return this._boxSide;
			}
			set
			{
				this._boxSide = value;
			}
		}

		private void OnBoxValueChanged(BoxValueChangedEventArgs eArgs)
		{
			if (this.BoxValueChanged != null)
			{
				this.BoxValueChanged(this, eArgs);
			}
		}

		private void lblOTop_MouseDown(object sender, MouseEventArgs e)
		{
			this.ShowTextBoxForInput(BoxMode.Location, BoxSide.Top);
		}

		private void lblOLeft_MouseDown(object sender, MouseEventArgs e)
		{
			this.ShowTextBoxForInput(BoxMode.Location, BoxSide.Left);
		}

		private void lblMTop_MouseDown(object sender, MouseEventArgs e)
		{
			this.ShowTextBoxForInput(BoxMode.Margin, BoxSide.Top);
		}

		private void lblMRight_MouseDown(object sender, MouseEventArgs e)
		{
			this.ShowTextBoxForInput(BoxMode.Margin, BoxSide.Right);
		}

		private void lblMBottom_MouseDown(object sender, MouseEventArgs e)
		{
			this.ShowTextBoxForInput(BoxMode.Margin, BoxSide.Bottom);
		}

		private void lblMLeft_MouseDown(object sender, MouseEventArgs e)
		{
			this.ShowTextBoxForInput(BoxMode.Margin, BoxSide.Left);
		}

		private void lblBTop_MouseDown(object sender, MouseEventArgs e)
		{
			this.ShowTextBoxForInput(BoxMode.Border, BoxSide.Top);
		}

		private void lblBRight_MouseDown(object sender, MouseEventArgs e)
		{
			this.ShowTextBoxForInput(BoxMode.Border, BoxSide.Right);
		}

		private void lblBBottom_MouseDown(object sender, MouseEventArgs e)
		{
			this.ShowTextBoxForInput(BoxMode.Border, BoxSide.Bottom);
		}

		private void lblBLeft_MouseDown(object sender, MouseEventArgs e)
		{
			this.ShowTextBoxForInput(BoxMode.Border, BoxSide.Left);
		}

		private void lblPTop_MouseDown(object sender, MouseEventArgs e)
		{
			this.ShowTextBoxForInput(BoxMode.Padding, BoxSide.Top);
		}

		private void lblPRight_MouseDown(object sender, MouseEventArgs e)
		{
			this.ShowTextBoxForInput(BoxMode.Padding, BoxSide.Right);
		}

		private void lblPBottom_MouseDown(object sender, MouseEventArgs e)
		{
			this.ShowTextBoxForInput(BoxMode.Padding, BoxSide.Bottom);
		}

		private void lblPLeft_MouseDown(object sender, MouseEventArgs e)
		{
			this.ShowTextBoxForInput(BoxMode.Padding, BoxSide.Left);
		}

		private void lblWidth_MouseDown(object sender, MouseEventArgs e)
		{
			this.ShowTextBoxForInput(BoxMode.Size, BoxSide.Width);
		}

		private void lblHeight_MouseDown(object sender, MouseEventArgs e)
		{
			this.ShowTextBoxForInput(BoxMode.Size, BoxSide.Height);
		}

		private void pnlMargin_MouseEnter(object sender, EventArgs e)
		{
			this.UpdateBoxBackColor(BoxMode.Margin, SystemColors.Highlight);
		}

		private void pnlMargin_MouseLeave(object sender, EventArgs e)
		{
			this.UpdateBoxBackColor(BoxMode.Margin, SystemColors.Window);
		}

		private void pnlBorder_MouseEnter(object sender, EventArgs e)
		{
			this.UpdateBoxBackColor(BoxMode.Border, SystemColors.Highlight);
		}

		private void pnlBorder_MouseLeave(object sender, EventArgs e)
		{
			this.UpdateBoxBackColor(BoxMode.Border, Color.FromArgb(108, 181, 223));
		}

		private void pnlPadding_MouseEnter(object sender, EventArgs e)
		{
			this.UpdateBoxBackColor(BoxMode.Padding, SystemColors.Highlight);
		}

		private void pnlPadding_MouseLeave(object sender, EventArgs e)
		{
			this.UpdateBoxBackColor(BoxMode.Padding, Color.FromArgb(0, 243, 243));
		}

		private void pnlElement_MouseEnter(object sender, EventArgs e)
		{
			this.UpdateBoxBackColor(BoxMode.Size, SystemColors.Highlight);
		}

		private void pnlElement_MouseLeave(object sender, EventArgs e)
		{
			this.UpdateBoxBackColor(BoxMode.Size, Color.FromArgb(0, 243, 243));
		}

		private void txtBoxInput_TextChanged(object sender, EventArgs e)
		{
			if (this.txtBoxInput.Text.Equals(string.Empty))
			{
				this.txtBoxInput.Text = "0";
				this.txtBoxInput.SelectAll();
			}
			Control labelControlByBoxSide = this.GetLabelControlByBoxSide(this.BoxMode, this.BoxSide);
			labelControlByBoxSide.Text = this.txtBoxInput.Text;
			int boxValue;
			if (!int.TryParse(labelControlByBoxSide.Text, out boxValue))
			{
				return;
			}
			BoxValueChangedEventArgs eArgs = new BoxValueChangedEventArgs(this.BoxMode, this.BoxSide, boxValue);
			this.OnBoxValueChanged(eArgs);
		}

		private void txtBoxInput_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (!char.IsNumber(e.KeyChar) && e.KeyChar != '\b')
			{
				e.Handled = true;
			}
		}

		private void txtBoxInput_LostFocus(object sender, EventArgs e)
		{
			this.HideTextBoxInput();
		}

		private Control GetLabelControlByBoxSideFromLocation(BoxSide boxSide)
		{
			BoxSide boxSide2 = boxSide;
			if (boxSide2 == BoxSide.Top)
			{
				return this.lblOTop;
			}
			return this.lblOLeft;
		}

		private Control GetLabelControlByBoxSideFromMargin(BoxSide boxSide)
		{
			BoxSide boxSide2 = boxSide;
			if (boxSide2 == BoxSide.Top)
			{
				return this.lblMTop;
			}
            if (boxSide2 == BoxSide.Right)
			{
				return this.lblMRight;
			}
            if (boxSide2 == BoxSide.Bottom)
			{
				return this.lblMBottom;
			}
			return this.lblMLeft;
		}

		private Control GetLabelControlByBoxSideFromBorder(BoxSide boxSide)
		{
			BoxSide boxSide2 = boxSide;
			if (boxSide2 == BoxSide.Top)
			{
				return this.lblBTop;
			}
            if (boxSide2 == BoxSide.Right)
			{
				return this.lblBRight;
			}
            if (boxSide2 == BoxSide.Bottom)
			{
				return this.lblBBottom;
			}
			return this.lblBLeft;
		}

		private Control GetLabelControlByBoxSideFromPadding(BoxSide boxSide)
		{
			BoxSide boxSide2 = boxSide;
			if (boxSide2 == BoxSide.Top)
			{
				return this.lblPTop;
			}
            if (boxSide2 == BoxSide.Right)
			{
				return this.lblPRight;
			}
            if (boxSide2 == BoxSide.Bottom)
			{
				return this.lblPBottom;
			}
			return this.lblPLeft;
		}

		private Control GetLabelControlByBoxSide(BoxMode boxMode, BoxSide boxSide)
		{
			BoxMode boxMode2 = boxMode;
			if (boxMode2 == BoxMode.Location)
			{
				return this.GetLabelControlByBoxSideFromLocation(boxSide);
			}
            if (boxMode2 == BoxMode.Margin)
			{
				return this.GetLabelControlByBoxSideFromMargin(boxSide);
			}
            if (boxMode2 == BoxMode.Border)
			{
				return this.GetLabelControlByBoxSideFromBorder(boxSide);
			}
            if (boxMode2 == BoxMode.Padding)
			{
				return this.GetLabelControlByBoxSideFromPadding(boxSide);
			}
			return this.GetLabelControlByBoxSideFromSize(boxSide);
		}

		private Control GetLabelControlByBoxSideFromSize(BoxSide boxSide)
		{
			BoxSide boxSide2 = boxSide;
			if (boxSide2 == BoxSide.Width)
			{
				return this.lblWidth;
			}
			return this.lblHeight;
		}

		private void ShowTextBoxForInput(BoxMode boxMode, BoxSide boxSide)
		{
			if ((boxMode & this.EnabledBoxMode) == 0)
			{
				return;
			}
			this.BoxMode = boxMode;
			this.BoxSide = boxSide;
			Control labelControlByBoxSide = this.GetLabelControlByBoxSide(boxMode, boxSide);
			this.txtBoxInput.Parent.Controls.Remove(this.txtBoxInput);
			labelControlByBoxSide.Parent.Controls.Add(this.txtBoxInput);
			this.txtBoxInput.Visible = true;
			this.txtBoxInput.Location = labelControlByBoxSide.Location;
			this.txtBoxInput.Text = labelControlByBoxSide.Text;
			this.txtBoxInput.SelectAll();
			this.txtBoxInput.BringToFront();
			this.txtBoxInput.Focus();
		}

		private void UpdateBoxBackColor(BoxMode boxMode, Color color)
		{
			switch (boxMode)
			{
				case BoxMode.Margin:
					this.pnlMargin.BackColor = color;
					break;
				case BoxMode.Border:
					this.pnlBorder.BackColor = color;
					break;
				case BoxMode.Padding:
					this.pnlPadding.BackColor = color;
					break;
				case BoxMode.Size:
					this.pnlElement.BackColor = color;
					break;
			}
		}

		private string GetBoxValue(CssHelper.CSSProperties cssProperties, string name)
		{
			if (cssProperties.GetValueFromRuleStyle(name) is string text)
			{
				return text;
			}
			return string.Empty;
		}

		private Hashtable GetBoxModelPreviewValue(CssHelper.CSSProperties cssProperties)
		{
			if (cssProperties == null)
			{
				return null;
			}
			return new Hashtable
			{
				{
					BoxMode.Location,
					new Hashtable
					{
						{
							BoxSide.Top,
							this.GetBoxValue(cssProperties, "top")
						},
						{
							BoxSide.Left,
							this.GetBoxValue(cssProperties, "left")
						}
					}
				},
				{
					BoxMode.Margin,
					new Hashtable
					{
						{
							BoxSide.Top,
							this.GetBoxValue(cssProperties, "marginTop")
						},
						{
							BoxSide.Right,
							this.GetBoxValue(cssProperties, "marginRight")
						},
						{
							BoxSide.Bottom,
							this.GetBoxValue(cssProperties, "marginBottom")
						},
						{
							BoxSide.Left,
							this.GetBoxValue(cssProperties, "marginLeft")
						}
					}
				},
				{
					BoxMode.Border,
					new Hashtable
					{
						{
							BoxSide.Top,
							this.GetBoxValue(cssProperties, "borderTopWidth")
						},
						{
							BoxSide.Right,
							this.GetBoxValue(cssProperties, "borderRightWidth")
						},
						{
							BoxSide.Bottom,
							this.GetBoxValue(cssProperties, "borderBottomWidth")
						},
						{
							BoxSide.Left,
							this.GetBoxValue(cssProperties, "borderLeftWidth")
						}
					}
				},
				{
					BoxMode.Padding,
					new Hashtable
					{
						{
							BoxSide.Top,
							this.GetBoxValue(cssProperties, "paddingTop")
						},
						{
							BoxSide.Right,
							this.GetBoxValue(cssProperties, "paddingRight")
						},
						{
							BoxSide.Bottom,
							this.GetBoxValue(cssProperties, "paddingBottom")
						},
						{
							BoxSide.Left,
							this.GetBoxValue(cssProperties, "paddingLeft")
						}
					}
				}
			};
		}

		internal void UpdateBoxValue(BoxMode boxMode, BoxSide boxSide, string value)
		{
			try
			{
				Unit unit = Unit.Parse(value);
				Control labelControlByBoxSide = this.GetLabelControlByBoxSide(boxMode, boxSide);
				labelControlByBoxSide.Text = unit.Value.ToString();
			}
			catch
			{
			}
		}

		internal void UpdateBoxValue(CssHelper.CSSProperties cssProperties)
		{
			Hashtable boxModelPreviewValue = this.GetBoxModelPreviewValue(cssProperties);
			this.UpdateBoxValue(boxModelPreviewValue);
		}

		internal void UpdateBoxValue(Hashtable modeValues)
		{
			if (modeValues == null)
			{
				return;
			}
			foreach (BoxMode boxMode in modeValues.Keys)
			{
				Hashtable hashtable = modeValues[boxMode] as Hashtable;
				foreach (BoxSide boxSide in hashtable.Keys)
				{
					this.UpdateBoxValue(boxMode, boxSide, hashtable[boxSide].ToString());
				}
			}
		}

		internal void HideTextBoxInput()
		{
			this.txtBoxInput.Visible = false;
		}

		private void txtBoxInput_MouseEnter(object sender, EventArgs e)
		{
            this.UpdateBoxBackColor(this.BoxMode, SystemColors.Highlight);
		}

		private void txtBoxInput_MouseLeave(object sender, EventArgs e)
		{
			Color color = SystemColors.Window;
			switch (this.BoxMode)
			{
				case BoxMode.Margin:
					color = SystemColors.Window;
					break;
				case BoxMode.Border:
					color = Color.FromArgb(108, 181, 223);
					break;
				case BoxMode.Padding:
				case BoxMode.Size:
					color = Color.FromArgb(0, 243, 243);
					break;
			}
            this.UpdateBoxBackColor(this.BoxMode, color);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ThemeBuilder.UserControls.CSSBoxModelPreview));
            this.pnlMargin = new System.Windows.Forms.Panel();
            this.lblMTop = new System.Windows.Forms.Label();
            this.lblMRight = new System.Windows.Forms.Label();
            this.lblMBottom = new System.Windows.Forms.Label();
            this.lblMLeft = new System.Windows.Forms.Label();
            this.pnlBorder = new System.Windows.Forms.Panel();
            this.lblBTop = new System.Windows.Forms.Label();
            this.lblBRight = new System.Windows.Forms.Label();
            this.lblBLeft = new System.Windows.Forms.Label();
            this.lblBBottom = new System.Windows.Forms.Label();
            this.pnlPadding = new System.Windows.Forms.Panel();
            this.lblPTop = new System.Windows.Forms.Label();
            this.lblPRight = new System.Windows.Forms.Label();
            this.lblPLeft = new System.Windows.Forms.Label();
            this.lblPBottom = new System.Windows.Forms.Label();
            this.pnlElement = new System.Windows.Forms.Panel();
            this.lblHeight = new System.Windows.Forms.Label();
            this.lblWidth = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblPadding = new System.Windows.Forms.Label();
            this.lblBorder = new System.Windows.Forms.Label();
            this.lblMargin = new System.Windows.Forms.Label();
            this.lblOffset = new System.Windows.Forms.Label();
            this.lblOTop = new System.Windows.Forms.Label();
            this.lblOLeft = new System.Windows.Forms.Label();
            this.txtBoxInput = new System.Windows.Forms.TextBox();
            this.pnlMargin.SuspendLayout();
            this.pnlBorder.SuspendLayout();
            this.pnlPadding.SuspendLayout();
            this.pnlElement.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlMargin
            // 
            this.pnlMargin.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlMargin.Controls.Add(this.lblMTop);
            this.pnlMargin.Controls.Add(this.lblMRight);
            this.pnlMargin.Controls.Add(this.lblMBottom);
            this.pnlMargin.Controls.Add(this.lblMLeft);
            this.pnlMargin.Controls.Add(this.pnlBorder);
            this.pnlMargin.Controls.Add(this.lblMargin);
            this.pnlMargin.Location = new System.Drawing.Point(20, 20);
            this.pnlMargin.Name = "pnlMargin";
            this.pnlMargin.Size = new System.Drawing.Size(220, 220);
            this.pnlMargin.TabIndex = 0;
            this.pnlMargin.MouseEnter += new System.EventHandler(this.pnlMargin_MouseEnter);
            this.pnlMargin.MouseLeave += new System.EventHandler(this.pnlMargin_MouseLeave);
            // 
            // lblMTop
            // 
            this.lblMTop.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblMTop.Location = new System.Drawing.Point(99, 3);
            this.lblMTop.Name = "lblMTop";
            this.lblMTop.Size = new System.Drawing.Size(20, 13);
            this.lblMTop.TabIndex = 15;
            this.lblMTop.Text = "0";
            this.lblMTop.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMTop.MouseEnter += new System.EventHandler(this.pnlMargin_MouseEnter);
            this.lblMTop.MouseLeave += new System.EventHandler(this.pnlMargin_MouseLeave);
            this.lblMTop.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblMTop_MouseDown);
            // 
            // lblMRight
            // 
            this.lblMRight.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblMRight.Location = new System.Drawing.Point(198, 103);
            this.lblMRight.Name = "lblMRight";
            this.lblMRight.Size = new System.Drawing.Size(20, 13);
            this.lblMRight.TabIndex = 14;
            this.lblMRight.Text = "0";
            this.lblMRight.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMRight.MouseEnter += new System.EventHandler(this.pnlMargin_MouseEnter);
            this.lblMRight.MouseLeave += new System.EventHandler(this.pnlMargin_MouseLeave);
            this.lblMRight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblMRight_MouseDown);
            // 
            // lblMBottom
            // 
            this.lblMBottom.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblMBottom.Location = new System.Drawing.Point(99, 203);
            this.lblMBottom.Name = "lblMBottom";
            this.lblMBottom.Size = new System.Drawing.Size(20, 13);
            this.lblMBottom.TabIndex = 13;
            this.lblMBottom.Text = "0";
            this.lblMBottom.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMBottom.MouseEnter += new System.EventHandler(this.pnlMargin_MouseEnter);
            this.lblMBottom.MouseLeave += new System.EventHandler(this.pnlMargin_MouseLeave);
            this.lblMBottom.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblMBottom_MouseDown);
            // 
            // lblMLeft
            // 
            this.lblMLeft.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblMLeft.Location = new System.Drawing.Point(0, 103);
            this.lblMLeft.Name = "lblMLeft";
            this.lblMLeft.Size = new System.Drawing.Size(20, 13);
            this.lblMLeft.TabIndex = 12;
            this.lblMLeft.Text = "0";
            this.lblMLeft.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMLeft.MouseEnter += new System.EventHandler(this.pnlMargin_MouseEnter);
            this.lblMLeft.MouseLeave += new System.EventHandler(this.pnlMargin_MouseLeave);
            this.lblMLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblMLeft_MouseDown);
            // 
            // pnlBorder
            // 
            this.pnlBorder.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(108)))), ((int)(((byte)(181)))), ((int)(((byte)(223)))));
            this.pnlBorder.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlBorder.Controls.Add(this.lblBTop);
            this.pnlBorder.Controls.Add(this.lblBRight);
            this.pnlBorder.Controls.Add(this.lblBLeft);
            this.pnlBorder.Controls.Add(this.lblBBottom);
            this.pnlBorder.Controls.Add(this.pnlPadding);
            this.pnlBorder.Controls.Add(this.lblBorder);
            this.pnlBorder.Location = new System.Drawing.Point(20, 20);
            this.pnlBorder.Name = "pnlBorder";
            this.pnlBorder.Size = new System.Drawing.Size(178, 178);
            this.pnlBorder.TabIndex = 3;
            this.pnlBorder.MouseEnter += new System.EventHandler(this.pnlBorder_MouseEnter);
            this.pnlBorder.MouseLeave += new System.EventHandler(this.pnlBorder_MouseLeave);
            // 
            // lblBTop
            // 
            this.lblBTop.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblBTop.Location = new System.Drawing.Point(78, 3);
            this.lblBTop.Name = "lblBTop";
            this.lblBTop.Size = new System.Drawing.Size(20, 13);
            this.lblBTop.TabIndex = 13;
            this.lblBTop.Text = "0";
            this.lblBTop.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblBTop.MouseEnter += new System.EventHandler(this.pnlBorder_MouseEnter);
            this.lblBTop.MouseLeave += new System.EventHandler(this.pnlBorder_MouseLeave);
            this.lblBTop.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblBTop_MouseDown);
            // 
            // lblBRight
            // 
            this.lblBRight.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblBRight.Location = new System.Drawing.Point(156, 82);
            this.lblBRight.Name = "lblBRight";
            this.lblBRight.Size = new System.Drawing.Size(20, 13);
            this.lblBRight.TabIndex = 12;
            this.lblBRight.Text = "0";
            this.lblBRight.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblBRight.MouseEnter += new System.EventHandler(this.pnlBorder_MouseEnter);
            this.lblBRight.MouseLeave += new System.EventHandler(this.pnlBorder_MouseLeave);
            this.lblBRight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblBRight_MouseDown);
            // 
            // lblBLeft
            // 
            this.lblBLeft.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblBLeft.Location = new System.Drawing.Point(0, 82);
            this.lblBLeft.Name = "lblBLeft";
            this.lblBLeft.Size = new System.Drawing.Size(20, 13);
            this.lblBLeft.TabIndex = 11;
            this.lblBLeft.Text = "0";
            this.lblBLeft.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblBLeft.MouseEnter += new System.EventHandler(this.pnlBorder_MouseEnter);
            this.lblBLeft.MouseLeave += new System.EventHandler(this.pnlBorder_MouseLeave);
            this.lblBLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblBLeft_MouseDown);
            // 
            // lblBBottom
            // 
            this.lblBBottom.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblBBottom.Location = new System.Drawing.Point(78, 161);
            this.lblBBottom.Name = "lblBBottom";
            this.lblBBottom.Size = new System.Drawing.Size(20, 13);
            this.lblBBottom.TabIndex = 10;
            this.lblBBottom.Text = "0";
            this.lblBBottom.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblBBottom.MouseEnter += new System.EventHandler(this.pnlBorder_MouseEnter);
            this.lblBBottom.MouseLeave += new System.EventHandler(this.pnlBorder_MouseLeave);
            this.lblBBottom.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblBBottom_MouseDown);
            // 
            // pnlPadding
            // 
            this.pnlPadding.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
            this.pnlPadding.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlPadding.Controls.Add(this.lblPTop);
            this.pnlPadding.Controls.Add(this.lblPRight);
            this.pnlPadding.Controls.Add(this.lblPLeft);
            this.pnlPadding.Controls.Add(this.lblPBottom);
            this.pnlPadding.Controls.Add(this.pnlElement);
            this.pnlPadding.Controls.Add(this.lblPadding);
            this.pnlPadding.Location = new System.Drawing.Point(20, 20);
            this.pnlPadding.Name = "pnlPadding";
            this.pnlPadding.Size = new System.Drawing.Size(136, 136);
            this.pnlPadding.TabIndex = 5;
            this.pnlPadding.MouseEnter += new System.EventHandler(this.pnlPadding_MouseEnter);
            this.pnlPadding.MouseLeave += new System.EventHandler(this.pnlPadding_MouseLeave);
            // 
            // lblPTop
            // 
            this.lblPTop.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblPTop.Location = new System.Drawing.Point(57, 3);
            this.lblPTop.Name = "lblPTop";
            this.lblPTop.Size = new System.Drawing.Size(20, 13);
            this.lblPTop.TabIndex = 13;
            this.lblPTop.Text = "0";
            this.lblPTop.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblPTop.MouseEnter += new System.EventHandler(this.pnlPadding_MouseEnter);
            this.lblPTop.MouseLeave += new System.EventHandler(this.pnlPadding_MouseLeave);
            this.lblPTop.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblPTop_MouseDown);
            // 
            // lblPRight
            // 
            this.lblPRight.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblPRight.Location = new System.Drawing.Point(114, 61);
            this.lblPRight.Name = "lblPRight";
            this.lblPRight.Size = new System.Drawing.Size(20, 13);
            this.lblPRight.TabIndex = 12;
            this.lblPRight.Text = "0";
            this.lblPRight.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblPRight.MouseEnter += new System.EventHandler(this.pnlPadding_MouseEnter);
            this.lblPRight.MouseLeave += new System.EventHandler(this.pnlPadding_MouseLeave);
            this.lblPRight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblPRight_MouseDown);
            // 
            // lblPLeft
            // 
            this.lblPLeft.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblPLeft.Location = new System.Drawing.Point(0, 61);
            this.lblPLeft.Name = "lblPLeft";
            this.lblPLeft.Size = new System.Drawing.Size(20, 13);
            this.lblPLeft.TabIndex = 11;
            this.lblPLeft.Text = "0";
            this.lblPLeft.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblPLeft.MouseEnter += new System.EventHandler(this.pnlPadding_MouseEnter);
            this.lblPLeft.MouseLeave += new System.EventHandler(this.pnlPadding_MouseLeave);
            this.lblPLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblPLeft_MouseDown);
            // 
            // lblPBottom
            // 
            this.lblPBottom.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblPBottom.Location = new System.Drawing.Point(57, 119);
            this.lblPBottom.Name = "lblPBottom";
            this.lblPBottom.Size = new System.Drawing.Size(20, 13);
            this.lblPBottom.TabIndex = 10;
            this.lblPBottom.Text = "0";
            this.lblPBottom.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblPBottom.MouseEnter += new System.EventHandler(this.pnlPadding_MouseEnter);
            this.lblPBottom.MouseLeave += new System.EventHandler(this.pnlPadding_MouseLeave);
            this.lblPBottom.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblPBottom_MouseDown);
            // 
            // pnlElement
            // 
            this.pnlElement.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
            this.pnlElement.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlElement.Controls.Add(this.lblHeight);
            this.pnlElement.Controls.Add(this.lblWidth);
            this.pnlElement.Controls.Add(this.pictureBox1);
            this.pnlElement.Location = new System.Drawing.Point(20, 20);
            this.pnlElement.Name = "pnlElement";
            this.pnlElement.Size = new System.Drawing.Size(94, 94);
            this.pnlElement.TabIndex = 7;
            this.pnlElement.MouseEnter += new System.EventHandler(this.pnlElement_MouseEnter);
            this.pnlElement.MouseLeave += new System.EventHandler(this.pnlElement_MouseLeave);
            // 
            // lblHeight
            // 
            this.lblHeight.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblHeight.Location = new System.Drawing.Point(49, 40);
            this.lblHeight.Name = "lblHeight";
            this.lblHeight.Size = new System.Drawing.Size(20, 13);
            this.lblHeight.TabIndex = 14;
            this.lblHeight.Text = "0";
            this.lblHeight.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblHeight.MouseEnter += new System.EventHandler(this.pnlElement_MouseEnter);
            this.lblHeight.MouseLeave += new System.EventHandler(this.pnlElement_MouseLeave);
            this.lblHeight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblHeight_MouseDown);
            // 
            // lblWidth
            // 
            this.lblWidth.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblWidth.Location = new System.Drawing.Point(22, 40);
            this.lblWidth.Name = "lblWidth";
            this.lblWidth.Size = new System.Drawing.Size(20, 13);
            this.lblWidth.TabIndex = 13;
            this.lblWidth.Text = "0";
            this.lblWidth.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblWidth.MouseEnter += new System.EventHandler(this.pnlElement_MouseEnter);
            this.lblWidth.MouseLeave += new System.EventHandler(this.pnlElement_MouseLeave);
            this.lblWidth.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblWidth_MouseDown);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.BackgroundImage")));
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBox1.Location = new System.Drawing.Point(36, 40);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(20, 13);
            this.pictureBox1.TabIndex = 12;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.MouseEnter += new System.EventHandler(this.pnlElement_MouseEnter);
            this.pictureBox1.MouseLeave += new System.EventHandler(this.pnlElement_MouseLeave);
            // 
            // lblPadding
            // 
            this.lblPadding.AutoSize = true;
            this.lblPadding.Location = new System.Drawing.Point(1, 0);
            this.lblPadding.Name = "lblPadding";
            this.lblPadding.Size = new System.Drawing.Size(45, 13);
            this.lblPadding.TabIndex = 6;
            resources.ApplyResources(this.lblPadding, "lblPadding");
            this.lblPadding.MouseEnter += new System.EventHandler(this.pnlPadding_MouseEnter);
            this.lblPadding.MouseLeave += new System.EventHandler(this.pnlPadding_MouseLeave);
            // 
            // lblBorder
            // 
            this.lblBorder.AutoSize = true;
            this.lblBorder.Location = new System.Drawing.Point(1, 2);
            this.lblBorder.Name = "lblBorder";
            this.lblBorder.Size = new System.Drawing.Size(37, 13);
            this.lblBorder.TabIndex = 4;
            resources.ApplyResources(this.lblBorder, "lblBorder");
            this.lblBorder.MouseEnter += new System.EventHandler(this.pnlBorder_MouseEnter);
            this.lblBorder.MouseLeave += new System.EventHandler(this.pnlBorder_MouseLeave);
            // 
            // lblMargin
            // 
            this.lblMargin.AutoSize = true;
            this.lblMargin.Location = new System.Drawing.Point(1, 2);
            this.lblMargin.Name = "lblMargin";
            this.lblMargin.Size = new System.Drawing.Size(38, 13);
            this.lblMargin.TabIndex = 2;
            resources.ApplyResources(this.lblMargin, "lblMargin");
            this.lblMargin.MouseEnter += new System.EventHandler(this.pnlMargin_MouseEnter);
            this.lblMargin.MouseLeave += new System.EventHandler(this.pnlMargin_MouseLeave);
            // 
            // lblOffset
            // 
            this.lblOffset.AutoSize = true;
            this.lblOffset.Location = new System.Drawing.Point(0, 2);
            this.lblOffset.Name = "lblOffset";
            this.lblOffset.Size = new System.Drawing.Size(33, 13);
            this.lblOffset.TabIndex = 1;
            resources.ApplyResources(this.lblOffset, "lblOffset");
            // 
            // lblOTop
            // 
            this.lblOTop.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblOTop.Location = new System.Drawing.Point(120, 3);
            this.lblOTop.Name = "lblOTop";
            this.lblOTop.Size = new System.Drawing.Size(20, 13);
            this.lblOTop.TabIndex = 5;
            this.lblOTop.Text = "0";
            this.lblOTop.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblOTop.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblOTop_MouseDown);
            // 
            // lblOLeft
            // 
            this.lblOLeft.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblOLeft.Location = new System.Drawing.Point(0, 124);
            this.lblOLeft.Name = "lblOLeft";
            this.lblOLeft.Size = new System.Drawing.Size(20, 13);
            this.lblOLeft.TabIndex = 6;
            this.lblOLeft.Text = "0";
            this.lblOLeft.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblOLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblOLeft_MouseDown);
            // 
            // txtBoxInput
            // 
            this.txtBoxInput.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtBoxInput.Location = new System.Drawing.Point(146, 3);
            this.txtBoxInput.Name = "txtBoxInput";
            this.txtBoxInput.Size = new System.Drawing.Size(20, 13);
            this.txtBoxInput.TabIndex = 7;
            this.txtBoxInput.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtBoxInput.Visible = false;
            this.txtBoxInput.MouseEnter += new System.EventHandler(this.txtBoxInput_MouseEnter);
            this.txtBoxInput.MouseLeave += new System.EventHandler(this.txtBoxInput_MouseLeave);
            this.txtBoxInput.TextChanged += new System.EventHandler(this.txtBoxInput_TextChanged);
            this.txtBoxInput.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBoxInput_KeyPress);
            // 
            // CSSBoxModelPreview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.txtBoxInput);
            this.Controls.Add(this.lblOLeft);
            this.Controls.Add(this.lblOTop);
            this.Controls.Add(this.lblOffset);
            this.Controls.Add(this.pnlMargin);
            this.Name = "CSSBoxModelPreview";
            this.Size = new System.Drawing.Size(260, 260);
            this.pnlMargin.ResumeLayout(false);
            this.pnlMargin.PerformLayout();
            this.pnlBorder.ResumeLayout(false);
            this.pnlBorder.PerformLayout();
            this.pnlPadding.ResumeLayout(false);
            this.pnlPadding.PerformLayout();
            this.pnlElement.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		private IContainer components;

		private Panel pnlMargin;

		private Label lblMargin;

		private Label lblOffset;

		private Panel pnlBorder;

		private Panel pnlPadding;

		private Panel pnlElement;

		private Label lblPadding;

		private Label lblBorder;

		protected PictureBox pictureBox1;

		private Label lblMTop;

		private Label lblMRight;

		private Label lblMBottom;

		private Label lblMLeft;

		private Label lblBTop;

		private Label lblBRight;

		private Label lblBLeft;

		private Label lblBBottom;

		private Label lblPTop;

		private Label lblPRight;

		private Label lblPLeft;

		private Label lblPBottom;

		private Label lblHeight;

		private Label lblWidth;

		private Label lblOTop;

		private Label lblOLeft;

		private TextBox txtBoxInput;
	}
}
