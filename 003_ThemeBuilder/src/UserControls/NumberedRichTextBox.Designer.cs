namespace ThemeBuilder.UserControls
{
    partial class NumberedRichTextBox
    {
        private System.ComponentModel.IContainer components = null;

        private ThemeBuilder.CustomControls.CSSHighlighterRichTextBox rTextBox;

        private System.Windows.Forms.Label numberLabel;

        private System.Windows.Forms.SplitContainer splitContainer1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.numberLabel = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.rTextBox = new ThemeBuilder.CustomControls.CSSHighlighterRichTextBox();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // numberLabel
            // 
            this.numberLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.numberLabel.Location = new System.Drawing.Point(0, 0);
            this.numberLabel.Name = "numberLabel";
            this.numberLabel.Size = new System.Drawing.Size(32, 1000);
            this.numberLabel.TabIndex = 1;
            this.numberLabel.Text = "1\r\n2\r\n3\r\n4\r\n5\r\n6\r\n7\r\n8\r\n9\r\n10\r\n11\r\n12\r\n13\r\n14\r\n15\r\n16";
            this.numberLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.Color.FromArgb(135, 149, 179);
            this.splitContainer1.Panel1.Controls.Add(this.numberLabel);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.rTextBox);
            this.splitContainer1.Size = new System.Drawing.Size(271, 148);
            this.splitContainer1.SplitterDistance = 30;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 2;
            this.splitContainer1.Text = "splitContainer1";
            // 
            // rTextBox
            // 
            this.rTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rTextBox.Location = new System.Drawing.Point(0, 0);
            this.rTextBox.Name = "rTextBox";
            this.rTextBox.TabIndex = 0;
            this.rTextBox.Text = "";
            this.rTextBox.WordWrap = false;
            this.rTextBox.VScroll += new System.EventHandler(this.rTextBox_VScroll);
            this.rTextBox.TextChanged += new System.EventHandler(this.rTextBox_TextChanged);
            // 
            // NumberedRichTextBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "NumberedRichTextBox";
            this.Size = new System.Drawing.Size(271, 148);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
