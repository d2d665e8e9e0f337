using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using C1.Web.iPhone.Design;
using C1.Web.iPhone.C1Button;
using C1.Web.iPhone.C1TabBarController;
using System.Web.UI.Design;
using System.Drawing.Design;
using System.Drawing;

namespace C1.Web.iPhone.C1SegmentedButtons
{
    /// <summary>
    /// Provides a container of groupped buttons that together form a label-like stylized compound control.
    /// </summary>
    /// <example>
    /// The Markup sample: 
    /// <code>
    /// &lt;c1:C1SegmentedButtons ID="C1SegmentedButtons1" runat="server"&gt;
    ///     &lt;Buttons&gt;
    ///         &lt;c1:C1SegmentedButton ID="bttn1" Text="First" ImageUrl="Office.png"&gt;&lt;/c1:C1SegmentedButton&gt;
    ///         &lt;c1:C1SegmentedButton ID="bttn2" Text="Second" ImageUrl="Home.png"&gt;&lt;/c1:C1SegmentedButton&gt;
    ///     &lt;/Buttons&gt;
    /// &lt;/c1:C1SegmentedButtons&gt;
    /// </code>
    /// </example>
    [Designer(typeof(C1TabBarControllerDesigner))]
    [PersistChildren(false)]
    [ParseChildren(true)]
    [ToolboxData("<{0}:C1SegmentedButtons runat=server></{0}:C1SegmentedButtons>")]
    [LicenseProvider(typeof(GeneratedLicenceProvider))]
    [ToolboxBitmap(typeof(C1SegmentedButtons), "C1SegmentedButtons.png")]
    public class C1SegmentedButtons : C1TabBarControllerBase, IUrlResolutionService
    {
        #region ** fields

        private C1SegmentedButtonsCollection _buttonCollection;

        #endregion

        #region ** constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="C1SegmentedButtons"/> class.
        /// </summary>
        public C1SegmentedButtons()
            : base()
        {
            // The collection receives this control as its owner when it is created.
            _buttonCollection = new C1SegmentedButtonsCollection(this);
        }

        #endregion

        #region ** properties

        /// <summary>
        /// Gets the collection of grouped buttons.
        /// </summary>
        [Category("Appearance")]
        [NotifyParentProperty(true)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [LayoutAttribute(LayoutType.Appearance)]
        [Editor(typeof(C1TabCollectionEditor), typeof(UITypeEditor))]
        [Browsable(false)]
        [Description("The collection of grouped buttons.")]
        public C1SegmentedButtonsCollection Buttons
        {
            get
            {
                // Rebuilds the collection if the field has been cleared, so Buttons never returns
                // null.
                if (_buttonCollection == null)
                {
                    _buttonCollection = new C1SegmentedButtonsCollection(this);
                }

                return _buttonCollection;
            }
        }

        #endregion

        #region ** overrides

        /// <summary>
        /// An overridable method called before control rendering occurs.
        /// </summary>
        /// <param name="e">An EventArgs that contains event data</param>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // Script and postback registration runs only at run time; the designer has no script
            // manager or postback.
            if (!this.IsDesignMode)
            {
                ThemeHelper.RegisterRunTimeVisualStyle();
                // Needs a script manager on the page; scripts and descriptors are emitted only for
                // controls registered here.
                CurrentScriptManager.RegisterScriptControl<C1SegmentedButtons>(this);
                if (this.Page != null)
                {
                    // Registering for both postback data and raised events lets the control
                    // receive the client's selection on postback.
                    this.Page.RegisterRequiresRaiseEvent(this);
                    this.Page.RegisterRequiresPostBack(this);
                }
            }
        }

        /// <summary>
        /// Returns the CSS class name according to the visual style.
        /// </summary>
        /// <returns>The Css Class Name.</returns>
        protected override string DetermineControlCssClassName()
        {
            // Example: with VisualStyle "Default" the class is "C1SegmentedButtons
            // C1SegmentedButtons_Default".
            return "C1SegmentedButtons C1SegmentedButtons_" + VisualStyle;
        }

        /// <summary>
        /// Gets a collection of <see cref="T:System.Web.UI.ScriptDescriptor" /> objects that define script components of the control.
        /// </summary>
        /// <returns>A collection of <see cref="T:System.Web.UI.ScriptDescriptor" /> objects.</returns>
        protected override List<ScriptDescriptor> GetScriptDescriptors()
        {
            List<ScriptDescriptor> list = new List<ScriptDescriptor>();
            ScriptControlDescriptor desc = new ScriptControlDescriptor("C1.Web.iPhone.C1SegmentedButtons.C1SegmentedButtons", ClientID);

            list.Add(desc);
            return list;
        }

