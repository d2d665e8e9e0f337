using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using C1.Util.Licensing;

namespace C1.Web.iPhone.C1NavigationList
{
	/// <summary>
	/// Navigation list: a list of items that drills down into the sub-lists of its items, level by
	/// level, declared in markup or bound to hierarchical data.
	/// </summary>
	[ToolboxData("<{0}:C1NavigationList runat=\"server\"></{0}:C1NavigationList>")]
	[ParseChildren(true)]
	[PersistChildren(false)]
	[DefaultProperty("Items")]
	[DefaultEvent("ItemClick")]
	[LicenseProvider(typeof(ProviderInfo))]
	public partial class C1NavigationList : C1ThemeableControl, IC1NavigationListItemCollectionOwner, INamingContainer, IPostBackDataHandler
	{
		private const string ClickEvent = "ItemClick";
		private const string CheckedChangedEvent = "CheckedChanged";

		private readonly JsonSerializableHelper _serializer;
		private readonly C1NavigationListItemCollection _items;
		private C1NavigationListItemSettings _itemDefaults;
		private C1NavigationListItemBindingCollection _dataBindings;
		private object _dataSource;
		private bool _requiresDataBinding;
		private bool _structureChanged;
		private bool _dirty;
		// Each container of a level, with the path of the owner whose items it shows.
		private readonly Dictionary<Control, string> _containers = new Dictionary<Control, string>();
		// Events posted by the client or found in its data, raised once all data is loaded.
		private readonly List<string> _pendingClicks = new List<string>();
		private readonly List<C1NavigationListItem> _pendingChecked = new List<C1NavigationListItem>();
		private readonly List<C1NavigationListItem> _pendingDeletes = new List<C1NavigationListItem>();

		private static readonly object EventItemClick = new object();
		private static readonly object EventItemCheckedChanged = new object();
		private static readonly object EventBeforeItemDataBind = new object();
		private static readonly object EventItemDataBound = new object();
		private static readonly object EventItemDelete = new object();
		private static readonly object EventItemPropertyChanged = new object();

		/// <summary>
		/// Initializes a new instance of the <see cref="C1NavigationList"/> class.
		/// </summary>
		public C1NavigationList()
			: base(HtmlTextWriterTag.Div)
		{
			_serializer = new JsonSerializableHelper(this, this);
			_items = new C1NavigationListItemCollection(this);
		}

		#region Properties

		/// <summary>
		/// Gets the string used to format assembly resource names to locate .css resources.
		/// </summary>
		protected override string ResourceNameFormat
		{
			get { return "C1.Web.iPhone.{0}.VisualStyles.{1}.{2}"; }
		}

		/// <summary>
		/// Gets or sets the visual style name used by the control.
		/// </summary>
		[Layout(LayoutType.Appearance)]
		[Category("Appearance")]
		[DefaultValue("IPhone")]
		[Description("Gets or sets the visual style name used by the control.")]
		[Json(true, true, "")]
		public override string VisualStyle
		{
			get { return ViewState["VisualStyle"] != null ? (string)ViewState["VisualStyle"] : "IPhone"; }
			set
			{
				ViewState["VisualStyle"] = value;
				OnVisualStyleChanged();
			}
		}

		/// <summary>
		/// Gets embedded visual style names of the <see cref="C1NavigationList"/> control.
		/// </summary>
		public override string[] EmbeddedVisualStyles
		{
			get { return new string[] { "IPhone" }; }
		}

		/// <summary>
		/// Gets or sets the text shown above the first level, and in the header of its sub-lists.
		/// </summary>
		[Json(true, true, "")]
		[DefaultValue("")]
		[Category("Appearance")]
		[Description("Gets or sets the text of the list.")]
		[Layout(LayoutType.Appearance)]
		public virtual string Text
		{
			get { return ViewState["Text"] != null ? (string)ViewState["Text"] : string.Empty; }
			set { ViewState["Text"] = value; }
		}

