/*
 * Hosts a two-page docking tab panel: one page shows a tree of a control's visual items loaded
 * from an XML configuration file, the other mirrors the element hierarchy of an HTML document.
 * CreateControlInterface opens the file and hands the reader to ReadXml, which builds the tree and
 * stores each item's recognized attributes in a table keyed by the node's full path. Clicking an
 * item gathers its own attributes plus values found by walking up its ancestors, then raises
 * ControlPanelNodeClick with both the previous and the current selection data. CreateHtmlHierarchy
 * tags each HTML tree node with its DOM element, so HighlightNode can find the node for an element
 * and clicks raise HtmlElementClick. A link overlaid on the control tree toggles expand-all and
 * collapse-all, and tab pages the user closes are remembered so ResetPanel can put them back.
 */
namespace ThemeBuilder.CustomControls.Panels
{
    #region Using

    using System;
    using System.ComponentModel;
    using System.Collections;
    using System.Windows.Forms;
    using System.Drawing;
    using C1.Win.C1Command;
    using mshtml;
    using ThemeBuilder.Properties;
    using System.IO;
    using System.Xml;
    #endregion

    public class ControlPanel : C1DockingTab
    {
        #region Const
        /// <summary>
        /// Element and attribute names recognized in the configuration XML: each VisualItem element
        /// becomes a tree node, and an Items element inside it wraps that item's child items.
        /// </summary>
        private const string CONST_VISUALITEM = "VisualItem";
        private const string CONST_VISUALITEMS = "Items";
        /// <summary>
        /// The name attribute becomes the node text rather than being stored; every other constant
        /// below is both the attribute name and the key used in the per-item attribute table.
        /// </summary>
        private const string CONST_NAME = "name";
        private const string CONST_ELEMENTID = "elementID";
        private const string CONST_CONTROLNAME = "controlName";
        private const string CONST_ELEMENTHIERARCHY = "elementHierarchy";
        private const string CONST_BEFOREINVOKEEVENT = "beforeInvokeEvent";
        private const string CONST_AFTERINVOKEEVENT = "afterInvokeEvent";
        private const string CONST_AFTERINVOKEMETHOD = "afterInvokeMethod";
        private const string CONST_AFTERINVOKEMETHODPARAMS = "afterInvokeMethodParams";
        private const string CONST_INVOKEEVENT = "invokeEvent";
        private const string CONST_BEFOREINVOKEMETHOD = "beforeInvokeMethod";
        private const string CONST_INVOKEMETHOD = "invokeMethod";
        private const string CONST_BEFOREINVOKEMETHODPARAMS = "beforeInvokeMethodParams";
        private const string CONST_INVOKEMETHODPARAMS = "invokeMethodParams";
        private const string CONST_ELEMENTMETHOD = "elementMethod";
        private const string CONST_ELEMENTMETHODPARAMS = "elementMethodParams";
        private const string CONST_CALLBACK = "callBack";
        private const string CONST_CALLBACKTIMEOUT = "callBackTimeOut";
        private const string CONST_SELECTORFULLNAME = "selectorFullName";
        private const string CONST_PSEUDOCLASS = "pseudoClass";
        private const string CONST_TAGNAME = "tagName";
        private const string CONST_ISGROUP = "isGroup";
        #endregion

        #region Event
        /// <summary>
        /// Raised after a click on the control tree, carrying the dotted node path, the previous
        /// click's data, the current data and whether the node is top level.
        /// </summary>
        internal event ControlPanelNodeClickEventHandler ControlPanelNodeClick;
        internal event HtmlElementClickEventHandler HtmlElementClick;
        #endregion

        #region Variables

        /// <summary>
        /// Data table built by the previous control-tree click; it is passed to handlers as the
        /// prior state and then replaced, and it is emptied when a new control is loaded.
        /// </summary>
        private Hashtable _preInterfaceInfo = new Hashtable();
        /// <summary>
        /// Maps a node's FullPath to a Hashtable of that item's recognized attributes; only items
        /// with at least one stored attribute get an entry, and item paths must be unique because
        /// Hashtable.Add throws ArgumentException on a repeated key.
        /// </summary>
        private Hashtable _interfaceInfos = new Hashtable();
        /// <summary>
        /// Tab pages the user has closed, each held once, so ResetPanel can reinsert them.
        /// </summary>
        private ArrayList _closedPages = new ArrayList();
        /// <summary>
        /// True while the link offers Collapse all, meaning the whole control tree was last seen
        /// fully expanded.
        /// </summary>
        private bool _isExpandAll;

