using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing.Design;
using System.ComponentModel.Design;

namespace C1.Web.iPhone.C1TabBarController
{
	/// <summary>
	/// Abstract tab bar that renders its items as child controls, keeps the selected index in view
	/// state and posts the selection back through client data or a postback event.
	/// </summary>
	public abstract class C1TabBarControllerBase : C1ThemeableControl, INamingContainer, IC1ThemeSupport, IC1Serializable, ICallbackEventHandler, IPostBackEventHandler, IPostBackDataHandler
	{
		JsonSerializableHelper _jsonHelper;
		#region Ctors
		/// <summary>
		/// Initializes a new instance of the <see cref="C1TabBarControllerBase"/> class.
		/// </summary>
		public C1TabBarControllerBase()
			: base(HtmlTextWriterTag.Div)
		{
			_jsonHelper = new JsonSerializableHelper(this, this);
			_ajaxHelper = new C1AjaxHelper(this);
		}
		#endregion end of Ctors.

		#region ** properties

		#region **Multi view property

		/// <summary>
		/// Gets or sets the multi view client id that will be used to switch views.
		/// </summary>
		[DefaultValue("")]
		[Description("The multi view client ID that will be bound to control.")]
		[LayoutAttribute(LayoutType.Behavior)]
		[Category("Behavior")]
		public string MultiViewID
		{
			get
			{
				if (this.ViewState["MultiViewID"] != null)
				{
					return (string)this.ViewState["MultiViewID"];
				}
				return "";
			}
			set
			{
				if (MultiViewID != value)
				{
					this.ViewState["MultiViewID"] = value;

					OnPropertyChanged("MultiViewID");
				}				
			}
		}

		/// <summary>
		/// Gets or sets the multi view behavior mode when mult view is set.
		/// </summary>
		[Description("Determines multi view behavior mode when multi view is bound to tab controller. ")]
		[DefaultValue(MultiViewBehaviorMode.Auto)]
		[LayoutAttribute(LayoutType.Behavior)]
		[Category("Behavior")]
		[Json(true, true, MultiViewBehaviorMode.Auto)]
		public MultiViewBehaviorMode MultiViewBehaviorMode
		{
			get
			{
				if (this.ViewState["MultiViewBehaviorMode"] != null)
				{
					return (MultiViewBehaviorMode)this.ViewState["MultiViewBehaviorMode"];
				}
				return MultiViewBehaviorMode.Auto;
			}
			set
			{
				if (MultiViewBehaviorMode != value)
				{
					this.ViewState["MultiViewBehaviorMode"] = value;
					OnPropertyChanged("MultiViewBehaviorMode");
				}
			}
		}

		[Json(true, true, "")]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string ResolvedMultiViewID
		{
			get {
				// An empty MultiViewID resolves to an empty string without searching the page.
				if (MultiViewID == "")
					return "";
				// The ID is matched against control IDs, and the client ID of the first match is
				// what the client receives.
				return DetectMultiView(this.MultiViewID);
			}
		}

		private string DetectMultiView(string multiViewID)
		{
			// At design time there is no page tree to search, so the raw ID is returned unchanged.
			if (this.IsDesignMode)
				return multiViewID;
			ControlCollection collection = this.Page.Controls;
			string mId = FindControlRecursive(collection, multiViewID);
			// If no control matches, the ID as written is kept so the client can still try it
			// directly.
			if (mId != "")
				multiViewID = mId;
			return multiViewID;
		}

		/// <summary>
		/// Depth-first search over the whole page tree that returns the client ID of the first
		/// control whose ID equals multiViewID, or an empty string when nothing matches.
		/// </summary>
		private string FindControlRecursive(ControlCollection collection, string multiViewID)
		{
			if (collection != null)
			{
				for (int i = 0; i < collection.Count; i++)
				{
					Control child = collection[i];
					if (child.ID == multiViewID)
					{
						return child.ClientID;
					}
					string multiId = "";
					if (child is UserControl)
					{
						multiId = FindControlRecursive(((UserControl)child).Controls, multiViewID);
					}
					else
					{
						multiId = FindControlRecursive(child.Controls, multiViewID);
					}
					// An empty result means the subtree had no match, so the search moves on to
					// the next sibling.
					if (multiId != "")
						return multiId;
				}
			}
			return "";
		}

