namespace C1.Web.iPhone.C1Dialog
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Drawing;
    using C1.Web.iPhone.Design;
    using System.IO;

    /// <summary>
    /// The C1Dialog control.
    /// </summary>

#if (!SILVERLIGHT)
    [ToolboxData("<{0}:C1Dialog runat=\"server\"></{0}:C1Dialog>")]
    [ToolboxBitmap(typeof(C1Dialog), "C1Dialog.png")]
    [Designer(typeof(C1DialogDesigner))]
    [ParseChildren(true)]
    [PersistChildren(false)]
    [Localizable(true)]
    [LicenseProvider(typeof(ProductLicenseProvider))]
#endif
    public class C1Dialog : C1.Web.iPhone.C1ThemeableControl, INamingContainer, ICompositeControlDesignerAccessor, IPostBackDataHandler, IPostBackEventHandler, IUrlResolutionService
    {
        private ContentPanel _contentPanel = null;
        ITemplate _contentTemplate;

        /// <summary>
        /// Initializes a new instance of the <see cref="C1Dialog"/> class.
        /// </summary>
        public C1Dialog()
            : base(HtmlTextWriterTag.Div)
        {
        }

        #region ** properties

        /// <summary>
        /// Gets or sets the content of a <see cref="ContentPanel"/>.
        /// </summary>
        [TemplateContainer(typeof(ContentPanel))]
        [Description("Gets or sets the content of a ContentControl.")]
        [DefaultValue(null)]
        [Browsable(false)]
        [Layout(LayoutType.Misc)]
        [RefreshProperties(RefreshProperties.All)]
        [TemplateInstance(TemplateInstance.Single)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ITemplate Content
        {
            get
            {
                return this._contentTemplate;
            }
            set
            {
                this._contentTemplate = value;
            }
        }

        /// <summary>
        /// Gets the control that is used as the content area.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [Description("Gets the control that is used as the content area.")]
        public ContentPanel ContentPanel
        {
            get
            {
                this.EnsureChildControls();
                if (this._contentPanel == null)
                {
                    this._contentPanel = new ContentPanel();
                    _contentPanel.ID = "CntPnl";
                    _contentPanel.CssClass = "C1DialogContentArea ui-helper-device-width ui-helper-device-height";
                    this.Controls.Add(this._contentPanel);
                }
                return this._contentPanel;
            }
        }

        /// <summary>
        /// Returns css skins list.
        /// </summary>
        public override string[] EmbeddedVisualStyles
        {
            get
            {
                return new string[] { "IPhone" };
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether a server control will be shown as UI on the page.
        /// </summary>
        [Json(true)]
        [DefaultValue(false)]
        [Description("Gets or sets a value that indicates whether a server control will be shown as UI on the page.")]
        public bool DisplayVisible
        {
            get
            {
                return ViewState["DisplayVisible"] != null && (bool)ViewState["DisplayVisible"];
            }
            set
            {
                if (DisplayVisible != value)
                {
                    ViewState["DisplayVisible"] = value;
                    OnPropertyChanged("DisplayVisible");
                }
            }
        }

        /// <summary>
        /// Gets or sets the top position in pixels of the control.
        /// </summary>
        [Json(true, true, "")]
        [DefaultValue(typeof(Unit), "0px")]
        [Description("The top position in pixels where dialog will be shown. Default value is 0.")]
        public virtual Unit Top
        {
            get
            {
                if (ViewState["Top"] != null)
                {
                    return (Unit)ViewState["Top"];
                }
                else
                {
                    return Unit.Pixel(0);
                }
            }
            set
            {
                if (Top != value)
                {
                    if (!value.IsEmpty && value.Type != UnitType.Pixel)
                    {
                        throw new ArgumentException("Only pixels accepted for Top property.");
                    }
                    ViewState["Top"] = value;
                    OnPropertyChanged("Top");
                }
            }
        }

        /// <summary>
        /// Gets or sets the width of the control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override Unit Width
        {
            get
            {
                return base.Width;
            }
            set
            {
                base.Width = value;
            }
        }

        /// <summary>
        /// Gets or sets the height of the control.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override Unit Height
        {
            get { return base.Height; }
            set { base.Height = value; }
        }

        #endregion

        #region ** overrides

        /// <summary>
        /// Searches the current naming container for the specified server control.
        /// </summary>
        /// <param name="id">The <see cref="System.String"/> represented the identifier for the control to be resolved.</param>
        /// <returns>
        /// A<see cref="System.Web.UI.Control"/> that represents the specified control. 
        /// If the specified control is not found, the return value is null.
        /// </returns>
        public override Control FindControl(string id)
        {
            EnsureChildControls();
            Control res = base.FindControl(id);
            if (res != null)
                return res;
            return FindControl(id, Controls);
        }

        private Control FindControl(string id, ControlCollection collection)
        {
            if (collection == null)
                collection = Controls;
            foreach (Control c in collection)
            {
                if (c.ID == id)
                    return c;
                if (c.Controls.Count > 0)
                {
                    Control res = FindControl(id, c.Controls);
                    if (res != null)
                        return res;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Retrieves a <see cref="T:System.Web.UI.Control"/> object from a Controls collection (overrides <see cref="M:System.Web.UI.Control.OnInit(System.EventArgs)"/>).
        /// </summary>
        /// <param name="e">A <see cref="T:System.EventArgs"/> object that contains the event data.</param>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            EnsureChildControls();
        }

        /// <summary>
        /// Gets a <see cref="T:System.Web.UI.ControlCollection"/> object that represents the child controls for a specified server control in the UI hierarchy.
        /// </summary>
        /// <returns>
        /// The collection of child controls for the specified server control.
        /// </returns>
        public override ControlCollection Controls
        {
            get
            {
                EnsureChildControls();
                return base.Controls;
            }
        }

        /// <summary>
        /// Called by the ASP.NET page framework to notify server controls that use composition-based implementation to create any child controls they contain in preparation for posting back or rendering.
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            Controls.Clear();

            this._contentPanel = new ContentPanel();
            _contentPanel.ID = "CntPnl";
            _contentPanel.CssClass = "C1DialogContentArea ui-helper-device-width ui-helper-device-height";
            this.Controls.Add(this._contentPanel);

            if (_contentTemplate != null)
            {
                _contentTemplate.InstantiateIn(this._contentPanel);
            }
        }

        /// <summary>
        /// Raises the <see cref="E:PreRender"/> event.
        /// </summary>
        /// <param name="e">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (!IsDesignMode)
            {
                Common.ResolveUrls(this, Page);
                this.RegisterRunTimeVisualStyleInternal();

                CurrentScriptManager.RegisterScriptControl(this);

                if (!IsDesignMode && Page != null)
                {
                    // work for Raise Events
                    Page.RegisterRequiresRaiseEvent(this);
                    // work for LoadPostData, RaisePostDataChanged
                    Page.RegisterRequiresPostBack(this);
                }
            }
        }
        /// <summary>
        /// Adds HTML attributes and styles that need to be rendered to the specified
        /// <see cref="T:System.Web.UI.HtmlTextWriterTag"/>. This method is used primarily by control developers.
        /// </summary>
        /// <param name="writer">A <see cref="T:System.Web.UI.HtmlTextWriter"/> that represents the output stream to render HTML content on the client.</param>
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            EnsureID();
            // Important! this is stronger method for setting visible
            if (!IsDesignMode && DetermineIsHidden())
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            }
            Unit top = this.Top;
            if (!top.IsEmpty)
            {
                if (Common.IsWebKitTransformsSupported)
                {
                    writer.AddStyleAttribute("-webkit-transform", string.Format("translateY({0}px)", this.Top.Value));
                }
                else
                {
                    writer.AddStyleAttribute(HtmlTextWriterStyle.Top, this.Top.ToString());
                }
            }

            base.AddAttributesToRender(writer);
        }
        /// <summary>
        /// Renders the control to the specified HTML writer.
        /// </summary>
        /// <param name="writer">The <see cref="T:System.Web.UI.HtmlTextWriter"/> object that receives the control content.</param>
        protected override void Render(HtmlTextWriter writer)
        {
            EnsureChildControls();

            // set inner controls state
            Hashtable oldEnabledStatus = new Hashtable();
            if (!IsDesignMode && !Enabled && _contentPanel != null)
            {

                ControlCollection col = this._contentPanel.Controls;
                for (int i = 0; i < col.Count; i++)
                {
                    WebControl c = col[i] as WebControl;
                    if (c != null && !oldEnabledStatus.Contains(c.ClientID))
                    {
                        // Preserve the disabled state
                        oldEnabledStatus[c] = c.Enabled;
                        c.Enabled = false;
                    }
                }
            }

            if (IsDesignMode)
            {
                RenderDesignTimeVisualStyleInternal(writer);
            }

            string oldCSS = this.CssClass;
            string newCss = DetermineCssClass();
            if (oldCSS != string.Empty)
            {
                newCss = " " + newCss;
            }

            this.CssClass = oldCSS + newCss;

            base.Render(writer);

            if (!IsDesignMode)
            {
                CurrentScriptManager.RegisterScriptDescriptors(this);

                JsonSerializationHelper.RenderJsonDataField(writer);
            }

            this.CssClass = oldCSS;
        }

        /// <summary>
        /// Renders the contents of the control to the specified writer.
        /// </summary>
        /// <param name="writer">A <see cref="T:System.Web.UI.HtmlTextWriter"/> that represents the output stream to render HTML content on the client.</param>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            _contentPanel.RenderControl(writer);
        }

        /// <summary>
        /// Renders design-time visual style to the specified writer.
        /// </summary>
        /// <param name="writer">The writer that receives the style markup.</param>
        protected virtual void RenderDesignTimeVisualStyleInternal(HtmlTextWriter writer)
        {
            ThemeHelper.RenderDesignTimeVisualStyle(writer);
        }

        /// <summary>
        /// Registers run-time visual style.
        /// </summary>
        protected virtual void RegisterRunTimeVisualStyleInternal()
        {
            ThemeHelper.RegisterRunTimeVisualStyle();
        }

        /// <summary>
        /// Gets a value indicating whether the control is visible.
        /// </summary>
        /// <returns>True if control is hidden, False if not.</returns>
        protected virtual bool DetermineIsHidden()
        {
            if (!DisplayVisible)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the control css class.
        /// </summary>
        /// <returns>Full css class for specific client styling.</returns>
        protected virtual string DetermineCssClass()
        {
            string cssCLassPostfix = "C1Dialog";
            cssCLassPostfix += " ui-helper-device-width ui-helper-device-height";
            cssCLassPostfix += " C1Dialog_" + VisualStyle;
            return cssCLassPostfix;
        }

        string IUrlResolutionService.ResolveClientUrl(string relativeUrl)
        {
            return ResolveClientUrlInternal(relativeUrl);
        }

        internal string ResolveClientUrlInternal(string relativeUrl)
        {

            if (this.Page == null)
            {
                return "";
            }
            string clientUrl = "";

            if (relativeUrl.StartsWith("res:"))
            {
                string resName = relativeUrl.Remove(0, 4);
                resName = CorrectResourcePath(resName);
                clientUrl = this.Page.ClientScript.GetWebResourceUrl(typeof(C1Dialog), resName);
            }
            else
            {
                clientUrl = this.ResolveClientUrl(relativeUrl);
            }
            // designer fix because we don't have valid referenced resources...
            if (this.Page != null && IsDesignMode)
            {
                string path = Common.ResolvePhysicalPath(this, clientUrl);
                if (System.IO.File.Exists(path))
                {
                    clientUrl = path;
                }
            }
            return clientUrl;
        }

        private static string CorrectResourcePath(string resourceName)
        {
            if (resourceName.IndexOf("C1.Web.iPhone.C1Dialog.Resources.") != -1)
            {
                return resourceName;
            }
            return string.Format("C1.Web.iPhone.C1Dialog.Resources.{0}", resourceName);
        }

        /// <summary>
        /// Gets resource name format for visual styles.
        /// </summary>
        protected override string ResourceNameFormat
        {
            get
            {
                return "C1.Web.iPhone.{0}.VisualStyles.{1}.{2}";
            }
        }

        #endregion

        #region Script Location

        ///<exclude/>
        protected override List<ScriptDescriptor> GetScriptDescriptors()
        {
            List<ScriptDescriptor> scriptDescriptors = new List<ScriptDescriptor>();
            ScriptControlDescriptor descriptor = new ScriptControlDescriptor("C1.Web.iPhone.C1Dialog.C1Dialog", this.ClientID);
            scriptDescriptors.Add(descriptor);
            return scriptDescriptors;
        }

        ///<exclude/>
        protected override List<ScriptReference> GetScriptReferences()
        {
            List<ScriptReference> scriptReferences = base.GetScriptReferences();
            scriptReferences.AddRange(GetControlScriptReferences());

            return scriptReferences;
        }

        ///<exclude/>
        public static List<ScriptReference> GetControlScriptReferences()
        {
            List<ScriptReference> scriptReferences = new List<ScriptReference>();
            scriptReferences.AddRange(FrameworkStringConstants.GetFrameworkScriptReferences());
            string clientUrl = "C1.Web.iPhone.C1Dialog.Resources.C1DialogClient.js";

            ScriptReference scriptReference = new ScriptReference(clientUrl, "C1.Web.iPhone.3");
            scriptReference.NotifyScriptLoaded = true;
            scriptReferences.Add(scriptReference);

            return scriptReferences;
        }
        #endregion

        #region ** IPostBackDataHandler interface

        ///<exclude/>
        protected override void LoadPropertyFromClientData(string propertyName, object value)
        {
        }

        ///<exclude/>
        protected override bool LoadEventFromClientData(string eventName)
        {
            return false;
        }

        /// <summary>
        /// Raises the post back event.
        /// </summary>
        /// <exclude/>
        protected override void RaiseLoadedEvents()
        {
        }

        #endregion

        #region ** ICompositeControlDesignerAccessor interface

        void ICompositeControlDesignerAccessor.RecreateChildControls()
        {
            CreateChildControls();
        }
        #endregion
    }
}
