/*
 * Page classes each build one mobile control into a form and log its server events through Log.
 * The tests request those pages through WebHost by class name plus ".test" and read the log back
 * from the response, each entry ending in ';'. PostState acts as the controls' client script does:
 * it takes the hidden fields of a response, merges changes into the control's "<id>_data" JSON and
 * posts them back. Tests check how a control applies posted state, which events it raises when
 * they are named in ClientEvents, and what it renders. A test passes an earlier response to chain
 * posts so view state carries over.
 */
using System.Collections.Generic;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.WebControls;
using C1.Web.iPhone;
using C1.Web.iPhone.C1Button;
using C1.Web.iPhone.C1CoverFlow;
using C1.Web.iPhone.C1Dialog;
using C1.Web.iPhone.C1LaunchPad;
using C1.Web.iPhone.C1MultiView;
using C1.Web.iPhone.C1PickerView;
using C1.Web.iPhone.C1SegmentedButtons;
using C1.Web.iPhone.C1Slider;
using C1.Web.iPhone.C1SwitchButton;
using C1.Web.iPhone.C1TabBarController;
using C1.Web.iPhone.C1ViewPort;
using C1.Web.iPhone.C1ViewScroller;
using Xunit;

namespace Tests.C1WebiPhone
{
    public class ButtonPage : TestPage
    {
        protected override void Build(Control form)
        {
            // The Primary type gives the C1PrimaryButton class checked in the test.
            C1Button button = new C1Button("Post", C1ButtonType.Primary);
            button.ID = "b";
            // Logged only when a post names Click in ClientEvents; the first GET leaves the log
            // empty.
            button.Click += (s, e) => Log("Click");
            form.Controls.Add(button);
        }
    }

    public class SwitchPage : TestPage
    {
        protected override void Build(Control form)
        {
            C1SwitchButton button = new C1SwitchButton();
            button.ID = "s";
            // With embedded styles off, the page links the style sheet under "/styles/IPhone/..."
            // instead of through WebResource.axd.
            button.UseEmbeddedVisualStyles = false;
            button.VisualStylePath = "~/styles";
            // The handler gets the button itself, and bool.ToString makes the entry
            // "CheckedChanged True" or "CheckedChanged False".
            button.CheckedChanged += b => Log("CheckedChanged " + b.Checked);
            form.Controls.Add(button);
        }
    }

    public class SliderPage : TestPage
    {
        protected override void Build(Control form)
        {
            C1Slider slider = new C1Slider();
            slider.ID = "sl";
            // Starts at 30 so that posting 70 is a real change.
            slider.Value = 30;
            slider.ValueChanged += (s, e) => Log("ValueChanged " + e.Owner.Value);
            form.Controls.Add(slider);
        }
    }

    public class PickerPage : TestPage
    {
        protected override void Build(Control form)
        {
            C1PickerView view = new C1PickerView();
            view.ID = "p";
            C1Picker picker = new C1Picker("Fruit");
            view.Pickers.Add(picker);
            foreach (string fruit in new[] { "Apple", "Pear", "Plum" })
            {
                C1PickerItem item = new C1PickerItem();
                item.Text = fruit;
                picker.Items.Add(item);
            }
            // Cancels only a move to index 1, so posting 1 logs "Changing 1" with no Changed, and
            // index 2 stays selected.
            view.SelectedIndexChanging += e => { Log("Changing " + e.NewIndex); e.Cancel = e.NewIndex == 1; };
            view.SelectedIndexChanged += e => Log("Changed " + e.Picker.SelectedIndex);
            form.Controls.Add(view);
        }
    }

    public class MultiViewPage : TestPage
    {
        protected override void Build(Control form)
        {
            C1MultiView multiView = new C1MultiView();
            multiView.ID = "m";
            foreach (string text in new[] { "First", "Second" })
            {
                C1View view = new C1View();
                view.Controls.Add(new LiteralControl(text + " view"));
                multiView.Views.Add(view);
            }
            multiView.BeforeSelectedIndexChange += (s, e) => Log("Before");
            // Registered after Before, so a change through a postback event logs "Before;Changed
            // 1;".
            multiView.SelectedIndexChanged += (s, e) => Log("Changed " + multiView.SelectedIndex);
            form.Controls.Add(multiView);
        }
    }

