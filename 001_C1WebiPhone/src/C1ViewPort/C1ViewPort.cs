/*
 * Server control that renders a full-screen view made of a navigation bar panel, a content area
 * and a bottom toolbar, each built in CreateChildControls from optional templates. Most settings
 * live in ViewState and fall back to fixed defaults when absent, and a JSON helper writes control
 * data into the page at render time, while LoadPropertyFromClientData reads client values back
 * through the property setters. OnInit forces child creation early, and OnPreRender registers the
 * control for postback handling and as a script control. Render sizes the panels, and
 * RenderContents writes them in order: navigation bar, a wrapper div holding the content, then the
 * toolbar. When the URL bar is hidden and JavaScript is not flagged as disabled, pixel positions
 * for the wrapper and toolbar are computed from the device client area height minus the bar
 * heights.
 */
namespace C1.Web.iPhone.C1ViewPort
{
	#region Using statements

	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Design;
	using System.IO;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using System.Web.UI.Design;
	using System.Security.Permissions;

	using C1.Web.iPhone.Design;

	#endregion

	#region License file

	/// <summary>
	/// Named in the LicenseProvider attribute on C1ViewPort; it reports a fixed key and holds
	/// nothing else.
	/// </summary>
	internal class ViewPortLicense
		: System.ComponentModel.License
	{
		public override string LicenseKey
		{
			get { return "LICENSE-KEY-PLACEHOLDER"; }
		}

		/// <summary>
		/// There are no resources to release, so Dispose does nothing.
		/// </summary>
		public override void Dispose()
		{

		}
	}

	#endregion

	#region C1ViewPort

	/// <summary>
	/// ![Overview](OverviewToolBar.gif)
	/// C1ViewPort is logically divided into to two items: a content area 
	/// where you typically place the content that you want to be displayed and a bottom toolbar that can hold buttons and other controls. 
	/// You can set height of the main viewport's top navigation bar and bottom toolbar, so the content area coordinates becomes dynamic.
	/// </summary>
	[ParseChildren(true)]
	[ToolboxData("<{0}:C1ViewPort runat=\"server\"></{0}:C1ViewPort>")]
	[Designer(typeof(C1.Web.iPhone.Design.C1ViewPortControlDesigner))]
	[PersistChildren(false)]
	[ToolboxBitmap(typeof(C1ViewPort), "C1ViewPort.png")]
	[Localizable(true)]
	[LicenseProvider(typeof(ViewPortLicense))]
	public class C1ViewPort : C1ThemeableControl, INamingContainer, ICompositeControlDesignerAccessor, IPostBackEventHandler, IPostBackDataHandler, IWebApplicationMasterControl
	{
		#region ** Fields

		/// <summary>
		/// Created on first read of LeftButton, with this control passed to its constructor.
		/// </summary>
		private C1NavigationBarLeftButton _leftButton;
		private C1NavigationBarRightButton _rightButton;
		/// <summary>
		/// Created on first read of SegmentedButtons; it receives a fixed ID only outside design
		/// mode.
		/// </summary>
		private C1NavigationBarSegmentedButtons _segmentedButtons;
		/// <summary>
		/// Kept in a field rather than in ViewState, unlike most settings of this control.
		/// </summary>
		private C1NavigationBarType _navigationBarType;

		private ITemplate _contentTemplate;
		/// <summary>
		/// Replaced on every CreateChildControls call; the ContentPanel getter creates one only if
		/// this is still null.
		/// </summary>
		private ContentPanel _contentArea;
		private ITemplate _toolBarTemplate;
		private ContentPanel _toolBarPanel;
		/// <summary>
		/// Built in CreateChildControls and sized in Render; RenderContents calls RenderControl on
		/// it without a null check, so children must exist before rendering.
		/// </summary>
		private C1NavigationBarPanel _navigationBarPanel;
		/// <summary>
		/// Writes the JSON data field during Render.
		/// </summary>
		private JsonSerializableHelper _json;
		/// <summary>
		/// Kept in a field; unlike NavigationBarType, its setter raises no property-changed
		/// notification.
		/// </summary>
		private C1LeftButtonVisibility _leftButtonVisibility;
		private ITemplate _navigationBarTemplate;

		#endregion

		#region ** Ctors

		/// <summary>
		/// Initializes a new instance of <see cref="C1ViewPort"/> class.
		/// </summary>
		public C1ViewPort()
			: base(HtmlTextWriterTag.Div)
		{
			// The helper must exist before Render, which calls RenderJsonDataField on it.
			_json = new JsonSerializableHelper(this, this);
		}

		/// <summary>
		/// Initializes a new instance of <see cref="C1ViewPort"/> class.
		/// </summary>
		/// <param name="text">The Text value.</param>
		public C1ViewPort(string text)
			: this()
		{
			// Assigns through the Text setter, so the value reaches ViewState and raises the
			// change notification when it differs from the empty default.
			Text = text;
		}
		#endregion

