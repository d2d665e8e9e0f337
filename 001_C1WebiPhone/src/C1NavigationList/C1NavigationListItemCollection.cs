using System.Drawing.Design;

namespace C1.Web.iPhone.C1NavigationList
{
    /// <summary>
    /// Specifies the event that occurs before an item is data bound.
    /// </summary>
    public delegate void BeforeItemDataBindEventHandler(BeforeItemDataBindEventArgs eventArgs);

    /// <summary>
    /// Specifies the event that occurs when an item is data bound to its model.
    /// </summary>
    public delegate void ItemDataBoundEventHandler(ItemDataBoundEventArgs eventArgs);

    /// <summary>
    /// Specifies the event that occurs when an item is deleted.
    /// </summary>
    /// <param name="item">C1NavigationListItem instance.</param>
    /// <param name="eventArgs">The event data.</param>
    public delegate void ItemDeleteHandler(C1NavigationListItem item, ItemDeleteEventArgs eventArgs);
}
