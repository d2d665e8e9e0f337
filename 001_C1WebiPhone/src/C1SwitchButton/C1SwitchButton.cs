using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using C1.Web.iPhone.Design;
using C1.Util.Licensing;
using C1.Web.iPhone;

namespace C1.Web.iPhone.C1SwitchButton
{
    /// <summary>
    /// Switch Button - check-off button with on/off states.
    /// </summary>
    [ToolboxData("<{0}:C1SwitchButton runat=\"server\"></{0}:C1SwitchButton>")]
    [ParseChildren(true)]
    [PersistChildren(false)]
    [DefaultProperty("Checked")]
    [DefaultEvent("CheckedChanged")]
    [Localizable(true)]
    [Designer(typeof(C1SwitchButtonDesigner))]
    [LicenseProvider(typeof(ProviderInfo))]
    [System.Drawing.ToolboxBitmap(typeof(C1SwitchButton), "C1SwitchButton.png")]
    public class C1SwitchButton : C1ThemeableControl, IPostBackEventHandler, IPostBackDataHandler
    {
        private JsonSerializableHelper _serializer = null;
        /// <summary>
        /// Set when posted client data reports a CheckedChanged event, and consumed by
        /// RaiseLoadedEvents, so each report raises the event once.
        /// </summary>
        private bool _isLostEvent = false;
        /// <summary>
        /// Also decides PostbackOnCheckedChanged: the flag sent to the client is true only while at
        /// least one server handler is attached.
        /// </summary>
        CheckedChangedHandler _checkedChangedHandler = null;

        /// <summary>
        /// Constructor of the C1SwitchButton class.
        /// </summary>
        public C1SwitchButton()
            : base(System.Web.UI.HtmlTextWriterTag.Div)
        {
            _serializer = new JsonSerializableHelper(this, this);
        }

        #region Properties

        /// <summary>
        /// Gets the string used to format assembly resource names to locate .css resources.
        /// </summary>
        protected override string ResourceNameFormat
        {
            get { return "C1.Web.iPhone.{0}.VisualStyles.{1}.{2}"; }
        }
        /// <summary>
        /// Gets or sets the visual style name used by the control.
        /// </summary>
        [LayoutAttribute(LayoutType.Appearance)]
        [Category("Appearance")]
        [Bindable(true)]
        [DefaultValue("IPhone")]
        [Description("Gets or sets the visual style name used by the control.")]
        [Json(true, true, "")]
        public override string VisualStyle
        {
            get
            {
                if(ViewState["VisualStyle"] != null)
                    return (string)ViewState["VisualStyle"];
                return "IPhone";
            }
            set 
            { 
                ViewState["VisualStyle"] = value;
                OnVisualStyleChanged();
            }
        }

        /// <summary>
        /// Gets embedded visual style names of the <see cref="C1SwitchButton"/> control.
        /// </summary>
        public override string[] EmbeddedVisualStyles
        {
            get { return new string[] { "IPhone" }; }

        }

