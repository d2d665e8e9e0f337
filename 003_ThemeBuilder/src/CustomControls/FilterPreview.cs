/*
 * Shows a filtered copy of a source image. Assigning Image keeps the original and shows an
 * unfiltered clone. ExecuteFilter then replaces the shown copy with the result of one of two
 * ImageProcessing routines, chosen by a flag, and painting draws only that copy at a fixed offset.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ThemeBuilder.Utilities;
namespace ThemeBuilder.CustomControls
{
    public class FilterPreview : System.Windows.Forms.Control
    {
        private System.ComponentModel.IContainer components = null;
        private Image _image = null;
        private Image _previewImage = null;

        public FilterPreview()
        {
            InitializeComponent();
            BackColor = Color.White;
        }

        internal Image Image
        {
            get { return _image; }
            set 
            {
                _image = value;
                // The clone lets ExecuteFilter dispose the preview without touching the original.
                _previewImage = value == null ? null : value.Clone() as Image;
                this.Invalidate();
            }
        }

        internal Image PreviewImage
        {
            get { return _previewImage; }
            set
            {
                _previewImage = value;
            }
        }

        internal void ExecuteFilter(bool isColorized)
        {
            // Without a source there is nothing to filter, and the current preview stays.
            if (Image == null) return;
            if (PreviewImage != null)
            {
                // The old preview is disposed before replacement so its GDI+ resources are
                // released.
                PreviewImage.Dispose();
                PreviewImage = null;
            }
            Image temp = null;
            // Both routines read Image, not the previous preview, so repeated calls do not stack
            // filters.
            if (isColorized)
            {
                temp = ImageProcessing.Colored2MonoChrome(Image);
            }
            else
            {
                temp = ImageProcessing.ExecuteFilter(Image);
            }
            PreviewImage = temp;
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint (pe);
            if (PreviewImage == null) return;
            // Drawn at native size, 50 px in from the top-left; anything larger than the remaining
            // area is clipped by the control.
            pe.Graphics.DrawImage(PreviewImage,50,50,PreviewImage.Width,PreviewImage.Height);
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
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
