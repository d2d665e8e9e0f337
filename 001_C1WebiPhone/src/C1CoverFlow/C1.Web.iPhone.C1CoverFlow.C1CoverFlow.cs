using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using C1.Web.iPhone;
using C1.Web.iPhone.Design;
using System.ComponentModel;
using System.Security.Permissions;
using System.Security;
using System.Drawing;

namespace C1.Web.iPhone.C1CoverFlow
{
	/// <summary>
	/// C1CoverFlow allows you present collections of iPhone like covers.
	/// </summary>
	[ToolboxData("<{0}:C1CoverFlow runat=\"server\"></{0}:C1CoverFlow>")]
	[ToolboxBitmap(typeof(C1CoverFlow), "C1CoverFlow.png")]
	[ParseChildren(true)]
	[Localizable(true)]
	[Designer(typeof(C1CoverFlowDesigner))]
	[LicenseProvider(typeof(C1.Util.Licensing.ProviderInfo))]
	public class C1CoverFlow : C1ThemeableControl, IPostBackDataHandler, IPostBackEventHandler, IUrlResolutionService, IC1Serializable
	{
		/// <summary>
		/// Created on first access by the Covers getter, so it is never null when read through the
		/// property.
		/// </summary>
		private C1CoverCollection _covers;
		/// <summary>
		/// Held in a plain field, not ViewState, so a value set in code is not carried across
		/// postbacks by this control.
		/// </summary>
		private bool _displayVisible = true;

		/// <summary>
		/// The C1CoverFlow constructor sets the initial values for a few of the control fields and propertys.
		/// </summary>
		public C1CoverFlow() : base(HtmlTextWriterTag.Div)
		{
			
		}

		
		#region ** Properties
			
