using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace C1.Web.iPhone
{
    /// <summary>
    /// Base of the iPhone controls: registers the control and its scripts with the page's
    /// ScriptManager, writes and reads the JSON client state field, feeds posted properties and
    /// events into the hooks of the subclasses, registers the visual style's CSS and runs the
    /// licence check.
    /// </summary>
    public abstract class C1ThemeableControl : WebControl, IScriptControl, IC1ThemeSupport, IJsonSerializable
    {
        /// <summary>
        /// Key of the posted client data that lists the client events, in the order they occurred,
        /// for example {"Checked":true,"ClientEvents":["CheckedChanged"]}.
        /// </summary>
        public const string ClientEventsKey = "ClientEvents";

        /// <summary>
        /// The licence flag: true only when the licence provider of the control accepted it, or
        /// when a sub-control that is part of a licensed parent sets it itself.
        /// </summary>
        internal bool _licFlag;

        private JsonSerializableHelper _jsonSerializationHelper;
        private C1ThemeHelper _themeHelper;

        protected C1ThemeableControl()
            : this(HtmlTextWriterTag.Span)
        {
        }

        protected C1ThemeableControl(HtmlTextWriterTag tag)
            : base(tag)
        {
            VerifyLicense();
        }

        #region ** licence

        /// <summary>
        /// Asks the control's [LicenseProvider] for a licence and keeps the answer in the licence
        /// flag. A provider type that cannot give a licence counts as a refusal.
        /// </summary>
        internal virtual void VerifyLicense()
        {
            License license = null;
            try
            {
                _licFlag = LicenseManager.IsValid(GetType(), this, out license);
            }
            catch (Exception)
            {
                _licFlag = false;
            }
            if (license != null)
                license.Dispose();
        }

        internal bool IsLicensed
        {
            get { return _licFlag; }
        }

        #endregion

        #region ** services

        /// <summary>
        /// True in a designer or wherever no HTTP request is being served.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool IsDesignMode
        {
            get { return DesignMode || HttpContext.Current == null; }
        }

        /// <summary>
        /// The ScriptManager of the page.
        /// </summary>
        protected ScriptManager CurrentScriptManager
        {
            get
            {
                ScriptManager sm = Page == null ? null : ScriptManager.GetCurrent(Page);
                if (sm == null)
                    throw new InvalidOperationException("The control '" + ID + "' needs a ScriptManager on the page.");
                return sm;
            }
        }

        protected internal C1ThemeHelper ThemeHelper
        {
            get
            {
                if (_themeHelper == null)
                    _themeHelper = new C1ThemeHelper(this);
                return _themeHelper;
            }
        }

        protected internal JsonSerializableHelper JsonSerializationHelper
        {
            get
            {
                if (_jsonSerializationHelper == null)
                    _jsonSerializationHelper = new JsonSerializableHelper(this, this);
                return _jsonSerializationHelper;
            }
        }

        /// <summary>
        /// Called by property setters when a value really changed. In a designer the change is
        /// reported to the host, so that it persists the new value, and true is returned; at run
        /// time nothing is reported and the answer is false (run-time change events are raised
        /// from the posted client events, in RaiseLoadedEvents).
        /// </summary>
        protected virtual bool OnPropertyChanged(string propertyName)
        {
            if (Site == null || !Site.DesignMode)
                return false;
            System.ComponentModel.Design.IComponentChangeService changes =
                (System.ComponentModel.Design.IComponentChangeService)Site.GetService(typeof(System.ComponentModel.Design.IComponentChangeService));
            if (changes == null)
                return false;
            changes.OnComponentChanged(this, TypeDescriptor.GetProperties(this)[propertyName], null, null);
            return true;
        }

        #endregion

        #region ** visual styles

        /// <summary>
        /// Format of the embedded style sheet names: {0} the control, {1} the style, {2} the file.
        /// </summary>
        protected virtual string ResourceNameFormat
        {
            get { return "C1.Web.iPhone.{0}.VisualStyles.{1}.{2}"; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string ResourceNameFormatInternal
        {
            get { return ResourceNameFormat; }
        }

        [Browsable(false)]
        public virtual string[] EmbeddedVisualStyles
        {
            get { return new string[] { "IPhone" }; }
        }

        [Category("Appearance")]
        [DefaultValue("IPhone")]
        [Json(true, true, "")]
        [Layout(LayoutType.Appearance)]
        public virtual string VisualStyle
        {
            get { return ViewState["VisualStyle"] as string ?? "IPhone"; }
            set
            {
                ViewState["VisualStyle"] = value;
                OnVisualStyleChanged();
            }
        }

        [Category("Appearance")]
        [DefaultValue("~/VisualStyles")]
        [Layout(LayoutType.Appearance)]
        public virtual string VisualStylePath
        {
            get { return ViewState["VisualStylePath"] as string ?? "~/VisualStyles"; }
            set
            {
                ViewState["VisualStylePath"] = value;
                OnVisualStyleChanged();
            }
        }

        [Category("Appearance")]
        [DefaultValue(true)]
        [Layout(LayoutType.Appearance)]
        public virtual bool UseEmbeddedVisualStyles
        {
            get { return ViewState["UseEmbeddedVisualStyles"] == null || (bool)ViewState["UseEmbeddedVisualStyles"]; }
            set
            {
                ViewState["UseEmbeddedVisualStyles"] = value;
                OnVisualStyleChanged();
            }
        }

        public virtual void RegisterRunTimeStyleSheets()
        {
            ThemeHelper.RegisterRunTimeVisualStyle();
        }

        public virtual void RenderDesignTimeStyleSheets(HtmlTextWriter writer)
        {
            ThemeHelper.RenderDesignTimeVisualStyle(writer);
        }

        public virtual void OnVisualStyleChanged()
        {
            OnPropertyChanged("VisualStyle");
        }

        #endregion

        #region ** page life cycle

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (!IsDesignMode)
                Common.ValidateLicense(this, Page);
        }

        #endregion

        #region ** IScriptControl

        protected virtual List<ScriptDescriptor> GetScriptDescriptors()
        {
            return new List<ScriptDescriptor>();
        }

        protected virtual List<ScriptReference> GetScriptReferences()
        {
            return new List<ScriptReference>();
        }

        IEnumerable<ScriptDescriptor> IScriptControl.GetScriptDescriptors()
        {
            return GetScriptDescriptors();
        }

        IEnumerable<ScriptReference> IScriptControl.GetScriptReferences()
        {
            return GetScriptReferences();
        }

        #endregion

        #region ** client state

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string DataFieldClientId
        {
            get { return JsonSerializationHelper.DataFieldClientId; }
        }

        public void RenderJsonDataField(HtmlTextWriter writer)
        {
            JsonSerializationHelper.RenderJsonDataField(writer);
        }

        /// <summary>
        /// Reads the posted client state: each property goes to LoadPropertyFromClientData, each
        /// name of the ClientEvents list to LoadEventFromClientData. Returns true when an event
        /// was accepted, so that RaisePostDataChangedEvent raises it.
        /// </summary>
        public virtual bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            Hashtable data = JsonSerializationHelper.GetJsonData(postCollection);
            if (data == null)
                return false;
            bool eventLoaded = false;
            foreach (DictionaryEntry entry in data)
            {
                string name = (string)entry.Key;
                if (name != ClientEventsKey)
                    LoadPropertyFromClientData(name, entry.Value);
            }
            ArrayList events = data[ClientEventsKey] as ArrayList;
            if (events != null)
            {
                foreach (object eventName in events)
                {
                    if (eventName != null && LoadEventFromClientData(eventName.ToString()))
                        eventLoaded = true;
                }
            }
            return eventLoaded;
        }

        public virtual void RaisePostDataChangedEvent()
        {
            RaiseLoadedEvents();
        }

        public virtual void RaisePostBackEvent(string eventArgument)
        {
            RaiseLoadedEvents();
        }

        protected virtual void LoadPropertyFromClientData(string propertyName, object value)
        {
        }

        protected virtual bool LoadEventFromClientData(string eventName)
        {
            return false;
        }

        protected virtual void RaiseLoadedEvents()
        {
        }

        #endregion

        #region ** parsing of client values

        public static bool SafeParseBoolean(object value)
        {
            if (value is bool)
                return (bool)value;
            bool result;
            return value != null && bool.TryParse(value.ToString(), out result) && result;
        }

        public static string SafeParseString(object value)
        {
            return value == null ? string.Empty : value.ToString();
        }

        public static string GetString(object value)
        {
            IEnumerable list = value as IEnumerable;
            if (list != null && !(value is string))
            {
                List<string> parts = new List<string>();
                foreach (object o in list)
                    parts.Add(Convert.ToString(o, System.Globalization.CultureInfo.InvariantCulture));
                return string.Join(",", parts.ToArray());
            }
            return SafeParseString(value);
        }

        public static C1.Web.iPhone.C1ViewPort.C1NavigationBarType SafeParse_NavigationBarType(object value)
        {
            return (C1.Web.iPhone.C1ViewPort.C1NavigationBarType)ParseEnum(typeof(C1.Web.iPhone.C1ViewPort.C1NavigationBarType), value);
        }

        public static string GetButtonTypeTextFromClientData(object value)
        {
            return SafeParseString(value);
        }

        public static int GetButtonTypeFromClientData(object value)
        {
            return ParseEnum(typeof(C1.Web.iPhone.C1Button.C1ButtonType), value);
        }

        /// <summary>
        /// A client value of an enum arrives as its number or its name; anything else gives 0.
        /// </summary>
        private static int ParseEnum(Type enumType, object value)
        {
            if (value is int)
                return (int)value;
            string s = SafeParseString(value);
            int number;
            if (int.TryParse(s, out number))
                return number;
            try
            {
                return Convert.ToInt32(Enum.Parse(enumType, s, true));
            }
            catch (ArgumentException)
            {
                return 0;
            }
        }

        #endregion
    }
}