        #endregion

        #region Properties
        private Hashtable InterfaceInfos
        {
            get { return _interfaceInfos; }
        }
        private Hashtable PreInterfaceInfo
        {
            get { return _preInterfaceInfo; }
            set { _preInterfaceInfo = value; }
        }
        #endregion

        #region UI Elements
        private TreeViewWithFoldImages treeViewHtmlHierachy = null;
        private TreeViewWithFoldImages treeViewControlPanel = null;
        private C1DockingTabPage tabPage = null;
        private System.Windows.Forms.LinkLabel linkLabel;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Contructor
        /// <summary>
        /// Adds the control panel page first and the HTML hierarchy page second, so they start at
        /// tab indexes 0 and 1; ActivateHtmlHierarchy relies on that order.
        /// </summary>
        public ControlPanel()
        {
            InitializeComponent();

            this.Alignment = TabAlignment.Bottom;
            this.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.CanAutoHide = true;
            this.CanCloseTabs = true;
            this.CanMoveTabs = true;
            this.ShowCaption = true;
            this.Size = new System.Drawing.Size(220, 490);
            this.TabSizeMode = TabSizeModeEnum.SameSize;
            this.TabStyle = TabStyleEnum.Custom1;
            this.VisualStyle = VisualStyle.Custom;
            this.VisualStyleBase = VisualStyle.Office2007Blue;

            InitializeControlPanelPage();
            InitializeHtmlHierarchyPage();
        }
        #endregion

        #region Private Members

        /// <summary>
        /// Builds the control tree page; the tree starts disabled until EnableControlPanelTree is
        /// called, and the link stays hidden until a configuration file has loaded.
        /// </summary>
        private void InitializeControlPanelPage()
        {
            tabPage = new C1DockingTabPage();
            tabPage.Name = "foxy_ctrlPnlPage";
            tabPage.Text = Resources.ControlPaneTitle;
            this.TabPages.Add(tabPage);

            treeViewControlPanel = new TreeViewWithFoldImages();
            treeViewControlPanel.Dock = DockStyle.Fill;
            treeViewControlPanel.AllowMultiSelect = false;
            treeViewControlPanel.Enabled = false;
            treeViewControlPanel.HideSelection = false;

            //add event
            treeViewControlPanel.NodeMouseClick += new TreeNodeMouseClickEventHandler(treeViewControlPanel_NodeMouseClick);
            treeViewControlPanel.SizeChanged += new System.EventHandler(treeViewControlPanel_SizeChanged);
            treeViewControlPanel.AfterCollapse += new TreeViewEventHandler(treeViewControlPanel_AfterCollapse);
            treeViewControlPanel.AfterExpand += new TreeViewEventHandler(treeViewControlPanel_AfterExpand);

            tabPage.Controls.Add(treeViewControlPanel);

            linkLabel = new System.Windows.Forms.LinkLabel();
            linkLabel.Click += new System.EventHandler(linkLabel_Click);
            linkLabel.Text = Resources.ExpandAll + " + ";
            linkLabel.AutoSize = true;
            linkLabel.BackColor = Color.White;
            linkLabel.Enabled = false;
            linkLabel.Visible = false;
            // The link is a child of the tree, so it floats over the tree's top edge; BringToFront
            // keeps it above the tree's own drawing.
            treeViewControlPanel.Controls.Add(linkLabel);
            linkLabel.BringToFront();           

            
        }