		#endregion

		/// <summary>
		/// Gets or sets a value indicating whether a child control causes a postback. 
		/// </summary>

		[Description("Gets or sets a value that determines whether postback to server when selected index is changed.")]
		[Json(true)]
		[Category("Behavior")]
		[DefaultValue(false)]
		[LayoutAttribute(LayoutType.Behavior)]
		public bool AutoPostBack
		{
			get
			{
				return (this.ViewState["AutoPostBack"] != null && (bool)this.ViewState["AutoPostBack"]);
			}
			set
			{
				if (AutoPostBack != value)
				{
					this.ViewState["AutoPostBack"] = value;
					OnPropertyChanged("AutoPostBack");
				}				
			}
		}

		/// <summary>
		/// This is held in a field, not view state, so a value not sent back from the client
		/// returns to true on the next request.
		/// </summary>
		private bool _DisplayVisisble = true;
		/// <summary>
		/// Gets or sets a value indicating whether to show the server control
		/// in web page.
		/// </summary>
		[Description("Gets or sets a value that indicates whether a server control will be shown as UI on the page.")]
		[DefaultValue(true)]
		[Json(true, true, true)]
		public virtual bool DisplayVisible
		{
			get
			{
				return _DisplayVisisble;
			}
			set
			{
				if (DisplayVisible != value)
				{
					_DisplayVisisble = value;

					OnPropertyChanged("DisplayVisible");
				}
			}
		}

		[Json(true)]
		public override string UniqueID
		{
			get
			{
				return base.UniqueID;
			}
		}

		[Category("Behavior")]
		[Description("Gets or sets the index of the selected tab.")]
		[NotifyParentProperty(true)]
		[DefaultValue(0)]
		[LayoutAttribute(LayoutType.Behavior)]
		[Json(true, true, 0)]
		public int SelectedIndex
		{
			get
			{
				if (this.ViewState["SelectedIndex"] == null)
					return 0;
				int index = (int)this.ViewState["SelectedIndex"];
				// An index past the end, for example 3 after the list shrinks to 2 items, is
				// cleared and read as 0. Negative values pass through unchanged.
				if (index >= this.Items.Count)
				{
					this.ViewState["SelectedIndex"] = null;
					index = 0;
				}
				return index;
			}
			set
			{
				// The comparison goes through the getter, so an out-of-range stored value is
				// normalised before the new value is compared.
				if (value != this.SelectedIndex)
				{
					this.ViewState["SelectedIndex"] = value;
					OnPropertyChanged("SelectedIndex");
				}
			}
		}

		/// <summary>
		/// Client side event that occurs when selected index changed.
		/// </summary>
		[Category("Client Side Events")]
		[Description("This client side event fires on client side when selected index is changed.")]
		[Bindable(false)]
		[DefaultValue("")]
		[LayoutAttribute(LayoutType.Behavior)]
		[Json(true, true, "")]
		[Editor("C1.Web.iPhone.Design.UITypeEditors.C1ClientHandlerUITypeEditor", typeof(UITypeEditor))]
		[ClientSideHandlerArgs("tabController, index")]
		public string OnClientSelectedIndexChanged
		{
			get
			{
				return (this.ViewState["OnClientSelectedIndexChanged"] == null) ? string.Empty : (string)this.ViewState["OnClientSelectedIndexChanged"];
			}
			set
			{
				// Unlike the other setters, this one raises no property-changed notification.
				if (OnClientSelectedIndexChanged != value)
				{
					this.ViewState["OnClientSelectedIndexChanged"] = value;
				}
			}
		}
				

