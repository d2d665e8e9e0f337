using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using C1.Web.iPhone.C1ViewScroller;

namespace C1.Web.iPhone.C1ViewScroller
{
    /// <summary>
    /// Represents an iPhone ViewScroller.
    /// </summary>
    [ToolboxData("<{0}:C1ViewScroller runat=\"server\"><Items><{0}:C1ScrollerItem runat=\"server\" ImageUrl=\"res:search_icon.png\" /><{0}:C1ScrollerItem runat=\"server\" Text=\"A\" /><{0}:C1ScrollerItem runat=\"server\" TopOffset=\"-45\" Text=\"B\" /><{0}:C1ScrollerItem runat=\"server\" TopOffset=\"-90\" Text=\"C\" /><{0}:C1ScrollerItem runat=\"server\" TopOffset=\"-135\" Text=\"D\" /><{0}:C1ScrollerItem runat=\"server\" TopOffset=\"-180\" Text=\"E\" /><{0}:C1ScrollerItem runat=\"server\" TopOffset=\"-225\" Text=\"F\" /></Items></{0}:C1ViewScroller>")]
    [System.Drawing.ToolboxBitmap(typeof(C1ViewScroller), "C1ViewScroller.png")]
    [LicenseProvider(typeof(LicResolver))]
    [Designer(typeof(C1.Web.iPhone.Design.C1ViewScrollerDesigner))]
    [Localizable(true)]
    public class C1ViewScroller : C1ThemeableControl, IPostBackDataHandler, IPostBackEventHandler, IUrlResolutionService, IC1Serializable
    {
        #region ** fields
        /// <summary>
        /// Holds the scroller items; created once in the constructor and exposed read-only through
        /// Items, so the instance is never replaced.
        /// </summary>
        private C1ScrollerItemsCollection ci;
        #endregion

        #region ** constructor
        /// <summary>
        /// Creates a new instance of the C1ViewScroller class.
        /// </summary>
        public C1ViewScroller()
            : base(HtmlTextWriterTag.Div)
        {
            // The collection gets this control as its owner, which is why it is built here rather
            // than lazily.
            ci = new C1ScrollerItemsCollection(this);
        }
        #endregion

        #region ** properties
        /// <summary>
        /// Gets or sets a value that indicates whether a control will be shown as UI on the page.
        /// </summary>
        [DefaultValue(true)]
        [Json(true, true, true)]
        [Description("Gets or sets a value that indicates whether a control will be shown as UI on the page.")]
        public virtual bool DisplayVisible
        {
            get
            {
                // A missing ViewState entry counts as true, matching the DefaultValue(true)
                // attribute, so the flag is only stored once it is set.
                return ((this.ViewState["DisplayVisible"] == null) || ((bool)this.ViewState["DisplayVisible"]));
            }
            set
            {
                // Compares against the current value first, so OnPropertyChanged fires only on a
                // real change and an unchanged assignment writes nothing to ViewState.
                if (this.DisplayVisible != value)
                {
                    this.ViewState["DisplayVisible"] = value;
                    this.OnPropertyChanged("DisplayVisible");
                }
            }
        }

