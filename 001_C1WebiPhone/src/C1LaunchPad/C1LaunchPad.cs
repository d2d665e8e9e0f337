using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Collections.ObjectModel;
using System.IO;
using C1.Web.iPhone.Design;
using System.Web.Script.Serialization;
using System.Drawing.Design;
using System.Collections;

namespace C1.Web.iPhone.C1LaunchPad
{
	using C1.Web.iPhone.Licensing;

	/// <summary>
	/// A C1LaunchPad control is designed to provide a launch style of navigation in your iOS or Android only application.
	/// </summary>
	[ToolboxData("<{0}:C1LaunchPad runat=server></{0}:C1LaunchPad>")]
	[LicenseProvider(typeof(C1LicenseProvider))]
	[ToolboxBitmap(typeof(C1LaunchPad), "C1LaunchPad.png")]
	[Designer(typeof(C1LaunchPadDesigner))]
	public class C1LaunchPad :
		C1ThemeableControl,
		INamingContainer,
		IC1Serializable,
		IWebApplicationMasterControl,
		IPostBackDataHandler,
		IPostBackEventHandler
	{
		#region ** fields
		Collection<C1LaunchPage> _pages;
		C1LaunchPadItemCollection _toolbarItems;
		// serializer helper.
		JsonSerializableHelper _helper;
		#endregion

		#region ** constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="C1LaunchPad"/> class.
		/// </summary>
		public C1LaunchPad()
			: base(HtmlTextWriterTag.Div)
		{
			this._helper = new JsonSerializableHelper(this, this);
		}
		#endregion

		#region ** overrides

		/// <summary>
		/// Gets a ControlCollection object that represents the child controls for a specified server control in the UI hierarchy.
		/// </summary>
		/// <returns>A ControlCollection that represents the child controls.</returns>
		public override ControlCollection Controls
		{
			get
			{
				// Forces child creation before any caller reads the collection, so Pages and
				// toolbar items are always attached when the control tree is walked.
				this.EnsureChildControls();
				return base.Controls;
			}
		}

		/// <summary>
		/// Gets the featured pages.
		/// </summary>
		/// <value>A collection that contains the <see cref="C1LaunchPage"/> objects shown by the C1LaunchPad 
		/// control. The default value is an empty collection.</value>
		[Layout(LayoutType.Appearance)]
		[NotifyParentProperty(true)]
		[Browsable(false)]
		[Category("Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[Json(true)]
		public Collection<C1LaunchPage> Pages
		{
			get
			{
				// Created lazily so markup and layout loading can fill the same instance; the
				// collection is never null.
				if (this._pages == null)
				{
					this._pages = new Collection<C1LaunchPage>();
				}

				return this._pages;
			}
		}

		/// <summary>
		/// Gets c1launchpaditem
		/// </summary>
		/// <returns>A System.Collections.Generic.IList that contains <see cref="C1LaunchPadItem"/> objects that represent 
		/// controls in the C1LaunchPad control.</returns>
		[Layout(LayoutType.Appearance)]
		[NotifyParentProperty(true)]
		[Browsable(false)]
		[RefreshProperties(RefreshProperties.All)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[MergableProperty(false)]
		[Description("Gets a C1LaunchPadItemCollection object that includes the child items in the C1LaunchPad control.")]
		[Category("Appearance")]
		[Json(true)]
		public virtual C1LaunchPadItemCollection ToolbarItems
		{
			get
			{
				// The toolbar collection has no page, so the second argument is null; items added
				// through it get this control as owner.
				if (this._toolbarItems == null)
				{
					this._toolbarItems = new C1LaunchPadItemCollection(this, null);
				}

				return this._toolbarItems;
			}
		}

		/// <summary>
		/// Gets the built-in visual styles of the control.
		/// </summary>
		/// <returns>Array of built-in visual styles.</returns>
		public override string[] EmbeddedVisualStyles
		{
			get
			{
				return new string[] { "IPhone" };
			}
		}

		/// <summary>
		/// Gets or sets the index of the selected page.
		/// </summary>
		/// <remarks>
		/// Negative values are treated as 0.
		/// </remarks>
		/// <value>
		/// An integer value that represents the index of the current selected page.
		/// The default value is 0
		/// </value>
		[DefaultValue(0)]
		[Json(true, true, 0)]
		[Description("Gets or sets the index of the selected page.")]
		public virtual int SelectedPageIndex
		{
			get
			{
				if (this.ViewState["SelectedPageIndex"] != null)
				{
					return (int)this.ViewState["SelectedPageIndex"];
				}

				return 0;
			}
			set
			{
				// Negative input is clamped to 0, but there is no upper bound: an index past the
				// last visible page renders no page and marks no pager dot active.
				if (value < 0)
				{
					value = 0;
				}

				// Writes to ViewState and raises the change only when the value differs, so
				// setting the current value is a no-op.
				if (this.SelectedPageIndex != value)
				{
					this.ViewState["SelectedPageIndex"] = value;
					this.OnPropertyChanged("SelectedPageIndex");
				}
			}
		}
		#region Width
		/// <summary>
		/// Hide the Width of the control.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Unit Width
		{
			get
			{
				return base.Width;
			}
			set
			{
				base.Width = value;
			}
		}
		#endregion

		#region Height
		/// <summary>
		/// Hide the Height of the control.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Unit Height
		{
			get
			{
				return base.Height;
			}
			set
			{
				base.Height = value;
			}
		}
		#endregion

		/// <summary>
		/// Creates the child controls in the control.
		/// </summary>
		protected override void CreateChildControls()
		{
			base.CreateChildControls();

			// Clears before adding so repeated calls do not attach the same pages and items twice.
			this.Controls.Clear();
			// Only visible pages become children, so page indexes here and in rendering count
			// visible pages, not Pages.
			List<C1LaunchPage> pages = this.GetVisiblePages();
			for (int i = 0; i < pages.Count; i++)
			{
				this.Controls.Add(pages[i]);
			}

			if (this.ToolbarItems.Count > 0)
			{
				// At most four toolbar items are attached; extra items stay in the collection but
				// are neither children nor rendered.
				int toolbarItemCount = Math.Min(this.ToolbarItems.Count, 4);
				for (int i = 0; i < toolbarItemCount; i++)
				{
					this.Controls.Add(this.ToolbarItems[i]);
				}
			}
		}

		/// <summary>
		/// Handles the PreRender event.
		/// </summary>
		/// <param name="e">An System.EventArgs that contains the event data.</param>
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);

			if (!this.IsDesignMode)
			{
				ThemeHelper.RegisterRunTimeVisualStyle();
				Common.FormatScript(this, this.Page);

				this.CurrentScriptManager.RegisterScriptControl(this);

                if (this.Page != null)
                {
                    // Registered for both postback data and raise-event on every request, so the
                    // postback handlers run even when the browser sends no field for this control.
                    this.Page.RegisterRequiresRaiseEvent(this);
                    this.Page.RegisterRequiresPostBack(this);
                }

                // Pager links rendered without JavaScript put this query key in the URL; reading
                // it here lets a plain link change the selected page.
                string selectedPageIndexStr = this.ID+"_SelectedPageIndex";
                string selectedPageIndexValue = this.Page.Request.Params[selectedPageIndexStr];
                if (!string.IsNullOrEmpty(selectedPageIndexValue))
                {
                    int pageIndex;
                    // Text that is not an integer is ignored and the current selection kept;
                    // negative numbers are clamped by the setter.
                    if (int.TryParse(selectedPageIndexValue, out pageIndex))
                    {
                        this.SelectedPageIndex = pageIndex;
                    }
                }
			}
		}

		/// <summary>
		/// Renders the control to the specified HTML writer.
		/// </summary>
		/// <param name="writer">The System.Web.UI.HtmlTextWriter object that receives the
		/// control content.</param>
		protected override void Render(HtmlTextWriter writer)
		{
			// The fixed classes are added only for this render and the user's CssClass is restored
			// afterwards, so the prefix never accumulates in ViewState.
			string orignalClassStr = this.CssClass;
			this.CssClass = "C1LaunchPad ui-helper-device-width ui-helper-device-height" + (string.IsNullOrEmpty(orignalClassStr) ? "" : " " + orignalClassStr);

			if (this.IsDesignMode)
			{
				ThemeHelper.RenderDesignTimeVisualStyle(writer);
				// Design time shows a fixed 320 by 460 pixel frame; at run time the size is
				// cleared so the device-width and device-height classes decide it.
				this.Width = new Unit(320, UnitType.Pixel);
				this.Height = new Unit(460, UnitType.Pixel);
			}
			else
			{
				this.Width = Unit.Empty;
				this.Height = Unit.Empty;

				if (this.Page != null)
				{
					// The JSON state field is written before the outer tag, ahead of the script
					// descriptors registered for the client component.
					this._helper.RenderJsonDataField(writer);
					this.CurrentScriptManager.RegisterScriptDescriptors(this);
				}
			}

			base.Render(writer);

			this.CssClass = orignalClassStr;
		}

		/// <summary>
		/// Renders the items to the specified HTML writer.
		/// </summary>
		/// <param name="htmlTextWriter">The System.Web.UI.HtmlTextWriter object that receives the
		/// control content.</param>
		protected override void RenderContents(HtmlTextWriter htmlTextWriter)
		{
			HtmlTextWriterWrapper writer = new HtmlTextWriterWrapper(htmlTextWriter);
			this.EnsureChildControls();

			List<C1LaunchPage> pages = this.GetVisiblePages();

			#region << Content >>

			// Start C1Strip
			writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1Strip C1LaunchPageStrip ui-helper-device-width");
			writer.RenderBeginTag(HtmlTextWriterTag.Div);

			// Start C1Container
			writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1Container");
			if (!Common.IsBlackBerryMode)
			{
				// Each visible page gets a 480 pixel slot in the sliding container; for example 3
				// pages give a width of 1440px. BlackBerry mode gets no fixed width.
				writer.AddStyleAttribute(HtmlTextWriterStyle.Width, string.Concat(480 * pages.Count, "px"));
			}

			writer.RenderBeginTag(HtmlTextWriterTag.Div);

			int selectedIndex = this.SelectedPageIndex;

			// Without script, and in the designer, only the selected page is rendered since
			// nothing can slide between pages; an out-of-range index renders none.
			if (Common.IsJavascriptDisabled || this.IsDesignMode)
			{
				C1LaunchPage page = null;
				if (pages.Count > selectedIndex)
				{
					page = pages[selectedIndex];
				}
                if (page != null)
                {
                    page.RenderControl(writer.writer);
                }
			}
			else
			{
				for (int i = 0; i < pages.Count; i++)
				{
					pages[i].RenderControl(writer.writer);
				}
			}
			
			// End C1Container
			writer.RenderEndTag();
			// End C1Strip
			writer.RenderEndTag();

			#endregion
			#region Pager

			// Start C1Pager
			writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1Pager");
			// The pager is 10 pixels per page dot, for example 5 pages give 50px.
			writer.AddStyleAttribute(HtmlTextWriterStyle.Width, string.Concat(pages.Count * 10, "px"));
			writer.RenderBeginTag(HtmlTextWriterTag.Div);

			for (int i = 0; i < pages.Count; i++)
			{
				string className = "C1Inactive"; //css select class
				if (i == selectedIndex)
				{
					className = "C1Active";
				}

				// A single page still emits its dot but hides it, keeping the markup shape the
				// same.
				if (pages.Count < 2)
				{
					writer.AddStyleAttribute(HtmlTextWriterStyle.Visibility, "hidden");
				}
				writer.AddAttribute(HtmlTextWriterAttribute.Class, className);
				
				if (C1.Web.iPhone.Common.IsJavascriptDisabled)
				{
					// Without script each dot is a link carrying this control's selected-index
					// query parameter, read back in OnPreRender.
					writer.AddAttribute(HtmlTextWriterAttribute.Href, "?" + this.ID + "_SelectedPageIndex=" + i);

					// Start Link
					writer.RenderBeginTag(HtmlTextWriterTag.A);
				}
				else
				{
					// Start Navigation item
					writer.RenderBeginTag(HtmlTextWriterTag.Div);
				}

				// End Navigation item
				writer.RenderEndTag();
			}

			// End C1Pager
			writer.RenderEndTag();
			#endregion
			#region ToolbarItems

			writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1Fav ui-helper-device-width");
			writer.RenderBeginTag(HtmlTextWriterTag.Div);

			// Start C1Strip
			writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1Strip ui-helper-device-width");
			writer.RenderBeginTag(HtmlTextWriterTag.Div);

			// Start C1Container
			writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1Container");
			writer.RenderBeginTag(HtmlTextWriterTag.Div);

			// Toolbar items
			int toolbarItemCount = Math.Min(this.ToolbarItems.Count, 4);
			for (int i = 0; i < toolbarItemCount; i++)
			{
				this.ToolbarItems[i].RenderControl(writer.writer);
			}
			// Thumb caption
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1ThumbCaption");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
			writer.RenderEndTag();

			// End C1Container
			writer.RenderEndTag();
			// End C1Strip
			writer.RenderEndTag();

			// End C1Fav
			writer.RenderEndTag();

			#endregion
		}

        /// <summary>
        /// Returns a new list on each call, in Pages order, holding only pages whose Visible is
        /// true.
        /// </summary>
        List<C1LaunchPage> GetVisiblePages()
		{
			List<C1LaunchPage> visbilePages = new List<C1LaunchPage>();
			for (int i = 0; i < this.Pages.Count; i++)
			{
				if (this.Pages[i].Visible)
				{
					visbilePages.Add(this.Pages[i]);
				}
			}
			return visbilePages;
		}
		#endregion

		#region ** Load/Save Layout

		/// <summary> 
		/// Serializes the control and saves the layout to the specified file. 
		/// </summary> 
		/// <param name="filename">Xml file where to save the layout.</param> 
		public void SaveLayout(String filename)
		{
			C1LaunchPadSerializer serializer = new C1LaunchPadSerializer(this);
			serializer.SaveLayout(filename);
		}

		/// <summary> 
		/// Serializes the control and saves the layout to the specified stream. 
		/// </summary> 
		/// <param name="stream">dir stream where to save the layout.</param> 
		public void SaveLayout(Stream stream)
		{
			C1LaunchPadSerializer serializer = new C1LaunchPadSerializer(this);
			serializer.SaveLayout(stream);
		}

		/// <summary> 
		/// Loads the layout of the controls from the specified file. 
		/// </summary> 
		/// <param name="filename">Xml file with the layout.</param> 
		public void LoadLayout(String filename)
		{
			// LayoutType.All restores every layout category.
			this.LoadLayout(filename, LayoutType.All);
		}

		/// <summary> 
		/// Loads the layout of the controls from the serrialized from file stream.
		/// </summary> 
		/// <param name="stream">is a dir stream with serialized information.</param> 
		public void LoadLayout(Stream stream)
		{
			this.LoadLayout(stream, LayoutType.All);
		}

		/// <summary> 
		/// Loads the layout of the controls from the specified file. 
		/// </summary> 
		/// <param name="layoutTypes">layoutTypes is the layout to be restored.</param> 
		/// <param name="filename">Xml file with the layout.</param> 
		public void LoadLayout(String filename, LayoutType layoutTypes)
		{
			C1LaunchPadSerializer serializer = new C1LaunchPadSerializer(this);
			serializer.LoadLayout(filename, layoutTypes);
		}

		/// <summary> 
		/// Loads the layout of the controls from the serrialized from file stream. 
		/// </summary> 
		/// <param name="layoutTypes">layoutTypes indicates the layout to be restored.</param> 
		/// <param name="stream">is a dir stream with serialized information.</param> 
		public void LoadLayout(Stream stream, LayoutType layoutTypes)
		{
			C1LaunchPadSerializer serializer = new C1LaunchPadSerializer(this);
			serializer.LoadLayout(stream, layoutTypes);
		}
		#endregion

		#region ** ScriptControl

		/// <summary>
		/// Retrieves a collection of client script descriptors for the control.
		/// </summary>
		/// <returns>An enumerable list of client script descriptors.</returns>
		protected override List<ScriptDescriptor> GetScriptDescriptors()
		{
			var result = new List<ScriptDescriptor>();

			// The client type name must match the type defined in the script resource referenced
			// below.
			ScriptControlDescriptor descriptor = new ScriptControlDescriptor("C1.Web.iPhone.C1LaunchPad.C1LaunchPad", this.ClientID);
			result.Add(descriptor);

			return result;
		}

		/// <summary>
		/// Retrieves a collection of client script references. It defines references to the
		/// client script libraries that contain code required to create the client instance
		/// of the component.
		/// </summary>
		/// <returns>An enumerable list of client script references.</returns>
		protected override List<ScriptReference> GetScriptReferences()
		{
			var result = base.GetScriptReferences();

			result.AddRange(C1LaunchPad.GetControlScriptReferences());

			return result;
		}

		/// <summary>
		/// Retrieves the control's client script component references.
		/// </summary>
		/// <returns></returns>
		public static List<System.Web.UI.ScriptReference> GetControlScriptReferences()
		{
			List<ScriptReference> result = new List<ScriptReference>();

			// core files
			result.AddRange(FrameworkStringConstants.GetFrameworkScriptReferences());

			string resourceName = "C1.Web.iPhone.C1LaunchPad.Resources.C1LaunchPadClient.js";
			ScriptReference scriptReference = new ScriptReference(resourceName, "C1.Web.iPhone.3");
			// The ASP.NET AJAX load notification is enabled for this script.
			scriptReference.NotifyScriptLoaded = true;
			result.Add(scriptReference);
			return result;
		}

		/// <summary>
		/// Gets the resource name format.
		/// </summary>
		/// <value>The resource name format.</value>
		protected override string ResourceNameFormat
		{
			get
			{
				return "C1.Web.iPhone.{0}.VisualStyles.{1}.{2}";
			}
		}

		/// <summary>
		/// Resolves the client URL.
		/// </summary>
		/// <param name="relativeUrl">The relative URL.</param>
		/// <returns></returns>
		string IUrlResolutionService.ResolveClientUrl(string relativeUrl)
		{
			return this.ResolveClientUrlInternal(relativeUrl);
		}

		internal string ResolveClientUrlInternal(string url)
		{
			// Returns an empty string with no page, as neither web resource URLs nor relative URLs
			// can be resolved then.
			if (this.Page == null) return ""; 
			string result = "";

			// The res: prefix marks an embedded resource; the four-character prefix is stripped
			// and the rest mapped to a full resource name.
			if (url.StartsWith("res:"))
			{
				string resUrl = url.Remove(0, 4);
				string resourceName = GetScriptFullName(resUrl);
				result = this.Page.ClientScript.GetWebResourceUrl(typeof(C1LaunchPad), resourceName);
			}
			else
			{
				result = this.ResolveClientUrl(url);
			}

			// In the designer a local file is used when one exists at the resolved physical path,
			// as there is no web server to serve the URL.
			if (this.Page != null && this.IsDesignMode)
			{
				string path = Common.ResolvePhysicalPath(this, result);
				if (File.Exists(path))
				{
					result = path;
				}
			}

			return result;
		}

		private static string GetScriptFullName(string shortName)
		{
			string prefix = "C1.Web.iPhone.C1LaunchPad.Resources.";
			// Names that already contain the resource prefix are returned unchanged, so the prefix
			// is never added twice.
			if (shortName.IndexOf(prefix) != -1)
			{
				return shortName;
			}
			else
			{
				return string.Format("C1.Web.iPhone.C1LaunchPad.Resources.{0}", shortName);
			}
		}
		#endregion

		#region new properties

		/// <summary>
		/// Gets or sets the home screen image URL that will be used as favorite icon.
		/// </summary>
		[Description("Gets or sets the home screen image URL that will be used as favorite icon.")]
		[Layout(LayoutType.Misc)]
		[UrlProperty]
		[Category("WebApplication")]
		[Editor(typeof(ImageUrlEditor), typeof(UITypeEditor))]
		[DefaultValue("res:HomeScreenIcon.png")]
		public virtual string HomeScreenImageUrl
		{
			get
			{
				if (this.ViewState["HomeScreenImageUrl"] != null)
				{
					return (string)this.ViewState["HomeScreenImageUrl"];
				}
				return "res:HomeScreenIcon.png";
			}
			set
			{
				if (this.HomeScreenImageUrl != value)
				{
					this.ViewState["HomeScreenImageUrl"] = value;
					this.OnPropertyChanged("HomeScreenImageUrl");
				}
			}
		}

		/// <summary>
		/// Gets or sets the URL to startup image that is displayed while your web application launches.
		/// </summary>
		[Layout(LayoutType.Misc)]
		[UrlProperty]
		[Category("WebApplication")]
		[Editor(typeof(ImageUrlEditor), typeof(UITypeEditor))]
		[Description("Gets or sets the URL to startup image that is displayed while your web application launches.")]
		[DefaultValue("res:StartupImageUrl.png")]
		public virtual string StartupImageUrl
		{
			get
			{
				if (this.ViewState["StartupImageUrl"] != null)
				{
					return (string)this.ViewState["StartupImageUrl"];
				}
				return "res:StartupImageUrl.png";
			}
			set
			{
				if (this.StartupImageUrl != value)
				{
					this.ViewState["StartupImageUrl"] = value;
					this.OnPropertyChanged("StartupImageUrl");
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether web application must minimize the status bar that is displayed at the top of the screen on iPhone OS. 
		/// Enabling this property is useful when application must be shown in full-screen mode like a native application.
		/// </summary>
		[Description("Gets or sets a value indicating whether web application must minimize the status bar that is displayed at the top of the screen on iPhone OS. Enabling this property is useful when application must be shown in full-screen mode like a native application.")]
		[Layout(LayoutType.Misc)]
		[DefaultValue(false)]
		[Category("WebApplication")]
		public virtual bool FullScreenCapable
		{
			get
			{
				// A missing ViewState entry reads as false.
				return this.ViewState["FullScreenCapable"] != null && (bool)this.ViewState["FullScreenCapable"];
			}
			set
			{
				if (this.FullScreenCapable != value)
				{
					this.ViewState["FullScreenCapable"] = value;
					this.OnPropertyChanged("FullScreenCapable");
				}
			}
		}

		/// <summary>
		/// Gets or sets the status bar style for full-screen mode.
		/// </summary>
		[Category("WebApplication")]
		[DefaultValue(StatusBarStyle.Standard)]
		[Layout(LayoutType.Misc)]
		[Description("Gets or sets the status bar style for full-screen mode.")]
		[Json(true, true, StatusBarStyle.Standard)]
		public StatusBarStyle StatusBarStyle
		{
			get
			{
				if (this.ViewState["StatusBarStyle"] != null)
				{
					return (StatusBarStyle)this.ViewState["StatusBarStyle"];
				}
				return StatusBarStyle.Standard;
			}
			set
			{
				if (this.StatusBarStyle != value)
				{
					this.ViewState["StatusBarStyle"] = value;
					this.OnPropertyChanged("StatusBarStyle");
				}
			}
		}

		#endregion

		#region ** JSonRestore
		protected override void LoadPropertyFromClientData(string propertyName, object value)
		{
			base.LoadPropertyFromClientData(propertyName, value);

			// The base class applies the general client values first; the selected index sent back
			// by the client script is then applied through the setter, which clamps it.
			switch (propertyName)
			{
				case "SelectedPageIndex":
					this.SelectedPageIndex = (int)value;
					break;
			}
		}
		#endregion
	}
}
