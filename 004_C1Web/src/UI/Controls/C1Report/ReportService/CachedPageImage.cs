/*
 * A work file holding one rendered page image together with its Size; CacheHandler deletes the
 * file when its cache entry is evicted.
 */
using System.Data.Common;
using System.Web;
using System.Drawing;
using System.Drawing.Imaging;


namespace C1.Web.UI.Controls.C1Report.ReportService {
    class CachedPageImage : CachedWorkFile {

        public Size Size;
        public CachedPageImage(string imagePath, Size size) : base(imagePath) {
            this.Size = size;
        }
    }
}
