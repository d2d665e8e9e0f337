namespace ThemeBuilder.UserControls
{
    partial class PaddingUnitUserControl
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.sizeComboBox = new ThemeBuilder.CustomControls.BaseSizeComboBox();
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

        private ThemeBuilder.CustomControls.BaseSizeComboBox sizeComboBox;
        private ThemeBuilder.CustomControls.UnitTypeComboBox unitTypeComboBox;
    }
}