    public class TabBarPage : TestPage
    {
        protected override void Build(Control form)
        {
            C1TabBarController tabs = new C1TabBarController();
            tabs.ID = "t";
            foreach (string text in new[] { "Home", "More" })
            {
                C1TabBarItem item = new C1TabBarItem();
                item.Text = text;
                tabs.TabBarItems.Add(item);
            }
            // Logs both the event's index and the control's, showing they agree when the handler
            // runs.
            tabs.SelectedIndexChanged += e => Log("Changed " + e.SelectedIndex + " " + tabs.SelectedIndex);
            form.Controls.Add(tabs);
        }
    }

    public class SegmentsPage : TestPage
    {
        protected override void Build(Control form)
        {
            C1SegmentedButtons segments = new C1SegmentedButtons();
            segments.ID = "g";
            foreach (string text in new[] { "One", "Two" })
            {
                C1SegmentedButton button = new C1SegmentedButton();
                button.Text = text;
                segments.Buttons.Add(button);
            }
            segments.SelectedIndexChanged += e => Log("Changed " + e.SelectedIndex);
            form.Controls.Add(segments);
        }
    }

    public class LaunchPadPage : TestPage
    {
        protected override void Build(Control form)
        {
            C1LaunchPad pad = new C1LaunchPad();
            pad.ID = "l";
            foreach (string text in new[] { "Mail", "Notes" })
            {
                C1LaunchPage page = new C1LaunchPage();
                C1LaunchPadItem item = new C1LaunchPadItem();
                item.Text = text;
                page.Items.Add(item);
                pad.Pages.Add(page);
            }
            form.Controls.Add(pad);
            Label selected = new Label();
            selected.ID = "selected";
            form.Controls.Add(selected);
            // Set at PreRenderComplete, after posted state and the query string are applied, so
            // the label shows the final page index.
            PreRenderComplete += (s, e) => selected.Text = "page " + pad.SelectedPageIndex;
        }
    }

    public class CoverFlowPage : TestPage
    {
        protected override void Build(Control form)
        {
            C1CoverFlow flow = new C1CoverFlow();
            flow.ID = "c";
            foreach (string text in new[] { "Cover A", "Cover B" })
            {
                C1Cover cover = new C1Cover();
                cover.Text = text;
                flow.Covers.Add(cover);
            }
            form.Controls.Add(flow);
        }
    }

    public class DialogPage : TestPage
    {
        protected override void Build(Control form)
        {
            C1Dialog dialog = new C1Dialog();
            dialog.ID = "d";
            form.Controls.Add(dialog);
            // Set only on the first request; on a post the dialog keeps its earlier server state,
            // and the test expects a posted false to leave it true.
            if (!IsPostBack)
                dialog.DisplayVisible = true;
        }
    }

    public class ScrollerPage : TestPage
    {
        protected override void Build(Control form)
        {
            C1ViewScroller scroller = new C1ViewScroller();
            scroller.ID = "v";
            foreach (string text in new[] { "A", "B" })
            {
                C1ScrollerItem item = new C1ScrollerItem();
                item.Text = text;
                scroller.Items.Add(item);
            }
            form.Controls.Add(scroller);
        }
    }

    public class ViewPortPage : TestPage
    {
        protected override void Build(Control form)
        {
            C1ViewPort port = new C1ViewPort();
            port.ID = "vp";
            port.Text = "Title";
            port.Content = new Template("content text");
            port.ToolBar = new Template("toolbar text");
            port.NavigationBarTemplate = new Template("navigation text");
            form.Controls.Add(port);
            // Logged at PreRenderComplete, after posted state is applied, so it shows the posted
            // Text.
            PreRenderComplete += (s, e) => Log("Text " + port.Text);
        }

        /// <summary>
        /// Minimal ITemplate that adds one literal with its text to each container it is
        /// instantiated in.
        /// </summary>
        private class Template : ITemplate
        {
            private readonly string _text;

            public Template(string text)
            {
                _text = text;
            }

            public void InstantiateIn(Control container)
            {
                container.Controls.Add(new LiteralControl(_text));
            }
        }
    }

    public class ControlTests
    {
        private static readonly JavaScriptSerializer Json = new JavaScriptSerializer();

