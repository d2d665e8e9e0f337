/*
 * Shows visual-style folders as two trees inside a two-page C1TopicBar: one for the included
 * styles found under the default visual style folder, and one for custom styles the user builds.
 * Each tree level stands for a folder or file on disk: style, control, subfolder, file. Both trees
 * register their root names in FoxyVSDHelper.AbsolutePathsForVisualStyle, the shared map that
 * turns a node's FullPath into a physical path, and included roots are keyed with the Include_
 * prefix. Drag-drop, menu commands and clipboard pastes all copy into the custom tree through the
 * CreateVisualStyleNodeForCustomVisualStyles overloads, which copy folders, rewrite the style name
 * inside styles.css and add nodes. Rename and delete change the disk before the tree, and the host
 * learns of creations, changes and view requests through four events.
 */
#region Using Directives
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using ThemeBuilder.CustomControls;
using ThemeBuilder.Utilities;
using FileUtility = ThemeBuilder.Utilities.FileUtility;
using DateTime = System.DateTime;
using C1.Win.C1Command;
using ThemeBuilder.Views;
using ThemeBuilder.Properties;
using C1.Win.C1List;
#endregion

namespace ThemeBuilder.UserControls.Panels
{
    /// <summary>
    /// Needs a FoxyVSDOptions at construction, and the constructor loads both trees from the
    /// folders it names. Creation therefore fails with an exception when no default visual style
    /// folder is set.
    /// </summary>
    public class VisualStylePanel : System.Windows.Forms.UserControl
    {
        #region Private Variables
        /// <summary>
        /// Format for the name of a custom style cloned from an existing one. Style "Blue" becomes
        /// "Blue-Custom" before MakeUniqueName is applied.
        /// </summary>
        private const string CONST_NEWVSNAME_FROMEXISTINGVS_PREFIX_PATTERN = "{0}-Custom";
        /// <summary>
        /// Height of one topic page caption. OnSizeChanged reserves two of them (42 pixels) above
        /// the trees, and the page expand and collapse handlers use the same 42.
        /// </summary>
        private const int CONST_TOPICPAGE_CAPTIONHEIGHT = 21;

        /// <summary>
        /// Added in front of included style names when they are used as keys of
        /// AbsolutePathsForVisualStyle. This way an included style and a custom style with the same
        /// root text map to different folders. Code acting on the included tree adds the prefix
        /// before each lookup.
        /// </summary>
        private const string CONST_INCLUDE_VISUALSTYLE_PREFIX = "Include_";

        /// <summary>
        /// Supplies the default visual style folder, the working folder that new custom styles are
        /// copied into, and the custom styles to load at start.
        /// </summary>
        private FoxyVSDOptions _options;
        /// <summary>
        /// Cache behind DefaultVisualStylePath; an empty string means it has not been read yet.
        /// </summary>
        private string _defaultVisualStylePath = string.Empty;
        /// <summary>
        /// Pending clipboard operation. Copy and Cut set it, and a successful cut paste resets it
        /// to None. While it is None, CanPaste and QueryPaste disable pasting.
        /// </summary>
        private NodeAction _action;

        /// <summary>
        /// Maps a node's collapsed image key to the key shown while it is expanded. AddIconToNode
        /// looks up every key it assigns, so each of those keys needs an entry here.
        /// </summary>
        private Hashtable _expandedNodeImages = new Hashtable();
        /// <summary>
        /// The custom-tree node under the mouse at the last MouseUp, or null for empty space.
        /// Ctrl+V pastes onto it.
        /// </summary>
        private TreeNode _pasteNode;
            
        /// <summary>
        /// Result of CanPaste for the last spot that was right-clicked. QueryPaste reads it to
        /// enable or grey out the Paste item.
        /// </summary>
        private bool _canPaste = true;
        /// <summary>
        /// Whether the last Copy came from the included tree. Paste passes it on, so source paths
        /// are resolved with the Include_ prefix.
        /// </summary>
        private bool _fromIncludedVisualStyles = false;

        #endregion

        #region Event

        /// <summary>
        /// Raised after a custom style or control is renamed or deleted. It carries the old path
        /// and, for a whole style, the names of its control folders.
        /// </summary>
        internal event VisualStyleChangedEventHandler VisualStyleChanged;
        /// <summary>
        /// Raised after a control folder is placed in a custom style, with the style folder and the
        /// control name.
        /// </summary>
        internal event VisualStyleCreatedEventHandler VisualStyleCreated;
        /// <summary>
        /// Raised to ask the host to open a node in an editor view, with the node's tree path and a
        /// view mode.
        /// </summary>
        internal event ViewInFoxyVSDEventHandler ViewInFoxyVSD;
        /// <summary>
        /// Raised to ask the host to show a control in a browser, with the style name as caption
        /// and the control name.
        /// </summary>
        internal event ViewInBrowserEventHandler ViewInBrowser;

        #endregion

        #region Constructor Methods
        /// <summary>
        /// The image-key table must be filled before InitializeVisualStyles, because AddIconToNode
        /// reads it for expanded nodes while the trees load.
        /// </summary>
        public VisualStylePanel(FoxyVSDOptions options)
        {
            InitializeComponent();

            this._options = options;

            //Initialize Expanded Node
            _expandedNodeImages.Add(TreeNodeType.Close.ToString(), TreeNodeType.Open.ToString());
            // VisualStyle and CSSFile map to themselves. Those icons do not change on expansion,
            // but the lookup in AddIconToNode must still find a key.
            _expandedNodeImages.Add(TreeNodeType.VisualStyle.ToString(), TreeNodeType.VisualStyle.ToString());
            _expandedNodeImages.Add(TreeNodeType.Collapse.ToString(), TreeNodeType.Expand.ToString());
            _expandedNodeImages.Add(TreeNodeType.CSSFile.ToString(), TreeNodeType.CSSFile.ToString());

            //Initialize the eatured visual styles that been imported to the current Theme
            InitializeVisualStyles();
        }

        /// <summary>
        /// Reads the path from the options on first use and keeps it. While the options return an
        /// empty string, it is read again on each access, and InitializeIncludedVisualStyles treats
        /// empty as no included styles.
        /// </summary>
        private string DefaultVisualStylePath
        {
            get
            {
                if (this._defaultVisualStylePath.Equals(string.Empty))
                {
                    this._defaultVisualStylePath = this._options.DefaultVisualStylePath;
                }

                return this._defaultVisualStylePath;
            }
        }

        #endregion

        #region System Component Methods

        /// <summary>
        /// Modify The Visual Styles Name after Creating a new Visual Styles from Existing ones.
        /// </summary>      
        /// <param name="path"></param>
        /// <param name="oriVisualStyle"></param>
        /// <param name="curVisualStyle"></param>
        private void ModifyStyleNameInVisualStyleFile(string path, string oriVisualStyle, string curVisualStyle)
        {
            string content = File.ReadAllText(path, System.Text.Encoding.UTF8);
            // An empty stylesheet is left as it is and not rewritten.
            if (content.Equals(string.Empty))
            {
                return;
            }

            // A name already in lower case needs one replacement. Otherwise the exact name is
            // replaced and then its lower-case form. Renaming "Blue" to "Blue-Custom" thus turns
            // "Blue" into "Blue-Custom" and "blue" into "blue-custom". The replacement is plain
            // substring replacement, so any other text that contains the name changes too.
            if (oriVisualStyle.ToLower().Equals(oriVisualStyle))
            {
                content = content.Replace(oriVisualStyle, curVisualStyle);
            }
            else
            {
                content = content.Replace(oriVisualStyle, curVisualStyle).Replace(oriVisualStyle.ToLower(), curVisualStyle.ToLower());
            }

            // Writes the rewritten text back with the UTF-8 encoding it was read with.
            FileUtility.WriteAllText(path, content, System.Text.Encoding.UTF8);
        }

        /// <summary>
        /// Modify the Visual Styles Name after connecting All related file to new Visual Styles.
        /// </summary>     
        /// <param name="visualStylePath"></param>
        /// <param name="oldVisualStyle"></param>
        /// <param name="curVisualStyle"></param>
        private void ModifyAllStyleNameInVisualStyleFold(string visualStylePath, string oldVisualStyle, string curVisualStyle, ArrayList needModifiedControls)
        {
            DirectoryInfo dir = new DirectoryInfo(visualStylePath);
            // Each direct subfolder of the style folder counts as a control. With a list given,
            // only listed controls are rewritten; a null list means all of them.
            foreach (DirectoryInfo subDir in dir.GetDirectories())
            {
                if (needModifiedControls != null)
                {
                    if (!needModifiedControls.Contains(subDir.Name))
                    {
                        continue;
                    }
                }

                // Every selected control folder must hold styles.css. File.ReadAllText throws when
                // it is missing, and the exception reaches the caller.
                string filePath = string.Format("{0}\\{1}\\{2}", visualStylePath, subDir.Name, "styles.css");
                ModifyStyleNameInVisualStyleFile(filePath, oldVisualStyle, curVisualStyle);
            }
        }

