using System;
using System.Collections.Generic;
using System.Web.UI;
using System.ComponentModel;
using System.Collections;
using System.Web.UI.Design;
using C1.Web.iPhone.Design;
using System.Web.UI.WebControls;
using System.IO;
using System.Drawing;
using System.Drawing.Design;

namespace C1.Web.iPhone.C1PickerView
{
    /// <summary>
    /// Defines event relevant data, passed to SelectedIndexChanging event.
    /// </summary>
    public class SelectedIndexChangingArgs : System.ComponentModel.CancelEventArgs
    {
        C1Picker _targetPicker;
        int _newIndex;

        /// <summary>
        /// Creates new instance of <see cref="SelectedIndexChangingArgs"/>.
        /// </summary>
        /// <param name="targetPicker"></param>
        /// <param name="newIndex"></param>
        public SelectedIndexChangingArgs(C1Picker targetPicker, int newIndex)
        {
            _targetPicker = targetPicker;
            _newIndex = newIndex;
        }

        /// <summary>
        /// New index, specified for <see cref="Picker"/>.
        /// </summary>
        public int NewIndex
        {
            get { return _newIndex; }
        }

        /// <summary>
        /// Reference to <see cref="C1Picker"/>, SelectedIndex property for which will be changed.
        /// </summary>
        public C1Picker Picker
        {
            get { return _targetPicker; }
        }
    }

    /// <summary>
    /// Defines event relevant data, passed to SelectedIndexChanged event.
    /// </summary>
    public class SelectedIndexChangedArgs : System.EventArgs
    {
        C1Picker _targetPicker;

        /// <summary>
        /// Creates new instance of <see cref="SelectedIndexChangedArgs"/>.
        /// </summary>
        /// <param name="targetPicker"></param>
        public SelectedIndexChangedArgs(C1Picker targetPicker)
        {
            _targetPicker = targetPicker;
        }

        /// <summary>
        /// Reference to <see cref="C1Picker"/>, SelectedIndex property for which has been changed.
        /// </summary>
        public C1Picker Picker
        {
            get { return _targetPicker; }
        }
    }

    [ToolboxBitmap(typeof(C1PickerView), "C1PickerView.png")]
    [Localizable(true)]
    [Designer(typeof(C1PickerViewDesigner))]
    [ParseChildren(true)]
    [ToolboxData("<{0}:C1PickerView runat=\"server\"></{0}:C1PickerView>")]
    [LicenseProvider(typeof(C1LicenseProvider))]
    public class C1PickerView : C1ThemeableControl, IPostBackDataHandler, IPostBackEventHandler, IUrlResolutionService, IC1Serializable
    {
        /// <summary>
        /// Created on first access to Pickers, so the collection always exists once it has been
        /// read.
        /// </summary>
        C1PickerCollection _pickers;
        /// <summary>
        /// Picker indexes whose SelectedIndexChanged event came from the client. They are kept
        /// until RaiseLoadedEvents runs, which replaces the list with an empty one.
        /// </summary>
        List<int> _listPendingRaisedIndexChanged = new List<int>();
        /// <summary>
        /// Maps a picker index (int) to the new selected index (int) sent by the client. Entries
        /// are never removed, so a later event for the same picker reuses the last value stored.
        /// </summary>
        Hashtable _listPendingIndex = new Hashtable();

        /// <summary>
        /// Creates new instance of <see cref="C1PickerView"/>.
        /// </summary>
        public C1PickerView()
            : base(HtmlTextWriterTag.Div)
        {
        }

        /// <summary>
        /// Gets or sets a value that determines whether post back to server automatically when user selects picker item.
        /// Default value is false.
        /// </summary>
        [LayoutAttribute(LayoutType.Behavior)]
        [Json(true, true, false)]
        [Description("Gets or sets a value that determines whether post back to server automatically when user selects picker item.")]
        [DefaultValue(false)]
        [Category("Behavior")]
        public bool AutoPostBackOnSelect
        {
            get
            {
                object obj = ViewState["AutoPostBackOnSelect"];
                if (obj == null)
                {
                    return false;
                }
                return (bool)obj;
            }
            set
            {
                if (AutoPostBackOnSelect != value)
                {
                    ViewState["AutoPostBackOnSelect"] = value;
                    OnPropertyChanged("AutoPostBackOnSelect");
                }
            }
        }