        /// <summary>
        /// Requests the page, then posts it back with the changes merged into the named control's
        /// JSON state, as the control's client script would.
        /// </summary>
        private static string PostState(string page, string control, object changes, string first = null)
        {
            // Passing first reuses an earlier response, keeping its view state; otherwise a fresh
            // GET supplies the fields.
            Dictionary<string, string> fields = WebHost.HiddenFields(first ?? WebHost.Get(page));
            Dictionary<string, object> state = (Dictionary<string, object>)Json.DeserializeObject(fields[control + "_data"]);
            // RouteValueDictionary turns an anonymous object's properties into name/value pairs:
            // new { Checked = true } sets state["Checked"] to true, adding or replacing the key.
            foreach (KeyValuePair<string, object> change in new System.Web.Routing.RouteValueDictionary(changes))
                state[change.Key] = change.Value;
            // Written back to the same hidden field, so the post carries the control's full state
            // with the changes.
            fields[control + "_data"] = Json.Serialize(state);
            return WebHost.Post(page, fields);
        }

        [Fact]
        public void ButtonRendersRegistersAndRaisesClick()
        {
            string html = WebHost.Get("ButtonPage.test");
            Assert.Contains("id=\"b\" class=\"C1Button C1Button_IPhone C1PrimaryButton\"", html);
            Assert.Contains("id=\"b_data\" name=\"b_data\"", html);
            Assert.Contains("$create(C1.Web.iPhone.C1Button.C1Button", html);
            Assert.Contains("<link href=\"/WebResource.axd", html);
            Assert.Contains("C1LicenseNotice", html);
            // A plain GET raises no server events.
            Assert.Equal("", WebHost.Log(html));

            // Text and ClientEvents together: the click is raised and the posted text is rendered.
            html = PostState("ButtonPage.test", "b", new { Text = "Sent", ClientEvents = new[] { "Click" } });
            Assert.Equal("Click;", WebHost.Log(html));
            Assert.Contains("Sent", html);
        }

        [Fact]
        public void SwitchButtonTakesCheckedAndRaisesCheckedChanged()
        {
            string html = PostState("SwitchPage.test", "s", new { Checked = true, ClientEvents = new[] { "CheckedChanged" } });
            Assert.Equal("CheckedChanged True;", WebHost.Log(html));
            Assert.Contains("C1SwitchButton C1SwitchButton_IPhone C1Checked", html);
            Assert.Contains("<link href=\"/styles/IPhone/C1SwitchButton/styles.css\"", html);

            // Chained from the first response; Checked goes back to false without ClientEvents, so
            // nothing is logged even though the value changed.
            html = PostState("SwitchPage.test", "s", new { Checked = false }, html);
            Assert.Equal("", WebHost.Log(html));
            Assert.DoesNotContain("C1Checked", html);
        }

        [Fact]
        public void SliderTakesValueAndRaisesValueChangedOnce()
        {
            string html = PostState("SliderPage.test", "sl", new { Value = 70, ClientEvents = new[] { "ValueChanged" } });
            Assert.Equal("ValueChanged 70;", WebHost.Log(html));
            // The state JSON appears HTML-encoded in the page, so it is decoded before looking for
            // the value.
            Assert.Contains("\"Value\":70", System.Web.HttpUtility.HtmlDecode(html));
        }

        [Fact]
        public void PickerViewRaisesChangingAndChangedAndHonoursCancel()
        {
            // The "_0" suffix on both names targets the first picker in the view.
            string html = PostState("PickerPage.test", "p", new { PendingSelectIndex_0 = 2, ClientEvents = new[] { "SelectedIndexChanged_0" } });
            Assert.Equal("Changing 2;Changed 2;", WebHost.Log(html));

            html = PostState("PickerPage.test", "p", new { PendingSelectIndex_0 = 1, ClientEvents = new[] { "SelectedIndexChanged_0" } }, html);
            Assert.Equal("Changing 1;", WebHost.Log(html));
            // After the cancelled change the selected index is still 2 from the first post.
            Assert.Contains("\"SelectedIndexes\":\"2\"", System.Web.HttpUtility.HtmlDecode(html));
        }

        [Fact]
        public void MultiViewChangesViewOnPostBackEventAndQueryString()
        {
            // An ordinary postback event: __EVENTTARGET names the control and __EVENTARGUMENT
            // carries the new view index.
            Dictionary<string, string> fields = WebHost.HiddenFields(WebHost.Get("MultiViewPage.test"));
            fields["__EVENTTARGET"] = "m";
            fields["__EVENTARGUMENT"] = "1";
            string html = WebHost.Post("MultiViewPage.test", fields);
            Assert.Equal("Before;Changed 1;", WebHost.Log(html));
            Assert.Contains("Second view", html);

            // On a GET, "m_SelectedPageIndex=1" selects the second view and only that view is
            // rendered.
            html = WebHost.Get("MultiViewPage.test", "m_SelectedPageIndex=1");
            Assert.Contains("Second view", html);
            Assert.DoesNotContain("First view", html);
        }

