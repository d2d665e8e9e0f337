/*
 * Shows a list of CSS rules in a drop-down combo above a PropertyGrid that edits the chosen rule.
 * Setting RuleStyles refills the combo with each rule's RealSelector in list order and selects the
 * first entry. The combo's TextChanged handler maps the selected position back into that list,
 * shows the rule in the grid, updates the tooltip and raises RuleSelected. SelectSelector moves
 * the selection from outside, RefreshPropertyWindow redisplays the current rule, and Reset empties
 * the grid and the combo.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace ThemeBuilder.UserControls.Panels
{
    public class CssPropertiesPanel : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.PropertyGrid propertyGrid;
        /// <summary>
        /// Holds the CSSProperties objects shown in the combo; a combo position is used directly as
        /// an index into this list.
        /// </summary>
        private System.Collections.ArrayList _ruleStyles;
        private System.ComponentModel.Container components = null;
        private C1.Win.C1List.C1Combo ruleStyleComboBox;
        /// <summary>
        /// The rule currently in the grid, kept so RefreshPropertyWindow can show it again.
        /// </summary>
        private ThemeBuilder.CssHelper.CSSProperties _cssProperties;
        private System.Windows.Forms.ToolTip toolTip1;

        internal event RuleSelectedEventHandler RuleSelected;

        public CssPropertiesPanel()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        internal System.Collections.ArrayList RuleStyles
        {
            get
            {
                return _ruleStyles;
            }
            set
            {
                _ruleStyles = value;
                AddRuleStylesToComboBox(value);
            }
        }

        /// <summary>
        /// An empty list leaves the combo box empty. Combo positions match list positions, which
        /// the selection handler relies on.
        /// </summary>
        private void AddRuleStylesToComboBox(System.Collections.ArrayList ruleStyles)
        {
            ruleStyleComboBox.ClearItems();
            // A null list throws here on Count, because it is not checked.
            if (ruleStyles.Count < 1)
            {
                return;
            }

            foreach (ThemeBuilder.CssHelper.CSSProperties style in ruleStyles)
            {
                ruleStyleComboBox.AddItem(style.RealSelector);
            }
            // Selecting the first entry changes the combo text, which lets the TextChanged handler
            // put the first rule into the grid.
            ruleStyleComboBox.SelectedIndex = 0;
        }

        private void RuleStyleComboBox_TextChanged(object sender, System.EventArgs e)
        {
            int index = ruleStyleComboBox.SelectedIndex;
            // -1 means nothing is selected, for example after the items were cleared.
            if (index == -1) return;
            // An entry that is not a CSSProperties yields null through "as", and the handler then
            // stops before touching the grid.
            _cssProperties = RuleStyles[index] as ThemeBuilder.CssHelper.CSSProperties;
            if (_cssProperties == null) return;
            propertyGrid.SelectedObject = _cssProperties;
            toolTip1.SetToolTip(ruleStyleComboBox, ruleStyleComboBox.Text);
            RuleSelectedEventArgs arg = new RuleSelectedEventArgs(_cssProperties);
            OnRuleSelected(arg);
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

        private void OnRuleSelected(RuleSelectedEventArgs e)
        {
            if (RuleSelected != null)
            {
                RuleSelected(this, e);
            }
        }

        internal void RefreshPropertyWindow()
        {
            // Assigns the current rule to the grid again, so the grid shows its present values.
            this.propertyGrid.SelectedObject = this._cssProperties;
        }

        internal void SelectSelector(int index)
        {
            // Indexes at or above ListCount are ignored; negative values are not checked here.
            if(index < ruleStyleComboBox.ListCount)
            {
                ruleStyleComboBox.SelectedIndex = index;
            }
        }

        internal void Reset()
        {
            // The list behind RuleStyles is not cleared, so the property still returns the
            // previous rules.
            propertyGrid.SelectedObject = null;
            this._cssProperties = null;
            ruleStyleComboBox.ClearItems();
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CssPropertiesPanel));
            this.propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.ruleStyleComboBox = new C1.Win.C1List.C1Combo();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ruleStyleComboBox)).BeginInit();
            this.SuspendLayout();
            // 
            // propertyGrid
            // 
            this.propertyGrid.BackColor = System.Drawing.SystemColors.Control;
            this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid.HelpVisible = false;
            this.propertyGrid.Location = new System.Drawing.Point(0, 21);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.Size = new System.Drawing.Size(340, 489);
            this.propertyGrid.TabIndex = 0;
            // 
            // ruleStyleComboBox
            // 
            this.ruleStyleComboBox.AddItemSeparator = ';';
            this.ruleStyleComboBox.Caption = "";
            this.ruleStyleComboBox.CaptionHeight = 17;
            this.ruleStyleComboBox.CellTips = C1.Win.C1List.CellTipEnum.Floating;
            this.ruleStyleComboBox.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.ruleStyleComboBox.ColumnCaptionHeight = 17;
            this.ruleStyleComboBox.ColumnFooterHeight = 17;
            this.ruleStyleComboBox.ColumnHeaders = false;
            this.ruleStyleComboBox.ComboStyle = C1.Win.C1List.ComboStyleEnum.DropdownList;
            this.ruleStyleComboBox.ContentHeight = 15;
            this.ruleStyleComboBox.DataMode = C1.Win.C1List.DataModeEnum.AddItem;
            this.ruleStyleComboBox.DeadAreaBackColor = System.Drawing.Color.Empty;
            this.ruleStyleComboBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.ruleStyleComboBox.EditorBackColor = System.Drawing.SystemColors.Window;
            this.ruleStyleComboBox.EditorFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ruleStyleComboBox.EditorForeColor = System.Drawing.SystemColors.WindowText;
            this.ruleStyleComboBox.EditorHeight = 15;
            this.ruleStyleComboBox.ExtendRightColumn = true;
            this.ruleStyleComboBox.Images.Add(((System.Drawing.Image)(resources.GetObject("ruleStyleComboBox.Images"))));
            this.ruleStyleComboBox.ItemHeight = 15;
            this.ruleStyleComboBox.Location = new System.Drawing.Point(0, 0);
            this.ruleStyleComboBox.MatchEntryTimeout = ((long)(2000));
            this.ruleStyleComboBox.MaxDropDownItems = ((short)(5));
            this.ruleStyleComboBox.MaxLength = 32767;
            this.ruleStyleComboBox.MouseCursor = System.Windows.Forms.Cursors.Default;
            this.ruleStyleComboBox.Name = "ruleStyleComboBox";
            this.ruleStyleComboBox.RowSubDividerColor = System.Drawing.Color.DarkGray;
            this.ruleStyleComboBox.Size = new System.Drawing.Size(340, 21);
            this.ruleStyleComboBox.TabIndex = 2;
            this.ruleStyleComboBox.VisualStyle = C1.Win.C1List.VisualStyle.Office2007Blue;
            this.ruleStyleComboBox.TextChanged += new System.EventHandler(this.RuleStyleComboBox_TextChanged);
            this.ruleStyleComboBox.PropBag = resources.GetString("ruleStyleComboBox.PropBag");
            // 
            // CssPropertiesPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.propertyGrid);
            this.Controls.Add(this.ruleStyleComboBox);
            this.Name = "CssPropertiesPanel";
            this.Size = new System.Drawing.Size(340, 510);
            ((System.ComponentModel.ISupportInitialize)(this.ruleStyleComboBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
