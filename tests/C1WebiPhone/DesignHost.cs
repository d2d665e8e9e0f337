/*
 * A single object stands in for the development environment around design-time code under test: it
 * sites components on a page, maps each component to its designer, answers every service request
 * by returning itself when it implements the requested interface, and records the messages it is
 * asked to show. DesignSite and EditContext forward GetService to the host, so a designer or type
 * editor that asks through a site or a property context reaches this same object. Designers are
 * made without running their constructors, then given their component through a non-virtual call
 * to ComponentDesigner.Initialize. Tests set OnDropDown before an editor opens its drop-down, and
 * read the script blocks that PageRootDesigner collects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Configuration;
using System.Reflection.Emit;
using System.Runtime.Serialization;
using System.Web.UI.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Tests.C1WebiPhone
{
    /// <summary>
    /// What the development environment gives the designers and type editors of a page being
    /// designed: the designer host with the page as root component, its sites, change service,
    /// drop-down editor service, web application (project folder) and message service.
    /// </summary>
    public class DesignHost : IDesignerHost, IComponentChangeService, IWindowsFormsEditorService, IWebApplication, IProjectItem, IUIService
    {
        /// <summary>
        /// Component-to-designer map behind GetDesigner; adding a component again replaces its
        /// designer, and a null designer is stored as given.
        /// </summary>
        private readonly Dictionary<IComponent, IDesigner> _designers = new Dictionary<IComponent, IDesigner>();

        public DesignHost(string projectFolder)
        {
            // Reported as the root project item's path, so app-relative "~/" resolves to this
            // folder.
            PhysicalPath = projectFolder;
            Root = new PageRootDesigner();
            RootComponent = new System.Web.UI.Page();
            // Siting the page with Root makes GetDesigner(RootComponent) return the page root
            // designer.
            Add(RootComponent, Root);
        }

        public PageRootDesigner Root { get; private set; }

        /// <summary>Called with the control an editor drops down; it picks an entry as a user would.</summary>
        public Action<Control> OnDropDown;

        /// <summary>
        /// Each ShowError or ShowMessage call appends one entry; the overloads that take a caption
        /// store "caption: message".
        /// </summary>
        public readonly List<string> Messages = new List<string>();

        /// <summary>Sites the component on the designed page, with its designer.</summary>
        public void Add(IComponent component, IDesigner designer)
        {
            // Every call makes a new site, replacing any earlier one; its GetService leads back to
            // this host.
            component.Site = new DesignSite(this, component);
            _designers[component] = designer;
        }

        /// <summary>A designer of the control as the host sets it up.</summary>
        public T Designer<T>(IComponent component) where T : ComponentDesigner
        {
            // Registering the designer as well as creating it lets both the component's site and
            // GetDesigner find it.
            T designer = NewDesigner<T>(component);
            Add(component, designer);
            return designer;
        }

        /// <summary>
        /// A designer of the component. Mono's System.Web.UI.Design leaves ControlDesigner's
        /// constructor and Initialize unimplemented (they throw NotImplementedException), so the
        /// designer is made without running them and gets its component the way
        /// ComponentDesigner.Initialize gives it.
        /// </summary>
        public static T NewDesigner<T>(IComponent component) where T : ComponentDesigner
        {
            // Allocates the designer with every field at its default value and no constructor run.
            T designer = (T)FormatterServices.GetUninitializedObject(typeof(T));
            // The dynamic method skips visibility checks, and it is needed because reflection's
            // Invoke always dispatches virtually.
            DynamicMethod init = new DynamicMethod("Init", null, new[] { typeof(ComponentDesigner), typeof(IComponent) }, typeof(DesignHost), true);
            ILGenerator il = init.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldarg_1);
            // OpCodes.Call, unlike Callvirt, binds to ComponentDesigner's own Initialize, so any
            // override in T is not run.
            il.Emit(OpCodes.Call, typeof(ComponentDesigner).GetMethod("Initialize"));
            il.Emit(OpCodes.Ret);
            init.Invoke(null, new object[] { designer, component });
            // Keeps the garbage collector from finalizing an object whose constructor never ran.
            GC.SuppressFinalize(designer);
            return designer;
        }

        public object GetService(Type serviceType)
        {
            // Returns this host for each interface it implements, including IServiceProvider and
            // IServiceContainer through IDesignerHost, and null otherwise. Because the AddService
            // overloads ignore their arguments, nothing else can be added.
            return serviceType.IsInstanceOfType(this) ? this : null;
        }

        #region IDesignerHost
        public IComponent RootComponent { get; private set; }
        /// <summary>
        /// Returns null for a component that was never passed to Add.
        /// </summary>
        public IDesigner GetDesigner(IComponent component) { IDesigner d; return _designers.TryGetValue(component, out d) ? d : null; }
        public IContainer Container { get { return null; } }
        public bool InTransaction { get { return false; } }
        public bool Loading { get { return false; } }
        public string RootComponentClassName { get { return "Page"; } }
        public string TransactionDescription { get { return null; } }
        /// <summary>
        /// The empty accessors drop subscriptions, so these events never fire.
        /// </summary>
        public event EventHandler Activated { add { } remove { } }
        public event EventHandler Deactivated { add { } remove { } }
        public event EventHandler LoadComplete { add { } remove { } }
        public event DesignerTransactionCloseEventHandler TransactionClosed { add { } remove { } }
        public event DesignerTransactionCloseEventHandler TransactionClosing { add { } remove { } }
        public event EventHandler TransactionOpened { add { } remove { } }
        public event EventHandler TransactionOpening { add { } remove { } }
        public void Activate() { }
        /// <summary>
        /// Components enter the page only through Add.
        /// </summary>
        public IComponent CreateComponent(Type componentClass) { throw new NotSupportedException(); }
        public IComponent CreateComponent(Type componentClass, string name) { throw new NotSupportedException(); }
        public DesignerTransaction CreateTransaction() { throw new NotSupportedException(); }
        public DesignerTransaction CreateTransaction(string description) { throw new NotSupportedException(); }
        public void DestroyComponent(IComponent component) { }
        /// <summary>
        /// Type.GetType with a name that is not assembly-qualified searches only the calling
        /// assembly and mscorlib.
        /// </summary>
        public Type GetType(string typeName) { return Type.GetType(typeName); }
        public void AddService(Type serviceType, object serviceInstance) { }
        public void AddService(Type serviceType, object serviceInstance, bool promote) { }
        public void AddService(Type serviceType, ServiceCreatorCallback callback) { }
        public void AddService(Type serviceType, ServiceCreatorCallback callback, bool promote) { }
        public void RemoveService(Type serviceType) { }
        public void RemoveService(Type serviceType, bool promote) { }
        #endregion

        #region IComponentChangeService
        /// <summary>
        /// The only change event that keeps its subscribers; OnComponentChanged raises it.
        /// </summary>
        public event ComponentChangedEventHandler ComponentChanged;
        public event ComponentChangingEventHandler ComponentChanging { add { } remove { } }
        public event ComponentEventHandler ComponentAdded { add { } remove { } }
        public event ComponentEventHandler ComponentAdding { add { } remove { } }
        public event ComponentEventHandler ComponentRemoved { add { } remove { } }
        public event ComponentEventHandler ComponentRemoving { add { } remove { } }
        public event ComponentRenameEventHandler ComponentRename { add { } remove { } }
        public void OnComponentChanged(object component, MemberDescriptor member, object oldValue, object newValue)
        {
            if (ComponentChanged != null)
                ComponentChanged(this, new ComponentChangedEventArgs(component, member, oldValue, newValue));
        }
        /// <summary>
        /// Does nothing, so a pending change is never vetoed.
        /// </summary>
        public void OnComponentChanging(object component, MemberDescriptor member) { }
        #endregion

        #region IWindowsFormsEditorService
        /// <summary>
        /// OnDropDown must be set first. It runs synchronously, and when it returns the editor
        /// reads whatever selection it made, as after a closed drop-down.
        /// </summary>
        public void DropDownControl(Control control) { OnDropDown(control); }
        public void CloseDropDown() { }
        /// <summary>
        /// Every dialog counts as cancelled.
        /// </summary>
        public DialogResult ShowDialog(Form dialog) { return DialogResult.Cancel; }
        #endregion

        #region IWebApplication, IProjectItem: the project folder
        /// <summary>
        /// The host is its own root project item, and it resolves no URL to another item.
        /// </summary>
        public IProjectItem RootProjectItem { get { return this; } }
        public IProjectItem GetProjectItemFromUrl(string appRelativeUrl) { return null; }
        public Configuration OpenWebConfiguration(bool isReadOnly) { return null; }
        public string AppRelativeUrl { get { return "~/"; } }
        public string Name { get { return ""; } }
        public IProjectItem Parent { get { return null; } }
        public string PhysicalPath { get; private set; }
        #endregion

        #region IUIService
        /// <summary>
        /// A new, empty table on every call.
        /// </summary>
        public IDictionary Styles { get { return new Hashtable(); } }
        public bool CanShowComponentEditor(object component) { return false; }
        public IWin32Window GetDialogOwnerWindow() { return null; }
        public void SetUIDirty() { }
        public bool ShowComponentEditor(object component, IWin32Window parent) { return false; }
        public void ShowError(string message) { Messages.Add(message); }
        public void ShowError(Exception ex) { Messages.Add(ex.Message); }
        /// <summary>
        /// Only the message is recorded, not the exception's.
        /// </summary>
        public void ShowError(Exception ex, string message) { Messages.Add(message); }
        public void ShowMessage(string message) { Messages.Add(message); }
        public void ShowMessage(string message, string caption) { Messages.Add(caption + ": " + message); }
        /// <summary>
        /// Records the text like the two-argument overload and answers OK whatever the buttons.
        /// </summary>
        public DialogResult ShowMessage(string message, string caption, MessageBoxButtons buttons) { Messages.Add(caption + ": " + message); return DialogResult.OK; }
        public bool ShowToolWindow(Guid toolWindow) { return false; }
        #endregion
    }

    /// <summary>
    /// Site given to every component the host adds. DesignMode is true so component code takes its
    /// design-time paths. Name starts as null.
    /// </summary>
    public class DesignSite : ISite
    {
        private readonly DesignHost _host;

        public DesignSite(DesignHost host, IComponent component)
        {
            _host = host;
            Component = component;
        }

        public IComponent Component { get; private set; }
        public IContainer Container { get { return null; } }
        public bool DesignMode { get { return true; } }
        public string Name { get; set; }
        public object GetService(Type serviceType) { return _host.GetService(serviceType); }
    }

    /// <summary>The designer of the page: holds the page's script blocks.</summary>
    public class PageRootDesigner : WebFormsRootDesigner
    {
        /// <summary>
        /// Script blocks of the designed page: AddClientScriptToDocument appends here, and tests
        /// add or inspect entries directly.
        /// </summary>
        public readonly List<ClientScriptItem> Scripts = new List<ClientScriptItem>();

        public PageRootDesigner()
        {
            GC.SuppressFinalize(this);
        }

        public override void AddClientScriptToDocument(ClientScriptItem scriptItem) { Scripts.Add(scriptItem); }
        /// <summary>
        /// Copies the list into a new collection, so a collection already returned does not see
        /// later additions.
        /// </summary>
        public override ClientScriptItemCollection GetClientScriptsInDocument() { return new ClientScriptItemCollection(Scripts.ToArray()); }
        /// <summary>
        /// Removal does nothing, so Scripts only grows.
        /// </summary>
        public override void RemoveClientScriptFromDocument(string clientScriptId) { }
        /// <summary>
        /// Does not add the control, and returns null.
        /// </summary>
        public override string AddControlToDocument(System.Web.UI.Control newControl, System.Web.UI.Control referenceControl, ControlLocation location) { return null; }
        public override void RemoveControlFromDocument(System.Web.UI.Control control) { }
        protected override void GetControlViewAndTag(System.Web.UI.Control control, out IControlDesignerView view, out IControlDesignerTag tag) { view = null; tag = null; }
        public override string DocumentUrl { get { return "~/Default.aspx"; } }
        public override bool IsDesignerViewLocked { get { return false; } }
        public override bool IsLoading { get { return false; } }
        public override WebFormsReferenceManager ReferenceManager { get { return null; } }
    }

    /// <summary>The property grid's context of a property being edited.</summary>
    public class EditContext : ITypeDescriptorContext
    {
        private readonly DesignHost _host;

        /// <summary>
        /// The descriptor is looked up by property name; an unknown name leaves PropertyDescriptor
        /// null.
        /// </summary>
        public EditContext(DesignHost host, object instance, string property)
        {
            _host = host;
            Instance = instance;
            PropertyDescriptor = TypeDescriptor.GetProperties(instance)[property];
        }

        public object Instance { get; private set; }
        public PropertyDescriptor PropertyDescriptor { get; private set; }
        public IContainer Container { get { return null; } }
        /// <summary>
        /// Does not notify the host; tests call DesignHost.OnComponentChanged themselves when they
        /// need the event.
        /// </summary>
        public void OnComponentChanged() { }
        /// <summary>
        /// Always allows the change.
        /// </summary>
        public bool OnComponentChanging() { return true; }
        public object GetService(Type serviceType) { return _host.GetService(serviceType); }
    }
}
