using System.Collections.Generic;
using ThemeBuilder.CustomControls;
using System.Windows.Forms;
using System.Drawing;
namespace ThemeBuilder.CustomControls
{
    public class CSSHighlighterRichTextBox : CodeRichTextBox
    {
        public CSSHighlighterRichTextBox()
        {

            List<SyntaxHighlightItem> shilist = new List<SyntaxHighlightItem>();
            // Class selectors: a dot followed by word characters or dashes, e.g. ".main-menu".
            shilist.Add(new SyntaxHighlightItem("selector", new string[] { @"(\.)([\w-]+)" }, Color.Brown));
            // Everything before the last colon on a line; the greedy .* with a look-ahead stops
            // before the colon.
            shilist.Add(new SyntaxHighlightItem("styleattribute", new string[] { @"\b.*(?=:)" }, Color.Red));
            // Everything between the first colon and the last semicolon on the line, without
            // either sign.
            shilist.Add(new SyntaxHighlightItem("stylevalue", new string[] { @"(?<=:).*(?=;)" }, Color.Blue));
            // Comments are painted last so their green covers the colours of any matches inside
            // them.
            shilist.Add(new SyntaxHighlightItem("comments", new string[] { @"/\*[\d\D]*?\*/" }, Color.Green));

            Dictionary = shilist;
        }

        

    }



}