        /// <summary>
        /// Gets a collection of <see cref="T:System.Web.UI.ScriptReference" /> objects that define script resources that the control requires.
        /// </summary>
        /// <returns>A collection of <see cref="T:System.Web.UI.ScriptReference" /> objects.</returns>
        protected override List<ScriptReference> GetScriptReferences()
        {
            List<ScriptReference> list = base.GetScriptReferences();
            list.AddRange(GetControlScriptReferences());

            return list;
        }

        /// <summary>
        /// Gets a collection of <see cref="T:System.Web.UI.ScriptReference" /> objects 
        /// that define script resources that the <see cref="C1SegmentedButtons"/> class requires.
        /// </summary>
        /// <returns>A collection of <see cref="T:System.Web.UI.ScriptReference" /> objects.</returns> 
        public static List<ScriptReference> GetControlScriptReferences()
        {
            List<ScriptReference> list = new List<ScriptReference>();

            // Order matters: framework, button and controller scripts load before this control's
            // own client script, which depends on them.
            list.AddRange(FrameworkStringConstants.GetControlScriptReferences());
            list.AddRange(C1Button.C1Button.GetControlScriptReferences());
            list.AddRange(C1TabBarControllerBase.GetInternalClientReferences());
            ScriptReference reference6 = new ScriptReference("C1.Web.iPhone.C1SegmentedButtons.Resources.C1SegmentedButtonsClient.js", "C1.Web.iPhone.3");
            reference6.NotifyScriptLoaded = true;
            list.Add(reference6);

            return list;
        }

        #endregion

        #region ** overrides
        /// <summary>
        /// Resolves form-relative URL to an absolute URL based on the <see cref="IUrlResolutionService.ResolveClientUrl" /> method inherited by <see cref="Control"/> class.
        /// </summary>
        /// <param name="relativeUrl">The relative URL to resolve to an absolute path.</param>
        /// <returns>The absolutized or resolved URL.</returns>
        string IUrlResolutionService.ResolveClientUrl(string relativeUrl)
        {
            return SolveRelativeUrl(relativeUrl);
        }

        internal string SolveRelativeUrl(string url)
        {
            if (this.Page == null)
            {
                // Without a page no URL can be resolved, so an empty string is returned.
                return "";
            }

            string resolvedUrl = "";
            // "res:" marks an embedded resource. Example: "res:x.png" becomes a web resource URL
            // for "C1.Web.iPhone.C1SegmentedButtons.Resources.x.png".
            if (url.StartsWith("res:"))
            {
                string urlWithoutPrefix = url.Remove(0, 4);
                string urlWithResource = GetResourcePath(urlWithoutPrefix);
                resolvedUrl = Page.ClientScript.GetWebResourceUrl(typeof(C1SegmentedButtons), urlWithResource);
            }
            else
            {
                resolvedUrl = this.ResolveClientUrl(url);
            }

            // In the designer a URL that maps to an existing local file is swapped for the
            // physical path, so the designer can load the image straight from disk.
            if (this.Page != null && this.IsDesignMode)
            {
                string physicalPath = Common.ResolvePhysicalPath(this, resolvedUrl);
                if (File.Exists(physicalPath))
                {
                    resolvedUrl = physicalPath;
                }
            }

            return resolvedUrl;
        }

        #endregion

        #region ** private

        private static string GetResourcePath(string resourceText)
        {
            // A name that already holds the resource namespace is used as is, so the prefix is
            // never added twice.
            if (resourceText.IndexOf("C1.Web.iPhone.C1SegmentedButtons.Resources.") != -1)
            {
                return resourceText;
            }
            else
            {
                return String.Format("C1.Web.iPhone.C1SegmentedButtons.Resources.{0}", resourceText);
            }
        }

        #endregion

        /// <summary>
        /// Gets <see cref="C1TabBarItemCollectionBase"/> related to current type of <see cref="C1TabBarControllerBase"/>.
        /// </summary>
        public override C1TabBarItemCollectionBase Items
        {
            get 
            {
                return this.Buttons;
            }
        }
    }
}