        /// <summary>
        /// Gets a <see cref="C1PickerCollection"/> object that includes the child covers in the <see cref="C1PickerView"/> control.
        /// The default value is an empty <see cref="C1PickerCollection"/>.
        /// </summary>
        [LayoutAttribute(LayoutType.Appearance)]
        [Category("Appearance")]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [MergableProperty(false)]
        [RefreshProperties(RefreshProperties.All)]
        [NotifyParentProperty(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        [Description("Gets a C1PickerCollection object that includes the child covers in the C1PickerView control.")]
        public virtual C1PickerCollection Pickers
        {
            get 
            {
                if (_pickers == null)
                {
                    _pickers = new C1PickerCollection(this);
                }
                return _pickers;
            }
        }

        /// <summary>
        /// Returns vertical position of picker ruler in pixels.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Json(true)]
        public int RulerPosition
        {
            get
            {
                // Pixel offset of the ruler from the top of the wheel. RenderContents uses it to
                // place the selected item under the ruler.
                return 76;
            }
        }

        /// <summary>
        /// Returns the height of a single item in picker in pixels.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [Json(true)]
        public int PickerItemHeight
        {
            get
            {
                // Pixel height of one item row. Each step of SelectedIndex moves the item strip up
                // by this amount.
                return 44;
            }
        }

        /// <summary>
        /// Gets the list of strings that contains visual style names embedded with the control and
        /// can be selected during design-time.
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
        [DefaultValue(true)]
        [Category("Appearance")]
        [LayoutAttribute(LayoutType.Appearance)]
        [Json(true, true, true)]
        [Description("Gets or sets a value that indicates whether a server control will be shown as UI on the page.")]
        public bool DisplayVisible
        {
            get
            {
                // Null means the value was never set, so the control is visible by default.
                return ViewState["DisplayVisible"] == null || (bool)ViewState["DisplayVisible"];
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
        /// Gets or sets value indicating the width of the control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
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
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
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

        /// <summary>
        /// Fires before picker's <see cref="C1Picker.SelectedIndex"/> property change.
        /// </summary>
        [Category("Events")]
        [Browsable(true)]
        [Description("Fires before picker's SelectedIndex property change.")]
        public event SelectedIndexChangingHandler SelectedIndexChanging;

        /// <summary>
        /// Fires when picker's <see cref="C1Picker.SelectedIndex"/> property has been changed.
        /// </summary>
        [Category("Events")]
        [Browsable(true)]
        [Description("Fires when picker's SelectedIndex property has been changed.")]
        public event SelectedIndexChangedHandler SelectedIndexChanged;

        /// <summary>
        /// Fires on client side before picker's SelectedIndex property change. 
        /// </summary>
        [Json(true, true, "")]
        [LayoutAttribute(LayoutType.Behavior)]
        [Description("Fires on client side before picker's SelectedIndex property change.")]
        [DefaultValue("")]
        [Category("Client Side Events")]
        [Editor("C1.Web.iPhone.Design.UITypeEditors.C1ClientHandlerUITypeEditor", typeof(UITypeEditor))]
        [ClientSideHandlerArgs("cancelArgs")]
        [Bindable(false)]
        public string OnClientSelectedIndexChanging
        {
            get
            {
                if (ViewState["OnClientSelectedIndexChanging"] == null)
                {
                    return string.Empty;
                }
                return (string)ViewState["OnClientSelectedIndexChanging"];
            }
            set
            {
                if (OnClientSelectedIndexChanging != value)
                {
                    ViewState["OnClientSelectedIndexChanging"] = value;
                    OnPropertyChanged("OnClientSelectedIndexChanging");
                }
            }
        }

        /// <summary>
        /// Fires on client side when picker's <see cref="C1Picker.SelectedIndex"/> property has been changed.
        /// </summary>
        [Json(true, true, "")]
        [LayoutAttribute(LayoutType.Behavior)]
        [Description("Fires on client side when picker's SelectedIndex property has been changed.")]
        [DefaultValue("")]
        [Category("Client Side Events")]
        [Editor("C1.Web.iPhone.Design.UITypeEditors.C1ClientHandlerUITypeEditor", typeof(UITypeEditor))]
        [ClientSideHandlerArgs("args")]
        [Bindable(false)]
        public string OnClientSelectedIndexChanged
        {
            get
            {
                if (ViewState["OnClientSelectedIndexChanged"] == null)
                {
                    return string.Empty;
                }
                return (string)ViewState["OnClientSelectedIndexChanged"];
            }
            set
            {
                if (OnClientSelectedIndexChanged != value)
                {
                    ViewState["OnClientSelectedIndexChanged"] = value;
                    OnPropertyChanged("OnClientSelectedIndexChanged");
                }
            }
        }

        #region Services
        string IUrlResolutionService.ResolveClientUrl(string relativeUrl)
        {
            return ResolveClientUrlInternal(relativeUrl);
        }

        internal string ResolveClientUrlInternal(string relativeUrl)
        {
            // Without a page there is no ClientScript or base path to resolve against, so an empty
            // URL is returned.
            if (this.Page == null)
            {
                return "";
            }

            string resolvedUrl = "";
            // The "res:" prefix marks an embedded resource. The four prefix characters are
            // stripped and the name is then qualified with the resources namespace.
            if (relativeUrl.StartsWith("res:"))
            {
                string embeddedFileName = relativeUrl.Remove(0, 4);
                embeddedFileName = GetEmbeddedFileName(embeddedFileName);
                resolvedUrl = Page.ClientScript.GetWebResourceUrl(typeof(C1PickerView), embeddedFileName);
            }
            else
            {
                resolvedUrl = ResolveClientUrl(relativeUrl);
            }

            // At design time the URL is swapped for a local file path, but only when that file
            // exists; otherwise the resolved URL is kept.
            if (this.Page != null && IsDesignMode)
            {
                string pth = C1.Web.iPhone.Common.ResolvePhysicalPath(this, resolvedUrl);
                if (File.Exists(pth))
                    resolvedUrl = pth;
            }
            return resolvedUrl;
        }

        private static string GetEmbeddedFileName(string fileName)
        {
            // A name that already contains the namespace is returned as is, so it is not prefixed
            // twice.
            if (fileName.IndexOf("C1.Web.iPhone.C1PickerView.Resources.") != -1)
            {
                return fileName;
            }
            return string.Format("C1.Web.iPhone.C1PickerView.Resources.{0}", fileName);
        }

        /// <summary>
        /// Gets the format of the embedded visual style resource names.
        /// </summary>
        protected override string ResourceNameFormat
        {
            get
            {
                return @"C1.Web.iPhone.{0}.VisualStyles.{1}.{2}";
            }
        }

        /// <summary>
        /// Gets the collection of the script descriptors needed to initialize the client-side script object for this Web server control.
        /// </summary>
        /// <returns>An IEnumerable collection of <see cref="ScriptDescriptor" /> objects.</returns>
        protected override List<ScriptDescriptor> GetScriptDescriptors()
        {
            List<ScriptDescriptor> descriptors = new List<ScriptDescriptor>();
            // The client type name must match the type defined in C1PickerViewClient.js, or the
            // client object will not be created.
            ScriptControlDescriptor controlDescriptor = new ScriptControlDescriptor("C1.Web.iPhone.C1PickerView.C1PickerView", ClientID);
            descriptors.Add(controlDescriptor);
            return descriptors;
        }

        /// <summary>
        /// Gets the collection of the client script reference objects that are associated with the server control.
        /// </summary>
        /// <returns>An IEnumerable collection of <see cref="ScriptReference" /> objects.</returns>
        protected override List<ScriptReference> GetScriptReferences()
        {
            List<ScriptReference> list = base.GetScriptReferences();
            list.AddRange(GetControlScriptReferences());
            return list;
        }

        /// <summary>
        /// Gets Client-dependent script references specific for this control.
        /// Since C1PickerView is using jQuery UI slider functionality, we should register JS files
        /// that are required by slider.
        /// </summary>
        /// <returns></returns>
        public static List<ScriptReference> GetControlScriptReferences()
        {
            List<ScriptReference> list = new List<ScriptReference>();
            // The slider framework scripts are added before the control's own script so that they
            // load first.
            list.AddRange(FrameworkStringConstants.GetFrameworkScriptReferencesForSlider());
            string assembly = @"C1.Web.iPhone.C1PickerView.Resources.C1PickerViewClient.js";
            ScriptReference scriptReference = new ScriptReference(assembly, "C1.Web.iPhone.3");
            // Lets the ASP.NET AJAX loader know when this script has finished loading.
            scriptReference.NotifyScriptLoaded = true;
            list.Add(scriptReference);
            return list;
        }
        #endregion

        #region Layout Properties
        /// <summary>
        /// Gets list of selected indexes of the pickers separated with comma.
        /// </summary>
        [Browsable(false)]
        [Json(true)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SelectedIndexes
        {
            get
            {
                // Builds one comma-separated entry per picker in collection order, e.g. "0,3,12"
                // for three pickers. LoadPropertyFromClientData splits the same format by
                // position.
                string selIndexes = "";

                for (int i = 0; i < Pickers.Count; i++)
                {
                    if (i > 0)
                    {
                        selIndexes += ",";
                    }

                    selIndexes += Pickers[i].SelectedIndex;
                }

                return selIndexes;
            }
        }

        /// <summary>
        /// Serializes all control's properties that are decorated with <see cref="LayoutAttribute"/>.
        /// </summary>
        /// <param name="filename">File name to write properties data in. If it isn't full path, file will be saved
        /// in directory where application is running.</param>
        public void SaveLayout(string filename)
        {
            C1PickerViewSerializer serializer = new C1PickerViewSerializer(this);
            serializer.SaveLayout(filename);
        }

        /// <summary>
        /// Serializes all control's properties that are decorated with <see cref="LayoutAttribute"/>.
        /// </summary>
        /// <param name="stream"><see cref="Stream"/> to write serialized data in.</param>
        public void SaveLayout(Stream stream)
        {
            C1PickerViewSerializer serializer = new C1PickerViewSerializer(this);
            serializer.SaveLayout(stream);
        }

        /// <summary>
        /// Reads and deserializes control's properties from the file.
        /// </summary>
        /// <param name="filename">The name of the file to read the layout from.</param>
        public void LoadLayout(string filename)
        {
            LoadLayout(filename, LayoutType.All);
        }

        /// <summary>
        /// Deserializes control's properties from the <see cref="Stream"/>. 
        /// </summary>
        /// <param name="stream"><see cref="Stream"/> to read control's layout from.</param>
        public void LoadLayout(Stream stream)
        {
            LoadLayout(stream, LayoutType.All);
        }

        /// <summary>
        /// Reads and deserializes control's properties (only properties with given <see cref="LayoutType"/>)
        /// from the file.
        /// </summary>
        /// <param name="filename">The name of the file to read control's layout from.</param>
        /// <param name="layoutTypes"><see cref="LayoutType"/> of the properties that should be applied.</param>
        public void LoadLayout(string filename, LayoutType layoutTypes)
        {
            C1PickerViewSerializer serializer = new C1PickerViewSerializer(this);
            serializer.LoadLayout(filename, layoutTypes);
        }

        /// <summary>
        /// Deserializes control's properties (only properties with given <see cref="LayoutType"/>)
        /// from the <see cref="Stream"/>.
        /// </summary>
        /// <param name="stream"><see cref="Stream"/> to read control's layout from.</param>
        /// <param name="layoutTypes"><see cref="LayoutType"/> of the properties that should be applied.</param>
        public void LoadLayout(Stream stream, LayoutType layoutTypes)
        {
            C1PickerViewSerializer serializer = new C1PickerViewSerializer(this);
            serializer.LoadLayout(stream, layoutTypes);
        }
        #endregion
        #region "Rendering"

        /// <summary>
        /// Called by the ASP.NET page framework to notify server controls that use composition-based implementation to create any child controls they contain in preparation 
        /// for posting back or rendering.
        /// </summary>
        protected override void CreateChildControls()
        {
            // Cleared first so that repeated calls do not add the pickers twice.
            Controls.Clear();

            for (int i = 0; i < Pickers.Count; i++)
            {
                Controls.Add(Pickers[i]);
            }
        }

        /// <summary>
        /// Raises the <see cref="Control.PreRender"/> event and registers
        /// the control with the <see cref="ScriptManager"/> control.
        /// </summary>
        /// <param name="e">A <see cref="EventArgs"/> object that contains the event data.</param>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (!IsDesignMode)
            {
                Common.InitConfigurator(this, Page);
                RegisterRunTimeVisualStyleInternal();
                CurrentScriptManager.RegisterScriptControl(this);

                // Register the control to raise postback data changed notifications 
                // from ASP.NET AJAX client-side framework.
                if (!IsDesignMode && Page != null)
                {
                    // Both registrations are needed: RaiseLoadedEvents depends on the postback
                    // data and events sent by the client being processed on every request.
                    Page.RegisterRequiresRaiseEvent(this);
                    Page.RegisterRequiresPostBack(this);
                }
            }
        }

        /// <summary>
        /// Adds (<see cref="HtmlTextWriterTag"/>) attributes to render to the writer.
        /// </summary>
        /// <param name="writer">A <see cref="HtmlTextWriter"/> that represents the output stream to render HTML content on the client.</param>
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            EnsureID();
            // The element is still rendered when hidden, so the client script can find it and show
            // it later.
            if (!IsDesignMode && DetermineIsHidden())
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            }
            base.AddAttributesToRender(writer);
        }

        /// <summary>
        /// Renders the control to the specified HTML writer.
        /// </summary>
        /// <param name="writer">The <see cref="HtmlTextWriter" /> object that receives the control content.</param>
        protected override void Render(HtmlTextWriter writer)
        {
            // Makes sure the pickers are in Controls before rendering.
            EnsureChildControls();
            if (IsDesignMode)
            {
                RenderDesignTimeVisualStyleInternal(writer);
            }

            // Append C1PickerView-specific css class name to element
            string cssClass = DetermineCssClass();
            string origClass = CssClass;
            // Adds a leading space only when a user class exists, so the result has no leading
            // blank, e.g. "my C1PickerView C1PickerView_IPhone ui-helper-device-width".
            if (origClass != string.Empty) cssClass = " " + cssClass;
            // CssClass is set only for the duration of this render and restored below, so the
            // added classes do not pile up in view state across requests.
            CssClass = origClass + cssClass + " ui-helper-device-width";

            base.Render(writer);
            if (!IsDesignMode)
            {
                // Descriptors are registered during Render, after the script control was
                // registered in OnPreRender, as the ScriptManager expects.
                CurrentScriptManager.RegisterScriptDescriptors(this);
                JsonSerializationHelper.RenderJsonDataField(writer);
            }

            // Restore the original css class name
            CssClass = origClass;
        }

        /// <summary>
        /// Renders inner portion of the control's markup.
        /// </summary>
        /// <param name="writer">The <see cref="HtmlTextWriter" /> object that receives the control content.</param>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            // Justify the pickers horizontally:            
            const int ContentWidth = 320;
            C1PickerCollection pickers = Pickers;

            // Picker Width is always in pixels, because the C1Picker setter rejects any other
            // unit, so Value can be summed as pixels.
            int wp = 0; // total width of all pickers with their margins:
            for (int i = 0; i < pickers.Count; i++)
            {
                wp += (int)pickers[i].Width.Value;
            }
            // Adds 2px per picker for margins. For example, three default 58px pickers give 3*58+6
            // = 180px.
            wp += 2 * pickers.Count;

            // Centers the pickers in a 320px-wide area: (320-180)/2 = 70px. If the pickers are
            // wider than 320px, the value goes negative.
            int left = (ContentWidth - wp) / 2;
            writer.AddStyleAttribute(HtmlTextWriterStyle.Left, left + "px");
            writer.AddStyleAttribute(HtmlTextWriterStyle.Width, wp + "px");

            writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1PickersContainer");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            for (int i = 0; i < Pickers.Count; i++)
            {
                Pickers[i].RenderControl(writer);
            }
            writer.RenderEndTag(); // C1PickersContainer
        }

        /// <summary>
        /// This method is called when the control should render itself design-time visual style.
        /// </summary>
        protected virtual void RenderDesignTimeVisualStyleInternal(HtmlTextWriter writer)
        {
            ThemeHelper.RenderDesignTimeVisualStyle(writer);
        }

        /// <summary>
        /// Registers the run-time visual style of the control.
        /// </summary>
        protected virtual void RegisterRunTimeVisualStyleInternal()
        {
            ThemeHelper.RegisterRunTimeVisualStyle();
        }

        /// <summary>
        /// Gets a value indicating whether to hide the elmements.
        /// </summary>
        /// <returns>boolean value.</returns>
        protected virtual bool DetermineIsHidden()
        {
            if (!DisplayVisible)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the elment's css class name.
        /// </summary>
        /// <returns>css string.</returns>
        protected virtual string DetermineCssClass()
        {
            string cssClass = "C1PickerView";
            cssClass += " C1PickerView_" + VisualStyle;
            return cssClass;
        }

        #endregion

        #region Server-Side Events
        /// <summary>
        /// Loads property from the client data.
        /// </summary>
        /// <param name="propertyName">A string property name.</param>
        /// <param name="value">A string property value.</param>
        protected override void LoadPropertyFromClientData(string propertyName, object value)
        {
            // A null value is ignored, so pickers keep their current selection.
            if (value != null)
            {
                const string strPending = "PendingSelectIndex_";
                // Keys look like "PendingSelectIndex_2", where the suffix is the picker index.
                // int.Parse throws if the suffix is not a number.
                if (propertyName.StartsWith(strPending))
                {
                    propertyName = propertyName.Remove(0, strPending.Length);
                    int nIndex = int.Parse(propertyName);
                    // This cast requires the client value to arrive as a boxed int; any other type
                    // throws InvalidCastException.
                    int nValue = (int)value;

                    // Kept until the loaded events are raised
                    _listPendingIndex[nIndex] = nValue;
                }
                else
                {
                    switch (propertyName)
                    {
                        case "SelectedIndexes":
                            {
                                string s = C1ThemeableControl.GetString(value);
                                string[] indexes = s.Split(',');

                                for (int i = 0; i < indexes.Length; i++)
                                {
                                    // Extra entries beyond the number of pickers are ignored. If
                                    // there are fewer entries than pickers, the remaining pickers
                                    // keep their current index.
                                    if (i >= Pickers.Count)
                                    {
                                        break;
                                    }

                                    // Each entry must be an integer, or int.Parse throws. A
                                    // negative value becomes 0 in the SelectedIndex setter.
                                    int index = int.Parse(indexes[i]);
                                    Pickers[i].SelectedIndex = index;
                                }
                                break;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Loads event from the client data.
        /// </summary>
        /// <param name="eventName">Event name.</param>
        /// <returns>true if event is accepted, false if event is aborted.</returns>
        protected override bool LoadEventFromClientData(string eventName)
        {
            const string strChanged = "SelectedIndexChanged_";
            // Names look like "SelectedIndexChanged_1". Returning true accepts the event; the
            // handlers are raised later, in RaiseLoadedEvents.
            if (eventName.StartsWith(strChanged))
            {
                // Replace removes every occurrence of the prefix, not only the leading one.
                eventName = eventName.Replace(strChanged, "");
                int nIndex = int.Parse(eventName);
                _listPendingRaisedIndexChanged.Add(nIndex);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Raises all controls' loaded events.
        /// The selection changes received from the client are applied here and
        /// the server-side SelectedIndexChanging and SelectedIndexChanged events are raised.
        /// </summary>
        protected override void RaiseLoadedEvents()
        {
            if (_listPendingRaisedIndexChanged != null)
            {
                for (int i = 0; i < _listPendingRaisedIndexChanged.Count; i++)
                {
                    int nIndex = _listPendingRaisedIndexChanged[i];
                    // An event is dropped if no pending value was posted for that picker, or if
                    // the index is outside the Pickers collection.
                    if (_listPendingIndex.Contains(nIndex))
                    {
                        int nValue = (int)_listPendingIndex[nIndex];
                        if (nIndex < Pickers.Count)
                        {
                            // SelectedIndexChanging:
                            SelectedIndexChangingArgs evtChangingArgs = new SelectedIndexChangingArgs(Pickers[nIndex], nValue);
                            if (SelectedIndexChanging != null)
                            {
                                // Handlers run in the order the client posted the events. They can
                                // set Cancel to leave the picker's index unchanged.
                                SelectedIndexChanging(evtChangingArgs);
                            }
                            if (!evtChangingArgs.Cancel)
                            {
                                // The new index is applied after Changing and before Changed, so
                                // Changed handlers see the new SelectedIndex.
                                Pickers[nIndex].SelectedIndex = nValue;

                                // SelectedIndexChanged:
                                if (SelectedIndexChanged != null)
                                {
                                    SelectedIndexChanged(new SelectedIndexChangedArgs(Pickers[nIndex]));
                                }
                            }
                        }
                    }

                }
                // Replaced with a new list so that the same events are not raised twice within one
                // request.
                _listPendingRaisedIndexChanged = new List<int>();
            }
        }
        #endregion
    }
}
