<%@ Page Language="C#" %>
<script runat="server">
    void Log(string text) { Events.Text += text + "; "; }
    protected void Page_Init(object sender, EventArgs e)
    {
        // Mono's page compiler takes no DateTime attributes, so the calendar's dates are set here.
        Calendar1.DisplayDate = new DateTime(2024, 3, 15);
        Calendar1.MinDate = new DateTime(2024, 3, 3);
        Calendar1.MaxDate = new DateTime(2024, 4, 20);
        Calendar1.DisabledDates.Add(new DateTime(2024, 3, 12));
        Calendar1.CustomDays.Add(new C1.Web.iPhone.C1Calendar.C1CalendarDay(new DateTime(2024, 3, 20), "Holiday"));
    }
    protected void Page_PreRenderComplete(object sender, EventArgs e)
    {
        State.Text = string.Format("Checked={0}; Value={1}; Picker={2}; View={3}; Tab={4}; Segment={5}; Page={6}; Date={7:yyyy-MM-dd}; Month={8:yyyy-MM}",
            Switch1.Checked, Slider1.Value, Picker1.Pickers[0].SelectedIndex, MultiView1.SelectedIndex,
            TabBar1.SelectedIndex, Segments1.SelectedIndex, LaunchPad1.SelectedPageIndex, Calendar1.SelectedDate, Calendar1.DisplayDate);
        State.Text += string.Format("; Level={0}; Name={1}; WiFi={2}", List1.CurrentPath, Name1.Value, WiFi1.Checked);
    }
    protected void Button1_Click(object sender, EventArgs e) { Log("Button1.Click"); }
    protected void Calendar1_SelectedDatesChanged(object sender, EventArgs e) { Log("Calendar1.SelectedDatesChanged"); }
    protected void Calendar1_DisplayDateChanged(object sender, EventArgs e) { Log("Calendar1.DisplayDateChanged"); }
    protected void Switch1_CheckedChanged(C1.Web.iPhone.C1SwitchButton.C1SwitchButton button) { Log("Switch1.CheckedChanged"); }
    protected void Slider1_ValueChanged(object sender, C1.Web.iPhone.C1Slider.C1SliderEventArgs e) { Log("Slider1.ValueChanged"); }
    protected void Picker1_SelectedIndexChanging(C1.Web.iPhone.C1PickerView.SelectedIndexChangingArgs e) { Log("Picker1.SelectedIndexChanging"); }
    protected void Picker1_SelectedIndexChanged(C1.Web.iPhone.C1PickerView.SelectedIndexChangedArgs e) { Log("Picker1.SelectedIndexChanged"); }
    protected void MultiView1_BeforeSelectedIndexChange(object sender, System.ComponentModel.CancelEventArgs e) { Log("MultiView1.BeforeSelectedIndexChange"); }
    protected void MultiView1_SelectedIndexChanged(object sender, EventArgs e) { Log("MultiView1.SelectedIndexChanged"); }
    protected void TabBar1_SelectedIndexChanged(C1.Web.iPhone.C1TabBarController.C1SelectedIndexChangedEventArgs e) { Log("TabBar1.SelectedIndexChanged"); }
    protected void Segments1_SelectedIndexChanged(C1.Web.iPhone.C1TabBarController.C1SelectedIndexChangedEventArgs e) { Log("Segments1.SelectedIndexChanged"); }
    protected void List1_ItemClick(object sender, C1.Web.iPhone.C1NavigationList.C1NavigationListBaseEventArgs e) { Log("List1.ItemClick " + e.Item.Text); }
    protected void List1_ItemCheckedChanged(object sender, C1.Web.iPhone.C1NavigationList.C1NavigationListBaseEventArgs e) { Log("List1.ItemCheckedChanged " + e.Item.Text); }
</script>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>iPhone controls</title>
    <meta name="viewport" content="width=device-width, initial-scale=1" />
