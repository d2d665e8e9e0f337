using System.Web.UI;
using System.Web.UI.WebControls;

namespace C1.Web.iPhone.C1PickerView
{
    /// <summary>
    /// Represents the way picker options are defined.
    /// </summary>
    public enum C1PickerType {
        /// <summary>
        /// This option says that options are taken of Item
        /// </summary>
        DependsOnItems = 0,
        /// <summary>
        /// This option specifies that options are taken using index options defining rule.
        /// </summary>
        NumberRange = 1
    }

}