        /// <summary>
        /// Check for duplicate VisualStyles before you drag and drop one VisualStyle into Custom
        /// treeView panel.
        /// </summary>
        /// <param name="fullPath"></param>
        /// <returns></returns>
        private bool IsNodeExistedInCustom(string fullPath, TreeNodeCollection nodes)
        {
            bool result = false;

            // Depth-first search comparing full tree paths, such as "Blue-Custom\Button", against
            // every node under the collection. The first match ends the search.
            foreach (TreeNode childNode in nodes)
            {
                if (childNode.FullPath.Equals(fullPath))
                {
                    return true;
                }

                if (childNode.Nodes.Count > 0)
                {
                    result = IsNodeExistedInCustom(fullPath, childNode.Nodes);

                    if (result)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Copy an image file into a folder of a custom style and add a node for it.
        /// </summary>
        /// <param name="oriFullPath"></param>
        /// <param name="desFullPath"></param>
        /// <param name="node"></param>
        private bool CreateImageNodeForCustomVisualStyles(string oriFullPath, string desFullPath, TreeNode node)
        {
            // Both arguments are tree paths, and their first segment must be a key of
            // AbsolutePathsForVisualStyle. The physical path is that key's folder joined with the
            // whole tree path: key folder R and "Mine\Button\Images" give R\Mine\Button\Images.
            string[] oriFullPathItems = oriFullPath.Split('\\');
            string[] desFullPathItems = desFullPath.Split('\\');

            if (oriFullPathItems.Length < 2 || !FoxyVSDHelper.AbsolutePathsForVisualStyle.Contains(oriFullPathItems[0])
                || desFullPath.Length < 2 || !FoxyVSDHelper.AbsolutePathsForVisualStyle.Contains(desFullPathItems[0]))
            {
                return false;
            }
            string oriFullPhysicalPath = string.Format("{0}\\{1}", FoxyVSDHelper.AbsolutePathsForVisualStyle[oriFullPathItems[0]], oriFullPath);
            string desFullPhysicalPath = string.Format("{0}\\{1}", FoxyVSDHelper.AbsolutePathsForVisualStyle[desFullPathItems[0]], desFullPath);

            FileInfo fi = new FileInfo(oriFullPhysicalPath);
            // A missing source file returns false, which makes Paste stop handling further
            // clipboard entries.
            if (!fi.Exists)
            {
                return false;
            }

            string name = fi.Name;

            string destination = string.Format("{0}\\{1}", desFullPhysicalPath, name);

            // Copying a file onto itself is refused.
            if (FileUtility.DirectoryPathsEqual(oriFullPhysicalPath, destination))
            {
                return false;
            }

            // If a file of that name already exists, the user may decline. Accepting deletes the
            // old node and its file through DeleteNode before the copy, so the folder node does
            // not end up with two children of that name.
            if (File.Exists(destination))
            {
                string messageBoxMsg = string.Format(Resources.MsgReplaceExistImage, name);
                if (MessageBox.Show(messageBoxMsg, "Foxy for ASP.NET", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                {
                    return false;
                }
                TreeNode replaceNode = this.GetNodeByPath(string.Format("{0}\\{1}", desFullPath, name));
                if (replaceNode != null)
                {
                    this.DeleteNode(replaceNode);
                }
            }

            FileUtility.CopyFile(oriFullPhysicalPath, destination);
            // The new leaf gets the CSSFile key, which is also what AddIconToNode gives files
            // below level 2.
            TreeNode imageNode = new TreeNode(name);
            imageNode.ImageKey = TreeNodeType.CSSFile.ToString();
            imageNode.SelectedImageKey = TreeNodeType.CSSFile.ToString();
            node.Nodes.Add(imageNode);

            return true;
        }

        /// <summary>
        /// Copies a whole style or one control into a freshly named custom style, using plain
        /// (non-included) root keys.
        /// </summary>
        private bool CreateVisualStyleNodeForCustomVisualStyles(string srcFullPath, TreeNodeCollection nodes)
        {
            return CreateVisualStyleNodeForCustomVisualStyles(srcFullPath, nodes, false);
        }

        private bool CreateVisualStyleNodeForCustomVisualStyles(string srcFullPath, TreeNodeCollection nodes, bool fromIncludedVisualStyles)
        {
            ArrayList childFullPaths = new ArrayList();
            string[] picathItems = srcFullPath.Split('\\');

            // The source is a tree path: one segment names a visual style, and two name a style
            // and one of its controls. For included-tree sources, the first segment gets the
            // Include_ prefix before the folder lookup.
            string prefix = fromIncludedVisualStyles ? CONST_INCLUDE_VISUALSTYLE_PREFIX + picathItems[0] : picathItems[0];

            // Returns false when the source root is not registered in AbsolutePathsForVisualStyle.
            if (picathItems.Length < 1 || !FoxyVSDHelper.AbsolutePathsForVisualStyle.Contains(prefix))
            {
                return false;
            }

            string visualStyle = picathItems[0];
            string fullPath = string.Format("{0}\\{1}", FoxyVSDHelper.AbsolutePathsForVisualStyle[prefix], visualStyle);
            // A style path selects every control subfolder of the style folder, while a control
            // path selects only that control. Deeper paths select nothing, so the method returns
            // false.
            if (picathItems.Length == 1)
            {
                DirectoryInfo dir = new DirectoryInfo(fullPath);
                foreach (DirectoryInfo subDir in dir.GetDirectories())
                {
                    childFullPaths.Add(string.Format("{0}\\{1}", fullPath, subDir.Name));
                }
            }
            else if (picathItems.Length == 2)
            {
                childFullPaths.Add(string.Format("{0}\\{1}", fullPath, picathItems[1]));
            }

            //We should avoid the visualstyle name duplicated
            string newVisualStyle = string.Format(CONST_NEWVSNAME_FROMEXISTINGVS_PREFIX_PATTERN, visualStyle);
            // Each call makes a new name, so dropping the included style "Blue" twice gives two
            // separate custom styles. The name is reserved in MakeUniqueNames at once, so later
            // calls cannot pick it again.
            visualStyle = FoxyVSDHelper.MakeUniqueNames.MakeUniqueName(newVisualStyle);
            FoxyVSDHelper.MakeUniqueNames.Add(visualStyle);

            bool result = false;
            // Every selected control is copied with the New action under the same new name. The
            // value returned is that of the last control only.
            foreach (string srcVisualStylePath in childFullPaths)
            {
                result = CreateVisualStyleNodeForCustomVisualStyles(srcVisualStylePath, visualStyle, nodes, CustomStyleAction.New);
            }

            return result;
        }

        private bool CreateVisualStyleNodeForCustomVisualStyles(string srcFullPath, string visualStyle, TreeNodeCollection nodes)
        {
            return CreateVisualStyleNodeForCustomVisualStyles(srcFullPath, visualStyle, nodes, false);
        }

        /// <summary>
        /// Adds one control to the custom style named visualStyle, creating the root if there is
        /// none. Drops and pastes onto a root node use it. The source must be exactly
        /// "style\control"; any other depth returns false.
        /// </summary>
        private bool CreateVisualStyleNodeForCustomVisualStyles(string srcFullPath, string visualStyle, TreeNodeCollection nodes, bool fromIncludedVisualStyles)
        {
            string[] picathItems = srcFullPath.Split('\\');

            string prefix = fromIncludedVisualStyles ? CONST_INCLUDE_VISUALSTYLE_PREFIX + picathItems[0] : picathItems[0];

            if (picathItems.Length != 2 || !FoxyVSDHelper.AbsolutePathsForVisualStyle.Contains(prefix))
            {
                return false;
            }

            // Turns the tree path into the physical source folder before the copy.
            string oriVisualStylePath = string.Format("{0}\\{1}", FoxyVSDHelper.AbsolutePathsForVisualStyle[prefix], srcFullPath);
            return CreateVisualStyleNodeForCustomVisualStyles(oriVisualStylePath, visualStyle, nodes, CustomStyleAction.New, true);
        }

        /// <summary>
        /// Entry for callers that already hold a physical source folder, such as
        /// CreateNewVisualStyleNode.
        /// </summary>
        private bool CreateVisualStyleNodeForCustomVisualStyles(string oriVisualStylePath, string visualStyle, TreeNodeCollection nodes, CustomStyleAction customStyleAction)
        {
            return CreateVisualStyleNodeForCustomVisualStyles(oriVisualStylePath, visualStyle, nodes, customStyleAction, false);
        }

        /// <summary>
        /// Core of every copy into the custom tree. It reads control name, style name and parent
        /// folder from the physical source path. With Open it uses the source in place; with any
        /// other action it copies into the working folder. Either way it then registers the style
        /// name and hangs the control's node under the root of that name.
        /// </summary>
        private bool CreateVisualStyleNodeForCustomVisualStyles(string oriVisualStylePath, string visualStyle, TreeNodeCollection nodes, CustomStyleAction customStyleAction, bool shouldThrowException)
        {
            Hashtable visualStyleInfos = Common.GetVisualStyleInfosByPath(oriVisualStylePath);
            string controlName = visualStyleInfos[VisualStyleInfo.ControlName] as string;
            string originalVisualStyleName = visualStyleInfos[VisualStyleInfo.VisualStyle] as string;
            string originalVisualStylesFolderPath = visualStyleInfos[VisualStyleInfo.VisualStyles] as string;

            string destination = string.Empty;
            string visualStylesFolderPath = originalVisualStylesFolderPath;

            #region if customStyleAction == CustomStyleAction.Open
            // Open keeps the files where they are. It only refuses, with a message, when a custom
            // style of that name already shows this control.
            if (customStyleAction == CustomStyleAction.Open)
            {
                if (FoxyVSDHelper.AbsolutePathsForVisualStyle.Contains(visualStyle))
                {
                    //已经存在一个自由设计的VisualStyles, 而导入的VisualStyle包含与这个VisualStyles相同的VisualStyle
                    //就会产生一个Conflict，此时要提出对话框
                    if (this.IsNodeExistedInCustom(string.Format("{0}\\{1}", visualStyle, controlName), nodes))
                    {
                        MessageBox.Show(string.Format(Resources.MsgVisualStyleOpend, controlName, visualStyle)
                           , "Foxy for ASP.NET", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return false;
                    }
                }

                // For Open, both the new node and the raised event point at the source folder
                // itself.
                destination = oriVisualStylePath;
            }
            #endregion
            #region Create new VisualStyle by copying exsting one.
            else//独立拷贝VisualStyle
            {
                ArrayList needModifiedControls = new ArrayList();
                ArrayList dependantChildPaths = FoxyVSDHelper.GetDependantChildControls(controlName);

                // Copies go under _options.VisualStylePath: style "Blue-Custom" and control
                // "Button" give VisualStylePath\Blue-Custom\Button.
                visualStylesFolderPath = this._options.VisualStylePath;

                destination = string.Format("{0}\\{1}\\{2}", visualStylesFolderPath, visualStyle, controlName);

                // Copying a folder onto itself returns false with nothing changed.
                if (FileUtility.DirectoryPathsEqual(oriVisualStylePath, destination))
                {
                    return false;
                }

                // An existing destination folder only prompts when the custom tree shows a node
                // for it. Replacing goes through DeleteNode, which deletes the folder and raises
                // VisualStyleChanged before the fresh copy. A folder without a node gets no
                // prompt.
                if (Directory.Exists(destination))
                {
                    //Remove this existed vs node from the custom list
                    TreeNode replaceNode = this.GetNodeByPath(string.Format("{0}\\{1}", visualStyle, controlName));

                    if (replaceNode != null)
                    {
                        string messageBoxMsg = string.Format(Resources.MsgVisualStyleExist, controlName, visualStyle);
                        if (MessageBox.Show(messageBoxMsg, "Foxy for ASP.NET", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                        {
                            return false;
                        }
                        this.DeleteNode(replaceNode);
                    }
                }
                //Copy all file to Workingfolder
                if (Directory.Exists(oriVisualStylePath))
                {
                    FileUtility.CopyDirectory(oriVisualStylePath, destination, true);
                }
                else
                {
                    return false;
                }

                // needModifiedControls collects the folders whose styles.css will carry the new
                // style name: the control itself and each dependant child copied now.
                needModifiedControls.Add(controlName);
                //Copy dependant child file to workingfolder
                foreach (string childPath in dependantChildPaths)
                {
                    string source = string.Format("{0}\\{1}\\{2}", originalVisualStylesFolderPath, originalVisualStyleName, childPath);
                    string dest = string.Format("{0}\\{1}\\{2}", visualStylesFolderPath, visualStyle, childPath);

                    // A dependant child control is copied only when the new style lacks it, so
                    // existing child folders keep their content and are not renamed again.
                    // Children are copied on disk only; no tree node is added for them.
                    if (!Directory.Exists(dest))
                    {
                        needModifiedControls.Add(childPath);
                        if (Directory.Exists(source))
                        {
                            FileUtility.CopyDirectory(source, dest, true);
                        }
                    }
                }

                //Copy dependant file to workingfolder
                ArrayList dependantFilePaths = FoxyVSDHelper.GetDependantFiles(controlName);
                // Each dependant file is copied at the same relative path, from the folder in
                // _defaultVisualStylePath to FoxyVSDHelper.VisualStyleWorkingPath.
                foreach (string dependantFilePath in dependantFilePaths)
                {
                    string source = string.Format("{0}\\{1}", this._defaultVisualStylePath, dependantFilePath);
                    string dest = string.Format("{0}\\{1}", FoxyVSDHelper.VisualStyleWorkingPath, dependantFilePath);
                    FileUtility.CopyFile(source, dest);
                }

                //Check visualstyle name
                //We neen to check if the new viusal style and the original visual style are the same
                if (!originalVisualStyleName.Equals(visualStyle))
                {
                    // Renaming runs only when the name changed. Copying "Blue" into "Blue-Custom"
                    // rewrites "Blue" in the styles.css of the control and of each newly copied
                    // child.
                    ModifyAllStyleNameInVisualStyleFold(string.Format("{0}\\{1}", visualStylesFolderPath, visualStyle), originalVisualStyleName, visualStyle, needModifiedControls);
                }
            }
            #endregion
            //Pass the visualStyle path to outer World

            OnVisualStyleCreated(new VisualStyleCreatedEventArgs(destination.Substring(0, destination.LastIndexOf("\\")), controlName));

            // The event above carries the style folder, which is the destination without its last
            // segment: VisualStylePath\Blue-Custom\Button gives VisualStylePath\Blue-Custom. The
            // style is then registered under its plain name, mapped to the folder holding it,
            // unless it is already known.
            if (!(FoxyVSDHelper.AbsolutePathsForVisualStyle.Contains(visualStyle)))
            {
                FoxyVSDHelper.AbsolutePathsForVisualStyle.Add(visualStyle, visualStylesFolderPath);
            }

            // GetChildNode builds the control node with its whole folder content below it.
            TreeNode childNode = GetChildNode(destination);

            // If a root with this text exists, the control joins it. Icons are refreshed for the
            // whole collection, because the new subtree has none yet.
            foreach (TreeNode node in nodes)
            {
                if (node.Text.Equals(visualStyle))
                {
                    //add thie child node to the parent node
                    node.Nodes.Add(childNode);

                    AddIconToNode(nodes);

                    return true;
                }
            }

            // Otherwise a new root is created to hold the control.
            TreeNode parentNode = new TreeNode(visualStyle);
            parentNode.Text = visualStyle;
            parentNode.Nodes.Add(childNode);

            nodes.Add(parentNode);

            AddIconToNode(nodes);

            return true;
        }

        /// <summary>
        /// Searches the custom tree only, by full tree path, and returns null when no node matches.
        /// </summary>
        private TreeNode GetNodeByPath(string fullPath)
        {
            TreeNode node = null;

            foreach (TreeNode childNode in this.treeViewCustomVisualStyles.Nodes)
            {
                node = GetNodeByPath(fullPath, childNode);
                if(node != null)
                {
                    return node;
                }
            }

            return null;
        }

        private TreeNode GetNodeByPath(string fullPath, TreeNode parentNode)
        {
            TreeNode node = null;

            foreach (TreeNode childNode in parentNode.Nodes)
            {
                if (childNode.FullPath.Equals(fullPath))
                {
                    return childNode;
                }

                // Descends only into nodes whose path starts the target. The test is textual, so
                // "Blue" is also entered when looking for "Blue-Custom\...", but the exact
                // FullPath comparison keeps the result right.
                if (fullPath.StartsWith(childNode.FullPath))
                {
                    node = this.GetNodeByPath(fullPath, childNode);
                    if (node != null)
                    {
                        return node;
                    }
                }
            }

            return null;
        }

        private void AddNodeToExistingNodes(TreeNode node, TreeNodeCollection nodes)
        {
            bool exist = false;
            foreach (TreeNode n in nodes)
            {
                if (node.Text.Equals(n.Text))
                {
                    exist = true;

                    foreach (TreeNode child in node.Nodes)
                    {
                        this.AddNodeToExistingNodes(child, n.Nodes);
                    }
                    continue;
                }
            }

            if (!exist)
            {
                nodes.Add(node);
            }
        }

        private TreeNode CreateParentTreeNode(ArrayList items, TreeNode childNode)
        {
            if (items.Count < 1)
            {
                return childNode;
            }

            TreeNode parentNode = new TreeNode();
            parentNode.Text = items[0].ToString();
            if (items.Count == 1)
            {
                parentNode.Nodes.Add(childNode);
                return parentNode;
            }

            items.RemoveAt(0);
            if (items.Count >= 1)
            {
                TreeNode parentTreeNode = CreateParentTreeNode(items, childNode);
                parentNode.Nodes.Add(parentTreeNode);
            }

            return parentNode;
        }

        /// <summary>
        /// Copies each listed control of a source style folder into the style named visualStyle,
        /// using the given action. The first control that fails stops the rest, and controls done
        /// before it stay copied.
        /// </summary>
        internal void CreateNewVisualStyleNode(string srcVisualStyle, string visualStyle, string srcVisualStylePath, ArrayList includedControls, CustomStyleAction styleAction)
        {
            foreach (string control in includedControls)
            {
                string srcVisualStyleFullPath = string.Format("{0}\\{1}", srcVisualStylePath, control);

                if (this.CreateVisualStyleNodeForCustomVisualStyles(srcVisualStyleFullPath, visualStyle, this.treeViewCustomVisualStyles.Nodes, styleAction) == false)
                {
                    break;
                }
            }

        }

        /// <summary>
        /// Get the child node from the file section in the workingVisualStyle path.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private TreeNode GetChildNode(string path)
        {
            //it doesn't cause any problem , just let it be :-)
            return GetChildNode(path, 1000);
        }

        /// <summary>
        /// Builds a node for a file or folder. A file gives a leaf named after it; a folder gives a
        /// node with subfolder nodes first, then file nodes. level limits depth: with 2, the top
        /// folder lists its subfolders, each of those lists its own subfolders as childless nodes
        /// plus its files, and nothing deeper is read. The one-argument overload passes 1000.
        /// </summary>
        private TreeNode GetChildNode(string path, int level)
        {
            TreeNode node = new TreeNode();
            if (File.Exists(path))
            {
                FileInfo file = new FileInfo(path);
                node.Text = file.Name;
                return node;
            }

            // An empty path gives a node with no text.
            if (path.Length < 1)
            {
                return node;
            }

            // A path that is neither a file nor an existing folder makes GetDirectories throw.
            DirectoryInfo fold = new DirectoryInfo(path);
            node.Text = fold.Name;

            // Empty folders and the depth limit both end the recursion with a childless node.
            if ((fold.GetDirectories().Length == 0 && fold.GetFiles().Length == 0) || level <= 0)
            {
                return node;
            }

            level--;

            foreach (DirectoryInfo subFold in fold.GetDirectories())
            {
                TreeNode fileNode = GetChildNode(string.Format("{0}\\{1}",path, subFold.Name), level);
                node.Nodes.Add(fileNode);
            }

            foreach (FileInfo subFile in fold.GetFiles())
            {
                TreeNode fileNode = new TreeNode();
                fileNode.Text = subFile.Name;
                node.Nodes.Add(fileNode);
            }

            return node;
        }

        /// <summary>
        /// Sets icons by depth. Level 0 roots get the Close folder key. Level 1 controls get
        /// VisualStyle. Level-2 nodes that have children or are not .css files get Close.
        /// Everything else, such as a .css at level 2 or any deeper node, gets CSSFile. Expanded
        /// nodes swap to their expanded key, and nodes with children get a Collapse or Expand state
        /// key. The method recurses, so one call on a tree's Nodes covers the whole tree.
        /// </summary>
        private void AddIconToNode(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Level == 0)
                {
                    //this is for Virtual path
                    node.ImageKey = TreeNodeType.Close.ToString();
                    node.SelectedImageKey = TreeNodeType.Close.ToString();
                }
                else if (node.Level == 1)
                {
                    //this is for VisualStyles
                    node.ImageKey = TreeNodeType.VisualStyle.ToString();
                    node.SelectedImageKey = TreeNodeType.VisualStyle.ToString();
                }
                else if (node.Level == 2 && (!node.Nodes.Count.Equals(0) || !node.Text.ToLower().EndsWith(".css")))
                {
                    node.ImageKey = TreeNodeType.Close.ToString();
                    node.SelectedImageKey = TreeNodeType.Close.ToString();
                }
                else
                {
                    node.ImageKey = TreeNodeType.CSSFile.ToString();
                    node.SelectedImageKey = TreeNodeType.CSSFile.ToString();
                }
                if (node.IsExpanded)
                {
                    node.ImageKey = _expandedNodeImages[node.ImageKey].ToString();
                    node.SelectedImageKey = _expandedNodeImages[node.SelectedImageKey].ToString();
                }
                if (node.Nodes.Count > 0)
                {
                    node.StateImageKey = TreeNodeType.Collapse.ToString();
                    if (node.IsExpanded)
                    {
                        node.StateImageKey = _expandedNodeImages[node.StateImageKey].ToString();
                    }

                    this.AddIconToNode(node.Nodes);
                }
            }
        }

        #endregion

        #region Initialization Methods
        /// <summary>
        /// Included styles load first. Both steps fill AbsolutePathsForVisualStyle, which the later
        /// copy, rename and delete code reads.
        /// </summary>
        private void InitializeVisualStyles()
        {
            this.InitializeIncludedVisualStyles();
            this.InitializeCustomVisualStyles();
        }

        private void InitializeIncludedVisualStyles()
        {
            this.treeViewIncludedVisualStyles.AllowMultiSelect = false;
            this.treeViewIncludedVisualStyles.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeViewIncludedVisualStyles_KeyDown);

            // A depth of 2 gives the default folder with style folders below it and controls below
            // those. The top node itself is not shown, and styles with no subfolders or files are
            // left out. Each style shown is registered as Include_ plus its name, mapped to the
            // default folder.
            if (!this.DefaultVisualStylePath.Equals(string.Empty))
            {
                TreeNode node = this.GetChildNode(this.DefaultVisualStylePath, 2);
                foreach (TreeNode visualStyleNode in node.Nodes)
                {
                    if (visualStyleNode.Nodes.Count > 0)
                    {
                        treeViewIncludedVisualStyles.Nodes.Add(visualStyleNode);
                        FoxyVSDHelper.AbsolutePathsForVisualStyle.Add(CONST_INCLUDE_VISUALSTYLE_PREFIX + visualStyleNode.Text, this.DefaultVisualStylePath);
                    }
                }

                AddIconToNode(treeViewIncludedVisualStyles.Nodes);
            }
            else
            {
                // Without a default folder this throws out of the constructor, so the panel cannot
                // be created.
                throw new Exception(Resources.MsgNoExsitingVisualStyles);
            }
        }

        private void InitializeCustomVisualStyles()
        {
            Dictionary<string, ArrayList> visualStyles = this._options.CustomVisualStyles;
            treeViewCustomVisualStyles.KeyDown += new KeyEventHandler(treeViewCustomVisualStyles_KeyDown);
            // Keys of CustomVisualStyles are style folders, and each existing one becomes a root
            // with its full content. A folder that does not exist is skipped without notice.
            foreach (string visualStylePath in visualStyles.Keys)
            {
                if (Directory.Exists(visualStylePath))
                {
                    TreeNode node = this.GetChildNode(visualStylePath);
                    ArrayList childPaths = visualStyles[visualStylePath];

                    // When a list is given, control children not named in it are removed. Walking
                    // backwards keeps the indexes still to visit valid after a removal. A null
                    // list keeps all children.
                    for (int index = node.Nodes.Count - 1; index >= 0 && childPaths != null; index--)
                    {
                        TreeNode childNode = node.Nodes[index];
                        if (!childPaths.Contains(childNode.Text))
                        {
                            node.Nodes.Remove(childNode);
                        }
                    }

                    treeViewCustomVisualStyles.Nodes.Add(node);

                    // The root is registered under its folder name, mapped to the parent folder.
                    // Joining that folder with the node's FullPath therefore gives back the style
                    // folder.
                    FoxyVSDHelper.AbsolutePathsForVisualStyle.Add(node.Text, visualStylePath.Substring(0, visualStylePath.LastIndexOf("\\")));
                }
            }

            this.AddIconToNode(this.treeViewCustomVisualStyles.Nodes);
        }

        #endregion

        #region C1TopicBar Methods
        private void c1TBVisualStyles_PageCollapsed(object sender, C1TopicBarPageEventArgs e)
        {
            // Page 0 holds the included tree and page 1 the custom tree. Collapsing page 0 hides
            // its tree and moves the custom tree up to just below the two captions.
            if (e.Page.Index == 0)
            {
                this.treeViewIncludedVisualStyles.Visible = false;
                this.treeViewCustomVisualStyles.Location = new Point(0, 42);
            }
            else if (e.Page.Index == 1)
            {
                this.treeViewCustomVisualStyles.Visible = false;
            }
        }

        private void c1TBVisualStyles_PageExpanded(object sender, C1TopicBarPageEventArgs e)
        {
            // Expanding page 0 puts the custom tree back below the included tree, with 42 standing
            // for the two caption heights.
            if (e.Page.Index == 0)
            {
                this.treeViewIncludedVisualStyles.Visible = true;
                this.treeViewCustomVisualStyles.Location = new Point(0, this.treeViewIncludedVisualStyles.Height + 42);
            }
            else if (e.Page.Index == 1)
            {
                this.treeViewCustomVisualStyles.Visible = true;
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            this.treeViewCustomVisualStyles.Width = this.Width;
            this.treeViewIncludedVisualStyles.Width = this.Width;

            // The height left after the two captions is split evenly between the trees, and the
            // custom tree gets any odd pixel. For a 442-pixel panel, remainingSpace is 400: each
            // tree is 200 high, the page padding is 100 at top and at bottom, and the custom tree
            // starts at 242, or at 42 when page 0 is collapsed.
            int remainingSpace = this.Height - (CONST_TOPICPAGE_CAPTIONHEIGHT * 2);

            // Both branches set the same size and padding. They differ only in which is applied
            // first, chosen by whether the topic bar is currently taller than the panel.
            if (((Control)this.c1TBVisualStyles).Size.Height > this.Height)
            {
                this.c1TBVisualStyles.PagePadding = new Padding(100, remainingSpace / 4, 100, remainingSpace / 2 - remainingSpace / 4);
                ((Control)this.c1TBVisualStyles).Size = this.Size;
            }
            else
            {
                ((Control)this.c1TBVisualStyles).Size = this.Size;
                this.c1TBVisualStyles.PagePadding = new Padding(100, remainingSpace / 4, 100, remainingSpace / 2 - remainingSpace / 4);
            }

            this.treeViewIncludedVisualStyles.Height = remainingSpace / 2;
            this.treeViewCustomVisualStyles.Height = remainingSpace - this.treeViewIncludedVisualStyles.Height;

            int customTreeViewY = remainingSpace / 2 + CONST_TOPICPAGE_CAPTIONHEIGHT * 2;
            if (this.c1TBVisualStyles.Pages[0].Collapsed)
            {
                customTreeViewY = CONST_TOPICPAGE_CAPTIONHEIGHT * 2;
            }

            this.treeViewCustomVisualStyles.Location = new Point(0, customTreeViewY);

            base.OnSizeChanged(e);
        }

        #endregion

        #region TreeView Methods

        private void treeViewIncludedVisualStyles_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Drags start only from the included tree, and they carry the TreeNode itself as data.
            this.DoDragDrop(e.Item, DragDropEffects.Move);
        }

        private void treeViewCustomVisualStyles_DragOver(object sender, DragEventArgs e)
        {
            Point pt = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));
            TreeNode node = ((TreeView)sender).GetNodeAt(pt);

            // A drop is allowed on empty space, which creates a new custom style, or on a root,
            // which adds to that style. Deeper nodes refuse the drop.
            if (node == null || node.Level == 0)
            {
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void treeViewCustomVisualStyles_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false))
            {
                TreeView treeView = sender as TreeView;
                Point pt = treeView.PointToClient(new Point(e.X, e.Y));
                TreeNode destinationNode = treeView.GetNodeAt(pt);

                // Repeats the DragOver rule, so a drop onto a node below the roots does nothing.
                if (destinationNode != null && destinationNode.Level > 0)
                {
                    return;
                }

                TreeNode sourceNode = (TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode");
                if (sourceNode == null)
                {
                    return;
                }

                // On empty space, the whole dragged style or control goes into a newly named
                // custom style. Dragged nodes come from the included tree, hence the true flag.
                if (destinationNode == null)
                {
                    //Add a new visual Style into the vs tree
                    CreateVisualStyleNodeForCustomVisualStyles(sourceNode.FullPath, treeView.Nodes, true);
                    return;
                }

                // On a root, the dragged path must be "style\control"; a dragged style root then
                // copies nothing.
                if (destinationNode.Level == 0)
                {
                    //Add a new Control into the vs tree
                    CreateVisualStyleNodeForCustomVisualStyles(sourceNode.FullPath, destinationNode.Text, treeView.Nodes, true);
                }
            }
        }

        private void treeViewIncludedVisualStyles_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // The included tree holds styles at level 0 and controls at level 1, and each
                // level has its own menu.
                if (e.Node.Level == 0)
                {
                    CreateContextMenuForIncludedVS_VisualStyle(e.Node.IsExpanded);
                }
                else if (e.Node.Level == 1)
                {
                    CreateContextMenuForIncludedVS_Control();
                }
            }
        }

        private void treeViewCustomVisualStyles_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // Paste availability for the clicked path is computed before the menu is built,
                // because QueryPaste reads _canPaste. Levels map to style, control, a .css file or
                // subfolder, and a file inside that subfolder.
                _canPaste = this.CanPaste(e.Node.FullPath);

                if (e.Node.Level == 0)
                {
                    this.CreateContextMenuForCustomVS_VisualStyle(e.Node.IsExpanded);
                }
                else if (e.Node.Level == 1)
                {
                    CreateContextMenuForCustomVS_Control(e.Node.IsExpanded);
                }
                else if (e.Node.Level == 2)
                {
                    if (e.Node.Nodes.Count == 0 && e.Node.Text.ToLower().EndsWith(".css"))
                    {
                        CreateContextMenuForCustomVS_CSSFile();
                    }
                    else
                    {
                        CreateContextMenuForCustomVS_ImagesFold(e.Node.IsExpanded);
                    }
                }
                else if (e.Node.Level == 3)
                {
                    CreateContextMenuForCustomVS_ImageFile();
                }
            }
        }

