using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using C1.Web.iPhone.Design;

namespace C1.Web.iPhone.C1TabBarController
{
    /// <summary>
    /// Represents a tab bar item.
    /// </summary>
    [ToolboxItem(false), ToolboxData("<{0}:C1TabBarItem runat=\"server\"></{0}:C1TabBarItem>")]
    public class C1TabBarItem : C1TabBarItemBase
    {
        /// <summary>
        /// Stays null until SetTabBarController is called. URL resolution then uses the base
        /// behaviour.
        /// </summary>
        private C1TabBarController _tabBarController;
        #region ** constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="C1TabBarItem"/> class.
        /// </summary>
        public C1TabBarItem()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="C1TabBarItem"/> class.
        /// </summary>
        /// <param name="text">The text assigned to the tabBarButton.</param>
        public C1TabBarItem(string text)
            : base(text)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="C1TabBarItem"/> class.
        /// </summary>
        /// <param name="text">The text assigned to the button.</param>
        /// <param name="imageUrl">The url of the image assigned to the button.</param>
        public C1TabBarItem(string text, string imageUrl)
            : base(text, imageUrl)
        {
        }


        #endregion **

        #region ** overrides

        /// <summary>
        /// Gets a value indicating whether the control is visible.
        /// </summary>
        /// <returns>True if control is hidden, False if not.</returns>
        protected override bool DetermineIsHidden()
        {
            // An item is hidden exactly when DisplayVisible is false. Nothing else about the item
            // affects this.
            if (!this.DisplayVisible)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the control css class.
        /// </summary>
        /// <returns>Full css class for specific client styling.</returns>
        protected override string DetermineCssClass()
        {
            // The classes are appended in a fixed order. A lone selected item, which is both first
            // and last, gets "C1TabBarItem C1First C1Last C1Selected".
            string cssCLassPostfix = "C1TabBarItem";
            if (this.IsFirst)
            {
                cssCLassPostfix += " C1First";
            }
            if (this.IsLast)
            {
                cssCLassPostfix += " C1Last";
            }

            if (this.Selected)
            {
                cssCLassPostfix += " C1Selected";
            }
            return cssCLassPostfix;
        }
        #endregion

        ///<exclude/>
        protected override string ResolveClientUrlInternal(string relativeUrl)
        {
            // With a controller attached, "res:" URLs resolve against the controller's resource
            // namespace and type, not the item's.
            if (this._tabBarController != null)
            {
                return this._tabBarController.ResolveClientUrlInternal(relativeUrl);
            }
            return base.ResolveClientUrlInternal(relativeUrl);
        }

        #region Script location
        ///<exclude/>
        protected override List<ScriptDescriptor> GetScriptDescriptors()
        {
            // Only one descriptor is produced, bound to this item's client ID.
            List<ScriptDescriptor> scriptDescriptors = new List<ScriptDescriptor>();
            ScriptControlDescriptor descriptor = new ScriptControlDescriptor("C1.Web.iPhone.C1TabBarController.C1TabBarItem", this.ClientID);
            scriptDescriptors.Add(descriptor);
            return scriptDescriptors;
        }

        ///<exclude/>
        protected override List<ScriptReference> GetScriptReferences()
        {
            // The item script is appended after the base references, so it loads after them.
            List<ScriptReference> scriptReferences = base.GetScriptReferences();
            string clientUrl = "C1.Web.iPhone.C1TabBarController.Resources.C1TabControllerClient.js";

            ScriptReference scriptReference = new ScriptReference(clientUrl, "C1.Web.iPhone.3");
            scriptReference.NotifyScriptLoaded = true;
            scriptReferences.Add(scriptReference);
            return scriptReferences;
        }
        #endregion

        /// <summary>
        /// Internal, so only code in this assembly can attach an item to its controller.
        /// </summary>
        internal void SetTabBarController(C1TabBarController tabBarController) {
            this._tabBarController = tabBarController;
            base.SetTabBarController(tabBarController);
        }
    }
}
