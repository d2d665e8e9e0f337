/*
 * Drives the main window's dialogs the way a user would. Each one is reached through the handler
 * its ribbon button or start page action calls, and the test checks what it leaves behind in the
 * window, the saved options and the style folders. Private handlers and fields are reached by name
 * through ThemeBuilderApp.Call and ThemeBuilderApp.Field, and each touch of a control or form goes
 * through _app.Ui. Message boxes are answered through AnswerMessage, which returns the text they
 * showed. A modal dialog is opened with Open and finished with End, because the click that shows
 * it does not return until it closes. Modeless ones, such as Find, Replace and Export, are picked
 * from Application.OpenForms instead.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1Command;
using C1.Win.C1Ribbon;
using ThemeBuilder;
using ThemeBuilder.CustomControls;
using ThemeBuilder.Views;
using Xunit;
using Resources = global::ThemeBuilder.Properties.Resources;

namespace Tests.ThemeBuilder
{
    /// <summary>
    /// The dialogs the main window opens, each from its ribbon button, tried as a user would.
    /// </summary>
    [Collection("ThemeBuilder")]
    public class ThemeBuilderDialogsTests
    {
        /// <summary>
        /// The fixture the whole "ThemeBuilder" collection shares, so tabs, options and styles left
        /// by one test are still there for the next; each test therefore works on a style it
        /// creates under its own name.
        /// </summary>
        private readonly ThemeBuilderApp _app;

        /// <summary>
        /// xUnit hands in the collection's fixture; nothing is started per test.
        /// </summary>
        public ThemeBuilderDialogsTests(ThemeBuilderApp app)
        {
            _app = app;
        }

        /// <summary>
        /// Runs a main-window handler by name with the form as sender and empty arguments, as a
        /// ribbon button click would, e.g. Click("rbBtnZoomer_Click").
        /// </summary>
        private void Click(string handler)
        {
            ThemeBuilderApp.Call(_app.Form, handler, _app.Form, EventArgs.Empty);
        }

        /// <summary>
        /// Opens one control of a custom style: selects its node, found by the path
        /// "style\control", then fires the style panel's double-click handler with the left button
        /// and a click count of 2; the split view active afterwards is returned as that control's
        /// view.
        /// </summary>
        private SplitView OpenControl(string style, string control)
        {
            TreeView tree = _app.CustomTree;
            TreeNode node = _app.Node(tree, style + "\\" + control);
            _app.Ui(() =>
            {
                tree.SelectedNode = node;
                ThemeBuilderApp.Call(_app.StylePanel, "treeViewCustomVisualStyles_NodeMouseDoubleClick", tree, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0));
            });
            return _app.Ui(() => _app.Behaviors.ActiveSplitView);
        }

        /// <summary>
        /// 700 is refused with the range message and the dialog stays open; 150 is then accepted
        /// and reaches both the ribbon's zoom track bar and the zoom button, whose text shows it
        /// with a space on each side.
        /// </summary>
        [Fact]
        public void CustomZoomTakesTenToFiveHundredPercent()
        {
            IAsyncResult opened;
            // The predicate takes the first CustomZoomDialog shown; opened is the pending click,
            // completed by End after the dialog has closed.
            CustomZoomDialog dialog = _app.Open<CustomZoomDialog>(() => Click("rbBtnZoomer_Click"), f => true, out opened);
            TextBox percent = (TextBox)ThemeBuilderApp.Field(dialog, "txtPercentage");
            _app.Ui(() => percent.Text = "700");
            // Accept with an out-of-range value shows a message box, answered with OK, and its
            // text is returned for comparison.
            Assert.Equal(Resources.MsgShoudBetween10and500, _app.AnswerMessage(() => dialog.Accept(), "OK"));
            Assert.True(_app.Ui(() => dialog.Visible));
            _app.Ui(() => { percent.Text = "150"; dialog.Accept(); });
            // Called only after Accept has closed the dialog, when the click that showed it can
            // finish.
            _app.End(opened);

            Assert.Equal(150, _app.Ui(() => ((RibbonTrackBar)ThemeBuilderApp.Field(_app.Form, "rbTrackBarZoomer")).Value));
            Assert.Equal(" 150% ", _app.Ui(() => ((RibbonButton)ThemeBuilderApp.Field(_app.Form, "rbBtnZoomer")).Text));
        }

        /// <summary>
        /// Find and Replace are checked on the CSS the code view shows for a freshly opened
        /// control.
        /// </summary>
        [Fact]
        public void FindAndReplaceWorkOnTheCodeView()
        {
            _app.CreateStyle("Rose", "C1SwitchButton");
            SplitView view = OpenControl("Rose", "C1SwitchButton");
            // Switching to the source view is what fills the split view's RichTextBox read on the
            // next line.
            _app.Ui(() => Click("rbTBtnSource_Click"));
            RichTextBox code = _app.Ui(() => view.RichTextBox);

            _app.Ui(() => Click("rbBtnFind_Click"));
            // Find is shown without blocking, so it is taken from the open forms; Single fails the
            // test on none or on two visible FindDialogs.
            FindDialog find = _app.Ui(() => Application.OpenForms.OfType<FindDialog>().Single(f => f.Visible));
            _app.Ui(() => ((TextBox)ThemeBuilderApp.Field(find, "txtFind")).Text = "C1Checked");
            // A hit returns true and leaves the match selected in the code view.
            Assert.True(_app.Ui(() => find.FindNext()));
            Assert.Equal("C1Checked", _app.Ui(() => code.SelectedText));
            _app.Ui(() => ((TextBox)ThemeBuilderApp.Field(find, "txtFind")).Text = "no such text");
            // A miss shows the not-found message with the searched text formatted into it.
            Assert.Equal(string.Format(Resources.MsgCannotFindText, "no such text"), _app.AnswerMessage(() => find.FindNext(), "OK"));
            _app.Ui(() => find.Close());
            // Closing Find clears the main window's flag for a shown Find or Replace dialog before
            // Replace is opened.
            Assert.False(_app.Ui(() => (bool)ThemeBuilderApp.Field(_app.Form, "_isFindOrReplaceDialogShown")));

            _app.Ui(() => Click("rbBtnReplace_Click"));
            ReplaceDialog replace = _app.Ui(() => Application.OpenForms.OfType<ReplaceDialog>().Single(f => f.Visible));
            // Counts matches before replacing: splitting on the word gives one more piece than
            // there are matches, e.g. "aC1CheckedbC1Checkedc" splits into 3 pieces, so 2.
            int count = _app.Ui(() => code.Text.Split(new[] { "C1Checked" }, StringSplitOptions.None).Length - 1);
            _app.Ui(() =>
            {
                ((TextBox)ThemeBuilderApp.Field(replace, "txtFind")).Text = "C1Checked";
                ((TextBox)ThemeBuilderApp.Field(replace, "txtReplace")).Text = "C1On";
            });
            // Replace All reports how many it replaced, which must equal the count taken above.
            Assert.Equal(string.Format(Resources.MsgReplaced, count), _app.AnswerMessage(() => replace.ReplaceAll(), "OK"));
            Assert.DoesNotContain("C1Checked", _app.Ui(() => code.Text));
            // The new name shows up as a class selector, with its leading dot.
            Assert.Contains(".C1On", _app.Ui(() => code.Text));
            _app.Ui(() => replace.Close());
        }

        /// <summary>
        /// Sets up three things for the options dialog to undo: an empty quick access toolbar, a
        /// closed start page and a closed control panel page. It then sets the recent list size to
        /// 3 and confirms each reset.
        /// </summary>
        [Fact]
        public void OptionsAreSavedAndResetTheToolbarAndStartPage()
        {
            C1Ribbon ribbon = (C1Ribbon)ThemeBuilderApp.Field(_app.Form, "C1Ribbon");
            // Emptying the toolbar first means the 4 items counted afterwards can only come from
            // the reset.
            _app.Ui(() => ribbon.Qat.Items.Clear());
            // The start page is closed as a user closes a tab, and a style is opened in front.
            DesignPanelClose(Resources.StartTabPageTitle);
            _app.CreateStyle("Fern", "C1Button");
            OpenControl("Fern", "C1Button");
            // A page of the control panel is closed as well.
            C1DockingTab controlPanel = (C1DockingTab)ThemeBuilderApp.Field(_app.Behaviors, "controlPanel");
            // The last control panel page is the one closed, kept so its return can be checked.
            C1DockingTabPage closed = _app.Ui(() => controlPanel.TabPages[controlPanel.TabPages.Count - 1]);
            _app.Ui(() => ThemeBuilderApp.Call(controlPanel, "Close", closed));

            IAsyncResult opened;
            OptionDialog dialog = _app.Open<OptionDialog>(() => Click("rbBtnOptions_Click"), f => true, out opened);
            _app.Ui(() => ((NumericUpDown)ThemeBuilderApp.Field(dialog, "numMaxRecent")).Value = 3);
            // Each reset asks first; Yes lets it run, and the returned question text is compared.
            Assert.Equal(Resources.MsgResetQTA, _app.AnswerMessage(() => ThemeBuilderApp.Call(dialog, "ResetQat"), "Yes"));
            Assert.Equal(Resources.MsgSureToResetPanels, _app.AnswerMessage(() => ThemeBuilderApp.Call(dialog, "ResetPanels"), "Yes"));
            _app.Ui(() =>
            {
                // The start page button is found by its caption, so Single fails if the caption
                // changes or repeats.
                dialog.Controls.OfType<Button>().Single(b => b.Text == "Show Start Page").PerformClick();
                dialog.Accept();
            });
            _app.End(opened);

            // A new options object loaded from storage shows the value was saved, not only held by
            // the dialog.
            FoxyVSDOptions saved = new FoxyVSDOptions();
            saved.Load();
            Assert.Equal(3, saved.MaxRecentVisualStyles);
            Assert.Equal(4, _app.Ui(() => ribbon.Qat.Items.Count));
            Assert.Contains(closed, _app.Ui(() => controlPanel.TabPages.Cast<C1DockingTabPage>().ToArray()));
            // The start page returns as the first design tab, and it is also the selected and
            // visible one.
            Assert.Equal(Resources.StartTabPageTitle, _app.Ui(() => DesignPanel().TabPages[0].Text));
            Assert.True(_app.Ui(() => DesignPanel().SelectedTab == DesignPanel().TabPages[0] && DesignPanel().TabPages[0].Visible));
        }

        /// <summary>
        /// Reads the design panel field afresh on every call instead of keeping it.
        /// </summary>
        private C1DockingTab DesignPanel()
        {
            return (C1DockingTab)ThemeBuilderApp.Field(_app.Behaviors, "designPanel");
        }

        /// <summary>
        /// Closes the design tab whose text equals the title through the panel's own Close; Single
        /// fails when no tab or more than one tab has that title.
        /// </summary>
        private void DesignPanelClose(string title)
        {
            _app.Ui(() =>
            {
                C1DockingTab panel = DesignPanel();
                ThemeBuilderApp.Call(panel, "Close", panel.TabPages.Cast<C1DockingTabPage>().Single(p => p.Text == title));
            });
        }

        /// <summary>
        /// Export with only the style picked shows the message and does nothing. With the included
        /// IPhone style, only C1Slider checked and a target folder, it writes just that control
        /// under target\IPhone.
        /// </summary>
        [Fact]
        public void ExportCopiesTheChosenStyleToTheChosenFolder()
        {
            // The target lies under the test root, _app.Root.
            string target = Path.Combine(_app.Root, "Exported");
            ExportVisualStyleDialog dialog = null;
            _app.Ui(() => Click("rbBtnExport_Click"));
            dialog = _app.Ui(() => Application.OpenForms.OfType<ExportVisualStyleDialog>().Single(f => f.Visible));
            _app.Ui(() => ((ComboBox)ThemeBuilderApp.Field(dialog, "cmbVisualStyles")).SelectedItem = "IPhone");
            Assert.Equal("Choose a visual style, at least one control and a folder to export to.", _app.AnswerMessage(() => dialog.Export(), "OK"));
            _app.Ui(() =>
            {
                CheckedListBox controls = (CheckedListBox)ThemeBuilderApp.Field(dialog, "chkLstControls");
                // Every item is set explicitly, so any control checked by default is cleared and
                // only C1Slider stays checked.
                for (int i = 0; i < controls.Items.Count; i++)
                    controls.SetItemChecked(i, (string)controls.Items[i] == "C1Slider");
                ((TextBox)ThemeBuilderApp.Field(dialog, "txtExportPath")).Text = target;
                dialog.Export();
            });

            // Exactly one control folder exists under the exported style, named after the control.
            Assert.Equal(new[] { "C1Slider" }, Directory.GetDirectories(Path.Combine(target, "IPhone")).Select(Path.GetFileName).ToArray());
            Assert.True(File.Exists(Path.Combine(target, "IPhone", "C1Slider", "styles.css")));
        }

        /// <summary>
        /// Closing an edited tab asks through CloseConfirmDialog. Each answer is judged by whether
        /// the tab is still open and whether the edit reached the saved style folder.
        /// </summary>
        [Fact]
        public void ClosingAnEditedStyleAsksWhetherToSaveIt()
        {
            string folder = _app.CreateStyle("Teak", "C1Button");
            // The working copy is the file the editor shows; the saved copy in the style's folder
            // only changes when the edit is saved.
            string working = Path.Combine(FoxyVSDHelper.VisualStyleWorkingPath.Replace('\\', '/'), "Teak", "C1Button", "styles.css");
            SplitView view = OpenControl("Teak", "C1Button");
            // The edit is made on disk, then the split view's CSS-changed handler is called so the
            // tab counts as edited.
            File.AppendAllText(working, "\n.edited { color: red; }");
            _app.Ui(() => ThemeBuilderApp.Call(view, "_splitView_CssTextChanged", view, EventArgs.Empty));

            // Cancel keeps the tab open, Yes saves and closes it.
            _app.WithDialog<CloseConfirmDialog>(() => Click("rbBtnClose_Click"), dialog => dialog.Controls.OfType<Button>().Single(b => b.Text == "Cancel").PerformClick());
            // After Cancel the tab is still among the design pages and the saved file lacks the
            // edit.
            Assert.Contains(view, _app.Ui(() => DesignPanel().TabPages.Cast<C1DockingTabPage>().ToArray()));
            Assert.DoesNotContain(".edited", File.ReadAllText(Path.Combine(folder, "C1Button", "styles.css")));
            _app.WithDialog<CloseConfirmDialog>(() => Click("rbBtnClose_Click"), dialog => dialog.Controls.OfType<Button>().Single(b => b.Text == "&Yes").PerformClick());
            Assert.DoesNotContain(view, _app.Ui(() => DesignPanel().TabPages.Cast<C1DockingTabPage>().ToArray()));
            Assert.Contains(".edited", File.ReadAllText(Path.Combine(folder, "C1Button", "styles.css")));

            // No closes it without saving.
            view = OpenControl("Teak", "C1Button");
            // The control is opened afresh after the Yes close; this second edit is the one No
            // must throw away.
            File.AppendAllText(working, "\n.discarded { color: red; }");
            _app.Ui(() => ThemeBuilderApp.Call(view, "_splitView_CssTextChanged", view, EventArgs.Empty));
            _app.WithDialog<CloseConfirmDialog>(() => Click("rbBtnClose_Click"), dialog => dialog.Controls.OfType<Button>().Single(b => b.Text == "&No").PerformClick());
            Assert.DoesNotContain(view, _app.Ui(() => DesignPanel().TabPages.Cast<C1DockingTabPage>().ToArray()));
            Assert.DoesNotContain(".discarded", File.ReadAllText(Path.Combine(folder, "C1Button", "styles.css")));

            // An edited control opened again keeps its edit, and closing its tab while another is
            // active asks about it and saves it.
            string oak = _app.CreateStyle("Oak", "C1Button", "C1Slider");
            // Oak has two controls, so another tab can be made active before the edited one is
            // closed.
            string oakWorking = Path.Combine(FoxyVSDHelper.VisualStyleWorkingPath.Replace('\\', '/'), "Oak", "C1Button", "styles.css");
            view = OpenControl("Oak", "C1Button");
            File.AppendAllText(oakWorking, "\n.kept { color: red; }");
            _app.Ui(() => ThemeBuilderApp.Call(view, "_splitView_CssTextChanged", view, EventArgs.Empty));
            // Opening C1Button again must keep its edit; opening C1Slider then makes a different
            // tab the active one.
            OpenControl("Oak", "C1Button");
            OpenControl("Oak", "C1Slider");
            // The edited tab is closed through the design panel's Close while C1Slider's tab is
            // active, and Yes must still save it.
            _app.WithDialog<CloseConfirmDialog>(() => ThemeBuilderApp.Call(DesignPanel(), "Close", view), dialog => dialog.Controls.OfType<Button>().Single(b => b.Text == "&Yes").PerformClick());
            Assert.Contains(".kept", File.ReadAllText(Path.Combine(oak, "C1Button", "styles.css")));
        }

        /// <summary>
        /// Walks the start page's actions in order: the new style dialog, two actions that browse
        /// for a folder, and the export dialog, then a recent-style link that reopens a closed
        /// control.
        /// </summary>
        [Fact]
        public void StartPageActionsOpenTheirDialogsAndRecentStyles()
        {
            // The actions are the buttons of the start page's first FlowLayoutPanel in their
            // order, and the indexes below rely on that order.
            Button[] actions = _app.Ui(() => StartPage().Controls.OfType<FlowLayoutPanel>().First().Controls.OfType<Button>().ToArray());
            // OnClick is called directly, as a real click would do, and the new style dialog is
            // cancelled.
            _app.WithDialog<NewVisualStyleDialog>(() => ThemeBuilderApp.Call(actions[0], "OnClick", EventArgs.Empty), dialog => ((Button)ThemeBuilderApp.Field(dialog, "btnCancel")).PerformClick());
            // Open and import ask for a folder.
            foreach (Button action in new[] { actions[1], actions[2] })
            {
                IAsyncResult opened;
                // The folder browser's form is recognised by its type being nested inside
                // CommonDialog, since a CommonDialog is not itself a Form.
                Form browser = _app.Open<Form>(() => ThemeBuilderApp.Call(action, "OnClick", EventArgs.Empty), f => f.GetType().DeclaringType == typeof(CommonDialog), out opened);
                _app.Ui(() => browser.Close());
                _app.End(opened);
            }
            // The export dialog is modeless, so the call returns and the dialog is then closed
            // from the open forms.
            _app.Ui(() => ThemeBuilderApp.Call(actions[3], "OnClick", EventArgs.Empty));
            _app.Ui(() => Application.OpenForms.OfType<ExportVisualStyleDialog>().Single(f => f.Visible).Close());

            // A style opened and closed is listed; its link opens it again.
            _app.CreateStyle("Elm", "C1Slider");
            SplitView view = OpenControl("Elm", "C1Slider");
            _app.Ui(() => ThemeBuilderApp.Call(DesignPanel(), "Close", (C1DockingTabPage)view));
            // Recent styles are LinkLabels of the start page's last FlowLayoutPanel, each titled
            // "style\control".
            LinkLabel recent = _app.Ui(() => StartPage().Controls.OfType<FlowLayoutPanel>().Last().Controls.OfType<LinkLabel>().Single(l => l.Text == "Elm\\C1Slider"));
            // The link handler gets an event with no link; it opens the control in a tab titled
            // "style-control".
            _app.Ui(() => ThemeBuilderApp.Call(recent, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(null)));
            Assert.Equal("Elm-C1Slider", _app.Ui(() => DesignPanel().SelectedTab.Text));
        }

        /// <summary>
        /// Reads the design panel's _startPage field, the control holding the action buttons and
        /// the recent-style links.
        /// </summary>
        private Control StartPage()
        {
            return (Control)ThemeBuilderApp.Field(DesignPanel(), "_startPage");
        }
    }
}
