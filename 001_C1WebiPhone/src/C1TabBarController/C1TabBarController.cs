using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing;
using C1.Web.iPhone.Design;

using System.Resources;
using System.IO;

namespace C1.Web.iPhone.C1TabBarController
{
    /// <summary>
    /// C1TabBarItemCollection collection.
    /// </summary>
    [Editor("System.Windows.Forms.Design.CollectionEditor, System.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
    public class C1TabBarItemCollection : C1TabBarItemCollectionBase
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="C1TabBarItemCollection"/> class.
        /// </summary>
        /// <param name="owner">The tab bar controller that owns the collection.</param>
        public C1TabBarItemCollection(C1TabBarController owner)
            : base(owner)
        { }

    }

    /// <summary>
    /// C1TabCollectionEditor collection.
    /// </summary>
    public class C1TabCollectionEditor : System.ComponentModel.Design.CollectionEditor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="C1TabCollectionEditor"/> class.
        /// </summary>
        /// <param name="type">The type.</param>
        public C1TabCollectionEditor(Type type) : base(type) { }

        /// <summary>
        /// <c>true</c> if can select multiple instances.
        /// </summary>
        /// <returns><c>false</c>.</returns>
        protected override bool CanSelectMultipleInstances()
        {
            return false;
        }

        /// <summary>
        /// Creates the type of collection item.
        /// </summary>
        /// <returns>The item type of the edited collection.</returns>
        protected override Type CreateCollectionItemType()
        {
            if (base.CollectionType.Equals(typeof(C1.Web.iPhone.C1SegmentedButtons.C1SegmentedButtonsCollection)))
                return typeof(C1.Web.iPhone.C1SegmentedButtons.C1SegmentedButton);

            else if (base.CollectionType.Equals(typeof(C1TabBarItemCollection)))
                return typeof(C1TabBarItem);
            return typeof(C1TabBarItem);
        }


    }


    /// <summary>
    /// The tab bar controller control.
    /// </summary>
#if (!SILVERLIGHT)
    [Designer(typeof(C1TabBarControllerDesigner))]
    [ToolboxBitmap(typeof(C1TabBarController), "C1TabBarController.png")]
    [ParseChildren(true)]
    [PersistChildren(false)]
    [ToolboxData("<{0}:C1TabBarController runat=server></{0}:C1TabBarController>")]
    [LicenseProvider(typeof(ProductLicenseProvider))]
#endif
    public class C1TabBarController : C1TabBarControllerBase, IUrlResolutionService
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="C1TabBarController"/> class.
        /// </summary>
        public C1TabBarController() : base() {
            this._TabBarItems = new C1TabBarItemCollection(this);
        }
        #region **Methods

        #region Members
        private C1TabBarItemCollection _TabBarItems;

        /// <summary>
        /// The collection of <see cref="C1TabBarItem"/>.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        [NotifyParentProperty(true)]
        [Description("The collection of grouped buttons.")]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Category("Appearance")]
        [System.ComponentModel.Editor(typeof(C1TabCollectionEditor), typeof(UITypeEditor))]
        [Layout(LayoutType.Appearance)]
        public C1TabBarItemCollection TabBarItems
        {
            get
            {
                if (this._TabBarItems == null)
                    this._TabBarItems = new C1TabBarItemCollection(this);
                return this._TabBarItems;
            }
        }

        #endregion

        #region Events
        /// <summary>
        /// Raises the <see cref="E:System.Web.UI.Control.PreRender"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> object that contains the event data.</param>
        /// <exclude/>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (!IsDesignMode)
            {
                ThemeHelper.RegisterRunTimeVisualStyle();
                CurrentScriptManager.RegisterScriptControl(this);

                if (Page != null)
                {
                    Page.RegisterRequiresRaiseEvent(this);
                    Page.RegisterRequiresPostBack(this);
                }
            }
        }
        #endregion
        #endregion

        #region ** overrides
        /// <summary>
        /// Determines the control's CSS class name.
        /// </summary>
        protected override string DetermineControlCssClassName() {
            return "C1TabController C1TabController_" + this.VisualStyle;
        }
        #endregion

        #region Script location
        ///<exclude/>
        protected override List<ScriptDescriptor> GetScriptDescriptors()
        {
            List<ScriptDescriptor> scriptDescriptors = new List<ScriptDescriptor>();
            ScriptControlDescriptor descriptor = new ScriptControlDescriptor("C1.Web.iPhone.C1TabBarController.C1TabBarController", this.ClientID);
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
            scriptReferences.AddRange(C1.Web.iPhone.C1Button.C1Button.GetControlScriptReferences());
            scriptReferences.AddRange(C1TabBarControllerBase.GetInternalClientReferences());

            return scriptReferences;
        }
        #endregion




        #region ** IUrlResolutionService interface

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
                clientUrl = this.Page.ClientScript.GetWebResourceUrl(typeof(C1TabBarController), resName);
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

        #endregion

        
        #region ** ResourcePaths

        private static string CorrectResourcePath(string resourceName)
        {
            if (resourceName.IndexOf("C1.Web.iPhone.C1TabBarController.Resources.") != -1)
            {
                return resourceName;
            }
            return string.Format("C1.Web.iPhone.C1TabBarController.Resources.{0}", resourceName);
        }

        #endregion

        /// <summary>
        /// Gets the collection of tab bar items.
        /// </summary>
        public override C1TabBarItemCollectionBase Items
        {
            get
            {
                return this.TabBarItems;
            }
        }
    }
}
