using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace ThemeBuilder.CustomControls
{
    /// <summary>
    /// Prints a rich text box's text page by page within the page margins.
    /// </summary>
    internal class PrintRichTextBox
    {
        private RichTextBox _richTextBox;

        internal PrintRichTextBox(RichTextBox richTextBox)
        {
            _richTextBox = richTextBox;
        }

        /// <summary>
        /// Prints the characters from charFrom up to charTo that fit on the page and returns the
        /// index of the first one left for the next page.
        /// </summary>
        internal int Print(int charFrom, int charTo, PrintPageEventArgs e)
        {
            string text = _richTextBox.Text.Substring(charFrom, charTo - charFrom);
            RectangleF bounds = e.MarginBounds;
            int charsFitted, linesFilled;
            using (StringFormat format = new StringFormat(StringFormat.GenericTypographic))
            {
                format.Trimming = StringTrimming.Word;
                e.Graphics.MeasureString(text, _richTextBox.Font, bounds.Size, format, out charsFitted, out linesFilled);
                e.Graphics.DrawString(text.Substring(0, charsFitted), _richTextBox.Font, Brushes.Black, bounds, format);
            }
            return charFrom + charsFitted;
        }
    }
}