        /// <summary>
        /// Recursively returns true only when this node and every descendant that has children are
        /// expanded; leaves count as expanded. Example: an expanded root with a collapsed child
        /// that has children returns false.
        /// </summary>
        private bool IsAllsNodeExpanded(TreeNode node)
        {
            if (node.Nodes.Count > 0 && !node.IsExpanded)
                return false;

            foreach (TreeNode result in node.Nodes)
            {
                if (!IsAllsNodeExpanded(result))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Checks every root after each expand and switches the link to Collapse all only when all
        /// of them are fully expanded; otherwise it returns early and leaves the link unchanged.
        /// </summary>
        private void treeViewControlPanel_AfterExpand(object sender, TreeViewEventArgs e)
        {
            bool bResult = false;
            foreach (TreeNode node in treeViewControlPanel.Nodes)
            {
                bResult = IsAllsNodeExpanded(node);
                if (!bResult)
                    return;
            }
            _isExpandAll = true;
            SetExpandCollapseLink(true);
        }

        /// <summary>
        /// Only collapsing a top-level node resets the link to Expand all; collapsing a deeper node
        /// leaves the current link state as it is.
        /// </summary>
        private void treeViewControlPanel_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            if (e == null || e.Node == null || e.Node.Level > 0)
                return;
            _isExpandAll = false;
            SetExpandCollapseLink(false);
        }

        private void treeViewControlPanel_SizeChanged(object sender, System.EventArgs e)
        {
            if (linkLabel != null && treeViewControlPanel != null)
            {
                // Keeps the link pinned to the top right, 2 pixels in from the right edge of the
                // tree's display area.
                linkLabel.Location = new Point(treeViewControlPanel.DisplayRectangle.Width - linkLabel.Width - 2, 0);
            }
        }

        /// <summary>
        /// Flips the stored state and applies it to the whole tree; the expand and collapse events
        /// this fires are then overridden by the SetExpandCollapseLink call that follows.
        /// </summary>
        private void linkLabel_Click(object sender, System.EventArgs e) 
        {
            _isExpandAll = !_isExpandAll;
            if (_isExpandAll)
            {
                treeViewControlPanel.ExpandAll();
            }
            else 
            {
                treeViewControlPanel.CollapseAll();
            }

            SetExpandCollapseLink(_isExpandAll);
        }

        /// <summary>
        /// The link auto-sizes, so its width changes with the text; the position is recomputed
        /// after the text is set so it stays right aligned.
        /// </summary>
        private void SetExpandCollapseLink(bool isExpandAll) 
        {
            if (isExpandAll)
            {
                linkLabel.Text = Resources.CollapseAll + " - ";
            }
            else
            {
                linkLabel.Text = Resources.ExpandAll + " + ";
            }
            linkLabel.Location = new Point(treeViewControlPanel.DisplayRectangle.Width - linkLabel.Width - 2, 0);
        }

        /// <summary>
        /// Recursively turns VisualItem elements into nodes of the given collection, starting at
        /// the reader's current node. An Items element makes the current node a folder and recurses
        /// into its child collection; the recursive call returns on the matching Items end tag and
        /// leaves the reader there, so the caller's next Read reaches the parent's own end tag.
        /// Attributes are read on the start tag, so node text is known before any child path is
        /// built.
        /// </summary>
        private void ReadXml(XmlReader xr, TreeNodeCollection nodes)
        {
            // Node and attribute table of the item most recently started at this level; after a
            // nested Items returns they still refer to the parent item, whose entry is stored at
            // its end tag.
            TreeNode node = null;
            Hashtable hasAttribute = null;
            do
            {
                if (xr.NodeType == XmlNodeType.Element)
                {

                    if (xr.Name == CONST_VISUALITEM)
                    {
                        node = new TreeNode();
                        hasAttribute = new Hashtable();
                        nodes.Add(node);
                        node.ImageKey = TreeNodeType.TreeViewBlank.ToString();
                        node.SelectedImageKey = TreeNodeType.TreeViewBlank.ToString();
                    }
                    else if (xr.Name == CONST_VISUALITEMS)
                    {
                        // Moves past the Items start tag so the recursive call begins at the first
                        // child content.
                        xr.Read();
                        node.ImageKey = TreeNodeType.TreeViewStyle.ToString();
                        node.SelectedImageKey = TreeNodeType.TreeViewStyle.ToString();
                        node.StateImageKey = TreeNodeType.Collapse.ToString();
                        ReadXml(xr, node.Nodes);
                    }

                    //Xml Property Resolution
                    if (xr.HasAttributes)
                    {
                        // Attributes that are not recognized are skipped, and the name attribute
                        // only sets the node text without going into the table.
                        while (xr.MoveToNextAttribute())
                        {
                            if (xr.Name == CONST_NAME)
                            {
                                node.Text = xr.Value;
                            }
                            else if (xr.Name == CONST_ELEMENTID)
                            {
                                hasAttribute.Add(CONST_ELEMENTID, xr.Value);
                            }
                            else if (xr.Name == CONST_CONTROLNAME)
                            {
                                hasAttribute.Add(CONST_CONTROLNAME, xr.Value);
                            }
                            else if (xr.Name == CONST_ELEMENTHIERARCHY)
                            {
                                hasAttribute.Add(CONST_ELEMENTHIERARCHY, xr.Value);
                            }
                            else if (xr.Name == CONST_BEFOREINVOKEEVENT)
                            {
                                hasAttribute.Add(CONST_BEFOREINVOKEEVENT, xr.Value);
                            }
                            else if (xr.Name == CONST_INVOKEEVENT)
                            {
                                hasAttribute.Add(CONST_INVOKEEVENT, xr.Value);
                            }
                            else if (xr.Name == CONST_AFTERINVOKEEVENT)
                            {
                                hasAttribute.Add(CONST_AFTERINVOKEEVENT, xr.Value);
                            }
                            else if (xr.Name == CONST_BEFOREINVOKEMETHOD)
                            {
                                hasAttribute.Add(CONST_BEFOREINVOKEMETHOD, xr.Value);
                            }
                            else if (xr.Name == CONST_INVOKEMETHOD)
                            {
                                hasAttribute.Add(CONST_INVOKEMETHOD, xr.Value);
                            }
                            else if (xr.Name == CONST_BEFOREINVOKEMETHODPARAMS)
                            {
                                hasAttribute.Add(CONST_BEFOREINVOKEMETHODPARAMS, xr.Value);
                            }
                            else if (xr.Name == CONST_INVOKEMETHODPARAMS)
                            {
                                hasAttribute.Add(CONST_INVOKEMETHODPARAMS, xr.Value);
                            }
                            else if (xr.Name == CONST_ELEMENTMETHOD)
                            {
                                hasAttribute.Add(CONST_ELEMENTMETHOD, xr.Value);
                            }
                            else if (xr.Name == CONST_ELEMENTMETHODPARAMS)
                            {
                                hasAttribute.Add(CONST_ELEMENTMETHODPARAMS, xr.Value);
                            }
                            else if (xr.Name == CONST_CALLBACK)
                            {
                                hasAttribute.Add(CONST_CALLBACK, xr.Value);
                            }
                            else if (xr.Name == CONST_CALLBACKTIMEOUT)
                            {
                                hasAttribute.Add(CONST_CALLBACKTIMEOUT, xr.Value);
                            }
                            else if (xr.Name == CONST_SELECTORFULLNAME)
                            {
                                hasAttribute.Add(CONST_SELECTORFULLNAME, xr.Value);
                            }
                            else if (xr.Name == CONST_AFTERINVOKEMETHOD)
                            {
                                hasAttribute.Add(CONST_AFTERINVOKEMETHOD, xr.Value);
                            }
                            else if (xr.Name == CONST_AFTERINVOKEMETHODPARAMS)
                            {
                                hasAttribute.Add(CONST_AFTERINVOKEMETHODPARAMS, xr.Value);
                            }
                            else if (xr.Name == CONST_PSEUDOCLASS)
                            {
                                hasAttribute.Add(CONST_PSEUDOCLASS, xr.Value);
                            }
                            else if (xr.Name == CONST_TAGNAME)
                            {
                                hasAttribute.Add(CONST_TAGNAME, xr.Value);
                            }
                            else if (xr.Name == CONST_ISGROUP)
                            {
                                hasAttribute.Add(CONST_ISGROUP, xr.Value);
                            }

                        }

                        // Moves back from the last attribute to the element itself, so the Name
                        // and IsEmptyElement checks below refer to the element rather than an
                        // attribute.
                        xr.MoveToElement();
                    }

                    // A self-closing VisualItem has no end tag, so its attributes must be stored
                    // here or they would be lost.
                    if (xr.Name == CONST_VISUALITEM && xr.IsEmptyElement && hasAttribute.Count > 0)
                    {
                        InterfaceInfos.Add(node.FullPath, hasAttribute);
                    }
                }
                else if (xr.NodeType == XmlNodeType.EndElement)
                {
                    // A VisualItem with content is stored at its end tag; for a folder item this
                    // happens after all its children have been stored.
                    if (xr.Name == CONST_VISUALITEM)
                    {
                        if (hasAttribute.Count > 0)
                        {
                            InterfaceInfos.Add(node.FullPath, hasAttribute);
                        }
                    }
                    else if (xr.Name == CONST_VISUALITEMS)
                    {
                        // End of this level's Items wrapper: hands control back to the parent
                        // level without reading further.
                        return;
                    }
                }
            } while (xr.Read());
        }

        /// <summary>
        /// Builds the HTML hierarchy page; unlike the control tree, this tree is enabled from the
        /// start.
        /// </summary>
        private void InitializeHtmlHierarchyPage()
        {
            C1DockingTabPage page = new C1DockingTabPage();
            page.Text = Resources.HtmlHierarchyTitle;
            page.Name = "foxy_htmlHierarchyPage";
            this.TabPages.Add(page);

            treeViewHtmlHierachy = new TreeViewWithFoldImages();
            treeViewHtmlHierachy.Dock = DockStyle.Fill;
            treeViewHtmlHierachy.AllowMultiSelect = false;
            treeViewHtmlHierachy.Enabled = true;
            treeViewHtmlHierachy.HideSelection = false;

            // Add event and Invock.
            treeViewHtmlHierachy.NodeMouseClick += new TreeNodeMouseClickEventHandler(treeViewHtmlHierachy_NodeMouseClick);

            page.Controls.Add(treeViewHtmlHierachy);
        }

        /// <summary>
        /// Adds one node per element and recurses into element children only, tagging each node
        /// with the DOM element so clicks and HighlightNode can map back. A leaf shows its full
        /// outer HTML; a parent shows its text up to the first '&gt;', e.g. &lt;div
        /// class="a"&gt;&lt;span&gt;x&lt;/span&gt;&lt;/div&gt; gives the node &lt;div class="a"&gt;
        /// with child &lt;span&gt;x&lt;/span&gt;.
        /// </summary>
        private void CreateHtmlNode(HtmlElement element, TreeNodeCollection nodes)
        {
            TreeNode node = new TreeNode();
            string outerHtml = element.OuterHtml;
            nodes.Add(node);
            node.Tag = element.DomElement;
            if (element.Children.Count == 0)
            {
                node.Text = outerHtml;
                node.ImageKey = TreeNodeType.TreeViewBlank.ToString();
                node.SelectedImageKey = TreeNodeType.TreeViewBlank.ToString();
                return;
            }

            int i = outerHtml.IndexOf('>');
            node.Text = outerHtml.Substring(0, i + 1);
            node.ImageKey = TreeNodeType.TreeViewStyle.ToString();
            node.SelectedImageKey = TreeNodeType.TreeViewStyle.ToString();
            node.StateImageKey = TreeNodeType.Collapse.ToString();

            foreach (HtmlElement childElement in element.Children)
            {
                CreateHtmlNode(childElement, node.Nodes);
            }
        }

        /// <summary>
        /// Searches depth first in preorder, selecting and focusing the first node whose tag equals
        /// the element; returns whether one was found, leaving the selection unchanged when none
        /// matches.
        /// </summary>
        private bool HighlightNode(IHTMLElement element, TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Tag.Equals(element))
                {
                    treeViewHtmlHierachy.SelectedNode = node;
                    treeViewHtmlHierachy.Select();
                    return true;
                }
                if (HighlightNode(element, node.Nodes))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region Event
        /// <summary>
        /// Builds the data table for a clicked item in two phases. First the item's own stored
        /// attributes are copied under capitalized keys; an element id, element method or group
        /// flag marks it as self-locating. Otherwise the path is walked upward, starting with the
        /// clicked node itself, to find a parent id, parent element method and element hierarchy.
        /// </summary>
        private void treeViewControlPanel_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e == null || e.Node == null)
                return;
            //Fill  Property Grid
            string currentNodeFullPath = e.Node.FullPath;
            string parentElementHierarchy = string.Empty;
            string controlName = string.Empty;
            bool findId = false;
            Hashtable dataTable = new Hashtable();
            // Items without an entry contribute nothing here and rely only on the ancestor walk
            // below.
            if (InterfaceInfos.Contains(currentNodeFullPath))
            {
                Hashtable curHashtable = InterfaceInfos[currentNodeFullPath] as Hashtable;

                if (curHashtable.Contains(CONST_ELEMENTID))
                {
                    dataTable.Add("ElementId", curHashtable[CONST_ELEMENTID]);
                    findId = true;
                }
                if (curHashtable.Contains(CONST_BEFOREINVOKEEVENT))
                {
                    dataTable.Add("BeforeInvokeEvent", curHashtable[CONST_BEFOREINVOKEEVENT]);
                }
                if (curHashtable.Contains(CONST_INVOKEEVENT))
                {
                    dataTable.Add("InvokeEvent", curHashtable[CONST_INVOKEEVENT]);
                }
                if (curHashtable.Contains(CONST_AFTERINVOKEEVENT))
                {
                    dataTable.Add("AfterInvokeEvent", curHashtable[CONST_AFTERINVOKEEVENT]);
                }
                if (curHashtable.Contains(CONST_BEFOREINVOKEMETHOD))
                {
                    dataTable.Add("BeforeInvokeMethod", curHashtable[CONST_BEFOREINVOKEMETHOD]);
                }
                if (curHashtable.Contains(CONST_INVOKEMETHOD))
                {
                    dataTable.Add("InvokeMethod", curHashtable[CONST_INVOKEMETHOD]);
                }
                if (curHashtable.Contains(CONST_BEFOREINVOKEMETHODPARAMS))
                {
                    dataTable.Add("BeforeInvokeMethodParams", curHashtable[CONST_BEFOREINVOKEMETHODPARAMS]);
                }
                if (curHashtable.Contains(CONST_INVOKEMETHODPARAMS))
                {
                    dataTable.Add("InvokeMethodParams", curHashtable[CONST_INVOKEMETHODPARAMS]);
                }
                if (curHashtable.Contains(CONST_ELEMENTMETHOD))
                {
                    dataTable.Add("ElementMethod", curHashtable[CONST_ELEMENTMETHOD]);
                    findId = true;
                }
                if (curHashtable.Contains(CONST_ELEMENTMETHODPARAMS))
                {
                    dataTable.Add("ElementMethodParams", curHashtable[CONST_ELEMENTMETHODPARAMS]);
                }
                if (curHashtable.Contains(CONST_CALLBACK))
                {
                    dataTable.Add("CallBack", curHashtable[CONST_CALLBACK]);
                }
                if (curHashtable.Contains(CONST_CALLBACKTIMEOUT))
                {
                    dataTable.Add("CallBackTimeOut", curHashtable[CONST_CALLBACKTIMEOUT]);
                }
                if (curHashtable.Contains(CONST_SELECTORFULLNAME))
                {
                    dataTable.Add("SelectorFullName", curHashtable[CONST_SELECTORFULLNAME]);
                }
                if (curHashtable.Contains(CONST_AFTERINVOKEMETHOD))
                {
                    dataTable.Add("AfterInvokeMethod", curHashtable[CONST_AFTERINVOKEMETHOD]);
                }
                if (curHashtable.Contains(CONST_AFTERINVOKEMETHODPARAMS))
                {
                    dataTable.Add("AfterInvokeMethodParams", curHashtable[CONST_AFTERINVOKEMETHODPARAMS]);
                }
                if (curHashtable.Contains(CONST_PSEUDOCLASS))
                {
                    dataTable.Add("PseudoClass", curHashtable[CONST_PSEUDOCLASS]);
                }
                if (curHashtable.Contains(CONST_TAGNAME))
                {
                    dataTable.Add("TagName", curHashtable[CONST_TAGNAME]);
                }
                if (curHashtable.Contains(CONST_ISGROUP))
                {
                    dataTable.Add("IsGroup", curHashtable[CONST_ISGROUP]);
                    findId = true;
                }
            }
            // Each pass checks the current path, then trims its last segment, e.g.
            // Root\Header\Cell, then Root\Header, then Root, then empty, which ends the loop.
            while (!findId && currentNodeFullPath.Length > 0)
            {
                if (InterfaceInfos.Contains(currentNodeFullPath))
                {
                    Hashtable curHashtable = InterfaceInfos[currentNodeFullPath] as Hashtable;
                    // A control name is remembered and applies to an element id found at this
                    // level or any level above, until a higher level sets another one.
                    if (curHashtable.Contains(CONST_CONTROLNAME))
                    {
                        controlName = curHashtable[CONST_CONTROLNAME].ToString();
                    }
                    if (curHashtable.Contains(CONST_ELEMENTID))
                    {
                        string curParentId = curHashtable[CONST_ELEMENTID].ToString();
                        if (controlName.Length > 0)
                        {
                            // Swaps the id's prefix for the control name, keeping everything from
                            // the first underscore: control name Grid and id C1Grid_header give
                            // Grid_header. The id must contain an underscore here, since IndexOf
                            // returns -1 otherwise and Remove throws ArgumentOutOfRangeException.
                            curParentId = string.Format("{0}{1}", controlName, curParentId.Remove(0, curParentId.IndexOf("_")));
                        }
                        dataTable.Add("ParentId", curParentId);
                        break;
                    }
                    else if (curHashtable.Contains(CONST_ELEMENTHIERARCHY))
                    {
                        // Hierarchy values are collected from the inside out and prepended, so
                        // parent b under grandparent a gives a.b.
                        if (parentElementHierarchy.Length == 0)
                        {
                            parentElementHierarchy = curHashtable[CONST_ELEMENTHIERARCHY].ToString();
                        }
                        else
                        {
                            parentElementHierarchy = string.Format("{0}.{1}", curHashtable[CONST_ELEMENTHIERARCHY], parentElementHierarchy);
                        }
                    }
                    else if (curHashtable.Contains(CONST_ELEMENTMETHOD))
                    {
                        // An ancestor located by an element method ends the walk, passing that
                        // method and any parameters on as the parent's.
                        if (curHashtable.Contains(CONST_ELEMENTMETHODPARAMS))
                        {
                            dataTable.Add("ParentElementMethodParams", curHashtable[CONST_ELEMENTMETHODPARAMS]);
                        }
                        dataTable.Add("ParentElementMethod", curHashtable[CONST_ELEMENTMETHOD]);
                        break;
                    }
                    // Trimming runs only for levels that have an entry; elementID and
                    // elementMethod levels have already left the loop through break.
                    if (currentNodeFullPath.Contains(e.Node.TreeView.PathSeparator))
                    {
                        currentNodeFullPath = currentNodeFullPath.Remove(currentNodeFullPath.LastIndexOf(e.Node.TreeView.PathSeparator));
                    }
                    else
                    {
                        currentNodeFullPath = string.Empty;
                    }
                }
                else
                {
                    if (currentNodeFullPath.Contains(e.Node.TreeView.PathSeparator))
                    {
                        currentNodeFullPath = currentNodeFullPath.Remove(currentNodeFullPath.LastIndexOf(e.Node.TreeView.PathSeparator));
                    }
                    else
                    {
                        currentNodeFullPath = string.Empty;
                    }
                }
            }
            if (parentElementHierarchy.Length > 0)
            {
                dataTable.Add("ElementHierarchy", parentElementHierarchy);
            }
            //Inocke Event
            ControlPanelNodeClickEventArgs prop = new ControlPanelNodeClickEventArgs(
                e.Node.FullPath.Replace('\\', '.'), PreInterfaceInfo, dataTable, (e.Node.Level == 0));
            OnControlPanelNodeClick(prop);
            // Stored after the event is raised, so handlers see the old table as the previous data
            // and this one becomes previous on the next click.
            PreInterfaceInfo = dataTable;
        }