		#region ** Public access properties

		#region ** Navigation bar properties

		/// <summary>
		/// Gets or sets the  left  button  visibility  behavior  type.
		/// </summary>
		[Category("Appearance")]
		[Description("The  left  button  visibility  behavior  type (Auto - Visible if Text property is not empty and httpReferer is not null; Visible - Visible if Text property is not empty; Hidden - Always hidden.")]
		[Json(true)]
		[DefaultValue(C1LeftButtonVisibility.Auto)]
		[NotifyParentProperty(true)]
		[RefreshProperties(RefreshProperties.All)]
		[LayoutAttribute(LayoutType.Appearance)]
		public C1LeftButtonVisibility LeftButtonVisibility
		{
			get
			{
				return this._leftButtonVisibility;
			}
			set
			{
				_leftButtonVisibility = value;
			}
		}

		/// <summary>
		/// Gets or sets the type of the navigation bar panel.
		/// </summary>
		/// <value>The type of the navigation bar panel.</value>
		[Description("Gets or sets the type of the navigation bar panel.")]
		[Category("Behavior")]
		[DefaultValue(C1NavigationBarType.TitleBar)]
		[Json(true)]
		[LayoutAttribute(LayoutType.Behavior)]
		public C1NavigationBarType NavigationBarType
		{
			get
			{
				return _navigationBarType;
			}
			set
			{
				// Notifies only on a real change, so assigning the current value again raises
				// nothing.
				if (_navigationBarType != value)
				{
					_navigationBarType = value;
					OnPropertyChanged("NavigationBarType");
				}
			}
		}

		/// <summary>
		/// Gets the left button.
		/// </summary>
		/// <value>The left button.</value>
		[Description("The left button.")]
		[NotifyParentProperty(true)]
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), EditorBrowsable(EditorBrowsableState.Always)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[RefreshProperties(RefreshProperties.All)]
		public C1NavigationBarLeftButton LeftButton
		{
			get
			{
				// Created on first access, so reading LeftButton never yields null.
				if (_leftButton == null)
				{
					_leftButton = new C1NavigationBarLeftButton(this);
				}
				return _leftButton;
			}
		}

