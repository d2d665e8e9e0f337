using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.ComponentModel;

namespace C1.Web.iPhone.C1ViewPort 
{
    /// <summary>
    /// Represents the container for navigation controls.
    /// </summary>
    public class C1NavigationBarPanel : Panel, INamingContainer
    {
        C1ViewPort _viewPort;

        Web.iPhone.C1Button.C1Button _leftButton;
        HtmlGenericControl _centerf;
        Web.iPhone.C1Button.C1Button _rightButton;
        HtmlGenericControl _titleBar;

        ContentPanel _templateContainer;

        /// <summary>
        /// Create new instance of navigation bar panel.
        /// </summary>
        /// <param name="viewPort">C1ViewPort control instance.</param>
        public C1NavigationBarPanel(C1ViewPort viewPort)
            : base()
        {
            _viewPort = viewPort;
        }

        #region Properties
        /// <summary>
        /// Gets or sets boolean value that determines whether panel is visible or not.
        /// </summary>
        [JsonAttribute(true, true, true)]
        [DefaultValue(true)]
        [Description("Gets or sets boolean value if panel is visible.")]
        public bool DisplayVisible
        {
            get
            {
                // A null ViewState entry means the value was never set, so the panel counts as
                // visible by default.
                if (ViewState["DisplayVisible"] == null) return true;
                else
                    return (bool)(ViewState["DisplayVisible"]);
            }
            set
            {
                ViewState["DisplayVisible"] = value;
            }
        }

        /// <summary>
        /// Gets or sets ContentPanel instance, which can be used for customizing navigation bars' content.
        /// </summary>
        public ContentPanel TemplateContainer
        {
            get { return _templateContainer; }
            set
            {
                // The old container is removed from Controls before the new one is attached, so at
                // most one template container is ever a child of this panel.
                if (_templateContainer != null)
                {
                    if (Controls.Contains(_templateContainer))
                        Controls.Remove(_templateContainer);
                    _templateContainer = null;
                }
                _templateContainer = value;
                // If the new value is null, nothing is added and the panel goes back to its
                // built-in title bar.
                AddTemplateContainer();
            }
        }

        void AddTemplateContainer()
        {
            if (_templateContainer != null && !Controls.Contains(_templateContainer))
            {
                Controls.Add(_templateContainer);
            }
        }
        #endregion

        #region Overrides & Control
        /// <summary>
        /// Creates child controls based on navigation elements of owner C1ViewPort contro.
        /// </summary>
        protected override void CreateChildControls()
        {
            // Clearing first keeps a repeated call from adding a second title bar and segmented
            // buttons next to the first ones.
            Controls.Clear();
            // The left and right buttons belong to the view port and are only reparented here, so
            // changing them on the view port also changes what this bar renders.
            _leftButton = _viewPort.LeftButton;

            _centerf = new HtmlGenericControl("h1");

            _rightButton = _viewPort.RightButton;

            _titleBar = new HtmlGenericControl("DIV");
            _titleBar.Attributes.Add("class", "C1TitleBar");
            _titleBar.Controls.Add(_leftButton);
            _titleBar.Controls.Add(_centerf);
            _titleBar.Controls.Add(_rightButton);

            Controls.Add(_titleBar);
            Controls.Add(_viewPort.SegmentedButtons);

            // A template container assigned before child creation is added here, after the title
            // bar and segmented buttons, so it always comes last among the children.
            AddTemplateContainer();
        }

        /// <summary>
        /// Building the children before PreRender makes sure the reparented buttons go through
        /// their own PreRender.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            EnsureChildControls();
            base.OnPreRender(e);
        }

        /// <summary>
        /// Renders control content.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            EnsureChildControls();
            // The user's CssClass is saved, merged with "C1NavigationBar" only for this render and
            // restored afterwards, so ViewState never keeps the combined value. For example,
            // "dark" renders as "dark C1NavigationBar" but stays "dark".
            string cssClass = CssClass;
            string myClass = "C1NavigationBar";
            if (!string.IsNullOrEmpty(cssClass))
            {
                myClass = cssClass + " " + myClass;
            }

            CssClass = myClass;