		/// <summary>
		/// Gets a <see cref="C1CoverCollection"/> object that includes the child covers in the <see cref="C1CoverFlow"/> control.
		/// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[MergableProperty(false)]
		[Layout(LayoutType.Appearance)]
		[Browsable(false)]
		[Category("Appearance")]		
		[Description("Gets a C1CoverCollection object that includes the child covers in the C1CoverFlow control.")]	
		[RefreshProperties(RefreshProperties.All)]
		[NotifyParentProperty(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public virtual C1CoverCollection Covers
		{
			get
			{
				// The collection is created with this control as owner, so every cover added
				// through it gets its parent link set.
				if( this._covers == null )
				{
					this._covers = new C1CoverCollection( this );
				}

				return this._covers;
			}
		}

		/// <summary>
		/// Gets or sets the covers flow angle in degrees.
		/// </summary>
		[DefaultValue(70)]
		[Json(true, true, 70)]
		[Category("Appearance")]
		[Localizable(true)]
		[RefreshProperties(RefreshProperties.All)]
		[NotifyParentProperty(true)]
		[Bindable(true)]
		[Description("Gets or sets the covers flow angle in degrees.")	]		
		public int FlowAngle
		{
			get
			{

				// ViewState holds the value only after it has been set; until then the default 70
				// is returned, matching DefaultValue and the Json default.
				if (ViewState["FlowAngle"] != null)
				{
					return Convert.ToInt32(ViewState["FlowAngle"]);
				}

				return 70;
			}
			set
			{
				ViewState["FlowAngle"] = value;
			}
		}

		/// <summary>
		/// This element is used for support VisualStyle
		/// </summary>
		/// <value>The enumeration array of embedded VisualStyles</value>
		/// <remarks>A array include all of embedded visualstyles</remarks>
		public override string[] EmbeddedVisualStyles
		{
			get
			{
				return new string[] { "IPhone" };
			}
		}

		/// <summary>
		/// Gets or sets a value that indicates whether a server control will be shown as UI on the page.
		/// </summary>
		[Json(true, true, true)]
		[DefaultValue(true)]
		[Description("Gets or sets a value that indicates whether a server control will be shown as UI on the page.")]
		public bool DisplayVisible
		{
			get
			{
				return _displayVisible;
			}
			set
			{
				_displayVisible = value;
			}
		}
		
		#endregion

		#region ** not helped properties
		// some of these properties do not help
		// so mask it with json and editorbrowsable

		/// <summary>
		/// Gets the width of a cover
		/// </summary>
		[Json(true)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public int CoverWidth
		{
			get
			{
				// Fixed width in pixels. Covers are positioned by multiplying this by their index,
				// so a change here moves every cover.
				return 150;
			}
		}

		/// <summary>
		/// Gets the height of a cover.
		/// </summary>
		[Json(true)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public int CoverHeight
		{
			get
			{
				// Fixed height in pixels, read by each cover's Height getter.
				return 225;
			}
		}

		/// <summary>
		/// Gets the URL of a blank image.
		/// </summary>
		[Json(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string BlankImageUrl
		{
			get
			{
				// The "res:" prefix makes this resolve to an embedded web resource rather than an
				// application path.
				return ResolveClientUrlInternal("res:blank_image.png");
			}
		}

		/// <summary>
		/// Gets or sets the width of the widget.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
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

		/// <summary>
		/// Gets or sets the height of the widget.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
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

		#region ** ASP.NET Overrides

		/// <summary>
		/// Creates the control's child controls.
		/// </summary>
		protected override void CreateChildControls()
		{			
			// Clearing first keeps repeated calls from adding the same covers twice.
			this.Controls.Clear();
									
			for (int i = 0; i < this.Covers.Count; i++)
			{
				// Adding each cover as a child control lets it take part in the page life cycle
				// and in ViewState.
				this.Controls.Add(this.Covers[i]);
			}
		}

		/// <summary>
		/// Raises the PreRender event.
		/// </summary>
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);

			if (!IsDesignMode)
			{
				// The license check, style registration and script control registration run only
				// at run time, never in the designer.
				Common.ValidateLicense(this, this.Page);

				RegisterRunTimeVisualStyleInternal();
				// Registering with the script manager here, in PreRender, is required before
				// RegisterScriptDescriptors can be called during Render.
				this.CurrentScriptManager.RegisterScriptControl<C1CoverFlow>(this);

				if (!IsDesignMode && Page != null)
				{
					// These calls make the page call this control's postback handlers on every
					// postback, even when no form field names it.
					Page.RegisterRequiresRaiseEvent(this);
					Page.RegisterRequiresPostBack(this);
				}
			}
		}

		/// <summary>
		/// Adds HTML attributes and styles that need to be rendered to the specified HtmlTextWriterTag.
		/// </summary>
		protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
			// Hidden is rendered as display:none, so the markup and client script are still
			// emitted.
			if (DetermineIsHidden())
			{
				writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
			}

			base.AddAttributesToRender(writer);
		}

		/// <summary>
		/// Renders the control to the specified HTML writer.
		/// </summary>
		protected override void Render(HtmlTextWriter writer)
		{
			// Makes sure the covers are child controls before they render.
			this.EnsureChildControls();

			if (IsDesignMode)
			{
				RenderDesignTimeVisualStyleInternal(writer);
			}

			if (!IsDesignMode)
			{
				// Descriptors are registered during Render, after the PreRender registration
				// above.
				this.CurrentScriptManager.RegisterScriptDescriptors(this);
				JsonSerializationHelper.RenderJsonDataField(writer);
			}

			string cssClass = DetermineCssClass();
			string origCssClass = this.CssClass;
			// A separating space is added only when a user class exists. Example: CssClass
			// "myFlow" with visual style IPhone gives "myFlow C1CoverFlow C1CoverFlow_IPhone"; an
			// empty CssClass gives "C1CoverFlow C1CoverFlow_IPhone".
			if (origCssClass != string.Empty)
			{
				cssClass = " " + cssClass;
			}
			// The combined class is set only for this render and restored right after, so it is
			// never saved to ViewState or repeated on the next render.
			this.CssClass = origCssClass + cssClass;

			base.Render(writer);

			this.CssClass = origCssClass;

		}

		/// <summary>
		/// Renders the covers.
		/// </summary>
		protected override void RenderContents(HtmlTextWriter writer)
		{
			

			// covers container
			writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1CoversContainer");
			writer.RenderBeginTag(HtmlTextWriterTag.Div);

			// Covers render in collection order, and each cover's horizontal offset comes from its
			// index, so the order decides the position.
			for (int i = 0; i < Covers.Count; i++)
			{
				Covers[i].RenderControl(writer);
			}

			writer.RenderEndTag();
		}


		#endregion

		#region ** Container Overrides

		/// <summary>
		/// Renders root tag in design time.
		/// </summary>
		protected virtual void RenderDesignTimeVisualStyleInternal(HtmlTextWriter writer)
		{
			ThemeHelper.RenderDesignTimeVisualStyle(writer);
		}

		/// <summary>
		/// Registers runtime visual style for mobile version.
		/// </summary>
		protected virtual void RegisterRunTimeVisualStyleInternal()
		{
			ThemeHelper.RegisterRunTimeVisualStyle();
		}

		/// <summary>
		/// Determines whether the control will display in the user interface.
		/// </summary>
		protected virtual bool DetermineIsHidden()
		{
			if (!this.DisplayVisible)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Determines the widget class that will render by combining the Widget with the widget size and the visual//style extender.
		/// </summary>
		protected virtual string DetermineCssClass()
		{
			string cssClass = "C1CoverFlow";
			// Adds a class for the current visual style, such as "C1CoverFlow_IPhone", next to the
			// base class.
			cssClass = cssClass + " " + "C1CoverFlow_" + this.VisualStyle.ToString();
			return cssClass;
		}


		#endregion

		#region ** IUrlResolutionService Members

		string IUrlResolutionService.ResolveClientUrl(string relativeUrl)
		{
			return ResolveClientUrlInternal(relativeUrl);
		}

		/// <summary>
		/// When a resource corresponds to an emebedded resource, the prefix 'res:' must be used.
		/// example: <code>TopImageUrl="res:topImage.gif"</code>
		/// </summary>
		protected virtual string ResolveClientUrlInternal(string relativeUrl)
		{
			
			// Without a page there is no way to resolve a URL, so an empty string is returned.
			if (this.Page == null)
			{
				return "";
			}

			string url = "";
			// For "res:" URLs the four-character prefix is removed and the rest is treated as an
			// embedded resource name inside this assembly.
			if (relativeUrl.StartsWith("res:"))
			{
				string fileName = relativeUrl.Remove(0, 4);
				string resName = FullResourceName(fileName);
				url = this.Page.ClientScript.GetWebResourceUrl(typeof(C1CoverFlow), resName);
			}
			else
			{

				url = this.ResolveClientUrl(relativeUrl);
			}

			// In the designer a local file path is used instead when the resolved URL maps to an
			// existing file.
			if (this.Page != null && this.IsDesignMode)
			{
				string physicalPath = Common.ResolvePhysicalPath(this, url);
				if (System.IO.File.Exists(physicalPath))
				{
					url = physicalPath;
				}
			}

			return url;
		}

		private static string FullResourceName(string resName)
		{
			// Names that already contain the resources namespace are returned unchanged, so the
			// prefix is never added twice. Example: "blank_image.png" becomes
			// "C1.Web.iPhone.C1CoverFlow.Resources.blank_image.png".
			if (resName.IndexOf("C1.Web.iPhone.C1CoverFlow.Resources.") != -1)
			{
				return resName;
			}

			return string.Format("{0}.{1}", "C1.Web.iPhone.C1CoverFlow.Resources", resName);
		}

		
		#endregion

		#region ** Client-server communication

		protected override string ResourceNameFormat
		{
			get
			{
				// Format placeholders are filled by the base class to build visual-style resource
				// names.
				return "C1.Web.iPhone.{0}.VisualStyles.{1}.{2}";
			}
		}
		#endregion

		#region ** IScriptControl 
		/// <summary>
		/// Retrieves a collection of ScriptDescriptor objects that represent ECMAScript (JavaScript)
		/// client components.
		/// </summary>
		/// <returns>
		/// An IEnumerable collection of ScriptDescriptor objects that represent ECMAScript (JavaScript) client components.
		/// </returns>
		protected override List<ScriptDescriptor> GetScriptDescriptors()
		{
			List<ScriptDescriptor> descriptors = new List<ScriptDescriptor>();
			// The type name must match the client-side class in the script file, and ClientID ties
			// the client component to the rendered div.
			ScriptControlDescriptor script = new ScriptControlDescriptor("C1.Web.iPhone.C1CoverFlow.C1CoverFlow", this.ClientID);

			descriptors.Add(script);
			return descriptors;
		}

		/// <summary>
		/// Retrieves a collection of ScriptReference objects that define ECMAScript (JavaScript) files 
		/// that should be referenced by the browser when rendering the control on the client.
		/// </summary>
		/// <returns>
		/// An IEnumerable collection of ScriptReference objects.
		/// </returns>
		protected override List<ScriptReference> GetScriptReferences()
		{
			List<ScriptReference> references = base.GetScriptReferences();
			// Base references come first, so the framework scripts load before the control script.
			references.AddRange(GetControlScriptReferences());
			return references;
		}

		/// <summary>
		/// Returns a list of script references used by the control
		/// </summary>
		/// <returns></returns>
		public static List<ScriptReference> GetControlScriptReferences()
		{
			List<ScriptReference> references = new List<ScriptReference>();
			references.AddRange(FrameworkStringConstants.GetRequiredScriptReferences());

			// The name is already fully qualified, so FullResourceName returns it unchanged.
			string resName = FullResourceName("C1.Web.iPhone.C1CoverFlow.Resources.C1CoverFlowClient.js");
			// The resource is looked up in the named assembly.
			ScriptReference reference = new ScriptReference(resName, "C1.Web.iPhone.3");
			// The script notifies the AJAX framework once it has loaded, so dependent scripts can
			// wait for it.
			reference.NotifyScriptLoaded = true;
			references.Add(reference);
			
			return references;
		}


		/// <summary>
		/// Loads the client-side property from the control's VIEWSTATE.
		/// </summary>
		protected override void LoadPropertyFromClientData(string propertyName, object value)
		{
			// do nothing
		}

		/// <summary>
		/// Loads the client-side event from the control's VIEWSTATE.
		/// </summary>
		protected override bool LoadEventFromClientData(string eventName)
		{
			// do nothing
			return false;
		}

		/// <summary>
		/// Raises the client-side event from the control's VIEWSTATE.
		/// </summary>
		protected override void RaiseLoadedEvents()
		{
			// do nothing
		}


		/// <summary>
		/// Saves layout settings into the given file.
		/// </summary>
		/// <param name="filename">Layout file.</param>
		public void SaveLayout(string filename)
		{
			// The control is passed both as the object to serialize and as the owner.
			C1CoverFlowSerializer ser = new C1CoverFlowSerializer(this, this);
			ser.SaveLayout(filename);
		}

		/// <summary>
		/// Saves layout settings into the given stream.
		/// </summary>
		/// <param name="stream">Layout stream.</param>
		public void SaveLayout(Stream stream)
		{
			C1CoverFlowSerializer ser = new C1CoverFlowSerializer(this, this);
			ser.SaveLayout(stream);
		}

		/// <summary>
		/// Loads layout settings from the given file.
		/// </summary>
		/// <param name="filename">Layout file.</param>
		public void LoadLayout(string filename)
		{
			// Loads every layout category. Use the overload that takes LayoutType to limit what is
			// applied.
			LoadLayout(filename, LayoutType.All);
		}

		/// <summary>
		/// Loads layout settings from the given stream.
		/// </summary>
		/// <param name="stream">Layout stream.</param>
		public void LoadLayout(Stream stream)
		{
			LoadLayout(stream, LayoutType.All);
		}

		/// <summary>
		/// Loads layout settings from the given file.
		/// </summary>
		/// <param name="filename">Layout file.</param>
		/// <param name="layoutTypes">A bitwise combination of <see cref="LayoutType"/> values.</param>
		public void LoadLayout(string filename, LayoutType layoutTypes)
		{
			C1CoverFlowSerializer ser = new C1CoverFlowSerializer(this, this);
			ser.LoadLayout(filename, layoutTypes);
		}

		/// <summary>
		/// Loads layout settings from the given stream.
		/// </summary>
		/// <param name="stream">Layout stream.</param>
		/// <param name="layoutTypes">A bitwise combination of <see cref="LayoutType"/> values.</param>
		public void LoadLayout(Stream stream, LayoutType layoutTypes)
		{
			C1CoverFlowSerializer ser = new C1CoverFlowSerializer(this, this);
			ser.LoadLayout(stream, layoutTypes);
		}
		#endregion

	}

	/// <summary>
	/// Represents a C1Cover element within a <see cref="C1CoverFlow"/>.
	/// </summary>
	[ToolboxItem(false)]
	public class C1Cover : IPhoneElement
	{
		C1CoverFlow _coverFlow;
		ITemplate m_frontImage;
		ITemplate m_backImage;
		private ContentPanel _frontPanel = null;
		private ContentPanel _backPanel = null;

		/// <summary>
		/// The C1Cover constructor sets the initial values for a few of the control fields and propertys.
		/// </summary>
		public C1Cover()
			: base(HtmlTextWriterTag.Div)
		{			
		}

		/// <summary>
		/// The C1Cover constructor with initial values for a few of the control fields and propertys.
		/// </summary>
		/// <param name="imageUrl">The image url.</param>
		/// <param name="text">The text.</param>
		public C1Cover(string imageUrl, string text)
			: base(HtmlTextWriterTag.Div)
		{
			ImageUrl = imageUrl;
			Text = text;
		}





		#region ** Properties

		/// <summary>
		/// Gets or sets a value indicating whether cover can be opened.
		/// </summary>
		[Layout(LayoutType.Behavior)]
		[DefaultValue(true)]
		[Description("Gets or sets a value indicating whether cover can be opened.")]
		public bool AllowOpen
		{
			get
			{
				// An unset value counts as true, matching DefaultValue(true). Only an explicit
				// false turns opening off.
				return ViewState["AllowOpen"] == null || (bool)ViewState["AllowOpen"];
			}
			set
			{
				ViewState["AllowOpen"] = value;
			}
		}

		/// <summary>
		/// Gets or sets the template that will be used for front side of the cover.
		/// </summary>
		[TemplateContainer(typeof(ContentPanel))]
		[TemplateInstance(TemplateInstance.Single)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Browsable(false)]
		[Bindable(false)]
		[Layout(LayoutType.Appearance)]
		[Description("Gets or sets the template that will be used for back side of the cover.")]
		public ITemplate FrontCoverContent
		{
			get
			{
				// Templates are kept in fields, not ViewState, so they have to be assigned again
				// on each request, as markup parsing does.
				return m_frontImage;
			}
			set
			{
				m_frontImage = value;
			}
		}

		/// <summary>
		/// Gets or sets the template that will be used for back side of the cover.
		/// </summary>
		[TemplateContainer(typeof(ContentPanel))]
		[TemplateInstance(TemplateInstance.Single)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Browsable(false)]
		[Bindable(false)]
		[Layout(LayoutType.Appearance)]
		[Description("Gets or sets the template that will be used for back side of the cover.")]
		public ITemplate BackCoverContent
		{
			get
			{
				return m_backImage;
			}
			set
			{
				m_backImage = value;
			}
		}


		/// <summary>
		/// Gets or sets the text of the <see cref="IPhoneElement"/>.
		/// </summary>
		[Layout(LayoutType.Appearance)]
		[NotifyParentProperty(true)]
		[Localizable(true)]
		[DefaultValue("")]
		[Category("Appearance")]
		[RefreshProperties(RefreshProperties.All)]
		[Bindable(true)]
		public string Text
		{
			get
			{
				// Never returns null. Unset or null text reads as an empty string.
				string text = (string)ViewState["Text"];
				if (text != null)
					return text;
				return string.Empty;
			}
			set
			{
				ViewState["Text"] = value;
			}
		}

		/// <summary>
		/// Gets the text for the back side of cover.
		/// </summary>
		[Layout(LayoutType.Appearance)]
		[NotifyParentProperty(true)]
		[Localizable(true)]
		[DefaultValue("")]
		[Category("Appearance")]
		[RefreshProperties(RefreshProperties.All)]
		[Bindable(true)]
		public string BackCoverText
		{
			get
			{
				// When this is empty, the back title falls back to Text during rendering.
				string text = (string)ViewState["BackCoverText"];
				if (text != null)
					return text;
				return string.Empty;
			}
			set
			{
				ViewState["BackCoverText"] = value;
			}
		}

		/// <summary>
		/// Gets a zero-based index of item in the collection.
		/// </summary>
		public int Index
		{
			get
			{
				// A cover that was never added to a flow has index -1.
				if (this._coverFlow != null)
				{
					// IndexOf runs on every read, so the index always reflects the current
					// position after inserts or removals.
					return this._coverFlow.Covers.IndexOf(this);
				}
				else
				{
					return -1;
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the URL path to the image that is displayed next to the text in the menu item.
		/// </summary>
		[DefaultValue("")]
		[Editor(typeof(System.Web.UI.Design.ImageUrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[UrlProperty]
		[Json(true, true, "")]		
		[Category("Appearance")]
		[Layout(LayoutType.Appearance)]
		[Description("Gets or sets the URL path to the image that is displayed next to the text in the menu item.")]
		public string ImageUrl
		{
			get
			{
				if (ViewState["ImageUrl"] != null)
				{
					return (string)ViewState["ImageUrl"];
				}

				return "";
			}
			set
			{
				ViewState["ImageUrl"] = value;
			}
		}

		#endregion

		#region ** not helped properties
		// some of these properties do not help
		// so mask it with json and editorbrowsable

		/// <summary>
		/// This property is not supported in this control.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override Unit Width
		{
			get
			{
				// The fixed size comes from the owning flow, and the 150 and 225 used without an
				// owner match its values. The setters ignore assigned values.
				if (this._coverFlow == null)
				{
					return Unit.Pixel(150);
				}
				else
				{
					return Unit.Pixel(this._coverFlow.CoverWidth);
				}
			}
			set
			{

			}
		}

		/// <summary>
		/// This property is not supported in this control.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override Unit Height
		{
			get
			{
				if (this._coverFlow == null)
				{
					return Unit.Pixel(225);
				}
				else
				{
					return Unit.Pixel(this._coverFlow.CoverHeight);
				}
			}
			set
			{

			}
		}

		#endregion

		#region UI Rendering

		/// <summary>
		/// Creates child controls.
		/// </summary>
		protected override void CreateChildControls()
		{
			base.CreateChildControls();
			// Clearing after the base call leaves exactly two children: the front panel first,
			// then the back panel.
			this.Controls.Clear();

			_frontPanel = new ContentPanel();
			// The index is part of the panel IDs so each cover's panels get distinct IDs. Example:
			// the cover at index 2 gets "FrontPanel2" and "BackPanel2".
			_frontPanel.ID = "FrontPanel" + Index;
			_frontPanel.CssClass = "C1FrontCoverContent";
			
			if (m_frontImage != null)
			{
				// Each template is instantiated once per CreateChildControls, into its own panel.
				m_frontImage.InstantiateIn(_frontPanel);
			}

			this.Controls.Add(_frontPanel);

			_backPanel = new ContentPanel();
			_backPanel.ID = "BackPanel" + Index;
			_backPanel.CssClass = "C1BackCoverContent";

			if (m_backImage != null)
			{
				m_backImage.InstantiateIn(_backPanel);
			}

			this.Controls.Add(_backPanel);			
		}

		#endregion

		#region ** Overrides
		/// <summary>
		/// Renders the control to the specified HTML writer.
		/// </summary>
		protected override void Render(HtmlTextWriter writer)
		{
			this.EnsureChildControls();

			// The user's class is saved and restored after rendering, so the added "C1Cover" and
			// "C1Disabled" classes never pile up across renders.
			string origCssClass = this.CssClass;
			string cssClass = "C1Cover";

			if (!string.IsNullOrEmpty(origCssClass))
			{
				cssClass += " ";
				cssClass += origCssClass;

			}
			if (!Enabled)
			{
				cssClass += " C1Disabled";
			}

			this.CssClass = cssClass;
			int offset = _coverFlow.CoverWidth;
			// Covers are laid out side by side at fixed steps. Example: with width 150, the cover
			// at index 3 is placed at 450px.
			int left = offset * this.Index;


			// In iPhone mode the offset is applied as a WebKit translateX transform. Otherwise it
			// is applied as a CSS left position.
			if (Common.IsIPhoneMode)
			{				
				writer.AddStyleAttribute("-webkit-transform", "translateX(" + left + "px)");
			}
			else
			{
				writer.AddStyleAttribute(HtmlTextWriterStyle.Left, left + "px");
			}
			// The client script reads this attribute to decide whether the cover can flip open.
			writer.AddAttribute("allowopen", AllowOpen ? "true" : "false");
			base.Render(writer);

			

			this.CssClass = origCssClass;
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1Front");
			writer.RenderBeginTag(HtmlTextWriterTag.Div);

			if (_frontPanel != null)
			{
				_frontPanel.RenderControl(writer);
			}

			writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1FrontTitleNode");

			writer.RenderBeginTag(HtmlTextWriterTag.Span);
			// The title is HTML-encoded, so markup in Text is shown as literal text.
			writer.Write(HttpUtility.HtmlEncode(Text));

			writer.RenderEndTag();// </span>

			writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1Image");
			string imgUrl = ImageUrl;

			// An empty ImageUrl falls back to the embedded blank image, so the img tag always has
			// a source.
			if (string.IsNullOrEmpty(imgUrl))
			{
				imgUrl = _coverFlow.BlankImageUrl;
			}
			// The same resolved URL is reused for the back header image.
			string url = _coverFlow.ResolveClientUrl(imgUrl);
			writer.AddAttribute(HtmlTextWriterAttribute.Src, url);
			writer.RenderBeginTag(HtmlTextWriterTag.Img);
			writer.RenderEndTag();// </img>

			writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1Canvas");

			// A canvas element is rendered only in iPhone mode. Other browsers get a div that is
			// styled through a CSS background.
			if (Common.IsIPhoneMode)
			{
				writer.RenderBeginTag("canvas");
			}
			else
			{
				// use DIV for css background
				writer.RenderBeginTag(HtmlTextWriterTag.Div);
			}
			writer.RenderEndTag();// </canvas> or <div>

			writer.RenderEndTag(); // </div> css=C1Front


			writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1Back");
			writer.RenderBeginTag(HtmlTextWriterTag.Div);

			writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1BackHeader");
			writer.RenderBeginTag(HtmlTextWriterTag.Div);

			writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1BackTitleNode");
			writer.RenderBeginTag(HtmlTextWriterTag.Span);

			// The back title uses BackCoverText, or Text when BackCoverText is empty.
			writer.Write(HttpUtility.HtmlEncode(BackCoverText == "" ? Text : BackCoverText));
			writer.RenderEndTag();// </span>

			writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1BackImage");
			writer.AddAttribute(HtmlTextWriterAttribute.Src, url);
			writer.RenderBeginTag(HtmlTextWriterTag.Img);
			writer.RenderEndTag();// </img>

			writer.RenderEndTag();// </div> css=C1BackHeader




			if (_backPanel != null)
			{
				_backPanel.RenderControl(writer);
			}

			writer.RenderEndTag(); // </div> css=C1Back

		}

		#endregion

		/// <summary>
		/// Called by the collection on insert. This link is what Index, the size getters and Render
		/// depend on.
		/// </summary>
		internal void SetCoverFlow(C1CoverFlow coverFlow)
		{
			this._coverFlow = coverFlow;
		}
	}

	/// <summary>
	/// Represents a collection of <see cref="C1Cover"/> objects.
	/// </summary>
	
	public class C1CoverCollection : C1ObservableItemCollection<C1CoverFlow, C1Cover>, IJsonEmptiable
	{
		#region ** constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="C1CoverCollection"/> class.
		/// </summary>
		/// <param name="owner">An <see cref="C1CoverFlow"/> that represents the owner.</param>
		public C1CoverCollection(C1CoverFlow owner)
			: base(owner)
		{
		}
		#endregion

		#region ** methods

		/// <summary>
		/// Clears the <see cref="T:System.Collections.ObjectModel.ObservableCollection`1"/>.
		/// </summary>
		public void Clear()
		{
			this.ClearItems();
		}

		/// <summary>
		/// Adds the specified <see cref="C1Cover"/>.
		/// </summary>
		/// <param name="child">The <see cref="C1Cover"/> to add.</param>

		public void Add(C1Cover child)
		{
			if (child != null)
			{
				// Null covers are silently ignored.
				this.Insert(this.Count, child);
			}
		}

		/// <summary>
		/// Inserts the specified <see cref="C1Cover"/> at the specified position.
		/// </summary>
		/// <param name="index">The index position at which the <see cref="C1Cover"/> is to be inserted.</param>
		/// <param name="child">The <see cref="C1Cover"/> to add.</param>
		
		public void Insert(int index, C1Cover child)
		{
			// The owner is set before insertion, so the cover can find its flow as soon as it is
			// in the collection.
			child.SetCoverFlow(this.Owner);
			// On an empty collection the given index is ignored and the cover goes to position 0.
			if (this.Count == 0)
			{
				this.InsertItem(0, child);
			}
			else
			{
				this.InsertItem(index, child);
			}
		}

		/// <summary>
		/// Removes the first occurrence of the specified <see cref="C1Cover"/>.
		/// </summary>
		/// <param name="child">The <see cref="C1Cover"/> to remove.</param>
		
		public void Remove(C1Cover child)
		{
			this.RemoveAt(this.IndexOf(child));
		}

		/// <summary>
		/// Removes the element at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the element to remove.</param>
		
		public void RemoveAt(int index)
		{
			this.RemoveItem(index);
		}
		#endregion

		#region IJsonEmptiable Members

		/// <summary>
		/// Gets a value indicating whether the collection has no items.
		/// </summary>
		public bool IsEmpty
		{
			get 
			{
				// An empty collection reports IsEmpty, which the Json serializer can use to skip
				// it.
				return this.Count <= 0;
			}
		}
		#endregion
	}

	/// <summary>
	/// C1CoverFlowSerializer handles the serialization of C1CoverFlow.
	/// </summary>
	public class C1CoverFlowSerializer : C1BaseSerializer<C1CoverFlow, C1Cover, C1CoverFlow>
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of this class.
		/// </summary>
		/// <param name="objectToSerialize">Object to be serialized.</param>
		/// <param name="ownerCoverFlow">The C1CoverFlow this serializer belongs to.</param>
		public C1CoverFlowSerializer(object objectToSerialize, C1CoverFlow ownerCoverFlow)
			: base(objectToSerialize, ownerCoverFlow)
		{
		}
		#endregion

		/// <summary>
		/// This method must be overriden by childs classes in order to allow the insert
		/// of new items in array like collections.
		/// </summary>
		/// <param name="collection">Array like collection to add the item.</param>
		/// <param name="item">Item to be added.</param>
		/// <returns>Return true if the item was added successfuly.</returns>
		protected override bool OnAddItem(object collection, object item)
		{
			// Cover collections are handled here. Any other collection is passed to the base
			// serializer.
			if (collection is C1CoverCollection)
			{
				((C1CoverCollection)collection).Add((C1Cover)item);
				return true;
			}
			return base.OnAddItem(collection, item);
		}



		/// <summary>
		/// This method must be overriden by childs classes in order to clear
		/// items in array like collections.
		/// </summary>
		/// <param name="collection">Array like collection to clear.</param>
		/// <returns>Return true if items in the collection was cleared
		/// successfuly.</returns>
		protected override bool OnClearItems(object collection)
		{
			// Clears through the collection's own Clear, so a loaded layout replaces the covers
			// instead of adding to them.
			if (collection is C1CoverCollection)
			{
				((C1CoverCollection)collection).Clear();
				return true;
			}

			return base.OnClearItems(collection);

		}

	}

}
