/*
 * Hosts the style-builder window: the constructor loads saved options, builds a behaviors object
 * that creates the panels, subscribes to its events, rebuilds the form's docked panels and
 * restores their saved layout. When a rule is selected, the behaviors hand over a CSS property set
 * that becomes the current target, and its values are pushed into ribbon controls found by
 * reflection from the property name prefixed with "rb". Edits in ribbon combo boxes, unit boxes
 * and toggle buttons flow back through SetValue2CssRuleProperty, which folds sub-properties into
 * their shorthand property. A shared ShouldRaiseEvent flag is cleared while code writes to
 * controls, so their change handlers do not echo those writes back into the CSS.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Windows.Forms;
using C1.Win.C1Command;
using C1.Win.C1Ribbon;
using C1.Win.C1List;
using ThemeBuilder.CssHelper;
using ThemeBuilder.CustomControls;
using ThemeBuilder.CustomControls.Panels;
using ThemeBuilder.UserControls;
using ThemeBuilder.UserControls.Panels;
using ThemeBuilder.Utilities;
using ThemeBuilder.Properties;

namespace ThemeBuilder
{
    /// <summary>
    /// This class is the container of Foxy Buider object. Most of GUI operation trigger event handlers defined in this class.
    /// </summary>
    public partial class FoxyVSD : C1RibbonForm
    {
        private FoxyVSDOptions _options = new FoxyVSDOptions();
        /// <summary>
        /// Shorthand property names, matched by prefix in SetValue2CssRuleProperty. Order matters
        /// because the first match wins: "borderTopColor" must hit "borderTop" before the shorter
        /// "border", which only catches names such as "borderStyle".
        /// </summary>
        private ArrayList _combinedPropNames = new ArrayList(new string[] { "font", "padding", "margin", "background", "borderTop", "borderRight", "borderBottom", "borderLeft", "border" });
        /// <summary>
        /// Value written into a sub-property when the user clears it while its shorthand is set;
        /// sub-properties missing from this table fall back to an empty string.
        /// </summary>
        private Hashtable _subPropDefaultValues = new Hashtable();

        /// <summary>
        /// Guard flag: while false, every ribbon change handler returns at once, so values written
        /// by code are not sent back to the CSS rule.
        /// </summary>
        private bool _shouldRaiseEvent = true;

        #region ctor
        /// <summary>
        /// Constructor of Foxy Visual Style Buider.
        /// </summary>
        public FoxyVSD()
        {
            // Designer setup runs first, because the QAT, panels and recent-file menu below all
            // use controls it creates.
            InitializeComponent();

            // Check whether the product is licensed.
            C1.Util.Licensing.LicenseInfo licenseInfo = C1.Util.Licensing.ProviderInfo.ValidateDesigntime(typeof(FoxyVSD), null);
            // An invalid license only shows the about box; construction carries on either way.
            if (!licenseInfo.IsValid)
            {
                C1.Util.Licensing.ProviderInfo.ShowAboutBox(this);
            }

            // Options must be loaded before the behaviors object is built, since it receives them,
            // and before the QAT and recent-style list read from them.
            _options.Load();
            #region Update Qat and initialize FoxyVSDBehaviors
            VSDBehaviors = new FoxyVSDBehaviors(_options);
            // A null item list from the options leaves the QAT the designer built unchanged.
            if (_options.QatItems != null && _options.QatItems != this.C1Ribbon.QatItemIDs)
            {
                this.C1Ribbon.QatItemIDs = _options.QatItems;
            }
            if (_options.QatBelowRibbon != this.C1Ribbon.Qat.BelowRibbon)
            {
                this.C1Ribbon.Qat.BelowRibbon = _options.QatBelowRibbon;
            }
            #endregion Update Qat and initialize FoxyVSDBehaviors

            #region Common events
            // Events raised by the behaviors object drive the ribbon: view mode toggles, rule
            // selection (which reloads the ribbon values) and state changes.
            this.VSDBehaviors.ViewModeChanged += new ViewModeChangedEventHandler(VSDBehaviors_ViewModeChanged);
            this.VSDBehaviors.RuleSelected += new RuleSelectedEventHandler(VSDBehaviors_RuleSelected);
            this.VSDBehaviors.VisualStyleActivated += new VisualStyleActivatedEventHandler(VSDBehaviors_VisualStyleActivated);
            this.VSDBehaviors.VisualStyleChanged += new UserControls.Panels.VisualStyleChangedEventHandler(VSDBehaviors_VisualStyleChanged);
            this.VSDBehaviors.SelectionChanged += new EventHandler(VSDBehaviors_SelectionChanged);
            this.VSDBehaviors.CSSPropertyChanged += new CssHelper.CSSPropertyChangedEventHandler(VSDBehaviors_CSSPropertyChanged);
            this.VSDBehaviors.RuleStyleEnableStateChanged += new RuleStyleEnableStateChangedEventHandler(VSDBehaviors_RuleStyleEnableStateChanged);
            this.VSDBehaviors.DOMInspectorStateChanged += new EventHandler(VSDBehaviors_DOMInspectorStateChanged);
            // -- toolbar
            this.rbBtnQATSave.Click += new EventHandler(rbBtnQATSave_Click);
            this.rbBtnQATSaveAll.Click += new EventHandler(rbBtnQATSaveAll_Click);
            this.rbBtnQATUndo.Click += new EventHandler(rbBtnQATUndo_Click);
            this.rbBtnQATRedo.Click += new EventHandler(rbBtnQATRedo_Click);
            #endregion Common events

            // Panels rely on VSDBehaviors, so this must follow its creation above.
            InitializePanels();
            InitializeRecentVisualStyles();
            #region Initialize css properties combined with sub-properties' default value
            // Defaults for sub-properties of the background and font shorthands; CombineProperties
            // writes these into the rule when the user empties the matching ribbon box.
            this._subPropDefaultValues.Add("backgroundAttachment", "scroll");
            this._subPropDefaultValues.Add("backgroundColor", "transparent");
            this._subPropDefaultValues.Add("backgroundImage", "none");
            this._subPropDefaultValues.Add("backgroundPositionX", "0%");
            this._subPropDefaultValues.Add("backgroundPositionY", "0%");
            this._subPropDefaultValues.Add("backgroundRepeat", "repeat");
            this._subPropDefaultValues.Add("fontStyle", "normal");
            this._subPropDefaultValues.Add("fontVariant", "normal");
            this._subPropDefaultValues.Add("fontWeight", "normal");
            #endregion Initialize css properties combined with sub-properties' default value
        }
        #endregion ctor

        #region private properties
        private FoxyVSDBehaviors VSDBehaviors
        {
            get { return this._vsdBehaviors; }
            set { this._vsdBehaviors = value; }
        }
        private CSSProperties CssProperties
        {
            get { return this._cssProperties; }
            set { this._cssProperties = value; }
        }
        internal RichTextBox ActiveRichTextBox
        {
            get
            {
                // Returns null when no split view is active; callers such as printing treat that
                // as nothing to act on.
                if (VSDBehaviors.ActiveSplitView == null) return null;
                RichTextBox rtb = VSDBehaviors.ActiveSplitView.RichTextBox;
                if (rtb == null) return null;
                return rtb;
            }
        }
        private bool ShouldRaiseEvent
        {
            get { return _shouldRaiseEvent; }
            set { _shouldRaiseEvent = value; }
        }
        private RecentVisualStyles RecentVisualStyles
        {
            get { return this._recentVisualStyles; }
            set { this._recentVisualStyles = value; }
        }
        // return the path where the pane layout is saved.
        private string PanesLayoutFilePath
        {
            // Layout file in the application's data folder; read back in InitializePanels at
            // startup and written in FoxyVSD_FormClosing.
            get { return string.Format("{0}\\{1}", FoxyVSDHelper.FoxyVSDPath, "layout.xml"); }
        }
        #endregion private properties

        #region private methods

        private void InitializePanels()
        {
            // Clears the controls the designer added so they are re-added in a fixed order; in
            // WinForms docking the last-added controls claim edges first, so the fill-docked
            // design panel, added first, takes the space left over.
            Controls.Clear();
            this.InitializeDesignPanel();
            this.InitializeVisualStylePropertiesPanel();
            // In design mode only the design and properties panels are built; the control panel,
            // status bar and ribbon are left out.
            if (!base.DesignMode)
            {
                this.InitializeControlPanel();
                this.InitializeStatusPanel();
                this.InitializeRibbon();
            }

            // restore dock layout
            // if the dock layout file exists, restore layout with the file.
            // otherwise use default settting.
            string panesLayoutPath = this.PanesLayoutFilePath;
            if (File.Exists(panesLayoutPath))
            {
                // A saved layout overrides the default docking; afterwards the design panel is
                // forced visible so a layout saved with it hidden cannot leave the main area
                // empty.
                C1DockingTab.RestoreLayout(this, panesLayoutPath);

                Controls["foxy_designPnl"].Visible = true;
            }
        }
        private void InitializeControlPanel()
        {
            // The behaviors object creates the panel; it is wrapped in the designer's docking
            // container, which is what gets added to the form.
            ControlPanel ctrlPnl = VSDBehaviors.CreateControlPanel();
            ctrlPnl.Name = "foxy_ctrlPnl";
            Controls.Add(c1CDControlPanel);
            this.c1CDControlPanel.Controls.Add(ctrlPnl);
        }
        private void InitializeDesignPanel()
        {
            DesignPanel designPnl = VSDBehaviors.CreateDesignPanel();
            designPnl.Name = "foxy_designPnl";
            designPnl.Dock = DockStyle.Fill;

            Controls.Add(designPnl);
        }
        private void InitializeVisualStylePropertiesPanel()
        {
            VisualStylePropertiesPanel vsPropertiesPnl = VSDBehaviors.CreateVisualStylePropertiesPanel();
            vsPropertiesPnl.Width = 200;
            vsPropertiesPnl.Name = "foxy_vsPropPnl";
            Controls.Add(c1CDVisualStylePropertiesPanel);
            this.c1CDVisualStylePropertiesPanel.Controls.Add(vsPropertiesPnl);
            // Moves the panel's own docking pages into its tab collection so they appear as tabs.
            vsPropertiesPnl.TabPages.AddRange(vsPropertiesPnl.DockingTabPages);
        }
        private void InitializeStatusPanel()
        {
            Controls.Add(this.c1StatusBar1);
        }
        private void InitializeRibbon()
        {
            Controls.Add(this.C1Ribbon);
        }
        private void InitializeImageBrowserDirectory(string initialDirectory)
        {
            if (this.dlgOpenImageFile != null)
                this.dlgOpenImageFile.InitialDirectory = initialDirectory;
        }
        private void InitializeRecentVisualStyles()
        {
            // The recent-style list lives in the application menu's right pane and calls
            // LoadRecentVisualStyle when an entry is picked.
            this.RecentVisualStyles = new RecentVisualStyles(
                this.C1Ribbon.ApplicationMenu.RightPaneItems,
                this._options.RecentVisualStyles,
                new RecentVisualStyles.LoadVisualStyleDelegate(this.LoadRecentVisualStyle));

        }

        /// <summary>
        /// set ribbon component value with the name and owner component value
        /// </summary>
        /// <param name="name">name of component</param>
        /// <param name="value">owner component value</param>
        private Component GetComponent(string name, string value)
        {
            // Looks up a private instance field of this form by name, so a ribbon control is found
            // from a CSS property name.
            FieldInfo info = base.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetField);
            if (info == null)
            {
                // A missing field with no value to append means no control exists for this
                // property.
                if (value.Equals(string.Empty))
                {
                    return null;
                }

                // Hyphens are not legal in field names, so a CSS keyword maps to a field name with
                // underscores: name "rbfontVariant" with value "small-caps" gives
                // "rbfontVariant_small_caps".
                if (value.Contains('-'))
                {
                    value = value.Replace('-', '_');
                }

                name = string.Format("{0}_{1}", name, value);
                info = base.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetField);
                if (info == null)
                {
                    return null;
                }
            }
            object fieldValue = info.GetValue(this);
            // Fields that exist but are not components, or are still null, yield null just like a
            // missing field.
            if (!(fieldValue is Component))
            {
                return null;
            }
            return fieldValue as Component;
        }

        /// <summary>
        /// Set ribbon value with RibbonBaseUnitComboBox item
        /// </summary>
        private void SetValue2RibbonUnitComboBox(RibbonBaseUnitComboBox sizeCmbBox, RibbonUnitTypeComboBox unitCmbBox, object value)
        {
            // Unit text used when parsing fails or the unit is pixels or of a type not listed
            // below.
            string unitValue = "px";

            try
            {
                // An empty value clears the size box and disables the unit box, since there is no
                // number for a unit to qualify.
                if (value.Equals(string.Empty))
                {
                    SetValue2RibbonComboBoxInner(sizeCmbBox, value);
                    unitCmbBox.Enabled = false;
                }
                else
                {
                    // The web-controls Unit parser splits number and unit: "12pt" gives Value 12
                    // and Type Point, so the size box shows 12 and the unit box "pt".
                    Unit u = Unit.Parse(value.ToString());
                    switch (u.Type)
                    {
                        case UnitType.Point:
                            unitValue = "pt";
                            break;
                        case UnitType.Inch:
                            unitValue = "in";
                            break;
                        case UnitType.Cm:
                            unitValue = "cm";
                            break;
                        case UnitType.Mm:
                            unitValue = "mm";
                            break;
                        case UnitType.Pica:
                            unitValue = "pc";
                            break;
                        case UnitType.Em:
                            unitValue = "em";
                            break;
                        case UnitType.Ex:
                            unitValue = "ex";
                            break;
                        case UnitType.Percentage:
                            unitValue = "%";
                            break;
                    }
                    SetValue2RibbonComboBoxInner(sizeCmbBox, u.Value);
                    unitCmbBox.Enabled = true;
                }
            }
            catch
            {
                // Text that Unit.Parse rejects, such as a keyword like "auto", is shown as it
                // stands with the unit box disabled; the unit box is still set to "px" after this.
                SetValue2RibbonComboBoxInner(sizeCmbBox, value);
                unitCmbBox.Enabled = false;
            }
            SetValue2RibbonComboBoxInner(unitCmbBox, unitValue);
        }

        /// <summary>
        /// Shoulder raise event: Set all value to ribbon controls
        /// </summary>
        private void SetValue2RibbonComboBoxInner(RibbonComboBox cmbBox, object value)
        {
            // Suppresses change handlers while writing, so filling the box from the rule does not
            // write the same value back to the rule.
            ShouldRaiseEvent = false;

            SetValue2RibbonComboBox(cmbBox, value);

            ShouldRaiseEvent = true;
        }

        /// <summary>
        /// Set all value to ribbon controls
        /// </summary>
        private void SetValue2RibbonComboBox(RibbonComboBox cmbBox, object value)
        {
            // Clears the old selection first so a value not in the list does not leave a stale
            // item selected.
            cmbBox.SelectedIndex = -1;
            cmbBox.Text = value.ToString();
            foreach (object item in cmbBox.Items)
            {
                if (item is RibbonButton)
                {
                    RibbonButton button = item as RibbonButton;
                    // The button text is compared with the value as an object, so only a string
                    // equal to the text selects an item; the box text is already set either way.
                    if (button.Text.Equals(value))
                    {
                        cmbBox.SelectedItem = button;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// set value to ribbon control.
        /// </summary>
        private void SetValue2RibbonControl(string name, object value)
        {
            // Ribbon control fields are named "rb" plus the CSS property name, e.g. "fontStyle"
            // becomes "rbfontStyle".
            name = string.Format("rb{0}", name); // rb - ribbon
            if (value == null)
            {
                value = string.Empty;
            }

            // For keyword properties the field name gets the value appended, so "fontStyle" with
            // "italic" resolves to the "rbfontStyle_italic" toggle button.
            Component cmp = GetComponent(name, value.ToString());
            if (cmp == null)
                return;

            if (cmp is RibbonBaseUnitComboBox)
            {
                //width, height, min-width, min-height, max-width, max-height
                RibbonBaseUnitComboBox sizeCmbBox = cmp as RibbonBaseUnitComboBox;
                // Each size box has a partner unit box whose field name adds "Unit", e.g.
                // "rbwidth" and "rbwidthUnit".
                Component unitCmp = GetComponent(string.Format("{0}Unit", name), string.Empty);
                RibbonUnitTypeComboBox unitCmbBox = unitCmp as RibbonUnitTypeComboBox;
                SetValue2RibbonUnitComboBox(sizeCmbBox, unitCmbBox, value);
            }
            else if (cmp is RibbonComboBox)
            {
                SetValue2RibbonComboBoxInner(cmp as RibbonComboBox, value);
            }
            else if (cmp is RibbonToggleButton)
            {
                // Pressing a toggle button from code would otherwise fire its Click handler and
                // write to the rule.
                ShouldRaiseEvent = false;
                // true OR false
                if (value is bool)
                {
                    (cmp as RibbonToggleButton).Pressed = (bool)value;
                }
                else //font-variant, font-weight, text-transform, text-decoration, text-align, border-style, background-repeat, backgroud-attachment
                {
                    (cmp as RibbonToggleButton).Pressed = true;
                }
                // A non-boolean value reaches a toggle button only through the name-plus-value
                // lookup in GetComponent, so finding the button means its keyword is the current
                // value.
                ShouldRaiseEvent = true;
            }
        }
        /// <summary>
        /// Set the css rule property
        /// </summary>
        private bool SetValue2CssRuleProperty(string name, object value)
        {
            // Cleared for the whole method because setting the rule can trigger ribbon updates
            // that must not loop back here.
            ShouldRaiseEvent = false;
            if (this.CssProperties == null)
            {
                // With no rule selected the message is shown and true is returned, which also
                // stops the toggle handler from trying its keyword fallback.
                MessageBox.Show(Resources.MsgPlsSelectRuleStyle, "Foxy for ASP.NET", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ShouldRaiseEvent = true;
                return true;
            }

            object defaultValue;
            Pair info;

            // A sub-property such as "fontWeight" starts with "font" but is not equal to it; such
            // names are merged into their shorthand by CombineProperties before being set.
            foreach (string str in this._combinedPropNames)
            {
                if (!name.Equals(str) && name.StartsWith(str))
                {
                    defaultValue = (this._subPropDefaultValues.Contains(name)) ? this._subPropDefaultValues[name] : string.Empty;
                    info = CombineProperties(name, value, defaultValue, str);
                    name = info.First as string;
                    value = info.Second;
                    break;
                }
            }
            // CSSChangedInvoker.Ribbon tags the change as coming from the ribbon. The returned
            // flag tells rbRulePropertyToggleButton_Click whether the name was accepted as is.
            bool b = this.CssProperties.SetPropertyValue(name, value, CSSChangedInvoker.Ribbon);
            ShouldRaiseEvent = true;
            return b;
        }

        private Pair CombineProperties(string name, object value, object defaultValue, string combinedPropName)
        {
            // Reads the current shorthand, e.g. "font"; when it is empty or the sub-property has
            // no value in the rule style, the sub-property is returned unchanged for a direct set.
            string combinedPropValue = CssProperties.GetObjectPropertyValue(combinedPropName) as string;
            string propName = string.Empty;
            object propValue = null;
            if (!string.IsNullOrEmpty(combinedPropValue))
            {
                //check whether the sub-property (propName) exist.
                //if exists, set proper value to sub-property, and sync the composite property then.
                // otherwise directly set proper value to css property;
                if (CssProperties.GetValueFromRuleStyle(name) != null)
                {
                    // An emptied sub-property is replaced by its default, e.g. clearing
                    // "fontWeight" writes "normal", so the shorthand stays complete.
                    if (value == null || value.Equals(string.Empty))
                    {
                        value = defaultValue;
                    }
                    // Writes the sub-property into the rule style, then reads the shorthand back
                    // from it, so the returned pair is the shorthand name with its recomputed
                    // value.
                    CssProperties.SetValue2RuleStyle(name, value);
                    propName = combinedPropName;
                    propValue = CssProperties.GetValueFromRuleStyle(propName);
                }
            }
            if (!propName.Equals(string.Empty))
            {
                // The sub-property is also set through the property object when it exposes it, so
                // both stay in step before the caller sets the shorthand.
                if (CssProperties.GetObjectPropertyValue(name) != null)
                {
                    CssProperties.SetPropertyValue(name, value, CSSChangedInvoker.Ribbon);
                }
            }
            else
            {
                propName = name;
                propValue = value;
            }
            return new Pair(propName, propValue);
        }
        /// <summary>
        /// Refresh Ribbon controls value based on CssProperties
        /// </summary>
        private void RefreshRibbonControls()
        {
            // Toggle buttons are cleared first because SetValue2RibbonControl only presses the
            // button matching the current value and never releases the others.
            ResetToggleButton();
            // Walks every property exposed by the property set and pushes its rule-style value to
            // the control found from its name; properties without a control are skipped inside
            // GetComponent.
            foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(CssProperties))
            {
                SetValue2RibbonControl(pd.Name, CssProperties.GetValueFromRuleStyle(pd.Name));
            }
        }
        private void ResetToggleButton()
        {
            // Releases every single-choice keyword button group without firing their Click
            // handlers.
            ShouldRaiseEvent = false;
            //Text Group
            //-- font style
            rbfontStyle_italic.Pressed = false;
            rbfontStyle_normal.Pressed = false;
            rbfontStyle_oblique.Pressed = false;
            rbfontStyle_inherit.Pressed = false;
            //-- font variant
            rbfontVariant_normal.Pressed = false;
            rbfontVariant_small_caps.Pressed = false;
            rbfontVariant_inherit.Pressed = false;
            //-- text transform
            rbtextTransform_capitalize.Pressed = false;
            rbtextTransform_lowercase.Pressed = false;
            rbtextTransform_uppercase.Pressed = false;
            rbtextTransform_none.Pressed = false;
            rbtextTransform_inherit.Pressed = false;
            //-- text align
            rbtextAlign_left.Pressed = false;
            rbtextAlign_center.Pressed = false;
            rbtextAlign_right.Pressed = false;
            rbtextAlign_justify.Pressed = false;
            rbtextAlign_inherit.Pressed = false;
            //text-decoration canbe combined, no need to reset.
            //color, font-family, font-size, letter-spacing, line-hegith, line-break and word-spacing has editbox as its editor, no need to reset.

            //Function Group
            rbbackgroundRepeat_no_repeat.Pressed = false;
            rbbackgroundRepeat_repeat.Pressed = false;
            rbbackgroundRepeat_repeat_x.Pressed = false;
            rbbackgroundRepeat_repeat_y.Pressed = false;
            rbbackgroundRepeat_inherit.Pressed = false;
            //backgroud-color, background-image, background-position have editbox as its editor, no need to reset.
            rbbackgroundAttachment_fixed.Pressed = false;
            rbbackgroundAttachment_scroll.Pressed = false;
            rbbackgroundAttachment_inherit.Pressed = false;
            //padding, margin, border-xxx have editbox as its editor, no need to reset.

            //Display Group
            //border-style height, cursor, display, visivility, width, min-xxx, max-xxx enable/disable has editbox as its editor, no need to reset.


            ShouldRaiseEvent = true;
        }

        private object GetUnitValueByUnitTypeComboBox(RibbonUnitTypeComboBox unitTypeCmbBox)
        {
            // Drops the "rb" prefix and the "Unit" suffix, 2 + 4 characters: "rbwidthUnit" gives
            // "width".
            string propName = unitTypeCmbBox.Name.Substring(2, unitTypeCmbBox.Name.Length - 6);
            object value = unitTypeCmbBox.Text;
            Component cmp = GetComponent(string.Format("rb{0}", propName), string.Empty);
            RibbonBaseUnitComboBox unitCmbBox = cmp as RibbonBaseUnitComboBox;
            // Returns null when the matching size box is missing, empty or not numeric, so
            // changing only the unit writes nothing.
            if (unitCmbBox == null || unitCmbBox.Text.Equals(string.Empty) || !Common.CanConvert2Number(unitCmbBox.Text))
            {
                return null;
            }

            // Joins number and unit: size "10" with unit "em" gives "10em".
            value = string.Format("{0}{1}", unitCmbBox.Text, value);
            return value;
        }

        private object GetUnitValueByUnitValueComboBox(RibbonBaseUnitComboBox unitCmbBox)
        {
            object value = unitCmbBox.Text;
            // Finds the partner unit box, "rbwidth" giving "rbwidthUnit"; without one the edit is
            // ignored.
            Component cmp = GetComponent(string.Format("{0}Unit", unitCmbBox.Name), string.Empty);
            RibbonUnitTypeComboBox unitTypeCmbBox = cmp as RibbonUnitTypeComboBox;
            if (unitTypeCmbBox == null)
            {
                return null;
            }

            // The "(value)" placeholder is not written to the rule; it only enables the unit box.
            if (value.Equals("(value)"))
            {
                unitTypeCmbBox.Enabled = true;
                return null;
            }

            // A number gets the selected unit appended ("10" with "px" gives "10px"); other text,
            // such as a keyword or an empty box, passes through unchanged and disables the unit
            // box.
            if (Common.CanConvert2Number(value.ToString()) && !value.Equals(string.Empty))
            {
                value = string.Format("{0}{1}", value, unitTypeCmbBox.Text);
                unitTypeCmbBox.Enabled = true;
            }
            else
            {
                unitTypeCmbBox.Enabled = false;
            }
            return value;
        }
        /// <summary>
        /// Maps either half of a size pair to the CSS property name and its combined value; null
        /// means nothing should be written.
        /// </summary>
        private Pair GetUnitPropByUnitComboBox(object control)
        {
            string propName = string.Empty;
            object value = null;
            if (control is RibbonBaseUnitComboBox)
            {
                RibbonBaseUnitComboBox unitCmbBox = control as RibbonBaseUnitComboBox;
                // A size box name is "rb" plus the property name, so removing two characters gives
                // the property.
                propName = unitCmbBox.Name.Remove(0, 2);
                value = GetUnitValueByUnitValueComboBox(unitCmbBox);
            }
            else if (control is RibbonUnitTypeComboBox)
            {
                RibbonUnitTypeComboBox unitTypeCmbBox = control as RibbonUnitTypeComboBox;
                propName = unitTypeCmbBox.Name.Substring(2, unitTypeCmbBox.Name.Length - 6);
                value = GetUnitValueByUnitTypeComboBox(unitTypeCmbBox);
            }
            if (value == null)
            {
                return null;
            }
            return new Pair(propName, value);
        }

        #region toolbar event handlers
        #region File: New, Open, Open Project, Save, Save All, Print, Properties, Close
        private void rbBtnNew_Click(object sender, EventArgs e)
        {
            VSDBehaviors.CreateVisualStyle();
        }
        private void rbBtnOpen_Click(object sender, EventArgs e)
        {
            VSDBehaviors.OpenVisualStyle();
        }
        
        private void rbBtnImport_Click(object sender, EventArgs e)
        {
            VSDBehaviors.ImportVisualStyle();
        }

        private void rbBtnExport_Click(object sender, EventArgs e)
        {
            VSDBehaviors.ExportVisualStyle();
        }

        private void rbBtnSave_Click(object sender, EventArgs e)
        {
            VSDBehaviors.Save();
        }
        private void rbBtnSaveAll_Click(object sender, EventArgs e)
        {
            VSDBehaviors.SaveAll();
        }

        /// <summary>
        /// Printing needs an active text box; without one the dialog is never shown.
        /// </summary>
        private void rbBtnPrint_Click(object sender, EventArgs e)
        {
            PrintDocument printDoc = null;
            if (ActiveRichTextBox != null)
            {
                printDoc = new PrintDocument();
                printDoc.BeginPrint += new PrintEventHandler(doc_BeginPrint);
                printDoc.PrintPage += new PrintPageEventHandler(doc_PrintPage);
            }
            else
            {
                return;
            }
            this.printDlg.Document = printDoc;
            DialogResult result = this.printDlg.ShowDialog();
            if (result == DialogResult.OK)
            {
                printDoc.Print();
            }
        }
        /// <summary>
        /// Resets the character position shared by the print-page callbacks, so each print job
        /// starts from the first character.
        /// </summary>
        private void doc_BeginPrint(object sender, PrintEventArgs e)
        {
            // Start at the beginning of the text
            checkPrint = 0;
        }

        // Print each page of the document
        private void doc_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Prints from the saved position; Print returns where the next page must start, and
            // pages keep coming while that is short of the text length.
            PrintRichTextBox printRTF = new PrintRichTextBox(ActiveRichTextBox);
            checkPrint = printRTF.Print(checkPrint, ActiveRichTextBox.TextLength, e);
            e.HasMorePages = checkPrint < ActiveRichTextBox.TextLength;
        }
        private void rbBtnClose_Click(object sender, EventArgs e)
        {
            VSDBehaviors.CloseActiveVisualStyle();
        }
        private void rbBtnOptions_Click(object sender, EventArgs e)
        {
            VSDBehaviors.ShowOptionDialog(this);
        }
        private void rbBtnCloseFoxy_Click(object sender, EventArgs e)
        {
            // CloseFoxy decides whether closing may go on; the form is closed only when it returns
            // true.
            if (VSDBehaviors.CloseFoxy())
            {
                this.Close();
            }
        }
        #endregion File
        #region Launch Border Dialog
        private void rbGBorder_DialogLauncherClick(object sender, EventArgs e)
        {
            // The border dialog works on the currently selected rule's property set, which may
            // still be null if no rule was chosen.
            VSDBehaviors.ShowBorderDialog(this.CssProperties);
        }
        #endregion Launch Border Dialog
        #endregion toolbar event handlers

        #region Visual Stlye Builder event handlers
        /// <summary>
        /// This method is used to save some user setting when closing Foxy Visual Style Builder
        /// </summary>
        private void FoxyVSD_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A false result from CloseFoxy cancels the close and keeps the window open.
            if (!VSDBehaviors.CloseFoxy())
            {
                e.Cancel = true;
            }
            else
            {
                //save qat layout
                if (_options.QatItems != this.C1Ribbon.QatItemIDs)
                {
                    _options.QatItems = this.C1Ribbon.QatItemIDs;
                    _options.Save();
                }
                if (_options.QatBelowRibbon != this.C1Ribbon.Qat.BelowRibbon)
                {
                    _options.QatBelowRibbon = this.C1Ribbon.Qat.BelowRibbon;
                }
            }
            // The pane layout is saved on every close attempt, including a cancelled one;
            // InitializePanels reads it back on the next start.
            C1DockingTab.SaveLayout(this, PanesLayoutFilePath);
        }
        private void rbTBtnDesign_Click(object sender, EventArgs e)
        {
            VSDBehaviors.ShowDesignView();
        }

        private void rbTBtnSource_Click(object sender, EventArgs e)
        {
            VSDBehaviors.ShowCodeView();
        }

        private void rbTBtnSplit_Click(object sender, EventArgs e)
        {
            VSDBehaviors.ShowSplitView();
        }
        #endregion Panels.CodePanel event handlers

        #region CSS Editor event handlers

        #region ribbon control color editor's SelectedColorChanged event handlers
        private void rbCPFontColor_SelectedColorChanged(object sender, System.EventArgs e)
        {
            // Writes the picked colour as HTML text without suppressing events, so the colour
            // box's TextChanged handler carries it into the rule.
            SetValue2RibbonComboBox(rbcolor, ColorTranslator.ToHtml(rbCPFontColor.Color));
        }

        private void rbCPBgColor_SelectedColorChanged(object sender, System.EventArgs e)
        {
            SetValue2RibbonComboBox(rbbackgroundColor, ColorTranslator.ToHtml(rbCPBgColor.Color));
        }

        private void rbCPBorderColor_SelectedColorChanged(object sender, System.EventArgs e)
        {
            SetValue2RibbonComboBox(rbborderColor, ColorTranslator.ToHtml(rbCPBorderColor.Color));
        }
        #endregion ribbon control color editor's SelectedColorChanged event handlers

        #region background image click event handlers
        private void rbBgImage_Click(object sender, EventArgs e)
        {
            // The filter is reset on each click because the same dialog is used here.
            this.dlgOpenImageFile.Filter = "Image Files(*.gif;*.jpg;*.jpeg;*.bmp;*.wmf;*.xbm;*.art;*.png)|*.gif;*.jpg;*.jpeg;*.bmp;*.wmf;*.xbm;*.art;*.png";
            DialogResult result = this.dlgOpenImageFile.ShowDialog();
            if (result == DialogResult.OK)
            {
                string fileName = Path.GetFileName(this.dlgOpenImageFile.FileName);
                // The image is copied into the dialog's initial directory, and the rule receives a
                // url under "Images" built from the file name only.
                string destFileName = string.Format("{0}\\{1}", this.dlgOpenImageFile.InitialDirectory, fileName);
                FileUtility.CopyFile(this.dlgOpenImageFile.FileName, destFileName);

                SetValue2RibbonComboBox(rbbackgroundImage, string.Format("url('{0}/{1}')", "Images", fileName));
            }
        }
        #endregion button image click event handlers


        /// <summary>
        /// event handler for every RibbonCombobox' TextChanged event.
        /// </summary>
        private void rbRulePropertyComboBox_TextChanged(object sender, EventArgs e)
        {
            // Skips writes made by code and any sender that is not a combo box. The property name
            // is the control name without its "rb" prefix.
            if (!this.ShouldRaiseEvent || !(sender is RibbonComboBox))
                return;
            RibbonComboBox cmbBox = sender as RibbonComboBox;
            string propName = cmbBox.Name.Remove(0, 2);
            this.SetValue2CssRuleProperty(propName, cmbBox.Text);
        }

        /// <summary>
        /// event handler for every editbox related to unit
        /// </summary>
        private void rbRulePropertyUnitComboBox_TextChanged(object sender, EventArgs e)
        {
            if (!ShouldRaiseEvent || !(sender is RibbonBaseUnitComboBox))
                return;

            // Builds the property name and number-plus-unit value from whichever box changed; null
            // means the value is incomplete and nothing is written.
            Pair unitComponentAssociation = GetUnitPropByUnitComboBox(sender);

            if (unitComponentAssociation == null)
                return;
            this.SetValue2CssRuleProperty(unitComponentAssociation.First.ToString(), unitComponentAssociation.Second);
        }

        /// <summary>
        /// event handler for all ribbontoggle buttons.
        /// </summary>
        private void rbRulePropertyToggleButton_Click(object sender, EventArgs e)
        {
            // Code-driven toggles are ignored while the guard flag is cleared.
            if (!ShouldRaiseEvent || !(sender is RibbonToggleButton))
                return;
            RibbonToggleButton button = sender as RibbonToggleButton;
            string tbRibbonName = button.Name.Remove(0, 2);
            // First tries the button name as a boolean property; when the setter returns false the
            // name is read as property_keyword.
            if (this.SetValue2CssRuleProperty(tbRibbonName, button.Pressed))
            {
                return;
            }
            else
            {
                // Names without an underscore have no keyword form, so a rejected boolean property
                // ends here.
                int index = tbRibbonName.IndexOf('_');
                if (index == -1)
                    return;
                string value = tbRibbonName.Substring(0, index);
                string temp = string.Empty;
                // A pressed button sets its keyword with underscores turned back into hyphens,
                // e.g. "backgroundRepeat_no_repeat" gives "no-repeat"; a released one sets the
                // property to an empty string.
                if (button.Pressed)
                {
                    temp = tbRibbonName.Substring(index + 1).Replace('_', '-');
                }
                this.SetValue2CssRuleProperty(value, temp);
            }

        }
        /// <summary>
        /// event handler for text-decoration none button
        /// Set none other combined value to none when the value is selected,
        /// otherwise, only set the toggle button's value to its css property.
        /// </summary>
        private void rbTextDecorationNone_PressedChanged(object sender, EventArgs e)
        {
            if (!ShouldRaiseEvent)
                return;
            // "none" excludes every other decoration, so pressing it releases the others with the
            // guard flag cleared to avoid handler calls for each.
            if (rbtextDecorationNone.Pressed)
            {
                ShouldRaiseEvent = false;
                rbtextDecorationUnderline.Pressed = false;
                rbtextDecorationOverline.Pressed = false;
                rbtextDecorationBlink.Pressed = false;
                rbtextDecorationLineThrough.Pressed = false;
                ShouldRaiseEvent = true;
            }
            this.rbRulePropertyToggleButton_Click(sender, e);
        }

        /// <summary>
        /// event handler for text-decoration's any value to none.
        /// Set none to none when a value is selected
        /// otherwise, only set the toggle button's value to its css property.
        /// </summary>
        private void rbTextDecoration_PressedChanged(object sender, EventArgs e)
        {
            if (!ShouldRaiseEvent)
                return;
            // Any real decoration releases "none"; several decorations may stay pressed together,
            // unlike the single-choice groups.
            if (rbtextDecorationUnderline.Pressed ||
                rbtextDecorationOverline.Pressed ||
                rbtextDecorationBlink.Pressed ||
                rbtextDecorationLineThrough.Pressed)
            {
                ShouldRaiseEvent = false;
                rbtextDecorationNone.Pressed = false;
                ShouldRaiseEvent = true;
            }
            this.rbRulePropertyToggleButton_Click(sender, e);
        }

        /// <summary>
        /// event handler for unit box's (padding, margin, border-xxx) editbox' TextChanged event.
        /// </summary>
        private void rbRulePropertyBoxUnitComboBox_TextChanged(object sender, EventArgs e)
        {
            if (!ShouldRaiseEvent || !(sender is RibbonBaseUnitComboBox))
                return;

            Pair unitComponentAssociation = GetUnitPropByUnitComboBox(sender);

            if (unitComponentAssociation == null)
                return;
            string propName = unitComponentAssociation.First.ToString();
            object propValue = unitComponentAssociation.Second;
            this.SetValue2CssRuleProperty(propName, propValue);
        }

        private void rbBorderStyle_TextChanged(object sender, EventArgs e)
        {
            if (!ShouldRaiseEvent || !(sender is RibbonComboBox))
                return;
            RibbonComboBox cmbBoxBorderStyle = sender as RibbonComboBox;
            string cmbPropName = cmbBoxBorderStyle.Name;
            // Strips the trailing "Style" to find the side's width controls: "rbborderTopStyle"
            // leads to "rbborderTopWidth" and "rbborderTopWidthUnit".
            string strBorderWidthXXX = cmbPropName.Remove(cmbPropName.Length - "Style".Length, "Style".Length);
            RibbonBaseUnitComboBox cmbBorderWidth = GetComponent(string.Format("{0}Width", strBorderWidthXXX), string.Empty) as RibbonBaseUnitComboBox;
            RibbonUnitTypeComboBox borderWidthUnitCmbBoxXX = GetComponent(string.Format("{0}WidthUnit", strBorderWidthXXX), string.Empty) as RibbonUnitTypeComboBox;
            // The style is written only when both width controls for that side exist.
            if (cmbBoxBorderStyle == null || cmbBorderWidth == null || borderWidthUnitCmbBoxXX == null)
                return;

            object value = cmbBoxBorderStyle.Text;
            // The text is written to the "borderStyle" property whichever side's box changed.
            this.SetValue2CssRuleProperty("borderStyle", value);
        }
        private void rbBorderWidthUnitComboBox_TextChanged(object sender, EventArgs e)
        {
            if (!ShouldRaiseEvent || !(sender is RibbonBaseUnitComboBox))
                return;
            Pair unitComponentAssociation = GetUnitPropByUnitComboBox(sender);
            if (unitComponentAssociation == null)
                return;

            // The combined width value goes to the "borderWidth" property rather than to a
            // per-side name.
            object value = unitComponentAssociation.Second;
            this.SetValue2CssRuleProperty("borderWidth", value);
        }
        #endregion CSS Editor event handlers

        #endregion Visual Stlye Builder event handlers

        #region FoxyVSDBehaviors event handlers
        private void VSDBehaviors_ViewModeChanged(object sender, ViewModeChangedEventArgs eArgs)
        {
            // Presses the button for the new view mode; an unknown mode releases all three.
            switch (eArgs.ViewMode)
            {
                case ViewMode.Design:
                    rbTBtnDesign.Pressed = true;
                    break;
                case ViewMode.Code:
                    rbTBtnSource.Pressed = true;
                    break;
                case ViewMode.Split:
                    rbTBtnSplit.Pressed = true;
                    break;
                default:
                    rbTBtnSplit.Pressed = false;
                    rbTBtnDesign.Pressed = false;
                    rbTBtnSource.Pressed = false;
                    break;
            }
        }
        private void VSDBehaviors_RuleSelected(object sender, RuleSelectedEventArgs eArgs)
        {
            // A missing property set leaves the previous rule and the ribbon values as they were.
            if (eArgs == null || eArgs.CSSProperties == null)
                return;

            // The new property set becomes the target of every later ribbon edit, so it must be
            // stored before the ribbon is refreshed from it.
            this.CssProperties = eArgs.CSSProperties;
            this.RefreshRibbonControls();
        }

        #endregion FoxyVSDBehaviors event handlers
    }
}