        /// <summary>
        /// Check if paste the copied nodes to target panel.
        /// </summary>
        /// <returns></returns>
        private bool CanPaste(string targetPath)
        {
            // The clipboard file-drop list holds tree paths written by Copy, not real files.
            // Pasting into the folder an entry came from is refused, unless the target is empty
            // space.
            if (_action == NodeAction.None) return false;

            StringCollection filters = Clipboard.GetFileDropList();

            bool value = true;
            string[] destinationPathItemArray = targetPath.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);

            // Outside that case, a style (one segment) fits only empty space, and a control (two
            // segments) fits empty space or a root. A file four segments deep fits a level-2
            // folder (three segments): "Blue\Button\Images\a.gif" may go onto
            // "Mine\Button\Images". value is reset for each entry, so the entry that breaks the
            // loop, or else the last one, decides.
            foreach (string filter in filters)
            {
                int index = filter.LastIndexOf('\\');
                string parentFullPath = index == -1 ? String.Empty : filter.Remove(index);
               
                if (parentFullPath.Equals(targetPath) && destinationPathItemArray.Length != 0)
                {
                    value = false;
                    break;
                }

                value = false;
                string[] pathItems = filter.Split(new char[] { '\\' });

                if (pathItems.Length == 1 && destinationPathItemArray.Length == 0)
                {
                    value = true;
                }
                else if (pathItems.Length == 2)
                {
                    if (destinationPathItemArray.Length == 0 || destinationPathItemArray.Length == 1)
                    {
                        value = true;
                    }
                }
                else if (pathItems.Length == 4 && destinationPathItemArray.Length == 3)
                {
                    value = true;
                }
            }

