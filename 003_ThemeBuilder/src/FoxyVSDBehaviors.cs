/*
 * Runs the theme-editing workspace. It starts a local web server for preview pages, builds the
 * control, design and style-properties panels, and passes their events between one another. When a
 * node or element is picked, the matching element in the active split view is found from a
 * hashtable of interface keys. Its CSS rules are then shown in the CSS view and the properties
 * panel. Property edits come back through one handler that updates undo state and the code view,
 * and marks the style unsaved. Edits are made in a working folder and copied back to each style's
 * home folder on save. The Create...Panel methods must run before any panel event or menu action
 * reaches this class.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Windows.Forms;
using C1.Win.C1Command;
using ThemeBuilder.CssHelper;
using ThemeBuilder.CustomControls;
using ThemeBuilder.CustomControls.Panels;
using ThemeBuilder.Properties;
using ThemeBuilder.UserControls;
using ThemeBuilder.UserControls.Panels;
using ThemeBuilder.Utilities;
using ThemeBuilder.Views;
using mshtml;

namespace ThemeBuilder
{
    #region Delegates and Event Handlers

    #endregion

    /// <summary>
    /// One instance serves the whole editor. The constructor registers an application-wide message
    /// filter, so clicks in the preview document reach this instance as soon as it exists.
    /// </summary>
    internal class FoxyVSDBehaviors
    {
        #region Private Fields

        /// <summary>
        /// Added to a style name when the style comes from the included styles, so that lookups in
        /// the absolute-path table use a separate key for it. For example, "Blue" becomes
        /// "Include_Blue".
        /// </summary>
        private const string CONST_INCLUDE_VISUALSTYLE_PREFIX = "Include_";

        /// <summary>
        /// Handles the application menu actions. Its created and exported events are hooked in the
        /// constructor.
        /// </summary>
        private FoxyVSDAppMenuBehavior _appMenuBehavior = new FoxyVSDAppMenuBehavior();
        /// <summary>
        /// Holds the edits not yet copied back to a home folder. Each key is "style-control", such
        /// as "Blue-Button", and each value is a Pair of the style name and the control name. Save
        /// and SaveAll read the Pair, so they never need to split the key on the hyphen.
        /// </summary>
        private Hashtable _unSavedVisualStyles = new Hashtable();

        private FoxyVSDOptions _options;
        private Uri _url;

        /// <summary>
        /// Rules that match the selected element or selector. The setter wires each rule's
        /// PropertyChanged to cssProperties_PropertyChanged.
        /// </summary>
        private RuleStyleInfoCollection _curRuleStyleInfos;
        /// <summary>
        /// Rule collections inherited from ancestor elements. Each item is a
        /// RuleStyleInfoCollection, which cssProperties_PropertyChanged relies on when it casts.
        /// </summary>
        private ArrayList _curInheritableRuleStyleInfos;

        /// <summary>
        /// The last enabled state pushed to the control panel tree. It starts false, so the first
        /// request to enable always gets through SetControlPanelEnabled.
        /// </summary>
        private bool _enabled;
        /// <summary>
        /// When true, mouse moves draw inspector bounds, and the next document click selects that
        /// element and turns the inspector off again.
        /// </summary>
        private bool _enableDOMInspector;
        /// <summary>
        /// Starts true. Any control-panel node click sets it to false, and this class never sets it
        /// back. While it is false, property edits re-run the effective-style checks before the CSS
        /// view is updated.
        /// </summary>
        private bool _isFullRuleStyles = true;

        private ControlPanel controlPanel;
        private DesignPanel designPanel;
        private VisualStylePropertiesPanel visualStylePropertiesPanel;

        /// <summary>
        /// Tracks the element under the mouse in ActiveElement and raises DocumentClick on clicks
        /// in the preview document.
        /// </summary>
        private WebBrowserMessageFilter _messageFilter = new WebBrowserMessageFilter();
        /// <summary>
        /// Callback stored by ShowFilterPreview and called from ProcessedHSL after the edit is
        /// marked unsaved.
        /// </summary>
        private ProcessHSLDelegate processHSL;

        /// <summary>
        /// Becomes false when the user closes the start tab. ShowStartPage uses the pair of fields
        /// to put the tab back.
        /// </summary>
        private bool _isStartPageShowing = true;
        /// <summary>
        /// Keeps the closed start tab object so it can be inserted again later.
        /// </summary>
        private C1DockingTabPage _startPage;

        #endregion

        #region Constructor

        // Constructor
        public FoxyVSDBehaviors(FoxyVSDOptions options)
        {
            // Must be set before InitializeFoxyVSD, which reads VisualStylePath from these
            // options.
            this.FoxyVSDOptions = options;

            this.InitializeFoxyVSD();

            // Styles created or exported from the menu are passed on to the properties panel, or
            // copied to the export folder.
            AppMenuBehavior.VisualStyleCreated += new ThemeBuilder.Views.VisualStyleCreatedEventHandler(this.AppMenuBehavior_VisualStyleCreated);
            AppMenuBehavior.VisualStyleExported += new ThemeBuilder.Views.VisualStyleExportedEventHandler(this.AppMenuBehavior_VisualStyleExported);
            // Each tick retries DisplayElementStyle for a node whose element did not exist yet
            // when it was clicked.
            this.timer.Tick += new EventHandler(this.TimerTick);

            _messageFilter.DocumentClick += new WebBrowserMouseEventHandler(_messageFilter_DocumentClick);
            // Registered for the whole application, so every window message passes through the
            // filter before it is dispatched.
            System.Windows.Forms.Application.AddMessageFilter(_messageFilter);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Shared settings object that is read for paths and recent lists, and saved in Dispose.
        /// </summary>
        internal FoxyVSDOptions FoxyVSDOptions
        {
            get
            {
                return _options;
            }
            set
            {
                _options = value;
            }
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Default root of the style folders. A style listed in
        /// FoxyVSDHelper.AbsolutePathsForVisualStyle uses the path stored there instead.
        /// </summary>
        private string VisualStylePath
        {
            get
            {
                return this.FoxyVSDOptions.VisualStylePath;
            }
        }

        /// <summary>
        /// Null until CreateDesignPanel has run. Every Active... property below falls back to a
        /// neutral value in that case.
        /// </summary>
        internal SplitView ActiveSplitView
        {
            get
            {
                if (designPanel != null)
                {
                    return designPanel.SplitView;
                }

                return null;
            }
        }

        /// <summary>
        /// Empty when no split view is active. ActiveVisualStyleControlName then becomes just "-".
        /// </summary>
        private string ActiveVisualStyle
        {
            get
            {
                if (ActiveSplitView != null)
                {
                    return ActiveSplitView.VisualStyle;
                }

                return string.Empty;
            }
        }

        private string ActiveControlName
        {
            get
            {
                if (ActiveSplitView != null)
                {
                    return ActiveSplitView.ControlName;
                }

                return string.Empty;
            }
        }

        private ViewMode ActiveViewMode
        {
            get
            {
                if (ActiveSplitView != null)
                {
                    return ActiveSplitView.ViewMode;
                }

                return ViewMode.None;
            }
        }

        /// <summary>
        /// Reports read-only when there is no view. Code that enables the panel with
        /// !ActiveViewReadState therefore keeps it disabled without a view.
        /// </summary>
        private bool ActiveViewReadState
        {
            get
            {
                if (ActiveSplitView != null)
                {
                    return ActiveSplitView.ReadOnly;
                }

                return true;
            }
        }

        /// <summary>
        /// Uses the same key format as _unSavedVisualStyles. Style "Blue" with control "Button"
        /// gives "Blue-Button".
        /// </summary>
        private string ActiveVisualStyleControlName
        {
            get
            {
                return string.Format("{0}-{1}", ActiveVisualStyle, ActiveControlName);
            }
        }

        /// <summary>
        /// Rules of the current selection. The value must not be null, because the setter walks
        /// through it.
        /// </summary>
        private RuleStyleInfoCollection CurrentRuleStyleInfos
        {
            get
            {
                return _curRuleStyleInfos;
            }
            set
            {
                _curRuleStyleInfos = value;
                // Each item is unsubscribed before it is subscribed again, so an object that
                // appears in successive assignments still has only one handler, and one edit
                // raises only one update.
                for (int i = 0; i < value.Count; i++)
                {
                    CSSProperties p = value[i] as CSSProperties;
                    p.PropertyChanged -= new CSSPropertyChangedEventHandler(cssProperties_PropertyChanged);
                    p.PropertyChanged += new CSSPropertyChangedEventHandler(cssProperties_PropertyChanged);
                }
            }
        }

        private ArrayList CurrentInheritableRuleStyleInfos
        {
            get
            {
                return _curInheritableRuleStyleInfos;
            }
            set
            {
                _curInheritableRuleStyleInfos = value;
            }
        }

        /// <summary>
        /// Menu action helper. Replacing it does not move the handlers hooked in the constructor to
        /// the new object.
        /// </summary>
        internal FoxyVSDAppMenuBehavior AppMenuBehavior
        {
            get
            {
                return _appMenuBehavior;
            }
            set
            {
                _appMenuBehavior = value;
            }
        }

        /// <summary>
        /// Base address returned when the web server starts. Preview pages are reached as
        /// "{Url}/{style}-{control}.aspx".
        /// </summary>
        internal Uri Url
        {
            get
            {
                return _url;
            }
            set
            {
                _url = value;
            }
        }


        #endregion

        #region Methods

        /// <summary>
        /// Starts the preview server, then adds every existing style folder name to
        /// FoxyVSDHelper.MakeUniqueNames. If VisualStylePath does not exist, GetDirectories throws
        /// and construction fails.
        /// </summary>
        protected virtual void InitializeFoxyVSD()
        {
            this.StartWebServer();

            DirectoryInfo dir = new DirectoryInfo(VisualStylePath);

            foreach (DirectoryInfo visualStyleDir in dir.GetDirectories())
            {
                FoxyVSDHelper.MakeUniqueNames.Add(visualStyleDir.Name);
            }
        }

        /// <summary>
        /// Deletes the generated preview pages and the working copies, stops the server, disposes
        /// the properties panel and saves the options. Nothing is copied back here, so unsaved
        /// edits must be handled first, for example through CloseFoxy.
        /// </summary>
        protected internal virtual void Dispose()
        {
            DirectoryInfo di = new DirectoryInfo(FoxyVSDHelper.PagesPath);

            foreach (FileInfo fi in di.GetFiles())
            {
                // The comparison is exact and case-sensitive, so a file ending in ".ASPX" is kept.
                if (fi.Extension.Equals(".aspx"))
                {
                    FileUtility.DeleteFile(fi.FullName);
                }
            }

            // When the working folder is the style root itself, its subfolders are the real
            // styles, so this deletion is skipped.
            if (!FoxyVSDHelper.VisualStyleWorkingPath.Equals(this.VisualStylePath))
            {
                if (Directory.Exists(FoxyVSDHelper.VisualStyleWorkingPath))
                {
                    DirectoryInfo dir = new DirectoryInfo(FoxyVSDHelper.VisualStyleWorkingPath);

                    foreach (DirectoryInfo styleDir in dir.GetDirectories())
                    {
                        FileUtility.DeleteDirectory(styleDir.FullName);
                    }
                }
            }

            // Stopped after the files are removed and before the options are saved.
            WebServerHelper.StopWebServer();

            if (visualStylePropertiesPanel != null)
            {
                visualStylePropertiesPanel.Dispose();
            }

            this.FoxyVSDOptions.Save();
        }

        private void StartWebServer()
        {
            this.Url = WebServerHelper.StartWebServer();
        }

        /// <summary>
        /// Finds the page element that a control-panel node points at. The keys are checked in this
        /// order: ElementMethod, ElementId, ParentElementMethod followed by ElementHierarchy, and
        /// ParentId followed by ElementHierarchy. If none of these keys is present, the result is
        /// null. For example, {ParentId:"grid", ElementHierarchy:"0.2"} takes the element with id
        /// "grid", then its first child, then that child's third child.
        /// </summary>
        private HtmlElement GetElement(SplitView splitView, Hashtable interfaceInfo)
        {
            HtmlElement element = null;

            if (interfaceInfo.Contains("ElementMethod"))
            {
                return GetElementFromMethod(interfaceInfo, splitView);
            }

            if (interfaceInfo.Contains("ElementId"))
            {
                element = splitView.GetElementById(interfaceInfo["ElementId"].ToString());
            }
            else if (interfaceInfo.Contains("ParentElementMethod"))
            {
                // A small table built with the parent keys under the normal key names, so
                // GetElementFromMethod can be used for the parent as well.
                Hashtable parentElementInfo = new Hashtable(2);
                parentElementInfo["ElementMethod"] = interfaceInfo["ParentElementMethod"];
                parentElementInfo["ElementMethodParams"] = interfaceInfo["ParentElementMethodParams"];
                element = GetElementFromMethod(parentElementInfo, splitView);

                element = GetElementByHierarchy(interfaceInfo, element);

                return element;
            }
            else if (interfaceInfo.Contains("ParentId"))
            {
                element = splitView.GetElementById(interfaceInfo["ParentId"].ToString());
                element = GetElementByHierarchy(interfaceInfo, element);
            }

            return element;
        }

        /// <summary>
        /// Walks a dot-separated list of child indexes from the start element. A step is skipped
        /// when the current element has no children, so the element found so far is kept. A part
        /// that is not a number makes Convert.ToInt32 throw.
        /// </summary>
        private HtmlElement GetElementByHierarchy(Hashtable interfaceInfo, HtmlElement element)
        {

            if (interfaceInfo.Contains("ElementHierarchy"))
            {
                ArrayList hierarchy = new ArrayList(interfaceInfo["ElementHierarchy"].ToString().Split('.'));
                for (int j = 0; j < hierarchy.Count; j++)
                {
                    int index = Convert.ToInt32(hierarchy[j]);
                    // Children is read through TypeDescriptor, which looks up the property by name
                    // on the element object at run time.
                    HtmlElementCollection children = TypeDescriptor.GetProperties(element).Find("Children", true).GetValue(element) as HtmlElementCollection;

                    if (children.Count > 0)
                    {
                        element = children[index];
                    }
                }
            }
            return element;
        }

        /// <summary>
        /// Calls a page script method and keeps only the first returned item. That DOM element is
        /// mapped back to a managed HtmlElement through its sourceIndex in the document's All
        /// collection. An empty result, or a first item that is not an element, gives null.
        /// </summary>
        private HtmlElement GetElementFromMethod(Hashtable interfaceInfo, SplitView splitView)
        {
            ArrayList arr = splitView.InvokeMethod(interfaceInfo["ElementMethod"], interfaceInfo["ElementMethodParams"]);

            if (arr.Count > 0)
            {
                IHTMLElement element = arr[0] as IHTMLElement;

                if (element == null)
                {
                    return null;
                }

                return splitView.GetDocument().All[element.sourceIndex];
            }
            else
            {
                return null;
            }
        }

        private bool CreateControlInterface(string controlName)
        {
            return this.CreateControlInterface(controlName, false);
        }

        /// <summary>
        /// An empty control name clears the panel and returns false, which stops the callers from
        /// opening a view. For any other name, the enabled state is set even when building the
        /// interface fails.
        /// </summary>
        private bool CreateControlInterface(string controlName, bool enabled)
        {
            if (controlName.Equals(string.Empty))
            {
                controlPanel.Clear();
                return false;
            }

            bool result = controlPanel.CreateControlInterface(controlName);

            this.SetControlPanelEnabled(enabled);

            return result;
        }

        /// <summary>
        /// The control whose HTML hierarchy was built last. It changes only when a build succeeds,
        /// so a failed build is tried again on the next call.
        /// </summary>
        private string oldActiveControl = string.Empty;

        private void CreateHtmlHierarchy()
        {
            // The hierarchy is built only while the control panel's selected index is 1, and only
            // when the active control differs from the one built last.
            if (controlPanel.SelectedIndex == 1 && !oldActiveControl.Equals(ActiveControlName))
            {
                if (!ActiveControlName.Equals(string.Empty))
                {
                    if (this.ActiveSplitView == null)
                    {
                        return;
                    }

                    HtmlDocument doc = this.ActiveSplitView.GetDocument();
                    if (controlPanel.CreateHtmlHierarchy(doc))
                    {
                        oldActiveControl = this.ActiveControlName;
                    }
                }
            }
        }

        private void ClearHtmlHierarchy()
        {
            controlPanel.ClearHtmlHierarchy();
        }

        private void ShowInspectorBounds(IHTMLElement element)
        {
            if (this.ActiveSplitView == null)
            {
                return;
            }

            this.ActiveSplitView.ShowInspectorBounds(element);
        }

        /// <summary>
        /// Copies a style's working files back to its home folder. The home folder comes from the
        /// absolute-path table when the style is listed there, otherwise from VisualStylePath.
        /// Nothing is copied when home and working folder are the same. For example,
        /// working\Blue\Button is copied to home\Blue\Button, and each dependent child control
        /// folder is copied the same way.
        /// </summary>
        private void SaveTempVisualStyle2VisualStyle(string visualStyle, string controlName)
        {
            string curVisualStylePath = VisualStylePath;
            if (FoxyVSDHelper.AbsolutePathsForVisualStyle.Contains(visualStyle))
            {
                curVisualStylePath = FoxyVSDHelper.AbsolutePathsForVisualStyle[visualStyle].ToString();
            }

            if (!curVisualStylePath.Equals(FoxyVSDHelper.VisualStyleWorkingPath))
            {
                string sourcePath = string.Format(@"{0}\{1}\{2}", FoxyVSDHelper.VisualStyleWorkingPath, visualStyle, controlName);
                string destPath = string.Format(@"{0}\{1}\{2}", curVisualStylePath, visualStyle, controlName);

                FileUtility.CopyDirectory(sourcePath, destPath, true);

                foreach (string childControlName in FoxyVSDHelper.GetDependantChildControls(controlName))
                {
                    sourcePath = string.Format(@"{0}\{1}\{2}", FoxyVSDHelper.VisualStyleWorkingPath, visualStyle, childControlName);
                    destPath = string.Format(@"{0}\{1}\{2}", curVisualStylePath, visualStyle, childControlName);
                    FileUtility.CopyDirectory(sourcePath, destPath, true);
                }
            }
        }

        /// <summary>
        /// Copies one control's working folder to an explicit target, without child controls.
        /// Returns false when no working copy exists or when source and target are the same path,
        /// which lets the export handler fall back to the home folder.
        /// </summary>
        private bool SaveTempVisualStyle2VisualStyle(string visualStyle, string controlName, string desPath)
        {
            string sourcePath = string.Format(@"{0}\{1}\{2}", FoxyVSDHelper.VisualStyleWorkingPath, visualStyle, controlName);

            if (!Directory.Exists(sourcePath) || sourcePath.Equals(desPath))
            {
                return false;
            }

            FileUtility.CopyDirectory(sourcePath, desPath, true);

            return true;
        }

        internal void CreateVisualStyle()
        {
            this.AppMenuBehavior.CreateVisualStyle(this.FoxyVSDOptions);
        }

        internal void OpenVisualStyle()
        {
            this.AppMenuBehavior.OpenVisualStyle();
        }

        internal void ImportVisualStyle()
        {
            this.AppMenuBehavior.ImportVisualStyle();
        }

        internal void ExportVisualStyle()
        {
            this.AppMenuBehavior.ExportVisualStyle(this.FoxyVSDOptions);
        }

        internal void Save()
        {
            this.Save(ActiveVisualStyle, ActiveControlName);
        }

        /// <summary>
        /// Does nothing unless the pair is marked unsaved. The mark is removed only after the copy,
        /// so an exception during the copy leaves it set.
        /// </summary>
        internal void Save(string visualStyle, string controlName)
        {
            string realVisualStyle = string.Format("{0}-{1}", visualStyle, controlName);

            if (!_unSavedVisualStyles.Contains(realVisualStyle))
            {
                return;
            }

            this.SaveTempVisualStyle2VisualStyle(visualStyle, controlName);

            _unSavedVisualStyles.Remove(realVisualStyle);
        }

        /// <summary>
        /// Copies every unsaved pair and then clears the table. The table is not changed inside the
        /// loop, which keeps the enumeration of Keys valid.
        /// </summary>
        internal void SaveAll()
        {
            if (_unSavedVisualStyles.Count < 1)
            {
                return;
            }

            foreach (string realVisualStyle in _unSavedVisualStyles.Keys)
            {
                Pair p = _unSavedVisualStyles[realVisualStyle] as Pair;
                this.SaveTempVisualStyle2VisualStyle(p.First.ToString(), p.Second.ToString());
            }

            _unSavedVisualStyles.Clear();
        }

        internal void CloseActiveVisualStyle()
        {
            // Passes the selected tab to the design panel, whose close path raises TabPageClosing,
            // where unsaved edits are checked.
            this.designPanel.Close(designPanel.SelectedTab);
        }

        /// <summary>
        /// Returns false only when the user cancels. Yes saves everything first. Any other answer
        /// returns true with the edits left in the working folder, which Dispose later deletes.
        /// </summary>
        internal bool CloseFoxy()
        {
            bool result = true;

            if (_unSavedVisualStyles.Count > 0)
            {
                CloseConfirmDialog dialog = new CloseConfirmDialog();
                dialog.ShowDialog();

                if (dialog.DialogResult == DialogResult.Yes)
                {
                    this.SaveAll();
                }
                else if (dialog.DialogResult == DialogResult.Cancel)
                {
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// The three dialogs below are modeless and edit the passed CSSProperties object directly.
        /// </summary>
        internal void ShowBorderDialog(CSSProperties cssProperties)
        {
            BorderDialog borderDialog = new BorderDialog(cssProperties);
            borderDialog.Show();
        }

        internal void ShowMarginDialog(CSSProperties cssProperties)
        {
            MarginDialog marginDialog = new MarginDialog(cssProperties);
            marginDialog.Show();
        }

        internal void ShowPaddingDialog(CSSProperties cssProperties)
        {
            PaddingDialog paddingDialog = new PaddingDialog(cssProperties);
            paddingDialog.Show();
        }

        #endregion

        #region Events

        internal event ViewModeChangedEventHandler ViewModeChanged;
        internal event RuleSelectedEventHandler RuleSelected;
        internal event VisualStyleActivatedEventHandler VisualStyleActivated;
        internal event VisualStyleChangedEventHandler VisualStyleChanged;
        internal event EventHandler SelectionChanged;
        internal event EventHandler DOMInspectorStateChanged;
        internal event CSSPropertyChangedEventHandler CSSPropertyChanged;
        internal event RuleStyleEnableStateChangedEventHandler RuleStyleEnableStateChanged;

        /// <summary>
        /// The view mode is read when the event is raised, so it reflects any switch made just
        /// before.
        /// </summary>
        private void OnViewModeChanged()
        {
            if (this.ViewModeChanged != null)
            {
                ViewMode viewMode = this.ActiveViewMode;
                ViewModeChangedEventArgs eArgs = new ViewModeChangedEventArgs(viewMode);
                this.ViewModeChanged(this, eArgs);
            }
        }

        private void OnRuleSelected(RuleSelectedEventArgs eArgs)
        {
            if (this.RuleSelected != null)
            {
                this.RuleSelected(this, eArgs);
            }
        }

        private void OnVisualStyleActivated(VisualStyleActivatedEventArgs eArgs)
        {
            if (this.VisualStyleActivated != null)
            {
                this.VisualStyleActivated(this, eArgs);
            }
        }

        /// <summary>
        /// Passes on the design panel's original sender instead of this object.
        /// </summary>
        private void OnSelectionChanged(object sender, EventArgs e)
        {
            if (this.SelectionChanged != null)
            {
                this.SelectionChanged(sender, e);
            }
        }

        private void OnCssPropertyChanged(CSSPropertyChangedEventArgs e)
        {
            if (this.CSSPropertyChanged != null)
            {
                this.CSSPropertyChanged(this, e);
            }
        }

        #region Control Panel

        /// <summary>
        /// Each call builds a new panel and replaces the field. Only the panel built last is driven
        /// by this class.
        /// </summary>
        internal ControlPanel CreateControlPanel()
        {
            controlPanel = new ThemeBuilder.CustomControls.Panels.ControlPanel();
            controlPanel.ControlPanelNodeClick += new ControlPanelNodeClickEventHandler(this.controlPanel_ControlPanelNodeClick);
            controlPanel.HtmlElementClick += new HtmlElementClickEventHandler(controlPanel_HtmlElementClick);
            controlPanel.SelectedIndexChanged += new EventHandler(this.controlPanel_SelectedIndexChanged);

            return controlPanel;
        }

        #endregion

        #region Design Panel

        /// <summary>
        /// Hooks all design panel events and fills the start page's recent list from the options.
        /// </summary>
        internal DesignPanel CreateDesignPanel()
        {
            designPanel = new DesignPanel();
            designPanel.TabPageChanged += new EventHandler(this.designPanel_TabPageChanged);
            designPanel.TabPageClosing += new TabPageCancelEventHandler(designPanel_TabPageClosing);
            designPanel.TabPageClosed += new TabPageEventHandler(designPanel_TabPageClosed);
            designPanel.CanvasLoadCompleted += new CanvasLoadCompletedEventHandler(this.designPanel_CanvasLoadCompleted);
            designPanel.SelectionChanged += new EventHandler(this.OnSelectionChanged);
            designPanel.CssTextChanged += new EventHandler(designPanel_CssTextChanged);
            designPanel.StartPageAction += new StartPageActionEventHandler(designPanel_StartPageAction);
            designPanel.LinkClicked += new LinkLabelClickedEventHandler(designPanel_LinkClicked);
            designPanel.SelectedSelectorChanged += new SelectedSelectorChangedEventHandler(designPanel_SelectedSelectorChanged);
            designPanel.WebBrowserMouseMove += new WebBrowserMouseEventHandler(designPanel_WebBrowserMouseMove);
            designPanel.WebBrowserMouseLeave += new HtmlElementEventHandler(designPanel_WebBrowserMouseLeave);
            designPanel.UpdateRecentVisualStyles(this.FoxyVSDOptions.RecentVisualStyles);

            return designPanel;
        }

        #endregion

        #region Visual Style Properties Panel

        /// <summary>
        /// Hooks the properties panel events that open, preview, create, rename, delete and select
        /// styles.
        /// </summary>
        internal VisualStylePropertiesPanel CreateVisualStylePropertiesPanel()
        {
            visualStylePropertiesPanel = new VisualStylePropertiesPanel(this.FoxyVSDOptions);
            visualStylePropertiesPanel.ViewInBrowser += new ViewInBrowserEventHandler(this.visualStylePropertiesPanel_ViewInBrowser);
            visualStylePropertiesPanel.ViewInFoxyVSD += new ViewInFoxyVSDEventHandler(this.visualStylePropertiesPanel_ViewInFoxyVSD);
            visualStylePropertiesPanel.FoxyVisualStyleChanged += new VisualStyleChangedEventHandler(this.visualStylePropertiesPanel_VisualStyleChanged);
            visualStylePropertiesPanel.VisualStyleCreated += new ThemeBuilder.Views.VisualStyleCreatedEventHandler(visualStylePropertiesPanel_VisualStyleCreated);
            visualStylePropertiesPanel.RuleSelected += new RuleSelectedEventHandler(visualStylePropertiesPanel_RuleSelected);

            return visualStylePropertiesPanel;
        }

        #endregion

        #region Behaviors

        /// <summary>
        /// Design and Split views enable the control panel only for editable views. The Code view
        /// always disables it.
        /// </summary>
        internal void ShowDesignView()
        {
            designPanel.SwitchViewMode(ViewMode.Design);
            this.SetControlPanelEnabled(!this.ActiveViewReadState);
        }

        internal void ShowCodeView()
        {
            designPanel.SwitchViewMode(ViewMode.Code);
            this.SetControlPanelEnabled(false);
        }

        internal void ShowSplitView()
        {
            designPanel.SwitchViewMode(ViewMode.Split);
            this.SetControlPanelEnabled(!this.ActiveViewReadState);
        }

        #region ControlPanel

        /// <summary>
        /// Handles a click on a control-panel node. It stops any pending retry and ignores Code or
        /// empty views. It then leaves the previous node's state and prepares the new one. Next it
        /// either shows all styles for a control node, resolves a selector for a selector node, or
        /// finds the node's element and shows its styles. An element missing with a callback
        /// defined waits on the timer. A missing element without a callback or group flag shows a
        /// message.
        /// </summary>
        private void controlPanel_ControlPanelNodeClick(object sender, ControlPanelNodeClickEventArgs eArgs)
        {
            _isFullRuleStyles = false;

            if (timer.Enabled)
            {
                timer.Stop();
                timer.Enabled = false;
            }

            // -1 means no delay. Only the callback branch below sets a positive wait.
            int timeout = -1;

            if (this.ActiveViewMode == ViewMode.Code || this.ActiveViewMode == ViewMode.None)
            {
                return;
            }

            Hashtable curInterfaceInfo = eArgs.CurInterfaceInfo;
            SplitView splitView = this.ActiveSplitView;

            if (splitView == null)
            {
                return;
            }

            Hashtable preInterfaceInfo = eArgs.PreInterfaceInfo;
            HtmlElement preElement = this.GetElement(splitView, preInterfaceInfo);

            // The previous node's after-method and after-event run before the current node's
            // before-method, so the page leaves the old state before the new one is prepared.
            splitView.InvokeMethod(preInterfaceInfo["AfterInvokeMethod"], preInterfaceInfo["AfterInvokeMethodParams"]);
            splitView.InvokeEvent(preElement, preInterfaceInfo["AfterInvokeEvent"]);
            splitView.InvokeMethod(curInterfaceInfo["BeforeInvokeMethod"], curInterfaceInfo["BeforeInvokeMethodParams"]);

            //Update CSSView
            splitView.UpdateCSSViewText(eArgs.CurInterfaceNodePath);

            // A control node shows every style of the page instead of one element's rules.
            if (eArgs.IsControlNode)
            {
                this.FillCSSViewWithAllStyles(splitView);
                return;
            }

            if (curInterfaceInfo.Contains("SelectorFullName"))
            {
                string selectorFullName = curInterfaceInfo["SelectorFullName"] as string;
                if (selectorFullName != null)
                {
                    // The active style name replaces the {0} placeholder. For example,
                    // "div.{0}_header" with style "Blue" becomes "div.Blue_header".
                    selectorFullName = string.Format(selectorFullName, this.ActiveVisualStyle);
                }
                CurrentRuleStyleInfos = splitView.GetCSSStylesByFullSelectorName(selectorFullName);

                // A selector has no element and so no ancestors, so the inherited list is left
                // empty.
                splitView.FillCSSView(CurrentRuleStyleInfos, new ArrayList());

                this.ShowStyle();

                return;
            }

            HtmlElement curElement = this.GetElement(splitView, curInterfaceInfo);

            if (curElement == null)
            {
                string callback = curInterfaceInfo["CallBack"] as string;
                if (!string.IsNullOrEmpty(callback))
                {
                    string time = curInterfaceInfo["CallBackTimeOut"] as string;

                    // The wait defaults to 3000 ms. A CallBackTimeOut of "500" gives 500 ms, and a
                    // value that is not a number makes int.Parse throw.
                    timeout = 3000;

                    if (!string.IsNullOrEmpty(time))
                    {
                        timeout = int.Parse(time);
                    }
                }
                else if (!curInterfaceInfo.Contains("IsGroup"))
                {
                    MessageBox.Show(Resources.MsgNoElementFound);
                    return;
                }
            }

            if (timeout > 0)
            {
                if (!timer.Enabled)
                {
                    timer.Interval = timeout;
                    // The interface table travels in Tag, so TimerTick can hand it to
                    // DisplayElementStyle.
                    timer.Tag = curInterfaceInfo;
                    timer.Enabled = true;
                    timer.Start();
                }
                return;
            }

            this.DisplayElementStyle(curInterfaceInfo);
        }

        /// <summary>
        /// An element picked in the HTML hierarchy is outlined, and its rules are shown without a
        /// pseudo-class.
        /// </summary>
        private void controlPanel_HtmlElementClick(object sender, HtmlElementClickEventArgs eArgs)
        {
            if (eArgs == null || eArgs.Element == null)
            {
                return;
            }

            if (this.ActiveSplitView == null)
            {
                return;
            }

            this.ActiveSplitView.ShowInspectorBounds(eArgs.Element);
            this.GetCSSAndFillInCSSView(this.ActiveSplitView, eArgs.Element, null);
        }

        private void controlPanel_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.CreateHtmlHierarchy();
        }

        private void FillCSSViewWithAllStyles(SplitView splitView)
        {
            splitView.FillCSSView(true);
        }

        /// <summary>
        /// Looks up the element again, because on a timer tick it may exist by now. If it is still
        /// missing and the node is not a group, the method returns before the timer is stopped, so
        /// TimerTick tries again at the same interval until the element appears or another node
        /// click stops it.
        /// </summary>
        private void DisplayElementStyle(Hashtable curInterfaceInfo)
        {
            SplitView splitView = this.ActiveSplitView;

            if (splitView == null)
            {
                return;
            }

            HtmlElement curElement = this.GetElement(splitView, curInterfaceInfo);

            if (curElement == null && !curInterfaceInfo.Contains("IsGroup"))
            {
                return;
            }

            if (timer.Enabled)
            {
                timer.Stop();
                timer.Enabled = false;
            }

            // The node's InvokeMethod runs before the events and before the styles are read, so
            // the page is in the node's state when the CSS is gathered.
            splitView.InvokeMethod(curInterfaceInfo["InvokeMethod"], curInterfaceInfo["InvokeMethodParams"]);

            if (curElement == null)
            {
                // A group without an element clears both the view and the current rule
                // collections, so later property edits find nothing selected.
                splitView.ClearCSSView();

                if (CurrentRuleStyleInfos != null)
                {
                    CurrentRuleStyleInfos.Clear();
                }

                if (CurrentInheritableRuleStyleInfos != null)
                {
                    CurrentInheritableRuleStyleInfos.Clear();
                }
            }
            else
            {
                // BeforeInvokeEvent fires before InvokeEvent, for example to bring the element
                // into the state the node describes.
                splitView.InvokeEvent(curElement, curInterfaceInfo["BeforeInvokeEvent"]);
                splitView.InvokeEvent(curElement, curInterfaceInfo["InvokeEvent"]);

                if (curElement.DomElement == null)
                {
                    return;
                }

                // PseudoClass may be missing from the table, in which case null is passed.
                GetCSSAndFillInCSSView(splitView, curElement.DomElement as IHTMLElement, curInterfaceInfo["PseudoClass"]);
            }
        }

        /// <summary>
        /// Reads the element's rules for the given pseudo-class and takes a Clone of them. It then
        /// asks for the inherited ancestor rules, passing the effective CSS text of the element's
        /// own rules, and shows both lists. Assigning through the property connects every rule's
        /// change handler.
        /// </summary>
        private void GetCSSAndFillInCSSView(SplitView splitView, IHTMLElement curElement, object pesudoClass)
        {
            CurrentRuleStyleInfos = splitView.GetCSSStylesOnElement(curElement, pesudoClass).Clone();
            CurrentInheritableRuleStyleInfos = splitView.GetAllInheritableCSSStyles(curElement, CurrentRuleStyleInfos.GetTakeEffectCSSText());

            splitView.FillCSSView(CurrentRuleStyleInfos, CurrentInheritableRuleStyleInfos);

            this.ShowStyle();
        }

        /// <summary>
        /// Passes the current rules to the properties panel as a plain ArrayList. When there are
        /// none, the panel keeps its previous list.
        /// </summary>
        private void ShowStyle()
        {
            if (CurrentRuleStyleInfos.Count < 1)
            {
                return;
            }

            ArrayList list = new ArrayList();
            for (int i = 0; i < CurrentRuleStyleInfos.Count; i++)
            {
                list.Add(CurrentRuleStyleInfos[i]);
            }

            visualStylePropertiesPanel.RuleStyles = list;
        }

        #region Fix Bug Column-CSS Properties haven't been updated correctly

        /// <summary>
        /// A Windows Forms timer, so its Tick runs on the UI thread and can touch the panels and
        /// the browser directly.
        /// </summary>
        private Timer timer = new Timer();

        private void TimerTick(object sender, EventArgs e)
        {
            this.DisplayElementStyle(timer.Tag as Hashtable);
        }

        #endregion

        #endregion

        #region Design Panel

        #region Tab Page Event Handlers
        /// <summary>
        /// Does nothing when the state is unchanged, so listeners get RuleStyleEnableStateChanged
        /// only on a real change, together with the active view mode.
        /// </summary>
        private void SetControlPanelEnabled(bool enabled)
        {
            if (_enabled == enabled)
            {
                return;
            }

            _enabled = enabled;
            this.controlPanel.EnableControlPanelTree(enabled);
            if (this.RuleStyleEnableStateChanged != null)
            {
                this.RuleStyleEnableStateChanged(this, new RuleStyleEnabledStateChangedEventArgs(enabled, this.ActiveViewMode));
            }
        }

        /// <summary>
        /// A tab switch raises the view-mode event, then rebuilds the control interface for the new
        /// tab's control. The interface is disabled for read-only and Code views. The hierarchy is
        /// rebuilt, and the CSS selection is reset.
        /// </summary>
        private void designPanel_TabPageChanged(object sender, EventArgs e)
        {
            this.OnViewModeChanged();

            bool enabled = !this.ActiveViewReadState;

            if (enabled && this.ActiveViewMode == ViewMode.Code)
            {
                enabled = false;
            }

            this.CreateControlInterface(this.ActiveControlName, enabled);
            this.CreateHtmlHierarchy();
            this.ResetCSSProperties();
        }

        private void designPanel_TabPageClosing(object sender, TabPageCancelEventArgs e)
        {
            // The start tab is recognised by its title text. It is kept so it can be shown again,
            // and no unsaved check is done for it.
            if (e.TabPage.Text.Equals(Resources.StartTabPageTitle))
            {
                _startPage = e.TabPage;
                _isStartPageShowing = false;

                return;
            }

            // The check uses the key of the tab being closed, which need not be the active one.
            // Choosing No drops the unsaved mark without copying, so those
            // working-folder changes are not saved.
            SplitView closingView = e.TabPage as SplitView;
            // When the closing tab is not a split view, the active view's names are used instead.
            string closingVisualStyle = closingView != null ? closingView.VisualStyle : this.ActiveVisualStyle;
            string closingControlName = closingView != null ? closingView.ControlName : this.ActiveControlName;
            string closingKey = string.Format("{0}-{1}", closingVisualStyle, closingControlName);
            if (_unSavedVisualStyles.Contains(closingKey))
            {
                CloseConfirmDialog dialog = new CloseConfirmDialog();
                dialog.ShowDialog();

                if (dialog.DialogResult == DialogResult.Yes)
                {
                    this.Save(closingVisualStyle, closingControlName);
                }
                else if (dialog.DialogResult == DialogResult.Cancel)
                {
                    e.Cancel = true;
                }
                else
                {
                    _unSavedVisualStyles.Remove(closingKey);
                }
            }
        }

        /// <summary>
        /// Disables the control panel once no tab is left, or only the start tab.
        /// </summary>
        private void designPanel_TabPageClosed(object sender, TabPageEventArgs e)
        {
            if (designPanel.TabPages.Count == 0 || (designPanel.TabPages.Count == 1 && designPanel.TabPages[0].Text.Equals(Resources.StartTabPageTitle)))
            {
                this.SetControlPanelEnabled(false);
            }
            this.ResetCSSProperties();
        }

        /// <summary>
        /// Clears the properties panel and empties both current collections. The setter loop does
        /// nothing for an empty collection. The active view then shows all styles, and the change
        /// event is raised with true.
        /// </summary>
        private void ResetCSSProperties()
        {
            visualStylePropertiesPanel.ResetCSSPropertyPanel();

            this.CurrentInheritableRuleStyleInfos = new ArrayList();
            this.CurrentRuleStyleInfos = new RuleStyleInfoCollection();

            if (this.ActiveSplitView != null)
            {
                this.FillCSSViewWithAllStyles(this.ActiveSplitView);
            }

            this.OnCssPropertyChanged(new CSSPropertyChangedEventArgs(true));
        }

        private void designPanel_LinkClicked(object sender, LinkLabelClickedEventArgs e)
        {
            // The code view jumps to the clicked selector. SameSelectorCount picks which
            // occurrence is meant when the same selector appears more than once.
            designPanel.SwitchViewMode(ViewMode.Code, e.RealSelector, e.SameSelectorCount);
            this.OnViewModeChanged();
        }

        private void designPanel_SelectedSelectorChanged(object sender, SelectedSelectorChangedEventArgs eArgs)
        {
            // -1 means no selector is selected, and the properties panel keeps its selection.
            if (eArgs.SelectorIndex == -1)
            {
                return;
            }

            visualStylePropertiesPanel.SelectSelector(eArgs.SelectorIndex);
        }

        /// <summary>
        /// When a page finishes loading, an editable view enables the panel and builds the
        /// hierarchy, and a read-only view clears it. All styles are shown either way.
        /// </summary>
        private void designPanel_CanvasLoadCompleted(object sender, CanvasLoadCompletedEventArgs e)
        {
            if (controlPanel != null)
            {
                if (!this.ActiveViewReadState)
                {
                    this.SetControlPanelEnabled(true);
                    this.CreateHtmlHierarchy();
                }
                else
                {
                    this.ClearHtmlHierarchy();
                }
            }

            if (this.ActiveSplitView != null)
            {
                this.FillCSSViewWithAllStyles(this.ActiveSplitView);
            }
        }

        #endregion

        #region Dom Inspector

        /// <summary>
        /// Always records the element under the mouse for the message filter, except near the edges
        /// described below. Inspector bounds are drawn only while the inspector is on.
        /// </summary>
        private void designPanel_WebBrowserMouseMove(object sender, WebBrowserMouseEventArgs e)
        {
            IHTMLElement curElement = e.Element;

            if (curElement == null)
            {
                return;
            }

            if (!_enableDOMInspector)
            {
                // On the html element, a point beyond its offset size clears the active element.
                if (e.Element.tagName.ToLower().Equals("html"))
                {
                    if (e.Event.MousePosition.X > e.Element.offsetWidth ||
                        e.Event.MousePosition.Y > e.Element.offsetHeight)
                    {
                        _messageFilter.ActiveElement = null;
                        return;
                    }
                }
                else if (e.Element.tagName.ToLower().Equals("body"))
                {
                    // On the body, the last 16 pixels of the width and height count as outside.
                    // For example, with offsetWidth 800, X 790 is past 784 and clears the active
                    // element.
                    if (e.Event.MousePosition.X > e.Element.offsetWidth - 16 ||
                        e.Event.MousePosition.Y > e.Element.offsetHeight - 16)
                    {
                        _messageFilter.ActiveElement = null;
                        return;
                    }
                }

                _messageFilter.ActiveElement = curElement;
                return;
            }

            _messageFilter.ActiveElement = curElement;
            this.ShowInspectorBounds(curElement);
        }

        private void designPanel_WebBrowserMouseLeave(object sender, HtmlElementEventArgs e)
        {
            _messageFilter.ActiveElement = null;
        }

        /// <summary>
        /// Acts only while the inspector is on. The first click turns it off, hides the four
        /// bounding elements, highlights the element in the control tree and shows its CSS. The
        /// event then tells listeners that the inspector has been turned off.
        /// </summary>
        private void _messageFilter_DocumentClick(object sender, WebBrowserMouseEventArgs eArgs)
        {
            if (this.ActiveSplitView == null)
            {
                return;
            }

            if (!_enableDOMInspector)
            {
                return;
            }

            _enableDOMInspector = false;

            IHTMLElement curElement = eArgs.Element;

            HtmlElement inspectorTop = this.ActiveSplitView.GetElementById("inspectorTop");
            HtmlElement inspectorRight = this.ActiveSplitView.GetElementById("inspectorRight");
            HtmlElement inspectorBottom = this.ActiveSplitView.GetElementById("inspectorBottom");
            HtmlElement inspectorLeft = this.ActiveSplitView.GetElementById("inspectorLeft");

            (inspectorTop.DomElement as IHTMLElement).style.display = "none";
            (inspectorRight.DomElement as IHTMLElement).style.display = "none";
            (inspectorBottom.DomElement as IHTMLElement).style.display = "none";
            (inspectorLeft.DomElement as IHTMLElement).style.display = "none";

            controlPanel.HighlightNode(curElement);

            this.GetCSSAndFillInCSSView(this.ActiveSplitView, curElement, null);

            if (this.DOMInspectorStateChanged != null)
            {
                this.DOMInspectorStateChanged(this, EventArgs.Empty);
            }
        }

        private void designPanel_CssTextChanged(object sender, EventArgs e)
        {
            // A text change in the CSS view marks the active pair unsaved. The check keeps
            // Hashtable.Add from throwing on a duplicate key.
            if (!_unSavedVisualStyles.Contains(this.ActiveVisualStyleControlName))
            {
                _unSavedVisualStyles.Add(this.ActiveVisualStyleControlName, new Pair(ActiveVisualStyle, ActiveControlName));
            }
        }

        #endregion

        #region Start Page

        /// <summary>
        /// The four menu actions are passed to their methods. Any other action opens the chosen
        /// recent style, and an empty choice is ignored.
        /// </summary>
        private void designPanel_StartPageAction(object sender, StartPageActionEventArgs eArgs)
        {
            if (eArgs.StyleAction == CustomStyleAction.New)
            {
                this.CreateVisualStyle();

            }
            else if (eArgs.StyleAction == CustomStyleAction.Open)
            {
                this.OpenVisualStyle();

            }
            else if (eArgs.StyleAction == CustomStyleAction.Import)
            {
                this.ImportVisualStyle();

            }
            else if (eArgs.StyleAction == CustomStyleAction.Export)
            {
                this.ExportVisualStyle();

            }
            else
            {
                if (!eArgs.RecentVisualStyle.Equals(string.Empty))
                {
                    this.LoadRecentVisualStyle(eArgs.RecentVisualStyle);
                }
            }
        }

        #endregion

        #endregion

        #region DOM Inspector

        internal void ToggleDOMInspector()
        {
            // Each call flips the inspector. The HTML hierarchy is activated only when turning it
            // on in an editable view.
            _enableDOMInspector = !_enableDOMInspector;
            if (_enableDOMInspector && !this.ActiveViewReadState)
            {
                this.controlPanel.ActivateHtmlHierarchy();
            }
        }

        #endregion

        #region Visual Style Properties Panel

        /// <summary>
        /// Opens a style from the properties panel. The Url is split on backslashes, with the first
        /// part as style and the second as control, so "Blue\Button\styles.css" gives Blue and
        /// Button. The files are prepared, and the split view's address, name and CSS path are
        /// chosen by view mode. The control interface is built and the view is created. Only
        /// editable Split or Code views are added to the recent list and raise
        /// VisualStyleActivated.
        /// </summary>
        private void visualStylePropertiesPanel_ViewInFoxyVSD(object sender, ViewInFoxyVSDEventArgs eArgs)
        {
            if (eArgs == null || string.IsNullOrEmpty(eArgs.Url))
            {
                return;
            }

            string[] names = eArgs.Url.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);

            Uri uri = null;
            string mayCreateSplitViewStr = string.Empty;
            string cssPath = string.Empty;

            // At least a style and a control name are needed.
            if (names.Length < 2)
            {
                return;
            }

            string curVisualStylePath = this.VisualStylePath;
            string visualStyleName = eArgs.FromIncludedVisualStyles ? CONST_INCLUDE_VISUALSTYLE_PREFIX + names[0] : names[0];
            if (FoxyVSDHelper.AbsolutePathsForVisualStyle.Contains(visualStyleName))
            {
                curVisualStylePath = FoxyVSDHelper.AbsolutePathsForVisualStyle[visualStyleName].ToString();
            }

            string externalUrl = eArgs.Url;

            // The preview page and the working CSS must exist before a view is created on them.
            if (!this.PreprocessPage(names[0], names[1], curVisualStylePath))
            {
                return;
            }

            switch (eArgs.ViewMode)
            {
                case ViewMode.Split:
                    // Split mode loads the generated page from the local server,
                    // "{Url}\Blue-Button.aspx", and edits the working styles.css.
                    uri = new Uri(string.Format(@"{0}\{1}-{2}.aspx", this.Url, names[0], names[1]));
                    mayCreateSplitViewStr = string.Format("{0}-{1}", names[0], names[1]);
                    cssPath = string.Format(@"{0}\{1}\{2}\styles.css", FoxyVSDHelper.VisualStyleWorkingPath, names[0], names[1]);
                    break;

                case ViewMode.Design:
                    // Design mode opens the file from the style's home folder.
                    uri = new Uri(string.Format(@"{0}\{1}", curVisualStylePath, eArgs.Url));
                    mayCreateSplitViewStr = string.Format("{0}-{1}-{2}", names[0], names[1], names[3]);
                    break;

                case ViewMode.Code:
                    uri = new Uri(string.Format(@"{0}\{1}-{2}.aspx", this.Url, names[0], names[1]));
                    mayCreateSplitViewStr = string.Format("{0}-{1}", names[0], names[1]);
                    cssPath = string.Format(@"{0}\{1}", FoxyVSDHelper.VisualStyleWorkingPath, eArgs.Url);
                    // Code mode drops the last path part, so "Blue\Button\styles.css" gives the
                    // view key "Blue\Button".
                    externalUrl = externalUrl.Remove(externalUrl.LastIndexOf(@"\"));
                    break;
            }

            bool bResult = true;

            // A new view or a Code view gets a disabled interface. Opening a view that already
            // exists enables the interface unless it is read-only.
            if (!designPanel.IsViewExisted(externalUrl) || eArgs.ViewMode == ViewMode.Code)
            {
                bResult = this.CreateControlInterface(names[1]);
            }
            else
            {
                bResult = this.CreateControlInterface(names[1], !eArgs.ReadOnly);
            }

            if (!bResult)
            {
                return;
            }

            designPanel.CreateSplitView(externalUrl,
                eArgs.ViewMode,
                mayCreateSplitViewStr,
                names[0],
                names[1],
                uri,
                cssPath,
                eArgs.ReadOnly);

            this.OnViewModeChanged();

            if (eArgs.ReadOnly || (eArgs.ViewMode != ViewMode.Split && eArgs.ViewMode != ViewMode.Code))
            {
                return;
            }

            // The recent entry is the full home path of the style's control folder.
            string externalVisualStyle = string.Format(@"{0}\{1}\{2}", curVisualStylePath, names[0], names[1]);
            this.FoxyVSDOptions.AddRecentVisualStyle(externalVisualStyle);
            designPanel.UpdateRecentVisualStyles(this.FoxyVSDOptions.RecentVisualStyles);

            VisualStyleActivatedEventArgs ea = new VisualStyleActivatedEventArgs(names[0], names[1], externalVisualStyle);
            this.OnVisualStyleActivated(ea);
        }

        /// <summary>
        /// Copies a style's CSS into the working folder when it lives elsewhere and has no unsaved
        /// edits there, and creates the ASPX preview page only if it is missing. Any failure is
        /// shown to the user and returns false.
        /// </summary>
        private bool PreprocessPage(string visualStyle, string controlName, string visualStylePath)
        {
            try
            {
                // The target page is PagesPath\style-control.aspx, for example "Blue-Button.aspx".
                string curPageFilePath = string.Format(@"{0}\{1}-{2}.aspx", FoxyVSDHelper.PagesPath, visualStyle, controlName);

                // Files are copied only from a folder outside the working one, and only when the
                // pair has no unsaved edits, so working edits are not replaced by the home copy.
                if (!visualStylePath.Equals(FoxyVSDHelper.VisualStyleWorkingPath) &&
                    !_unSavedVisualStyles.Contains(string.Format("{0}-{1}", visualStyle, controlName)))
                {
                    if (!this.CopyCssFiles(visualStyle, controlName, visualStylePath, FoxyVSDHelper.VisualStyleWorkingPath))
                    {
                        return false;
                    }
                }

                if (!File.Exists(curPageFilePath))
                {
                    string configFilePath = FoxyVSDHelper.ConfigFilePath;

                    // The page template is read from the config folder and named after the
                    // control, for example "Button.aspx".
                    string tempPageFilePath = string.Format(@"{0}\{1}.aspx", configFilePath, controlName);
                    string strFileContent = File.ReadAllText(tempPageFilePath);
                    // Matches the text between the quotes that follow VisualStyle=, with any
                    // spaces around the equals sign. The lazy match stops at the first closing
                    // quote and also matches an empty value. Every match is replaced, so
                    // VisualStyle="Default" becomes VisualStyle="Blue".
                    Regex regex = new Regex("(?<=VisualStyle\\s*=\\s*\\\")(.*?)?(?=\\\")");
                    strFileContent = regex.Replace(strFileContent, visualStyle);
                    File.WriteAllText(curPageFilePath, strFileContent, Encoding.UTF8);
                }

                return true;
            }
            catch
            {
                // Any exception, such as a missing template or a locked file, ends here and gives
                // false.
                string strMsg = Resources.MsgPreviewPageNotCreated;
                MessageBox.Show(strMsg, "Foxy for ASP.NET", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Copies a control's folder and its dependent child folders between two style roots. It
        /// returns false only when the control's source folder is missing. Child folders are copied
        /// without their own existence check.
        /// </summary>
        private bool CopyCssFiles(string visualStyle, string controlName, string srcVisualStylePath, string desVisualStylePath)
        {
            string sourcePath = string.Format(@"{0}\{1}\{2}", srcVisualStylePath, visualStyle, controlName);
            string destPath = string.Format(@"{0}\{1}\{2}", desVisualStylePath, visualStyle, controlName);

            if (!FileUtility.FoldExist(sourcePath))
            {
                return false;
            }

            FileUtility.CopyDirectory(sourcePath, destPath, true);

            ArrayList childControls = FoxyVSDHelper.GetDependantChildControls(controlName);

            foreach (string childControlName in childControls)
            {
                string childSourcePath = string.Format(@"{0}\{1}\{2}", srcVisualStylePath, visualStyle, childControlName);
                string childDestPath = string.Format(@"{0}\{1}\{2}", desVisualStylePath, visualStyle, childControlName);
                FileUtility.CopyDirectory(childSourcePath, childDestPath, true);
            }

            return true;
        }

        private void visualStylePropertiesPanel_ViewInBrowser(object sender, ViewInBrowserEventArgs eArgs)
        {

            // Opens the generated page for a style in the external browser.
            string visualStyle = eArgs.VisualStyle;
            string controlName = eArgs.ControlName;
            string curVisualStylePath = this.VisualStylePath;

            // With unsaved edits, the working copy already holds the current files, so preparation
            // is skipped. Otherwise the page is prepared first, and its result is not checked
            // before the browser starts.
            if (!_unSavedVisualStyles.Contains(string.Format("{0}-{1}", visualStyle, controlName)))
            {
                string isolatedVisualStyleName = eArgs.FromIncludedVisualStyles ? CONST_INCLUDE_VISUALSTYLE_PREFIX + visualStyle : visualStyle;

                if (FoxyVSDHelper.AbsolutePathsForVisualStyle.Contains(isolatedVisualStyleName))
                {
                    curVisualStylePath = FoxyVSDHelper.AbsolutePathsForVisualStyle[isolatedVisualStyleName].ToString();
                }
                this.PreprocessPage(visualStyle, controlName, curVisualStylePath);
            }

            string webUrlPath = string.Format("{0}/{1}-{2}.aspx", this.Url, visualStyle, controlName);
            Common.StartExplorer(webUrlPath);
        }

        /// <summary>
        /// Updates the options after a rename or delete. The rename registers the new style and
        /// renames its recent entries, and the delete removes the custom entry and its recent
        /// entries. The event is then passed on, and open tabs are retitled or closed.
        /// </summary>
        private void visualStylePropertiesPanel_VisualStyleChanged(object sender, VisualStyleChangedEventArgs eArgs)
        {
            if (eArgs.Action == VisualStyleAction.Rename)
            {
                if (eArgs.NewVisualStyle.Equals(string.Empty))
                {
                    return;
                }

                this.FoxyVSDOptions.AddCustomVisualStyle(eArgs.NewVisualStyle, eArgs.ControlNames);
                this.FoxyVSDOptions.RenameRecentVisualStyle(eArgs.OldVisualStyle, eArgs.NewVisualStyle);
            }
            else
            {
                if (eArgs.OldVisualStyle.Equals(string.Empty))
                {
                    return;
                }

                this.FoxyVSDOptions.RemoveCustomVisualStyle(eArgs.OldVisualStyle);

                // Without control names, OldVisualStyle is removed as one recent entry. Otherwise
                // each "style\control" entry is removed.
                if (eArgs.ControlNames == null)
                {
                    this.FoxyVSDOptions.RemoveRecentVisualStyle(eArgs.OldVisualStyle);
                }
                else
                {
                    foreach (string controlName in eArgs.ControlNames)
                    {
                        this.FoxyVSDOptions.RemoveRecentVisualStyle(string.Format(@"{0}\{1}", eArgs.OldVisualStyle, controlName));
                    }
                }
            }

            if (this.VisualStyleChanged != null)
            {
                this.VisualStyleChanged(this, eArgs);
            }

            if (eArgs.OldVisualStyle.Equals(string.Empty))
            {
                return;
            }

            ArrayList deleteControls = new ArrayList();

            string visualStyle = string.Empty;
            string externalSplitViewName = eArgs.OldVisualStyle;

            // Deleting a single control passes a path ending in "...\style\control", so the
            // second-to-last part is the style and the last part is the control. Otherwise the
            // last part is the style, and ControlNames lists the controls.
            if (eArgs.Action == VisualStyleAction.Delete && eArgs.ControlNames == null)
            {
                string[] names = externalSplitViewName.Split('\\');
                visualStyle = names[names.Length - 2];
                deleteControls.Add(names[names.Length - 1]);
            }
            else
            {
                visualStyle = externalSplitViewName.Substring(externalSplitViewName.LastIndexOf("\\") + 1);
                deleteControls = eArgs.ControlNames;
            }

            foreach (string controlName in deleteControls)
            {
                ArrayList svs = designPanel.GetSplitViewByVisualStyle(visualStyle, controlName);
                foreach (SplitView sv in svs)
                {
                    if (eArgs.Action == VisualStyleAction.Rename)
                    {
                        string[] newNames = eArgs.NewVisualStyle.Split('\\');
                        string newVisualStyleName = newNames[newNames.Length - 1];
                        // The tab title starts with the old style name, which is replaced by the
                        // last part of the new name. For example, "Blue-Button" with new name
                        // "Themes\Red" becomes "Red-Button".
                        sv.Text = string.Format("{0}{1}", newVisualStyleName, sv.Text.Remove(0, visualStyle.Length));
                    }
                    else
                    {
                        // Closing goes through the design panel, so the unsaved check in
                        // TabPageClosing still runs for each tab.
                        designPanel.Close(sv);

                    }
                }
            }

            designPanel.UpdateRecentVisualStyles(this.FoxyVSDOptions.RecentVisualStyles);
        }

        private void visualStylePropertiesPanel_VisualStyleCreated(object sender, VisualStyleCreatedEventArgs eArgs)
        {
            // An empty path means nothing was created, so nothing is recorded.
            if (eArgs.VisualStylePath.Equals(string.Empty))
            {
                return;
            }

            this.FoxyVSDOptions.AddCustomVisualStyle(eArgs.VisualStylePath, eArgs.ControlNames);
        }

        private void visualStylePropertiesPanel_RuleSelected(object sender, RuleSelectedEventArgs eArgs)
        {
            this.OnRuleSelected(eArgs);
        }

        /// <summary>
        /// Replaces one rule's text in the code view. The count picks which occurrence of a
        /// repeated selector is changed.
        /// </summary>
        private void UpdateCodeViewCssText(string realSelector, int count, string cssText)
        {
            designPanel.UpdateCssText(realSelector, count, cssText);
        }

        #endregion

        #region Behaviors

        /// <summary>
        /// Runs for every property edit on a current rule. Edits that are not additions and do not
        /// come from undo or redo are pushed onto the undo stack. The CSS view is updated unless
        /// the edit came from it. Undo and redo availability is reported, and the property window
        /// is refreshed unless it was the source. The matching rule text in the code view is
        /// replaced, and the pair is marked unsaved. Any exception shows the message about choosing
        /// a selector first.
        /// </summary>
        private void cssProperties_PropertyChanged(object sender, CSSPropertyChangedEventArgs e)
        {
            try
            {
                if (this.CurrentRuleStyleInfos.Count < 1 || e == null || string.IsNullOrEmpty(e.Selector))
                {
                    return;
                }

                SplitView splitView = this.ActiveSplitView;
                if (splitView == null)
                {
                    return;
                }

                // Changes replayed by undo or redo are not pushed again, so replaying a change
                // does not add new undo entries.
                if (e.Action != PropertyChangeAction.Add && e.EventInvoker != CSSChangedInvoker.Undo && e.EventInvoker != CSSChangedInvoker.Redo)
                {
                    splitView.UpdateUndoStack(sender as CSSProperties, e.PropName, e.NewPropValue, e.OldPropValue);
                }

                if (e.EventInvoker != CSSChangedInvoker.CSSView)
                {
                    if (!_isFullRuleStyles)
                    {
                        // The element's own rules are checked first. Each inherited collection is
                        // then checked against the text built so far, and its effective text is
                        // appended, so later collections see what earlier ones already set.
                        CurrentRuleStyleInfos = CSSParser.CheckEffectiveStyles(CurrentRuleStyleInfos);

                        if (CurrentInheritableRuleStyleInfos != null)
                        {
                            StringBuilder sb = new StringBuilder(CurrentRuleStyleInfos.GetTakeEffectCSSText());

                            for (int i = 0; i < CurrentInheritableRuleStyleInfos.Count; i++)
                            {
                                RuleStyleInfoCollection classStyleInfo = CurrentInheritableRuleStyleInfos[i] as RuleStyleInfoCollection;

                                classStyleInfo = CSSParser.CheckEffectiveStylesWithChild(classStyleInfo, sb.ToString());

                                sb.Append(classStyleInfo.GetTakeEffectCSSText());
                            }
                        }
                    }

                    // Skipped for edits made in the CSS view itself, so that view is not rewritten
                    // with the text it just produced.
                    splitView.UpdateCSSView(CurrentRuleStyleInfos, CurrentInheritableRuleStyleInfos, _isFullRuleStyles);
                }

                bool bCanUndo = splitView.CanUndo(sender as CSSProperties);
                bool bCanRedo = splitView.CanRedo(sender as CSSProperties);
                OnCssPropertyChanged(new CSSPropertyChangedEventArgs(e.EventInvoker, bCanUndo, bCanRedo));

                if (e.EventInvoker != CSSChangedInvoker.PropertyWindow)
                {
                    visualStylePropertiesPanel.RefreshPropertyWindow();
                }

                // The edited rule is found by selector and line number, since the same selector
                // can appear more than once.
                CSSProperties cssSelection = CurrentRuleStyleInfos[e.Selector, e.LineNum];
                int count = CurrentRuleStyleInfos.GetSameSelectorNum(e.Selector, e.LineNum);
                this.UpdateCodeViewCssText(cssSelection.RealSelector, count, cssSelection.CssText);

                if (!_unSavedVisualStyles.Contains(this.ActiveVisualStyleControlName))
                {
                    _unSavedVisualStyles.Add(this.ActiveVisualStyleControlName, new Pair(ActiveVisualStyle, ActiveControlName));
                }
            }
            catch
            {
                string msg = "You should first choose a css selector and then you can set the css properties.";
                MessageBox.Show(msg, "Foxy for ASP.NET", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        internal void ZoomDesignPanel(int value)
        {
            designPanel.ZoomDesignPanel(value);
        }

        /// <summary>
        /// Any failure while adding the new style node is reported as an invalid control.
        /// </summary>
        private void AppMenuBehavior_VisualStyleCreated(object sender, VisualStyleCreatedEventArgs eArgs)
        {
            try
            {
                visualStylePropertiesPanel.CreateNewVisualStyleNode(eArgs.OriVisualStyle, eArgs.VisualStyle, eArgs.VisualStylePath, eArgs.ControlNames, eArgs.CustomStyleAction);
            }
            catch
            {
                string strMsg = Resources.MsgSpecifiedControlInValid;
                MessageBox.Show(strMsg, "Foxy for ASP.NET", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Exports each listed control. The working copy is used when it exists and differs from
        /// the target. Otherwise the home folder is used, with the include prefix applied for
        /// included styles. Child controls are not copied in either case.
        /// </summary>
        private void AppMenuBehavior_VisualStyleExported(object sender, VisualStyleExportedEventArgs eArgs)
        {
            try
            {
                string visualStyle = eArgs.VisualStyle;
                ArrayList controls = eArgs.ControlNames;
                string exportPath = eArgs.ExportPath;

                foreach (string controlName in controls)
                {
                    string destPath = string.Format(@"{0}\{1}\{2}", eArgs.ExportPath, visualStyle, controlName);
                    bool bResult = this.SaveTempVisualStyle2VisualStyle(visualStyle, controlName, destPath);

                    if (!bResult)
                    {
                        string isolatedVisualStyleName = eArgs.FromIncludedVisualStyles ? CONST_INCLUDE_VISUALSTYLE_PREFIX + visualStyle : visualStyle;
                        string srcVisualStylePath = FoxyVSDHelper.AbsolutePathsForVisualStyle.Contains(isolatedVisualStyleName) ? FoxyVSDHelper.AbsolutePathsForVisualStyle[isolatedVisualStyleName].ToString() : this.VisualStylePath;
                        string sourcePath = string.Format(@"{0}\{1}\{2}", srcVisualStylePath, visualStyle, controlName);
                        FileUtility.CopyDirectory(sourcePath, destPath, true);
                    }
                }
            }
            catch
            {
                string strMsg = Resources.MsgCannotExport;
                MessageBox.Show(strMsg, "Foxy for ASP.NET", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Both undo and redo act on the active view's stack for the given rule, and do nothing
        /// without a view.
        /// </summary>
        internal void Undo(CSSProperties cssProperties)
        {
            if (this.ActiveSplitView != null)
            {
                this.ActiveSplitView.Undo(cssProperties);
            }
        }

        internal void Redo(CSSProperties cssProperties)
        {
            if (this.ActiveSplitView != null)
            {
                this.ActiveSplitView.Redo(cssProperties);
            }
        }

        /// <summary>
        /// Opens a recent entry such as "Styles\Blue\Button": the last folder is the control and
        /// its parent is the style. The absolute-path lookup uses the plain style name, without the
        /// include prefix. The style always opens as an editable Split view and then becomes the
        /// newest recent entry.
        /// </summary>
        internal void LoadRecentVisualStyle(string visualStyle)
        {
            DirectoryInfo di = new DirectoryInfo(visualStyle);

            string cName = di.Name;
            string vsName = di.Parent.Name;
            string curVisualStylePath = VisualStylePath;

            if (FoxyVSDHelper.AbsolutePathsForVisualStyle.Contains(vsName))
            {
                curVisualStylePath = FoxyVSDHelper.AbsolutePathsForVisualStyle[vsName].ToString();
            }

            if (!this.PreprocessPage(vsName, cName, curVisualStylePath))
            {
                string strMsg = Resources.MsgCannotLoadVisualStyle;
                MessageBox.Show(strMsg, "Foxy for ASP.NET", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            Uri uri = new Uri(string.Format(@"{0}\{1}-{2}.aspx", this.Url, vsName, cName));
            string strView = string.Format("{0}-{1}", vsName, cName);
            string cssPath = string.Format(@"{0}\{1}\{2}\styles.css", FoxyVSDHelper.VisualStyleWorkingPath, vsName, cName);
            string ex = string.Format("{0}\\{1}", vsName, cName);

            // An empty control name, or a failed interface build, stops the load before a tab is
            // created.
            if (!this.CreateControlInterface(cName))
            {
                return;
            }

            this.designPanel.CreateSplitView(ex, ViewMode.Split, strView, vsName, cName, uri, cssPath, false);

            this.OnViewModeChanged();

            string visualStylePath = string.Format(@"{0}\{1}\{2}", curVisualStylePath, vsName, cName);

            this.FoxyVSDOptions.AddRecentVisualStyle(visualStylePath);
            designPanel.UpdateRecentVisualStyles(this.FoxyVSDOptions.RecentVisualStyles);

            VisualStyleActivatedEventArgs ea = new VisualStyleActivatedEventArgs(vsName, cName, visualStylePath);
            this.OnVisualStyleActivated(ea);
        }

        internal void ShowOptionDialog(FoxyVSD foxyVSD)
        {
            OptionDialog dialog = new OptionDialog(this.FoxyVSDOptions, foxyVSD);
            dialog.ShowDialog();
        }

        /// <summary>
        /// Reloads the active view from its home files. If there are unsaved edits, the user is
        /// offered a save of all of them. The copy into the working folder then runs whatever the
        /// answer was.
        /// </summary>
        internal void Refresh()
        {
            SplitView sv = this.ActiveSplitView;

            if (sv == null)
            {
                return;
            }

            if (_unSavedVisualStyles.Count > 0)
            {
                if (MessageBox.Show(Resources.MsgToSaveVisaulStyle, "Foxy for ASP.NET", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    this.SaveAll();
                }
            }

            string visualStyle = this.ActiveVisualStyle;
            string controlName = this.ActiveControlName;

            string curVisualStylePath = VisualStylePath;

            if (FoxyVSDHelper.AbsolutePathsForVisualStyle.Contains(visualStyle))
            {
                curVisualStylePath = FoxyVSDHelper.AbsolutePathsForVisualStyle[visualStyle].ToString();
            }

            this.CopyCssFiles(visualStyle, controlName, curVisualStylePath, FoxyVSDHelper.VisualStyleWorkingPath);
            sv.Refresh();
        }

        internal void CloseAllTabs()
        {
            // Walks backwards so that closing a tab does not shift the indexes still to be
            // visited.
            for (int i = designPanel.TabPages.Count - 1; i >= 0; i--)
            {
                C1DockingTabPage tab = designPanel.TabPages[i];
                designPanel.Close(tab);
            }
        }

        internal void CloseAllExceptActiveTab()
        {
            for (int i = designPanel.TabPages.Count - 1; i >= 0; i--)
            {
                C1DockingTabPage tab = designPanel.TabPages[i];
                // The selected tab is kept. All others are closed in reverse order.
                if (!tab.Equals(designPanel.SelectedTab))
                {
                    designPanel.Close(tab);
                }
            }
        }

        #endregion

        #region DesignModel

        /// <summary>
        /// Passed to the split view as the filter callback. It marks the active pair unsaved and
        /// then calls the delegate stored by ShowFilterPreview.
        /// </summary>
        private void ProcessedHSL()
        {
            if (!_unSavedVisualStyles.ContainsKey(this.ActiveVisualStyleControlName))
            {
                _unSavedVisualStyles.Add(this.ActiveVisualStyleControlName, new Pair(ActiveVisualStyle, ActiveControlName));
            }

            processHSL();
        }

        /// <summary>
        /// The delegate is stored before the preview starts, because ProcessedHSL reads it when the
        /// view calls back.
        /// </summary>
        internal void ShowFilterPreview(ProcessHSLDelegate processHSL)
        {
            if (this.ActiveSplitView == null)
            {
                return;
            }
            this.processHSL = processHSL;

            this.ActiveSplitView.ShowFilterPreview(this.ProcessedHSL);
        }

        /// <summary>
        /// Saves the current working files to a sibling folder, named by adding a suffix to the
        /// working path, and restores the working folder from the home files. The view is then
        /// refreshed. RedoHSL expects this saved copy to exist.
        /// </summary>
        internal void UndoHSL()
        {
            SplitView sv = this.ActiveSplitView;

            if (sv == null)
            {
                return;
            }

            string tempCSSFilePath = string.Format("{0}_c1temp", FoxyVSDHelper.VisualStyleWorkingPath);

            string visualStyle = this.ActiveVisualStyle;
            string controlName = this.ActiveControlName;

            this.CopyCssFiles(visualStyle, controlName, FoxyVSDHelper.VisualStyleWorkingPath, tempCSSFilePath);

            string curVisualStylePath = VisualStylePath;

            if (FoxyVSDHelper.AbsolutePathsForVisualStyle.Contains(visualStyle))
            {
                curVisualStylePath = FoxyVSDHelper.AbsolutePathsForVisualStyle[visualStyle].ToString();
            }

            this.CopyCssFiles(visualStyle, controlName, curVisualStylePath, FoxyVSDHelper.VisualStyleWorkingPath);
            sv.Refresh();
        }

        /// <summary>
        /// Copies the files saved by UndoHSL back into the working folder, deletes the saved copy
        /// and refreshes, so a second redo has nothing to restore.
        /// </summary>
        internal void RedoHSL()
        {
            SplitView sv = this.ActiveSplitView;

            if (sv == null)
            {
                return;
            }

            string tempCSSFilePath = string.Format("{0}_c1temp", FoxyVSDHelper.VisualStyleWorkingPath);

            string visualStyle = this.ActiveVisualStyle;
            string controlName = this.ActiveControlName;

            this.CopyCssFiles(visualStyle, controlName, tempCSSFilePath, FoxyVSDHelper.VisualStyleWorkingPath);
            FileUtility.DeleteDirectory(tempCSSFilePath);
            sv.Refresh();
        }

        /// <summary>
        /// Clears both side panels and the CSS view of every split-view tab. Other tab types, such
        /// as the start page, are skipped.
        /// </summary>
        internal void ResetPanels()
        {
            controlPanel.ResetPanel();
            visualStylePropertiesPanel.ResetPanel();

            foreach (C1DockingTabPage dockingTabPage in designPanel.TabPages)
            {
                if (dockingTabPage is SplitView)
                {
                    SplitView splitView = dockingTabPage as SplitView;
                    splitView.ResetCSSView();
                }
            }
        }

        internal void ShowStartPage()
        {
            // Acts only after the start tab has been closed once. It is put back as the first tab
            // and selected.
            if (_startPage != null && !_isStartPageShowing)
            {
                designPanel.TabPages.Insert(0, _startPage);
                designPanel.SelectedTab = _startPage;
                _isStartPageShowing = true;
            }
        }

        #endregion

        #endregion

        #endregion
    }
}