        private void OnControlPanelNodeClick(ControlPanelNodeClickEventArgs e)
        {
            if (ControlPanelNodeClick != null)
            {
                ControlPanelNodeClick(this, e);
            }
        }

        private void OnHtmlElementClick(HtmlElementClickEventArgs e)
        {
            if (HtmlElementClick != null)
            {
                HtmlElementClick(this, e);
            }
        }

        /// <summary>
        /// Nodes whose tag is not a DOM element are ignored.
        /// </summary>
        private void treeViewHtmlHierachy_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node == null || !(e.Node.Tag is IHTMLElement))
            {
                return;
            }

            HtmlElementClickEventArgs arg = new HtmlElementClickEventArgs(e.Node.Tag as IHTMLElement);
            OnHtmlElementClick(arg);
        }
        #endregion

        #region Override
        /// <summary>
        /// Records each closing page once, before the base class handles the close, so ResetPanel
        /// can restore it later.
        /// </summary>
        protected override bool OnTabPageClosing(C1.Win.C1Command.TabPageCancelEventArgs e)
        {
            if (!_closedPages.Contains(e.TabPage))
            {
                _closedPages.Add(e.TabPage);
            }
            return base.OnTabPageClosing(e);
        }
        #endregion

        #region Public Members
        /// <summary>
        /// Empties the control tree, blanks the page caption and hides the link; the attribute
        /// table and previous-click data are left for CreateControlInterface to reset on the next
        /// load.
        /// </summary>
        public void Clear() 
        {
            treeViewControlPanel.Nodes.Clear();
            tabPage.Text = string.Empty;
            linkLabel.Visible = false;
            _isExpandAll = false;
        }

        public void EnableControlPanelTree(bool enabled)
        {
            treeViewControlPanel.Enabled = enabled;
            linkLabel.Enabled = enabled;
        }

        /// <summary>
        /// Loads the configuration for the named control and returns whether it loaded. An empty
        /// name clears the panel; otherwise the tables and tree are emptied before the file check,
        /// so a missing file shows an error and leaves an empty tree with the old caption.
        /// </summary>
        public bool CreateControlInterface(string controlName)
        {
            if (controlName.Equals(string.Empty))
            {
                Clear();
                return false;
            }

            InterfaceInfos.Clear();
            treeViewControlPanel.Nodes.Clear();
            // The file is the control name with an .xml extension inside the configured folder,
            // e.g. Grid gives Grid.xml.
            string curPath = string.Format("{0}\\{1}.xml", FoxyVSDHelper.ConfigFilePath, controlName);

            this.PreInterfaceInfo.Clear();
            if (!File.Exists(curPath))
            {
                System.Windows.Forms.MessageBox.Show(Resources.MsgConfigFileMissed, "Foxy for ASP.NET", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            tabPage.Text = controlName;
            _isExpandAll = false;
            linkLabel.Visible = true;
            // Resets the link to Expand all before loading, since the new tree starts collapsed.
            SetExpandCollapseLink(false);
            XmlReader xr = XmlReader.Create(curPath);
            // Skips the root and any other content up to the first VisualItem element, which is
            // where ReadXml expects to start; if there is none, the reader reaches the end and the
            // tree stays empty.
            while (xr.Read())
            {
                if ((xr.NodeType == XmlNodeType.Element) && (xr.Name == CONST_VISUALITEM))
                {
                    break;
                }
            }
            ReadXml(xr, treeViewControlPanel.Nodes);

            // Opens the top level; if items are only one level deep, the expand handler sees a
            // fully expanded tree and switches the link to Collapse all.
            foreach (TreeNode item in treeViewControlPanel.Nodes)
            {
                item.Expand();
            }

            return true;
        }

        /// <summary>
        /// Rebuilds the HTML tree from the body's parent, so the root element with both head and
        /// body appears; returns false and leaves the tree untouched when there is no document or
        /// body.
        /// </summary>
        public bool CreateHtmlHierarchy(HtmlDocument document)
        {
            if (document == null || document.Body == null)
            {
                return false;
            }

            treeViewHtmlHierachy.Nodes.Clear();

            CreateHtmlNode(document.Body.Parent, treeViewHtmlHierachy.Nodes);

            return true;
        }

        /// <summary>
        /// Selects the tree node tagged with the given element; does nothing when no node matches.
        /// </summary>
        public void HighlightNode(IHTMLElement element)
        {
            HighlightNode(element, treeViewHtmlHierachy.Nodes);
        }

        internal void ActivateHtmlHierarchy()
        {
            // Index 1 is the HTML hierarchy page as added in the constructor.
            this.SelectedIndex = 1;
        }

        internal void ClearHtmlHierarchy()
        {
            treeViewHtmlHierachy.Nodes.Clear();
        }

        /// <summary>
        /// Reinserts each page the user closed at the index given by its TabIndex, forgets them,
        /// shows the panel if hidden, and gives a zero-width parent the panel's default width of
        /// 220.
        /// </summary>
        internal void ResetPanel()
        {
            foreach (C1DockingTabPage hiddenTab in _closedPages)
            {
                TabPages.Insert((hiddenTab).TabIndex, hiddenTab);
            }
            _closedPages.Clear();

            if (!this.Visible)
                this.Show();
            
            if (this.Parent != null && this.Parent.Width == 0)
            {
                this.Parent.Width = 220;
            }
        }
        #endregion

        #region Overrides

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container; the trees and pages are disposed through the base
            // class as child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #endregion

        #region Component Designer generated code
        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