		/// <summary>
		/// Gets the right button.
		/// </summary>
		/// <value>The right button.</value>
		[Description("The right button.")]
		[NotifyParentProperty(true)]
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), EditorBrowsable(EditorBrowsableState.Always)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[RefreshProperties(RefreshProperties.All)]
		public C1NavigationBarRightButton RightButton
		{
			get
			{
				if (_rightButton == null)
				{
					_rightButton = new C1NavigationBarRightButton(this);
				}
				return _rightButton;
			}
		}

		/// <summary>
		/// Gets the segmented buttons control.
		/// </summary>
		/// <value>The segmented buttons control.</value>
		[Description("The segmented buttons control.")]
		[NotifyParentProperty(true)]
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), EditorBrowsable(EditorBrowsableState.Always)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[RefreshProperties(RefreshProperties.All)]
		public C1NavigationBarSegmentedButtons SegmentedButtons
		{
			get
			{
				if (_segmentedButtons == null)
				{
					_segmentedButtons = new C1NavigationBarSegmentedButtons();
					// At design time the segmented buttons are left without an explicit ID.
					if (!IsDesignMode)
						_segmentedButtons.ID = "SegmentedButtons";
				}
				return _segmentedButtons;
			}
		}

		/// <summary>
		/// Gets or sets the template that will be used for navigation bar.
		/// </summary>
		[Description("Gets or sets the template that will be used for navigation bar.")]
		[LayoutAttribute(LayoutType.Appearance)]
		[TemplateContainer(typeof(ContentPanel))]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[TemplateInstance(TemplateInstance.Single)]
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Bindable(false)]
		public ITemplate NavigationBarTemplate
		{
			get
			{
				return _navigationBarTemplate;
			}
			set
			{
				_navigationBarTemplate = value;
			}
		}
		#endregion

		/// <summary>
		/// Gets or sets the visual style name used by the control.
		/// </summary>
		[Description("Gets or sets the visual style name used by the control.")]
		[Category("Appearance")]
		[DefaultValue("IPhone")]
		[Json(true, true, "")]
		[Bindable(true)]
		[LayoutAttribute(LayoutType.Appearance)]
		public override string VisualStyle
		{
			get
			{
				// Falls back to "IPhone" when ViewState holds nothing; the setter calls
				// OnVisualStyleChanged on every assignment, even for an unchanged value.
				return ViewState["VisualStyle"] != null ? (string)ViewState["VisualStyle"] : "IPhone";
			}
			set
			{
				ViewState["VisualStyle"] = value;
				OnVisualStyleChanged();
			}
		}

		public override string[] EmbeddedVisualStyles
		{
			get
			{
				// "IPhone" is the only style listed here, matching the VisualStyle default.
				return new string[] { "IPhone" };
			}
		}


		/// <summary>
		/// Gets or sets the text that will be displayed in the navigation bar.
		/// </summary>
		[Description("Gets or sets the text that will be displayed in the navigation bar.")]
		[DefaultValue("")]
		[Json(true, true, "")]
		public string Text
		{
			get
			{
				return ViewState["Text"] != null ? (string)ViewState["Text"] : "";
			}
			set
			{
				// Compares against the getter, so on a fresh control setting "" writes nothing to
				// ViewState and raises no notification.
				if (Text != value)
				{
					ViewState["Text"] = value;
					OnPropertyChanged("Text");
				}
			}
		}

		/// <summary>
		/// Mirrors the left button's text; read-only and hidden from designers, but marked Json so
		/// it is included in the client data.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue("")]
		[Json(true, true, "")]
		public string InitialLeftButtonText
		{
			get
			{
				if (LeftButton != null) { return LeftButton.Text; }
				else
				{
					return "";
				}
			}
		}


		#region Content children

		/// <summary>
		/// Gets the control that is used as the content area.
		/// </summary>
		[Description("Gets or sets the content of a ContentControl.")]
		[TemplateContainer(typeof(ContentPanel))]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[TemplateInstance(TemplateInstance.Single)]
		[RefreshProperties(RefreshProperties.All)]
		[DefaultValue((string)null)]
		[LayoutAttribute(LayoutType.Misc)]
		[Browsable(false)]
		public ITemplate Content
		{
			get
			{
				return _contentTemplate;
			}
			set
			{
				_contentTemplate = value;
			}
		}

		/// <summary>
		/// Gets the control that is used as the content area.
		/// </summary>
		[Browsable(false)]
		[Description("Gets the control that is used as the content area.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ContentPanel ContentPanel
		{
			get
			{
				// EnsureChildControls runs first, so this normally returns the panel that
				// CreateChildControls built and added to Controls.
				EnsureChildControls();
				if (_contentArea == null)
				{
					_contentArea = new ContentPanel();
					_contentArea.ID = "CntPnl";
				}
				return _contentArea;
			}
		}
		#endregion

		#region ToolBar children

		/// <summary>
		/// Gets or sets the content for bottom ToolBar.
		/// </summary>
		[Description("Gets or sets the content for bottom ToolBar.")]
		[TemplateContainer(typeof(ContentPanel))]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[TemplateInstance(TemplateInstance.Single)]
		[RefreshProperties(RefreshProperties.All)]
		[DefaultValue((string)null)]
		[LayoutAttribute(LayoutType.Misc)]
		[Browsable(false)]
		public ITemplate ToolBar
		{
			get
			{
				return _toolBarTemplate;
			}
			set
			{
				_toolBarTemplate = value;
			}
		}


		/// <summary>
		/// Gets the control that is used as ToolBar.
		/// </summary>
		[Description("Gets the control that is used as ToolBar.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public ContentPanel ToolBarPanel
		{
			get
			{
				// As with ContentPanel, children are created first so the returned panel is the
				// one rendered by RenderContents.
				EnsureChildControls();
				if (_toolBarPanel == null)
				{
					_toolBarPanel = new ContentPanel();
				}
				return _toolBarPanel;
			}
		}
		#endregion

		/// <summary>
		/// Gets or sets a value indicating whether the native iPhone URL bar will be visible in the browser.
		/// </summary>
		[Description("Gets or sets a value indicating whether the native iPhone URL bar will be visible in the browser.")]
		[DefaultValue(false)]
		[Json(true, true, false)]
		[LayoutAttribute(LayoutType.Appearance)]
		public bool UrlBarVisible
		{
			get
			{
				// Always true in BlackBerry mode regardless of the stored value; assigning false
				// there writes ViewState, but the getter still reports true.
				if (Common.IsBlackBerryMode)
				{
					return true;
				}

				object val = ViewState["UrlBarVisible"];
				// Defaults to false when nothing has been stored.
				return val != null && (bool)val;
			}
			set
			{
				if (UrlBarVisible != value)
				{
					ViewState["UrlBarVisible"] = value;
					// Also calls OnVisualStyleChanged, since this flag switches the
					// C1ViewPort-FixedPosition class and whether calculated positions are
					// rendered.
					OnVisualStyleChanged();
					OnPropertyChanged("UrlBarVisible");
				}
			}
		}


		/// <summary>
		/// Gets or sets a value indicating whether content area scrollable.
		/// </summary>
		[Description("Gets or sets a value indicating whether content area scrollable.")]
		[Category("Behavior")]
		[DefaultValue(true)]
		[Json(true, true, true), LayoutAttribute(LayoutType.Behavior)]
		public bool IsContentScrollable
		{
			get
			{
				// Defaults to true when nothing has been stored.
				return ViewState["IsContentScrollable"] == null || (bool)ViewState["IsContentScrollable"];
			}
			set
			{
				if (IsContentScrollable != value)
				{
					ViewState["IsContentScrollable"] = value;
					OnPropertyChanged("IsContentScrollable");
				}
			}
		}


		/// <summary>
		/// Gets or sets a value indicating whether the navigation bar is visible.
		/// </summary>
		[Description("Gets or sets a value indicating whether the navigation bar is visible.")]
		[Category("Appearance")]
		[DefaultValue(true)]
		[Json(true, true, true)]
		[LayoutAttribute(LayoutType.Appearance)]
		public bool NavigationBarVisible
		{
			get
			{
				// Defaults to true; CreateChildControls copies this value onto the navigation bar
				// panel.
				return (ViewState["NavigationBarVisible"] == null) ? true : (bool)ViewState["NavigationBarVisible"];
			}
			set
			{
				if (NavigationBarVisible != value)
				{
					ViewState["NavigationBarVisible"] = value;
					OnPropertyChanged("NavigationBarVisible");
				}
			}
		}


		/// <summary>
		/// Gets or sets a value indicating whether the ToolBar is visible.
		/// </summary>
		[Description("Gets or sets a value indicating whether the ToolBar is visible.")]
		[DefaultValue(true)]
		[Json(true, true, true)]
		public bool ToolBarVisible
		{
			get
			{
				// Defaults to true; CreateChildControls copies this value onto the toolbar panel.
				return (ViewState["ToolBarVisible"] == null) ? true : (bool)ViewState["ToolBarVisible"];
			}
			set
			{
				if (ToolBarVisible != value)
				{
					ViewState["ToolBarVisible"] = value;
					OnPropertyChanged("ToolBarVisible");
				}
			}
		}


		/// <summary>
		/// Gets or sets the height of the navigation bar.
		/// </summary>
		[Description("Gets or sets the height of the navigation bar.")]
		[DefaultValue(typeof(Unit), "44px")]
		[Json(true, true, "44px")]
		public Unit NavigationBarHeight
		{
			get
			{
				object val = ViewState["NavigationBarHeight"];
				if (val == null)
				{
					// A 44 px default applies when the height was never set.
					return Unit.Pixel(44);
				}
				else
				{
					return (Unit)val;
				}
			}
			set
			{
				// Non-pixel units are rejected before the equality check, so Unit.Percentage(10)
				// throws even on a fresh control; the pixel rule lets NavigationBarHeightValue
				// treat Value as a pixel count.
				if (value.Type != UnitType.Pixel)
				{
					throw new System.ArgumentException("Only pixels allowed for this property.");
				}
				if (NavigationBarHeight != value)
				{
					ViewState["NavigationBarHeight"] = value; 
					OnPropertyChanged("NavigationBarHeight");
				}
			}
		}

		/// <summary>
		/// Gets or sets the height of the ToolBar.
		/// </summary>
		[Description("Gets or sets the height of the ToolBar.")]
		[DefaultValue(typeof(Unit), "49px")]
		[Json(true, true, "49px")]
		public Unit ToolBarHeight
		{
			get
			{
				if (ViewState["ToolBarHeight"] == null)
				{
					// A 49 px default applies when the height was never set.
					return Unit.Pixel(49);
				}
				else
				{
					return (Unit)ViewState["ToolBarHeight"];
				}
			}
			set
			{
				// The same pixel-only rule as NavigationBarHeight, relied on by
				// ToolBarHeightValue.
				if (value.Type != UnitType.Pixel)
				{
					throw new System.ArgumentException("Only pixels allowed for this property.");
				}
				if (ToolBarHeight != value)
				{
					ViewState["ToolBarHeight"] = value;
					OnPropertyChanged("ToolBarHeight");
				}
			}
		}

		#endregion

		#region Inherited

		/// <summary>
		/// Hidden from designers because Render assigns Width itself on each pass, so a value set
		/// here is replaced before the control is written out.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override System.Web.UI.WebControls.Unit Width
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
		/// Hidden for the same reason as Width: Render assigns Height on each pass.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override System.Web.UI.WebControls.Unit Height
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

		/// <summary>
		/// Tries the base naming-container lookup first, then falls back to a recursive search by
		/// ID through all child controls, so controls that the base lookup misses can still be
		/// found.
		/// </summary>
		public override Control FindControl(string id)
		{
			EnsureChildControls();
			Control ctrl = base.FindControl(id);
			if (ctrl != null) { return ctrl; }
			else
			{
				return FindControl(id, Controls);
			}
		}

		/// <summary>
		/// Depth-first and pre-order: each control's ID is checked before its children, siblings in
		/// collection order, and the first match wins; a null collection starts from this control's
		/// own children.
		/// </summary>
		private Control FindControl(string id, ControlCollection controls)
		{
			if (controls == null) { controls = this.Controls; }
			foreach (Control ctrl in controls)
			{
				if (ctrl.ID == id) { return ctrl; }
				else
				{
					if (ctrl.Controls.Count > 0)
					{
						Control c = FindControl(id, ctrl.Controls);
						if (c != null) { return c; }
					}
				}
			}
			return null;
		}

		/// <summary>
		/// OnInit
		/// </summary>
		/// <param name="e"></param>
		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			// Children are created during init, so templated controls exist before ViewState and
			// postback data are loaded into them.
			EnsureChildControls();
		}

		/// <summary>
		/// Gets a <see cref="ControlCollection"/> object that represents the child controls for a specified server control in the UI hierarchy.
		/// </summary>
		public override ControlCollection Controls
		{
			get
			{
				// Every read of Controls, including those in CreateChildControls and FindControl,
				// first makes sure the child panels exist.
				EnsureChildControls();
				return base.Controls;
			}
		}

		/// <summary>
		/// CreateChildControls
		/// </summary>
		protected override void CreateChildControls()
		{
			// Clearing first lets RecreateChildControls rebuild from scratch without leaving
			// earlier panels in the collection.
			this.Controls.Clear();

			_navigationBarPanel = new C1NavigationBarPanel(this);
			_navigationBarPanel.ID = "NavBarPnl";
			this.Controls.Add(_navigationBarPanel);
			// Visibility is copied once, at creation time; later changes to NavigationBarVisible
			// reach the panel only when children are recreated.
			_navigationBarPanel.DisplayVisible = NavigationBarVisible;

			// The navigation bar template goes into its own ContentPanel, handed to the navigation
			// bar panel as TemplateContainer rather than added to Controls here; Render later
			// copies the bar height onto it.
			if (_navigationBarTemplate != null)
			{
				ContentPanel cb = new ContentPanel();

				cb.CssClass = "C1NavigationBarTemplate";
				_navigationBarPanel.TemplateContainer = cb;
				this._navigationBarTemplate.InstantiateIn(cb);
			}

			_contentArea = new ContentPanel();
			// Uses the same "CntPnl" ID as the fallback in the ContentPanel getter.
			_contentArea.ID = "CntPnl";
			_contentArea.CssClass = "C1ContentArea";
			this.Controls.Add(_contentArea);
			if (_contentTemplate != null)
				_contentTemplate.InstantiateIn(_contentArea);

			_toolBarPanel = new ContentPanel();
			_toolBarPanel.ID = "ToolBarPnl";
			_toolBarPanel.CssClass = "C1ToolBar C1ViewPortToolBar";
			this.Controls.Add(_toolBarPanel);
			if (_toolBarTemplate != null)
				_toolBarTemplate.InstantiateIn(_toolBarPanel);

			// As with the navigation bar, visibility is read only here, so later ToolBarVisible
			// changes take effect only after children are recreated.
			_toolBarPanel.DisplayVisible = ToolBarVisible;
		}

		/// <summary>
		/// Renders Height and Width as style attributes.
		/// </summary>
		/// <param name="writer">HtmlTextWriter object</param>
		protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
			// Example: with UrlBarVisible false and CssClass "x", the class becomes "C1ViewPort
			// ui-helper-device-width C1ViewPort-FixedPosition x".
			string cssClass = "C1ViewPort ui-helper-device-width" + (!UrlBarVisible ? " C1ViewPort-FixedPosition" : "");
			if (!string.IsNullOrEmpty(CssClass))
			{
				cssClass += " " + CssClass;
			}
			writer.AddAttribute(HtmlTextWriterAttribute.Class, cssClass);
			if (IsDesignMode)
			{
				// At design time, relative positioning keeps the view inside the designer surface.
				writer.AddStyleAttribute(HtmlTextWriterStyle.Position, "relative");
			}
			base.AddAttributesToRender(writer);
		}

		/// <summary>
		/// Overrides OnPreRender to perform some actions such as changing visual state of the control.
		/// </summary>
		/// <param name="e">EventArgs object</param>
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			// Theme registration, postback registration and script registration all happen only at
			// run time.
			if (!IsDesignMode)
			{
				ThemeHelper.RegisterRunTimeVisualStyle();
				Common.SetVisualStateForParentControl(this, Page);
				if (!IsDesignMode && Page != null)
				{
					// These registrations make the page route postback event and postback data
					// handling to this control on each postback.
					Page.RegisterRequiresRaiseEvent(this);
					Page.RegisterRequiresPostBack(this);
				}

				// Script control registration must happen here, before Render calls
				// RegisterScriptDescriptors.
				CurrentScriptManager.RegisterScriptControl(this);
			}
		}

		/// <summary>
		/// Overrides Render.
		/// </summary>
		/// <param name="writer">HtmlTextWriter object</param>
		protected override void Render(HtmlTextWriter writer)
		{
			Unit navBarHeight = this.NavigationBarHeight;
			// Bar heights are pushed onto the panels at render time, so changes made after the
			// children were created still apply.
			if (!navBarHeight.IsEmpty && _navigationBarPanel != null)
			{
				_navigationBarPanel.Height = NavigationBarHeight;
				if (_navigationBarPanel.TemplateContainer != null)
				{
					_navigationBarPanel.TemplateContainer.Height = NavigationBarHeight;
				}
			}

			if (!ToolBarHeight.IsEmpty && _toolBarPanel != null)
			{
				_toolBarPanel.Height = ToolBarHeight;
			}

			if (IsDesignMode)
			{
				ThemeHelper.RenderDesignTimeVisualStyle(writer);
				// Design time shows a fixed 320 px wide frame; the height is set from the device
				// area only when the URL bar is hidden.
				Width = new Unit(320, UnitType.Pixel);
				if (!UrlBarVisible)
				{
					Height = new Unit(Common.GetDeviceClientAreaHeight(false, true, false), UnitType.Pixel);
				}

				// At design time the content panel is stretched to the full height of its wrapper.
				if (_contentArea != null)
				{
					_contentArea.Height = Unit.Percentage(100);
				}
			}
			else
			{
				// At run time size comes from CSS classes, so any width and height are cleared
				// before the tag is written.
				Width = Unit.Empty;
				Height = Unit.Empty;
				if (!IsDesignMode && Page != null)
				{
					// The JSON data field is written before the script descriptors are registered.
					_json.RenderJsonDataField(writer);
					CurrentScriptManager.RegisterScriptDescriptors(this);
				}
			}

			base.Render(writer);

			// Cleared again after rendering so the size assigned above is not left on the control.
			Width = Unit.Empty;
			Height = Unit.Empty;
		}

		/// <summary>
		/// RenderContents
		/// </summary>
		/// <param name="writer"></param>
		protected override void RenderContents(HtmlTextWriter writer)
		{
			// The navigation bar is written first, ahead of the content wrapper and the toolbar.
			_navigationBarPanel.RenderControl(writer);

			if (RenderCalculatedCss())
			{
				int calculatedContentTop = 0;
				// Example: if the device area helper returned 416 with both bars visible at the
				// default heights, the content gets top 44px and height 416 - 44 - 49 = 323px.
				int calculatedContentHeight = Common.GetDeviceClientAreaHeight(false, !UrlBarVisible, false);
				if (NavigationBarVisible && !HeaderOverContent)
				{
					int headerHeight = NavigationBarHeightValue;
					calculatedContentHeight -= headerHeight;
					calculatedContentTop = headerHeight;
				}
				if (ToolBarVisible && !ToolBarOverContent)
				{
					calculatedContentHeight -= ToolBarHeightValue;
				}

				// These style attributes are queued for the next begin tag, which is the
				// C1ContentAreaWrapper div below, not the content panel itself.
				writer.AddStyleAttribute(HtmlTextWriterStyle.Top, calculatedContentTop + "px");
				writer.AddStyleAttribute(HtmlTextWriterStyle.Left, "0px");
				writer.AddStyleAttribute(HtmlTextWriterStyle.Height, calculatedContentHeight + "px");
			}
			//  Content
			writer.AddAttribute("haslayout", "true");
			writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1ContentAreaWrapper");
			writer.RenderBeginTag(HtmlTextWriterTag.Div);

			// Content
			_contentArea.RenderControl(writer);
			writer.RenderEndTag();

			if (RenderCalculatedCss())
			{
				// The toolbar is pinned to the bottom of the device area, e.g. 416 - 49 = 367px;
				// this runs whether or not the toolbar is visible.
				int calculatedToolBarTop = Common.GetDeviceClientAreaHeight(false, !UrlBarVisible, false) - ToolBarHeightValue;
				_toolBarPanel.Style[HtmlTextWriterStyle.Top] = calculatedToolBarTop + "px";
			}
			_toolBarPanel.RenderControl(writer);
		}

		/// <summary>
		/// Pixel count of ToolBarHeight; the int cast drops any fraction, so 49.5px becomes 49.
		/// </summary>
		int ToolBarHeightValue
		{
			get
			{
				return (int)ToolBarHeight.Value;
			}
		}

		/// <summary>
		/// Pixel count of NavigationBarHeight, truncated to an int in the same way.
		/// </summary>
		int NavigationBarHeightValue
		{
			get
			{
				return (int)NavigationBarHeight.Value;
			}
		}

		/// <summary>
		/// Calculated positions are written only when the URL bar is hidden and JavaScript is not
		/// flagged as disabled.
		/// </summary>
		bool RenderCalculatedCss()
		{
			if (Common.IsJavascriptDisabled)
			{
				return false;
			}
			return !UrlBarVisible;
		}

		/// <summary>
		/// Always false, so RenderContents subtracts the navigation bar height and offsets the
		/// content top whenever the bar is visible.
		/// </summary>
		bool HeaderOverContent
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Always false, so the toolbar height is subtracted from the content height whenever the
		/// toolbar is visible.
		/// </summary>
		bool ToolBarOverContent
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// GetScriptDescriptors
		/// </summary>
		/// <returns></returns>
		protected override List<ScriptDescriptor> GetScriptDescriptors()
		{
			List<ScriptDescriptor> scriptDescriptors = new List<ScriptDescriptor>();
			// Binds the client-side component type to this control's ClientID.
			ScriptControlDescriptor sd = new ScriptControlDescriptor("C1.Web.iPhone.C1ViewPort.C1ViewPort", this.ClientID);
			scriptDescriptors.Add(sd);
			return scriptDescriptors;
		}

		/// <summary>
		/// GetScriptReferences
		/// </summary>
		/// <returns></returns>
		protected override List<ScriptReference> GetScriptReferences()
		{
			// Appends this control's own scripts after those supplied by the base class.
			List<ScriptReference> refs = base.GetScriptReferences();
			refs.AddRange(GetControlScriptReferences());
			return refs;
		}

		/// <summary>
		/// Gets the script references required by the control.
		/// </summary>
		/// <returns></returns>
		public static List<ScriptReference> GetControlScriptReferences()
		{
			// Framework strings come first, then the button and segmented-button scripts, and the
			// viewport script is appended last.
			List<ScriptReference> refs = new List<ScriptReference>();
			refs.AddRange(FrameworkStringConstants.GetFrameworkStringsScripts());
			string asmName = "C1.Web.iPhone.3";

			string viewPortScriptUrl = "C1.Web.iPhone.C1ViewPort.Resources.C1ViewPortClient.js";
			ScriptReference viewportScript = new ScriptReference(viewPortScriptUrl, asmName);
			viewportScript.NotifyScriptLoaded = true;

			refs.AddRange(C1.Web.iPhone.C1Button.C1Button.GetControlScriptReferences());
			refs.AddRange(C1.Web.iPhone.C1SegmentedButtons.C1SegmentedButtons.GetControlScriptReferences());

			refs.Add(viewportScript);
			return refs;
		}

		protected override string ResourceNameFormat
		{
			get
			{
				return "C1.Web.iPhone.{0}.VisualStyles.{1}.{2}";
			}
		}

		#endregion

		#region ** ICompositeControlDesignerAccessor implementation

		/// <summary>
		/// Added for supporting design time rendering in this control
		/// </summary>
		void ICompositeControlDesignerAccessor.RecreateChildControls()
		{
			// Relies on CreateChildControls clearing Controls first, so the designer can rebuild
			// the children repeatedly.
			CreateChildControls();
		}

		#endregion

		#region ** Loading json data from client-side

		protected override void LoadPropertyFromClientData(string propertyName, object value)
		{
			// Null values skip the switch but are still passed to the base implementation.
			if (value != null)
			{
				switch (propertyName)
				{

					case "NavigationBarType":
						// Each case assigns through the property setter, so change notifications
						// and ViewState updates happen as for server-side assignment; properties
						// not listed here are handled only by the base.
						NavigationBarType = C1ThemeableControl.SafeParse_NavigationBarType(value);
						break;
					case "Text":
						Text = SafeParseString(value);
						break;
					case "UrlBarVisible":
						UrlBarVisible = C1ThemeableControl.SafeParseBoolean(value);
						break;
					case "NavigationBarVisible":
						NavigationBarVisible = C1ThemeableControl.SafeParseBoolean(value);
						break;
					case "ToolBarVisible":
						ToolBarVisible = C1ThemeableControl.SafeParseBoolean(value);
						break;

				}
			}

			base.LoadPropertyFromClientData(propertyName, value);
		}

		#endregion

		/// <summary>
		/// IUrlResolutionService implementation. Returns physical URL from relative one.
		/// </summary>
		/// <param name="relativeUrl">The relative URL.</param>
		/// <returns></returns>
		string IUrlResolutionService.ResolveClientUrl(string relativeUrl)
		{
			return ResolveControlClientUrl(relativeUrl);
		}

		internal string ResolveControlClientUrl(string relativeUrl)
		{
			// Without a page no URL can be resolved, so an empty string is returned.
			if (Page == null) { return ""; }
			string url = "";
			// for icons from resources
			if (relativeUrl.StartsWith("res:"))
			{
				// Strips the four-character "res:" prefix; for example "res:HomeScreenIcon.png"
				// becomes "HomeScreenIcon.png", which is then expanded to
				// C1.Web.iPhone.C1ViewPort.Resources.HomeScreenIcon.png.
				string sUrl = relativeUrl.Remove(0, 4);
				string resName = C1ViewPort.GetFullResourceName(sUrl);

				url = Page.ClientScript.GetWebResourceUrl(typeof(C1ViewPort), resName);
			}
			else
			{
				url = this.ResolveClientUrl(relativeUrl);
			}

			// At design time a resolved URL is swapped for its physical path when that file
			// exists, so the designer can load the image directly.
			if (Page != null && IsDesignMode)
			{
				string mappedIcon = Common.ResolvePhysicalPath(this, url);
				if (System.IO.File.Exists(mappedIcon))
				{
					url = mappedIcon;
				}
			}
			return url;
		}

		private static string GetFullResourceName(string p)
		{
			// Names that already contain the resource prefix are returned unchanged, so the prefix
			// is never doubled.
			if (p.IndexOf("C1.Web.iPhone.C1ViewPort.Resources.") != -1)
			{
				return p;
			}
			return String.Format("C1.Web.iPhone.C1ViewPort.Resources.{0}", p);
		}

		#region ** IWebApplicationMasterControl Members

		/// <summary>
		/// Specifies the home screen image URL that will be used as favorite icon.
		/// </summary>
		[Description("Gets or sets the home screen image URL that will be used as favorite icon.")]
		[DefaultValue("res:HomeScreenIcon.png")]
		[Category("WebApplication")]
		[UrlProperty()]
		[Editor(typeof(ImageUrlEditor), typeof(UITypeEditor))]
		[LayoutAttribute(LayoutType.Misc)]
		public virtual string HomeScreenImageUrl
		{
			get
			{
				// Defaults to the embedded HomeScreenIcon.png resource, which
				// ResolveControlClientUrl turns into a web resource URL.
				return (ViewState["HomeScreenImageUrl"] != null) ? (string)ViewState["HomeScreenImageUrl"] : "res:HomeScreenIcon.png";
			}
			set
			{
				if (HomeScreenImageUrl != value)
				{
					ViewState["HomeScreenImageUrl"] = value;
					OnPropertyChanged("HomeScreenImageUrl");
				}
			}
		}

		/// <summary>
		/// Specifies the URL to the image that will be used while web application is starting.
		/// </summary>
		[Description("Gets or sets the URL to startup image that is displayed while your web application launches.")]
		[DefaultValue("res:StartupImage.png")]
		[Category("WebApplication")]
		[UrlProperty()]
		[Editor(typeof(ImageUrlEditor), typeof(UITypeEditor))]
		[LayoutAttribute(LayoutType.Misc)]
		public virtual string StartupImageUrl
		{
			get
			{
				// Defaults to the embedded StartupImage.png resource, resolved the same way as
				// HomeScreenImageUrl.
				return (ViewState["StartupImageUrl"] != null) ? (string)ViewState["StartupImageUrl"] : "res:StartupImage.png";
			}
			set
			{
				if (StartupImageUrl != value)
				{
					ViewState["StartupImageUrl"] = value;
					OnPropertyChanged("StartupImageUrl");
				}
			}
		}

		/// <summary>
		/// Specifies whether status bar must be showed or not.
		/// </summary>
		[Description("Gets or sets a value indicating whether web application must minimize the status bar that is displayed at the top of the screen on iPhone OS. Enabling this property is useful when application must be shown in full-screen mode like a native application.")]
		[DefaultValue(false)]
		[Category("WebApplication")]
		[LayoutAttribute(LayoutType.Misc)]
		public virtual bool FullScreenCapable
		{
			get
			{
				// Defaults to false when nothing has been stored.
				return ViewState["FullScreenCapable"] != null && (bool)ViewState["FullScreenCapable"];
			}
			set
			{
				if (FullScreenCapable != value)
				{
					ViewState["FullScreenCapable"] = value;
					OnPropertyChanged("FullScreenCapable");
				}
			}
		}

		/// <summary>
		/// Defines the status bar style.
		/// </summary>
		[Description("Gets or sets the status bar style for full-screen mode.")]
		[DefaultValue(StatusBarStyle.Standard)]
		[Category("WebApplication")]
		[Json(true, true, StatusBarStyle.Standard)]
		[LayoutAttribute(LayoutType.Misc)]
		public StatusBarStyle StatusBarStyle
		{
			get
			{
				// Defaults to StatusBarStyle.Standard when nothing has been stored.
				return (ViewState["StatusBarStyle"] != null)
						? (StatusBarStyle)ViewState["StatusBarStyle"]
						: StatusBarStyle.Standard;
			}
			set
			{
				if (this.StatusBarStyle != value)
				{
					ViewState["StatusBarStyle"] = value;
					OnPropertyChanged("StatusBarStyle");
				}
			}
		}
		#endregion
	}

	#endregion
}
