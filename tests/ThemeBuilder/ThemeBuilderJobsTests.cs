/*
 * Runs the main window's jobs on styles and checks their results on disk, in the options, in the
 * style trees and on the local preview server. The jobs are creating, opening, importing,
 * renaming, copying, pasting, deleting, previewing, saving and closing. Context-menu handlers are
 * reached through MenuClick, which selects a node and builds the menu event naming its tree; other
 * handlers are called by name through ThemeBuilderApp.Call. Saved styles live under
 * _app.VisualStylePath, one folder per style with a styles.css per control, while the editor works
 * on a copy under FoxyVSDHelper.VisualStyleWorkingPath until it is saved. The options store paths
 * with backslashes, so paths built with forward slashes are converted before lookups and
 * comparisons.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using C1.Win.C1Command;
using ThemeBuilder;
using ThemeBuilder.CustomControls;
using Xunit;

namespace Tests.ThemeBuilder
{
    [Collection("ThemeBuilder")]
    public class ThemeBuilderJobsTests
    {
        /// <summary>
        /// The fixture shared by every class in the "ThemeBuilder" collection, so styles made here
        /// stay in the trees for later tests.
        /// </summary>
        private readonly ThemeBuilderApp _app;

        public ThemeBuilderJobsTests(ThemeBuilderApp app)
        {
            _app = app;
        }

        /// <summary>
        /// Reads one control's sheet, styleFolder\control\styles.css.
        /// </summary>
        private static string Css(string styleFolder, string control)
        {
            return File.ReadAllText(Path.Combine(Path.Combine(styleFolder, control), "styles.css"));
        }

        /// <summary>
        /// Selects the node, then builds the event a context-menu click passes to its handler.
        /// ContextInfo, holding the tree and a point (here Point.Empty), and ClickEventArgs
        /// wrapping it are both made through non-public instance constructors by reflection.
        /// </summary>
        private ClickEventArgs MenuClick(TreeView tree, TreeNode node)
        {
            _app.Ui(() => { tree.SelectedNode = node; });
            // The context menu hands its handlers the tree it opened on.
            const System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
            object info = Activator.CreateInstance(typeof(ContextInfo), flags, null, new object[] { tree, Point.Empty }, null);
            return (ClickEventArgs)Activator.CreateInstance(typeof(ClickEventArgs), flags, null, new object[] { info }, null);
        }

        /// <summary>
        /// The started app shows its About form, its options point at the test's style path, the
        /// included tree lists IPhone with C1Button, and the preview server answers locally.
        /// </summary>
        [Fact]
        public void MainWindowOpensWithTheIncludedStyleTreeAndTheLocalServer()
        {
            Assert.Contains(Application.OpenForms.Cast<Form>().ToArray(), f => f.Text.StartsWith("About"));
            // The options keep the path with backslashes, so the test's path is converted before
            // comparing.
            Assert.Equal(_app.VisualStylePath.Replace('/', '\\'), _app.Options.VisualStylePath);
            TreeNode iphone = _app.Node(_app.IncludedTree, "IPhone");
            Assert.NotNull(iphone);
            Assert.Contains("C1Button", _app.Ui(() => iphone.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray()));
            Uri url = _app.Behaviors.Url;
            // The preview server's URL points at the loopback address.
            Assert.Equal("127.0.0.1", url.Host);
            using (WebClient client = new WebClient())
                Assert.Contains("setInspectorRectBounds", client.DownloadString(url + "/preview.js"));
        }

        /// <summary>
        /// Creating a style without naming controls copies every control folder of IPhone and
        /// renames the CSS classes after the new style.
        /// </summary>
        [Fact]
        public void NewVisualStyleCopiesTheBaseStyleUnderItsNewName()
        {
            string folder = _app.CreateStyle("Ocean");

            // Both name lists are sorted, so the check does not depend on the order
            // Directory.GetDirectories returns.
            string[] included = Directory.GetDirectories(Path.Combine(_app.Options.DefaultVisualStylePath.Replace('\\', '/'), "IPhone")).Select(Path.GetFileName).OrderBy(n => n).ToArray();
            Assert.Equal(included, Directory.GetDirectories(folder).Select(Path.GetFileName).OrderBy(n => n).ToArray());
            // The class suffix is the style's name, here .C1Button_Ocean, and "IPhone" no longer
            // appears anywhere in the copied sheet.
            Assert.Contains(".C1Button_Ocean", Css(folder, "C1Button"));
            Assert.DoesNotContain("IPhone", Css(folder, "C1Button"));
            Assert.NotNull(_app.Node(_app.CustomTree, "Ocean\\C1ViewScroller"));
            // The options list the style's controls under its folder path in backslash form.
            ArrayList controls = _app.Options.CustomVisualStyles[folder.Replace('/', '\\')];
            Assert.Equal(included, controls.Cast<string>().OrderBy(n => n).ToArray());
        }

        /// <summary>
        /// Open leaves a style where it is and records the folder holding it; Import copies it into
        /// the visual style folder.
        /// </summary>
        [Fact]
        public void OpenLinksAStyleFolderInPlaceAndImportCopiesIt()
        {
            string outside = Path.Combine(_app.Root, "Outside");
            // Each outside style has one control, C1Dialog, whose class name carries the style's
            // name.
            Directory.CreateDirectory(Path.Combine(outside, "Sand", "C1Dialog"));
            File.WriteAllText(Path.Combine(outside, "Sand", "C1Dialog", "styles.css"), ".C1Dialog_Sand { color: red; }");
            Directory.CreateDirectory(Path.Combine(outside, "Rock", "C1Dialog"));
            File.WriteAllText(Path.Combine(outside, "Rock", "C1Dialog", "styles.css"), ".C1Dialog_Rock { color: blue; }");
            object menu = _app.Behaviors.AppMenuBehavior;

            // Each style goes through the app menu's two steps: read the folder's style info, then
            // raise the created event with the chosen action.
            foreach (var step in new[] { Tuple.Create("Sand", CustomStyleAction.Open), Tuple.Create("Rock", CustomStyleAction.Import) })
            {
                // GetVisualStyleInfo takes the folder in slot 0 and fills its two out values into
                // slots 1 and 2; MethodInfo.Invoke copies out values back into this array.
                object[] info = { Path.Combine(outside, step.Item1), null, null };
                Assert.True((bool)typeof(FoxyVSDAppMenuBehavior).GetMethod("GetVisualStyleInfo", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, info));
                // Slot 1 is passed as both of the first two arguments, and slot 2 is the control
                // list.
                _app.Ui(() => ThemeBuilderApp.Call(menu, "OnVisualStyleCreated", new VisualStyleCreatedEventArgs((string)info[1], (string)info[1], (string)info[0], (ArrayList)info[2], step.Item2)));
            }

            Assert.NotNull(_app.Node(_app.CustomTree, "Sand\\C1Dialog"));
            // For an opened style the helper maps its name to the folder that holds it, Outside,
            // not to the style folder itself.
            Assert.Equal(outside, FoxyVSDHelper.AbsolutePathsForVisualStyle["Sand"]);
            // Open copies nothing into the app's style folder.
            Assert.False(Directory.Exists(Path.Combine(_app.VisualStylePath, "Sand")));
            Assert.NotNull(_app.Node(_app.CustomTree, "Rock\\C1Dialog"));
            // The imported copy keeps the sheet's text unchanged.
            Assert.Equal(".C1Dialog_Rock { color: blue; }", Css(Path.Combine(_app.VisualStylePath, "Rock"), "C1Dialog"));
        }

        /// <summary>
        /// Each step builds on the one before: the renamed style supplies the control that is
        /// copied, IPhone's copy receives the paste, and the renamed style is deleted last.
        /// </summary>
        [Fact]
        public void StyleTreeRenamesDeletesCopiesAndPastesStyles()
        {
            string folder = _app.CreateStyle("Forest", "C1SwitchButton");
            string renamed = Path.Combine(_app.VisualStylePath, "Pine");
            TreeView custom = _app.CustomTree;

            // Rename, as the tree does after the label is edited.
            TreeNode forest = _app.Node(custom, "Forest");
            // In WinForms AfterLabelEdit runs before the node takes the new label, so the text is
            // set by hand after calling the handler, as the tree would.
            _app.Ui(() =>
            {
                ThemeBuilderApp.Call(_app.StylePanel, "treeViewCustomVisualStyles_AfterLabelEdit", custom, new NodeLabelEditEventArgs(forest, "Pine"));
                forest.Text = "Pine";
            });
            // Rename moves the folder: the old path is gone and the classes now carry the new
            // name.
            Assert.False(Directory.Exists(folder));
            Assert.Contains(".C1SwitchButton_Pine", Css(renamed, "C1SwitchButton"));
            Assert.True(_app.Options.CustomVisualStyles.ContainsKey(renamed.Replace('/', '\\')));

            // Copy to custom makes a "-Custom" style of the included one.
            TreeNode included = _app.Node(_app.IncludedTree, "IPhone\\C1Button");
            // CopytoCustom reads the included tree from the menu event, not the custom tree.
            _app.Ui(() => ThemeBuilderApp.Call(_app.StylePanel, "CopytoCustom", _app.StylePanel, MenuClick(_app.IncludedTree, included)));
            // Only the "IPhone-Custom" start of the new name is fixed, so the full name is read
            // back from the tree; Single fails if two styles match.
            string copy = _app.Ui(() => custom.Nodes.Cast<TreeNode>().Select(n => n.Text).Single(n => n.StartsWith("IPhone-Custom")));
            // The trailing space checks that the class suffix ends exactly at the style's name.
            Assert.Contains(".C1Button_" + copy + " ", Css(Path.Combine(_app.VisualStylePath, copy), "C1Button"));

            // Copy a control of the renamed style and paste it onto the copy.
            TreeNode switchNode = _app.Node(custom, "Pine\\C1SwitchButton");
            // The custom tree keeps its multi-selection in SelectedNodes, and Copy takes what is
            // there.
            _app.Ui(() => { ((TreeViewWithFoldImages)custom).SelectedNodes = new ArrayList { switchNode }; });
            _app.Ui(() => ThemeBuilderApp.Call(_app.StylePanel, "Copy", (TreeViewWithFoldImages)custom));
            // Paste gets the target style's node, and the pasted control's classes take that
            // style's name.
            _app.Ui(() => ThemeBuilderApp.Call(_app.StylePanel, "Paste", custom, _app.Node(custom, copy)));
            Assert.Contains(".C1SwitchButton_" + copy, Css(Path.Combine(_app.VisualStylePath, copy), "C1SwitchButton"));

            // Delete removes the style's folder, node and options entry.
            _app.Ui(() => ThemeBuilderApp.Call(_app.StylePanel, "DeleteNode", _app.Node(custom, "Pine")));
            Assert.False(Directory.Exists(renamed));
            Assert.Null(_app.Node(custom, "Pine"));
            // Delete also drops the style's options entry, looked up by its backslash path.
            Assert.False(_app.Options.CustomVisualStyles.ContainsKey(renamed.Replace('/', '\\')));
        }

        /// <summary>
        /// Opening a control writes its preview page, copies its saved sheet to the working path,
        /// opens a titled tab and fills the code view and its line numbers. It also puts the
        /// control first in the recent list and in the application menu.
        /// </summary>
        [Fact]
        public void OpeningAControlMakesItsPreviewPageAndShowsItsStylesInTheCodeView()
        {
            string folder = _app.CreateStyle("Coral", "C1Button");
            TreeNode button = _app.Node(_app.CustomTree, "Coral\\C1Button");

            _app.Ui(() => ThemeBuilderApp.Call(_app.StylePanel, "ViewinFoxyVSD", _app.StylePanel, MenuClick(_app.CustomTree, button)));

            // Preview pages are named "style-control.aspx" under the pages path.
            string page = File.ReadAllText(Path.Combine(FoxyVSDHelper.PagesPath.Replace('\\', '/'), "Coral-C1Button.aspx"));
            Assert.Contains("VisualStyle=\"Coral\"", page);
            // The page names the style and declares the control by its tag with the iph prefix.
            Assert.Contains("<iph:C1Button", page);
            string working = Path.Combine(FoxyVSDHelper.VisualStyleWorkingPath.Replace('\\', '/'), "Coral", "C1Button", "styles.css");
            Assert.Equal(Css(folder, "C1Button"), File.ReadAllText(working));
            SplitView view = _app.Ui(() => _app.Behaviors.ActiveSplitView);
            Assert.Equal("Coral-C1Button", _app.Ui(() => view.Text));
            _app.Ui(() => ThemeBuilderApp.Call(_app.Form, "rbTBtnSource_Click", _app.Form, EventArgs.Empty));
            Assert.Equal(File.ReadAllText(working), _app.Ui(() => view.RichTextBox.Text));
            // The line number label holds one or more lines of digits only, e.g. "1\n2\n3\n".
            Assert.Matches(@"^(\d+\n)+$", _app.Ui(() => ((Label)ThemeBuilderApp.Field(ThemeBuilderApp.Field(ThemeBuilderApp.Field(view, "_splitView"), "codeViewRTextBox"), "numberLabel")).Text));
            Assert.Equal("C1Button", _app.Ui(() => ((C1DockingTabPage)ThemeBuilderApp.Field(ThemeBuilderApp.Field(_app.Behaviors, "controlPanel"), "tabPage")).Text));
            // The newest recent entry comes first.
            Assert.EndsWith("Coral\\C1Button", (string)_app.Options.RecentVisualStyles[0]);
            // Menu entries carry their number before the path, starting at 1.
            Assert.Contains("1 Coral\\C1Button", _app.Ui(() => ((C1.Win.C1Ribbon.C1Ribbon)ThemeBuilderApp.Field(_app.Form, "C1Ribbon")).ApplicationMenu.RightPaneItems.Cast<C1.Win.C1Ribbon.RibbonItem>().Select(i => i.Text).ToArray()));
        }

        /// <summary>
        /// For each control of a new style, View in Browser hands the desktop the page's URL, and
        /// the server then runs the page and serves the style's sheet.
        /// </summary>
        [Fact]
        public void ViewInBrowserServesEachControlsPageWithItsMarkupAndStyle()
        {
            string folder = _app.CreateStyle("Amber");

            // The controls come from the style's folders, so every copied control is checked.
            foreach (string control in Directory.GetDirectories(folder).Select(Path.GetFileName))
            {
                TreeNode node = _app.Node(_app.CustomTree, "Amber\\" + control);
                _app.Ui(() => ThemeBuilderApp.Call(_app.StylePanel, "ViewinBrowser", _app.StylePanel, MenuClick(_app.CustomTree, node)));

                // Opened returns the last thing handed to the desktop to open.
                string url = _app.Opened();
                Assert.Equal(_app.Behaviors.Url + "/Amber-" + control + ".aspx", url);
                using (WebClient client = new WebClient())
                {
                    // A page that does not compile or run answers 500, and WebClient throws.
                    string page = client.DownloadString(url);
                    // The control's element id is its name followed by 1.
                    Assert.Contains("id=\"" + control + "1\"", page);
                    // The sheet is linked by an absolute path inside the virtual web site.
                    string css = "/" + FoxyVSDHelper.VirtualWebSiteName + "/VisualStyles/Amber/" + control + "/styles.css";
                    // the id is the one CSSParser takes as the style's editable sheet
                    Assert.Contains("<link href=\"" + css + "\" id=\"" + control + ".Amber.F\"", page);
                    // Resolving that absolute path against the page's URL keeps host and port and
                    // replaces the path; the served sheet must equal the saved file.
                    Assert.Equal(Css(folder, control), client.DownloadString(new Uri(new Uri(url), css)));
                }
            }
        }

        /// <summary>
        /// Both handlers hand the desktop the control's folder: directly for the control's node,
        /// and for the styles.css node, the folder holding the file.
        /// </summary>
        [Fact]
        public void OpenFolderAndOpenFileHandTheStylePathsToTheDesktop()
        {
            string folder = _app.CreateStyle("Mint", "C1Button");

            _app.Ui(() => ThemeBuilderApp.Call(_app.StylePanel, "OpenFoldLocation", _app.StylePanel, MenuClick(_app.CustomTree, _app.Node(_app.CustomTree, "Mint\\C1Button"))));
            Assert.Equal(Path.Combine(folder, "C1Button"), _app.Opened());
            _app.Ui(() => ThemeBuilderApp.Call(_app.StylePanel, "OpenFileLocation", _app.StylePanel, MenuClick(_app.CustomTree, _app.Node(_app.CustomTree, "Mint\\C1Button\\styles.css"))));
            Assert.Equal(Path.Combine(folder, "C1Button"), _app.Opened());
        }

        /// <summary>
        /// Plum is opened first and Lime second, so Lime's tab is the active one when Save runs.
        /// </summary>
        [Fact]
        public void SaveCopiesTheActiveStylesEditsAndSaveAllTheRest()
        {
            string lime = _app.CreateStyle("Lime", "C1Button");
            string plum = _app.CreateStyle("Plum", "C1Button");
            foreach (string style in new[] { "Plum", "Lime" })
            {
                // An edit in the code view writes the working copy and marks the style unsaved.
                _app.Ui(() => ThemeBuilderApp.Call(_app.StylePanel, "ViewinFoxyVSD", _app.StylePanel, MenuClick(_app.CustomTree, _app.Node(_app.CustomTree, style + "\\C1Button"))));
                File.AppendAllText(Path.Combine(FoxyVSDHelper.VisualStyleWorkingPath.Replace('\\', '/'), style, "C1Button", "styles.css"), "\n.edited { color: red; }");
                SplitView view = _app.Ui(() => _app.Behaviors.ActiveSplitView);
                _app.Ui(() => ThemeBuilderApp.Call(view, "_splitView_CssTextChanged", view, EventArgs.Empty));
            }

            // Save writes only the active style's edits, so Plum's saved file stays unchanged
            // until Save All.
            _app.Ui(() => ThemeBuilderApp.Call(_app.Form, "rbBtnSave_Click", _app.Form, EventArgs.Empty));
            Assert.Contains(".edited", Css(lime, "C1Button"));
            Assert.DoesNotContain(".edited", Css(plum, "C1Button"));
            _app.Ui(() => ThemeBuilderApp.Call(_app.Form, "rbBtnSaveAll_Click", _app.Form, EventArgs.Empty));
            Assert.Contains(".edited", Css(plum, "C1Button"));
        }

        /// <summary>
        /// Closing the window writes the dock layout to layout.xml in the app's folder. The file is
        /// deleted first, so its presence proves this close wrote it.
        /// </summary>
        [Fact]
        public void ClosingTheWindowSavesThePanelLayout()
        {
            string layout = Path.Combine(FoxyVSDHelper.FoxyVSDPath.Replace('\\', '/'), "layout.xml");
            File.Delete(layout);
            // A user close with Cancel false; the handler must leave it false for the window to
            // close.
            FormClosingEventArgs closing = new FormClosingEventArgs(CloseReason.UserClosing, false);

            _app.Ui(() => ThemeBuilderApp.Call(_app.Form, "FoxyVSD_FormClosing", _app.Form, closing));

            Assert.False(closing.Cancel);
            // The written layout must mention foxy_designPnl.
            Assert.Contains("foxy_designPnl", File.ReadAllText(layout));
        }
    }
}