            return value;
        }

        private void treeViewCustomVisualStyles_MouseUp(object sender, MouseEventArgs e)
        {
            // Records the node under the mouse for Ctrl+V.
            this._pasteNode = this.treeViewCustomVisualStyles.GetNodeAt(e.Location);

            if (this._pasteNode == null && e.Button == MouseButtons.Right)
            {
                ((C1CommandMenu)this.c1CMVisualStyles).CommandLinks.Clear();
                // A right click on empty space shows a menu holding Paste alone, enabled when
                // CanPaste allows pasting at the top level.
                this._canPaste = this.CanPaste(String.Empty);
                ArrayList menuItems = new ArrayList();
                menuItems.Add(this.CreateDataForPasteItem(false));

                this.CreateContextMenu(menuItems);
            }
        }

        private void treeViewIncludedVisualStyles_MouseUp(object sender, MouseEventArgs e)
        {
            TreeNode node = this.treeViewIncludedVisualStyles.GetNodeAt(e.Location);
            // On empty space, the shared menu is emptied so nothing is offered there.
            if (node == null)
            {
                ((C1CommandMenu)this.c1CMVisualStyles).CommandLinks.Clear();
            }
        }

        private void treeViewCustomVisualStyles_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            if (e == null || e.Node == null || e.Node.TreeView == null)
            {
                return;
            }

            // Editing is switched off again, so the next edit needs Rename, F2 or a double click.
            e.Node.TreeView.LabelEdit = false;

            string path = e.Node.FullPath;
            string[] pathItems = path.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);

            if (pathItems.Length < 1)
            {
                return;
            }

            // A null label means the edit was cancelled. Nodes whose root is not a registered key
            // are left alone.
            if (e.Label == null || !FoxyVSDHelper.AbsolutePathsForVisualStyle.Contains(pathItems[0]))
            {
                return;
            }

            // An empty name is rejected and the old text is kept.
            if (e.Label == string.Empty)
            {
                e.CancelEdit = true;
                MessageBox.Show(Resources.MsgNeedName, "Foxy for ASP.NET", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // Only the last path segment changes. With root folder R, renaming
            // "Mine\Button\Images\a.gif" to "b.gif" moves R\Mine\Button\Images\a.gif to
            // R\Mine\Button\Images\b.gif.
            string prefix = pathItems[0];
            string fullPath = FoxyVSDHelper.AbsolutePathsForVisualStyle[prefix].ToString();
            string sourcePath = string.Format("{0}\\{1}", fullPath, path);
            string label = pathItems[pathItems.Length - 1];
            pathItems[pathItems.Length - 1] = e.Label;

            string destPath = string.Format("{0}\\{1}", fullPath, string.Join("\\", pathItems));

            // A folder already at the new path blocks the rename.
            if (Directory.Exists(destPath))
            {
                e.CancelEdit = true;
                MessageBox.Show(string.Format(Resources.MsgVisualStyleFileExist, e.Label), "Foxy for ASP.NET", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                return;
            }

            // The file or folder is renamed on disk before the tree takes the new text. If neither
            // exists, the edit is cancelled with a message.
            if (File.Exists(sourcePath))
            {
                FileUtility.RenameFile(sourcePath, destPath);
            }
            else if (Directory.Exists(sourcePath))
            {
                FileUtility.RenameFold(sourcePath, destPath);
            }
            else
            {
                MessageBox.Show(string.Format(Resources.MsgUnableRename, label, sourcePath), "Foxy for ASP.NET", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                e.CancelEdit = true;
                return;
            }

            //If first-level node changed, change visualstyle name at the same time.
            if (pathItems.Length == 1)
            {
                // A renamed root moves its registration and its reserved unique name to the new
                // label. It then lists the control folders of the renamed folder and raises
                // VisualStyleChanged with the old and new folders.
                FoxyVSDHelper.AbsolutePathsForVisualStyle.Remove(prefix);
                FoxyVSDHelper.AbsolutePathsForVisualStyle.Add(e.Label, fullPath);

                FoxyVSDHelper.MakeUniqueNames.Remove(prefix);
                FoxyVSDHelper.MakeUniqueNames.Add(e.Label);

                ArrayList needModifiedControls = new ArrayList();
                DirectoryInfo directory = new DirectoryInfo(destPath);
                foreach (DirectoryInfo subDir in directory.GetDirectories())
                {
                    needModifiedControls.Add(subDir.Name);
                }

                VisualStyleChangedEventArgs vsArgs = new VisualStyleChangedEventArgs(sourcePath, destPath, VisualStyleAction.Rename, needModifiedControls);
                OnVisualStyleChanged(vsArgs);
            }

            // Last, the old style name is replaced by the new label inside every control's
            // styles.css; the null list means all control folders.
            if (pathItems.Length == 1 && !prefix.Equals(e.Label))
            {
                string fullPathAfterEdited = string.Format("{0}\\{1}", fullPath, e.Label);
                ModifyAllStyleNameInVisualStyleFold(fullPathAfterEdited, prefix, e.Label, null);
            }
        }

        private void treeViewCustomVisualStyles_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Only roots (styles) and level-3 nodes (files inside a control's subfolder) may be
            // renamed.
            if (e == null || e.Node == null || (e.Node.Level != 0 && e.Node.Level != 3))
            {
                e.CancelEdit = true;
                e.Node.TreeView.LabelEdit = false;
            }
        }

        private void treeViewIncludedVisualStyles_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Double-clicking an included control opens it in Split view, with the same two true
            // flags that ViewinFoxyVSD passes for this tree.
            if (e.Node.Level == 1)
            {
                ViewInFoxyVSDEventArgs viewArgs = new ViewInFoxyVSDEventArgs(e.Node.FullPath, ViewMode.Split, true, true);
                OnViewInFoxyVSD(viewArgs);
            }
        }

        private void treeViewCustomVisualStyles_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Controls open in Split view, .css files in Code view, and level-3 files in Design
            // view.
            if (e.Node.Level == 1 || e.Node.Text.ToLower().EndsWith(".css") || e.Node.Level == 3)
            {
                ViewMode viewMode = ViewMode.Split;

                if (e.Node.Text.ToLower().EndsWith(".css"))
                {
                    viewMode = ViewMode.Code;
                }
                else if (e.Node.Level == 3)
                {
                    viewMode = ViewMode.Design;
                }

                ViewInFoxyVSDEventArgs viewArgs = new ViewInFoxyVSDEventArgs(e.Node.FullPath, viewMode);
                this.OnViewInFoxyVSD(viewArgs);
            }

            // LabelEdit is turned on for renamable nodes, so the tree's own editing can begin.
            // AfterLabelEdit turns it off again.
            if (e.Node.Level == 0 || e.Node.Level == 3)
            {
                e.Node.TreeView.LabelEdit = true;
            }
        }

        #endregion

        #region ContextMenu Methods
        /// <summary>
        /// Menu builders list items from top to bottom. The bool given to each item factory sets
        /// that item's Delimiter flag.
        /// </summary>
        private void CreateContextMenuForIncludedVS_VisualStyle(bool isExpanded)
        {
            ArrayList menuItems = new ArrayList();
            menuItems.Add(this.CreateDataForExpandItem(isExpanded, false));
            menuItems.Add(this.CreateDataForCopy2CustomItem(true));
            menuItems.Add(this.CreateDataForCopyItem(false));
            menuItems.Add(this.CreateDataForPropertiesItem(true));

            this.CreateContextMenu(menuItems);
        }

        /// <summary>
        /// Included controls can be viewed in either view, copied into a custom style, copied to
        /// the clipboard, or inspected.
        /// </summary>
        private void CreateContextMenuForIncludedVS_Control()
        {
            ArrayList menuItems = new ArrayList();
            menuItems.Add(this.CreateDataForViewinFoxyVSDItem(false));
            menuItems.Add(this.CreateDataForViewinBrowserItem(false));
            menuItems.Add(this.CreateDataForCopy2CustomItem(true));
            menuItems.Add(this.CreateDataForCopyItem(false));
            menuItems.Add(this.CreateDataForPropertiesItem(true));
            this.CreateContextMenu(menuItems);
        }

        /// <summary>
        /// Custom style roots add cut, paste, rename and delete to the included-style entries, and
        /// offer no view items.
        /// </summary>
        private void CreateContextMenuForCustomVS_VisualStyle(bool isExpanded)
        {
            ArrayList menuItems = new ArrayList();
            menuItems.Add(this.CreateDataForExpandItem(isExpanded, false));
            menuItems.Add(this.CreateDataForOpenFoldLocationItem(true));
            menuItems.Add(this.CreateDataForCutItem(true));
            menuItems.Add(this.CreateDataForCopyItem(false));
            menuItems.Add(this.CreateDataForPasteItem(false));
            menuItems.Add(this.CreateDataForRenameItem(false));
            menuItems.Add(this.CreateDataForDeleteItem(false));
            menuItems.Add(this.CreateDataForPropertiesItem(true));

            this.CreateContextMenu(menuItems);
        }

        /// <summary>
        /// Custom controls offer viewing, folder opening, cut, copy and delete, but no paste or
        /// rename.
        /// </summary>
        private void CreateContextMenuForCustomVS_Control(bool isExpanded)
        {
            ArrayList menuItems = new ArrayList();
            menuItems.Add(this.CreateDataForExpandItem(isExpanded, false));

            menuItems.Add(this.CreateDataForViewinFoxyVSDItem(true));
            menuItems.Add(this.CreateDataForViewinBrowserItem(false));
            menuItems.Add(this.CreateDataForOpenFoldLocationItem(false));
            menuItems.Add(this.CreateDataForCutItem(true));
            menuItems.Add(this.CreateDataForCopyItem(false));
            menuItems.Add(this.CreateDataForDeleteItem(false));
            menuItems.Add(this.CreateDataForPropertiesItem(true));
            this.CreateContextMenu(menuItems);
        }

        /// <summary>
        /// Level-2 folders are the only nodes below the roots whose menu offers Paste; image files
        /// go there.
        /// </summary>
        private void CreateContextMenuForCustomVS_ImagesFold(bool isExpanded)
        {
            ArrayList menuItems = new ArrayList();

            menuItems.Add(this.CreateDataForExpandItem(isExpanded, false));
            menuItems.Add(this.CreateDataForOpenFoldLocationItem(true));
            menuItems.Add(this.CreateDataForPasteItem(true));
            menuItems.Add(this.CreateDataForPropertiesItem(true));
            this.CreateContextMenu(menuItems);
        }

        /// <summary>
        /// A .css file offers only viewing and opening its folder.
        /// </summary>
        private void CreateContextMenuForCustomVS_CSSFile()
        {
            ArrayList menuItems = new ArrayList();
            menuItems.Add(this.CreateDataForViewinFoxyVSDItem(false));
            menuItems.Add(this.CreateDataForOpenFileLocationItem(false));

            this.CreateContextMenu(menuItems);
        }

        /// <summary>
        /// Level-3 files can be opened through Common.OpenFile, cut, copied, renamed and deleted.
        /// </summary>
        private void CreateContextMenuForCustomVS_ImageFile()
        {
            ArrayList menuItems = new ArrayList();
            menuItems.Add(this.CreateDataForViewinFoxyVSDItem(false));
            menuItems.Add(this.CreateDataForOpenFileLocationItem(false));
            menuItems.Add(this.CreateDataForEditImageItem(true));
            menuItems.Add(this.CreateDataForCutItem(false));
            menuItems.Add(this.CreateDataForCopyItem(false));
            menuItems.Add(this.CreateDataForRenameItem(false));
            menuItems.Add(this.CreateDataForDeleteItem(false));
            menuItems.Add(this.CreateDataForPropertiesItem(true));
            this.CreateContextMenu(menuItems);
        }

        /// <summary>
        /// Rebuilds the shared menu from item Hashtables with keys Text, ImageIndex and Click, plus
        /// optional CommandStateQuery and Delimiter. A new C1Command is created for each item on
        /// every call. An exception while building is swallowed, leaving the links added before it.
        /// </summary>
        private void CreateContextMenu(ArrayList menuItems)
        {
            try
            {
                ((C1CommandMenu)this.c1CMVisualStyles).CommandLinks.Clear();

                foreach (Hashtable items in menuItems)
                {
                    C1Command menuItem = this.c1CommandHolder1.CreateCommand();

                    menuItem.Text = items["Text"].ToString();
                    menuItem.ImageIndex = (int)items["ImageIndex"];
                    menuItem.Click += items["Click"] as ClickEventHandler;
                    if (items.ContainsKey("CommandStateQuery"))
                        menuItem.CommandStateQuery += items["CommandStateQuery"] as CommandStateQueryEventHandler;

                    C1CommandLink mneuItemLink = new C1CommandLink(menuItem);

                    if (items.ContainsKey("Delimiter"))
                    {
                        mneuItemLink.Delimiter = (bool)items["Delimiter"];
                    }

                    ((C1CommandMenu)this.c1CMVisualStyles).CommandLinks.Add(mneuItemLink);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Each factory returns one item Hashtable. ImageIndex points into imgListForContextMenu in
        /// designer order: 0 view in browser, 1 open file, 2 cut, 3 copy, 4 paste, 5 delete, 6
        /// properties.
        /// </summary>
        private Hashtable CreateDataForViewinFoxyVSDItem(bool delimiter)
        {
            Hashtable items = new Hashtable();
            items.Add("Text", Resources.MenuViewInFoxy);
            items.Add("ImageIndex", (int)0);
            items.Add("Click", new ClickEventHandler(this.ViewinFoxyVSD));

            if (delimiter)
            {
                items.Add("Delimiter", true);
            }

            return items;
        }

        private Hashtable CreateDataForViewinBrowserItem(bool delimiter)
        {
            Hashtable items = new Hashtable();
            items.Add("Text", Resources.MenuViewInBrowser);
            items.Add("ImageIndex", (int)0);
            items.Add("Click", new ClickEventHandler(this.ViewinBrowser));

            if (delimiter)
            {
                items.Add("Delimiter", true);
            }

            return items;
        }

        private object CreateDataForOpenFoldLocationItem(bool delimiter)
        {
            Hashtable items = new Hashtable();
            items.Add("Text", Resources.MenuOpenFoldLocation);
            items.Add("ImageIndex", (int)1);
            items.Add("Click", new ClickEventHandler(this.OpenFoldLocation));
            if (delimiter)
            {
                items.Add("Delimiter", true);
            }

            return items;
        }

        private object CreateDataForOpenFileLocationItem(bool delimiter)
        {
            Hashtable items = new Hashtable();
            items.Add("Text", Resources.MenuOpenFileLocation);
            items.Add("ImageIndex", (int)1);
            items.Add("Click", new ClickEventHandler(this.OpenFileLocation));
            if (delimiter)
            {
                items.Add("Delimiter", true);
            }

            return items;
        }

        private Hashtable CreateDataForExpandItem(bool isExpanded, bool delimiter)
        {
            Hashtable items = new Hashtable();
            items.Add("Text", isExpanded ? Resources.MenuCollapse : Resources.MenuExpand);
            items.Add("ImageIndex", (int)1);
            items.Add("Click", new ClickEventHandler(this.ToggleNode));

            if (delimiter)
            {
                items.Add("Delimiter", true);
            }

            return items;
        }

        private object CreateDataForEditImageItem(bool delimiter)
        {
            Hashtable items = new Hashtable();
            items.Add("Text", Resources.MenuEdit);
            items.Add("ImageIndex", (int)1);
            items.Add("Click", new ClickEventHandler(this.EditImage));
            if (delimiter)
            {
                items.Add("Delimiter", true);
            }

            return items;
        }

        private object CreateDataForCutItem(bool delimiter)
        {
            Hashtable items = new Hashtable();
            items.Add("Text", Resources.MenuCut);
            items.Add("ImageIndex", (int)2);
            items.Add("Click", new ClickEventHandler(this.Cut));

            if (delimiter)
            {
                items.Add("Delimiter", true);
            }

            return items;
        }

        private Hashtable CreateDataForCopy2CustomItem(bool delimiter)
        {
            Hashtable items = new Hashtable();
            items.Add("Text", Resources.MenuCopyToCustom);
            items.Add("ImageIndex", (int)3);
            items.Add("Click", new ClickEventHandler(this.CopytoCustom));

            if (delimiter)
            {
                items.Add("Delimiter", true);
            }

            return items;
        }

        private Hashtable CreateDataForCopyItem(bool delimiter)
        {
            Hashtable items = new Hashtable();
            items.Add("Text", Resources.MenuCopy);
            items.Add("ImageIndex", (int)3);
            items.Add("Click", new ClickEventHandler(this.Copy));

            if (delimiter)
            {
                items.Add("Delimiter", true);
            }

            return items;
        }

        private object CreateDataForPasteItem(bool delimiter)
        {
            Hashtable items = new Hashtable();
            items.Add("Text", Resources.MenuPaste);
            items.Add("ImageIndex", (int)4);
            items.Add("Click", new ClickEventHandler(this.Paste));

            // The state query lets Paste be greyed out when nothing is pending or the spot does
            // not fit.
            items.Add("CommandStateQuery", new CommandStateQueryEventHandler(this.QueryPaste));

            if (delimiter)
            {
                items.Add("Delimiter", true);
            }

            return items;
        }

        private object CreateDataForRenameItem(bool delimiter)
        {
            Hashtable items = new Hashtable();
            items.Add("Text", Resources.MenuRename);
            items.Add("ImageIndex", (int)-1);
            items.Add("Click", new ClickEventHandler(this.Rename));
            // Rename is enabled only while exactly one custom-tree node is selected, through
            // QueryRename.
            items.Add("CommandStateQuery", new CommandStateQueryEventHandler(this.QueryRename));

            if (delimiter)
            {
                items.Add("Delimiter", true);
            }

            return items;
        }

        private object CreateDataForDeleteItem(bool delimiter)
        {
            Hashtable items = new Hashtable();
            items.Add("Text", Resources.MenuDelete);
            items.Add("ImageIndex", (int)5);
            items.Add("Click", new ClickEventHandler(this.Delete));

            if (delimiter)
            {
                items.Add("Delimiter", true);
            }

            return items;
        }

        private Hashtable CreateDataForPropertiesItem(bool delimiter)
        {
            Hashtable items = new Hashtable();
            items.Add("Text", Resources.MenuProperties);
            items.Add("ImageIndex", (int)6);
            items.Add("Click", new ClickEventHandler(this.ShowProperties));

            if (delimiter)
            {
                items.Add("Delimiter", true);
            }

            return items;
        }

        /// <summary>
        /// Expand or Collapse the selected node in treeview.
        /// </summary>
        /// <param name="sender">selected node's contextInfo</param>
        /// <param name="e"></param>
        private void ToggleNode(object sender, ClickEventArgs e)
        {
            // ContextInfo.Source is the tree the menu was opened over, and the action applies to
            // its selected node.
            TreeView treeView = e.ContextInfo.Source as TreeView;
            if (treeView == null)
            {
                return;
            }

            treeView.SelectedNode.Toggle();
        }

        private void ViewinFoxyVSD(object sender, ClickEventArgs e)
        {
            TreeView treeView = e.ContextInfo.Source as TreeView;
            if (treeView == null)
            {
                return;
            }

            TreeNode node = treeView.SelectedNode;
            string sourcePath = node.FullPath;
            ViewMode viewMode = ViewMode.Split;
            // .css files open in Code view. Other leaves carrying the CSSFile icon, such as
            // images, open in Design view. Styles, controls and folders open in Split view.
            if (node.Text.ToLower().EndsWith(".css"))
            {
                viewMode = ViewMode.Code;
            }
            else
            {
                if (node.ImageKey.Equals(TreeNodeType.CSSFile.ToString()))
                {
                    viewMode = ViewMode.Design;
                }
            }

            // Both flags are true only when the menu came from the included tree.
            bool enableRefresh = treeView.Name.Equals(this.treeViewIncludedVisualStyles.Name);            
            ViewInFoxyVSDEventArgs viewArgs = new ViewInFoxyVSDEventArgs(sourcePath, viewMode, enableRefresh, treeView == this.treeViewIncludedVisualStyles);
            OnViewInFoxyVSD(viewArgs);
        }

        private void ViewinBrowser(object sender, ClickEventArgs e)
        {
            TreeView treeView = e.ContextInfo.Source as TreeView;
            if (treeView == null)
            {
                return;
            }


            // Sends the parent's text as the caption and the node's text as the path. From a
            // control node, these are the style and control names.
            string caption = treeView.SelectedNode.Parent.Text;
            string filePath = treeView.SelectedNode.Text;
            ViewInBrowserEventArgs viewArgs = new ViewInBrowserEventArgs(caption, filePath, treeView == this.treeViewIncludedVisualStyles);
            OnViewInBrowser(viewArgs);
        }

        private void OpenFoldLocation(object sender, ClickEventArgs e)
        {
            TreeView treeView = e.ContextInfo.Source as TreeView;
            if (treeView == null)
            {
                return;
            }

            try
            {
                string visualStyleFullPath = treeView.SelectedNode.FullPath;
                string prefix = string.Empty;

                // The first path segment is the registered root. A root node has no separator, so
                // its whole path is used. Included-tree roots are looked up with the Include_
                // prefix.
                if (visualStyleFullPath.IndexOf(treeView.PathSeparator) > 0)
                {
                    prefix = visualStyleFullPath.Substring(0, visualStyleFullPath.IndexOf(treeView.PathSeparator));
                }
                else
                {
                    prefix = visualStyleFullPath;
                }

                prefix = treeView == this.treeViewIncludedVisualStyles ? CONST_INCLUDE_VISUALSTYLE_PREFIX + prefix : prefix;

                string pathRoot = FoxyVSDHelper.AbsolutePathsForVisualStyle[prefix].ToString();
                string fullPath = string.Format("{0}\\{1}", pathRoot, visualStyleFullPath);
                DirectoryInfo directoryInfo = new DirectoryInfo(fullPath);

                // A missing folder is routed into the catch, which shows the common error message.
                if (directoryInfo.Exists)
                {
                    Common.StartExplorer(fullPath);
                }
                else
                {
                    throw new Exception();
                }
            }
            catch
            {
                MessageBox.Show(Resources.MsgCannotOpenVisualStyle, "Foxy for ASP.NET", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void OpenFileLocation(object sender, ClickEventArgs e)
        {
            TreeView treeView = e.ContextInfo.Source as TreeView;
            if (treeView == null)
            {
                return;
            }

            try
            {
                string visualStyleFullPath = treeView.SelectedNode.FullPath;
                // Expects a file node below its root, whose first path segment names the
                // registered root. Common.StartExplorer is given the folder that contains the
                // file.
                string prefix = visualStyleFullPath.Substring(0, visualStyleFullPath.IndexOf(treeView.PathSeparator));
                prefix = treeView == this.treeViewIncludedVisualStyles ? CONST_INCLUDE_VISUALSTYLE_PREFIX + prefix : prefix;

                string pathRoot = FoxyVSDHelper.AbsolutePathsForVisualStyle[prefix].ToString();
                string fullPath = string.Format("{0}\\{1}", pathRoot, visualStyleFullPath);
                if (File.Exists(fullPath))
                {
                    fullPath = System.IO.Path.GetDirectoryName(fullPath);
                    Common.StartExplorer(fullPath);
                }
                else
                {
                    throw new Exception();
                }
            }
            catch
            {
                MessageBox.Show(Resources.MsgCannotOpenFile, "Foxy for ASP.NET", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void EditImage(object sender, ClickEventArgs e)
        {
            TreeView treeView = e.ContextInfo.Source as TreeView;
            if (treeView == null)
            {
                return;
            }

            try
            {
                // Only the custom tree's image-file menu offers this, so the root is looked up
                // without the Include_ prefix.
                string visualStyleFullPath = treeView.SelectedNode.FullPath;
                string prefix = visualStyleFullPath.Substring(0, visualStyleFullPath.IndexOf(treeView.PathSeparator));
                string pathRoot = FoxyVSDHelper.AbsolutePathsForVisualStyle[prefix].ToString();
                string fullPath = string.Format("{0}\\{1}", pathRoot, visualStyleFullPath);
                if (File.Exists(fullPath))
                {
                    Common.OpenFile(fullPath);
                }
                else
                {
                    throw new Exception();
                }
            }
            catch
            {
                MessageBox.Show(Resources.MsgCannotEditImage, "Foxy for ASP.NET", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

        }

        /// <summary>
        /// Put the full paths of the selected nodes on the clipboard
        /// to use the CTRL+V stroke, and mark them to be moved.
        /// </summary>
        /// <param name="sender">selected node's contextInfo</param>
        /// <param name="e"></param>
        private void Cut(object sender, ClickEventArgs e)
        {
            TreeView treeView = e.ContextInfo.Source as TreeView;

            this.Cut(treeView as TreeViewWithFoldImages);
        }

        private void Cut(TreeViewWithFoldImages treeView)
        {
            // A cut is a copy whose pending action is Cut, so the next successful paste also
            // deletes the source node and its files.
            this.Copy(treeView);
            if (treeView == null)
            {
                return;
            }
            this._action = NodeAction.Cut;
        }

        private void CopytoCustom(object sender, ClickEventArgs e)
        {
            TreeView treeView = e.ContextInfo.Source as TreeView;
            if (treeView == null)
            {
                return;
            }

            // Copies the selected node into a new custom style at once, without the clipboard,
            // prefixing the root key when the source is the included tree.
            this.CreateVisualStyleNodeForCustomVisualStyles(treeView.SelectedNode.FullPath, this.treeViewCustomVisualStyles.Nodes, treeView == this.treeViewIncludedVisualStyles);
        }

        /// <summary>
        /// Put the full paths of the selected nodes on the clipboard
        /// to use the CTRL+V stroke.
        /// </summary>
        /// <param name="sender">selected node's contextInfo</param>
        /// <param name="e"></param>
        private void Copy(object sender, ClickEventArgs e)
        {
            TreeViewWithFoldImages treeView = e.ContextInfo.Source as TreeViewWithFoldImages;
            this.Copy(treeView);
        }

        private void Copy(TreeViewWithFoldImages treeView)
        {
            if (treeView == null)
            {
                return;
            }

            // Clipboard entries are the selected nodes' tree paths, such as "Blue\Button", stored
            // as a file-drop list. The source tree is remembered so Paste resolves the entries the
            // same way.
            StringCollection filters = new StringCollection();
            foreach (TreeNode node in treeView.SelectedNodes)
            {
                filters.Add(node.FullPath);
            }

            System.Windows.Forms.Clipboard.SetFileDropList(filters);

            _action = NodeAction.Copy;

            _fromIncludedVisualStyles = (treeView == treeViewIncludedVisualStyles);            
        }

        private void Paste(object sender, ClickEventArgs e)
        {
            TreeView treeView = e.ContextInfo.Source as TreeView;
            if (treeView == null)
            {
                return;
            }

            Point pt = treeView.PointToClient(e.ContextInfo.Location);
            // The target is the node under the point where the menu opened, or null for empty
            // space.
            TreeNode targetNode = treeView.GetNodeAt(pt);

            this.Paste(treeView, targetNode);
        }

        private void Paste(TreeView treeView, TreeNode targetNode)
        {
            if (treeView == null)
            {
                return;
            }

            StringCollection filters = Clipboard.GetFileDropList();
            try
            {
                // Each entry is dispatched by target: empty space takes styles and controls, a
                // root takes "style\control", and a level-2 folder takes four-segment file paths.
                // A file entry with no target is skipped. An entry that fits nothing or fails to
                // copy ends the whole paste, so later entries are not pasted.
                foreach (string filter in filters)
                {
                    int pathItemsLen = filter.Split(new char[] { '\\' }).Length;

                    bool pasted = false;
                    if (targetNode == null && pathItemsLen == 4)
                        continue;

                    if (targetNode == null)
                    {
                        pasted = this.CreateVisualStyleNodeForCustomVisualStyles(filter, treeView.Nodes, this._fromIncludedVisualStyles);
                    }
                    else if (targetNode.Level == 0 && pathItemsLen == 2)
                    {
                        pasted = this.CreateVisualStyleNodeForCustomVisualStyles(filter, targetNode.Text, treeView.Nodes, this._fromIncludedVisualStyles);
                    }
                    else if (targetNode.Level == 2 && pathItemsLen == 4)
                    {
                        pasted = this.CreateImageNodeForCustomVisualStyles(filter, targetNode.FullPath, targetNode);
                    }

                    if (!pasted)
                    {
                        return;
                    }

                    if (this._action == NodeAction.Cut)
                    {
                        #region Remove node for cut action
                        TreeNodeCollection childNodes = treeView.Nodes;
                        TreeNode parentFold = null;

                        // For a cut, the source is found by walking the entry's segments from the
                        // roots of this tree. For example, "Mine\Button" matches root Mine, then
                        // its child Button. That deepest matched node is deleted with its files,
                        // and the pending action drops to None.
                        string parentNames = filter;
                        while (!parentNames.Equals(string.Empty))
                        {
                            int index = parentNames.IndexOf('\\');
                            string parent = index == -1 ? parentNames : parentNames.Substring(0, index);
                            foreach (TreeNode parentNode in childNodes)
                            {
                                if (parentNode.Text == parent)
                                {
                                    childNodes = parentNode.Nodes;
                                    parentFold = parentNode;
                                    break;
                                }
                            }

                            parentNames = index == -1 ? string.Empty : parentNames.Substring(index + 1);
                        }

                        if (parentFold != null)
                        {
                            this.DeleteNode(parentFold);
                            _action = NodeAction.None;
                        }
                        #endregion
                    }
                }
            }
            catch
            {
                // Any exception during the paste shows one message and ends it.
                MessageBox.Show(Resources.MsgCannotPaste, "Foxy for ASP.NET", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void QueryPaste(object sender, CommandStateQueryEventArgs e)
        {
            // Paste needs a pending Copy or Cut and a target that the last CanPaste call accepted.
            e.Enabled = this._action != NodeAction.None && this._canPaste;
        }

        private void Rename(object sender, ClickEventArgs e)
        {
            TreeView treeView = e.ContextInfo.Source as TreeView;

            this.Rename(treeView);
        }

        private void Rename(TreeView treeView)
        {
            if (treeView == null)
            {
                return;
            }

            // Starts editing the selected node; BeforeLabelEdit still rejects nodes that cannot be
            // renamed.
            TreeNode node = treeView.SelectedNode;
            if (node != null)
            {
                treeView.LabelEdit = true;
                node.BeginEdit();
            }
        }

        private void QueryRename(object sender, CommandStateQueryEventArgs e)
        {
            // Rename is offered only when the custom tree has exactly one selected node.
            e.Enabled = this.treeViewCustomVisualStyles.SelectedNodes.Count == 1;
        }

        private void Delete(object sender, ClickEventArgs e)
        {
            TreeViewWithFoldImages treeView = e.ContextInfo.Source as TreeViewWithFoldImages;

            this.Delete(treeView);
        }

        private void Delete(TreeViewWithFoldImages treeView)
        {
            if (treeView == null)
            {
                return;
            }

            ArrayList nodes = treeView.SelectedNodes;

            if (nodes == null)
            {
                return;
            }

            // The selection is copied first, because the loop removes each deleted node from
            // SelectedNodes.
            ArrayList deleteNodes = new ArrayList(nodes);

            foreach (TreeNode node in deleteNodes)
            {
                this.DeleteNode(node);
                nodes.Remove(node);
            }
        }

        private void DeleteNode(TreeNode node)
        {
            // Deletes a node's file or folder, then the node itself. Nodes no longer in a tree, or
            // whose root is not a registered key, are ignored.
            if (node.TreeView == null)
            {
                return;
            }

            string path = node.FullPath;
            string[] pathItems = path.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);

            if (pathItems.Length < 1)
            {
                return;
            }

            if (!FoxyVSDHelper.AbsolutePathsForVisualStyle.Contains(pathItems[0]))
            {
                return;
            }

            try
            {

                string fullPath = string.Format("{0}\\{1}", FoxyVSDHelper.AbsolutePathsForVisualStyle[pathItems[0]], path);

                // Deleting a root unregisters its name and raises VisualStyleChanged with its
                // control folder names, read before the folder goes. Deleting a control raises the
                // event without a list, and deeper nodes raise nothing.
                if (pathItems.Length == 1)
                {
                    FoxyVSDHelper.AbsolutePathsForVisualStyle.Remove(pathItems[0]);
                    FoxyVSDHelper.MakeUniqueNames.Remove(pathItems[0]);
                    DirectoryInfo directory = new DirectoryInfo(fullPath);
                    ArrayList needModifiedControls = new ArrayList();
                    foreach (DirectoryInfo subDir in directory.GetDirectories())
                    {
                        needModifiedControls.Add(subDir.Name);
                    }

                    VisualStyleChangedEventArgs vsArgs = new VisualStyleChangedEventArgs(fullPath, string.Empty, VisualStyleAction.Delete, needModifiedControls);
                    OnVisualStyleChanged(vsArgs);
                }
                else if (pathItems.Length == 2)
                {
                    VisualStyleChangedEventArgs vsChangedArgs = new VisualStyleChangedEventArgs(fullPath, string.Empty, VisualStyleAction.Delete);
                    OnVisualStyleChanged(vsChangedArgs);
                }

                // A failure here shows a message and leaves the node in the tree, after any event
                // has already been raised.
                if (File.Exists(fullPath))
                {
                    FileUtility.DeleteFile(fullPath);
                }
                else if (Directory.Exists(fullPath))
                {
                    FileUtility.DeleteFolder(fullPath);
                }

                node.Remove();
            }
            catch
            {
                MessageBox.Show(Resources.MsgCannotFindVisualStyle, "Foxy for ASP.NET", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void ShowProperties(object sender, ClickEventArgs e)
        {
            TreeView treeView = e.ContextInfo.Source as TreeView;
            if (treeView == null)
            {
                return;
            }

            try
            {
                // Works like OpenFoldLocation but accepts files as well as folders, showing them
                // through Common.ShowFileProperties.
                string visualStyleFullPath = treeView.SelectedNode.FullPath;
                string prefix = string.Empty;

                if (visualStyleFullPath.IndexOf(treeView.PathSeparator) > 0)
                {
                    prefix = visualStyleFullPath.Substring(0, visualStyleFullPath.IndexOf(treeView.PathSeparator));
                }
                else
                {
                    prefix = visualStyleFullPath;
                }

                prefix = treeView == this.treeViewIncludedVisualStyles ? CONST_INCLUDE_VISUALSTYLE_PREFIX + prefix : prefix;

                string pathRoot = FoxyVSDHelper.AbsolutePathsForVisualStyle[prefix].ToString();
                string fullPath = string.Format("{0}\\{1}", pathRoot, visualStyleFullPath);
                DirectoryInfo directoryInfo = new DirectoryInfo(fullPath);

                if (directoryInfo.Exists || File.Exists(fullPath))
                {
                    Common.ShowFileProperties(fullPath);
                }
                else
                {
                    throw new Exception();
                }
            }
            catch
            {
                MessageBox.Show(Resources.MsgCannotShowProperty, "Foxy for ASP.NET", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        #endregion

        #region Events Control

        private void OnViewInFoxyVSD(ViewInFoxyVSDEventArgs eArgs)
        {
            // Each raiser calls its event only when a handler is attached.
            if (this.ViewInFoxyVSD != null)
                this.ViewInFoxyVSD(this, eArgs);

        }

        private void OnViewInBrowser(ViewInBrowserEventArgs eArgs)
        {
            if (this.ViewInBrowser != null)
                this.ViewInBrowser(this, eArgs);

        }

        private void OnVisualStyleCreated(VisualStyleCreatedEventArgs eArgs)
        {
            if (VisualStyleCreated != null)
                VisualStyleCreated(this, eArgs);
        }

        private void OnVisualStyleChanged(VisualStyleChangedEventArgs eArgs)
        {
            if (VisualStyleChanged != null)
                VisualStyleChanged(this, eArgs);
        }

        #endregion

        #region Key Events
        private void treeViewIncludedVisualStyles_KeyDown(object sender, KeyEventArgs e)
        {
            //Copy
            if (e.KeyCode == Keys.C && e.Control)
            {
                // Ctrl+C is the only shortcut on the included tree.
                Copy(sender as TreeViewWithFoldImages);
            }
        }

        private void treeViewCustomVisualStyles_KeyDown(object sender, KeyEventArgs e)
        {
            //Rename
            if (e.KeyCode == Keys.F2)
            {
                // Custom-tree shortcuts always act on the custom tree. Ctrl+V pastes onto the node
                // under the mouse at the last MouseUp, or at the top level when that was empty
                // space.
                Rename(this.treeViewCustomVisualStyles);
            }
            //Delete
            else if (e.KeyCode == Keys.Delete)
            {
                Delete(this.treeViewCustomVisualStyles);
            }
            else if (e.Control)
            {
                //Copy
                if (e.KeyCode == Keys.C)
                {
                    Copy(this.treeViewCustomVisualStyles);
                }
                //Paste
                else if (e.KeyCode == Keys.V)
                {
                    this.Paste(this.treeViewCustomVisualStyles, this._pasteNode);
                }
                //Cut
                else if (e.KeyCode == Keys.X)
                {
                    this.Cut(this.treeViewCustomVisualStyles);
                }
            }
        }

        private void treeViewCustomVisualStyles_Paint(object sender, PaintEventArgs e)
        {
            // When the custom tree is empty, it draws a framed hint centred across the panel's
            // width, inviting a drop.
            if (this.treeViewCustomVisualStyles.Nodes.Count == 0)
            {

                String text = Resources.DragHere;
                Font fnt = new Font("Segoe UI", 7.0f);
                SizeF size = e.Graphics.MeasureString(text, fnt);
                Rectangle rec = new Rectangle(2, 5, this.Width - 4, 44);
                e.Graphics.DrawRectangle(new Pen(Color.FromArgb(173, 209, 255), 1), rec);
                e.Graphics.DrawString(text, fnt, new SolidBrush(Color.FromArgb(139, 169, 215)), new PointF((this.Width - size.Width) / 2, 18));
            }
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Container for designer components that need disposing, such as the image list.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private C1TopicBar c1TBVisualStyles;
        private TreeViewWithFoldImages treeViewIncludedVisualStyles;
        private TreeViewWithFoldImages treeViewCustomVisualStyles;
        private C1ContextMenu c1CMVisualStyles;
        private C1CommandHolder c1CommandHolder1;
        private System.Windows.Forms.ImageList imgListForContextMenu;

        /// <summary>
        /// Disposes the designer container along with the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the two-page topic bar, the context menu shared by both trees, and the image list
        /// whose order the item factories index into. It also creates both trees and wires their
        /// events. Only the custom tree accepts drops, and only the included tree raises ItemDrag.
        /// The constructor calls this before loading the trees.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            C1TopicPage c1TopicPage1 = new C1TopicPage();
            C1TopicPage c1TopicPage2 = new C1TopicPage();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VisualStylePanel));
            this.c1TBVisualStyles = new C1TopicBar();
            this.c1CMVisualStyles = new C1ContextMenu();
            this.c1CommandHolder1 = new C1CommandHolder();
            this.imgListForContextMenu = new System.Windows.Forms.ImageList(this.components);
            this.treeViewCustomVisualStyles = new TreeViewWithFoldImages();
            this.treeViewIncludedVisualStyles = new TreeViewWithFoldImages();
            ((System.ComponentModel.ISupportInitialize)(this.c1TBVisualStyles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).BeginInit();
            this.SuspendLayout();
            // 
            // c1TBVisualStyles
            // 
            ((ScrollableControl)this.c1TBVisualStyles).AutoScrollMinSize = new System.Drawing.Size(0, 442);
            ((Control)this.c1TBVisualStyles).Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1TBVisualStyles.ImageList = null;
            ((Control)this.c1TBVisualStyles).Location = new System.Drawing.Point(0, 0);
            ((Control)this.c1TBVisualStyles).Name = "c1TBVisualStyles";
            ((Control)this.c1TBVisualStyles).Padding = new System.Windows.Forms.Padding(0);
            this.c1TBVisualStyles.PageOffset = 0;
            this.c1TBVisualStyles.PagePadding = new System.Windows.Forms.Padding(100);
            c1TopicPage1.ImageList = null;
            c1TopicPage1.Text = Resources.IncludedVisualStyleTitle;
            c1TopicPage2.ImageList = null;
            c1TopicPage2.Text = Resources.CustomVisualStyleTitle;
            this.c1TBVisualStyles.Pages.Add(c1TopicPage1);
            this.c1TBVisualStyles.Pages.Add(c1TopicPage2);
            ((Control)this.c1TBVisualStyles).Size = new System.Drawing.Size(191, 442);
            this.c1TBVisualStyles.VisualStyle = C1.Win.C1Command.VisualStyle.Custom;
            this.c1TBVisualStyles.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Blue;
            this.c1TBVisualStyles.PageCollapsed += new C1TopicBarPageEventHandler(this.c1TBVisualStyles_PageCollapsed);
            this.c1TBVisualStyles.PageExpanded += new C1TopicBarPageEventHandler(this.c1TBVisualStyles_PageExpanded);
            // 
            // c1CMVisualStyles
            // 
            ((C1Command)this.c1CMVisualStyles).Name = "c1CMVisualStyles";
            ((C1CommandMenu)this.c1CMVisualStyles).VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Blue;
            ((C1CommandMenu)this.c1CMVisualStyles).VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Blue;
            // 
            // c1CommandHolder1
            // 
            this.c1CommandHolder1.Commands.Add(this.c1CMVisualStyles);
            this.c1CommandHolder1.ImageList = this.imgListForContextMenu;
            this.c1CommandHolder1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.c1CommandHolder1.Owner = this;
            // 
            // imgListForContextMenu
            // 
            this.imgListForContextMenu.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListForContextMenu.ImageStream")));
            this.imgListForContextMenu.TransparentColor = System.Drawing.Color.Magenta;
            this.imgListForContextMenu.Images.SetKeyName(0, "viewinbrowser.gif");
            this.imgListForContextMenu.Images.SetKeyName(1, "openfile.gif");
            this.imgListForContextMenu.Images.SetKeyName(2, "cut.gif");
            this.imgListForContextMenu.Images.SetKeyName(3, "copy.gif");
            this.imgListForContextMenu.Images.SetKeyName(4, "paste.gif");
            this.imgListForContextMenu.Images.SetKeyName(5, "delete.gif");
            this.imgListForContextMenu.Images.SetKeyName(6, "properties.gif");
            // 
            // treeViewCustomVisualStyles
            // 
            this.treeViewCustomVisualStyles.AllowDrop = true;
            this.c1CommandHolder1.SetC1ContextMenu(this.treeViewCustomVisualStyles, this.c1CMVisualStyles);
            this.treeViewCustomVisualStyles.ImageIndex = 0;
            this.treeViewCustomVisualStyles.Location = new System.Drawing.Point(0, 241);
            this.treeViewCustomVisualStyles.Name = "treeViewCustomVisualStyles";
            this.treeViewCustomVisualStyles.SelectedImageKey = "ClosedFold";
            this.treeViewCustomVisualStyles.SelectedNodes = ((System.Collections.ArrayList)(resources.GetObject("treeViewCustomVisualStyles.SelectedNodes")));
            this.treeViewCustomVisualStyles.ShowLines = false;
            this.treeViewCustomVisualStyles.ShowPlusMinus = false;
            this.treeViewCustomVisualStyles.ShowRootLines = false;
            this.treeViewCustomVisualStyles.Size = new System.Drawing.Size(191, 201);
            this.treeViewCustomVisualStyles.TabIndex = 3;
            this.treeViewCustomVisualStyles.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewCustomVisualStyles_NodeMouseDoubleClick);
            this.treeViewCustomVisualStyles.Paint += new System.Windows.Forms.PaintEventHandler(this.treeViewCustomVisualStyles_Paint);
            this.treeViewCustomVisualStyles.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeViewCustomVisualStyles_AfterLabelEdit);
            this.treeViewCustomVisualStyles.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeViewCustomVisualStyles_MouseUp);
            this.treeViewCustomVisualStyles.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeViewCustomVisualStyles_DragDrop);
            this.treeViewCustomVisualStyles.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewCustomVisualStyles_NodeMouseClick);
            this.treeViewCustomVisualStyles.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeViewCustomVisualStyles_BeforeLabelEdit);
            this.treeViewCustomVisualStyles.DragOver += new System.Windows.Forms.DragEventHandler(this.treeViewCustomVisualStyles_DragOver);
            // 
            // treeViewIncludedVisualStyles
            // 
            this.c1CommandHolder1.SetC1ContextMenu(this.treeViewIncludedVisualStyles, this.c1CMVisualStyles);
            this.treeViewIncludedVisualStyles.ImageKey = "ClosedFold";
            this.treeViewIncludedVisualStyles.Location = new System.Drawing.Point(0, 20);
            this.treeViewIncludedVisualStyles.Name = "treeViewIncludedVisualStyles";
            this.treeViewIncludedVisualStyles.SelectedImageIndex = 0;
            this.treeViewIncludedVisualStyles.SelectedNodes = ((System.Collections.ArrayList)(resources.GetObject("treeViewIncludedVisualStyles.SelectedNodes")));
            this.treeViewIncludedVisualStyles.ShowLines = false;
            this.treeViewIncludedVisualStyles.ShowPlusMinus = false;
            this.treeViewIncludedVisualStyles.ShowRootLines = false;
            this.treeViewIncludedVisualStyles.Size = new System.Drawing.Size(191, 201);
            this.treeViewIncludedVisualStyles.TabIndex = 2;
            this.treeViewIncludedVisualStyles.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewIncludedVisualStyles_NodeMouseDoubleClick);
            this.treeViewIncludedVisualStyles.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeViewIncludedVisualStyles_MouseUp);
            this.treeViewIncludedVisualStyles.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewIncludedVisualStyles_NodeMouseClick);
            this.treeViewIncludedVisualStyles.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeViewIncludedVisualStyles_ItemDrag);
            // 
            // VisualStylePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeViewCustomVisualStyles);
            this.Controls.Add(this.treeViewIncludedVisualStyles);
            this.Controls.Add(this.c1TBVisualStyles);
            this.Name = "VisualStylePanel";
            this.Size = new System.Drawing.Size(191, 442);
            ((System.ComponentModel.ISupportInitialize)(this.c1TBVisualStyles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
