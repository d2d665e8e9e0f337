/*
 * Builds a fixed-layout start page in code: a welcome image at the top, a column of four action
 * buttons on the left and a list of recent-style links on the right. Every button and link ends in
 * OnStartPageAction, which passes the listener either a CustomStyleAction or a style path through
 * StartPageActionEventArgs. The recent list stays empty until UpdateRecentVisualStyles is called,
 * and each call rebuilds it.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ThemeBuilder.Properties;
using ThemeBuilder.UserControls;

namespace ThemeBuilder.CustomControls.Panels
{
    /// <summary>
    /// The first tab of the design panel: buttons to create, open, import and export a visual
    /// style, and the recent styles. Each raises StartPageAction.
    /// </summary>
    internal class StartPage : UserControl
    {
        /// <summary>
        /// Both panels stack their children top-down and grow with them, so buttons and links need
        /// no positions of their own.
        /// </summary>
        private FlowLayoutPanel _actions = new FlowLayoutPanel();
        private FlowLayoutPanel _recent = new FlowLayoutPanel();

        internal event StartPageActionEventHandler StartPageAction;

        public StartPage()
        {
            this.BackColor = Color.White;
            this.AutoScroll = true;

            PictureBox welcome = new PictureBox();
            welcome.Image = Resources.welcometofoxy_start_page;
            welcome.SizeMode = PictureBoxSizeMode.AutoSize;
            welcome.Location = new Point(20, 20);
            this.Controls.Add(welcome);

            _actions.FlowDirection = FlowDirection.TopDown;
            _actions.AutoSize = true;
            _actions.Location = new Point(20, 80);
            // The buttons appear in the order they are added: New, Open, Import, Export.
            this.AddAction(CustomStyleAction.New, "New Visual Style", Resources.new_vs_normal, Resources.new_vs_hover);
            this.AddAction(CustomStyleAction.Open, "Open Visual Style", Resources.open_vs_normal, Resources.open_vs_hover);
            this.AddAction(CustomStyleAction.Import, "Import Visual Style", Resources.import_vs_normal, Resources.import_vs_hover);
            this.AddAction(CustomStyleAction.Export, "Export Visual Style", Resources.export_vs_normal, Resources.export_vs_hover);
            this.Controls.Add(_actions);

            Label recentTitle = new Label();
            recentTitle.Text = Resources.RecentVisualStyle;
            recentTitle.Font = new Font(this.Font, FontStyle.Bold);
            recentTitle.AutoSize = true;
            recentTitle.Location = new Point(300, 80);
            this.Controls.Add(recentTitle);

            _recent.FlowDirection = FlowDirection.TopDown;
            _recent.AutoSize = true;
            _recent.Location = new Point(300, 105);
            this.Controls.Add(_recent);
        }

        /// <summary>
        /// Builds one flat, borderless 220 by 36 button with its image left of the text. The
        /// handlers capture this call's action and both images, so each button swaps and reports
        /// only its own.
        /// </summary>
        private void AddAction(CustomStyleAction action, string text, Image normal, Image hover)
        {
            Button button = new Button();
            button.Text = text;
            button.Image = normal;
            button.ImageAlign = ContentAlignment.MiddleLeft;
            button.TextImageRelation = TextImageRelation.ImageBeforeText;
            button.FlatStyle = FlatStyle.Flat;
            button.FlatAppearance.BorderSize = 0;
            button.Size = new Size(220, 36);
            button.TextAlign = ContentAlignment.MiddleLeft;
            button.MouseEnter += delegate { button.Image = hover; };
            button.MouseLeave += delegate { button.Image = normal; };
            button.Click += delegate { this.OnStartPageAction(new StartPageActionEventArgs(action)); };
            _actions.Controls.Add(button);
        }

        /// <summary>
        /// Lists the recent styles, paths "...\style\control", as "style\control" links.
        /// </summary>
        internal void UpdateRecentVisualStyles(ArrayList recentVisualStyles)
        {
            // Clearing first makes each call replace the list rather than append to it.
            _recent.Controls.Clear();
            foreach (string path in recentVisualStyles)
            {
                DirectoryInfo control = new DirectoryInfo(path);
                LinkLabel link = new LinkLabel();
                // Shows only the last two folders of the path: C:\Styles\Blue\Button is shown as
                // Blue\Button.
                link.Text = string.Format("{0}\\{1}", control.Parent.Name, control.Name);
                link.AutoSize = true;
                string visualStyle = path;
                // The handler sends the full path, not the shown text, so the listener gets the
                // folder it can open.
                link.LinkClicked += delegate { this.OnStartPageAction(new StartPageActionEventArgs(visualStyle)); };
                _recent.Controls.Add(link);
            }
        }

        private void OnStartPageAction(StartPageActionEventArgs eArgs)
        {
            // With no subscriber, a click does nothing.
            if (StartPageAction != null)
                StartPageAction(this, eArgs);
        }
    }
}
