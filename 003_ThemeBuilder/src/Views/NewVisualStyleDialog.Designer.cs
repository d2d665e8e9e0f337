namespace ThemeBuilder.Views
{
	partial class NewVisualStyleDialog
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose( );
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent( )
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewVisualStyleDialog));
			this.radioBtnExistingVS = new System.Windows.Forms.RadioButton();
			this.radioBtnBlank = new System.Windows.Forms.RadioButton();
			this.cmbExistingVisualStyles = new System.Windows.Forms.ComboBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.chkLstBoxAllControls = new System.Windows.Forms.CheckedListBox();
			this.chkSelectAll = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.txtBoxVisualStyleName = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// radioBtnExistingVS
			// 
			this.radioBtnExistingVS.AutoSize = true;
			this.radioBtnExistingVS.Checked = true;
			this.radioBtnExistingVS.Location = new System.Drawing.Point(13, 13);
			this.radioBtnExistingVS.Name = "radioBtnExistingVS";
			this.radioBtnExistingVS.Size = new System.Drawing.Size(168, 17);
			this.radioBtnExistingVS.TabIndex = 0;
			this.radioBtnExistingVS.TabStop = true;
			resources.ApplyResources(this.radioBtnExistingVS, "radioBtnExistingVS");
			this.radioBtnExistingVS.UseVisualStyleBackColor = true;
			this.radioBtnExistingVS.CheckedChanged += new System.EventHandler(this.radioBtnExistingVS_CheckedChanged);
			// 
			// radioBtnBlank
			// 
			this.radioBtnBlank.AutoSize = true;
			this.radioBtnBlank.Location = new System.Drawing.Point(234, 13);
			this.radioBtnBlank.Name = "radioBtnBlank";
			this.radioBtnBlank.Size = new System.Drawing.Size(131, 17);
			this.radioBtnBlank.TabIndex = 1;
			resources.ApplyResources(this.radioBtnBlank, "radioBtnBlank");
			this.radioBtnBlank.UseVisualStyleBackColor = true;
			this.radioBtnBlank.CheckedChanged += new System.EventHandler(this.radioBtnBlank_CheckedChanged);
			// 
			// cmbExistingVisualStyles
			// 
			this.cmbExistingVisualStyles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbExistingVisualStyles.FormattingEnabled = true;
			this.cmbExistingVisualStyles.Location = new System.Drawing.Point(13, 41);
			this.cmbExistingVisualStyles.Name = "cmbExistingVisualStyles";
			this.cmbExistingVisualStyles.Size = new System.Drawing.Size(168, 21);
			this.cmbExistingVisualStyles.TabIndex = 2;
			this.cmbExistingVisualStyles.SelectedIndexChanged += new System.EventHandler(this.cmbExistingVisualStyles_SelectedIndexChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.chkLstBoxAllControls);
			this.groupBox1.Controls.Add(this.chkSelectAll);
			this.groupBox1.Location = new System.Drawing.Point(13, 80);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(377, 230);
			this.groupBox1.TabIndex = 3;
			this.groupBox1.TabStop = false;
			resources.ApplyResources(this.groupBox1, "groupBox1");
			// 
			// chkLstBoxAllControls
			// 
			this.chkLstBoxAllControls.CheckOnClick = true;
			this.chkLstBoxAllControls.FormattingEnabled = true;
			this.chkLstBoxAllControls.Location = new System.Drawing.Point(7, 43);
			this.chkLstBoxAllControls.Name = "chkLstBoxAllControls";
			this.chkLstBoxAllControls.Size = new System.Drawing.Size(364, 184);
			this.chkLstBoxAllControls.TabIndex = 1;
			this.chkLstBoxAllControls.SelectedIndexChanged += new System.EventHandler(this.chkLstBoxAllControls_SelectedIndexChanged);
			// 
			// chkSelectAll
			// 
			this.chkSelectAll.AutoSize = true;
			this.chkSelectAll.Checked = true;
			this.chkSelectAll.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkSelectAll.Location = new System.Drawing.Point(15, 19);
			this.chkSelectAll.Name = "chkSelectAll";
			this.chkSelectAll.Size = new System.Drawing.Size(70, 17);
			this.chkSelectAll.TabIndex = 0;
			resources.ApplyResources(this.chkSelectAll, "chkSelectAll");
			this.chkSelectAll.UseVisualStyleBackColor = true;
			this.chkSelectAll.CheckedChanged += new System.EventHandler(this.chkSelectAll_CheckedChanged);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.txtBoxVisualStyleName);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Location = new System.Drawing.Point(13, 317);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(377, 54);
			this.groupBox2.TabIndex = 4;
			this.groupBox2.TabStop = false;
			// 
			// txtBoxVisualStyleName
			// 
			this.txtBoxVisualStyleName.Location = new System.Drawing.Point(int.Parse(resources.GetString("txtBoxVisualStyleName.Left")), int.Parse(resources.GetString("txtBoxVisualStyleName.Top")));
			this.txtBoxVisualStyleName.Name = "txtBoxVisualStyleName";
			this.txtBoxVisualStyleName.Size = new System.Drawing.Size(int.Parse(resources.GetString("txtBoxVisualStyleName.Width")), int.Parse(resources.GetString("txtBoxVisualStyleName.Height")));
			this.txtBoxVisualStyleName.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(7, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(38, 13);
			this.label1.TabIndex = 0;
			resources.ApplyResources(this.label1, "label1");
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(234, 391);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 5;
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(315, 391);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 6;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// NewVisualStyleDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(402, 426);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.cmbExistingVisualStyles);
			this.Controls.Add(this.radioBtnBlank);
			this.Controls.Add(this.radioBtnExistingVS);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewVisualStyleDialog";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			resources.ApplyResources(this, "$this");
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.RadioButton radioBtnExistingVS;
		private System.Windows.Forms.RadioButton radioBtnBlank;
		private System.Windows.Forms.ComboBox cmbExistingVisualStyles;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox chkSelectAll;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.TextBox txtBoxVisualStyleName;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.CheckedListBox chkLstBoxAllControls;
	}
}
