/*
 * xUnit tests that run the C1 iPhone controls' design-time code through DesignHost. xUnit makes a
 * new instance for each test, so every test gets its own temporary project folder and host, and
 * Dispose deletes the folder afterwards. Tests create designers named by the controls' Designer
 * attributes and render design-time HTML. They also run property type editors whose drop-down is
 * answered by a callback that plays the user, and invoke smart-tag actions whose messages the host
 * records.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.Design;
using C1.Web.iPhone;
using C1.Web.iPhone.C1Button;
using C1.Web.iPhone.C1CoverFlow;
using C1.Web.iPhone.C1Dialog;
using C1.Web.iPhone.C1LaunchPad;
using C1.Web.iPhone.C1MultiView;
using C1.Web.iPhone.C1PickerView;
using C1.Web.iPhone.C1SegmentedButtons;
using C1.Web.iPhone.C1SwitchButton;
using C1.Web.iPhone.C1TabBarController;
using C1.Web.iPhone.C1ViewPort;
using C1.Web.iPhone.Design;
using C1.Web.iPhone.Design.UITypeEditors;
using Xunit;
using ListBox = System.Windows.Forms.ListBox;

namespace Tests.C1WebiPhone
{
    public class DesignTests : IDisposable
    {
        /// <summary>
        /// Format "N" gives 32 hex digits with no separators, so each instance gets a folder of its
        /// own.
        /// </summary>
        private readonly string _project = Path.Combine(Path.GetTempPath(), "c1design-" + Guid.NewGuid().ToString("N"));
        private readonly DesignHost _host;

        public DesignTests()
        {
            Directory.CreateDirectory(_project);
            _host = new DesignHost(_project);
        }

        public void Dispose()
        {
            // A recursive delete also removes the style folders that tests create.
            Directory.Delete(_project, true);
        }

        /// <summary>The designer the control's [Designer] attribute names, set up by the host.</summary>
        private ControlDesigner DesignerOf(Control control)
        {
            DesignerAttribute attribute = (DesignerAttribute)TypeDescriptor.GetAttributes(control)[typeof(DesignerAttribute)];
            // Passing true makes an unresolvable designer name throw instead of returning null.
            Type type = Type.GetType(attribute.DesignerTypeName, true);
            // Designer<T> needs a compile-time type, so it is closed over the attribute's type at
            // run time; MakeGenericMethod throws if that type is not a ComponentDesigner.
            MethodInfo create = typeof(DesignHost).GetMethod("Designer").MakeGenericMethod(type);
            return (ControlDesigner)create.Invoke(_host, new object[] { control });
        }

        /// <summary>
        /// Each row holds a control and the folder name of its embedded styles.
        /// </summary>
        public static IEnumerable<object[]> Controls()
        {
            yield return new object[] { new C1Button("Go"), "C1Button" };
            yield return new object[] { new C1SwitchButton(), "C1SwitchButton" };
            yield return new object[] { new C1PickerView(), "C1PickerView" };
            yield return new object[] { new C1MultiView(), "C1MultiView" };
            yield return new object[] { new C1TabBarController(), "C1TabBarController" };
            yield return new object[] { new C1SegmentedButtons(), "C1SegmentedButtons" };
            yield return new object[] { new C1LaunchPad(), "C1LaunchPad" };
            yield return new object[] { new C1CoverFlow(), "C1CoverFlow" };
            yield return new object[] { new C1Dialog(), "C1Dialog" };
            yield return new object[] { new C1.Web.iPhone.C1Calendar.C1Calendar(), "C1Calendar" };
            yield return new object[] { new C1.Web.iPhone.C1Slider.C1Slider(), "C1Slider" };
            yield return new object[] { new C1.Web.iPhone.C1ViewScroller.C1ViewScroller(), "C1ViewScroller" };
        }

        [Theory]
        [MemberData(nameof(Controls))]
        public void DesignerShowsTheControlWithItsDesignTimeStyle(Control control, string typeName)
        {
            control.ID = "ctl";
            string css;
            // For "C1Button" the resource is
            // "C1.Web.iPhone.C1Button.VisualStyles.IPhone.styles.css". A missing resource gives a
            // null stream, and then the StreamReader constructor throws.
            using (StreamReader reader = new StreamReader(typeof(C1ThemeHelper).Assembly.GetManifestResourceStream(
                "C1.Web.iPhone." + typeName + ".VisualStyles.IPhone.styles.css")))
                css = reader.ReadToEnd();

            string html = DesignerOf(control).GetDesignTimeHtml();

            Assert.Contains("id=\"ctl\"", html);
            Assert.Contains("<style", html);
            // The whole stylesheet must appear verbatim in the design-time HTML.
            Assert.Contains(css, html);
        }

        [Fact]
        public void DialogDesignerShowsAChangedContentTemplate()
        {
            C1Dialog dialog = new C1Dialog();
            ControlDesigner designer = DesignerOf(dialog);
            // A first render before the template changes makes the second assertion show that the
            // designer picks up the change.
            designer.GetDesignTimeHtml();

            dialog.Content = new CompiledTemplateBuilder(c => c.Controls.Add(new LiteralControl("Hello there")));

            Assert.Contains("Hello there", designer.GetDesignTimeHtml());
        }

        [Fact]
        public void VisualStyleEditorListsEmbeddedAndExternalStylesAndAppliesTheChoice()
        {
            // Only Ocean holds a C1Button stylesheet. Bare has a folder for another control only,
            // and the expected list leaves it out.
            Directory.CreateDirectory(Path.Combine(_project, "styles", "Ocean", "C1Button"));
            File.WriteAllText(Path.Combine(_project, "styles", "Ocean", "C1Button", "styles.css"), ".C1Button{}");
            Directory.CreateDirectory(Path.Combine(_project, "styles", "Bare", "C1Switch"));
            C1Button button = new C1Button("Go");
            button.VisualStylePath = "~/styles";
            // Sited without a designer, so the editor can reach the host's services through the
            // button's site.
            _host.Add(button, null);
            EditContext context = new EditContext(_host, button, "VisualStyle");
            UITypeEditor editor = (UITypeEditor)context.PropertyDescriptor.GetEditor(typeof(UITypeEditor));
            List<string> shown = null;
            string preselected = null;
            // Records the list and its preselected entry, selects "Ocean (external)", then raises
            // Click through the protected OnClick by reflection, as a user's click would.
            _host.OnDropDown = c =>
            {
                ListBox list = (ListBox)c;
                shown = list.Items.Cast<object>().Select(i => i.ToString()).ToList();
                preselected = list.SelectedItem.ToString();
                list.SelectedIndex = shown.IndexOf("Ocean (external)");
                typeof(System.Windows.Forms.Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });
            };

            // The current value "IPhone" is why that entry is preselected.
            object value = editor.EditValue(context, _host, "IPhone");

            Assert.IsType<C1VisualStyleUITypeEditor>(editor);
            Assert.Equal(new[] { "IPhone", "Ocean (external)" }, shown);
            Assert.Equal("IPhone", preselected);
            Assert.Equal("Ocean", value);
            Assert.Equal("Ocean", button.VisualStyle);
            // Choosing an external style also turns embedded styles off.
            Assert.False(button.UseEmbeddedVisualStyles);
        }

        [Fact]
        public void ClientHandlerEditorListsPageFunctionsAndAddsANewHandler()
        {
            C1Button button = new C1Button("Go");
            button.ID = "b1";
            DesignerOf(button);
            // Only onTap and beta are real declarations here. The names in the comments and the
            // string, and the anonymous function, must not be listed; s2 has no inline text and s3
            // is not JavaScript.
            _host.Root.Scripts.Add(new ClientScriptItem(
                "function onTap(e) { }\n/* function inComment() { } */\n// function inLine() { }\nvar s = 'function inString()';\n"
                + "var f = new function() { };\nfunction beta(){}", null, "javascript", "text/javascript", "s1"));
            _host.Root.Scripts.Add(new ClientScriptItem(null, "lib.js", "javascript", "text/javascript", "s2"));
            _host.Root.Scripts.Add(new ClientScriptItem("function vb() { }", null, "vbscript", "text/vbscript", "s3"));
            EditContext context = new EditContext(_host, button, "OnClientClick");
            UITypeEditor editor = (UITypeEditor)context.PropertyDescriptor.GetEditor(typeof(UITypeEditor));
            List<string> shown = null;
            // The callback reads pick when it runs, so changing it below selects a different entry
            // on the second edit.
            string pick = "onTap";
            _host.OnDropDown = c =>
            {
                ListBox list = (ListBox)c;
                shown = list.Items.Cast<object>().Select(i => i.ToString()).ToList();
                list.SelectedIndex = shown.IndexOf(pick);
            };

            Assert.IsType<C1ClientHandlerUITypeEditor>(editor);
            Assert.Equal(UITypeEditorEditStyle.DropDown, editor.GetEditStyle(context));
            Assert.Equal("onTap", editor.EditValue(context, _host, ""));
            // The add entry comes first, then the function names in alphabetical order.
            Assert.Equal(new[] { "Add new client side handler", "beta", "onTap" }, shown);

            pick = "Add new client side handler";
            // The new handler's name is the control ID, an underscore and the property name: "b1"
            // + "_" + "OnClientClick".
            Assert.Equal("b1_OnClientClick", editor.EditValue(context, _host, ""));
            Assert.StartsWith("function b1_OnClientClick(button, cancelArgs){\n", _host.Root.Scripts.Last().Text);
            Assert.Equal("text/javascript", _host.Root.Scripts.Last().Type);
            // After the property takes the name, the editor would move the environment to the new
            // function; there is no environment here, and that step leaves the page as it is.
            _host.OnComponentChanged(button, context.PropertyDescriptor, "", "b1_OnClientClick");
            // Three scripts added by the test plus the new handler; the change notification added
            // none.
            Assert.Equal(4, _host.Root.Scripts.Count);
        }

        [Fact]
        public void ViewPortSmartTagSetsPropertiesAndAboutTellsTheLicenceIsMissing()
        {
            C1ViewPort viewPort = new C1ViewPort();
            C1ViewPortControlDesigner designer = _host.Designer<C1ViewPortControlDesigner>(viewPort);
            C1ViewPortActionList actions = new C1ViewPortActionList(viewPort, designer);
            // The items are fetched before Text is set; setting Text through the action list must
            // reach the control.
            DesignerActionItemCollection items = actions.GetSortedActionItems();

            actions.Text = "Inbox";
            // Single requires exactly one method item, the About action.
            DesignerActionMethodItem about = items.OfType<DesignerActionMethodItem>().Single();
            // The About method is non-public on BaseDesignerActionList, so it is found by the
            // item's MemberName and invoked by reflection.
            typeof(BaseDesignerActionList).GetMethod(about.MemberName, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(actions, null);

            Assert.Equal("Inbox", viewPort.Text);
            Assert.Equal(10, items.Count);
            // The About text arrives through the host's captioned ShowMessage, which stores "About
            // C1ViewPort: " before the message.
            string message = Assert.Single(_host.Messages);
            Assert.StartsWith("About C1ViewPort: ", message);
            Assert.Contains("No valid licence was found.", message);
        }
    }
}
