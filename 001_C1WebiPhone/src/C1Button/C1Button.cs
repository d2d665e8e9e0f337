using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using System.Xml.Serialization;
using C1.Web.iPhone.Design;

namespace C1.Web.iPhone.C1Button
{
    /// <summary>
    /// The C1Button renders a button that fires either client-side click event,
    /// or post back with server side click event.
    /// </summary>
    [Localizable(true)]
    [LicenseProvider(typeof(ControlLicenseProvider))]
    [PersistChildren(false)]
#pragma warning disable 0618
    [Designer(typeof(C1ButtonDesigner))]
#pragma warning restore 0618
    [ToolboxBitmap(typeof(C1Button), "C1Button.png")]
    [DefaultEvent("Click"), ParseChildren(true), ToolboxData("<{0}:C1Button runat=\"server\" Text=\"Button\"></{0}:C1Button>")]
    public class C1Button : C1ThemeableControl, System.Web.UI.IPostBackDataHandler, System.Web.UI.IPostBackEventHandler, IUrlResolutionService
    {
        #region ** fields

        string _imageUrl = "";
        string _activeImageUrl = "";
        string _disabledImageUrl = "";

        
        Unit _imageWidth = Unit.Empty;
        Unit _imageHeight = Unit.Empty;
        Unit _imagePaddingTop = Unit.Empty;
        Unit _imagePaddingLeft = Unit.Empty;
        Unit _imagePaddingRight = Unit.Empty;

        #endregion

        #region ** ctor

        /// <summary>
        /// Creates a new <see cref="C1Button"/>.
        /// </summary>
        public C1Button()
            : base(HtmlTextWriterTag.Div)
        {
        }

        /// <summary>
        /// Creates a new <see cref="C1Button"/> that has specified setting.
        /// </summary>
        /// <param name="settings">The setting of a <see cref="C1Button"/>.</param>
        public C1Button(C1ButtonSettings settings)
            : this()
        {
            this.Text = settings.Text;
            this.ButtonType = settings.ButtonType;
            this.NavigateUrl = settings.NavigateUrl;
        }

        /// <summary>
        /// Creates a new <see cref="C1Button"/> that has specified Text property.
        /// </summary>
        /// <param name="text">The text of the button.</param>
        public C1Button(string text)
            : this()
        {
            this.Text = text;
        }

        /// <summary>
        /// Creates a new <see cref="C1Button"/>.
        /// </summary>
        /// <param name="buttonType">The type of the button.</param>
        public C1Button(C1ButtonType buttonType)
            : this()
        {
            this.ButtonType = buttonType;
        }

        /// <summary>
        /// Creates a new <see cref="C1Button"/>.
        /// </summary>
        /// <param name="text">The text of the button.</param>
        /// <param name="buttonType">The type of the button.</param>
        public C1Button(string text, C1ButtonType buttonType)
            : this()
        {
            this.Text = text;
            this.ButtonType = buttonType;
        }

        /// <summary>
        /// Creates a new <see cref="C1Button"/>.
        /// </summary>
        /// <param name="text">The text of the button.</param>
        /// <param name="buttonType">The type of the button.</param>
        /// <param name="navigateUrl">The url of the page to navigate to when the button is clicked.</param>
        public C1Button(string text, C1ButtonType buttonType, string navigateUrl)
            : this()
        {
            this.Text = text;
            this.ButtonType = buttonType;
            this.NavigateUrl = navigateUrl;
        }

        #endregion ** ctor

        #region ** options

        /// <summary>
        /// Gets or sets a value that indicates whether a control will be shown as UI on the page.
        /// </summary>
        [Json(true, true, true)]
        [DefaultValue(true)]
        [Description("Gets or sets a value that indicates whether a control will be shown as UI on the page.")]
        public virtual bool DisplayVisible
        {
            get
            {
                // A missing view state entry means the default of true; an explicit false is
                // stored.
                return ViewState["DisplayVisible"] == null || (bool)ViewState["DisplayVisible"];
            }

            set
            {
                // Comparing before storing keeps view state and change notifications free of no-op
                // assignments.
                if (DisplayVisible != value)
                {
                    ViewState["DisplayVisible"] = value;
                    OnPropertyChanged("DisplayVisible");
                }
            }
        }