		public override string[] EmbeddedVisualStyles
		{
			get
			{
				return new string[] { "IPhone" };
			}
		}
		#endregion

		#region **Events
		/// <summary>
		/// Indicating whether selected index changed event is handled on server side.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Json(true, true, false)]
		public bool PostbackOnSelectedIndexChanged
		{
			get
			{
				// True only while a server handler is attached, so the client posts back for this
				// event only when someone listens for it.
				return this.SelectedIndexChanged != null;
			}
		}

		/// <summary>
		/// This event fires when selected index changed.
		/// </summary>
		[Category("Events")]
		[Description("This event occurs when selected index changed.")]
		[Browsable(true)]
		public event C1SelectedIndexChangedEventHandler SelectedIndexChanged;

		/// <summary>
		/// Called by server.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnSelectedIndexChanged(C1SelectedIndexChangedEventArgs e)
		{
			if (this.SelectedIndexChanged != null)
				this.SelectedIndexChanged(e);
		}

		#endregion

		protected abstract string DetermineControlCssClassName();

		/// <summary>
		/// Gets the global items collection.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public abstract C1TabBarItemCollectionBase Items { get;}

		/// <summary>
		/// Creates the child controls from the items.
		/// </summary>
		protected override void CreateChildControls()
		{
			// Items are added as child controls in collection order, so the child at index i is
			// always Items[i] after this runs.
			this.Controls.Clear();
			for (int i = 0; i < this.Items.Count; i++)
				this.Controls.Add(this.Items[i]);
		}

		protected override void EnsureChildControls()
		{
			base.EnsureChildControls();
			// Rebuilds when the item count has changed since the children were created. Only the
			// count is compared, not which items are present.
			if (this.Controls.Count != this.Items.Count)
			{
				this.Controls.Clear();
				CreateChildControls();
			}
			for (int i = 0; i < this.Items.Count; i++)
			{
				C1TabBarItemBase item = this.Items[i];
			}
		}

		/// <summary>
		/// Adds the HTML attributes and styles that need to be rendered to the specified System.Web.UI.HtmlTextWriterTag.
		/// </summary>
		/// <param name="writer">The System.Web.UI.HtmlTextWriter that represents the output stream to render HTML content on the client.</param>
		protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
			EnsureID();
			base.AddAttributesToRender(writer);
			// The control is hidden with CSS rather than left out, so the client can show it
			// again. It stays visible in the designer.
			if (this.DisplayVisible == false && IsDesignMode == false)
				writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
		}

		private bool _isPreviewDirty = false;
		internal bool IsPreviewDirty
		{
			get
			{
				return _isPreviewDirty;
			}
			set
			{
				_isPreviewDirty = value;

			}
		}

		/// <summary>
		/// Sends control and its children content to the specified HTML writer.
		/// </summary>
		/// <param name="writer">A System.Web.UI.HtmlTextWriter that represents the output stream to render HTML content on the client.</param>
		protected override void Render(HtmlTextWriter writer)
		{
			this.EnsureChildControls();

			// A dirty preview forces a rebuild. Failures are swallowed so the designer still
			// renders whatever children exist.
			if (this._isPreviewDirty)
			{
				try
				{
					this.CreateChildControls();
					this._isPreviewDirty = false;
				}
				catch (Exception)
				{ }
			}
			// Without JavaScript a hidden control could never be shown again, so nothing is
			// rendered at all.
			if (DisplayVisible == false && Common.IsJavascriptDisabled == true)
				return;

			string cssClassName = this.CssClass;
			string controlCssName = this.DetermineControlCssClassName();
			if (!string.IsNullOrEmpty(cssClassName))
				controlCssName = cssClassName + " " + controlCssName;

			// set themed class
			this.CssClass = controlCssName;
			base.Render(writer);
			this.CssClass = cssClassName;

			if (!IsDesignMode)
			{
				// Render json data field in the html tag of the whole control
				_jsonHelper.RenderJsonDataField(writer);

				// bind this control to the client
				CurrentScriptManager.RegisterScriptDescriptors(this);
			}

		}