            // Assigning a template container hides the built-in title bar and segmented buttons
            // even when DisplayVisible is true, because the template is meant to replace them.
            if (_templateContainer != null)
            {
                _titleBar.Style.Add(HtmlTextWriterStyle.Display, "none");
                _viewPort.SegmentedButtons.DisplayVisible = false;
            }
            if (!DisplayVisible)
                writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");


            base.Render(writer);

            // Restoring the class keeps repeated renders from adding "C1NavigationBar" again each
            // time.
            CssClass = cssClass;
        }

        /// <summary>
        /// Every call also reapplies the view port's text, styles and bar type, so changes made to
        /// the view port late in the page cycle still show up in the output.
        /// </summary>
        protected override void EnsureChildControls()
        {
            base.EnsureChildControls();
            SetUpChildren();
        }

        void SetUpChildren()
        {
            // _centerf is null until CreateChildControls has run, so this guard covers a call made
            // before the children exist.
            if (_centerf != null)
            {
                _centerf.Attributes["class"] = "C1Text C1TitleNode";
                _centerf.InnerHtml = _viewPort.Text;
            }

            // Segmented buttons always take their visual style from the view port, so any style
            // set directly on them is overwritten here.
            for (int i = 0; i < _viewPort.SegmentedButtons.Buttons.Count; i++)
            {
                C1.Web.iPhone.C1Button.C1Button but = _viewPort.SegmentedButtons.Buttons[i];
                but.VisualStyle = _viewPort.VisualStyle;
                but.UseEmbeddedVisualStyles = _viewPort.UseEmbeddedVisualStyles;
                but.VisualStylePath = _viewPort.VisualStylePath;
            }
            // Only one of the title bar and the segmented buttons is shown at a time. Any other
            // bar type leaves both as they were.
            switch (_viewPort.NavigationBarType)
            {
                case C1NavigationBarType.TitleBar:
                    _viewPort.SegmentedButtons.DisplayVisible = false;
                    // The display style is removed only if it is present, which undoes the "none"
                    // set when the type was previously SegmentedButtons.
                    if (_titleBar.Style[HtmlTextWriterStyle.Display] != null)
                    {
                        _titleBar.Style.Remove(HtmlTextWriterStyle.Display);
                    }
                    break;
                case C1NavigationBarType.SegmentedButtons:
                        _viewPort.SegmentedButtons.DisplayVisible = true;
                        // Style.Add replaces an existing Display entry, so calling this more than
                        // once still leaves a single "none".
                        _titleBar.Style.Add(HtmlTextWriterStyle.Display, "none");
                    break;
            }
        }
        #endregion
    }

    ///<summary Version="C1ViewPort" DevControl="True" Serializable="False">
    ///  <summary locale="en">
    /// Represents the left C1Button of the C1ViewPort control.
    /// </summary>
    ///</summary>
    [ToolboxItem(false)]
    public class C1NavigationBarLeftButton : Web.iPhone.C1Button.C1Button
    {
        C1ViewPort _viewPort;

        /// <summary>
        /// Create new insatance of C1NavigationBarLeftButton.
        /// </summary>
        /// <param name="viewPort">C1ViewPort control instance.</param>
        public C1NavigationBarLeftButton(C1ViewPort viewPort)
            : base()
        {
            // The default type is Back and the ID is fixed to "LeftButton", which matches the
            // DefaultValue on the overridden properties.
            this.ButtonType = Web.iPhone.C1Button.C1ButtonType.Back;
            _viewPort = viewPort;
            this.ID = "LeftButton";
        }

        internal override void VerifyLicense()
        {
            _licFlag = true;
        }

        #region Override properties
        /// <summary>
        /// Gets or sets the server control identifier.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DefaultValue("LeftButton")]
        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
                base.ID = value;
            }
        }

        /// <summary version="" type="Property" DefaultValue="C1ButtonType.Back" Serializable="True" MetaDataRequired="False">
        ///   <summary locale="en" >
        /// Gets or sets the type of button to display.
        /// </summary>
        /// </summary>
        [DefaultValue(Web.iPhone.C1Button.C1ButtonType.Back)]
        public override Web.iPhone.C1Button.C1ButtonType ButtonType
        {
            get
            {
                return base.ButtonType;
            }
            set
            {
                base.ButtonType = value;
            }
        }

        /// <summary version="" type="Property" DefaultValue="Represents the width of the left C1Button of the C1ViewPort control. (default 68px)" Serializable="False" MetaDataRequired="False">
        ///   <summary locale="en" >
        /// Gets or sets the width of the left C1Button of the C1ViewPort control.
        /// </summary>
        /// </summary>
        public override Unit Width
        {
            get
            {
                return base.Width;
            }
            set
            {
                // Only pixel widths are accepted. Anything wider than 68 is clamped rather than
                // rejected, so setting 100px stores 68px.
                if (value.Type != UnitType.Pixel)
                    throw new ArgumentException("Left Button Width can be set only in pixels");
                if (value.Value > 68)
                    value = Unit.Pixel(68);
                base.Width = value;
            }
        }

        /// <summary>
        /// Gets or sets value that determines whether the button is visible or not.
        /// </summary>
        [Obsolete("This property has been deprecated, please, use C1ViewPort's LeftButtonVisibility property in order to hide button.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new bool DisplayVisible
        {
            get
            {
                // A view port setting of Hidden takes priority over the button's own flag.
                if (_viewPort != null && _viewPort.LeftButtonVisibility == C1LeftButtonVisibility.Hidden)
                    return false;
                return base.DisplayVisible;
            }
            set
            {
                base.DisplayVisible = value;
            }
        }

        /// <summary>
        /// Gets or sets the visual style name of the control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override string VisualStyle
        {
            // The style always comes from the owning view port. The empty setter means values
            // assigned here are ignored.
            get
            {
                return _viewPort.VisualStyle;
            }
            set
            {
            }
        }

        /// <summary>
        /// Gets or sets value that determines whether control should use C1 embedded visual styles or not.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override bool UseEmbeddedVisualStyles
        {
            get
            {
                return _viewPort.UseEmbeddedVisualStyles;
            }
            set
            {
            }
        }

        /// <summary>
        /// Gets or sets the path to the visual styles.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override string VisualStylePath
        {
            get
            {
                return _viewPort.VisualStylePath;
            }
            set
            {
            }
        } 
        #endregion

        #region Control
        /// <summary>
        /// Outputs markup to the specified writer object.
        /// </summary>
        /// <param name="writer">The object that receives the control content.</param>
        protected override void Render(HtmlTextWriter writer)
        {
            // "C1LeftButton" goes first and the user's classes follow. The original value is
            // restored after rendering so ViewState is not changed.
            string cssClass = CssClass;
            string myClass = "C1LeftButton";

            if (!String.IsNullOrEmpty(cssClass))
            {
                myClass += " ";
                myClass += cssClass;
            }

            CssClass = myClass;
            base.Render(writer);

            CssClass = cssClass;
        }

        /// <summary>
        /// Determines whether element is hidden or not.
        /// </summary>
        /// <returns>If control is hidden returns true; otherwise returns false.</returns>
        protected override bool DetermineIsHidden()
        {
            if (_viewPort != null)
            {
                // Both Hidden and Automatic hide the left button here. Only other settings fall
                // back to the base check.
                if (_viewPort.LeftButtonVisibility == C1LeftButtonVisibility.Hidden ||
                    (int)_viewPort.LeftButtonVisibility == (int)C1LeftButtonVisibility.Auto)
                    return true;
            }
            return base.DetermineIsHidden();
        }
        #endregion
    }

    /// <summary>
    /// Represents the right C1Button of the C1ViewPort control.
    /// </summary>
    [ToolboxItem(false)]
    public class C1NavigationBarRightButton : Web.iPhone.C1Button.C1Button
    {
        C1ViewPort _viewPort;

        /// <summary>
        /// Create new insatance of C1NavigationBarRightButton.
        /// </summary>
        /// <param name="viewPort">C1ViewPort control instance.</param>
        public C1NavigationBarRightButton(C1ViewPort viewPort)
            : base()
        {
            // The default type is Forward and the ID is fixed to "RightButton", which matches the
            // DefaultValue on the overridden properties.
            this.ButtonType = Web.iPhone.C1Button.C1ButtonType.Forward;
            _viewPort = viewPort;
            this.ID = "RightButton";
        }

        internal override void VerifyLicense()
        {
            _licFlag = true;
        }

        #region Override properties
        /// <summary>
        /// Gets or sets the server control identifier.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DefaultValue("RightButton")]
        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
                base.ID = value;
            }
        }

        /// <summary version="" type="Property" DefaultValue="C1ButtonType.Forward" Serializable="True" MetaDataRequired="False">
        ///   <summary locale="en" >
        /// Gets or sets the type of button to display.
        /// </summary>
        /// </summary>
        [DefaultValue(Web.iPhone.C1Button.C1ButtonType.Forward)]
        public override Web.iPhone.C1Button.C1ButtonType ButtonType
        {
            get
            {
                return base.ButtonType;
            }
            set
            {
                base.ButtonType = value;
            }
        }

        /// <summary version="" type="Property" DefaultValue="Represents the width of the Right C1Button of the C1ViewPort control.  (default 68px)" Serializable="False" MetaDataRequired="False">
        ///   <summary locale="en" >
        /// Gets or sets the width of the Right C1Button of the C1ViewPort control.
        /// </summary>
        /// </summary>
        public override Unit Width
        {
            get
            {
                return base.Width;
            }
            set
            {
                // Same rule as the left button: the unit must be pixels, and values above 68 are
                // clamped to 68px.
                if (value.Type != UnitType.Pixel)
                    throw new ArgumentException("Right Button Width can be set only in pixels");
                if (value.Value > 68)
                    value = Unit.Pixel(68);
                base.Width = value;
            }
        }

        /// <summary>
        /// Gets or sets the visual style name of the control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override string VisualStyle
        {
            // The style always comes from the owning view port. The empty setter means values
            // assigned here are ignored.
            get
            {
                return _viewPort.VisualStyle;
            }
            set
            {
            }
        }

        /// <summary>
        /// Gets or sets value that determines whether control should use C1 embedded visual styles or not.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override bool UseEmbeddedVisualStyles
        {
            get
            {
                return _viewPort.UseEmbeddedVisualStyles;
            }
            set
            {
            }
        }

        /// <summary>
        /// Gets or sets the path to the visual styles.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override string VisualStylePath
        {
            get
            {
                return _viewPort.VisualStylePath;
            }
            set
            {
            }
        } 
        #endregion

        #region Control
        /// <summary>
        /// Outputs markup to the specified writer object.
        /// </summary>
        /// <param name="writer">The object that receives the control content.</param>
        protected override void Render(HtmlTextWriter writer)
        {
            // "C1RightButton" goes first and the user's classes follow. The original value is
            // restored after rendering.
            string cssClass = CssClass;

            string myClass = "C1RightButton";

            if (!String.IsNullOrEmpty(cssClass))
            {
                myClass += " ";
                myClass += cssClass;
            }

            CssClass = myClass;
            base.Render(writer);

            CssClass = cssClass;
        }

        /// <summary>
        /// Determines whether element is hidden or not.
        /// </summary>
        /// <returns>If control is hidden returns true; otherwise returns false.</returns>
        protected override bool DetermineIsHidden()
        {
            return base.DetermineIsHidden();
        }
        #endregion
    }

    /// <summary>
    /// Represents the SegmentedButtons of the C1ViewPort control.
    /// </summary>
    [ToolboxItem(false)]
    public class C1NavigationBarSegmentedButtons : Web.iPhone.C1SegmentedButtons.C1SegmentedButtons
    {
        /// <summary>
        /// Create new insatance of C1NavigationBarSegmentedButtons.
        /// </summary>
        public C1NavigationBarSegmentedButtons()
        {
        }

        internal override void VerifyLicense()
        {
            _licFlag = true;
        }

        #region Overriden properties
        /// <summary>
        /// Gets or sets value that determines whether control should use C1 embedded visual styles or not.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override bool UseEmbeddedVisualStyles
        {
            get
            {
                return base.UseEmbeddedVisualStyles;
            }
            set
            {
                base.UseEmbeddedVisualStyles = value;
            }
        }

        /// <summary>
        /// Gets or sets the server control identifier.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
                base.ID = value;
            }
        }

        /// <summary>
        /// Gets or sets the value whether control is visible or not.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override bool DisplayVisible
        {
            get
            {
                return base.DisplayVisible;
            }
            set
            {
                base.DisplayVisible = value;
            }
        } 
        #endregion
    }
}