        /// <summary>
        /// Gets the letters collection.
        /// </summary>
        [Layout(LayoutType.Appearance)]
        [Category("Appearance")]
        [Description("Gets the letters collection.")]
        [Browsable(false)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [RefreshProperties(RefreshProperties.All)]
        [NotifyParentProperty(true)]
        [MergableProperty(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public C1ScrollerItemsCollection Items
        {
            get { return ci; }
        }

        /// <summary>
        /// Gets or sets the target scrollable content element id. For example you can specify C1NavigationList's ID here.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets the target scrollable content element id. For example you can specify C1NavigationList's ID here.")]
        [NotifyParentProperty(true)]
        [RefreshProperties(RefreshProperties.All)]
        public string ScrollTargetId
        {
            get
            {
                // An unset target reads as an empty string, never null, which
                // ResolvedScrollTargetId relies on for its empty check.
                return (this.ViewState["ScrollTargetId"] != null) ? (string)this.ViewState["ScrollTargetId"] : "";
            }
            set
            {
                this.ViewState["ScrollTargetId"] = value;
            }
        }

        /// <summary>
        /// Gets the dynamically generated id for ScrollTargetId value
        /// </summary>
        [Json(true, true, "")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string ResolvedScrollTargetId
        {
            get
            {
                // With no target set, the resolved id is also empty and no control tree search is
                // made.
                if (ScrollTargetId == "")
                {
                    return "";
                }

                // Turns the server ID into the rendered ClientID, so a target inside a naming
                // container still matches on the client.
                return ResolveId(ScrollTargetId);
            }
        }

        /// <summary>
        /// Determines the scroll mode. Available modes: Left(content can be scrolled only horizontally)/Top(content can be scrolled only vertically)/LeftTop(content can be scrolled in both vertical and horizontal directions).
        /// </summary>
        [Layout(LayoutType.Behavior)]
        [NotifyParentProperty(true)]
        [DefaultValue(C1.Web.iPhone.C1ViewScroller.ScrollMode.Top)]
        [Json(true)]
        [Category("Behavior")]
        [Description("Determines the scroll mode. Available modes: Left(content can be scrolled only horizontally)/Top(content can be scrolled only vertically)/LeftTop(content can be scrolled in both vertical and horizontal directions).")]
        [RefreshProperties(RefreshProperties.All)]
        public virtual ScrollMode ScrollMode
        {
            get
            {
                // Falls back to ScrollMode.Top, which must stay in step with the DefaultValue
                // attribute above.
                return (this.ViewState["ScrollMode"] != null) ? (ScrollMode)this.ViewState["ScrollMode"] : ScrollMode.Top;
            }
            set
            {
                // Stores and raises a change only when the mode actually differs from the current
                // value.
                if (this.ScrollMode != value)
                {
                    this.ViewState["ScrollMode"] = value;
                    this.OnPropertyChanged("ScrollMode");
                }
            }
        }

        /// <summary>
        /// Gets or sets the HTML top style.
        /// </summary>
        [Json(true)]
        [NotifyParentProperty(true)]
        [RefreshProperties(RefreshProperties.All)]
        [DefaultValue(typeof(Unit), "5px")]
        [Layout(LayoutType.Sizes)]
        [Category("Layout")]
        [Description("Gets or sets the HTML top style.")]
        public virtual Unit Top
        {
            get
            {
                // The 5px fallback must match the DefaultValue attribute, or the designer will
                // persist the default as an explicit value.
                return (ViewState["Top"] != null) ? (Unit)ViewState["Top"] : Unit.Pixel(5);
            }
            set
            {
                ViewState["Top"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the HTML right style.
        /// </summary>
        [Json(true)]
        [NotifyParentProperty(true)]
        [RefreshProperties(RefreshProperties.All)]
        [DefaultValue(typeof(Unit), "4px")]
        [Layout(LayoutType.Sizes)]
        [Category("Layout")]
        [Description("Gets or sets the HTML right style.")]
        public virtual Unit Right
        {
            get
            {
                // The 4px fallback must match the DefaultValue attribute for the same reason.
                return (ViewState["Right"] != null) ? (Unit)ViewState["Right"] : Unit.Pixel(4);
            }
            set
            {
                ViewState["Right"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the HTML left style.
        /// </summary>
        [Json(true)]
        [NotifyParentProperty(true)]
        [RefreshProperties(RefreshProperties.All)]
        [DefaultValue(typeof(Unit), "")]
        [Layout(LayoutType.Sizes)]
        [Category("Layout")]
        [Description("Gets or sets the HTML left style.")]
        public virtual Unit Left
        {
            get
            {
                // Unit.Empty here means no left style is written at render time.
                return (ViewState["Left"] != null) ? (Unit)ViewState["Left"] : Unit.Empty;
            }
            set
            {
                ViewState["Left"] = value;
            }
        }

        /// <summary>
        /// Height hided and fixed(but you can change it from .css file) in this control by default.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Unit Height
        {
            // Passes straight through to the base; the override exists only to hide Height from
            // the property grid and from designer serialization.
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

        #region ** methods
        /// <summary>
        /// Processes the server event.
        /// </summary>
        /// <param name="e"><see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // Script registration and postback hooks apply only at run time; the designer surface
            // has no script manager or page lifecycle for them.
            if (!this.IsDesignMode)
            {
                this.RegisterRunTimeVisualStyleInternal();
                // Must happen in PreRender so the script manager knows about this control before
                // it emits descriptors during Render.
                CurrentScriptManager.RegisterScriptControl<C1ViewScroller>(this);
                // The IsDesignMode test repeats the outer one; the Page check stops registration
                // when the control is not on a page.
                if (!this.IsDesignMode && this.Page != null)
                {
                    // Both registrations make the page call this control's postback handlers on
                    // every postback, not only when it caused one.
                    Page.RegisterRequiresRaiseEvent(this);
                    Page.RegisterRequiresPostBack(this);
                }
            }
        }

        /// <summary>
        /// Adds HTML attributes and styles that need to be rendered to the specified <see cref="HtmlTextWriter"/>.
        /// </summary>
        /// <param name="writer"><see cref="HtmlTextWriter"/> that represents the output stream to render HTML content on the client.</param>
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            // A hidden control is still rendered with display:none so client script can show it;
            // in the designer it always stays visible.
            if (!this.DisplayVisible && !this.IsDesignMode)
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            }

            if (!this.Top.IsEmpty)
            {
                // Units are written only when set, so an empty Unit leaves the stylesheet in
                // control of that edge.
                writer.AddStyleAttribute(HtmlTextWriterStyle.Top, this.Top.ToString());
            }
            if (!this.Right.IsEmpty)
            {
                // Uses a literal style name because HtmlTextWriterStyle has no member for right.
                writer.AddStyleAttribute("right", this.Right.ToString());
            }
            if (!this.Left.IsEmpty)
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.Left, this.Left.ToString());
            }

            // Called last so the base attributes, CssClass among them, are added after these
            // position styles.
            base.AddAttributesToRender(writer);
        }

        /// <summary>
        /// Renders the control content. 
        /// </summary>
        /// <param name="writer"><see cref="HtmlTextWriter"/> that represents the output stream to render HTML content on the client.</param>
        protected override void Render(HtmlTextWriter writer)
        {
            if (!this.IsDesignMode)
            {
                // Descriptors are registered at Render time, after the PreRender registration, so
                // they reflect the final property values.
                this.CurrentScriptManager.RegisterScriptDescriptors(this);
                JsonSerializationHelper.RenderJsonDataField(writer);
            }
            // The generated theme class is joined to the user's CssClass only for this render, for
            // example "my" becomes "my C1ViewScroller C1ViewScroller_<style>".
            string visualStyle = this.DetermineCssClass();
            var cssClassSaved = CssClass;
            // The leading space is added only when a user class exists, so an empty CssClass gives
            // no stray space.
            if (cssClassSaved != string.Empty)
            {
                visualStyle = " " + visualStyle;
            }

            // CssClass is changed only for the call to base.Render and restored right after, so
            // the theme classes never end up in ViewState and never pile up over postbacks.
            this.CssClass = cssClassSaved + visualStyle;
            base.Render(writer);
            this.CssClass = cssClassSaved;
        }

        /// <summary>
        /// Renders the contents of the control to the specified writer. 
        /// </summary>
        /// <param name="writer"><see cref="HtmlTextWriter"/> that represents the output stream to render HTML content on the client.</param>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            // Header and footer are fixed, empty nested divs whose look comes only from the
            // stylesheet; client script and CSS depend on this structure and these class names.
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1Header");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);

            writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1Outer");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);

            writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1Inner");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.RenderEndTag();

            writer.RenderEndTag();
            writer.RenderEndTag();

            // Every item renders inside this container in collection order; the order is the order
            // of the shortcuts on screen.
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1ScrollerItemsContainer");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);

            C1ScrollerItemsCollection items = this.Items;

            foreach (C1ScrollerItem cur in items)
            {
                cur.RenderControl(writer);
            }

            writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1Footer");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);

            writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1Outer");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);

            writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1Inner");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.RenderEndTag();

            writer.RenderEndTag();
            writer.RenderEndTag();

            // The theme style is emitted inline only in design mode; at run time it is registered
            // in PreRender.
            if (this.IsDesignMode)
            {
                RenderDesignTimeVisualStyleInternal(writer);
            }

        }

        /// <summary>
        /// Renders the design-time visual style of the control.
        /// </summary>
        /// <param name="writer"><see cref="HtmlTextWriter"/> that represents the output stream to render HTML content on the client.</param>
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
        #endregion

        #region ** Sub-classes should override these methods

        /// <summary>
        /// Gets CSS class template for the control that depends on control's state.
        /// </summary>
        /// <returns>
        /// Returns custom CSS class template for the control.
        /// </returns>
        protected virtual string DetermineCssClass()
        {
            // The class name includes VisualStyle, so each theme's CSS has to use the
            // C1ViewScroller_<style> selector.
            return "C1ViewScroller C1ViewScroller_" + this.VisualStyle;
        }
        #endregion

        #region ** script
        /// <summary>
        /// Gets a <see cref="C1.Web.iPhone.C1ViewScroller.C1ViewScroller"/> script descriptor that is used to initializes client component that is represented a server control.
        /// </summary>
        protected override List<ScriptDescriptor> GetScriptDescriptors()
        {
            List<ScriptDescriptor> descriptors = base.GetScriptDescriptors();
            // The type name must match the client class defined in the embedded script, and the
            // element id is the control's ClientID.
            ScriptControlDescriptor descriptor = new ScriptControlDescriptor("C1.Web.iPhone.C1ViewScroller.C1ViewScroller", this.ClientID);

            descriptors.Add(descriptor);
            return descriptors;
        }

        /// <summary>
        /// Returns scripts and CSS files that required for client functionality.
        /// </summary>
        /// <returns>Returns a list of <see cref="ScriptReference"/>.</returns>
        protected override List<ScriptReference> GetScriptReferences()
        {
            List<ScriptReference> references = base.GetScriptReferences();
            references.AddRange(GetControlScriptReferences());
            return references;
        }

        /// <summary>
        /// Returns the script references required by the control.
        /// </summary>
        /// <returns>Returns a list of <see cref="ScriptReference"/>.</returns>
        public static List<ScriptReference> GetControlScriptReferences()
        {
            List<ScriptReference> list = new List<ScriptReference>();

            // The shared framework scripts go in first so they load before this control's own
            // script, which depends on them.
            list.AddRange(FrameworkStringConstants.GetIPhoneAll());

            // The assembly name and resource path must match the embedded resource exactly, or the
            // script reference will fail to resolve.
            const string assembly = "C1.Web.iPhone.3";
            const string scriptPath = "C1.Web.iPhone.C1ViewScroller.Resources." + "C1ViewScrollerClient.js";

            // NotifyScriptLoaded lets the script loader know when this script has finished
            // loading.
            list.Add(new ScriptReference(scriptPath, assembly) { NotifyScriptLoaded = true });

            return list;
        }

        #endregion

        #region ** IUrlResolutionService
        string IUrlResolutionService.ResolveClientUrl(string relativeUrl)
        {
            return ResolveUrl(relativeUrl);
        }

        internal string ResolveUrl(string relativeUrl)
        {
            // With no page there is nothing to resolve against, so an empty URL comes back.
            if (this.Page == null)
            {
                return "";
            }

            string url = "";
            // A "res:" prefix marks an embedded resource; for example "res:search_icon.png"
            // becomes a web resource URL for
            // "C1.Web.iPhone.C1ViewScroller.Resources.search_icon.png".
            if (relativeUrl.StartsWith("res:"))
            {
                string file = relativeUrl.Remove(0, 4);
                string url1 = ConvertWebResourceUrl(file);
                url = this.Page.ClientScript.GetWebResourceUrl(typeof(C1ViewScroller), url1);
            }
            else
            {
                url = ResolveClientUrl(relativeUrl);
            }

            // In the designer a local file path is used instead, but only when the resolved file
            // exists on disk; otherwise the web URL stays.
            if (this.Page != null && this.IsDesignMode)
            {
                string physical = Common.ResolvePhysicalPath(this, url);
                if (System.IO.File.Exists(physical))
                {
                    url = physical;
                }
            }

            return url;
        }

        private static string ConvertWebResourceUrl(string name)
        {
            // A name that already contains the resource namespace is left unchanged, so the prefix
            // is never added twice.
            if (name.IndexOf("C1.Web.iPhone.C1ViewScroller.Resources.") != -1)
            {
                return name;
            }

            return string.Format("C1.Web.iPhone.C1ViewScroller.Resources.{0}", name);
        }
        #endregion

        #region ** client data
        /// <summary>
        /// Does nothing.
        /// </summary>
        /// <param name="propertyName">Not used.</param>
        /// <param name="value">Not used.</param>
        protected override void LoadPropertyFromClientData(string propertyName, object value)
        {
        }

        /// <summary>
        /// Not implemented. Always returns false.
        /// </summary>
        /// <param name="eventName">Not used.</param>
        /// <returns>false</returns>
        protected override bool LoadEventFromClientData(string eventName)
        {
            return false;
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        protected override void RaiseLoadedEvents()
        {
        }
        #endregion

        #region ** Save/load layout
        /// <summary>
        /// Saves a layout to a specified file.
        /// </summary>
        /// <param name="filename">Specified file name.</param>
        public void SaveLayout(string filename)
        {
            // Each save or load makes a new serializer bound to this control, so no serializer
            // state carries over between calls.
            C1ViewScrollerSerializer serializer = new C1ViewScrollerSerializer(this);
            serializer.SaveLayout(filename);
        }

        /// <summary>
        /// Saves a layout to a specified stream.
        /// </summary>
        /// <param name="stream">A <see cref="System.IO.Stream"/> class the layout will be saved to.</param>
        public void SaveLayout(System.IO.Stream stream)
        {
            C1ViewScrollerSerializer serializer = new C1ViewScrollerSerializer(this);
            serializer.SaveLayout(stream);
        }

        /// <summary>
        /// Loads the control's content from the specified file.
        /// </summary>
        /// <param name="filename">Specified file name.</param>
        public void LoadLayout(string filename)
        {
            // The single-argument overloads load every layout category, LayoutType.All.
            LoadLayout(filename, LayoutType.All);
        }

        /// <summary>
        /// Loads the control's content from the specified stream.
        /// </summary>
        /// <param name="stream">A <see cref="System.IO.Stream"/> class which will be used to load the content.</param>
        public void LoadLayout(System.IO.Stream stream)
        {
            LoadLayout(stream, LayoutType.All);
        }

        /// <summary>
        /// Loads the control's content from the specified file.
        /// </summary>
        /// <param name="filename">Specified file name.</param>
        /// <param name="layoutTypes">A set of the <see cref="LayoutType"/> enumeration values.</param>
        public void LoadLayout(string filename, LayoutType layoutTypes)
        {
            C1ViewScrollerSerializer serializer = new C1ViewScrollerSerializer(this);
            serializer.LoadLayout(filename, layoutTypes);
        }

        /// <summary>
        /// Loads the control's content from the specified stream.
        /// </summary>
        /// <param name="stream">A <see cref="System.IO.Stream"/> class which will be used to load the content.</param>
        /// <param name="layoutTypes">A set of the <see cref="LayoutType"/> enumeration values.</param>
        public void LoadLayout(System.IO.Stream stream, LayoutType layoutTypes)
        {
            C1ViewScrollerSerializer serializer = new C1ViewScrollerSerializer(this);
            serializer.LoadLayout(stream, layoutTypes);
        }
        #endregion

        #region ** iScrollerTarget
        /// <summary>
        /// Resolves a ClientID value for controls on ScrollTargetId
        /// </summary>
        /// <param name="rid">Cliend ID for controls on ScrollTargetId</param>
        /// <returns>Resolved client ID</returns>
        private string ResolveId(string rid)
        {
            // In design mode the raw ID is returned because the page control tree cannot be
            // searched there.
            if (IsDesignMode) return rid;

            ControlCollection cc = this.Page.Controls;
            // Searches the whole page tree from the root, so the first control with a matching ID
            // anywhere on the page wins, even across naming containers.
            Control control = FindControlByProperty(cc, rid);
            if (control != null)
            {
                // If no control matches, the given ID is passed to the client unchanged.
                rid = control.ClientID;
            }

            return rid;
        }

        #endregion

        #region ** Find controls
        /// <summary>
        /// Find a target control accross all controls collection.
        /// </summary>
        /// <param name="cc">The collection of controls where to find target control.</param>
        /// <param name="controlid">The identifier of target control</param>
        /// <returns>Returns a target control</returns>
        internal Control FindControlByProperty(ControlCollection cc, string controlid)
        {
            // A null collection ends that branch of the recursive search.
            if (cc == null) return null;

            for (int i = 0; i < cc.Count; i++)
            {
                var curcontrol = cc[i];
                // Depth-first and in order: a control is checked before its children, and earlier
                // siblings' subtrees before later siblings.
                if (curcontrol.ID == controlid)
                {
                    return curcontrol;
                }

                // Both branches do the same recursion; a user control's children are searched like
                // any other control's.
                if (curcontrol is UserControl)
                {
                    curcontrol = FindControlByProperty(((UserControl)curcontrol).Controls, controlid);
                }
                else
                {
                    curcontrol = FindControlByProperty(curcontrol.Controls, controlid);
                }

                // Only a match returned from the subtree ends the loop; a null result moves on to
                // the next sibling.
                if (curcontrol != null) return curcontrol;
            }

            return null;
        }

        #endregion
    }
}
