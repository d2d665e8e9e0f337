// Stand-in for the mshtml interop assembly (Internet Explorer's DOM interfaces).
// Only the interfaces and members ThemeBuilder calls are declared. No browser engine runs
// here, so nothing implements them: Mono's WebBrowser hands out no DOM objects.
using System.Collections;

namespace mshtml
{
    public interface IHTMLElement
    {
        string id { get; set; }
        string className { get; set; }
        string tagName { get; }
        IHTMLElement parentElement { get; }
        IHTMLStyle style { get; }
        int sourceIndex { get; }
        int offsetWidth { get; }
        int offsetHeight { get; }
        object getAttribute(string strAttributeName, int lFlags = 0);
    }

    public interface IHTMLStyle
    {
        string display { get; set; }
    }

    public interface IHTMLDocument2
    {
        HTMLStyleSheetsCollection styleSheets { get; }
    }

    /// <summary>
    /// Unlike the interop's style sheets collection, which also offers length and item, this one
    /// reaches the sheets only by enumeration.
    /// </summary>
    public interface HTMLStyleSheetsCollection : IEnumerable
    {
    }

    public interface IHTMLStyleSheet
    {
        string id { get; set; }
        string cssText { get; set; }
        string href { get; set; }
        HTMLStyleSheetRulesCollection rules { get; }
    }

    public interface HTMLStyleSheetRulesCollection
    {
        int length { get; }
        HTMLStyleSheetRule item(int index);
    }

    public interface HTMLStyleSheetRule
    {
        string selectorText { get; }
        IHTMLRuleStyle style { get; }
    }

    /// <summary>
    /// A rule's style: cssText and the CSS properties that CSSProperties reads and writes by
    /// name through TypeDescriptor.
    /// </summary>
    public interface IHTMLRuleStyle
    {
        string cssText { get; set; }
        string font { get; set; }
        string fontFamily { get; set; }
        object color { get; set; }
        object fontSize { get; set; }
        string fontStyle { get; set; }
        string fontVariant { get; set; }
        string fontWeight { get; set; }
        string textDecoration { get; set; }
        string textTransform { get; set; }
        bool textDecorationUnderline { get; set; }
        bool textDecorationOverline { get; set; }
        bool textDecorationLineThrough { get; set; }
        bool textDecorationBlink { get; set; }
        bool textDecorationNone { get; set; }
        object letterSpacing { get; set; }
        object lineHeight { get; set; }
        string textAlign { get; set; }
        object textIndent { get; set; }
        object verticalAlign { get; set; }
        string whiteSpace { get; set; }
        object wordSpacing { get; set; }
        string background { get; set; }
        string backgroundAttachment { get; set; }
        object backgroundColor { get; set; }
        string backgroundImage { get; set; }
        string backgroundPosition { get; set; }
        string backgroundRepeat { get; set; }
        object backgroundPositionX { get; set; }
        object backgroundPositionY { get; set; }
        string border { get; set; }
        string borderStyle { get; set; }
        string borderColor { get; set; }
        string borderWidth { get; set; }
        string borderTop { get; set; }
        object borderTopColor { get; set; }
        string borderTopStyle { get; set; }
        object borderTopWidth { get; set; }
        string borderRight { get; set; }
        object borderRightColor { get; set; }
        string borderRightStyle { get; set; }
        object borderRightWidth { get; set; }
        string borderBottom { get; set; }
        object borderBottomColor { get; set; }
        string borderBottomStyle { get; set; }
        object borderBottomWidth { get; set; }
        string borderLeft { get; set; }
        object borderLeftColor { get; set; }
        string borderLeftStyle { get; set; }
        object borderLeftWidth { get; set; }
        string margin { get; set; }
        object marginTop { get; set; }
        object marginRight { get; set; }
        object marginBottom { get; set; }
        object marginLeft { get; set; }
        string padding { get; set; }
        object paddingTop { get; set; }
        object paddingRight { get; set; }
        object paddingBottom { get; set; }
        object paddingLeft { get; set; }
        object height { get; set; }
        object left { get; set; }
        string position { get; set; }
        object top { get; set; }
        object width { get; set; }
        object zIndex { get; set; }
        string clear { get; set; }
        string clip { get; set; }
        string cursor { get; set; }
        string display { get; set; }
        string styleFloat { get; set; }
        string overflow { get; set; }
        string visibility { get; set; }
        string listStyle { get; set; }
        string listStyleImage { get; set; }
        string listStylePosition { get; set; }
        string listStyleType { get; set; }
    }
}