</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<iph:C1ViewPort ID="ViewPort1" runat="server" Text="Example">
    <Content>
        <p>Events: <asp:Label ID="Events" runat="server" EnableViewState="false" /></p>
        <p>State: <asp:Label ID="State" runat="server" EnableViewState="false" /></p>
        <iph:C1Button ID="Button1" runat="server" Text="Post" ButtonType="Primary" AutoPostBack="true" OnClick="Button1_Click" />
        <iph:C1SwitchButton ID="Switch1" runat="server" OnCheckedChanged="Switch1_CheckedChanged" />
        <iph:C1Slider ID="Slider1" runat="server" Value="30" OnValueChanged="Slider1_ValueChanged" />
        <iph:C1SegmentedButtons ID="Segments1" runat="server" OnSelectedIndexChanged="Segments1_SelectedIndexChanged">
            <Buttons>
                <iph:C1SegmentedButton Text="One" />
                <iph:C1SegmentedButton Text="Two" />
            </Buttons>
        </iph:C1SegmentedButtons>
        <iph:C1PickerView ID="Picker1" runat="server" OnSelectedIndexChanging="Picker1_SelectedIndexChanging" OnSelectedIndexChanged="Picker1_SelectedIndexChanged">
            <Pickers>
                <iph:C1Picker Label="Fruit">
                    <Items>
                        <iph:C1PickerItem Text="Apple" Value="a" />
                        <iph:C1PickerItem Text="Pear" Value="p" />
                        <iph:C1PickerItem Text="Plum" Value="u" />
                    </Items>
                </iph:C1Picker>
            </Pickers>
        </iph:C1PickerView>
        <iph:C1MultiView ID="MultiView1" runat="server" Height="120px" OnBeforeSelectedIndexChange="MultiView1_BeforeSelectedIndexChange" OnSelectedIndexChanged="MultiView1_SelectedIndexChanged">
            <Views>
                <iph:C1View ID="View1" runat="server">First view</iph:C1View>
                <iph:C1View ID="View2" runat="server">Second view</iph:C1View>
            </Views>
        </iph:C1MultiView>
        <iph:C1LaunchPad ID="LaunchPad1" runat="server">
            <Pages>
                <iph:C1LaunchPage>
                    <Items>
                        <iph:C1LaunchPadItem Text="Mail" />
                        <iph:C1LaunchPadItem Text="Maps" />
                    </Items>
                </iph:C1LaunchPage>
                <iph:C1LaunchPage>
                    <Items>
                        <iph:C1LaunchPadItem Text="Notes" />
                    </Items>
                </iph:C1LaunchPage>
            </Pages>
        </iph:C1LaunchPad>
        <iph:C1CoverFlow ID="CoverFlow1" runat="server">
            <Covers>
                <iph:C1Cover Text="Cover A" />
                <iph:C1Cover Text="Cover B" />
            </Covers>
        </iph:C1CoverFlow>
        <iph:C1Calendar ID="Calendar1" runat="server" AutoPostBackOnSelect="true" AutoPostBackOnNavigate="true"
            OnSelectedDatesChanged="Calendar1_SelectedDatesChanged" OnDisplayDateChanged="Calendar1_DisplayDateChanged" />
        <iph:C1Dialog ID="Dialog1" runat="server">
            <Content>A dialog</Content>
        </iph:C1Dialog>
        <iph:C1ViewScroller ID="Scroller1" runat="server">
            <Items>
                <iph:C1ScrollerItem Text="A" />
                <iph:C1ScrollerItem Text="B" />
            </Items>
        </iph:C1ViewScroller>
        <iph:C1NavigationList ID="List1" runat="server" Text="Settings" OnItemClick="List1_ItemClick" OnItemCheckedChanged="List1_ItemCheckedChanged">
            <Items>
                <iph:C1NavigationListItem Text="Profile">
                    <Items>
                        <iph:C1NavigationListInputItem ID="Name1" Text="Name" WaterMarkText="your name" />
                        <iph:C1NavigationListSwitchItem ID="WiFi1" Text="Wi-Fi" />
                    </Items>
                </iph:C1NavigationListItem>
                <iph:C1NavigationListTextItem Text="About" />
            </Items>
        </iph:C1NavigationList>
        <asp:XmlDataSource ID="MenuData" runat="server" XPath="/menu/item">
            <Data><menu><item text="Fruits"><item text="Apple" /><item text="Pear" /></item><item text="Home" type="C1NavigationListLinkItem" url="~/Default.aspx" /></menu></Data>
        </asp:XmlDataSource>
        <iph:C1NavigationList ID="List2" runat="server" DataSourceID="MenuData">
            <DataBindings>
                <iph:C1NavigationListItemBinding TextField="text" ItemTypeField="type" NavigateUrlField="url" />
            </DataBindings>
        </iph:C1NavigationList>
    </Content>
    <ToolBar>
        <iph:C1TabBarController ID="TabBar1" runat="server" OnSelectedIndexChanged="TabBar1_SelectedIndexChanged">
            <TabBarItems>
                <iph:C1TabBarItem Text="Home" />
                <iph:C1TabBarItem Text="More" />
            </TabBarItems>
        </iph:C1TabBarController>
    </ToolBar>
</iph:C1ViewPort>
</form>
</body>
</html>