        ///// ------------------------------------------- Client side functions/events ---------------------

        /// <summary>
        /// This client side event fires on client side when button is clicked.
        /// </summary>
        [ClientSideHandlerArgs("button, cancelArgs")]
        [Json(true, true, "")]
        [Category("Client Side Events")]
        [DefaultValue("")]
        [Description("This client side event fires on client side when button is clicked.")]
        [Layout(LayoutType.Behavior)]
#pragma warning disable 0618
        [Editor("C1.Web.iPhone.Design.UITypeEditors.C1ClientHandlerUITypeEditor", typeof(UITypeEditor))]
#pragma warning restore 0618
        [Bindable(false)]
        public string OnClientClick
        {
            get
            {
                if (ViewState["OnClientClick"] == null)
                {
                    return string.Empty;
                }

                return (string)ViewState["OnClientClick"];
            }

            set
            {
                // Unlike the other view state properties, this setter raises no property change
                // notification.
                if (OnClientClick != value)
                {
                    ViewState["OnClientClick"] = value;
                }
            }
        }

        ///// --------------------------------------------------- Image settings --------------------------

        /// <summary>
        /// Gets or sets the URL path to the image that will be shown along with button text.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue("")]
        [Description("Gets or sets the URL path to the image that will be shown along with button text.")]
        [Editor(typeof(ImageUrlEditor), typeof(UITypeEditor))]
        [Layout(LayoutType.Appearance)]
        [UrlProperty()]
        [Json(true)]
        public string ImageUrl
        {
            get
            {
                return _imageUrl;
            }

            // The image url setters turn null into "" so the rendering and resolution code can
            // assume a non-null string.
            set
            {
                if (value == null)
                {
                    value = "";
                }

                _imageUrl = value;
            }
        }