        [Fact]
        public void TabBarControllerTakesSelectedIndexAndRaisesChanged()
        {
            // The ClientEvents entry carries the new index after the colon.
            string html = PostState("TabBarPage.test", "t", new { SelectedIndex = 1, ClientEvents = new[] { "SelectedIndexChanged:1" } });
            Assert.Equal("Changed 1 1;", WebHost.Log(html));
            // The second of two tabs is both last and selected.
            Assert.Matches("class=\"C1TabBarItem C1Last C1Selected\"", html);
        }

        [Fact]
        public void SegmentedButtonsTakeSelectedIndexAndRaiseChanged()
        {
            string html = PostState("SegmentsPage.test", "g", new { SelectedIndex = 1, ClientEvents = new[] { "SelectedIndexChanged:1" } });
            Assert.Equal("Changed 1;", WebHost.Log(html));
            Assert.Contains("C1SegmentedButton C1Last C1Selected", html);
        }

        [Fact]
        public void LaunchPadTakesSelectedPageFromStateAndQueryString()
        {
            // No ClientEvents: the page index comes from posted state alone, and the link offers
            // the other page through the query string.
            string html = PostState("LaunchPadPage.test", "l", new { SelectedPageIndex = 1 });
            Assert.Contains(">page 1<", html);
            Assert.Contains("href=\"?l_SelectedPageIndex=0\"", html);

            Assert.Contains(">page 1<", WebHost.Get("LaunchPadPage.test", "l_SelectedPageIndex=1"));
        }

        [Fact]
        public void CoverFlowRendersCoversAndKeepsThemOnPostBack()
        {
            // Posting an empty Covers list leaves the covers built on the server in place.
            string html = PostState("CoverFlowPage.test", "c", new { Covers = new object[0] });
            Assert.Contains("Cover A", html);
            Assert.Contains("Cover B", html);
            Assert.Contains("$create(C1.Web.iPhone.C1CoverFlow.C1CoverFlow", html);
        }

        [Fact]
        public void DialogKeepsItsServerStateAgainstPostedState()
        {
            string html = WebHost.Get("DialogPage.test");
            Assert.Contains("\"DisplayVisible\":true", System.Web.HttpUtility.HtmlDecode(html));
            html = PostState("DialogPage.test", "d", new { DisplayVisible = false }, html);
            Assert.Contains("\"DisplayVisible\":true", System.Web.HttpUtility.HtmlDecode(html));
            // The dialog stays shown, with no display:none in the markup.
            Assert.DoesNotContain("display:none", html);
        }

        [Fact]
        public void ViewScrollerRendersItemsAndKeepsThemOnPostBack()
        {
            // The posted Top of "9px" is not rendered as is; the test expects top:5px.
            string html = PostState("ScrollerPage.test", "v", new { Top = "9px" });
            Assert.Contains("class=\"C1ViewScroller C1ViewScroller_IPhone\" style=\"top:5px;", html);
            // Exactly two items after the post, so the server-built items are neither lost nor
            // doubled.
            Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(html, "class=\"C1ScrollerItem\"").Count);
        }

        [Fact]
        public void ViewPortRendersTemplatesAndTakesText()
        {
            string html = WebHost.Get("ViewPortPage.test");
            Assert.Contains("content text", html);
            Assert.Contains("toolbar text", html);
            Assert.Contains("<h1 class=\"C1Text C1TitleNode\">Title</h1>", html);
            // A navigation bar template shows in place of the built-in title bar.
            Assert.Contains("navigation text", html);
            Assert.Contains("<div id=\"vp_NavBarPnl\" class=\"C1NavigationBar\" style=\"height:44px;\">", html);
            // The built-in title bar is still rendered, hidden, and its tag is matched in upper
            // case as rendered.
            Assert.Contains("<DIV class=\"C1TitleBar\" style=\"display:none;\">", html);

            // Chained from the first response so the posted Text reaches the control on a real
            // postback.
            html = PostState("ViewPortPage.test", "vp", new { Text = "Changed" }, html);
            Assert.Equal("Text Changed;", WebHost.Log(html));
        }
    }
}