		/// <summary>
		/// Gets or sets whether the list has rounded corners.
		/// </summary>
		[Json(true, true, C1NavigationListType.SimpleList)]
		[DefaultValue(C1NavigationListType.SimpleList)]
		[Category("Appearance")]
		[Description("Gets or sets whether the list is simple or has rounded corners.")]
		[Layout(LayoutType.Appearance)]
		public virtual C1NavigationListType ListType
		{
			get { return ViewState["ListType"] != null ? (C1NavigationListType)ViewState["ListType"] : C1NavigationListType.SimpleList; }
			set { ViewState["ListType"] = value; }
		}

		/// <summary>
		/// Gets or sets the path of the level that is shown: empty for the first level, else the
		/// path of the item whose sub-list is shown.
		/// </summary>
		[Json(true, true, "")]
		[DefaultValue("")]
		[Browsable(false)]
		[Description("Gets or sets the path of the level that is shown.")]
		public string CurrentPath
		{
			get { return ViewState["CurrentPath"] != null ? (string)ViewState["CurrentPath"] : string.Empty; }
			set
			{
				if (CurrentPath != value)
				{
					ViewState["CurrentPath"] = value;
					// Levels loaded on demand are made when they are shown.
					if (LoadOnDemand)
						OnItemsStructureChanged();
				}
			}
		}

		/// <summary>
		/// Gets or sets whether the structure of all items is kept in view state, so that items
		/// added at run time or bound to data are made again on postback.
		/// </summary>
		[DefaultValue(false)]
		[Category("Behavior")]
		[Description("Gets or sets whether the structure of the items is kept in view state.")]
		[Layout(LayoutType.Behavior)]
		public bool TrackItemsStructure
		{
			get { return ViewState["TrackItemsStructure"] != null && (bool)ViewState["TrackItemsStructure"]; }
			set { ViewState["TrackItemsStructure"] = value; }
		}

		/// <summary>
		/// Gets or sets whether a sub-list is sent to the browser only when it is shown.
		/// </summary>
		[Json(true, true, false)]
		[DefaultValue(false)]
		[Category("Behavior")]
		[Description("Gets or sets whether sub-lists are loaded on demand.")]
		[Layout(LayoutType.Behavior)]
		public bool LoadOnDemand
		{
			get { return ViewState["LoadOnDemand"] != null && (bool)ViewState["LoadOnDemand"]; }
			set { ViewState["LoadOnDemand"] = value; }
		}

		/// <summary>
		/// Gets or sets whether a data item with no Text field shows its own text.
		/// </summary>
		[DefaultValue(true)]
		[Category("Data")]
		[Description("Gets or sets whether data items without a Text field show their own text.")]
		[Layout(LayoutType.Behavior)]
		public bool AutoBind
		{
			get { return ViewState["AutoBind"] == null || (bool)ViewState["AutoBind"]; }
			set { ViewState["AutoBind"] = value; }
		}

		/// <summary>
		/// Gets the values that items use where they set none of their own.
		/// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[NotifyParentProperty(true)]
		[Category("Appearance")]
		[Description("Gets the default settings of the items.")]
		[Layout(LayoutType.Appearance)]
		public C1NavigationListItemSettings ItemDefaults
		{
			get
			{
				if (_itemDefaults == null)
					_itemDefaults = new C1NavigationListItemSettings(this);
				return _itemDefaults;
			}
		}

		/// <summary>
		/// Gets the items of the first level.
		/// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[MergableProperty(false)]
		[Category("Appearance")]
		[Description("Gets the items of the first level.")]
		[Layout(LayoutType.Appearance)]
		public C1NavigationListItemCollection Items
		{
			get { return _items; }
		}

		/// <summary>
		/// Gets the bindings between the data and the items made for it.
		/// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[MergableProperty(false)]
		[Category("Data")]
		[Description("Gets the bindings between data items and navigation list items.")]
		public C1NavigationListItemBindingCollection DataBindings
		{
			get
			{
				if (_dataBindings == null)
					_dataBindings = new C1NavigationListItemBindingCollection(this);
				return _dataBindings;
			}
		}