		/// <summary>
		/// Server code overrides this method to render specified renderTarget's contents.
		/// </summary>
		/// <param name="writer">Contains a rendering destination.</param>
		protected override void RenderContents(HtmlTextWriter writer)
		{
			// The designer lays items out in a centred one-row table, with each child in its own
			// cell.
			if (IsDesignMode)
			{
				writer.AddAttribute(HtmlTextWriterAttribute.Align, "center");
				writer.AddAttribute(HtmlTextWriterAttribute.Border, "0");
				writer.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "0");
				writer.AddAttribute(HtmlTextWriterAttribute.Cellspacing, "0");
				writer.RenderBeginTag(HtmlTextWriterTag.Table);
				writer.RenderBeginTag(HtmlTextWriterTag.Tr);
				writer.AddAttribute(HtmlTextWriterAttribute.Align, "center");
				writer.AddAttribute(HtmlTextWriterAttribute.Valign, "middle");

				ControlCollection controls = this.Controls;
				for (int i = 0; i < controls.Count; i++)
				{
					writer.RenderBeginTag(HtmlTextWriterTag.Td);
					controls[i].RenderControl(writer);
					writer.RenderEndTag();
				}
			}
			else
			{
				writer.AddAttribute(HtmlTextWriterAttribute.Class, "c1-align-center-to-left");
				writer.RenderBeginTag(HtmlTextWriterTag.Div);

				writer.AddAttribute(HtmlTextWriterAttribute.Class, "c1-align-center-to-right");
				writer.RenderBeginTag(HtmlTextWriterTag.Div);
				// Children are rendered inside two nested wrapper divs. The end tags below close
				// those two divs in the runtime branch, or the row and table in the design branch.
				base.RenderContents(writer);
			}

			if (IsDesignMode)
			{
				writer.RenderEndTag();
				writer.RenderEndTag();
			}
			else
			{
				writer.RenderEndTag();
				writer.RenderEndTag();
			}

