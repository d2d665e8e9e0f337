using System.Web.UI;

namespace C1.Web.iPhone.C1NavigationList
{
    /// <summary>
    /// Represents a type of an icon that is used to show that checkbox is checked or not.
    /// </summary>
    public enum C1CheckIconPosition
    {
        /// <summary>
        /// The checkbox with this type of an icon is located near the left border of the checkbox. 
        /// The text of this checkbox is located after the icon.
        /// </summary>
        Left = 0,

        /// <summary>
        /// The checkbox with this type of an icon is located near the right border of the checkbox. 
        /// The text of this checkbox is located before the icon.
        /// </summary>
        Right = 1
    }

    /// <summary>
    /// Define an event that notifies when the data of the child item is changed.
    /// </summary>
    public delegate void C1ItemPropertyChangedEventHandler(object sender, C1ItemPropertyChangedEventArgs e);
}
