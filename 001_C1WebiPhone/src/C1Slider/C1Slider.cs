using System;
using System.ComponentModel;
using System.Drawing;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using C1.Web.iPhone.Design;
using C1.Web.UI.Controls;
using C1.Web.UI;


namespace C1.Web.iPhone.C1Slider
{
	/// <summary>
	/// The control creates movable slider.
	/// </summary>
	[LicenseProvider(typeof(C1.Web.UI.C1ControlLicenseProvider))]
	[ToolboxBitmap(typeof(C1Slider), "C1Slider.png")]
	[System.ComponentModel.Designer(typeof(C1.Web.iPhone.Design.C1SliderDesigner))]
	
	[ToolboxData("<{0}:C1Slider runat=server ></{0}:C1Slider>")]
	public class C1Slider : C1ThemeableControl, INamingContainer, IC1Serializable, IPostBackEventHandler, IPostBackDataHandler
	{
		#region local declaration

		/// <summary>
		/// Constant values are declared locally.
		/// </summary>
		private const string DecreButtonId = "DecreBtn";
		private const string TrackId = "Track";
		private const string IncreButtonId = "IncreBtn";
		private const string ThumbId = "Thumb";
		private const string ContainerId = "Container";
		private const string SelectedRegionId = "SelectedRegion";

		private const string _C1DecButtonCssClass = "C1DecButton";
		private const string _C1IncButtonCssClass = "C1IncButton";
		private const string _C1ThumbCssClass = "C1Thumb";
		private const string _C1SelectedRegionCssClass = "C1SelectedRegion";
		private const string _C1TrackCssClass = "C1Track";

		private const string _C1DecButtonHiddenCssClass = "C1DecButtonHidden";
		private const string _C1IncButtonHiddenCssClass = "C1IncButtonHidden";
		private const string _C1ThumbHiddenCssClass = "C1ThumbHidden";

		private const string _C1DecButtonHoverCssClass = "C1DecButton-C1Hover";
		private const string _C1IncButtonHoverCssClass = "C1IncButton-C1Hover";
		private const string _C1ThumbHoverCssClass = "C1Thumb-C1Hover";

		private const string _C1DecButtonActiveCssClass = "C1DecButton-C1Active";
		private const string _C1IncButtonActiveCssClass = "C1IncButton-C1Active";
		private const string _C1ThumbActiveCssClass = "C1Thumb-C1Active";

		private const string _C1Horizontal = "-C1Horizontal";
		private const string _C1DisabledCssClass = "C1Disabled";

		const int c_defaultMaximumValue = 100;
		private const string _defaultStyleSheetFile = "C1Slider_IPhone";

		private JsonSerializableHelper _serializableHelper;

		/// <summary>
		/// Declares private variables.
		/// </summary>
		private C1SliderButton _ctrlDecrementButton;
		private C1SliderButton _ctrlIncrementButton;
		private C1SliderButton _ctrlThumbButton;

		/// <summary>
		/// Defines an event when a slider value has been changed.
		/// </summary>
		private C1SliderEventHandler _onValueChanged;

		/// <summary>
		/// Declare a booleanType varible for initialize the control.
		/// </summary>
		private bool _initialized;

		/// <summary>
		/// Declare a booleanType varible for loaded the controls' events.
		/// </summary>
		private bool _eventLoaded;		

		#endregion //local declaration

		/// <summary>
		/// Raises an event when the value of the slider has been changed.
		/// </summary>
		[Description("Raised when the slider value has been changed.")]
		[Category("Behavior")]
		public event C1SliderEventHandler ValueChanged
		{
			add
			{
				// Lock-free subscription: a new combined delegate is built and swapped in only if
				// the field still holds the snapshot it came from. Otherwise the loop retries with
				// the value another thread stored, so concurrent add or remove calls are not lost.
				C1SliderEventHandler current = _onValueChanged;
				C1SliderEventHandler snapshot;
				do
				{
					snapshot = current;
					C1SliderEventHandler updated = (C1SliderEventHandler)Delegate.Combine(snapshot, value);
					current = Interlocked.CompareExchange<C1SliderEventHandler>(
						ref this._onValueChanged, updated, snapshot);
				}
				while ((object)current != (object)snapshot);
			}
			remove
			{
				// Same compare-and-swap retry as add. Removing a handler that was never added
				// leaves the list unchanged, and the loop ends on the first pass.
				C1SliderEventHandler current = _onValueChanged;
				C1SliderEventHandler snapshot;
				do
				{
					snapshot = current;
					C1SliderEventHandler updated = (C1SliderEventHandler)Delegate.Remove(snapshot, value);
					current = Interlocked.CompareExchange<C1SliderEventHandler>(
						ref this._onValueChanged, updated, snapshot);
				}
				while ((object)current != (object)snapshot);
			}
		}

		#region public

		/// <summary>
		/// Creates C1Slider control.
		/// </summary>
		public C1Slider()
		{
			_serializableHelper = new JsonSerializableHelper(this, this);
		}