			if (IsDesignMode) ThemeHelper.RenderDesignTimeVisualStyle(writer);
		}

		#region ** Client Callback

		private C1SelectedIndexChangedEventArgs _postbackEventArgs;

		/// <summary>
		/// Overridden. Processes property values being restored from client.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="value">Serialized data of the property.</param>
		protected override void LoadPropertyFromClientData(string propertyName, object value)
		{
			switch (propertyName)
			{
				case "SelectedIndex":
					SelectedIndex = (int)value;
					break;
				case "DisplayVisible":
					this.DisplayVisible = (bool)value;
					break;
			}
		}

		/// <summary>
		/// Overridden. Processes events being restored from client.
		/// </summary>
		/// <param name="eventName">Name of the event.</param>
		/// <returns></returns>
		protected override bool LoadEventFromClientData(string eventName)
		{
			bool handled = false;
			// Client events use the form "SelectedIndexChanged:<index>", for example
			// "SelectedIndexChanged:2" gives index 2. A non-numeric suffix throws from
			// Int32.Parse.
			if (eventName.StartsWith("SelectedIndexChanged:"))
			{
				_postbackEventArgs = new C1SelectedIndexChangedEventArgs(Int32.Parse(eventName.Replace("SelectedIndexChanged:", "")));
				handled = true;
			}
			return handled;
		}

		/// <summary>
		/// Overridden. 
		/// </summary>
		protected override void RaiseLoadedEvents()
		{
			// The event is stored while loading and raised here after the base has applied the
			// loaded state, so handlers see the restored SelectedIndex.
			base.RaiseLoadedEvents();

			if (_postbackEventArgs != null)
			{
				OnSelectedIndexChanged(_postbackEventArgs);
				// Cleared so the same event is not raised a second time in this request.
				_postbackEventArgs = null;
			}
		}

		#endregion

		#region **IScriptControl Members

		internal static List<ScriptReference> GetInternalClientReferences()
		{
			List<ScriptReference> scripts = new List<ScriptReference>();
			const string scriptName = "C1.Web.iPhone.C1TabBarController.Resources.C1TabControllerClient.js";
			// Loads the embedded client script from the named assembly. NotifyScriptLoaded tells
			// the AJAX script loader when the file has finished loading.
			ScriptReference tabControllerReferences = new ScriptReference(scriptName, "C1.Web.iPhone.3");
			tabControllerReferences.NotifyScriptLoaded = true;
			scripts.Add(tabControllerReferences);
			return scripts;
		}

		/// <summary>
		/// Overridden. Returns the global script references.
		/// </summary>
		/// <returns></returns>
		protected override List<ScriptReference> GetScriptReferences()
		{
			List<ScriptReference> scripts = base.GetScriptReferences();
			return scripts;
		}

		#endregion

		#region ** ISerializable Members

		#region ** Layout

		/// <summary>
		/// Overridden. Saves the changes to file.
		/// </summary>
		/// <param name="filename"></param>
		public void SaveLayout(string filename)
		{
			C1TabBarControllerSerializer layout = new C1TabBarControllerSerializer(this);
			layout.SaveLayout(filename);
		}

		/// <summary>
		/// Overridden. Saves the changes to file.
		/// </summary>
		/// <param name="stream"></param>
		public void SaveLayout(System.IO.Stream stream)
		{
			C1TabBarControllerSerializer layout = new C1TabBarControllerSerializer(this);
			layout.SaveLayout(stream);
		}

		/// <summary>
		/// Loads changes from file and applies them to instance.
		/// </summary>
		/// <param name="filename"></param>
		public void LoadLayout(string filename)
		{
			// Applies every layout category. The overloads with layoutTypes restrict which
			// categories are applied.
			LoadLayout(filename, LayoutType.All);
		}

		/// <summary>
		/// Loads changes from file and applies them to instance.
		/// </summary>
		/// <param name="stream"></param>
		public void LoadLayout(System.IO.Stream stream)
		{
			LoadLayout(stream, LayoutType.All);
		}

		/// <summary>
		/// Loads changes from file and applies them to instance.
		/// </summary>
		/// <param name="filename"></param>
		/// <param name="layoutTypes"></param>
		public void LoadLayout(string filename, LayoutType layoutTypes)
		{
			C1TabBarControllerSerializer layout = new C1TabBarControllerSerializer(this);
			layout.LoadLayout(filename, layoutTypes);
		}

		/// <summary>
		/// Loads changes from file and applies them to instance.
		/// </summary>
		/// <param name="stream"></param>
		/// <param name="layoutTypes"></param>
		public void LoadLayout(System.IO.Stream stream, LayoutType layoutTypes)
		{
			C1TabBarControllerSerializer layout = new C1TabBarControllerSerializer(this);
			layout.LoadLayout(stream, layoutTypes);
		}
		#endregion

		#endregion

		#region ** ICallbackeventHandler

		private string _returnValue = "";
		private string callbackArg;
		string System.Web.UI.ICallbackEventHandler.GetCallbackResult()
		{
			return this._ajaxHelper.PrepareResponse(_returnValue);
		}

		void System.Web.UI.ICallbackEventHandler.RaiseCallbackEvent(string eventArgument)
		{
			// Only the processed argument is stored. The reply comes from _returnValue, which
			// stays empty unless handleCallback has set it.
			this.callbackArg = _ajaxHelper.ProcessRequest(eventArgument);
		}

		private void handleCallback(string temp)
		{
			_returnValue = "ok";
		}


		internal C1AjaxHelper _ajaxHelper;

		#endregion
	}
}
