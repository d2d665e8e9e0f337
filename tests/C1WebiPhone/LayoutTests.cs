/*
 * Saves a C1TabBarController's layout to a memory stream and loads it into a fresh controller.
 * Saved builds a source whose MultiViewID, VisualStyle and three items all differ from a new
 * controller's. One test checks a full round trip; the other loads only the behavior layout type.
 */
using System.IO;
using C1.Web.iPhone;
using C1.Web.iPhone.C1TabBarController;
using Xunit;

namespace Tests.C1WebiPhone
{
    public class LayoutTests
    {
        private static C1TabBarController Saved()
        {
            C1TabBarController tabs = new C1TabBarController();
            tabs.MultiViewID = "views";
            // Differs from the "IPhone" that a fresh controller keeps in the second test.
            tabs.VisualStyle = "Custom";
            foreach (string text in new[] { "Home", "More", "Help" })
            {
                C1TabBarItem item = new C1TabBarItem();
                item.Text = text;
                tabs.TabBarItems.Add(item);
            }
            return tabs;
        }

        [Fact]
        public void SavedLayoutLoadsBack()
        {
            MemoryStream stream = new MemoryStream();
            Saved().SaveLayout(stream);

            C1TabBarController loaded = new C1TabBarController();
            // An existing item makes the count of 3 show that loading replaces the items instead
            // of appending to them.
            C1TabBarItem old = new C1TabBarItem();
            old.Text = "Old";
            loaded.TabBarItems.Add(old);
            // ToArray copies the bytes into a new stream at position 0; the written stream stands
            // at its end.
            loaded.LoadLayout(new MemoryStream(stream.ToArray()));

            Assert.Equal("views", loaded.MultiViewID);
            Assert.Equal("Custom", loaded.VisualStyle);
            Assert.Equal(new[] { "Home", "More", "Help" }, new[] { loaded.TabBarItems[0].Text, loaded.TabBarItems[1].Text, loaded.TabBarItems[2].Text });
            Assert.Equal(3, loaded.TabBarItems.Count);
        }

        [Fact]
        public void LoadLayoutSetsOnlyTheChosenTypes()
        {
            MemoryStream stream = new MemoryStream();
            Saved().SaveLayout(stream);

            C1TabBarController loaded = new C1TabBarController();
            // Behavior alone brings MultiViewID across, while VisualStyle keeps its default.
            loaded.LoadLayout(new MemoryStream(stream.ToArray()), LayoutType.Behavior);

            Assert.Equal("views", loaded.MultiViewID);
            Assert.Equal("IPhone", loaded.VisualStyle);
        }
    }
}
