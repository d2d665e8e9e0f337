/*
 * Shows a box model preview beside four side editors and keeps both in step with one CSS property
 * per side of the selected rule. The constructor builds the controls. OnLoad fills them from the
 * rule while _updating is raised, so loading writes nothing back. An editor change goes through
 * EditorChanged, which writes the property and redraws that side of the preview. A value changed
 * in the preview sets the matching editor, whose own change event then takes the same path. The
 * three subclasses only supply the editor type and the name prefix and suffix.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ThemeBuilder.CssHelper;
using ThemeBuilder.Properties;
using ThemeBuilder.UserControls;

namespace ThemeBuilder.Views
{
    /// <summary>
    /// Base of the Border, Margin and Padding dialogs: the box model preview of the selected rule
    /// and one unit editor per side. A side edited in either place is written to the rule through
    /// CSSProperties, named prefix + side + suffix, for example "marginTop" or "borderLeftWidth".
    /// </summary>
    internal abstract class BoxDialog : Form
    {
        /// <summary>
        /// The order here fixes the index of each side: _editors[i] edits Sides[i], and both
        /// Array.IndexOf lookups depend on it.
        /// </summary>
        private static readonly BoxSide[] Sides = new BoxSide[] { BoxSide.Top, BoxSide.Right, BoxSide.Bottom, BoxSide.Left };

        private CSSProperties _cssProperties;
        private BoxMode _boxMode;
        private string _prefix;
        private string _suffix;
        private CSSBoxModelPreview _preview;
        /// <summary>
        /// Parallel to Sides, one editor per side.
        /// </summary>
        private Control[] _editors = new Control[4];
        /// <summary>
        /// True while OnLoad fills the editors, so their change events do not write the values
        /// straight back to the rule.
        /// </summary>
        private bool _updating;

        protected BoxDialog(CSSProperties cssProperties, BoxMode boxMode, string prefix, string suffix, string title)
        {
            _cssProperties = cssProperties;
            _boxMode = boxMode;
            _prefix = prefix;
            _suffix = suffix;

            this.SetUpFixedDialog(title, new Size(560, 330));

            _preview = new CSSBoxModelPreview(boxMode);
            _preview.Location = new Point(10, 10);
            _preview.BoxValueChanged += new BoxValueChangedEventHandler(preview_BoxValueChanged);
            this.Controls.Add(_preview);

            for (int i = 0; i < Sides.Length; i++)
            {
                Label label = new Label();
                label.Text = Sides[i].ToString() + ":";
                label.AutoSize = true;
                // Rows are 40 px apart; for Bottom (i = 2) the label sits at y 102 and its editor
                // at y 96.
                label.Location = new Point(380, 22 + i * 40);
                this.Controls.Add(label);

                Control editor = this.CreateEditor();
                editor.Location = new Point(430, 16 + i * 40);
                _editors[i] = editor;
                this.Controls.Add(editor);
            }

            Button btnClose = new Button();
            btnClose.Text = "Close";
            // Edits are written as they happen, so closing by button, Enter or Escape keeps them.
            btnClose.DialogResult = DialogResult.OK;
            btnClose.Location = new Point(470, 295);
            btnClose.Click += delegate { this.Close(); };
            this.Controls.Add(btnClose);
            this.AcceptButton = btnClose;
            this.CancelButton = btnClose;
        }

        /// <summary>
        /// Creates a side's unit editor; it calls EditorChanged when its value changes.
        /// </summary>
        protected abstract Control CreateEditor();

        protected abstract string GetEditorValue(Control editor);

        protected abstract void SetEditorValue(Control editor, string value);

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The dialog edits the selected rule; without one there is nothing to edit.
            if (_cssProperties == null)
            {
                MessageBox.Show(Resources.MsgPlsSelectRuleStyle, "Foxy for ASP.NET", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
                return;
            }
            // Raised so that SetEditorValue below does not feed each loaded value back through
            // EditorChanged.
            _updating = true;
            _preview.UpdateBoxValue(_cssProperties);
            for (int i = 0; i < Sides.Length; i++)
                this.SetEditorValue(_editors[i], _cssProperties.GetPropertyValue(this.PropertyName(Sides[i])));
            _updating = false;
        }

        private string PropertyName(BoxSide side)
        {
            // For example, "padding" + Bottom + "" gives "paddingBottom".
            return _prefix + side.ToString() + _suffix;
        }

        protected void EditorChanged(Control editor)
        {
            // Ignores changes made during OnLoad and changes made when no rule was given.
            if (_updating || _cssProperties == null)
                return;
            // The editor's place in _editors gives its side; only editors created by this dialog
            // may call this method.
            int i = Array.IndexOf(_editors, editor);
            string value = this.GetEditorValue(editor);
            _cssProperties.SetPropertyValue(this.PropertyName(Sides[i]), value, CSSChangedInvoker.PropertyWindow);
            // Only the changed side of the preview is redrawn, not the whole box.
            _preview.UpdateBoxValue(_boxMode, Sides[i], value);
        }

        private void preview_BoxValueChanged(object sender, BoxValueChangedEventArgs eArgs)
        {
            // A side outside the four gives -1 and is ignored, as is a change for another box
            // mode.
            int i = Array.IndexOf(Sides, eArgs.BoxSide);
            if (eArgs.BoxMode != _boxMode || i < 0)
                return;
            // Setting the editor raises its change, which writes the rule.
            this.SetEditorValue(_editors[i], eArgs.Value + "px");
        }
    }

    /// <summary>
    /// Edits marginTop, marginRight, marginBottom and marginLeft.
    /// </summary>
    internal class MarginDialog : BoxDialog
    {
        public MarginDialog(CSSProperties cssProperties)
            : base(cssProperties, BoxMode.Margin, "margin", string.Empty, "Margin")
        {
        }

        protected override Control CreateEditor()
        {
            MarginUnitUserControl editor = new MarginUnitUserControl();
            // Passes the editor itself, so the base class can find which side changed.
            editor.UnitChanaged += delegate { this.EditorChanged(editor); };
            return editor;
        }

        protected override string GetEditorValue(Control editor)
        {
            return ((MarginUnitUserControl)editor).Value;
        }

        protected override void SetEditorValue(Control editor, string value)
        {
            ((MarginUnitUserControl)editor).Value = value;
        }
    }

    internal class PaddingDialog : BoxDialog
    {
        public PaddingDialog(CSSProperties cssProperties)
            : base(cssProperties, BoxMode.Padding, "padding", string.Empty, "Padding")
        {
        }

        protected override Control CreateEditor()
        {
            PaddingUnitUserControl editor = new PaddingUnitUserControl();
            editor.UnitChanaged += delegate { this.EditorChanged(editor); };
            return editor;
        }

        protected override string GetEditorValue(Control editor)
        {
            return ((PaddingUnitUserControl)editor).Value;
        }

        protected override void SetEditorValue(Control editor, string value)
        {
            ((PaddingUnitUserControl)editor).Value = value;
        }
    }

    internal class BorderDialog : BoxDialog
    {
        /// <summary>
        /// The "Width" suffix limits it to borderTopWidth, borderRightWidth, borderBottomWidth and
        /// borderLeftWidth.
        /// </summary>
        public BorderDialog(CSSProperties cssProperties)
            : base(cssProperties, BoxMode.Border, "border", "Width", "Border")
        {
        }

        protected override Control CreateEditor()
        {
            BorderWidthUnitUserControl editor = new BorderWidthUnitUserControl();
            editor.UnitChanaged += delegate { this.EditorChanged(editor); };
            return editor;
        }

        protected override string GetEditorValue(Control editor)
        {
            return ((BorderWidthUnitUserControl)editor).Value;
        }

        protected override void SetEditorValue(Control editor, string value)
        {
            ((BorderWidthUnitUserControl)editor).Value = value;
        }
    }
}