		/// <summary>
		/// Gets or sets step with which slider value will be changed.
		/// </summary>
		[DefaultValue(1)]
		[Json(true)]
		[Description("Gets or sets the step with which the slider value will change.")]
		[Category("Data")]
		public int Step
		{
			get
			{
				object o = ViewState["Step"];
				if (o == null)
					return 1;
				return (int)ViewState["Step"];
			}
			set
			{
				// The comparison runs before the range check, so assigning the current value never
				// throws, even when that value is below 1.
				if (Step != value)
				{
					// Step must be at least 1, because zero or a negative step would never move
					// the value. The message does not name the parameter.
					if (value < 1)
					{
						throw new ArgumentException("Out Of Range");
					}
					ViewState["Step"] = value;
					OnPropertyChanged("Step");
				}
			}
		}

		/// <summary>
		/// Gets C1SliderButton object that defines information for decrement button of slider.
		/// </summary>
		[NotifyParentProperty(true)]
		[Json(true)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[Description("Gets the C1SliderButton object that defines the information for decrement button of slider.")]
		[Category("Style")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public C1SliderButton DecrementButton
		{
			get
			{
				if (_ctrlDecrementButton == null)
				{
					_ctrlDecrementButton = new C1SliderButton(this);
				}
				return _ctrlDecrementButton;
			}
		}

		/// <summary>
		/// Gets C1SliderButton object that defines information for increment button of slider.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Json(true)]
		[NotifyParentProperty(true)]
		[Description("Gets the C1SliderButton object that defines the information for increment button of slider.")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[Category("Style")]
		public C1SliderButton IncrementButton
		{
			get
			{
				if (_ctrlIncrementButton == null)
				{
					_ctrlIncrementButton = new C1SliderButton(this);
				}
				return _ctrlIncrementButton;
			}
		}

		/// <summary>
		/// Gets C1SliderButton object that defines information for thumb button of slider.
		/// </summary>
		[Json(true)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[NotifyParentProperty(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Style")]
		[Description("Gets the C1SliderButton object that defines the information for thumb button of slider.")]
		public C1SliderButton ThumbButton
		{
			get
			{
				if (_ctrlThumbButton == null)
				{
					_ctrlThumbButton = new C1SliderButton(this);
				}
				return _ctrlThumbButton;
			}
		}

		/// <summary>
		/// Gets or sets height of the widget.
		/// </summary>
		[RefreshProperties(RefreshProperties.All)]
		[Json(true)]
		[DefaultValue(typeof(Unit), "30")]
		public override Unit Height
		{
			get
			{
				return base.Height;
			}

			set
			{
				if (Height != value)
				{
					// Size feeds the designer layout in CreateChildControls, so the children are
					// rebuilt on the next EnsureChildControls.
					this.ChildControlsCreated = false;
					base.Height = value;
					OnPropertyChanged("Height");
				}
			}
		}


		/// <summary>
		/// Gets or sets width of the widget.
		/// </summary>
		[RefreshProperties(RefreshProperties.All)]
		[Json(true)]
		public override Unit Width
		{
			get
			{
				return base.Width;
			}

			set
			{
				if (Width != value)
				{
					this.ChildControlsCreated = false;
					base.Width = value;
					OnPropertyChanged("Width");
				}
			}
		}

		/// <summary>
		/// Gets the unique id of the control.
		/// </summary>
		[Json(true)]
		public override string UniqueID
		{
			get
			{
				return base.UniqueID;
			}
		}
		
		/// <summary>
		/// Gets or sets value.
		/// </summary>
		[Json(true)]
		[DefaultValue(0)]
		[Description("Gets or sets the value.")]
		[NotifyParentProperty(true)]
		[RefreshProperties(RefreshProperties.All)]
		[Category("Data")]
		public int Value
		{
			get
			{
				object o = ViewState["Value"];
				if (o == null)
					return 0;
				return (int)ViewState["Value"];
			}
			set
			{
				// Setting the current value again does nothing and raises no event.
				if (Value != value)
				{
					ViewState["Value"] = value;
					// ValueChanged fires only when OnPropertyChanged returns true. So a change
					// stored in ViewState does not reach server handlers when the base reports
					// false.
					if (OnPropertyChanged("Value"))
					{
						// raise onValueChanged event.
						if (_onValueChanged != null)
							this._onValueChanged(this, (new C1SliderEventArgs(this)));
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets maximum value.
		/// </summary>
		[DefaultValue(c_defaultMaximumValue)]
		[Json(true)]
		[Category("Data")]
		[Description("Gets or sets the maximum value.")]
		public int MaximumValue
		{
			get
			{
				object o = ViewState["MaximumValue"];
				if (o == null)
					return c_defaultMaximumValue;
				return (int)ViewState["MaximumValue"];
			}
			set
			{
				if (MaximumValue != value)
				{
					ViewState["MaximumValue"] = value;
					OnPropertyChanged("MaximumValue");
				}
			}
		}

		/// <summary>
		/// Gets or sets minimum value of slider.
		/// </summary>
		[DefaultValue(0)]
		[Json(true)]
		[Description("Gets or sets the minimum value of slider.")]
		[Category("Data")]
		public int MinimumValue
		{
			get
			{
				object o = ViewState["MinimumValue"];
				if (o == null)
					return 0;
				return (int)ViewState["MinimumValue"];
			}
			set
			{
				if (MinimumValue != value)
				{
					ViewState["MinimumValue"] = value;
					OnPropertyChanged("MinimumValue");
				}
			}
		}

		/// <summary>
		/// Gets or sets if decrement button will be visible/hidden.
		/// </summary>
		[Json(true)]
		[DefaultValue(true)]
		[Category("Appearance")]
		[Description("Show or hide the decrement button.")]
		public bool ShowDecrementButton
		{
			get
			{
				return ViewState["ShowDecrementButton"] == null || (bool)ViewState["ShowDecrementButton"];
			}
			set
			{
				if (ShowDecrementButton != value)
				{
					// Visibility of a part changes the container's CSS classes, so the child tree
					// is rebuilt.
					this.ChildControlsCreated = false;
					ViewState["ShowDecrementButton"] = value;
					OnPropertyChanged("ShowDecrementButton");
				}
			}
		}

		/// <summary>
		/// Gets or sets if increment button will be visible/hidden.
		/// </summary>
		[Json(true)]
		[Category("Appearance")]
		[Description("Show or hide the increment button.")]
		[DefaultValue(true)]
		public bool ShowIncrementButton
		{
			get
			{
				return ViewState["ShowIncrementButton"] == null || (bool)ViewState["ShowIncrementButton"];
			}
			set
			{
				if (ShowIncrementButton != value)
				{
					this.ChildControlsCreated = false;
					ViewState["ShowIncrementButton"] = value;
					OnPropertyChanged("ShowIncrementButton");
				}
			}
		}

		/// <summary>
		/// Gets or sets if thumb button will be visible/hidden.
		/// </summary>
		[DefaultValue(true)]
		[Description("Show or hide the thumb button.")]
		[Category("Appearance")]
		[Json(true)]
		public bool ShowThumbButton
		{
			get
			{
				return ViewState["ShowThumbButton"] == null || (bool)ViewState["ShowThumbButton"];
			}
			set
			{
				if (ShowThumbButton != value)
				{
					this.ChildControlsCreated = false;
					ViewState["ShowThumbButton"] = value;
					OnPropertyChanged("ShowThumbButton");
				}
			}
		}

		/// <summary>
		/// Gets or sets whether or not the control posts back to the server each time a user interacts with it.
		/// </summary>
		[Category("Behavior")]
		[DefaultValue(false)]
		[Json(true)]
		[Description("Sets or retrieves a value that indicates whether or not the control posts back to the server each time a user interacts with the control. ")]
		[Layout(LayoutType.Behavior)]
		public bool AutoPostBack
		{
			get
			{
				return ViewState["AutoPostBack"] != null && (bool)ViewState["AutoPostBack"];
			}
			set
			{
				if (AutoPostBack != value)
				{
					ViewState["AutoPostBack"] = value;
					OnPropertyChanged("AutoPostBack");
				}
			}
		}

		/// <summary>
		/// Gets if slider is Enabled.
		/// </summary>
		[Description("Gets or sets if slider is Enabled.")]
		[Layout(LayoutType.Behavior)]
		[Category("Behavior")]
		[Json(true)]
		public override bool Enabled
		{
			get
			{
				return base.Enabled;
			}

			set
			{
				base.Enabled = value;
			}
		}
		/// <summary>
		/// Gets or sets if view state is to be saved
		/// </summary>
		[Description("Gets or sets if ViewState is enabled.")]
		[Layout(LayoutType.Behavior)]
		[Category("Behavior")]
		public override bool EnableViewState
		{
			get
			{
				return base.EnableViewState;
			}

			set
			{
				base.EnableViewState = value;
			}
		}

		/// <summary>
		/// Gets or sets if slider is Visible.
		/// </summary>
		[Category("Behavior")]
		[Description("Gets or sets if slider is Visible.")]
		[Layout(LayoutType.Behavior)]
		[Json(true)]
		public override bool Visible
		{
			get
			{
				return base.Visible;
			}

			set
			{
				if (Visible != value)
				{
					base.Visible = value;
					OnPropertyChanged("Visible");
				}
			}
		}

		/// <summary>
		/// Gets a value indicating HtmlTextWriterTag.Div.
		/// </summary>
		protected override HtmlTextWriterTag TagKey
		{
			get
			{
				return HtmlTextWriterTag.Div;
			}
		}
		/// <summary>
		/// Gets or sets the left track margin. Distance between track and left image.
		/// </summary>
		[Description("Gets or sets the left track margin. Distance between track and left image.")]
		[DefaultValue(10)]
		[Json(true)]
		[Category("Behavior")]
		public int TrackMarginLeft
		{
			get
			{
				// When nothing is stored this returns 5, while DefaultValue says 10. The designer
				// treats 10 as the value not to persist, so a stored 10 and the fallback 5 both
				// differ from what a reader might assume.
				if (ViewState["TrackMarginLeft"] != null)
					return (int)ViewState["TrackMarginLeft"];
				return 5;
			}
			set
			{
				if (TrackMarginLeft != value)
				{
					ViewState["TrackMarginLeft"] = value;
					OnPropertyChanged("TrackMarginLeft");
				}
			}
		}

		/// <summary>
		/// Gets or sets the right track margin. Distance between track and right image.
		/// </summary>
		[Json(true)]
		[Category("Behavior")]
		[DefaultValue(10)]
		[Description("Gets or sets the right track margin. Distance between track and right image.")]
		public int TrackMarginRight
		{
			get
			{
				if (ViewState["TrackMarginRight"] != null)
					return (int)ViewState["TrackMarginRight"];
				return 5;
			}
			set
			{
				if (TrackMarginRight != value)
				{
					ViewState["TrackMarginRight"] = value;
					OnPropertyChanged("TrackMarginRight");
				}
			}
		}

		/// <summary>
		/// Gets a string array containing the names of built-in styles.
		/// </summary>
		public override string[] EmbeddedVisualStyles
		{
			get
			{
				return new string[] { "IPhone" };
			}
		}

		#endregion

		#region private
		/// <summary>
		/// The property is unavailable in this control.
		/// So the property is hidden in the VS design time.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override string ToolTip
		{
			get
			{
				return base.ToolTip;
			}
			set
			{
				base.ToolTip = value;
			}
		}

		/// <summary>
		/// The property is unavailable in this control.
		/// So the property is hidden in the VS design time.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				this.ChildControlsCreated = false;
				base.BackColor = value;
			}
		}

		/// <summary>
		/// The property is unavailable in this control.
		/// So the property is hidden in the VS design time.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override Color BorderColor
		{
			get
			{
				return base.BorderColor;
			}
			set
			{
				base.BorderColor = value;
			}
		}

		/// <summary>
		/// The property is unavailable in this control.
		/// So the property is hidden in the VS design time.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override BorderStyle BorderStyle
		{
			get
			{
				return base.BorderStyle;
			}
			set
			{
				base.BorderStyle = value;
			}
		}

		/// <summary>
		/// The property is unavailable in this control.
		/// So the property is hidden in the VS design time.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override Unit BorderWidth
		{
			get
			{
				return base.BorderWidth;
			}
			set
			{
				base.BorderWidth = value;
			}
		}

		/// <summary>
		/// Gets or sets JavaScript function executed on client-side when the widget is initialized.
		/// </summary>
		[DefaultValue("")]
		[Json(true, true, "")]
		[Description("Raised when the slider is initialized.")]
		[Editor("C1.Web.iPhone.Design.UITypeEditors.C1ClientHandlerUITypeEditor", typeof(System.Drawing.Design.UITypeEditor))]
		[Category("Client-side events")]
		[ClientSideHandlerArgs("sender, eventargs")]
		public string OnClientLoad
		{
			get
			{
				if (ViewState["OnClientLoad"] != null)
					return (string)ViewState["OnClientLoad"];
				return string.Empty;
			}
			set
			{
				ViewState["OnClientLoad"] = value;
			}
		}

		/// <summary>
		/// Gets or sets a JavaScript function to call on the client when the Value has been changed.
		/// </summary>
		[DefaultValue("")]
		[Json(true, true, "")]
		[Description("Raised when the slider value has been changed.")]
		[Category("Client-side events")]
		[Editor("C1.Web.iPhone.Design.UITypeEditors.C1ClientHandlerUITypeEditor", typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideHandlerArgs("oSlider")]
		public string OnClientValueChanged
		{
			get
			{
				if (ViewState["OnClientValueChanged"] != null)
					return (string)ViewState["OnClientValueChanged"];
				return string.Empty;
			}
			set
			{
				ViewState["OnClientValueChanged"] = value;
			}
		}

		/// <summary>
		/// Forces the control to recreate the child control.
		/// </summary>
		internal void UpdateStyles()
		{
			this.ChildControlsCreated = false;
		}

		private void SetPropertyValue(object component, string propertyName, object value)
		{
			PropertyDescriptorCollection props = TypeDescriptor.GetProperties(component);
			PropertyDescriptor pd = props.Find(propertyName, false);
			if (pd != null)
				pd.SetValue(component, value);
		}
		#endregion

		#region methods

		private HtmlGenericControl CreateDecrementButton()
		{
			string cssClass = _C1DecButtonCssClass;

			HtmlGenericControl ctlDecreButton = new HtmlGenericControl("DIV");
			ctlDecreButton.ID = DecreButtonId;
			ctlDecreButton.Attributes.Add("class", string.Format("{0}", cssClass));
			// An empty URL leaves the background to the theme style sheet. The URL is resolved
			// relative to this control's location.
			if (DecrementButton.ImageUrl != "")
				ctlDecreButton.Style.Add(HtmlTextWriterStyle.BackgroundImage, ResolveClientUrl(DecrementButton.ImageUrl));

			return ctlDecreButton;
		}

		private Panel CreateTrack()
		{
			Panel ctlTrack = new Panel();
			ctlTrack.ID = TrackId;
			ctlTrack.CssClass = _C1TrackCssClass;
			return ctlTrack;
		}

		private HtmlGenericControl CreateIncrementButton()
		{
			string cssClass = _C1IncButtonCssClass;

			HtmlGenericControl ctlIncreButton = new HtmlGenericControl("DIV");
			ctlIncreButton.ID = IncreButtonId;
			ctlIncreButton.Attributes.Add("class", string.Format("{0}", cssClass));
			if (IncrementButton.ImageUrl != "")
				ctlIncreButton.Style.Add(HtmlTextWriterStyle.BackgroundImage, ResolveClientUrl(IncrementButton.ImageUrl));

			return ctlIncreButton;
		}

		private Panel CreateSelectedRegion()
		{
			Panel ctlSelectedRegion = new Panel();
			ctlSelectedRegion.ID = SelectedRegionId;
			ctlSelectedRegion.CssClass = _C1SelectedRegionCssClass;
			return ctlSelectedRegion;
		}

		private HtmlGenericControl CreateThumbButton()
		{
			string cssClass = _C1ThumbCssClass;
			HtmlGenericControl ctlThumbButton = new HtmlGenericControl("DIV");
			ctlThumbButton.ID = ThumbId;
			ctlThumbButton.Attributes.Add("class", string.Format("{0}", cssClass));
			if (ThumbButton.ImageUrl != "")
				ctlThumbButton.Style.Add(HtmlTextWriterStyle.BackgroundImage, ResolveClientUrl(ThumbButton.ImageUrl));

			// The span is never added to the thumb, so its text does not render.
			HtmlGenericControl spanThumb = new HtmlGenericControl("span");
			if (!this.DesignMode)
				spanThumb.InnerText = "ThumbButton";
			else
			{
				spanThumb.InnerText = ".";
				// Only in design mode is the thumb hidden outright. At run time it stays in the
				// markup and the container's hidden class hides it.
				ctlThumbButton.Visible = ShowThumbButton;
			}

			return ctlThumbButton;
		}

		private Panel CreateContainer()
		{
			Panel ctlContainer = new Panel();
			ctlContainer.ID = ContainerId;
			ctlContainer.CssClass = "C1SliderContainer";

			// when designmode, container' style should be set.
			if (IsDesignMode)
			{
				ctlContainer.Width = Width;
				ctlContainer.Height = Height;
			}

			// hidden the style sheet according to the button's visibility. 
			if (!ShowDecrementButton)
				ctlContainer.CssClass += string.Format(" {0}", _C1DecButtonHiddenCssClass);
			if (!ShowIncrementButton)
				ctlContainer.CssClass += string.Format(" {0}", _C1IncButtonHiddenCssClass);
			if (!ShowThumbButton)
				ctlContainer.CssClass += string.Format(" {0}", _C1ThumbHiddenCssClass);

			// if widget is disabled, CSSStyle should be set.
			if (!Enabled)
				ctlContainer.CssClass += string.Format(" {0}", _C1DisabledCssClass);

			return ctlContainer;
		}

		/// <summary>
		/// CreateChildControls() is a method to create server control that have been defined.
		/// </summary>
		protected override void CreateChildControls()
		{
			// Clearing first makes the rebuild idempotent when ChildControlsCreated has been
			// reset.
			this.Controls.Clear();

			Panel ctlContainer = CreateContainer();
			Panel ctlTrack = CreateTrack();
			HtmlGenericControl ctlDecreButton = CreateDecrementButton();
			Panel ctlSelectedRegion = CreateSelectedRegion();
			HtmlGenericControl ctlThumbButton = CreateThumbButton();
			HtmlGenericControl ctlIncreButton = CreateIncrementButton();

			// set the location for widget. If don't be done, control cannot installed in apropriate location.
			if (IsDesignMode)
			{
				ctlIncreButton.Visible = ShowIncrementButton;

				// The last argument is the fallback width used when neither the Unit nor the style
				// gives a pixel width.
				int iWidthOfContainer = Common.FindPixelWidthValue(Width, Style, 300);         // default width -> container : 300

				int iWidthOfDecrementButton = Common.FindPixelWidthValue(Unit.Empty,             // default width of decrement button   :   30
					ctlDecreButton.Style, 30);

				int iWidthOfIncrementButton = Common.FindPixelWidthValue(Unit.Empty,            // default width of increment button   :   30
					ctlIncreButton.Style, 30);

				// Width of track = Width of Container - (width of Decrement Button + Width of Increment Button) - (Margins of track from Left and Right side).
				int iWidthOfTrack = iWidthOfContainer - iWidthOfDecrementButton - iWidthOfIncrementButton
					- (TrackMarginLeft + TrackMarginRight);

				if (iWidthOfTrack > 0)
					ctlTrack.Width = Unit.Pixel((int)iWidthOfTrack);

				// Track's left = DecrementButton's width + Margin of Left track.
				ctlTrack.Style[HtmlTextWriterStyle.Left] = (iWidthOfDecrementButton + TrackMarginLeft) + "px";

				// width of Thumb's image.
				int iWidthOfThumb = Common.FindPixelWidthValue(Unit.Empty,
					ctlThumbButton.Style, 44);

				// default position of Thumb : MinimumValue
				ctlSelectedRegion.Style[HtmlTextWriterStyle.Left] = "0px";

				// value for slider.
				int iValue = Value;
				// iWidthOfTrack may be zero or negative here, because only the Width assignment
				// above is guarded. A non-positive width still goes into the position calculation.
				int iPositionOfThumb = ConvertValueToPosition(iValue, iWidthOfTrack);          // position of thumb.

				ctlSelectedRegion.Style[HtmlTextWriterStyle.Width] = iPositionOfThumb + "px";   // decide size of selected region with calculating.

				// adjust the position of thumb as center of specifying points of slider.
				ctlThumbButton.Style[HtmlTextWriterStyle.Left] = (iPositionOfThumb - iWidthOfThumb / 2) + "px";
			}

			// Child order sets the markup order: decrement button, then track holding the selected
			// region and the thumb, then increment button. The style sheet and page scripts rely
			// on this structure and these IDs.
			ctlContainer.Controls.Add(ctlDecreButton);
			ctlTrack.Controls.Add(ctlSelectedRegion);
			ctlTrack.Controls.Add(ctlThumbButton);
			ctlContainer.Controls.Add(ctlTrack);
			ctlContainer.Controls.Add(ctlIncreButton);
			this.Controls.Add(ctlContainer);

			// Child state is dropped because every child is rebuilt from the slider's own
			// properties; stale child ViewState would not match the new tree.
			ClearChildViewState();

		}

		/// <summary>
		/// Converts value to position.
		/// </summary>
		/// <param name="iValue">value to converting.</param>
		/// <param name="iWidthOfTrack">width of track for converting value to position.</param>
		/// <returns></returns>
		private int ConvertValueToPosition(double iValue, int iWidthOfTrack)
		{
			int iMin = MinimumValue;
			int iMax = MaximumValue;

			// calculating the position of thumb
			
			int iSliderScalableWidth = iMax - iMin;                 // width for calculating percentage

			if (iSliderScalableWidth == 0)
				return 0;

			// Integer division: with Min 0, Max 100, track 200 px and Value 25 this gives 25 * 200
			// / 100 = 50 px. Only a whole-pixel result is returned, and the product is formed
			// before dividing, so precision is kept until the last step. When MaximumValue equals
			// MinimumValue the thumb is placed at the start of the track. A Value
			// outside the range gives a position outside the track, negative or wider than it.
			int iPositionOfThumb = (int)(iValue - iMin) * iWidthOfTrack / iSliderScalableWidth;

			return iPositionOfThumb;
		}

		internal string GetCssClassName()
		{
			// An empty VisualStyle falls back to the built-in IPhone sheet name.
			if (VisualStyle != string.Empty)
				return string.Format("C1Slider_{0}", VisualStyle);
			else
				return _defaultStyleSheetFile;
		}

		private string GetStyleSheetName()
		{
			string styleSheetItemName = GetCssClassName();
			string styleSheetName = "";
			// GetCssClassName never returns an empty string, so the horizontal suffix is always
			// added.
			if (styleSheetItemName != "")
				styleSheetName = styleSheetItemName + _C1Horizontal;
			return styleSheetName;
		}

		/// <summary>
		/// Provides OnInit method.
		/// </summary>
		/// <param name="e">An EventArgs that contains event data.</param>
		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);

			// Registering for postback data makes LoadPostData run on every postback, even if no
			// form field named after this control was posted.
			Page.RegisterRequiresPostBack(this);
		}

		/// <summary>
		/// Provides Onprerender method and this method raises the intended event.
		/// </summary>
		/// <param name="e">An EventArgs that contains event data.</param>
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			if (!IsDesignMode)
				ThemeHelper.RegisterRunTimeVisualStyle();

			// RegisterRequiresRaiseEvent lets only one control per page raise the postback event.
			// Each slider registering here replaces an earlier one.
			if (!IsDesignMode && Page != null)
			{
				Page.RegisterRequiresRaiseEvent(this);
				Page.RegisterRequiresPostBack(this);
			}

			CurrentScriptManager.RegisterScriptControl<C1Slider>(this);

			_initialized = true;
		}

		private string GetPostBackEventReference()
		{
			return Page.ClientScript.GetPostBackEventReference(this, "");
		}

		/// <summary>
		/// Provides a method AddAttributesToRender.
		/// </summary>
		/// <param name="writer"></param>
		protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
			this.EnsureID();

			string cssClass = CssClass;
			// The extra classes are added only for the outer tag's attributes, then the user's
			// CssClass is put back. That keeps them out of ViewState, and they do not pile up on
			// repeated renders. Output is "C1Slider <sheet>-C1Horizontal <user class>".
			CssClass = string.Format("C1Slider {0} {1}", GetStyleSheetName(), cssClass);
			base.AddAttributesToRender(writer);
			CssClass = cssClass;
		}

		/// <summary>
		/// Provides a method Render.
		/// </summary>
		/// <param name="writer"></param>
		protected override void Render(HtmlTextWriter writer)
		{
			EnsureChildControls();
			base.Render(writer);

			if (!IsDesignMode)
			{
				// The JSON data field is written after the markup, so the page scripts find the
				// control's element already in the page when they read it.
				_serializableHelper.RenderJsonDataField(writer);

				// Script descriptors are registered only after OnPreRender has run and registered
				// the script control. Rendering without PreRender, as in some export paths, skips
				// the client object.
				if (_initialized)
				{
					CurrentScriptManager.RegisterScriptDescriptors(this);
				}
			}
		}

		/// <summary>
		/// Override the RenderContents() method of Control.
		/// </summary>
		/// <param name="writer"></param>
		protected override void RenderContents(HtmlTextWriter writer)
		{
			base.RenderContents(writer);
			ThemeHelper.RenderDesignTimeVisualStyle(writer);
		}

		/// <summary>
		/// Provides a method GetScriptDescriptors to access Json data.
		/// </summary>
		/// <returns></returns>
		protected override List<ScriptDescriptor> GetScriptDescriptors()
		{
			List<ScriptDescriptor> descriptors = base.GetScriptDescriptors();
			ScriptControlDescriptor descriptor = new ScriptControlDescriptor("C1.Web.iPhone.C1Slider.C1Slider", this.ClientID);

			descriptors.Add(descriptor);
			return descriptors;
		}

		/// <summary>
		/// Provides a method GetScriptReferences to access Json data.
		/// </summary>
		/// <returns></returns>
		protected override List<ScriptReference> GetScriptReferences()
		{
			List<ScriptReference> references = base.GetScriptReferences();
			references.AddRange(GetControlScriptReferences());
			return references;
		}

		/// <summary>
		/// Provides a list of script references.
		/// </summary>
		/// <returns></returns>
		public static List<ScriptReference> GetControlScriptReferences()
		{
			List<ScriptReference> references = new List<ScriptReference>();
			references.AddRange(FrameworkStringConstants.ScriptReferences());

			// add script references.
			string jsReference = "C1.Web.iPhone.C1Slider.Resources.C1SliderClient.js";
			// The assembly name must match the assembly that embeds the client script, or the
			// resource cannot be found.
			ScriptReference clientReference = new ScriptReference(jsReference, "C1.Web.iPhone.3");
			clientReference.NotifyScriptLoaded = true;
			references.Add(clientReference);

			return references;
		}

		/// <summary>
		/// Loads a property from client data when the postback is occured.
		/// </summary>
		/// <param name="propertyName">property's name</param>
		/// <param name="value">value of the property</param>
		protected override void LoadPropertyFromClientData(string propertyName, object value)
		{
			// A null value is ignored, but child controls are still rebuilt below. Names other
			// than these four are ignored. Convert throws on text that is not a number or a
			// Boolean, or that overflows Int32.
			if (value != null)
			{
				switch (propertyName)
				{
					case "Value":
						// This goes through the setter, so a changed value may raise ValueChanged
						// right here. RaiseLoadedEvents may then raise it again when the client
						// also reported the event.
						Value = Convert.ToInt32(value);
						break;
					// Minimum and maximum are applied in the order the client data lists them,
					// with no cross-check against Value or each other.
					case "MinimumValue":
						MinimumValue = Convert.ToInt32(value);
						break;
					case "MaximumValue":
						MaximumValue = Convert.ToInt32(value);
						break;
					case "Enabled":
						Enabled = Convert.ToBoolean(value);
						break;
				}
			}

			// Re-create the child control afterthe options are changed in the client
			this.ChildControlsCreated = false;
		}

		/// <summary>
		/// load events when the post-back is gone,
		/// </summary>
		/// <param name="eventName"></param>
		/// <returns></returns>
		protected override bool LoadEventFromClientData(string eventName)
		{
			if (eventName == "ValueChanged")
			{
				_eventLoaded = true;
				return true;
			}

			return base.LoadEventFromClientData(eventName);
		}

		/// <summary>
		/// raise events after the post-back is gone.
		/// </summary>
		protected override void RaiseLoadedEvents()
		{
			// The flag is cleared before handlers run, so a handler that triggers this method
			// again does not raise the event twice.
			if (_eventLoaded)
			{
				_eventLoaded = false;

				// The event fires here even if Value was not changed in this postback; it only
				// needs the client to have reported a ValueChanged event.
				if (_onValueChanged != null)
					_onValueChanged(this, new C1SliderEventArgs(this));

				OnPropertyChanged("Value");
			}
		}

		#region Layout Serializations
		// SceneGraph Serialization
		/// <summary>
		///  save layout file of C1Slider
		/// </summary>
		/// <param name="filename">filename gets string</param>
		public void SaveLayout(string filename)
		{
			// A new serializer is made per call and holds no state between calls.
			C1. Web. iPhone.C1Slider.C1SliderSerializer serializer = new C1. Web. iPhone.C1Slider.C1SliderSerializer(this);
			serializer.SaveLayout(filename);
		}

		/// <summary>
		/// save layout file of C1Slider
		/// </summary>
		/// <param name="stream">stream to get as a overloading method.</param>
		public void SaveLayout(System.IO.Stream stream)
		{
			C1. Web. iPhone.C1Slider.C1SliderSerializer serializer = new C1. Web. iPhone.C1Slider.C1SliderSerializer(this);
			serializer.SaveLayout(stream);
		}

		/// <summary>
		/// load layout file of the C1Slider
		/// </summary>
		/// <param name="filename">file name to load</param>
		public void LoadLayout(string filename)
		{
			LoadLayout(filename, LayoutType.All);
		}

		/// <summary>
		/// load layout file of the C1Slider
		/// </summary>
		/// <param name="stream">stream to Get as a overloading method.</param>
		public void LoadLayout(System.IO.Stream stream)
		{
			LoadLayout(stream, LayoutType.All);
		}

		/// <summary>
		/// load layout file of the C1Slider
		/// </summary>
		/// <param name="filename">file name to load</param>
		/// <param name="layoutTypes">layout types as serialization. Property(appearance, data, behavior)</param>
		public void LoadLayout(string filename, LayoutType layoutTypes)
		{
			C1. Web. iPhone.C1Slider.C1SliderSerializer serializer = new C1. Web. iPhone.C1Slider.C1SliderSerializer(this);
			serializer.LoadLayout(filename, layoutTypes);
		}

		/// <summary>
		/// load layout file of the C1Slider
		/// </summary>
		/// <param name="stream">stream to load</param>
		/// <param name="layoutTypes">layout types as serialization. Property(appearance, data, behavior)</param>
		public void LoadLayout(System.IO.Stream stream, LayoutType layoutTypes)
		{
			C1. Web. iPhone.C1Slider.C1SliderSerializer serializer = new C1. Web. iPhone.C1Slider.C1SliderSerializer(this);
			serializer.LoadLayout(stream, layoutTypes);
		}
		#endregion
		#endregion //private

		#region internal
		/// <summary>
		/// The style comes from the navigation list passed in, not from this slider. The key
		/// "C1Slider.&lt;style&gt;.F" stays the same for the embedded and path-based sheets.
		/// </summary>
		internal static void RegisterRunTimeStyleSheet(C1ThemeHelper styleSheetManager, iPhone.C1NavigationList.C1NavigationList navigationList, Page page)
		{
			string moduleName = navigationList.VisualStyle;
			if (navigationList.UseEmbeddedVisualStyles)
			{
				// The embedded resource name follows the folder layout
				// "VisualStyles/<style>/styles.css".
				string item = "C1.Web.iPhone.C1Slider.VisualStyles." + moduleName + ".styles.css";
				string urlStyleSheet = page.ClientScript.GetWebResourceUrl(typeof(C1Slider), item);
				styleSheetManager.RegisterRunTimeStyleSheet(urlStyleSheet, "C1Slider." + moduleName +
							".F");
			}
			else
			{
				string urlStyleSheet = navigationList.VisualStylePath + "/" +
					moduleName + "/" + "C1Slider" + "/" + "styles.css";
				styleSheetManager.RegisterRunTimeStyleSheet(urlStyleSheet, "C1Slider." + moduleName +
					".F");
			}
		}
		#endregion
	}
// class C1Slider

	/// <summary>
	/// C1 Slider Button.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class C1SliderButton
	{
		internal C1Slider _owner;
		private string _imageUrl;
		private string _pressedImageUrl;

		/// <summary>
		/// Only the slider creates buttons, so each one always belongs to one slider. Its URLs are
		/// kept in fields, not in the owner's ViewState.
		/// </summary>
		internal C1SliderButton(C1Slider owner)
		{
			_owner = owner;
		}

		/// <summary>
		/// Indicates the image Url of the button.
		/// </summary>
		[NotifyParentProperty(true)]
		[Description("Image url for button in the outlook user interface.")]
		[Category("Appearance")]
		[Json(true)]
		[RefreshProperties(RefreshProperties.All)]
		[Editor(typeof(System.Web.UI.Design.ImageUrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[DefaultValue("")]
		[Layout(LayoutType.Appearance)]
		public string ImageUrl
		{
			get
			{
				// Null is reported as an empty string, so callers compare against "" rather than
				// null.
				object o = _imageUrl;
				if (o == null)
					return "";
				return _imageUrl;
			}
			set
			{
				_imageUrl = value;
			}
		}

		/// <summary>
		/// Indicates the image Url of the pressed button.
		/// </summary>
		[Layout(LayoutType.Appearance)]
		[NotifyParentProperty(true)]
		[Category("Appearance")]
		[Description("Image url for button in the outlook user interface.")]
		[DefaultValue("")]
		[Editor(typeof(System.Web.UI.Design.ImageUrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[RefreshProperties(RefreshProperties.All)]
		[Json(true)]
		public string PressedImageUrl
		{
			get
			{
				object o = _pressedImageUrl;
				if (o == null)
					return "";
				return _pressedImageUrl;
			}
			set
			{
				_pressedImageUrl = value;
			}
		}
	}
// class C1SliderButton

	/// <summary>
	/// Provides serialize method of Layout as a C1Slider.
	/// </summary>
	public class C1SliderSerializer : C1BaseSerializer<C1Slider, object, object>
	{
		/// <summary>
		/// A constructor.
		/// </summary>
		/// <param name="obj">serializing object</param>
		public C1SliderSerializer(object obj) : base(obj)
		{
		}
	}

/// <summary>
/// provides EventsArgs for an C1Slider as a custom EventsArgs.
/// </summary>
	public class C1SliderEventArgs : EventArgs
	{
		/// <summary>
		/// Indicates fields with private which form C1Slider as a control.
		/// </summary>
		private C1Slider m_owner;

		/// <summary>
		/// Define a constructor with a C1Slider owner as a constructor.
		/// </summary>
		/// <param name="Owner">Control which execute an EventArgs.</param>
		public C1SliderEventArgs(C1Slider Owner)
		{
			// Owner may be null; nothing is checked.
			m_owner = Owner;
		}

		/// <summary>
		/// Define a public property Owner to access the variable 'm_owner' from the custom EventArgs.
		/// </summary>
		public C1Slider Owner
		{
			get
			{
				return m_owner;
			}
		}
	}// class C1SliderEventArgs
}
