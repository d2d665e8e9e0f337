using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.UI;
using System.Drawing.Design;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.Design;

using C1.Web.iPhone.Design;
using C1.Web.iPhone.C1Button;

namespace C1.Web.iPhone.C1SegmentedButtons
{
    /// <summary>
    /// Defines a button within groud of buttons of <see cref="C1SegmentedButtons"/> control.
    /// </summary>
    /// <see cref="C1SegmentedButtons"/>
    [ToolboxData("<{0}:C1SegmentedButton runat=\"server\"></{0}:C1SegmentedButton>")]
    [ToolboxItem(false)]
    public class C1SegmentedButton : C1.Web.iPhone.C1TabBarController.C1TabBarItemBase
    {
        #region ** constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="C1SegmentedButton"/> class.
        /// </summary>
        public C1SegmentedButton()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="C1SegmentedButton"/> class.
        /// </summary>
        /// <param name="text">Button text.</param>
        public C1SegmentedButton(string text)
            : base(text)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="C1SegmentedButton"/> class.
        /// </summary>
        /// <param name="text">Button text.</param>
        /// <param name="imageUrl">Button image URL.</param>
        public C1SegmentedButton(string text, string imageUrl)
            : base(text, imageUrl)
        {
        }

        #endregion

        #region ** overrides

        /// <summary>
        /// Adds the HTML attributes and styles that need to be rendered to the specified <see cref="System.Web.UI.HtmlTextWriter"/>.
        /// </summary>
        /// <param name="writer">A <see cref="System.Web.UI.HtmlTextWriter"/> that represents the output stream to render HTML content on the client.</param>
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            // Adds nothing of its own; the base adds the controller's height as height and
            // line-height when this button has no height set.
            base.AddAttributesToRender(writer);
        }

        /// <summary>
        /// Determines whether the control is hidden according the <see cref="C1TabBarController.C1TabBarItemBase.DisplayVisible"/>
        /// property.
        /// </summary>
        /// <returns>true if the control is hidden; otherwise, false.</returns>
        protected override bool DetermineIsHidden()
        {
            if (!this.DisplayVisible)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets value of the css class name.
        /// </summary>
        /// <returns>The css class name of the control.</returns>
        protected override string DetermineCssClass()
        {
            // Class list example: a selected button that is both first and last in a one-button
            // group renders "C1SegmentedButton C1First C1Last C1Selected".
            String cssClass = "C1SegmentedButton";
            // IsFirst and IsLast are both false while no controller is attached, so a detached
            // button gets only the base class.
            if (this.IsFirst)
            {
                cssClass += " C1First";
            }

            if (this.IsLast)
            {
                cssClass += " C1Last";
            }

            // Selected already folds in Enabled, so a disabled button never gets C1Selected even
            // when its index is the controller's SelectedIndex.
            if (this.Selected)
            {
                cssClass += " C1Selected";
            }

            return cssClass;
        }

        /// <summary>
        /// Gets a collection of <see cref="T:System.Web.UI.ScriptDescriptor" /> objects that define script components of the control.
        /// </summary>
        /// <returns>A collection of <see cref="T:System.Web.UI.ScriptDescriptor" /> objects.</returns>
        protected override List<ScriptDescriptor> GetScriptDescriptors()
        {
            List<ScriptDescriptor> list = new List<ScriptDescriptor>();
            // The client type name must match the type registered by C1SegmentedButtonsClient.js,
            // or the client component cannot be created.
            ScriptControlDescriptor desc = new ScriptControlDescriptor("C1.Web.iPhone.C1SegmentedButtons.C1SegmentedButton", this.ClientID);

            list.Add(desc);
            return list;
        }

        /// <summary>
        /// Gets a collection of <see cref="T:System.Web.UI.ScriptReference" /> objects that define script resources that the control requires.
        /// </summary>
        /// <returns>A collection of <see cref="T:System.Web.UI.ScriptReference" /> objects.</returns>
        protected override List<ScriptReference> GetScriptReferences()
        {
            // The button's own script is added after the base references so it loads after the
            // scripts it builds on.
            List<ScriptReference> list = base.GetScriptReferences();
            ScriptReference reference6 = new ScriptReference("C1.Web.iPhone.C1SegmentedButtons.Resources.C1SegmentedButtonsClient.js", "C1.Web.iPhone.3");
            // Makes the script loader wait for this file's load notification before going on.
            reference6.NotifyScriptLoaded = true;
            list.Add(reference6);

            return list;
        }

        #endregion
    }
}
