using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Runtime.InteropServices;

namespace C1.Web.iPhone.C1TabBarController
{
    /// <summary>
    /// Provides data for the selected index changed event.
    /// </summary>
    [Serializable, ComVisible(true)]
    public class C1SelectedIndexChangedEventArgs
    {
        /// <summary>
        /// The index of the selected tabBar item.
        /// </summary>
        public readonly int SelectedIndex;

        /// <summary>
        /// Initializes a new instance of the <see cref="C1SelectedIndexChangedEventArgs"/> class.
        /// </summary>
        /// <param name="selectedIndex">The index of the selected tabBar item.</param>
        public C1SelectedIndexChangedEventArgs(int selectedIndex)
        {
            // The field is readonly, so the index is fixed once the event args are built.
            this.SelectedIndex = selectedIndex;
        }
    }
}
