/*
 * Drives a navigation list control through pages written into a shared site fixture. Each page is
 * fetched by GET, then posted back after a callback edits its posted fields, and the tests check
 * the rendered HTML and the text the page's handlers logged. The posted fields hold JSON state:
 * one field for the whole list and one per level of items. The helpers below edit one property of
 * that state, as the client script would. Shown tells whether a level's container is rendered
 * visible or hidden.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;
using Xunit;

namespace Tests.C1WebiPhone
{
    public class NavigationListTests : IClassFixture<NavigationListSite>
    {
        /// <summary>
        /// Each handler appends "&lt;kind&gt; &lt;click|checked&gt; &lt;item text&gt;;" to the log.
        /// The log's order therefore shows which event fired first: the item's own handler runs
        /// before the list's, as the postback test expects.
        /// </summary>
        private const string Handlers =
            "void ListClick(object s, C1NavigationListBaseEventArgs e) { Log.Text += \"list click \" + e.Item.Text + \";\"; }"
            + "void ListChecked(object s, C1NavigationListBaseEventArgs e) { Log.Text += \"list checked \" + e.Item.Text + \";\"; }"
            + "void ItemClick(object s, C1NavigationListBaseEventArgs e) { Log.Text += \"item click \" + e.Item.Text + \";\"; }"
            + "void ItemChecked(object s, C1NavigationListBaseEventArgs e) { Log.Text += \"item checked \" + e.Item.Text + \";\"; }";

        private readonly NavigationListSite _site;

        /// <summary>
        /// xUnit builds a new instance for every test, so Declared.aspx is written again before
        /// each one. Its root level (path "") holds Profile at _0 with children Name and Wi-Fi,
        /// About at _1, the disabled Off at _2 and the Color option list at _3.
        /// </summary>
        public NavigationListTests(NavigationListSite site)
        {
            _site = site;
            // Page_PreRender runs after the postback events, so its name, wifi and level entries
            // always end the log.
            site.WritePage("Declared.aspx", Handlers
                + "void Page_PreRender(object s, EventArgs e) { Log.Text += \"name=\" + Name.Value + \";wifi=\" + Wifi.Checked + \";level=\" + L.CurrentPath; }",
                "<nl:C1NavigationList ID=\"L\" runat=\"server\" Text=\"Main\" OnItemClick=\"ListClick\" OnItemCheckedChanged=\"ListChecked\"><Items>"
                + "<nl:C1NavigationListItem Text=\"Profile\"><Items>"
                + "<nl:C1NavigationListInputItem ID=\"Name\" Text=\"Name\" />"
                + "<nl:C1NavigationListSwitchItem ID=\"Wifi\" Text=\"Wi-Fi\" OnCheckedChanged=\"ItemChecked\" />"
                + "</Items></nl:C1NavigationListItem>"
                + "<nl:C1NavigationListTextItem Text=\"About\" OnClick=\"ItemClick\" />"
                + "<nl:C1NavigationListTextItem Text=\"Off\" Enabled=\"false\" OnClick=\"ItemClick\" />"
                + "<nl:C1NavigationListOptionListItem ID=\"Color\" Text=\"Color\" DetailText=\"none\"><OptionItems>"
                + "<nl:C1NavigationListOptionItem Text=\"Red\" Checked=\"true\" OnCheckedChanged=\"ItemChecked\" />"
                + "<nl:C1NavigationListOptionItem Text=\"Blue\" OnCheckedChanged=\"ItemChecked\" />"
                + "</OptionItems></nl:C1NavigationListOptionListItem>"
                + "</Items></nl:C1NavigationList>");
        }

        /// <summary>
        /// JavaScriptSerializer returns a Dictionary&lt;string, object&gt; for a JSON object and
        /// object[] for an array, so the cast fails if the field holds anything but an object.
        /// </summary>
        private static Dictionary<string, object> Json(string text)
        {
            return (Dictionary<string, object>)new JavaScriptSerializer().DeserializeObject(text);
        }

        private static string Json(object value)
        {
            return new JavaScriptSerializer().Serialize(value);
        }

        // Changes the item at the index of a level's posted state, as the client script does.
        private static void SetItem(Dictionary<string, string> fields, string level, int index, string property, object value)
        {
            // A level's state is an object whose "Items" array holds one object per item. The item
            // dictionary is changed in place and the whole state is serialized back. For example,
            // index 1, "Checked", true on "L__0_children_state" checks Wi-Fi. A missing field or
            // an index past the array throws.
            Dictionary<string, object> state = Json(fields[level]);
            ((Dictionary<string, object>)((object[])state["Items"])[index])[property] = value;
            fields[level] = Json(state);
        }

        /// <summary>
        /// List-wide state lives in the field named after the list with "_data" appended. Tests set
        /// CurrentPath there to choose the shown level, or ClientEvents to queue client clicks.
        /// </summary>
        private static void SetList(Dictionary<string, string> fields, string list, string property, object value)
        {
            Dictionary<string, object> state = Json(fields[list + "_data"]);
            state[property] = value;
            fields[list + "_data"] = Json(state);
        }

        private static bool Shown(string html, string list, string path)
        {
            // The optional group captures the hidden style. For the root, path "" gives the class
            // "C1Container-" and the id "L_Container". The path goes into the pattern unescaped,
            // which works for paths such as "_0" that hold no regex metacharacters.
            Match container = Regex.Match(html, "<div class=\"C1Container C1Container-" + path + "\" id=\"" + list + "_Container" + path + "\"( style=\"display:none;\")?");
            Assert.True(container.Success, "no container " + path);
            // A missing container fails the test; otherwise the level counts as shown when no
            // display:none style follows the id.
            return !container.Groups[1].Success;
        }

        [Fact]
        public void DeclaredListRendersItsLevelsAndTheirItemState()
        {
            // On a first GET only the root level is visible, and the Profile level _0 is rendered
            // but hidden.
            string html = _site.Get("Declared.aspx");

            Assert.True(Shown(html, "L", ""));
            Assert.False(Shown(html, "L", "_0"));
            Assert.Contains("C1ListItem C1FirstItem C1HasChildItems C1Path__0", html);
            Assert.Contains("C1ListItem C1FirstItem C1InputItem C1WaterMarkShown C1Path__0_0", html);
            Dictionary<string, string> fields = NavigationListSite.Fields(html);
            // A level's state field is the list ID, an underscore, the path and "_children_state",
            // so level _0 of L is "L__0_children_state".
            object[] items = (object[])Json(fields["L__0_children_state"])["Items"];
            Assert.Equal(new[] { "Name", "Wi-Fi" }, new[] { ((Dictionary<string, object>)items[0])["Text"], ((Dictionary<string, object>)items[1])["Text"] });
            Assert.True((bool)((Dictionary<string, object>)items[1])["PostBackOnCheckedChanged"]);
            // Wi-Fi declares OnCheckedChanged and the list declares OnItemClick, and the rendered
            // state carries both flags as true.
            Assert.True((bool)Json(fields["L_data"])["PostBackOnItemClick"]);
        }

        [Fact]
        public void PostBackDrillsDownTakesTheInputAndTheSwitchAndRaisesTheirEvents()
        {
            // A single postback moves the list to level _0, types into Name and switches Wi-Fi on.
            string html = _site.PostBack("Declared.aspx", _site.Get("Declared.aspx"), fields =>
            {
                SetList(fields, "L", "CurrentPath", "_0");
                SetItem(fields, "L__0_children_state", 0, "Value", "Ann");
                SetItem(fields, "L__0_children_state", 1, "Checked", true);
            });

            Assert.False(Shown(html, "L", ""));
            Assert.True(Shown(html, "L", "_0"));
            Assert.Contains("class=\"C1InputElement\" value=\"Ann\"", html);
            Assert.Contains("C1SwitchItem  C1Checked C1Path__0_1", html);
            // Only Wi-Fi raises events, item then list. Name's new value shows up in PreRender,
            // not as an event.
            Assert.Equal("item checked Wi-Fi;list checked Wi-Fi;name=Ann;wifi=True;level=_0", NavigationListSite.Log(html));

            // The state went back to the client: posting it again changes nothing.
            html = _site.PostBack("Declared.aspx", html, fields => { });
            // The posted state now equals what was rendered, so no checked event fires a second
            // time.
            Assert.Equal("name=Ann;wifi=True;level=_0", NavigationListSite.Log(html));
        }

        [Fact]
        public void ClientClickRaisesTheItemsAndTheListsClickButNotForADisabledItem()
        {
            // Client events are named ItemClick_ plus the item's index in the root level. Index 1
            // is About, 2 is the disabled Off and 9 matches no item, so only About logs. "level="
            // is empty because the root stays shown.
            string html = _site.PostBack("Declared.aspx", _site.Get("Declared.aspx"),
                fields => SetList(fields, "L", "ClientEvents", new[] { "ItemClick_1", "ItemClick_2", "ItemClick_9" }));

            Assert.Equal("item click About;list click About;name=;wifi=False;level=", NavigationListSite.Log(html));
        }

        [Fact]
        public void PickingAnOptionUnchecksTheOtherAndBecomesTheDetailText()
        {
            string html = _site.Get("Declared.aspx");
            // The detail text shows the checked option, Red, instead of the declared "none".
            Assert.Contains("<span class=\"C1TextNode\">Color</span><span haslayout=\"true\" class=\"C1DetailTextNode\">Red</span>", html);

            html = _site.PostBack("Declared.aspx", html, fields =>
            {
                // Unchecking Red and checking Blue in the same post raises both changes, in item
                // order, as the StartsWith check below expects.
                SetItem(fields, "L__3_children_state", 0, "Checked", false);
                SetItem(fields, "L__3_children_state", 1, "Checked", true);
            });

            Assert.Contains("<span class=\"C1TextNode\">Color</span><span haslayout=\"true\" class=\"C1DetailTextNode\">Blue</span>", html);
            Assert.Contains("C1OptionItem C1Path__3_0", html);
            Assert.Contains("C1OptionItem  C1Checked C1Path__3_1", html);
            Assert.StartsWith("item checked Red;list checked Red;item checked Blue;list checked Blue;", NavigationListSite.Log(html));
        }

        [Fact]
        public void WithoutScriptOnlyTheLevelOfThePathToExpandIsSent()
        {
            // With the curl user agent the sub-level is neither rendered nor held in state. Its
            // item becomes a plain link that carries L_PathToExpand in the query.
            string html = _site.Get("Declared.aspx", "", "curl/7.88");
            Assert.Contains("<a class=\"C1Link\" href=\"?L_PathToExpand=_0\">", html);
            Assert.DoesNotContain("C1Container-_0", html);

            // Requesting that query renders only level _0: the root container is absent, and
            // PreRender reports the level as _0.
            html = _site.Get("Declared.aspx", "L_PathToExpand=_0", "curl/7.88");
            Assert.DoesNotContain("C1Container-\"", html);
            Assert.Contains("C1Path__0_1", html);
            Assert.EndsWith("level=_0", NavigationListSite.Log(html));
        }

        [Fact]
        public void BoundListMakesItemsOfTheTypesAndFieldsOfItsBindings()
        {
            // The top-level binding has no Depth and reads text, type and url. The Depth 1 binding
            // reads name for the children. Before cancels the item named Skip, so Apple is Fruits'
            // only child.
            _site.Write("menu.xml", "<menu><item text='Fruits'><item name='Apple' /><item name='Skip' /></item>"
                + "<item text='Wi-Fi' type='C1NavigationListSwitchItem' /><item text='Home' type='C1NavigationListLinkItem' url='~/Home.aspx' /></menu>");
            _site.WritePage("Bound.aspx",
                "void Before(BeforeItemDataBindEventArgs e) { e.Cancel = ((System.Xml.XmlElement)e.DataItem.Item).GetAttribute(\"name\") == \"Skip\"; }"
                + "void Bound(ItemDataBoundEventArgs e) { Log.Text += e.Item.Text + \",\"; }",
                "<asp:XmlDataSource ID=\"X\" runat=\"server\" DataFile=\"~/menu.xml\" XPath=\"/menu/item\" />"
                + "<nl:C1NavigationList ID=\"B\" runat=\"server\" DataSourceID=\"X\" OnBeforeItemDataBind=\"Before\" OnItemDataBound=\"Bound\"><DataBindings>"
                + "<nl:C1NavigationListItemBinding TextField=\"text\" ItemTypeField=\"type\" NavigateUrlField=\"url\" />"
                + "<nl:C1NavigationListItemBinding Depth=\"1\" TextField=\"name\" />"
                + "</DataBindings></nl:C1NavigationList>");

            string html = _site.Get("Bound.aspx");

            // Bound logs each item that was kept, in document order; Skip never appears.
            Assert.Equal("Fruits,Apple,Wi-Fi,Home,", NavigationListSite.Log(html));
            Assert.Contains("C1ListItem C1SwitchItem C1Path__1", html);
            // The bound url "~/Home.aspx" is rendered relative to the page.
            Assert.Contains("<a class=\"C1Link\" href=\"Home.aspx\">", html);
            // Apple is both first and last item of level _0 because Skip was cancelled before
            // binding.
            Assert.Contains("C1ListItem C1FirstItem C1LastItem C1Path__0_0", html);

            // Each request binds again, and the posted level is shown.
            html = _site.PostBack("Bound.aspx", html, fields => SetList(fields, "B", "CurrentPath", "_0"));
            Assert.True(Shown(html, "B", "_0"));
            Assert.Contains("<span class=\"C1TextNode\">Apple</span>", html);
            Assert.Equal("Fruits,Apple,Wi-Fi,Home,", NavigationListSite.Log(html));

            // With its structure tracked, the list comes back from view state instead.
            _site.Write("Tracked.xml", "<menu><item text='Kept' /></menu>");
            _site.WritePage("BoundTracked.aspx", "void Bound(ItemDataBoundEventArgs e) { Log.Text += e.Item.Text + \",\"; }",
                "<asp:XmlDataSource ID=\"X\" runat=\"server\" DataFile=\"~/Tracked.xml\" XPath=\"/menu/item\" />"
                + "<nl:C1NavigationList ID=\"K\" runat=\"server\" DataSourceID=\"X\" TrackItemsStructure=\"true\" OnItemDataBound=\"Bound\" />");
            html = _site.Get("BoundTracked.aspx");
            Assert.Equal("Kept,", NavigationListSite.Log(html));
            html = _site.PostBack("BoundTracked.aspx", html, fields => { });
            // On the postback nothing binds, so the log is empty, yet the Kept item is still
            // rendered.
            Assert.Equal("", NavigationListSite.Log(html));
            Assert.Contains("<span class=\"C1TextNode\">Kept</span>", html);
        }

        [Fact]
        public void TrackedStructureBringsBackItemsMadeInCode()
        {
            // Items are added only on the first GET. The postback has to rebuild the group and its
            // switch from the tracked structure, keeping the switch's type.
            _site.WritePage("Tracked.aspx",
                "void Page_Load(object s, EventArgs e) { if (!IsPostBack) { var g = new C1NavigationListGroupItem { Text = \"Made\" }; g.Items.Add(new C1NavigationListSwitchItem { Text = \"On\" }); T.Items.Add(g); } }"
                + "void Page_PreRender(object s, EventArgs e) { Log.Text = T.Items.Count + \" \" + T.Items[0].Items[0].GetType().Name + \" \" + ((C1NavigationListSwitchItem)T.Items[0].Items[0]).Checked; }",
                "<nl:C1NavigationList ID=\"T\" runat=\"server\" TrackItemsStructure=\"true\" />");

            string html = _site.Get("Tracked.aspx");
            Assert.Contains("<span class=\"C1TextNode\">Made</span>", html);

            html = _site.PostBack("Tracked.aspx", html, fields => SetItem(fields, "T__0_children_state", 0, "Checked", true));
            // One root item, the child is still a C1NavigationListSwitchItem, and it holds the
            // posted Checked value.
            Assert.Equal("1 C1NavigationListSwitchItem True", NavigationListSite.Log(html));
            Assert.Contains("C1SwitchItem  C1Checked C1Path__0_0", html);
        }

        [Fact]
        public void LoadOnDemandSendsASubListOnlyWhenItIsShown()
        {
            // With LoadOnDemand the container of level _0 is rendered, but A1 is not sent until a
            // postback makes _0 the current path.
            _site.WritePage("OnDemand.aspx", "",
                "<nl:C1NavigationList ID=\"D\" runat=\"server\" LoadOnDemand=\"true\"><Items>"
                + "<nl:C1NavigationListItem Text=\"A\"><Items><nl:C1NavigationListItem Text=\"A1\" /></Items></nl:C1NavigationListItem>"
                + "</Items></nl:C1NavigationList>");

            string html = _site.Get("OnDemand.aspx");
            Assert.Contains("id=\"D_Container_0\"", html);
            Assert.DoesNotContain(">A1<", html);

            html = _site.PostBack("OnDemand.aspx", html, fields => SetList(fields, "D", "CurrentPath", "_0"));
            Assert.Contains("<span class=\"C1TextNode\">A1</span>", html);
        }

        [Fact]
        public void DeletedItemIsRemovedUnlessTheHandlerCancels()
        {
            // Deleting cancels only for "Keep", so Drop is removed. Last has no AllowEdit and is
            // not posted as deleted, so it stays with its detail text.
            _site.WritePage("Delete.aspx",
                "void Deleting(C1NavigationListItem item, ItemDeleteEventArgs e) { e.Cancel = item.Text == \"Keep\"; }"
                + "void Page_PreRender(object s, EventArgs e) { foreach (C1NavigationListItem i in E.Items) Log.Text += i.Text + i.DetailText + \",\"; }",
                "<nl:C1NavigationList ID=\"E\" runat=\"server\" TrackItemsStructure=\"true\" OnItemDelete=\"Deleting\"><Items>"
                + "<nl:C1NavigationListItem Text=\"Keep\" AllowEdit=\"true\" /><nl:C1NavigationListItem Text=\"Drop\" AllowEdit=\"true\" /><nl:C1NavigationListItem Text=\"Last\" DetailText=\"!\" />"
                + "</Items></nl:C1NavigationList>");

            string html = _site.PostBack("Delete.aspx", _site.Get("Delete.aspx"), fields =>
            {
                // The root level's field has an empty path: list ID, "_" and "_children_state".
                SetItem(fields, "E__children_state", 0, "Deleted", true);
                SetItem(fields, "E__children_state", 1, "Deleted", true);
            });

            Assert.Equal("Keep,Last!,", NavigationListSite.Log(html));
            html = _site.PostBack("Delete.aspx", html, fields => { });
            // Posting the page again keeps the same items, so the deletion persists across
            // requests.
            Assert.Equal("Keep,Last!,", NavigationListSite.Log(html));
        }

        [Fact]
        public void TemplatesAndItemDefaultsShapeTheItems()
        {
            // ItemDefaults gives every item a 60px height. The group's ItemsTemplate replaces the
            // content of its child at path _1_0.
            _site.WritePage("Templated.aspx",
                "void Page_PreRender(object s, EventArgs e) { Log.Text = \"box=\" + ((TextBox)P.Items[0].TemplateContainer.FindControl(\"Box\")).Text; }",
                "<nl:C1NavigationList ID=\"P\" runat=\"server\"><ItemDefaults Height=\"60px\" /><Items>"
                + "<nl:C1NavigationListItem Text=\"Boxed\"><Template><asp:TextBox ID=\"Box\" runat=\"server\" /></Template></nl:C1NavigationListItem>"
                + "<nl:C1NavigationListGroupItem Text=\"G\"><ItemsTemplate><b>in group</b></ItemsTemplate><Items><nl:C1NavigationListItem Text=\"G1\" /></Items></nl:C1NavigationListGroupItem>"
                + "</Items></nl:C1NavigationList>");

            string html = _site.Get("Templated.aspx");
            Assert.Contains("C1ListItem C1FirstItem C1TemplatedItem C1Path__0", html);
            Assert.Contains("<div class=\"C1ItemContent c1-v-align-container\" style=\"height:60px;\">", html);
            Assert.Matches("C1TemplatedItem C1Path__1_0\"><div[^>]*>\\s*<b>in group</b>", html);

            // The text box's posted name is found in the HTML by its "$Box" suffix; PreRender then
            // reads the posted text back through the item's TemplateContainer.
            html = _site.PostBack("Templated.aspx", html, fields => fields[Regex.Match(html, "name=\"([^\"]*\\$Box)\"").Groups[1].Value] = "typed");
            Assert.Equal("box=typed", NavigationListSite.Log(html));
        }
    }
}