		/// <summary>
		/// Gets or sets the ID of the hierarchical data source control the list is bound to.
		/// </summary>
		[DefaultValue("")]
		[IDReferenceProperty(typeof(HierarchicalDataSourceControl))]
		[Category("Data")]
		[Description("Gets or sets the ID of the hierarchical data source control.")]
		public string DataSourceID
		{
			get { return ViewState["DataSourceID"] != null ? (string)ViewState["DataSourceID"] : string.Empty; }
			set
			{
				ViewState["DataSourceID"] = value;
				_requiresDataBinding = true;
			}
		}

		/// <summary>
		/// Gets or sets the hierarchical data (an IHierarchicalDataSource or IHierarchicalEnumerable)
		/// bound by <see cref="Control.DataBind()"/>.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object DataSource
		{
			get { return _dataSource; }
			set { _dataSource = value; }
		}

		/// <summary>
		/// Gets whether a server handler waits for item clicks.
		/// </summary>
		[Json(true, true, false)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool PostBackOnItemClick
		{
			get { return Events[EventItemClick] != null; }
		}

		/// <summary>
		/// Gets whether a server handler waits for switch and option items to change.
		/// </summary>
		[Json(true, true, false)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool PostBackOnItemCheckedChanged
		{
			get { return Events[EventItemCheckedChanged] != null; }
		}

		IC1NavigationListItemCollectionOwner IC1NavigationListItemCollectionOwner.Owner
		{
			get { return null; }
		}

		/// <summary>
		/// Gets the path of the list: the first level is the empty path.
		/// </summary>
		[Browsable(false)]
		public string Path
		{
			get { return string.Empty; }
		}

		/// <summary>
		/// Gets the path above the first level: empty.
		/// </summary>
		[Browsable(false)]
		public string UpperItemPath
		{
			get { return string.Empty; }
		}

		/// <summary>
		/// Gets the list that shows the first level.
		/// </summary>
		[Browsable(false)]
		public SubList SubList
		{
			get;
			internal set;
		}

		#endregion

		#region Events

		/// <summary>
		/// Occurs when an item is clicked.
		/// </summary>
		[Category("Events")]
		[Description("Fires when an item is clicked.")]
		public event C1NavigationListBaseEventHandler ItemClick
		{
			add { Events.AddHandler(EventItemClick, value); }
			remove { Events.RemoveHandler(EventItemClick, value); }
		}

		/// <summary>
		/// Occurs when a switch or option item is checked or unchecked.
		/// </summary>
		[Category("Events")]
		[Description("Fires when a switch or option item is checked/unchecked.")]
		public event C1NavigationListBaseEventHandler ItemCheckedChanged
		{
			add { Events.AddHandler(EventItemCheckedChanged, value); }
			remove { Events.RemoveHandler(EventItemCheckedChanged, value); }
		}

		/// <summary>
		/// Occurs before an item made for a data item is added and bound.
		/// </summary>
		[Category("Data")]
		[Description("Fires before an item is data bound.")]
		public event BeforeItemDataBindEventHandler BeforeItemDataBind
		{
			add { Events.AddHandler(EventBeforeItemDataBind, value); }
			remove { Events.RemoveHandler(EventBeforeItemDataBind, value); }
		}

		/// <summary>
		/// Occurs when an item has been bound to its data item.
		/// </summary>
		[Category("Data")]
		[Description("Fires when an item is data bound.")]
		public event ItemDataBoundEventHandler ItemDataBound
		{
			add { Events.AddHandler(EventItemDataBound, value); }
			remove { Events.RemoveHandler(EventItemDataBound, value); }
		}

		/// <summary>
		/// Occurs when the user deletes an item with the edit items UI.
		/// </summary>
		[Category("Events")]
		[Description("Fires when an item is deleted.")]
		public event ItemDeleteHandler ItemDelete
		{
			add { Events.AddHandler(EventItemDelete, value); }
			remove { Events.RemoveHandler(EventItemDelete, value); }
		}

		/// <summary>
		/// Occurs when a property of an item changes.
		/// </summary>
		[Category("Events")]
		[Description("Fires when a property of an item changes.")]
		public event C1ItemPropertyChangedEventHandler ItemPropertyChanged
		{
			add { Events.AddHandler(EventItemPropertyChanged, value); }
			remove { Events.RemoveHandler(EventItemPropertyChanged, value); }
		}

		internal void RaiseItemPropertyChanged(C1ItemPropertyChangedEventArgs e)
		{
			C1ItemPropertyChangedEventHandler handler = (C1ItemPropertyChangedEventHandler)Events[EventItemPropertyChanged];
			if (handler != null)
				handler(this, e);
		}

		internal void RaiseBeforeItemDataBind(BeforeItemDataBindEventArgs e)
		{
			BeforeItemDataBindEventHandler handler = (BeforeItemDataBindEventHandler)Events[EventBeforeItemDataBind];
			if (handler != null)
				handler(e);
		}

		internal void RaiseItemDataBound(ItemDataBoundEventArgs e)
		{
			ItemDataBoundEventHandler handler = (ItemDataBoundEventHandler)Events[EventItemDataBound];
			if (handler != null)
				handler(e);
		}

		private void RaiseItemEvent(object key, C1NavigationListItem item)
		{
			C1NavigationListBaseEventHandler handler = (C1NavigationListBaseEventHandler)Events[key];
			if (handler != null)
				handler(this, new C1NavigationListBaseEventArgs(item));
		}

		#endregion

		#region Items

		/// <summary>
		/// Marks the items to be saved whole with the view state, after their structure changed.
		/// </summary>
		internal void SetDirty()
		{
			if (IsTrackingViewState)
				_dirty = true;
		}

		/// <summary>
		/// Called by the item collections: the levels are made again before they render.
		/// </summary>
		internal void OnItemsStructureChanged()
		{
			if (ChildControlsCreated)
				_structureChanged = true;
		}

		/// <summary>
		/// Finds the item with the ID at any level.
		/// </summary>
		/// <param name="id">ID of the item.</param>
		/// <returns>The item, or null.</returns>
		public C1NavigationListItem FindItemByID(string id)
		{
			return FindItem(this, delegate(C1NavigationListItem item) { return item.ID == id; });
		}

		/// <summary>
		/// Finds the item with the path at any level.
		/// </summary>
		/// <param name="path">Path of the item, such as "_0_2".</param>
		/// <returns>The item, or null.</returns>
		public C1NavigationListItem FindItemByPath(string path)
		{
			return FindItem(this, delegate(C1NavigationListItem item) { return item.Path == path; });
		}

		private static C1NavigationListItem FindItem(IC1NavigationListItemCollectionOwner owner, Predicate<C1NavigationListItem> match)
		{
			foreach (C1NavigationListItem item in owner.Items)
			{
				if (match(item))
					return item;
				C1NavigationListItem found = FindItem(item, match);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>
		/// Gets the css classes of an item image at the position.
		/// </summary>
		internal static string GetImageCssClass(ImagePosition position, string imageUrl)
		{
			if (string.IsNullOrEmpty(imageUrl))
				return "C1Image";
			return position == ImagePosition.Right ? "C1Image C1ImageRight" : "C1Image C1ImageLeft";
		}

		/// <summary>
		/// Resolves a URL for the browser; "res:name" is an image embedded with the list.
		/// </summary>
		public new string ResolveClientUrl(string relativeUrl)
		{
			if (string.IsNullOrEmpty(relativeUrl))
				return relativeUrl;
			if (relativeUrl.StartsWith("res:"))
			{
				if (Page == null)
					return string.Empty;
				return Page.ClientScript.GetWebResourceUrl(typeof(C1NavigationList),
					"C1.Web.iPhone.C1NavigationList.Resources." + relativeUrl.Substring(4));
			}
			return base.ResolveClientUrl(relativeUrl);
		}

		#endregion

		#region Data binding

		internal C1NavigationListItemBinding GetBinding(string dataType, int depth)
		{
			return DataBindings.FindBinding(dataType, depth);
		}

		/// <summary>
		/// Makes the item for a data item: the type named by the binding's ItemTypeField (or the
		/// data's ItemType), a link item for navigation data with a URL, else a plain item.
		/// </summary>
		internal C1NavigationListItem CreateItem(IHierarchyData data, C1NavigationListItemBinding binding)
		{
			string typeName = C1NavigationListItem.FromPropertyValues(data, TypeDescriptor.GetProperties(data), binding, "ItemType");
			if (!string.IsNullOrEmpty(typeName))
			{
				Type type = typeof(C1NavigationListItem).Assembly.GetType(typeof(C1NavigationListItem).Namespace + "." + typeName.Trim());
				if (type != null && typeof(C1NavigationListItem).IsAssignableFrom(type) && !type.IsAbstract)
					return (C1NavigationListItem)Activator.CreateInstance(type);
			}
			else if (data is INavigateUIData && !string.IsNullOrEmpty(((INavigateUIData)data).NavigateUrl))
				return new C1NavigationListLinkItem();
			return new C1NavigationListItem();
		}

		/// <summary>
		/// Binds the list to its data source when it has one.
		/// </summary>
		protected override void OnDataBinding(EventArgs e)
		{
			base.OnDataBinding(e);
			PerformDataBinding();
		}

		private void EnsureDataBound()
		{
			if (_requiresDataBinding && DataSourceID.Length > 0)
				DataBind();
		}

		private void PerformDataBinding()
		{
			IHierarchicalEnumerable data = GetData();
			if (data == null)
				return;
			_requiresDataBinding = false;
			Items.Clear();
			foreach (object dataItem in data)
			{
				IHierarchyData hdata = data.GetHierarchyData(dataItem);
				C1NavigationListItemBinding binding = GetBinding(hdata.Type, 0);
				BeforeItemDataBindEventArgs e = new BeforeItemDataBindEventArgs(CreateItem(hdata, binding), hdata);
				RaiseBeforeItemDataBind(e);
				if (e.Cancel || e.Item == null)
					continue;
				C1NavigationListItem item = e.Item;
				Items.Add(item);
				item.DataBind(binding, data, dataItem, hdata, 0, AutoBind);
				if (hdata.HasChildren)
				{
					IHierarchicalEnumerable children = hdata.GetChildren();
					if (children != null)
						item.DataBindInternal(children, 1, binding);
				}
			}
		}

		private IHierarchicalEnumerable GetData()
		{
			object source = _dataSource;
			if (DataSourceID.Length > 0)
			{
				source = null;
				for (Control container = NamingContainer; container != null && source == null; container = container.NamingContainer)
					source = container.FindControl(DataSourceID);
				if (!(source is IHierarchicalDataSource))
					throw new HttpException("C1NavigationList '" + ID + "': DataSourceID '" + DataSourceID + "' must name a hierarchical data source control.");
			}
			if (source is IHierarchicalDataSource)
				return ((IHierarchicalDataSource)source).GetHierarchicalView(string.Empty).Select();
			return source as IHierarchicalEnumerable;
		}

		#endregion

		#region Levels

		/// <summary>
		/// Makes the containers of the levels: one for the first level and one for each item
		/// with sub-items; group items show their items in place.
		/// </summary>
		protected override void CreateChildControls()
		{
			EnsureDataBound();
			Controls.Clear();
			_containers.Clear();
			AddLevel(this, AddContainer(Path, false));
			if (!ContainsLevel(CurrentPath))
				ViewState["CurrentPath"] = string.Empty;
		}

		private Control AddContainer(string path, bool onDemand)
		{
			Control container = onDemand ? (Control)new UpdatableContainerPanel(path) : new ContainerPanel(path);
			container.ID = "Container" + path;
			Controls.Add(container);
			_containers.Add(container, path);
			return container is UpdatePanel ? ((UpdatePanel)container).ContentTemplateContainer : container;
		}

		private bool ContainsLevel(string path)
		{
			return _containers.ContainsValue(path);
		}

		private void AddLevel(IC1NavigationListItemCollectionOwner owner, Control container)
		{
			if (owner.SubList != null && owner.SubList.Parent != null)
				owner.SubList.Parent.Controls.Remove(owner.SubList);
			SubList list = new SubList(owner, this);
			container.Controls.Add(list);
			foreach (C1NavigationListItem item in owner.Items)
			{
				InstantiateTemplate(item, owner);
				if (item.Parent != null)
					item.Parent.Controls.Remove(item);
				list.Controls.Add(item);
				if (item is C1NavigationListGroupItem)
					AddLevel(item, item);
				else if (item.HasChildItems())
				{
					string path = item.Path;
					Control level = AddContainer(path, LoadOnDemand);
					// A level loaded on demand is filled only while it, or a level below it, is shown.
					if (!LoadOnDemand || CurrentPath == path || CurrentPath.StartsWith(path + "_"))
						AddLevel(item, level);
				}
			}
		}

		private static void InstantiateTemplate(C1NavigationListItem item, IC1NavigationListItemCollectionOwner owner)
		{
			if (item.IsTemplated)
				return;
			ITemplate template = item.Template;
			if (template == null && owner is C1NavigationListGroupItem)
				template = ((C1NavigationListGroupItem)owner).ItemsTemplate;
			if (template == null)
				return;
			item.IsTemplated = true;
			template.InstantiateIn(item.TemplateContainer);
		}

		#endregion

		#region Postback

		/// <summary>
		/// Loads the posted state of the levels, then the list's own client data.
		/// </summary>
		public override bool LoadPostData(string postDataKey, NameValueCollection postCollection)
		{
			// The items take their state of the last response as they join the levels.
			EnsureChildControls();
			Dictionary<C1NavigationListItem, bool> checkedBefore = new Dictionary<C1NavigationListItem, bool>();
			CollectChecked(this, checkedBefore);
			LoadLevelState(this, postCollection);
			foreach (KeyValuePair<C1NavigationListItem, bool> pair in checkedBefore)
				if (IsChecked(pair.Key) != pair.Value && !_pendingChecked.Contains(pair.Key))
					_pendingChecked.Add(pair.Key);
			bool eventLoaded = base.LoadPostData(postDataKey, postCollection);
			return eventLoaded || _pendingChecked.Count > 0 || _pendingDeletes.Count > 0;
		}

		private static void CollectChecked(IC1NavigationListItemCollectionOwner owner, Dictionary<C1NavigationListItem, bool> values)
		{
			foreach (C1NavigationListItem item in owner.Items)
			{
				if (item is C1NavigationListSwitchItem || item is C1NavigationListOptionItem)
					values[item] = IsChecked(item);
				CollectChecked(item, values);
			}
		}

		private static bool IsChecked(C1NavigationListItem item)
		{
			if (item is C1NavigationListSwitchItem)
				return ((C1NavigationListSwitchItem)item).Checked;
			return item is C1NavigationListOptionItem && ((C1NavigationListOptionItem)item).Checked;
		}

		/// <summary>
		/// Reads the field "&lt;ClientID&gt;_&lt;Path&gt;_children_state" of each level: the items
		/// as the client left them.
		/// </summary>
		private void LoadLevelState(IC1NavigationListItemCollectionOwner owner, NameValueCollection postCollection)
		{
			string posted = postCollection[ClientID + "_" + owner.Path + "_children_state"];
			Hashtable state = string.IsNullOrEmpty(posted) ? null : JsonHelper.StringToObject(posted) as Hashtable;
			ArrayList items = state == null ? null : state["Items"] as ArrayList;
			List<C1NavigationListItem> ownItems = new List<C1NavigationListItem>(owner.Items);
			for (int i = 0; i < ownItems.Count; i++)
			{
				Hashtable data = items != null && i < items.Count ? items[i] as Hashtable : null;
				if (data != null)
				{
					ownItems[i].LoadPropertiesFromClientData(data);
					if (data["Deleted"] is bool && (bool)data["Deleted"])
						_pendingDeletes.Add(ownItems[i]);
				}
				LoadLevelState(ownItems[i], postCollection);
			}
		}

		/// <summary>
		/// Loads the level the client shows.
		/// </summary>
		protected override void LoadPropertyFromClientData(string propertyName, object value)
		{
			if (propertyName == "CurrentPath")
				CurrentPath = value == null ? string.Empty : value.ToString();
		}

		/// <summary>
		/// Accepts "ItemClick&lt;path&gt;" and "CheckedChanged&lt;path&gt;" from the client.
		/// </summary>
		protected override bool LoadEventFromClientData(string eventName)
		{
			if (eventName.StartsWith(ClickEvent + "_"))
			{
				_pendingClicks.Add(eventName.Substring(ClickEvent.Length));
				return true;
			}
			if (eventName.StartsWith(CheckedChangedEvent + "_"))
			{
				C1NavigationListItem item = FindItemByPath(eventName.Substring(CheckedChangedEvent.Length));
				if (item != null && !_pendingChecked.Contains(item))
					_pendingChecked.Add(item);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Raises the events loaded from the client: checked changes, clicks, then deletions.
		/// </summary>
		protected override void RaiseLoadedEvents()
		{
			List<C1NavigationListItem> changed = new List<C1NavigationListItem>(_pendingChecked);
			List<string> clicks = new List<string>(_pendingClicks);
			List<C1NavigationListItem> deletes = new List<C1NavigationListItem>(_pendingDeletes);
			_pendingChecked.Clear();
			_pendingClicks.Clear();
			_pendingDeletes.Clear();

			foreach (C1NavigationListItem item in changed)
			{
				if (item is C1NavigationListSwitchItem)
					((C1NavigationListSwitchItem)item).OnCheckedChanged(this);
				else
					((C1NavigationListOptionItem)item).OnCheckedChanged(this);
				RaiseItemEvent(EventItemCheckedChanged, item);
			}
			foreach (string path in clicks)
			{
				C1NavigationListItem item = FindItemByPath(path);
				if (item == null || !item.Enabled)
					continue;
				if (item.CausesValidation && Page != null)
					Page.Validate(item.ValidationGroup);
				item.PerformClick(this);
				RaiseItemEvent(EventItemClick, item);
			}
			foreach (C1NavigationListItem item in deletes)
			{
				ItemDeleteEventArgs e = new ItemDeleteEventArgs();
				ItemDeleteHandler handler = (ItemDeleteHandler)Events[EventItemDelete];
				if (handler != null)
					handler(item, e);
				if (!e.Cancel && item.Owner != null)
					item.Owner.Items.Remove(item);
			}
		}

		#endregion

		#region Life cycle

		/// <summary>
		/// Binds to the data source on the first request, or on each request when the structure
		/// of the items is not kept.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			if (Page != null)
				_requiresDataBinding = !Page.IsPostBack || !TrackItemsStructure;
		}

		/// <summary>
		/// Shows the level asked for by "?&lt;ID&gt;_PathToExpand=&lt;path&gt;", the link that
		/// items with sub-items render when scripts are off.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (Page != null && !IsDesignMode)
			{
				string path = Page.Request.QueryString[ID + "_PathToExpand"];
				if (path != null)
					CurrentPath = path;
			}
			EnsureChildControls();
		}

		/// <summary>
		/// Registers scripts, styles and postback data of the list.
		/// </summary>
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			EnsureDataBound();
			if (_structureChanged)
			{
				_structureChanged = false;
				ChildControlsCreated = false;
			}
			EnsureChildControls();

			if (!IsDesignMode)
			{
				if (Page != null)
					Page.RegisterRequiresPostBack(this);
				ThemeHelper.RegisterRunTimeVisualStyle();
				RegisterSliderStyleSheet();
				CurrentScriptManager.RegisterScriptControl<C1NavigationList>(this);
				foreach (KeyValuePair<Control, string> level in _containers)
					if (level.Key is UpdatePanel && level.Value == CurrentPath && CurrentScriptManager.IsInAsyncPostBack)
						((UpdatePanel)level.Key).Update();
			}
		}

		// Sliders in the items' templates take the list's visual style (C1NavigationList.Slider.cs).
		partial void RegisterSliderStyleSheet();

		/// <summary>
		/// Renders the list with its client data.
		/// </summary>
		protected override void Render(HtmlTextWriter writer)
		{
			EnsureChildControls();
			string cssClass = CssClass;
			string clazz = "C1NavigationList C1NavigationList_" + VisualStyle;
			if (ListType == C1NavigationListType.RoundedCornersList)
				clazz += " C1RoundedCornersList";
			if (!string.IsNullOrEmpty(cssClass))
				clazz += " " + cssClass;
			CssClass = clazz;
			if (!IsDesignMode)
			{
				CurrentScriptManager.RegisterScriptDescriptors(this);
				_serializer.RenderJsonDataField(writer);
			}
			base.Render(writer);
			CssClass = cssClass;
		}

		/// <summary>
		/// Renders the levels: only the shown one is visible; without scripts only it is sent.
		/// </summary>
		protected override void RenderContents(HtmlTextWriter writer)
		{
			bool noScript = IsDesignMode || Common.IsJavascriptDisabled;
			foreach (Control control in Controls)
			{
				string path;
				if (_containers.TryGetValue(control, out path) && path != CurrentPath)
				{
					if (noScript)
						continue;
					writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
				}
				control.RenderControl(writer);
			}
			if (IsDesignMode)
				ThemeHelper.RenderDesignTimeVisualStyle(writer);
		}

		/// <summary>
		/// Returns the script descriptor of the client list.
		/// </summary>
		protected override List<ScriptDescriptor> GetScriptDescriptors()
		{
			List<ScriptDescriptor> descriptors = new List<ScriptDescriptor>();
			descriptors.Add(new ScriptControlDescriptor("C1.Web.iPhone.C1NavigationList.C1NavigationList", ClientID));
			return descriptors;
		}

		/// <summary>
		/// Returns the script references of the list.
		/// </summary>
		protected override List<ScriptReference> GetScriptReferences()
		{
			List<ScriptReference> scriptReferences = base.GetScriptReferences();
			scriptReferences.AddRange(GetControlScriptReferences());
			return scriptReferences;
		}

		/// <summary>
		/// Returns the script references of the client list.
		/// </summary>
		public static List<ScriptReference> GetControlScriptReferences()
		{
			List<ScriptReference> references = new List<ScriptReference>();
			references.AddRange(FrameworkStringConstants.GetStaticScriptReferences());
			ScriptReference reference = new ScriptReference("C1.Web.iPhone.C1NavigationList.Resources.C1NavigationListClient.js", "C1.Web.iPhone.3");
			reference.NotifyScriptLoaded = true;
			references.Add(reference);
			return references;
		}

		#endregion

		#region View state

		/// <summary>
		/// Starts tracking the state of the list, its item defaults and its items.
		/// </summary>
		protected override void TrackViewState()
		{
			base.TrackViewState();
			((IStateManager)ItemDefaults).TrackViewState();
			((IStateManager)_items).TrackViewState();
		}

		/// <summary>
		/// Saves the state of the list, its item defaults and its items.
		/// </summary>
		protected override object SaveViewState()
		{
			if (_dirty)
				_items.ResetDirty();
			object[] state = new object[] { base.SaveViewState(), ((IStateManager)ItemDefaults).SaveViewState(), ((IStateManager)_items).SaveViewState() };
			return state[0] == null && state[1] == null && state[2] == null ? null : state;
		}

		/// <summary>
		/// Loads the state of the list, its item defaults and its items.
		/// </summary>
		protected override void LoadViewState(object savedState)
		{
			object[] state = savedState as object[];
			if (state == null)
			{
				base.LoadViewState(savedState);
				return;
			}
			base.LoadViewState(state[0]);
			if (state[1] != null)
				((IStateManager)ItemDefaults).LoadViewState(state[1]);
			if (state[2] != null)
				((IStateManager)_items).LoadViewState(state[2]);
		}

		#endregion
	}
}
