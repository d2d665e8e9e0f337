namespace ThemeBuilder.UserControls
{
    partial class TopicBarWithChildrenUserControl
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.topicBar = new C1.Win.C1Command.C1TopicBar();
            ((System.ComponentModel.ISupportInitialize)(this.topicBar)).BeginInit();
            this.SuspendLayout();
            // 
            // topicBar
            // 
            this.topicBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.topicBar.ImageList = null;
            this.topicBar.Location = new System.Drawing.Point(0, 0);
            this.topicBar.Name = "topicBar";
            this.topicBar.Padding = new System.Windows.Forms.Padding(0);
            this.topicBar.PageOffset = 0;
            this.topicBar.PagePadding = new System.Windows.Forms.Padding(40);
            this.topicBar.Size = new System.Drawing.Size(215, 268);
            this.topicBar.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Blue;
            this.topicBar.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Blue;
            this.topicBar.PageCollapsed += new C1.Win.C1Command.C1TopicBarPageEventHandler(this.TopicBar_PageCollapsed);
            this.topicBar.PageExpanded += new C1.Win.C1Command.C1TopicBarPageEventHandler(this.TopicBar_PageExpanded);
            this.topicBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.topicBar_Scroll);
            this.topicBar.SizeChanged += new System.EventHandler(this.topicBar_SizeChanged);
            // 
            // TopicBarWithChildrenUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.topicBar);
            this.Name = "TopicBarWithChildrenUserControl";
            this.Size = new System.Drawing.Size(215, 268);
            ((System.ComponentModel.ISupportInitialize)(this.topicBar)).EndInit();
            this.ResumeLayout(false);
        }

        private C1.Win.C1Command.C1TopicBar topicBar;
    }
}