        /// <summary>
        /// Gets or sets which side, left or right, the image will be rendered from the menu item.
        /// </summary>
        [DefaultValue(ImagePosition.Left)]
        [Description("Gets or sets which side, left or right, the image will be rendered from the menu item.")]
        [Json(true, true, ImagePosition.Left)]
        [Category("Appearance")]
        [Layout(LayoutType.Appearance)]
        public ImagePosition ImagePosition
        {
            // An auto property is not kept in view state, so a value set in code is lost on post
            // back unless it is set again.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the image top padding value.
        /// </summary>
        [System.ComponentModel.Category("Appearance")]
        [DefaultValue(typeof(Unit), "")]
        [Description("Gets or sets the image top padding value.")]
        [Layout(LayoutType.Appearance)]
        public virtual Unit ImagePaddingTop
        {
            // The padding and image size fields are plain fields rather than view state, so values
            // set in code are not kept across post backs.
            get { return this._imagePaddingTop; }
            set
            {
                this._imagePaddingTop = value;
            }
        }

        /// <summary>
        /// Gets or sets the image left padding value.
        /// </summary>
        [System.ComponentModel.Category("Appearance")]
        [DefaultValue(typeof(Unit), "")]
        [Description("Gets or sets the image left padding value.")]
        [Layout(LayoutType.Appearance)]
        public virtual Unit ImagePaddingLeft
        {
            get { return this._imagePaddingLeft; }
            set
            {
                this._imagePaddingLeft = value;
            }
        }

        /// <summary>
        /// Gets or sets the image right padding value.
        /// </summary>
        [System.ComponentModel.Category("Appearance")]
        [DefaultValue(typeof(Unit), "")]
        [Description("Gets or sets the image right padding value.")]
        [Layout(LayoutType.Appearance)]
        public virtual Unit ImagePaddingRight
        {
            get { return this._imagePaddingRight; }
            set
            {
                this._imagePaddingRight = value;
            }
        }

        /// <summary>
        /// Gets or sets the fixed width of the image.
        /// </summary>        
        [Category("Appearance")]
        [DefaultValue(typeof(Unit), "")]
        [Description("Gets or sets the fixed width of the image.")]
        [Json(true, true, "")]
        [Layout(LayoutType.Appearance)]
        public virtual Unit ImageWidth
        {
            get { return this._imageWidth; }
            set
            {
                this._imageWidth = value;
            }
        }

        /// <summary>
        /// Gets or sets the fixed height of the image.
        /// </summary>
        [Json(true, true, "")]        
        [Category("Appearance")]
        [DefaultValue(typeof(Unit), "")]
        [Description("Gets or sets the fixed height of the image.")]
        [Layout(LayoutType.Appearance)]
        public virtual Unit ImageHeight
        {
            get { return this._imageHeight; }
            set
            {
                this._imageHeight = value;
            }
        }

        /// <summary>
        /// Gets or sets the URL path to the image that will be shown when button is touched.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue("")]
        [Description("Gets or sets the URL path to the image that will be shown when button is touched.")]
        [Editor(typeof(ImageUrlEditor), typeof(UITypeEditor))]
        [Layout(LayoutType.Appearance)]
        [UrlProperty()]
        [Json(true)]
        public string ActiveImageUrl
        {
            get
            {
                return _activeImageUrl;
            }

            set
            {
                if (value == null)
                {
                    value = "";
                }

                _activeImageUrl = value;
            }
        }

        /// <summary>
        /// Gets or sets the URL path to the image that will be shown when button is disabled.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue("")]
        [Description("Gets or sets the URL path to the image that will be shown when button is disabled.")]
        [Editor(typeof(ImageUrlEditor), typeof(UITypeEditor))]
        [Layout(LayoutType.Appearance)]
        [UrlProperty()]
        [Json(true)]
        public string DisabledImageUrl
        {
            get
            {
                return _disabledImageUrl;
            }

            set
            {
                if (value == null)
                {
                    value = "";
                }

                _disabledImageUrl = value;
            }
        }

        /// <summary>
        /// Gets or sets the type of the button.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(C1ButtonType.Standard)]
        [Description("Gets or sets the type of the button.")]
        [Layout(LayoutType.Appearance)]
        [NotifyParentProperty(true)]
        [RefreshProperties(RefreshProperties.All)]
        public virtual C1ButtonType ButtonType
        {
            get
            {
                if (ViewState["ButtonType"] != null)
                {
                    return (C1ButtonType)ViewState["ButtonType"];
                }

                return C1ButtonType.Standard;
            }

            set
            {
                if (ButtonType != value)
                {
                    ViewState["ButtonType"] = value;
                    OnPropertyChanged("ButtonType");
                }
            }
        }

        /// <summary>
        /// Gets or sets the button text.
        /// </summary>
        [Json(true, true, "")]
        [Category("Appearance")]
        [DefaultValue("")]
        [Description("Gets or sets the button text.")]
        [Layout(LayoutType.Appearance)]
        [NotifyParentProperty(true)]
        public string Text
        {
            get
            {
                if (ViewState["Text"] != null)
                {
                    return (string)ViewState["Text"];
                }

                return "";
            }

            // Null is stored as "", so Text never returns null and WriteEncodedText always gets a
            // string.
            set
            {
                if (value == null)
                {
                    value = "";
                }

                if (Text != value)
                {
                    ViewState["Text"] = value;
                    OnPropertyChanged("Text");
                }
            }
        }

        /// <summary>
        /// Gets or sets the URL to navigate to when the button is clicked.
        /// </summary>
        [Json(true, true, "")]
        [Category("Appearance")]
        [DefaultValue("")]
        [Description("Gets or sets the URL to navigate to when the button is clicked.")]
        [Layout(LayoutType.Appearance)]
        [NotifyParentProperty(true)]
        [UrlProperty()]
        public virtual string NavigateUrl
        {
            get
            {
                if (ViewState["NavigateUrl"] != null)
                {
                    return (string)ViewState["NavigateUrl"];
                }

                return "";
            }

            // Unlike Text, a null value is stored as is; the getter then returns "" because a null
            // entry reads as missing.
            set
            {
                if (NavigateUrl != value)
                {
                    ViewState["NavigateUrl"] = value;
                    OnPropertyChanged("NavigateUrl");
                }
            }
        }

        #endregion ** options

        /// <summary>
        /// Only the one built-in visual style ships embedded with this control.
        /// </summary>
        public override string[] EmbeddedVisualStyles
        {
            get
            {
                return new string[] { "IPhone" };
            }
        }

        /// <summary>
        /// Sets or retrieves a value that indicates whether or not the control posts back to the server each time a user interacts with the control. 
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(false)]
        [Description("Sets or retrieves a value that indicates whether or not the control posts back to the server each time a user interacts with the control. ")]
        [Layout(LayoutType.Behavior)]
        [Json(true)]
        public bool AutoPostBack
        {
            get
            {
                // A missing view state entry means false, so post back stays off by default.
                return ViewState["AutoPostBack"] != null && (bool)ViewState["AutoPostBack"];
            }

            set
            {
                if (AutoPostBack != value)
                {
                    ViewState["AutoPostBack"] = value;
                    OnPropertyChanged("AutoPostBack");
                }
            }
        }


