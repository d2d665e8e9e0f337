/*
 * Drives the margin dialog and the HSL filter against a rule or control being edited and checks
 * the values they write back. The margin test hands the main window a rule built on a RuleStyle
 * whose properties simply hold what is set, so each write can be read back from the rule and from
 * the style object. The HSL test opens a saved style's control and recolours its working sheet
 * through the split view. It compares the result with colours converted through ImageProcessing
 * the same way, then undoes and redoes the change.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using mshtml;
using ThemeBuilder;
using ThemeBuilder.CssHelper;
using ThemeBuilder.CustomControls;
using ThemeBuilder.UserControls;
using ThemeBuilder.Utilities;
using ThemeBuilder.Views;
using Xunit;
using Resources = global::ThemeBuilder.Properties.Resources;

namespace Tests.ThemeBuilder
{
    /// <summary>
    /// The box model dialogs and the HSL filter, which change the style of the rule or control
    /// being edited.
    /// </summary>
    [Collection("ThemeBuilder")]
    public class ThemeBuilderStyleEditingTests
    {
        /// <summary>
        /// Shared with the rest of the "ThemeBuilder" collection.
        /// </summary>
        private readonly ThemeBuilderApp _app;

        public ThemeBuilderStyleEditingTests(ThemeBuilderApp app)
        {
            _app = app;
        }

        /// <summary>
        /// The browser's style object of one rule, which the live page would hand over.
        /// </summary>
        private class RuleStyle : IHTMLRuleStyle
        {
            /// <summary>
            /// Every member is a plain auto-property, so a value written by the rule, e.g.
            /// marginLeft = "12px", reads back as it was set, with nothing parsed or checked.
            /// </summary>
            public string cssText { get; set; }
            public string font { get; set; }
            public string fontFamily { get; set; }
            public object color { get; set; }
            public object fontSize { get; set; }
            public string fontStyle { get; set; }
            public string fontVariant { get; set; }
            public string fontWeight { get; set; }
            public string textDecoration { get; set; }
            public string textTransform { get; set; }
            public bool textDecorationUnderline { get; set; }
            public bool textDecorationOverline { get; set; }
            public bool textDecorationLineThrough { get; set; }
            public bool textDecorationBlink { get; set; }
            public bool textDecorationNone { get; set; }
            public object letterSpacing { get; set; }
            public object lineHeight { get; set; }
            public string textAlign { get; set; }
            public object textIndent { get; set; }
            public object verticalAlign { get; set; }
            public string whiteSpace { get; set; }
            public object wordSpacing { get; set; }
            public string background { get; set; }
            public string backgroundAttachment { get; set; }
            public object backgroundColor { get; set; }
            public string backgroundImage { get; set; }
            public string backgroundPosition { get; set; }
            public string backgroundRepeat { get; set; }
            public object backgroundPositionX { get; set; }
            public object backgroundPositionY { get; set; }
            public string border { get; set; }
            public string borderStyle { get; set; }
            public string borderColor { get; set; }
            public string borderWidth { get; set; }
            public string borderTop { get; set; }
            public object borderTopColor { get; set; }
            public string borderTopStyle { get; set; }
            public object borderTopWidth { get; set; }
            public string borderRight { get; set; }
            public object borderRightColor { get; set; }
            public string borderRightStyle { get; set; }
            public object borderRightWidth { get; set; }
            public string borderBottom { get; set; }
            public object borderBottomColor { get; set; }
            public string borderBottomStyle { get; set; }
            public object borderBottomWidth { get; set; }
            public string borderLeft { get; set; }
            public object borderLeftColor { get; set; }
            public string borderLeftStyle { get; set; }
            public object borderLeftWidth { get; set; }
            public string margin { get; set; }
            /// <summary>
            /// The margin sides are typed object, as in the interface; comparing marginLeft with a
            /// string passes only when a string equal to it was stored.
            /// </summary>
            public object marginTop { get; set; }
            public object marginRight { get; set; }
            public object marginBottom { get; set; }
            public object marginLeft { get; set; }
            public string padding { get; set; }
            public object paddingTop { get; set; }
            public object paddingRight { get; set; }
            public object paddingBottom { get; set; }
            public object paddingLeft { get; set; }
            public object height { get; set; }
            public object left { get; set; }
            public string position { get; set; }
            public object top { get; set; }
            public object width { get; set; }
            public object zIndex { get; set; }
            public string clear { get; set; }
            public string clip { get; set; }
            public string cursor { get; set; }
            public string display { get; set; }
            public string styleFloat { get; set; }
            public string overflow { get; set; }
            public string visibility { get; set; }
            public string listStyle { get; set; }
            public string listStyleImage { get; set; }
            public string listStylePosition { get; set; }
            public string listStyleType { get; set; }
        }

        /// <summary>
        /// Without a rule the dialog reports it. With a rule holding top 2px and right 5px, each
        /// editor, a unit change, a cleared side and the box model preview all write back to the
        /// rule.
        /// </summary>
        [Fact]
        public void MarginDialogWritesTheSelectedRulesMargins()
        {
            // Without a selected rule the dialog says so and closes.
            _app.Ui(() => ThemeBuilderApp.Call(_app.Form, "VSDBehaviors_CSSPropertyChanged", _app.Behaviors, new CSSPropertyChangedEventArgs(true)));
            Assert.Equal(Resources.MsgPlsSelectRuleStyle, _app.AnswerMessage(() => ThemeBuilderApp.Call(_app.Form, "rbBtnCustomMargin_Click", _app.Form, EventArgs.Empty), "OK"));

            RuleStyle style = new RuleStyle();
            // The rule is built with the same CSS text it then parses, giving top 2px, right 5px
            // and no bottom or left.
            CSSProperties rule = new CSSProperties(".C1Button_IPhone", 2, ".C1Button_IPhone", style, "margin-top: 2px; margin-right: 5px");
            _app.Ui(() =>
            {
                rule.ParseCssText("margin-top: 2px; margin-right: 5px", CSSChangedInvoker.None);
                // The rule-selected handler makes this rule the one the margin button edits.
                ThemeBuilderApp.Call(_app.Form, "VSDBehaviors_RuleSelected", _app.Behaviors, new RuleSelectedEventArgs(rule));
                ThemeBuilderApp.Call(_app.Form, "rbBtnCustomMargin_Click", _app.Form, EventArgs.Empty);
            });
            MarginDialog dialog = _app.Ui(() => Application.OpenForms.OfType<MarginDialog>().Single(f => f.Visible));
            // The editors follow the CSS side order top, right, bottom, left: index 0 shows
            // margin-top's 2px, 2 is bottom and 3 is left.
            Control[] editors = (Control[])ThemeBuilderApp.Field(dialog, "_editors");
            Assert.Equal("2px", _app.Ui(() => ((MarginUnitUserControl)editors[0]).Value));

            // Setting an editor's value writes at once, both to the rule and to its style object.
            _app.Ui(() => ((MarginUnitUserControl)editors[3]).Value = "12px");

            Assert.Equal("12px", rule.GetPropertyValue("marginLeft"));
            Assert.Equal("12px", style.marginLeft);

            // A unit picked for a side is written with it.
            _app.Ui(() => ((ComboBox)ThemeBuilderApp.Field(editors[3], "unitTypeComboBox")).Text = "em");
            Assert.Equal("12em", rule.GetPropertyValue("marginLeft"));

            // Emptying a side removes only that side, also when its value repeats another's.
            _app.Ui(() => ((MarginUnitUserControl)editors[3]).Value = "2px");
            _app.Ui(() => ((ComboBox)ThemeBuilderApp.Field(editors[3], "sizeComboBox")).Text = "");
            Assert.Equal("", rule.GetPropertyValue("marginLeft"));
            Assert.Equal("2px", rule.GetPropertyValue("marginTop"));
            Assert.Equal("5px", rule.GetPropertyValue("marginRight"));

            // A side typed in the box model preview is written too, and shown in its editor.
            CSSBoxModelPreview preview = (CSSBoxModelPreview)ThemeBuilderApp.Field(dialog, "_preview");
            _app.Ui(() =>
            {
                // The preview's input box is opened for the bottom margin; a bare 9 typed there is
                // written as 9px.
                ThemeBuilderApp.Call(preview, "ShowTextBoxForInput", BoxMode.Margin, BoxSide.Bottom);
                ((TextBox)ThemeBuilderApp.Field(preview, "txtBoxInput")).Text = "9";
            });
            Assert.Equal("9px", rule.GetPropertyValue("marginBottom"));
            Assert.Equal("9px", _app.Ui(() => ((MarginUnitUserControl)editors[2]).Value));
            _app.Ui(() => dialog.Close());
        }

        /// <summary>
        /// Recolouring rewrites every colour of the working sheet, including a short hex form, and
        /// Undo and Redo then swap between the two file texts exactly.
        /// </summary>
        [Fact]
        public void HslRecoloursTheStyleAndUndoRedoSwapTheColours()
        {
            string saved = _app.CreateStyle("Dune", "C1Button");
            // A short colour that begins a longer one is converted on its own.
            File.AppendAllText(Path.Combine(saved, "C1Button", "styles.css"), ".Short { color: #abc; }\n.Long { color: #abcdef; }\n");
            TreeNode node = _app.Node(_app.CustomTree, "Dune\\C1Button");
            // The double-click opens the control and makes its working copy under
            // VisualStyleWorkingPath.
            _app.Ui(() => ThemeBuilderApp.Call(_app.StylePanel, "treeViewCustomVisualStyles_NodeMouseDoubleClick", _app.CustomTree, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0)));
            string working = Path.Combine(FoxyVSDHelper.VisualStyleWorkingPath.Replace('\\', '/'), "Dune", "C1Button", "styles.css");
            string original = File.ReadAllText(working);
            // A colour from the copied base style that the filter must replace.
            Assert.Contains("#5a7fb2", original);

            // The dialog sets the filter; the split view recolours the control's files with it.
            bool changed = false;
            _app.Ui(() =>
            {
                // The dialog is built without being shown; with the hue track bar at 120,
                // OnHSLChanged must raise HSLChanged.
                HSLDialog dialog = new HSLDialog();
                dialog.HSLChanged += delegate { changed = true; };
                ((TrackBar)ThemeBuilderApp.Field(dialog, "tbHue")).Value = 120;
                ThemeBuilderApp.Call(dialog, "OnHSLChanged");
                object splitView = ThemeBuilderApp.Field(_app.Behaviors.ActiveSplitView, "_splitView");
                // HSLColor gets the working file's path in backslash form and the dialog's
                // IsColorized flag.
                ThemeBuilderApp.Call(splitView, "HSLColor", working.Replace('/', '\\'), dialog.IsColorized);
                dialog.Dispose();
            });
            Assert.True(changed);
            string recoloured = File.ReadAllText(working);
            // Builds the expected colour the same way: parse the hex, run ConvertRGB, and use its
            // three results as red, green and blue.
            Func<string, string> converted = colour =>
            {
                System.Drawing.Color source = System.Drawing.ColorTranslator.FromHtml(colour);
                double[] hsl = ImageProcessing.ConvertRGB(source.R, source.G, source.B);
                return System.Drawing.ColorTranslator.ToHtml(System.Drawing.Color.FromArgb((int)hsl[0], (int)hsl[1], (int)hsl[2]));
            };
            Assert.DoesNotContain("#5a7fb2", recoloured);
            Assert.Contains(converted("#5a7fb2"), recoloured);
            // Each rule's colour is matched together with its closing "; }", so the short and long
            // colours cannot match each other's result.
            Assert.Contains("color: " + converted("#aabbcc") + "; }", recoloured);
            Assert.Contains("color: " + converted("#abcdef") + "; }", recoloured);

            // Undo restores the file exactly as it was before the filter; Redo brings back the
            // exact recoloured text.
            _app.Ui(() => _app.Behaviors.UndoHSL());
            Assert.Equal(original, File.ReadAllText(working));
            _app.Ui(() => _app.Behaviors.RedoHSL());
            Assert.Equal(recoloured, File.ReadAllText(working));
            // Hue is static, so it is set back to 0 for later tests sharing the app.
            ImageProcessing.Hue = 0;
        }
    }
}
