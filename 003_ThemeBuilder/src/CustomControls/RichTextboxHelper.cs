using System.Windows.Forms;

namespace ThemeBuilder.CustomControls
{
    /// <summary>
    /// Reads the line that holds the caret of a rich text box.
    /// </summary>
    internal static class RichTextboxHelper
    {
        internal static string GetCurrentLine(RichTextBox rtb)
        {
            int line = rtb.GetLineFromCharIndex(rtb.SelectionStart);
            return line < rtb.Lines.Length ? rtb.Lines[line] : string.Empty;
        }

        internal static int GetCurrentLineStartIndex(RichTextBox rtb)
        {
            return rtb.GetFirstCharIndexFromLine(rtb.GetLineFromCharIndex(rtb.SelectionStart));
        }
    }

    /// <summary>
    /// Window messages the custom controls handle.
    /// </summary>
    internal static class WinAPIConstants
    {
        internal const int WM_PAINT = 0x000F;
        internal const int WM_ERASEBKGND = 0x0014;
        internal const int WM_PRINTCLIENT = 0x0318;
    }
}
