using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using ThemeBuilder;
using ThemeBuilder.UserControls.Panels;
using Xunit;

namespace Tests.ThemeBuilder
{
    /// <summary>
    /// Runs the program's main window on its own UI thread, as Program.Main does, with the options
    /// pointed at a temporary style folder; the user's options are put back afterwards.
    /// </summary>
    public sealed class ThemeBuilderApp : IDisposable
    {
        private readonly Thread _ui;
        private readonly FoxyVSDOptions _saved = new FoxyVSDOptions();
        public readonly string Root = Path.Combine(Path.GetTempPath(), "tbtests-" + Guid.NewGuid().ToString("N"));
        public FoxyVSD Form;

        // The options live in the user's registry, which every test run on this machine shares:
        // an exclusive lock on this file, held while the window runs, keeps concurrent runs from
        // changing each other's options.
        private readonly FileStream _lock = new FileStream(Path.Combine(Path.GetTempPath(), "ThemeBuilderTests.lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);

        [DllImport("libc")]
        private static extern int flock(int fd, int operation);

        public ThemeBuilderApp()
        {
            const int LOCK_EX = 2;
            flock((int)_lock.SafeFileHandle.DangerousGetHandle(), LOCK_EX);

            // The desktop's opener is replaced by one that notes what it is asked to open, so no
            // browser or file manager starts.
            string bin = Path.Combine(Root, "bin");
            Directory.CreateDirectory(bin);
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" > '" + Path.Combine(Root, "opened.txt") + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
            Environment.SetEnvironmentVariable("PATH", bin + ":" + Environment.GetEnvironmentVariable("PATH"));

            _saved.Load();
            FoxyVSDOptions options = new FoxyVSDOptions();
            options.Load();
            options.VisualStylePath = Path.Combine(Root, "VisualStyles").Replace('/', '\\');
            options.CustomVisualStyles.Clear();
            options.RecentVisualStyles.Clear();
            options.Save();

            ManualResetEvent shown = new ManualResetEvent(false);
            _ui = new Thread(() =>
            {
                Form = new FoxyVSD();
                Form.Shown += delegate { shown.Set(); };
                Application.Run(Form);
            });
            _ui.SetApartmentState(ApartmentState.STA);
            _ui.Start();
            Assert.True(shown.WaitOne(120000), "the main window did not open");
        }

        /// <summary>
        /// What the program last asked the desktop to open.
        /// </summary>
        public string Opened()
        {
            string opened = Path.Combine(Root, "opened.txt");
            for (int i = 0; i < 100 && !File.Exists(opened); i++)
                Thread.Sleep(100);
            string text = File.ReadAllText(opened).Trim();
            File.Delete(opened);
            return text;
        }

        public string VisualStylePath
        {
            get { return Path.Combine(Root, "VisualStyles"); }
        }

        public void Ui(Action action)
        {
            Form.Invoke(action);
        }

        public T Ui<T>(Func<T> func)
        {
            return (T)Form.Invoke(func);
        }

        /// <summary>
        /// Starts an action that opens a modal dialog, waits for the dialog and runs the given
        /// steps on it, as a user would, then waits for the action to end.
        /// </summary>
        public void WithDialog<T>(Action open, Action<T> steps) where T : Form
        {
            IAsyncResult opened;
            T dialog = Open<T>(open, f => true, out opened);
            Ui(() => steps(dialog));
            End(opened);
        }

        /// <summary>
        /// Starts an action that opens a dialog, chosen among the open forms of a type, and
        /// returns the dialog once it shows.
        /// </summary>
        public T Open<T>(Action open, Func<T, bool> match, out IAsyncResult opened) where T : Form
        {
            opened = Form.BeginInvoke(open);
            T dialog = null;
            for (int i = 0; i < 300 && dialog == null; i++)
            {
                Thread.Sleep(100);
                dialog = Ui(() => Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && f != Form && match(f)));
            }
            Assert.NotNull(dialog);
            return dialog;
        }

        /// <summary>
        /// Waits for an action started by Open to end; a message box left open by a failure would
        /// keep it from ending.
        /// </summary>
        public void End(IAsyncResult opened)
        {
            Assert.True(opened.AsyncWaitHandle.WaitOne(60000), "the action did not end after the dialog");
            Form.EndInvoke(opened);
        }

        /// <summary>
        /// Answers the message box that the action opens with the given button text, and returns
        /// the message.
        /// </summary>
        public string AnswerMessage(Action open, string button)
        {
            IAsyncResult opened;
            Form box = Open<Form>(open, f => f.GetType().Name == "MessageBoxForm", out opened);
            string message = Ui(() => (string)Field(box, "msgbox_text"));
            Ui(() => ((Button[])Field(box, "buttons")).First(b => b != null && b.Text.Replace("&", "") == button).PerformClick());
            End(opened);
            return message;
        }

        internal FoxyVSDBehaviors Behaviors
        {
            get { return (FoxyVSDBehaviors)Field(Form, "_vsdBehaviors"); }
        }

        internal FoxyVSDOptions Options
        {
            get { return (FoxyVSDOptions)Field(Form, "_options"); }
        }

        internal VisualStylePanel StylePanel
        {
            get { return (VisualStylePanel)Field(Field(Behaviors, "visualStylePropertiesPanel"), "visualStylePanel"); }
        }

        internal TreeView IncludedTree
        {
            get { return (TreeView)Field(StylePanel, "treeViewIncludedVisualStyles"); }
        }

        internal TreeView CustomTree
        {
            get { return (TreeView)Field(StylePanel, "treeViewCustomVisualStyles"); }
        }

        public static object Field(object target, string name)
        {
            for (Type type = target.GetType(); ; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                    return field.GetValue(target);
            }
        }

        public static object Call(object target, string name, params object[] args)
        {
            MethodInfo method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
                .Single(m => m.Name == name && m.GetParameters().Length == args.Length
                    && m.GetParameters().Select((p, i) => args[i] == null || p.ParameterType.IsInstanceOfType(args[i])).All(ok => ok));
            return method.Invoke(method.IsStatic ? null : target, args);
        }

        /// <summary>
        /// A new style made from the included IPhone style through the New Visual Style dialog,
        /// with the given controls checked, or all of them as the dialog offers.
        /// </summary>
        public string CreateStyle(string name, params string[] controls)
        {
            WithDialog<global::ThemeBuilder.Views.NewVisualStyleDialog>(() => Call(Form, "rbBtnNew_Click", Form, EventArgs.Empty), dialog =>
            {
                ((TextBox)Field(dialog, "txtBoxVisualStyleName")).Text = name;
                CheckedListBox list = (CheckedListBox)Field(dialog, "chkLstBoxAllControls");
                for (int i = 0; i < list.Items.Count && controls.Length > 0; i++)
                    list.SetItemChecked(i, controls.Contains(list.Items[i].ToString()));
                ((Button)Field(dialog, "btnOK")).PerformClick();
            });
            return Path.Combine(VisualStylePath, name);
        }

        public TreeNode Node(TreeView tree, string fullPath)
        {
            return Ui(() => Find(tree.Nodes, fullPath));
        }

        private static TreeNode Find(TreeNodeCollection nodes, string fullPath)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.FullPath == fullPath)
                    return node;
                TreeNode found = Find(node.Nodes, fullPath);
                if (found != null)
                    return found;
            }
            return null;
        }

        public void Dispose()
        {
            // Closing the window with nothing unsaved ends Application.Run, which disposes the
            // window and with it the behaviours: the web server stops and the options are saved.
            Ui(() => Form.Close());
            _ui.Join(60000);
            // A failed test can leave a message box that keeps the window open: the web server
            // is stopped here too, so that no nginx or ASP.NET host outlives the tests.
            WebServerHelper.StopWebServer();
            FoxyVSDOptions options = new FoxyVSDOptions();
            options.Load();
            options.VisualStylePath = _saved.VisualStylePath;
            options.MaxRecentVisualStyles = _saved.MaxRecentVisualStyles;
            options.QatItems = _saved.QatItems;
            options.QatBelowRibbon = _saved.QatBelowRibbon;
            options.CustomVisualStyles.Clear();
            foreach (var style in _saved.CustomVisualStyles)
                options.CustomVisualStyles.Add(style.Key, style.Value);
            options.RecentVisualStyles.Clear();
            options.RecentVisualStyles.AddRange(_saved.RecentVisualStyles);
            options.Save();
            Directory.Delete(Root, true);
            _lock.Dispose();
        }
    }

    [CollectionDefinition("ThemeBuilder")]
    public class ThemeBuilderCollection : ICollectionFixture<ThemeBuilderApp>
    {
    }
}