        #region ** events

        /// <summary>
        /// Fires when button is clicked.
        /// </summary>
        [Category("Events")]
        [Description("Fires when button is clicked.")]
        [Browsable(true)]
        public event EventHandler Click;

        /// <summary>
        /// Raises the <see cref="C1Button.Click"/> event.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        protected virtual void OnClick(EventArgs e)
        {
            if (Click != null)
            {
                Click(this, e);
            }
        }

        #endregion ** events

        #region ** overrides

        /// <summary>
        /// Raises the <see cref="Control.PreRender"/> event.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // register C1 script control
            if (!this.IsDesignMode)
            {
                this.RegisterRunTimeVisualStyleInternal();
                this.CurrentScriptManager.RegisterScriptControl(this);
                // The design-mode test repeats the outer one; only the Page null check adds
                // anything here.
                if (!this.IsDesignMode && Page != null)
                {
                    // Registering for both raise-event and post-back data lets the control read
                    // client data and raise Click on every post back, even when the button did not
                    // cause it.
                    Page.RegisterRequiresRaiseEvent(this);
                    Page.RegisterRequiresPostBack(this);
                }
            }
        }

        /// <summary>
        /// Adds the HTML attributes for the specified <see cref="C1Button"/> to the 
        /// specified <see cref="HtmlTextWriter"/> object. 
        /// </summary>
        /// <param name="writer">An <see cref="HtmlTextWriter"/> that represents the 
        /// output stream to render HTML content on the client.</param>
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            // Hiding is applied only at run time so an empty or hidden button stays visible on the
            // design surface.
            if (DetermineIsHidden() && !this.IsDesignMode)
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            }

            // When Height is set, line-height is matched to it so the text sits vertically
            // centered; with an empty Height, no line-height is written.
            Unit lineHeight = this.Height;

            if (!lineHeight.IsEmpty)
            {
                writer.AddStyleAttribute("line-height", this.Height.ToString());
            }

            // Base attributes are added after the custom styles so they share one style attribute
            // on the outer div.
            base.AddAttributesToRender(writer);
        }

        /// <summary>
        /// Renders the control to the specified HTML writer.
        /// </summary>
        /// <param name="writer">
        /// An <see cref="HtmlTextWriter"/> that represents the output stream to render HTML content on the client.
        /// </param>
        protected override void Render(HtmlTextWriter writer)
        {
            // Script descriptors and the JSON data field are emitted only at run time; at design
            // time there is no ScriptManager to register with.
            if (!this.IsDesignMode)
            {
                CurrentScriptManager.RegisterScriptDescriptors(this);
                JsonSerializationHelper.RenderJsonDataField(writer);
            }

            // Built from the base class "C1Button C1Button_<VisualStyle>" followed by the CSS
            // class for the button type, e.g. "C1Button C1Button_IPhone" plus the type's class.
            string cssClass = DetermineCssClass();
            string currentCssClass = this.CssClass;
            
            // The leading space is only needed when the user already set a CssClass, so the result
            // is "user C1Button ..." and never starts with a space.
            if (currentCssClass != string.Empty)
            {
                cssClass = " " + cssClass;
            }

            // CssClass is swapped only for the duration of base.Render so the generated classes
            // reach the markup but are never kept in the property or its view state.
            this.CssClass = currentCssClass + cssClass;
            
            base.Render(writer);
            
            // Restores the user's value; if base.Render throws, this line is skipped and the
            // combined class stays in CssClass.
            this.CssClass = currentCssClass;
        }

        protected virtual void RenderDesignTimeVisualStyleInternal(HtmlTextWriter writer)
        {
            ThemeHelper.RenderDesignTimeVisualStyle(writer);
        }

        protected virtual void RegisterRunTimeVisualStyleInternal()
        {
            ThemeHelper.RegisterRunTimeVisualStyle();
        }

        /// <summary>
        /// Renders the image and the text of the button.
        /// </summary>
        /// <param name="writer"></param>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            // The image node is always rendered, even without an image, so the client script can
            // find it; it is hidden with display:none instead.
            this.RenderImage(writer);

            writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1TextNode");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.WriteEncodedText(Text);
            writer.RenderEndTag();

            // The design-time visual style is written inside the control because the designer does
            // not load registered run-time styles.
            if (this.IsDesignMode)
            {
                this.RenderDesignTimeVisualStyleInternal(writer);
            }
        }

        #endregion

        #region ** render methods

        protected virtual void RenderImage(HtmlTextWriter writer)
        {
            // The disabled image replaces ImageUrl only when the button is disabled and a disabled
            // image is set; ActiveImageUrl is not used here.
            string imageUrl = DetermineImageUrlAccordingState();
            
            // The display:none style is queued before RenderBeginTag, so it lands on the wrapping
            // image node div, not on the img element.
            if (string.IsNullOrEmpty(imageUrl))
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            }

            // The imageUrl argument is not used; the class depends on the position alone, and
            // unknown values fall back to the left layout.
            writer.AddAttribute(HtmlTextWriterAttribute.Class, GetImageNodeClassByImagePositionInternal(this.ImagePosition, imageUrl));
            writer.RenderBeginTag(HtmlTextWriterTag.Div);

            // With no Page the resolved url is empty and the src attribute is left out.
            string imageClientUrl = ResolveClientUrlInternal(imageUrl);

            // Attributes added from here on apply to the img tag, because the wrapping div's
            // attributes were consumed by the previous RenderBeginTag.
            if (!string.IsNullOrEmpty(imageClientUrl))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Src, imageClientUrl);
            }

            writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1Image");
            // A fixed alt text is written for every image, whatever it shows.
            writer.AddAttribute(HtmlTextWriterAttribute.Alt, "IMG");            
            writer.AddAttribute(HtmlTextWriterAttribute.Align, "middle");
            
            // The image padding properties are written as CSS margins, not padding, and each is
            // written only when set.
            if (!ImagePaddingTop.IsEmpty)
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.MarginTop, this.ImagePaddingTop.ToString());
            }

            if (!ImagePaddingLeft.IsEmpty)
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.MarginLeft, this.ImagePaddingLeft.ToString());
            }

            if (!ImagePaddingRight.IsEmpty)
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.MarginRight, this.ImagePaddingRight.ToString());
            }

            // Width and height go out as HTML attributes rather than styles, so Unit strings like
            // "20px" end up inside the attribute value.
            if (!this.ImageWidth.IsEmpty)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Width, this.ImageWidth.ToString());
            }

            if (!this.ImageHeight.IsEmpty)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Height, this.ImageHeight.ToString());
            }

            if (!Enabled)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
            }

            writer.RenderBeginTag(HtmlTextWriterTag.Img);
            writer.RenderEndTag();
            writer.RenderEndTag();
        }

        internal static string GetImageNodeClassByImagePositionInternal(ImagePosition imagePosition, string imageUrl)
        {
            switch (imagePosition)
            {
                case ImagePosition.Left:
                    return "C1ImageNode C1LeftImageNode";
                case ImagePosition.Right:
                    return "C1ImageNode C1RightImageNode";
                default:
                    return "C1ImageNode C1LeftImageNode";
            }
        }

        /// <summary>
        /// Order matters: the disabled image wins only when both conditions hold; otherwise
        /// ImageUrl is returned as is, possibly empty.
        /// </summary>
        protected virtual string DetermineImageUrlAccordingState()
        {
            string imageUrl = ImageUrl;

            if (!this.Enabled && !string.IsNullOrEmpty(this.DisabledImageUrl))
            {
                imageUrl = DisabledImageUrl;
            }

            return imageUrl;
        }

        /// <summary>
        /// A button with no text and no ImageUrl counts as hidden even when DisplayVisible is true;
        /// the disabled image alone does not keep it shown.
        /// </summary>
        protected virtual bool DetermineIsHidden()
        {
            if (!DisplayVisible)
            {
                return true;
            }

            // Only ImageUrl is checked, so a button whose only image is DisabledImageUrl is still
            // hidden.
            return (string.IsNullOrEmpty(Text) && string.IsNullOrEmpty(ImageUrl));
        }

        /// <summary>
        /// Determines css class of button.
        /// </summary>
        /// <returns></returns>
        protected virtual string DetermineCssClass()
        {
            string cssClass = "C1Button C1Button_" + this.VisualStyle;

            cssClass += " ";
            cssClass += C1ButtonTypeConverter.GetCssClassByButtonType(ButtonType);
            return cssClass;
        }

        #endregion

        #region ** IUrlResolutionService Members

        string IUrlResolutionService.ResolveClientUrl(string relativeUrl)
        {
            return this.ResolveClientUrlInternal(relativeUrl);
        }

        #endregion

        #region ** other

        /// <summary>
        /// Resolves url for client side. It will resolve at design time and runtime.
        /// </summary>
        /// <param name="relativeUrl">The url to resolve for client side.</param>
        /// <returns>The resolved url(full path for design time or relative path to web site root for run time).</returns>
        /// <remarks>
        /// Note: If you want to hardcode an url in code, then don't use web site root relative url.
        /// Because web site root relative url will not resolved at design time.
        /// Instead of that, please use <see cref="ResolveClientUrl"/> to give the url.
        /// </remarks>
        protected virtual string ResolveClientUrlInternal(string relativeUrl)
        {
            // Without a Page there is nothing to resolve against, so the result is empty and
            // callers must handle it.
            if (this.Page == null)
            {
                return "";
            }

            String returnUrl = "";

            // relativeUrl must not be null here; StartsWith would throw. The url properties of
            // this control always hold at least "".
            if (relativeUrl.StartsWith("res:"))
            {
                // Strips the four-character "res:" prefix; for example "res:arrow.png" becomes
                // "arrow.png" before the resource name is built.
                string res = relativeUrl.Remove(0, 4);
                string resourceName = ResolveResourceNameInternal(res);

                returnUrl = Page.ClientScript.GetWebResourceUrl(typeof(C1Button), resourceName);
            }
            else
            {
                returnUrl = ResolveClientUrl(relativeUrl);
            }

            // In the designer, a resolved url that points to an existing file is swapped for its
            // physical path so the design surface can load it; otherwise the web url is kept.
            if (Page != null && this.IsDesignMode)
            {
                // if control is in design mode and wroks well in asp.net proj

                string phyPath = Common.ResolvePhysicalPath(this, returnUrl);

                if (File.Exists(phyPath))
                {
                    returnUrl = phyPath;
                }
            }

            return returnUrl;
        }

        /// <summary>
        /// A name that already contains the resource namespace is returned unchanged, so fully
        /// qualified names are never prefixed twice; for example "x.png" becomes
        /// "C1.Web.iPhone.C1Button.Resources.x.png".
        /// </summary>
        private static string ResolveResourceNameInternal(string resName)
        {
            if (resName.IndexOf("C1.Web.iPhone.C1Button.Resources.") != -1)
            {
                return resName;
            }
            return string.Format("C1.Web.iPhone.C1Button.Resources.{0}", resName);
        }

        protected override string ResourceNameFormat
        {
            get
            {
                // The three placeholders are filled by the base class, presumably with the
                // control, the visual style and the file name.
                return "C1.Web.iPhone.{0}.VisualStyles.{1}.{2}";
            }
        }
        #endregion

        #region ** client side options

        /// <summary>
        /// Only a control descriptor with the client type name and ClientID is sent; the property
        /// values travel through the JSON data field written in Render.
        /// </summary>
        protected override List<ScriptDescriptor> GetScriptDescriptors()
        {
            List<ScriptDescriptor> scs = new List<ScriptDescriptor>();
            ScriptControlDescriptor scd = new ScriptControlDescriptor("C1.Web.iPhone.C1Button.C1Button", this.ClientID);
            scs.Add(scd);

            return scs;
        }

        protected override List<ScriptReference> GetScriptReferences()
        {
            List<ScriptReference> list = base.GetScriptReferences();
            list.AddRange(C1Button.GetControlScriptReferences());

            return list;
        }

        /// <summary>
        /// Public and static so other controls that host buttons can pull in the same scripts; the
        /// base framework scripts come first because the button script depends on them.
        /// </summary>
        public static List<ScriptReference> GetControlScriptReferences()
        {
            List<ScriptReference> referenceList = new List<ScriptReference>();
            referenceList.AddRange(FrameworkStringConstants.GetControlBaseScriptStringList());
            ScriptReference it = new ScriptReference("C1.Web.iPhone.C1Button.Resources.C1ButtonClient.js", "C1.Web.iPhone.3");
            // NotifyScriptLoaded is set so the ScriptManager is told when the embedded script has
            // finished loading.
            it.NotifyScriptLoaded = true;
            referenceList.Add(it);

            return referenceList;
        }

        #endregion

        #region ** data loading and firing events

        /// <summary>
        /// Initializes a property based on user input from client instance.
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        /// <param name="value">The value for the property.</param>
        protected override void LoadPropertyFromClientData(string propertyName, object value)
        {
            // Null values and unknown property names are ignored; only Text and ButtonType can be
            // changed from the client.
            if (value != null)
            {
                // client side sends here values to change server side.
                if (propertyName != null)
                {
                    switch (propertyName)
                    {
                        case "Text":
                            this.Text = C1ThemeableControl.GetButtonTypeTextFromClientData(value);
                            break;
                        case "ButtonType":
                            // The converted value is cast straight to C1ButtonType, with no range
                            // check.
                            this.ButtonType = (C1ButtonType)C1ThemeableControl.GetButtonTypeFromClientData(value);
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Determines if the event can be fired on the server.
        /// </summary>
        /// <param name="eventName">The name of the event.</param>
        protected override bool LoadEventFromClientData(string eventName)
        {
            // Only "Click" is accepted; the args are stored and not raised yet, so every property
            // from client data is applied before the handler runs.
            switch (eventName)
            {
                case "Click":
                    this._serverBtnEventArgs = new EventArgs();
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Raises the events loaded from the client state.
        /// </summary>
        protected override void RaiseLoadedEvents()
        {
            // The args are cleared after raising so one client click fires Click once, even if
            // this runs again in the same request.
            if (_serverBtnEventArgs != null)
            {
                OnClick(_serverBtnEventArgs);
                _serverBtnEventArgs = null;
            }

        }

        /// <summary>
        /// Non-null only between LoadEventFromClientData and RaiseLoadedEvents; it marks a pending
        /// server click.
        /// </summary>
        private EventArgs _serverBtnEventArgs = null;

        #endregion
    }

#if DUPLICATE_OF_C1BUTTON_OTHERS // ImagePosition is built from C1Button.others.cs
    /// <summary>
    /// Specifies the image position.
    /// </summary>
    public enum ImagePosition
    {
        Left,

        Right
    }
#endif
}