        /// <summary>
        /// Gets or sets a value that indicates whether a postback
        /// to the server automatically occurs when the user switches
        /// the checkbutton. The default is false.
        /// </summary>
        [LayoutAttribute(LayoutType.Behavior)]
        [Json(true)]
        [DefaultValue(false)]
        [Category("Behavior")]
        [Description("Sets or retrieves a value that indicates whether or not the control posts back to the server each time a user interacts with the control. ")]
        public bool AutoPostBack
        {
            // A missing ViewState entry means false, so the default is not stored in view state.
            get { return ViewState["AutoPostBack"] != null && (bool)ViewState["AutoPostBack"]; }
            set 
            {
                if (AutoPostBack != value)
                {
                    ViewState["AutoPostBack"] = value;
                    OnPropertyChanged("AutoPostBack");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the C1SwitchButton control is checked. 
        /// </summary>
        [Json(true, true, false)]
        [DefaultValue(false)]
        public bool Checked
        {
            get { return ViewState["Checked"] != null && (bool)ViewState["Checked"]; }
            set
            {
                // ViewState is written and a change notified only when the value actually differs,
                // so setting the same value again has no effect.
                if (Checked != value)
                {
                    ViewState["Checked"] = value;
                    OnPropertyChanged("Checked");
                }
            }
        }


        #region overrided properties

        /// <summary>
        /// Gets or sets the width of Switch Button control.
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
        /// Gets or sets the height of Switch Button control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override Unit Height
        {
            get
            {
                return base.Height;
            }
            set
            {
                base.Height = value;
            }
        }


        #endregion

        #endregion

        #region Server events implementation


        /// <summary>
        /// Whether the widget need postback when checked changed. 
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [Json(true, true, false)]
        public bool PostbackOnCheckedChanged
        {
            get
            {
                // Exposed to the client through the Json attribute, so the client knows whether a
                // postback is needed when the switch is toggled.
                return _checkedChangedHandler != null;
            }
        }

        /// <summary>
        /// Fires when switch button checked/unchecked.
        /// </summary>
        [Category("Events")]
        [Browsable(true)]
        [Description("Fires when switch button checked/unchecked.")]
        public event CheckedChangedHandler CheckedChanged
        {
            add { _checkedChangedHandler += value; }
            remove { _checkedChangedHandler -= value; }
        }

        #endregion

        #region Client side event implementation


        /// <summary>
        /// Fires when switch button is checked/unchecked.
        /// </summary>
        [Json(true, true, "")]
        [ClientSideHandlerArgs("button")]
        [DefaultValue("")]
        [Category("Client Side Events")]
        [Description("Fires on client side when switch button is checked/unchecked.")]
        [Editor("C1.Web.iPhone.Design.UITypeEditors.C1ClientHandlerUITypeEditor", typeof(System.Drawing.Design.UITypeEditor))]
        [Bindable(false)]
        [LayoutAttribute(LayoutType.Behavior)]
        public string OnClientCheckedChanged
        {
            get
            {
                if (ViewState["OnClientCheckedChanged"] == null)
                    return string.Empty;
                else
                    return (string)ViewState["OnClientCheckedChanged"];
            }
            set
            {
                if (OnClientCheckedChanged != value)
                {
                    ViewState["OnClientCheckedChanged"] = value;
                }
            }
        }

        #endregion

        #region Base Control overridings
        /// <summary>
        /// Registers scripts and script controls to the page.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> object that contains 
        /// the event data.</param>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            if (!IsDesignMode)
            {
                if (Page != null)
                {
                    // Both registrations are needed so the page passes postback data to this
                    // control and then calls its event-raising step, even when the control did not
                    // cause the postback.
                    Page.RegisterRequiresRaiseEvent(this);
                    Page.RegisterRequiresPostBack(this);
                }
                // Skipped in design mode; RenderContents writes the design-time style instead.
                ThemeHelper.RegisterRunTimeVisualStyle();

                CurrentScriptManager.RegisterScriptControl<C1SwitchButton>(this);
            }
        }

        /// <summary>
        /// Renders the content of the control to the specified HTML text writer.
        /// </summary>
        /// <param name="writer">A <see cref="HtmlTextWriter"/> that represents the output stream 
        /// to render HTML content on the client.</param>
        protected override void Render(HtmlTextWriter writer)
        {
            // Keeps the user's CssClass so it can be put back after rendering. This means the
            // added visual-style and C1Checked classes never persist into view state.
            string cssClass = CssClass;

            string clazz = "C1SwitchButton C1SwitchButton_" + VisualStyle;
            if (!string.IsNullOrEmpty(cssClass))
            {
                clazz += " " + cssClass;
            }

            // Checked css class
            if (Checked)
            {
                clazz += " ";
                clazz += "C1Checked";
            }

            // Example: with VisualStyle "IPhone", CssClass "x" and Checked true, the class becomes
            // "C1SwitchButton C1SwitchButton_IPhone x C1Checked".
            CssClass = clazz;

            if (!IsDesignMode)
            {
                // Script render
                CurrentScriptManager.RegisterScriptDescriptors(this);

                // Serialize overrided properties that bind with client side properties
                // and properties within Json attribute.
                _serializer.RenderJsonDataField(writer);
            }
            base.Render(writer);

            // Puts the user's CssClass back even though the rendered HTML used the combined class.
            CssClass = cssClass;
        }

        /// <summary>
        /// Writes the checks state indicators of the C1Switchbutton control.
        /// </summary>
        /// <param name="writer">Object to use to write the content of the C1Switchbutton to HTML.</param>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            base.RenderContents(writer);

            if (IsDesignMode)
            {
                // Design time visual style rendering
                // The style rendering should be registered in design time.
                ThemeHelper.RenderDesignTimeVisualStyle(writer);
            }
        }

        /// <summary>
        /// Returns script descriptors defines component type and properties to initialize.
        /// </summary>
        /// <returns>Script descriptors</returns>
        protected override List<ScriptDescriptor> GetScriptDescriptors()
        {
            var compClientType = "C1.Web.iPhone.C1SwitchButton.C1SwitchButton";
            var descriptors = new List<ScriptDescriptor>();
            // The client type name must match the type defined in the client script registered by
            // GetControlScriptReferences.
            ScriptControlDescriptor descriptor = new ScriptControlDescriptor(compClientType, this.ClientID);

            descriptors.Add(descriptor);
            return descriptors;
        }

        /// <summary>
        /// Returns script reference describes common client side script resources
        /// to support Ajax.
        /// </summary>
        /// <returns></returns>
        protected override List<ScriptReference> GetScriptReferences()
        {
            List<ScriptReference> scriptReferences = base.GetScriptReferences();
            scriptReferences.AddRange(GetControlScriptReferences());

            return scriptReferences;
        }

        /// <summary>
        /// Returns script references defines client scripts that represent 
        /// client-side functionality for the C1SwitchButton control.
        /// </summary>
        /// <returns>Script reference describes control script resources.</returns>
        public static List<ScriptReference> GetControlScriptReferences()
        {
            List<ScriptReference> scriptWctReferences = new List<ScriptReference>();
            scriptWctReferences.AddRange(FrameworkStringConstants.GetStaticScriptReferences());

            var wctResourceName = "C1.Web.iPhone.C1SwitchButton.Resources.C1SwitchButtonClient.js";

            // The script is an embedded resource looked up in the "C1.Web.iPhone.3" assembly;
            // NotifyScriptLoaded tells ASP.NET AJAX to signal when it has loaded.
            ScriptReference scriptReference = new ScriptReference(wctResourceName, "C1.Web.iPhone.3");
            scriptReference.NotifyScriptLoaded = true;
            scriptWctReferences.Add(scriptReference);

            return scriptWctReferences;
        }

        /// <summary>
        /// Loads an individual property from client data.
        /// </summary>
        /// <param name="propertyName">Name of the property to load.</param>
        /// <param name="value">Value to which to initialize the property.</param>
        protected override void LoadPropertyFromClientData(string propertyName, object value)
        {
            switch (propertyName)
            {
                case "Checked":
                    // Only Checked is taken from client data; other posted properties are ignored.
                    // The value is assumed to be a bool, so any other type throws on the cast.
                    Checked = (bool)value;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Determines if there exists an event name so the control will raise a
        /// postback event in response to the postback data.
        /// </summary>
        /// <param name="eventName">Name of the event.</param>
        /// <returns>
        /// True if the event was found, False otherwise.
        /// </returns>
        protected override bool LoadEventFromClientData(string eventName)
        {
            if (eventName == "CheckedChanged")
            {
                // The event is only remembered here and fired later in RaiseLoadedEvents, so
                // handlers see Checked after the client data has been loaded.
                _isLostEvent = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Raises events loaded from client by calling LoadEventFromClientData.
        /// </summary>
        protected override void RaiseLoadedEvents()
        {
            if (_isLostEvent)
            {
                // Cleared before the handlers run so the event is raised at most once per report.
                _isLostEvent = false;

                if (_checkedChangedHandler != null)
                    _checkedChangedHandler(this);
            }
        }

        #endregion
    }
}
