using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace ThemeBuilder.CustomControls
{
    /// <summary>
    /// Custom Implementation for TreeView Expand Icon
    /// </summary>
    public class TreeViewWithFoldImages : TreeView
    {
        /// <summary>
        /// Win 32 API interop
        /// </summary>
        internal class Win32
        {
            /// <summary>
            /// Field order and sizes mirror the Win32 PAINTSTRUCT; the eight Reserved ints fill its
            /// 32-byte reserved block, so BeginPaint can write the whole struct.
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            public struct PAINTSTRUCT
            {
                public IntPtr hdc;
                public int fErase;
                public RECT rcPaint;
                public int fRestore;
                public int fIncUpdate;
                public int Reserved1;
                public int Reserved2;
                public int Reserved3;
                public int Reserved4;
                public int Reserved5;
                public int Reserved6;
                public int Reserved7;
                public int Reserved8;
            }

            [StructLayout(LayoutKind.Sequential)]
            public struct RECT
            {
                public int left;
                public int top;
                public int right;
                public int bottom;
            }


            /// <summary>
            /// Returns nonzero only when the update region is not empty; passing false means no
            /// WM_ERASEBKGND is sent.
            /// </summary>
            [DllImport("User32.dll")]
            public static extern int GetUpdateRect(IntPtr hwnd, ref RECT rect, bool erase);

            [DllImport("User32.dll", SetLastError = true)]
            public static extern bool GetWindowRect(IntPtr handle, ref RECT rect);

            /// <summary>
            /// BeginPaint validates the update region, so each call must be paired with EndPaint on
            /// the same PAINTSTRUCT.
            /// </summary>
            [DllImport("User32.dll")]
            public static extern IntPtr BeginPaint(IntPtr hWnd, ref PAINTSTRUCT paintStruct);

            [DllImport("User32.dll")]
            public static extern bool EndPaint(IntPtr hWnd, ref PAINTSTRUCT paintStruct);
        }

        #region - Member Variables -

        private TreeNode lastNode;
        private ArrayList selectedNodes;

        /// <summary>
        /// Maps an image key to the key it swaps to on fold. Keys are enum names as strings, and
        /// the values' ToString gives the new key.
        /// </summary>
        private Hashtable _selectedNodeImages = new Hashtable();
        private TreeNode firstNode;

        #region - Bitmap and Graphics objects -

        private Bitmap internalBitmap;
        private Graphics internalGraphics;

        #endregion - Bitmap and Graphics objects -

        #region - Control Container and Designer Controls -

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList imgListState;
        private System.Windows.Forms.ImageList imgListNode;

        #endregion

        /// <summary>
        /// Multi-selection is on by default.
        /// </summary>
        private bool _allowMultilSelect = true;
        #endregion - Member Variables -

        #region - Constructors -

        /// <summary>
        /// Initializes a new instance of TreeViewWithFoldImages class.
        /// </summary>
        public TreeViewWithFoldImages()
        {
            // Must run first, because the image lists assigned below are created here.
            InitializeComponent();

            // Add Initilization for custom user control
            ShowLines = false;
            // The fold state is shown by the state image, so the native plus/minus and lines are
            // hidden.
            ShowPlusMinus = false;
            ShowRootLines = false;

            StateImageList = imgListState;
            ImageList = imgListNode;


            // bind each image for their counter part while expanding or collapsing node
            _selectedNodeImages.Add(TreeNodeType.Close.ToString(), TreeNodeType.Open);
            _selectedNodeImages.Add(TreeNodeType.Open.ToString(), TreeNodeType.Close);
            // Keys that do not change on fold map to themselves, so the lookup still finds an
            // entry and leaves the image as it is.
            _selectedNodeImages.Add(TreeNodeType.TreeViewBlank.ToString(), TreeNodeType.TreeViewBlank);
            _selectedNodeImages.Add(TreeNodeType.TreeViewStyle.ToString(), TreeNodeType.TreeViewStyle);
            _selectedNodeImages.Add(TreeNodeType.VisualStyle.ToString(), TreeNodeType.VisualStyle);
            _selectedNodeImages.Add(TreeNodeType.CSSFile.ToString(), TreeNodeType.CSSFile);
            // Expand and Collapse are state-image keys, while Close and Open are node-image keys.
            _selectedNodeImages.Add(TreeNodeType.Expand.ToString(), TreeNodeType.Collapse);
            _selectedNodeImages.Add(TreeNodeType.Collapse.ToString(), TreeNodeType.Expand);

            selectedNodes = new ArrayList();
        }

        #endregion - Constructors -

        public bool AllowMultiSelect
        {
            get { return _allowMultilSelect; }
            set { _allowMultilSelect = value; }
        }

        #region - Methods and event handlers -

        /// <summary>
        /// The public interface to access the SelectedNodes object.
        /// </summary>
        public ArrayList SelectedNodes
        {
            get
            {

                // In single-select mode the list is rebuilt on each read from SelectedNode; with
                // nothing selected it holds one null entry.
                if (!AllowMultiSelect)
                {
                    selectedNodes = new ArrayList(new TreeNode[] { SelectedNode });
                }

                return selectedNodes;
            }
            set
            {
                // Old nodes are un-highlighted before the list is replaced, and the new list is
                // highlighted after.
                DeselectNodes();
                if (selectedNodes != value)
                    selectedNodes.Clear();
                selectedNodes = value;
                SelectNodes();
            }
        }


        #region - General Public Event Handlers -

        /// <summary>
        /// Raises the Resize event.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            // The buffer is rebuilt only when the size changed. A zero width or height is skipped
            // because Bitmap rejects a zero size.
            if (internalBitmap == null || internalBitmap.Width != this.Width || internalBitmap.Height != this.Height)
            {
                if (this.Width > 0 && this.Height > 0)
                {
                    // The old Graphics and Bitmap are disposed before they are replaced.
                    DisposeInternal();
                    internalBitmap = new Bitmap(this.Width, this.Height);
                    internalGraphics = Graphics.FromImage(internalBitmap);
                }
            }
        }


        #endregion

        #region - Overrides -

        /// <summary>
        /// Windows Proc which hooks up to send custom message to the window
        /// 
        /// The control uses a double buffer logic of its own. But with the faliure of $$SetStyle$$
        /// it is not taking anny methods or events to use to always control the double buffering.
        /// why?
        /// Because, when a node has to be rendered (this happens, when a new node is added, any changes 
        /// cause repaint of the node) onpaint of treeView will use a normal buffer instead of the one, 
        /// we provide. Also, not to forget, in this approach we can't remove TreeViews OnPaint as atleast 
        /// for the normal rendering of the node it is important. We can't call BaseOnpaint. As it would draw
        /// the node on top of our already drawing control and would show the selected nodes as black.
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            // With nodes present, every message goes to the native tree and the normal window
            // colour is restored. The custom double-buffered paint runs only for an empty tree,
            // and only on Windows, as it paints through User32.
            if (Nodes.Count > 0 || Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                // respond like default treeview control
                base.WndProc(ref m);

                // revert to original background color
                if (!BackColor.Equals(SystemColors.Window))
                    BackColor = SystemColors.Window;

                return;
            }

            // set the back color to match the back color of the icon image
            if (!BackColor.Equals(Color.FromArgb(227, 239, 255)))
                BackColor = Color.FromArgb(227, 239, 255);

            #region - draw the image using the double buffer -

            switch (m.Msg)
            {
                //let base window create and handle the message, if due
                // then custom handle the painting
                case WinAPIConstants.WM_PAINT:

                    // Creates the buffer on first paint if no resize has happened yet.
                    if (internalGraphics == null)
                        OnResize(EventArgs.Empty);

                    Win32.RECT rcUpdate = new Win32.RECT();

                    // With an empty update region the message falls through to the base handler.
                    if (Win32.GetUpdateRect(m.HWnd, ref rcUpdate, false) != 0)
                    {
                        Win32.PAINTSTRUCT ps = new Win32.PAINTSTRUCT();
                        // BeginPaint validates the region; EndPaint must follow after the buffer
                        // is copied.
                        IntPtr hOrgDC = Win32.BeginPaint(m.HWnd, ref ps);

                        Graphics foreGround = Graphics.FromHdc(hOrgDC);
                        try
                        {
                            // GetHdc locks the Graphics, so ReleaseHdc must come before OnPaint
                            // draws with it, or GDI+ reports the object is in use.
                            IntPtr hInternalDC = internalGraphics.GetHdc();

                            // hijack the WMPaint and substitute the HDC with internal HDC
                            Message newMsg = Message.Create(this.Handle, WinAPIConstants.WM_PRINTCLIENT, hInternalDC, IntPtr.Zero);
                            // WM_PRINTCLIENT makes the native tree render its client area into the
                            // buffer DC instead of the screen.
                            this.DefWndProc(ref newMsg);
                            
                            internalGraphics.ReleaseHdc(hInternalDC);

                            // Paint subscribers draw over the native rendering in the buffer; the
                            // clip is the update rectangle in client coordinates.
                            OnPaint(new PaintEventArgs(internalGraphics, Rectangle.FromLTRB(rcUpdate.left, rcUpdate.top, rcUpdate.right, rcUpdate.bottom)));
                            // The whole buffer is copied in a single blit, which avoids flicker.
                            foreGround.DrawImage(internalBitmap, 0, 0);
                        }
                        finally
                        {
                            if (foreGround != null)
                                foreGround.Dispose();
                        }

                        Win32.EndPaint(m.HWnd, ref ps);

                        // Returns without the base handler so a default WM_PAINT does not draw
                        // over the buffer.
                        return;
                    }
                    break;

                // Erasing is swallowed because the buffer covers the whole client area; erasing
                // first would flicker.
                case WinAPIConstants.WM_ERASEBKGND:
                    return;
            }

            #endregion - draw the image using the double buffer -

            // otherwise let base respond naturally
            base.WndProc(ref m);
        }

        /// <summary>
        /// before expanding a node set appropriate Images
        /// </summary>
        /// <param name="e">Tree view event</param>
        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            // Every node's StateImageKey, ImageKey and SelectedImageKey must be a key of
            // _selectedNodeImages. A missing key returns null from the Hashtable, and ToString
            // then throws. The swap runs before base, so BeforeExpand handlers see the new images.
            e.Node.StateImageKey = _selectedNodeImages[e.Node.StateImageKey].ToString();
            e.Node.ImageKey = _selectedNodeImages[e.Node.ImageKey].ToString();
            e.Node.SelectedImageKey = _selectedNodeImages[e.Node.SelectedImageKey].ToString();

            base.OnBeforeExpand(e);
        }

        /// <summary>
        /// Before Collapsing a node set appropriate Images
        /// </summary>
        /// <param name="e">Tree view event</param>
        protected override void OnBeforeCollapse(TreeViewCancelEventArgs e)
        {
            // The map is symmetric, so collapsing undoes the swap made on expand.
            e.Node.StateImageKey = _selectedNodeImages[e.Node.StateImageKey].ToString();
            e.Node.ImageKey = _selectedNodeImages[e.Node.ImageKey].ToString();
            e.Node.SelectedImageKey = _selectedNodeImages[e.Node.SelectedImageKey].ToString();

            base.OnBeforeCollapse(e);
        }

        /// <summary>
        /// handle the mouse click event 
        /// 
        /// if it is a right mouse click the select the node and bubble right click event.
        /// this way the derived class get the chance to show the pop up menu from their own implementation.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            // The state image sits left of the node image, which sits 3px left of Bounds. Example:
            // r.X 60 with 16px images gives a toggle band of x from 25 up to, but not including,
            // 41.
            Rectangle r = e.Node.Bounds;

            // The padding of our image state panel left from the node
            int padLeftFromNode = 3;

            // width of the expand/collapse image 
            int maxImageWidth = ImageList.ImageSize.Width;
            // width of the image for style, which will act as delimeter
            int maxStateImageWidth = StateImageList.ImageSize.Width;

            if (e.X >= r.X - padLeftFromNode - maxImageWidth - maxStateImageWidth &&
                e.X < r.X - padLeftFromNode - maxImageWidth)
            {
                // Collapse(true) folds only this node and leaves its children's expanded state
                // unchanged.
                if (e.Node.IsExpanded)
                    e.Node.Collapse(true);
                else
                    e.Node.Expand();
                // Returning before base means a toggle click does not raise NodeMouseClick.
                return;

            }

            // A right click makes the node the sole selection before base raises the event, so a
            // context menu handler sees it selected.
            if (e.Button == MouseButtons.Right)
            {
                SelectedNode = e.Node;

                if (selectedNodes != null && selectedNodes.Count > 0)
                {
                    DeselectNodes();

                    selectedNodes.Clear();
                }

                selectedNodes.Add(e.Node);
            }
            base.OnNodeMouseClick(e);
        }
        #endregion - Overrides -

        #region - Keyboard Event Handelrs -

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);

            if (!AllowMultiSelect)
                return;

            bool isSelectAll = e.Control && e.KeyCode == Keys.A;

            if (isSelectAll)
                SelectAllNodes(this.Nodes);
        }
        #endregion - Keyboard Event Handelrs -

        #region -  Mouse Event Handlers -

        /// <summary>
        /// Raises the BeforeSelect event.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            base.OnBeforeSelect(e);

            if (!AllowMultiSelect)
                return;

            // An exact match is required, so Ctrl+Shift counts as neither modifier.
            bool isControlKeyDown = (Control.ModifierKeys == Keys.Control);
            bool isShiftKeyDown = (Control.ModifierKeys == Keys.Shift);

            // Ctrl-click on a node that is already selected drops it from the list and cancels the
            // native selection, so SelectedNode stays put. Deselecting first also clears the
            // dropped node's highlight.
            if (isControlKeyDown && selectedNodes.Contains(e.Node))
            {
                DeselectNodes();

                selectedNodes.Remove(e.Node);

                SelectNodes();

                e.Cancel = true;

                return;
            }

            // firstNode anchors a Shift range and moves only on a click without Shift.
            lastNode = e.Node;

            if (!isShiftKeyDown)
                firstNode = e.Node;
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);

            if (!AllowMultiSelect)
                return;

            bool isControlKeyDown = (Control.ModifierKeys == Keys.Control);
            bool isShiftKeyDown = (Control.ModifierKeys == Keys.Shift);

            if (isControlKeyDown)
            {
                if (!selectedNodes.Contains(e.Node))
                {
                    selectedNodes.Add(e.Node);
                }
                else
                {
                    // The whole list is un-highlighted before removal so the removed node loses
                    // its colours; SelectNodes then re-highlights the rest.
                    DeselectNodes();
                    selectedNodes.Remove(e.Node);
                }

                SelectNodes();
            }
            else if (isShiftKeyDown)
            {
                TreeNode startNode = firstNode ?? e.Node;
                TreeNode endNode = e.Node;

                // When using the SHIFT key select all nodes from the first node and the node
                // that the user last clicked on.

                // Figure out whether the node that was clicked on first is the "start" node
                // or the "end" node (ie the one that comes before or after the one that was
                // clicked on last).
                bool isParentNode = CheckIfParent(startNode, endNode);

                // Swaps the two nodes when needed so that startNode is the ancestor.
                if (!isParentNode)
                {
                    isParentNode = CheckIfParent(endNode, startNode);

                    if (isParentNode)
                    {
                        TreeNode TempNode = startNode;
                        startNode = endNode;
                        endNode = TempNode;
                    }
                }

                // Ancestor case: walks from endNode up through its parents and stops after
                // startNode. The loop ends at startNode.Parent, which is null for a root.
                if (isParentNode)
                {
                    // Start at the beginning node and go through all child nodes until you reach the end node.
                    for (TreeNode node = endNode; node != startNode.Parent; node = node.Parent)
                    {
                        if (!selectedNodes.Contains(node))
                        {
                            selectedNodes.Add(node);
                        }
                    }
                }
                else if ((startNode.Parent == null && endNode.Parent == null) ||
                        (startNode.Parent != null && startNode.Parent.Nodes.Contains(endNode)))
                {
                    // Sibling case: both nodes are roots or share a parent. Example: indices 2 and
                    // 5 add siblings 2, 3 and 4 with all their descendants, then sibling 5 alone.
                    int startNodeIdx = startNode.Index;
                    int endNodeIdx = endNode.Index;

                    if (endNodeIdx < startNodeIdx)
                    {
                        TreeNode temp = startNode;
                        startNode = endNode;
                        endNode = temp;
                        startNodeIdx = startNode.Index;
                        endNodeIdx = endNode.Index;
                    }

                    TreeNode parent = startNode;
                    DeselectNodes();
                    selectedNodes.Clear();
                    for (int i = startNodeIdx; i < endNodeIdx; i++)
                    {
                        if (!selectedNodes.Contains(parent))
                        {
                            selectedNodes.Add(parent);
                            SelectAllNodesInNode(parent.Nodes, parent);
                        }
                        parent = parent.NextNode;
                    }
                    // The end node is added after the loop without its descendants; when start
                    // equals end, only that node is added.
                    selectedNodes.Add(parent);
                }
                else
                {
                    // These nodes aren't even in the same level. Only select the first and last nodes.

                    if (!selectedNodes.Contains(startNode))
                        selectedNodes.Add(startNode);

                    if (!selectedNodes.Contains(endNode))
                        selectedNodes.Add(endNode);

                }

                // The anchor moves to the clicked node, so the next Shift-click extends from here.
                SelectNodes();
                firstNode = e.Node;
            }
            else
            {
                // A plain click replaces the whole selection with the clicked node.
                if (selectedNodes != null && selectedNodes.Count > 0)
                {
                    DeselectNodes();
                    selectedNodes.Clear();
                }

                selectedNodes.Add(e.Node);
            }
        }

        protected override void OnLostFocus(EventArgs e)
        {
            // Highlights are removed on blur and restored on focus; the list itself is kept.
            base.OnLostFocus(e);

            if (!AllowMultiSelect)
                return;

            DeselectNodes();
        }

        /// <summary>
        /// Raises the GotFocus event.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);

            if (!AllowMultiSelect)
                return;

            SelectNodes();
        }

        #endregion - Public Event Handlers -

        #region - Private Methods -

        #region Internal Properties

        /// <summary>
        /// Re-exposes Paint with Browsable so it shows in the designer; the event is hidden on
        /// TreeView.
        /// </summary>
        [Browsable(true),
            EditorBrowsable(EditorBrowsableState.Always)]
        public new event PaintEventHandler Paint
        {
            add
            {
                base.Paint += value;
            }

            remove
            {
                base.Paint -= value;
            }
        }

        #endregion Internal Properties
        private void DisposeInternal()
        {
            if (internalGraphics != null)
                internalGraphics.Dispose();

            if (internalBitmap != null)
                internalBitmap.Dispose();
        }

        /// <summary>
        /// Used to figure out where we are in the Tree - whether childNode is a child of parentNode
        /// or vice-versa.
        /// Returns true if the relationship exists
        /// </summary>
        /// <param name="parentNode">Parent Node</param>
        /// <param name="childNode">Child Node</param>
        private bool CheckIfParent(TreeNode parentNode, TreeNode childNode)
        {
            // A node counts as its own ancestor.
            if (parentNode == childNode)
                return true;

            TreeNode parent = childNode;
            bool foundAsParent = false;

            while ((!foundAsParent) && (parent != null))
            {
                parent = parent.Parent;
                foundAsParent = (parent == parentNode);
            }

            return foundAsParent;
        }

        /// <summary>
        /// Used to highlight the nodes that have been selected.
        /// </summary>
        private void SelectNodes()
        {
            // Selection is shown through per-node colours, not native selection, so several nodes
            // can look selected at once.
            foreach (TreeNode node in selectedNodes)
            {
                node.BackColor = SystemColors.Highlight;
                node.ForeColor = SystemColors.HighlightText;
            }
        }

        /// <summary>
        /// Used to un-highlight the nodes that have been selected.
        /// </summary>
        private void DeselectNodes()
        {
            // Colours are taken from the first node's TreeView. When that node is detached,
            // nothing is reset.
            if (selectedNodes.Count == 0)
                return;

            TreeNode nodeSample = (TreeNode)selectedNodes[0];

            if (nodeSample.TreeView == null)
                return;

            Color backColor = nodeSample.TreeView.BackColor;

            Color foreColor = nodeSample.TreeView.ForeColor;

            foreach (TreeNode node in selectedNodes)
            {
                node.BackColor = backColor;

                node.ForeColor = foreColor;
            }
        }

        /// <summary>
        /// Loop through all nodes and add them to the SelectedNodes Collection
        /// NOTE: This becomes a recursive method since each node
        /// may in fact have it's own node collection.
        /// </summary>
        /// <param name="nodes">The collection of nodes to iterate through</param>
        private void SelectAllNodes(TreeNodeCollection nodes)
        {
            // Fills selectedNodes with every root and all its descendants.
            selectedNodes.Clear();
            foreach (TreeNode node in this.Nodes)
            {
                selectedNodes.Add(node);

                if (node.Nodes.Count > 0)
                    SelectAllNodesInNode(node.Nodes, node);
            }
            SelectNodes();
        }

        /// <summary>
        /// This method iterates through the child nodes of the tree control --
        /// i.e. any node that has a parent (any node that's not the root node).
        /// </summary>
        /// <param name="nodes">The nodes.</param>
        /// <param name="node"></param>
        private void SelectAllNodesInNode(TreeNodeCollection nodes, TreeNode node)
        {
            foreach (TreeNode childNode in node.Nodes)
            {
                selectedNodes.Add(childNode);

                if (childNode.Nodes.Count > 0)
                    SelectAllNodesInNode(childNode.Nodes, childNode);
            }

            SelectNodes();
        }

        #endregion - Private Methods -

        #endregion - Methods and event handlers -

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is always created by InitializeComponent, so the buffer is released along
            // with it.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                    DisposeInternal();
                }
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TreeViewWithFoldImages));
            this.imgListState = new System.Windows.Forms.ImageList(this.components);
            this.imgListNode = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // imgListState
            // 
            this.imgListState.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListState.ImageStream")));
            this.imgListState.TransparentColor = System.Drawing.Color.Transparent;
            this.imgListState.Images.SetKeyName(0, "Collapse");
            this.imgListState.Images.SetKeyName(1, "Expand");
            // 
            // imgListNode
            // 
            this.imgListNode.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListNode.ImageStream")));
            this.imgListNode.TransparentColor = System.Drawing.Color.Transparent;
            this.imgListNode.Images.SetKeyName(0, "Close");
            this.imgListNode.Images.SetKeyName(1, "Open");
            this.imgListNode.Images.SetKeyName(2, "TreeViewStyle");
            this.imgListNode.Images.SetKeyName(3, "TreeViewBlank");
            this.imgListNode.Images.SetKeyName(4, "CSSFile");
            this.imgListNode.Images.SetKeyName(5, "VisualStyle");
            this.LineColor = System.Drawing.Color.Black;
            this.ResumeLayout(false);

        }
        #endregion Designer generated code
    }
}
