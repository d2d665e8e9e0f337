using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using C1.Web.iPhone;
using System.Runtime.InteropServices;

namespace C1.Web.iPhone.C1TabBarController
{
    /// <summary>
    /// An enumeration that determine way to define multiview mode.
    /// </summary>
    public enum MultiViewBehaviorMode
    {
        /// <summary>
        /// Default multiview define mode, define mode is selected basing on
        /// VisualStyle and EmbeddedVisualStyles
        /// </summary>
        Auto = 0,
        /// <summary>
        /// Enables multiview with select taboption using gesture swipe.
        /// </summary>
        Gesture = 1
    }

    /// <summary>
    /// Represents the method that handles a selected index change.
    /// </summary>
    [Serializable, ComVisible(true)]
    public delegate void C1SelectedIndexChangedEventHandler(C1SelectedIndexChangedEventArgs e);
}
