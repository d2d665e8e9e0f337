// Stand-in for the commands and context menus of C1.Win.C1Command (C1Command, C1CommandMenu,
// C1ContextMenu, C1CommandLink, C1CommandHolder): a small replacement built on the Windows
// Forms ContextMenuStrip, with only the members ThemeBuilder calls. A context menu attached
// to a control opens on a right click, asks each command's CommandStateQuery whether it is
// enabled, and raises the chosen command's Click with the control and the opening point.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1Command
{
    /// <summary>Where a context menu was opened: the control and the point on screen.</summary>
    public class ContextInfo
    {
        private readonly Control _source;
        private readonly Point _location;

        internal ContextInfo(Control source, Point location)
        {
            _source = source;
            _location = location;
        }

        public Control Source
        {
            get { return _source; }
        }

        /// <summary>Screen coordinates.</summary>
        public Point Location
        {
            get { return _location; }
        }
    }

    public class ClickEventArgs : EventArgs
    {
        private readonly ContextInfo _contextInfo;

        internal ClickEventArgs(ContextInfo contextInfo)
        {
            _contextInfo = contextInfo;
        }

        public ContextInfo ContextInfo
        {
            get { return _contextInfo; }
        }
    }

    public class CommandStateQueryEventArgs : EventArgs
    {
        internal CommandStateQueryEventArgs(bool enabled)
        {
            Enabled = enabled;
        }

        public bool Enabled { get; set; }
    }

    public delegate void ClickEventHandler(object sender, ClickEventArgs e);

    public delegate void CommandStateQueryEventHandler(object sender, CommandStateQueryEventArgs e);

    public class C1Command : Component
    {
        public event ClickEventHandler Click;

        public event CommandStateQueryEventHandler CommandStateQuery;

        public string Name { get; set; }
        public string Text { get; set; }
        public int ImageIndex { get; set; } = -1;

        /// <summary>Asks the CommandStateQuery handlers whether the command is enabled now.</summary>
        internal bool QueryEnabled()
        {
            CommandStateQueryEventArgs e = new CommandStateQueryEventArgs(true);
            if (CommandStateQuery != null)
                CommandStateQuery(this, e);
            return e.Enabled;
        }

        internal void Invoke(ClickEventArgs e)
        {
            if (Click != null)
                Click(this, e);
        }
    }

    public class C1CommandLink : Component
    {
        public C1CommandLink() { }

        public C1CommandLink(C1Command command)
        {
            Command = command;
        }

        internal C1Command Command { get; private set; }

        /// <summary>The link's own text, or else its command's.</summary>
        public string Text
        {
            get { return _text ?? (Command == null ? null : Command.Text); }
            set { _text = value; }
        }
        private string _text;

        /// <summary>A separator line before this item.</summary>
        public bool Delimiter { get; set; }
    }

    public class C1CommandLinks : Collection<C1CommandLink>
    {
        public void AddRange(C1CommandLink[] links)
        {
            foreach (C1CommandLink link in links)
                Add(link);
        }
    }

    public class C1CommandMenu : C1Command
    {
        private readonly C1CommandLinks _links = new C1CommandLinks();

        public C1CommandLinks CommandLinks
        {
            get { return _links; }
        }

        public VisualStyle VisualStyle { get; set; }
        public VisualStyle VisualStyleBase { get; set; }
    }

    public class C1ContextMenu : C1CommandMenu
    {
    }

    public class C1Commands : Collection<C1Command>
    {
    }

    public class C1CommandHolder : Component, ISupportInitialize
    {
        private readonly C1Commands _commands = new C1Commands();
        private readonly Dictionary<Control, C1ContextMenu> _menus = new Dictionary<Control, C1ContextMenu>();
        private readonly HashSet<Control> _hooked = new HashSet<Control>();

        public C1Commands Commands
        {
            get { return _commands; }
        }

        public ImageList ImageList { get; set; }
        public Color ImageTransparentColor { get; set; }
        public Control Owner { get; set; }

        /// <summary>A new command owned by this holder.</summary>
        public C1Command CreateCommand()
        {
            C1Command command = new C1Command();
            _commands.Add(command);
            return command;
        }

        /// <summary>
        /// Attaches the menu to the control: a right click opens it, built from the menu's
        /// links as they are at that moment. Null detaches.
        /// </summary>
        public void SetC1ContextMenu(Control control, C1ContextMenu menu)
        {
            if (menu == null)
            {
                _menus.Remove(control);
                return;
            }
            _menus[control] = menu;
            if (!_hooked.Add(control))
                return;
            ContextMenuStrip strip = new ContextMenuStrip();
            // The menu opens once the control's own MouseUp handlers have run, so they can
            // still change its links.
            control.MouseUp += delegate(object sender, MouseEventArgs e)
            {
                if (e.Button != MouseButtons.Right || !_menus.ContainsKey(control))
                    return;
                Point at = control.PointToScreen(e.Location);
                control.BeginInvoke((MethodInvoker)delegate
                {
                    if (Fill(strip, control, at))
                        strip.Show(at);
                });
            };
        }

        private bool Fill(ContextMenuStrip strip, Control control, Point location)
        {
            strip.Items.Clear();
            C1ContextMenu menu;
            if (!_menus.TryGetValue(control, out menu))
                return false;
            ContextInfo info = new ContextInfo(control, location);
            foreach (C1CommandLink link in menu.CommandLinks)
            {
                if (link.Command == null)
                    continue;
                if (link.Delimiter && strip.Items.Count > 0)
                    strip.Items.Add(new ToolStripSeparator());
                ToolStripMenuItem item = new ToolStripMenuItem(link.Text);
                item.Enabled = link.Command.QueryEnabled();
                int index = link.Command.ImageIndex;
                if (ImageList != null && index >= 0 && index < ImageList.Images.Count)
                    item.Image = ImageList.Images[index];
                C1CommandLink clicked = link;
                item.Click += delegate { clicked.Command.Invoke(new ClickEventArgs(info)); };
                strip.Items.Add(item);
            }
            return strip.Items.Count > 0;
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}
