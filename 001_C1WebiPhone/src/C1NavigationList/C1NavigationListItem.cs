using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Collections;
using System.Drawing.Design;
using System.Web.UI.Design;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Design;

namespace C1.Web.iPhone.C1NavigationList
{
	/// <summary>
	/// Represents an item that belongs to a <see cref="C1NavigationList"/>.
	/// </summary>
	[ToolboxItem(false)]
	[DefaultProperty("Text")]
	public class C1NavigationListItem : IPhoneElement, IC1NavigationListItemCollectionOwner, INamingContainer, IUrlResolutionService, IStateManager
	{
		private C1NavigationListItemTemplateContainer _templateContainer;
		private C1NavigationListItemCollection _childItems;
		private IC1NavigationListItemCollectionOwner _owner;
		private ITemplate _template;
		private C1NavigationListBaseEventHandler _clickHandler = null;
		internal bool _useImplicitBinding = false;
		internal bool _fireChangedEvent = true;
		internal SubList subList;

		private bool _viewStateTracking = false;

		/// <summary>
		/// Initializes an instance of <see cref="C1NavigationListItem"/>.
		/// </summary>
		public C1NavigationListItem() : base(HtmlTextWriterTag.Li)
		{
			_childItems = new C1NavigationListItemCollection(this);
		}

		/// <summary>
		/// Overloaded. Initializes a new instance of the <see cref="C1NavigationListItem"/> class, and assigns a value to the <see cref="Text"/> property of the list item.
		/// </summary>
		/// <param name="text">A value for the <see cref="Text"/> property of the list item.</param>
		public C1NavigationListItem(string text)
			: this()
		{
			this.Text = text;
		}

		/// <summary>
		/// Overloaded. Initializes a new instance of the <see cref="C1NavigationListItem"/> class, and assigns values to the <see cref="Text"/> and <see cref="DetailText"/> properties of the list item.
		/// </summary>
		/// <param name="text">A value for the <see cref="Text"/> property of the list item.</param>
		/// <param name="detailText">A value for the <see cref="DetailText"/> property of the list item.</param>
		public C1NavigationListItem(string text, string detailText)
			: this()
		{
			this.DetailText = detailText;
			this.Text = text;
		}

		/// <summary>
		/// Overloaded. Initializes a new instance of the <see cref="C1NavigationListItem"/> class, and assigns values to the <see cref="Text"/>, <see cref="DetailText"/> and <see cref="BottomText"/> properties of the list item.
		/// </summary>
		/// <param name="text">A value for the <see cref="Text"/> property of the list item.</param>
		/// <param name="detailText">A value for the <see cref="DetailText"/> property of the list item.</param>
		/// <param name="bottomText">A value for the <see cref="BottomText"/> property of the list item.</param>
		public C1NavigationListItem(string text, string detailText, string bottomText)
			: this()
		{
			this.Text = text;
			this.DetailText = detailText;
			this.BottomText = bottomText;
		}

		/// <summary>
		/// Gets or sets a value indicating whether Edit Items UI is shown.
		/// </summary>
		[Json(true, true, false)]
		[DefaultValue(false)]
		[Description("Gets or sets a value indicating whether Edit Items UI is shown.")]
		public virtual bool AllowEdit
		{
			get
			{
				return ViewState["AllowEdit"] != null &&
					(bool)ViewState["AllowEdit"];
			}
			set
			{
				// Writing only on change keeps untouched values out of view state. AllowEdit,
				// unlike the other properties, raises no change notification.
				if (AllowEdit != value)
				{
					ViewState["AllowEdit"] = value;
				}
			}
		}

        /// <summary>
        /// Gets or sets a value indicating whether validation is performed when item raises postback event.
        /// </summary>
        [Json(true, true, true)]
        [DefaultValue(true)]
		[Bindable(false)]
		[Category("Behavior")]
		[Description("Gets or sets a value indicating whether validation is performed when item raises postback event.")]
        [Layout(LayoutType.Behavior)]
        public bool CausesValidation
        {
            get
            {
                object obj = ViewState["CausesValidation"];
                if (obj == null)
                {
                    return true;
                }
                return (bool)obj;
            }
            set
            {
                if (this.CausesValidation != value)
                {
                    ViewState["CausesValidation"] = value;
                    OnItemPropertyChanged("CausesValidation", value);
                }
            }
        }

		/// <summary>
		/// Gets or sets the name of the validation group to which this item belongs.
		/// </summary>
		[Json(true, true, "")]
		[DefaultValue("")]
		[Bindable(false)]
		[Category("Behavior")]
		[Description("Gets or sets the name of the validation group to which this item belongs.")]
		[Layout(LayoutType.Behavior)]
		public string ValidationGroup
		{
			get
			{
				// A missing group reads as an empty string, never as null.
				return (string)ViewState["ValidationGroup"] ?? "";
			}
			set
			{
				if (this.ValidationGroup != value)
				{
					ViewState["ValidationGroup"] = value;
					OnItemPropertyChanged("ValidationGroup", value);
				}
			}
		}

		/// <summary>
		/// Whether ClickHandler assigned to the item.
		/// </summary>
		[Json(true, true, false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool PostBackOnClick
		{
			// A server round trip on click is requested only when at least one Click handler is
			// attached.
			get { return (_clickHandler != null); }
		}

		/// <summary>
		/// Occurs when an item is clicked.
		/// </summary>
		[Category("Events")]
		[Description("Fires when an item is clicked."), Browsable(true)]
		public event C1NavigationListBaseEventHandler Click
		{
			add
			{
				C1NavigationListBaseEventHandler old;
				// The handler field is swapped in with CompareExchange inside a loop. If another
				// thread changed it between the read and the swap, the combine is retried against
				// the new value, so no subscription is lost.
				C1NavigationListBaseEventHandler current = _clickHandler;
				do
				{
					old = current;
					C1NavigationListBaseEventHandler _new = (C1NavigationListBaseEventHandler)Delegate.Combine(old, value);
					current = System.Threading.Interlocked.CompareExchange<C1NavigationListBaseEventHandler>(ref _clickHandler, _new, old);
				} while ((object)current != (object)old);
			}
			remove
			{
				C1NavigationListBaseEventHandler old;
				C1NavigationListBaseEventHandler current = _clickHandler;
				do
				{
					old = current;
					C1NavigationListBaseEventHandler _new = (C1NavigationListBaseEventHandler)Delegate.Remove(old, value);
					current = System.Threading.Interlocked.CompareExchange<C1NavigationListBaseEventHandler>(ref _clickHandler, _new, old);
				} while ((object)current != (object)old);
			}
		}

		/// <summary>
		/// Gets the text that appears in the header of the list item when the list item is expanded.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Json(true)]
		public virtual string UpperItemText
		{
			get
			{
				// text represents closest item text mb viewport
				string result = string.Empty;

				IC1NavigationListItemCollectionOwner owner = this.Owner;
				// The walk climbs the owners until it finds a non-empty text. Group items are
				// stepped over, an item's ViewPortText wins over its Text, and the outer list's
				// Text ends the search. If every owner is blank, an empty string is returned.
				while ((owner != null) && (result == string.Empty))
				{
					if (owner is C1NavigationListGroupItem)
					{
					}
					else
					{
						if (owner is C1NavigationListItem)
						{
							result = ((C1NavigationListItem)owner).ViewPortText == string.Empty ? ((C1NavigationListItem)owner).Text : ((C1NavigationListItem)owner).ViewPortText;
						}
						else
						{
							if (owner is C1NavigationList)
							{
								result = ((C1NavigationList)owner).Text;
							}
						}
					}
					owner = owner.Owner;
				}
				return result;
			}
		}

		/// <summary>
		/// Gets the value of the 'path' attribute.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Json(true)]
		public virtual string UpperItemPath
		{
			get
			{
				IC1NavigationListItemCollectionOwner owner = this.Owner;
				// Group items add no level of their own, so the path of the nearest non-group
				// owner is used. This throws if the item has no owner.
				while (owner is C1NavigationListGroupItem)
				{
					owner = owner.Owner;
				}
				return owner.Path;
			}
		}

		/// <summary>
		/// Gets Path to the item, which begins from the root list level and includes every list items index divided by underscore.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Json(true)]
		public virtual string Path
		{
			get
			{
				// Each level appends an underscore and the zero-based index. For example, the
				// third child of the first root item gets the owner's path plus "_0_2". An item
				// with no owner throws here.
				return Owner.Path + "_" + Index;
			}
		}

		/// <summary>
		/// Gets or sets the text that will be shown at the right part of the item.
		/// </summary>
		[Json(true, true, "")]
		[DefaultValue("")]
		[Description("Gets or sets the text that will be shown at the right part of the item.")]
        [Layout(LayoutType.Appearance)]
		public virtual string DetailText
        {
            get
            {
                if (ViewState["DetailText"] != null)
                    return (string)ViewState["DetailText"];
                else
                    return string.Empty;
            }
            set
            {
                if (this.DetailText != value)
                {
                    ViewState["DetailText"] = value;
                    OnItemPropertyChanged("DetailText", value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the text that will be used instead Text property for the ViewPort control when navigation list expand this item.
        /// </summary>
        [Json(true, true, "")]
        [DefaultValue("")]
		[Description("Gets or sets the text that will be used instead Text property for the ViewPort control when navigation list expand this item.")]
        [Layout(LayoutType.Appearance)]
		public virtual string ViewPortText
        {
            get
            {
                if (ViewState["ViewPortText"] != null)
                    return (string)ViewState["ViewPortText"];
                else
                    return string.Empty;
            }
            set
            {
                if (this.ViewPortText != value)
                {
                    ViewState["ViewPortText"] = value;
                    OnItemPropertyChanged("ViewPortText", value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the type of the ViewPort's navigation bar that will be shown when item is expanded.
        /// </summary>
        [Json(true, true, C1ViewPort.C1NavigationBarType.TitleBar)]
        [DefaultValue(C1ViewPort.C1NavigationBarType.TitleBar)]
        [Category("Behavior")]
        [Description("Gets or sets the type of the ViewPort's navigation bar that will be shown when item is expanded.")]
        [Layout(LayoutType.Behavior)]
		public virtual C1ViewPort.C1NavigationBarType ViewPortNavigationBarType
        {
            get
            {
                if (ViewState["ViewPortNavigationBarType"] != null)
                    return (C1ViewPort.C1NavigationBarType)ViewState["ViewPortNavigationBarType"];
                else
                    return C1ViewPort.C1NavigationBarType.TitleBar;
            }
            set
            {
                if (this.ViewPortNavigationBarType != value)
                {
                    ViewState["ViewPortNavigationBarType"] = value;
                    OnItemPropertyChanged("ViewPortNavigationBarType", value);
                }
            }
        }


        /// <summary>
        /// Gets or sets the text of the list item.
        /// </summary>
        [Json(true, true, "")]
        [DefaultValue("")]
		[Description("Gets or sets the text.")]
        [Layout(LayoutType.Appearance)]
		public virtual string Text
        {
            get
            {
                if (ViewState["Text"] != null)
                    return (string)ViewState["Text"];
                else
                    return string.Empty;
            }
            set
            {
                if (this.Text != value)
                {
                    ViewState["Text"] = value;
                    OnItemPropertyChanged("Text", value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the topmost text of the item.
        /// </summary>
        [Json(true, true, "")]
        [DefaultValue("")]
		[Description("Gets or sets the top text.")]
        [Layout(LayoutType.Appearance)]
		public virtual string TopText
        {
            get
            {
                if (ViewState["TopText"] != null)
                    return (string)ViewState["TopText"];
                else
                    return string.Empty;
            }
            set
            {
                if (this.TopText != value)
                {
                    ViewState["TopText"] = value;
                    OnItemPropertyChanged("TopText", value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the text under the Text property of the item.
        /// </summary>
        [Json(true, true, "")]
        [DefaultValue("")]
		[Description("Gets or sets the bottom text.")]
        [Layout(LayoutType.Appearance)]
		public virtual string BottomText
        {
            get
            {
                if (ViewState["BottomText"] != null)
                    return (string)ViewState["BottomText"];
                else
                    return string.Empty;
            }
            set
            {
                if (this.BottomText != value)
                {
                    ViewState["BottomText"] = value;
                    OnItemPropertyChanged("BottomText", value);
                }
            }
        }

        /// <summary>
        /// Gets the control ID for HTML markup that is generated by the list item.
        /// </summary>
        [Json(true, true, "")]
        public override string ClientID
        {
            get
            {
                return base.ClientID;
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether a server control is rendered as UI on the page.
        /// </summary>
        [Json(true, true, true)]
        [DefaultValue(true)]
		[Description("Gets or sets a value that indicates whether a server control will be shown as UI on the page.")]
        [Layout(LayoutType.Appearance)]
		public bool DisplayVisible
        {
            get
            {
                return ViewState["DisplayVisible"] != null ? (bool)ViewState["DisplayVisible"] : true;
            }
            set
            {
                if (this.DisplayVisible != value)
                {
                    ViewState["DisplayVisible"] = value;
                    OnItemPropertyChanged("DisplayVisible", value);
                }
            }
        }

		/// <summary>
		/// Gets or sets a value indicating whether this item is enabled.
		/// </summary>
		[Json(true, true, true)]
		[Layout(LayoutType.Appearance)]
        public override bool Enabled
		{
			get
			{
				return (ViewState["Enabled"] == null) ||
					(bool)ViewState["Enabled"];
			}
			set
			{
                if (this.Enabled != value)
                {
                    ViewState["Enabled"] = value;
                    OnItemPropertyChanged("Enabled", value);
                }
			}
		}

        /// <summary>
        /// Gets or sets the URL path to the image that is displayed next to the text in the menu item.
        /// </summary>
        [Json(true, true, "")]
		[UrlProperty]
		[Editor(typeof(ImageUrlEditor), typeof(UITypeEditor))]
		[Category("Appearance")]
		[DefaultValue("")]
		[Description("Gets or sets the URL path to the image that is displayed next to the text in the menu item.")]
		[NotifyParentProperty(true)]
        [Layout(LayoutType.Appearance)]
        public virtual string ImageUrl
        {
            get
            {
                if (ViewState["ImageUrl"] != null)
                    return (string)ViewState["ImageUrl"];
                else
                    return string.Empty;
            }
            set
            {
                if (this.ImageUrl != value)
                {
                    ViewState["ImageUrl"] = value;
                    OnItemPropertyChanged("ImageUrl", value);
                }
            }
        }

        /// <summary>
        /// Gets or sets which side, left or right, the image will be rendered from the menu item.
        /// </summary>
        [Json(true, true, ImagePosition.Auto)]
		[Category("Appearance")]
		[DefaultValue(ImagePosition.Auto)]
		[Description("Gets or sets which side, left or right, the image will be rendered from the menu item.")]
		[NotifyParentProperty(true)]
        [Layout(LayoutType.Appearance)]
		public ImagePosition ImagePosition
        {
            get
            {
                if (ViewState["ImagePosition"] != null)
                    return (ImagePosition)ViewState["ImagePosition"];
                else
                    return ImagePosition.Auto;
            }
            set
            {
                if (this.ImagePosition != value)
                {
                    ViewState["ImagePosition"] = value;
                    OnItemPropertyChanged("ImagePosition", value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the image top padding value. If empty then 9px will be used.
        /// </summary>
        [DefaultValue(typeof(Unit), "")]
		[Description("Gets or sets the image top padding value. If empty then 9px will be used.")]
		[NotifyParentProperty(true)]
        [Layout(LayoutType.Appearance)]
		public virtual Unit ImagePaddingTop
        {
            get
            {
                if (ViewState["ImagePaddingTop"] != null)
                    return (Unit)ViewState["ImagePaddingTop"];
                else
                    return Unit.Empty;
            }
            set
            {
                if (this.ImagePaddingTop != value)
                {
                    ViewState["ImagePaddingTop"] = value;
                    OnItemPropertyChanged("ImagePaddingTop", value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the image left padding value. If empty then 5px will be used.
        /// </summary>
        [DefaultValue(typeof(Unit), "")]
        [Description("Gets or sets the image left padding value. If empty then 5px will be used.")]
		[NotifyParentProperty(true)]
        [Layout(LayoutType.Appearance)]
		public virtual Unit ImagePaddingLeft
        {
            get
            {
                if (ViewState["ImagePaddingLeft"] != null)
                    return (Unit)ViewState["ImagePaddingLeft"];
                else
                    return Unit.Empty;
            }
            set
            {
                if (this.ImagePaddingLeft != value)
                {
                    ViewState["ImagePaddingLeft"] = value;
                    OnItemPropertyChanged("ImagePaddingLeft", value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the fixed width of the image.
        /// </summary>
        [Json(true, true, "")]
		[DefaultValue(typeof(Unit), "")]
		[Description("Gets or sets the fixed width of the image.")]
		[NotifyParentProperty(true)]
        [Layout(LayoutType.Appearance)]
		public virtual Unit ImageWidth
        {
            get
            {
                if (ViewState["ImageWidth"] != null)
                    return (Unit)ViewState["ImageWidth"];
                else
                    return Unit.Empty;
            }
            set
            {
                if (this.ImageWidth != value)
                {
                    ViewState["ImageWidth"] = value;
                    OnItemPropertyChanged("ImageWidth", value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the fixed height of the image.
        /// </summary>
        [Json(true, true, "")]
		[DefaultValue(typeof(Unit), "")]
		[Description("Gets or sets the fixed height of the image.")]
		[NotifyParentProperty(true)]
        [Layout(LayoutType.Appearance)]
		public virtual Unit ImageHeight
        {
            get
            {
                if (ViewState["ImageHeight"] != null)
                    return (Unit)ViewState["ImageHeight"];
                else
                    return Unit.Empty;
            }
            set
            {
                if (this.ImageHeight != value)
                {
                    ViewState["ImageHeight"] = value;
                    OnItemPropertyChanged("ImageHeight", value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the URL path to the detail image.
        /// </summary>
        [Json(true, true, "")]
		[UrlProperty]
		[Editor(typeof(ImageUrlEditor), typeof(UITypeEditor))]
		[Category("Appearance")]
		[DefaultValue("")]
		[Description("Gets or sets the URL path to the detail image.")]
        [Layout(LayoutType.Appearance)]
		public virtual string DetailImageUrl
        {
            get
            {
                if (ViewState["DetailImageUrl"] != null)
                    return (string)ViewState["DetailImageUrl"];
                else
                    return string.Empty;
            }
            set
            {
                if (this.DetailImageUrl != value)
                {
                    ViewState["DetailImageUrl"] = value;
                    OnItemPropertyChanged("DetailImageUrl", value);
                }
            }
        }


		/// <summary>
		/// Gets or sets the URL path to the detail image that will be shown when item is touched.
		/// </summary>
		[Json(true, true, "")]
		[UrlProperty]
		[Editor(typeof(ImageUrlEditor), typeof(UITypeEditor))]
		[Category("Appearance")]
		[DefaultValue("")]
		[Description("Gets or sets the URL path to the detail image that will be shown when item is touched.")]
		[Layout(LayoutType.Appearance)]
		public string DetailActiveImageUrl
		{
			get
			{
				if (ViewState["DetailActiveImageUrl"] != null)
					return (string)ViewState["DetailActiveImageUrl"];
				else
					return string.Empty;
			}
			set
			{
				if (this.DetailActiveImageUrl != value)
				{
					ViewState["DetailActiveImageUrl"] = value;
					OnItemPropertyChanged("DetailActiveImageUrl", value);
				}
			}
		}

		/// <summary>
		/// Gets or sets the URL path to the spinner image that will be shown instead of detail image when item is loading its content.
		/// </summary>
		[Json(true, true, "")]
		[UrlProperty]
		[Editor(typeof(ImageUrlEditor), typeof(UITypeEditor))]
		[Category("Appearance")]
		[DefaultValue("")]
		[Description("Gets or sets the URL path to the spinner image that will be shown instead of detail image when item is loading its content.")]
		[Layout(LayoutType.Appearance)]
		public string DetailSpinnerImageUrl
		{
			get
			{
				if (ViewState["DetailSpinnerImageUrl"] != null)
					return (string)ViewState["DetailSpinnerImageUrl"];
				else
					return string.Empty;
			}
			set
			{
				if (this.DetailSpinnerImageUrl != value)
				{
					ViewState["DetailSpinnerImageUrl"] = value;
					OnItemPropertyChanged("DetailSpinnerImageUrl", value);
				}
			}
		}

        /// <summary>
        /// Determines detail image visibility.
        /// </summary>
        [Json(true, true, DetailImageVisibility.Auto)]
        [Category("Behavior")]
        [DefaultValue(DetailImageVisibility.Auto)]
		[Description("Determines detail image visibility.")]
        [Layout(LayoutType.Behavior)]
		public virtual DetailImageVisibility DetailImageVisibility
        {
            get
            {
                if (ViewState["DetailImageVisibility"] != null)
                    return (DetailImageVisibility)ViewState["DetailImageVisibility"];
                else
                    return DetailImageVisibility.Auto;
            }
            set
            {
                if (this.DetailImageVisibility != value)
                {
                    ViewState["DetailImageVisibility"] = value;
                    OnItemPropertyChanged("DetailImageVisibility", value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the detail image top padding value. If empty then 9px will be used.
        /// </summary>
        [DefaultValue(typeof(Unit), "")]
		[Description("Gets or sets the detail image top padding value. If empty then 9px will be used.")]
        [Layout(LayoutType.Appearance)]
		public virtual Unit DetailImagePaddingTop
        {
            get
            {
                if (ViewState["DetailImagePaddingTop"] != null)
                    return (Unit)ViewState["DetailImagePaddingTop"];
                else
                    return Unit.Empty;
            }
            set
            {
                if (this.DetailImagePaddingTop != value)
                {
                    ViewState["DetailImagePaddingTop"] = value;
                    OnItemPropertyChanged("DetailImagePaddingTop", value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the detail image right padding value. If empty then 5px will be used.
        /// </summary>
        [DefaultValue(typeof(Unit), "")]
		[Description("Gets or sets the detail image right padding value. If empty then 5px will be used.")]
        [Layout(LayoutType.Appearance)]
		public virtual Unit DetailImagePaddingRight
        {
            get
            {
                if (ViewState["DetailImagePaddingRight"] != null)
                    return (Unit)ViewState["DetailImagePaddingRight"];
                else
                    return Unit.Empty;
            }
            set
            {
                if (this.DetailImagePaddingRight != value)
                {
                    ViewState["DetailImagePaddingRight"] = value;
                    OnItemPropertyChanged("DetailImagePaddingRight", value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the fixed width of the detail image.
        /// </summary>
        [Json(true, true, "")]
		[DefaultValue(typeof(Unit), "")]
		[Description("Gets or sets the fixed width of the detail image.")]
        [Layout(LayoutType.Appearance)]
		public virtual Unit DetailImageWidth
        {
            get
            {
                if (ViewState["DetailImageWidth"] != null)
                    return (Unit)ViewState["DetailImageWidth"];
                else
                    return Unit.Empty;
            }
            set
            {
                if (this.DetailImageWidth != value)
                {
                    ViewState["DetailImageWidth"] = value;
                    OnItemPropertyChanged("DetailImageWidth", value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the fixed height of the detail image.
        /// </summary>
        [Json(true, true, "")]
		[DefaultValue(typeof(Unit), "")]
		[Description("Gets or sets the fixed height of the detail image.")]
        [Layout(LayoutType.Appearance)]
		public virtual Unit DetailImageHeight
        {
            get
            {
                if (ViewState["DetailImageHeight"] != null)
                    return (Unit)ViewState["DetailImageHeight"];
                else
                    return Unit.Empty;
            }
            set
            {
                if (this.DetailImageHeight != value)
                {
                    ViewState["DetailImageHeight"] = value;
                    OnItemPropertyChanged("DetailImageHeight", value);
                }
            }
        }

        /// <summary>
        /// Gets index of the item within parent owner.
        /// </summary>
		[Description("Gets index of the item within parent owner.")]
		[Browsable(false)]
        public int Index
        {
            get
            {
                // A detached item has no index, so -1 is returned.
                if (Owner == null)
                    return -1;
                return Owner.Items.IndexOf(this);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether instance of this item will is templated.
        /// </summary>
        [DefaultValue(false)]
		[Description("Gets or sets a value indicating whether instance of this item will is templated.")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool IsTemplated
        {
            get
            {
                return (TemplateContainer != null);
            }
            set
            {
				// The container is built with the item's current index. An item not yet in an
				// owner gets -1.
				if (value == true)
					TemplateContainer = new C1NavigationListItemTemplateContainer(this.Index, this);
				else
					TemplateContainer = null;
            }
        }

		/// <summary>
		/// Gets or sets the template that will be used for this item.
		/// </summary>
		[Browsable(false)]
		[Description("Gets or sets the template that will be used for this item.")]
        [Layout(LayoutType.Appearance)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Bindable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TemplateInstance(TemplateInstance.Single)]
        [TemplateContainer(typeof(C1NavigationListItemTemplateContainer))]
		public virtual ITemplate Template
		{
			get { return _template; }
			set { _template = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating the template of the item.
		/// </summary>
		[Description("Gets or sets the template container that contains templated content.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public C1NavigationListItemTemplateContainer TemplateContainer
		{
			get
			{
				return _templateContainer;
			}
			set
			{
				// The old container is taken out of Controls before the new one is set, so the
				// item never holds two template containers.
				if (_templateContainer != null)
				{
					// Remove the old container from the Controls collection and release it.
					if (this.Controls.Contains(_templateContainer)) this.Controls.Remove(_templateContainer);
					_templateContainer = null;
				}
				_templateContainer = value;
				// InsertTemplate does nothing for null and avoids duplicates, so setting the same
				// container twice is harmless.
				InsertTemplate();
			}			
		}

		protected override void EnsureChildControls()
		{
			base.EnsureChildControls();
			
			// The template container is re-added after base child creation in case the Controls
			// collection was rebuilt without it.
			InsertTemplate();
		}

		private void InsertTemplate()
		{
			if (_templateContainer != null &&
				!this.Controls.Contains(_templateContainer))
			{
				this.Controls.Add(_templateContainer);
			}
		}

		/// <summary>
		/// Gets or sets the name of the command to pass to the CommandClick event.
		/// </summary>
		[Json(true, true, "")]
		[DefaultValue("")]
		[Category("Behavior")]
		[Description("Gets or sets the name of the command.")]
        [Layout(LayoutType.Behavior)]
		public virtual string CommandName
        {
            get
            {
                if (ViewState["CommandName"] != null)
                    return (string)ViewState["CommandName"];
                else
                    return string.Empty;
            }
			set
			{
                if (this.CommandName != value)
                {
                    ViewState["CommandName"] = value;
                    OnItemPropertyChanged("CommandName", value);
                }
			}
		}

		/// <summary>
		/// Gets or sets the argument for the command to pass to
		/// the CommandClick event.
		/// </summary>
		[Json(true, true, "")]
		[DefaultValue("")]
		[Category("Behavior")]
		[Description("Gets or sets the argument for the command.")]
        [Layout(LayoutType.Behavior)]
		public virtual string CommandArgument
        {
            get
            {
                if (ViewState["CommandArgument"] != null)
                    return (string)ViewState["CommandArgument"];
                else
                    return string.Empty;
            }
			set
			{
                if (this.CommandArgument != value)
                {
                    ViewState["CommandArgument"] = value;
                    OnItemPropertyChanged("CommandArgument", value);
                }
			}
		}

        /// <summary>
        /// Gets the first sibling item.
        /// </summary>
		[Description("Gets the first sibling item.")]
		[Browsable(false)]
        public C1NavigationListItem FirstSibling
        {
            get
            {
                // An owner with an empty Items collection would throw on index 0; an attached item
                // is normally present in its owner's collection.
                if (Owner != null)
                    return Owner.Items[0];
                return null;
            }
        }

        /// <summary>
        /// Gets the last sibling item.
        /// </summary>
        [Browsable(false)]
		[Description("Gets the last sibling item.")]
        public C1NavigationListItem LastSibling
        {
            get
            {
                // This returns the final item of the owner's collection.
                if (Owner != null && Owner.Items.Count > 0)
                    return Owner.Items[Owner.Items.Count - 1];
                return null;
            }
        }

		/// <summary>
		/// Gets the next sibling item.
		/// </summary>
		[Browsable(false)]
		[Description("The next sibling item.")]
		public C1NavigationListItem NextSibling
		{
			get
			{
				// With 3 siblings and Index 1, 3 - 1 > 1 holds, so the item at index 2 is
				// returned. At Index 2 the test fails and null is returned.
				if (Owner != null && Owner.Items.Count - 1 > Index)
					return Owner.Items[Index + 1];
				return null;
			}
		}

        /// <summary>
        /// Gets the previous sibling item.        
        /// </summary>
        [Browsable(false)]
		[Description("The previous sibling item.")]
        public C1NavigationListItem PrevSibling
        {
            get
            {
                if (Owner != null && Index > 0)
                    return Owner.Items[Index - 1];
                return null;
            }
        }

        /// <summary>
        /// Gets or sets a string that specifies the client-side script handler to invoke when a list item is clicked by the user.
        /// </summary>
        [Json(true, true, "")]
		[DefaultValue("")]
		[ClientSideHandlerArgs("item")]
		[Category("Client Side Events")]
		[Description("Fires on client side when item is clicked.")]
		[Editor("C1.Web.iPhone.Design.UITypeEditors.C1ClientHandlerUITypeEditor", typeof(UITypeEditor))]
		[Bindable(false)]
		[Layout(LayoutType.Behavior)]
        public string OnClientClick
        {
            get {
                return ViewState["OnClientClick"] == null ? 
                    string.Empty : 
                    (string)ViewState["OnClientClick"]; 
                }
			set { 
                if (this.OnClientClick != value )
                {
                    ViewState["OnClientClick"] = value;
                    OnItemPropertyChanged("OnClientClick", value);
                }
            }
        }

		/// <summary>
		/// Gets or sets the DetailImageClick event.
		/// </summary>
		[Json(true, true, "")]
		[DefaultValue("")]
		[ClientSideHandlerArgs("item")]
		[Category("Client Side Events")]
		[Description("Fires on client side when detail image clicked. Note, DetailImageClick event is fired before ItemClick event and you can call event.set_handled(true) method in order to prevent ItemClick event to be fired.")]
		[Editor("C1.Web.iPhone.Design.UITypeEditors.C1ClientHandlerUITypeEditor", typeof(UITypeEditor))]
		[Bindable(false)]
		[Layout(LayoutType.Behavior)]
		public string OnClientDetailImageClick
		{
			get
			{
				return ViewState["OnClientDetailImageClick"] == null ?
					string.Empty :
					(string)ViewState["OnClientDetailImageClick"];
			}
			set
			{
				if (this.OnClientDetailImageClick != value)
				{
					ViewState["OnClientDetailImageClick"] = value;
					OnItemPropertyChanged("OnClientDetailImageClick", value);
				}
			}
		}

        /// <summary>
        /// Determines whether item is visible on page.
        /// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override bool Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                base.Visible = value;
            }
        }

        /// <summary>
        /// Gets or sets width for the control.
        /// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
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
        /// Gets or sets tool tip for the control.
        /// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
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
        /// Retrieves a reference to the server control with the specified ID.
        /// </summary>
        /// <param name="id">Id to search for.</param>
        /// <returns>Control with the specified ID or null.</returns>
        public override Control FindControl(string id)
        {
            EnsureChildControls();

            Control control = base.FindControl(id);
            if (control == null)
            {
                // This is a fallback after the standard lookup: a depth-first search by plain ID
                // through every nested control, whatever naming container it is in. The first
                // match in collection order wins.
                control = FindControlInternal(id, Controls);
            }

            if (control == null)
            {
                if (subList != null)
                {
                    // If nothing is found in this item's controls, the search continues in the
                    // sublist, when one exists.
                    return subList.FindControl(id);
                }
            }
            return control;
        }

		[SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "By Design")]
		private Control FindControlInternal(string searchControlId, ControlCollection collection)
        {
            // Recursive search. Return control with the specified ID.

            if (collection == null)
            {
                // Use the default Controls collection.
                collection = this.Controls;
            }

            // Search the collection.
            foreach (Control sourceControl in collection)
            {

                if (sourceControl.ID == searchControlId)
                {
                    // Target source control found.
                    return sourceControl;
                }
                else
                {
                    if (sourceControl.Controls.Count > 0)
                    {
                        // Search child controls.
                        Control targetId = FindControlInternal(searchControlId, sourceControl.Controls);

                        // targetId != null - target ID found.
                        if (targetId != null)
                            return targetId;
                    }
                }
            }
            return null;
        }

		/// <summary>
		/// Render item.
		/// </summary>
		/// <param name="writer">An <see cref="HtmlTextWriter"/> that represents the output stream to write content to.</param>
		protected override void Render(HtmlTextWriter writer)
		{
			EnsureChildControls();

			// CssClass is changed only for the length of the render and then put back, so the
			// computed classes never reach view state or build up over repeated renders.
			string originalCssClasses = CssClass;
			string itemCssClasses = DetermineListItemCssClasses();
			
			if (!string.IsNullOrEmpty(originalCssClasses))
				itemCssClasses = originalCssClasses + " " + itemCssClasses;

			if (!string.IsNullOrEmpty(itemCssClasses))
				itemCssClasses += " ";
			// The path class lets client script locate this li by its position in the tree, for
			// example "C1Path__0_2".
			itemCssClasses += "C1Path_" + Path;
			
			// set all css classes for item
			CssClass = itemCssClasses;
			RenderBeginTag(writer);
			
			RenderContents(writer);
			RenderEndTag(writer);
			
			//restore all css classes for item
			CssClass = originalCssClasses;
		}
		
		/// <summary>
		/// Render list item LI tag with all attributes.
		/// </summary>
		/// <param name="writer">An <see cref="HtmlTextWriter"/> that represents the output stream to write content to.</param>
		public override void RenderBeginTag(HtmlTextWriter writer)
        {
            // At design time hidden items stay visible so they can still be edited.
            if (!this.DisplayVisible && !this.IsDesignMode)
                writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            base.RenderBeginTag(writer);
        }

		/// <summary>
		/// Render list item contents.
		/// </summary>
		/// <param name="htmlTextWriter">An <see cref="HtmlTextWriter"/> that represents the output stream to write content to.</param>
		protected override void RenderContents(HtmlTextWriter htmlTextWriter)
		{
			HtmlTextWriterWrapper writer = new HtmlTextWriterWrapper(htmlTextWriter);
			
			// Group items render only their children, with no content row of their own.
			if (!(this is C1NavigationListGroupItem))
			{
				//write the height according to the paddings
				Unit itemHeight = GetUnitFromLayout("Height");
				if (!itemHeight.IsEmpty)
					writer.AddStyleAttribute(HtmlTextWriterStyle.Height, itemHeight.ToString());

				// write own contents
				writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1ItemContent c1-v-align-container");
				writer.RenderBeginTag(HtmlTextWriterTag.Div);
				
				//if HasChildItems we should wrap entire item with "A" tag with special query
				if (Common.IsJavascriptDisabled && HasChildItems())
				{
					//make special query to identify clicked item and process it
					string postBackItem = NavigationList.ID + "_PathToExpand";
					string query = "?" + postBackItem + "=" + Path;

					writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1Link");
					writer.AddAttribute(HtmlTextWriterAttribute.Href, query);
					writer.RenderBeginTag(HtmlTextWriterTag.A);
				}
				
				if (IsTemplated)
				{
					TemplateContainer.RenderControl(writer.writer);
				}
				else
				{
					RenderTextContainer(writer.writer);
				}

				//if HasChildItems we should close "A" tag
				if (Common.IsJavascriptDisabled && HasChildItems())
				{
					writer.RenderEndTag();
				}

				RenderDetailImage(writer.writer);
				
				writer.RenderEndTag();
			}

			// write children
			RenderChildren(writer.writer);
		}

		/// <summary>
		/// Called by the <see cref="RenderContents"/> method to render the contents of any child controls.
		/// </summary>
		/// <param name="writer">An <see cref="HtmlTextWriter"/> that represents the output stream to write content to.</param>
		protected override void RenderChildren(HtmlTextWriter writer)
		{
			for (int i = 0; i < Controls.Count; i++)
			{
				// The template container is skipped here because RenderContents has already
				// rendered it inside the content div; otherwise it would appear twice.
				if (Controls[i] is C1NavigationListItemTemplateContainer)
					continue;

				Controls[i].RenderControl(writer);
			}
		}

		/// <summary>
		/// Render list item text container.
		/// </summary>
		/// <param name="writer">An <see cref="HtmlTextWriter"/> that represents the output stream to write content to.</param>
		protected virtual void RenderTextContainer(HtmlTextWriter writer)
		{
			// create start tag
			writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1TextContainer");
			writer.RenderBeginTag(HtmlTextWriterTag.Span);

            // while image will be shown, it should be shown in LEFT part only
            string imageUrl = GetStringFromLayout("ImageUrl");
            ImagePosition imagePosition = (ImagePosition)GetLayout("ImagePosition");
            // Auto is treated as Left. Right is the only setting that moves the image after the
            // text.
            imagePosition = (imagePosition == ImagePosition.Auto) ? ImagePosition.Left : imagePosition;

            if (imageUrl != string.Empty && imagePosition == ImagePosition.Left)
                RenderImage(writer);

            writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1InnerTextContainer");
            writer.RenderBeginTag(HtmlTextWriterTag.Span);
			
			RenderTopText(writer);
			RenderMiddleText(writer);
			RenderBottomText(writer);

            writer.RenderEndTag();

            if (imageUrl != string.Empty && imagePosition == ImagePosition.Right)
                RenderImage(writer);

			// create end tag
			writer.RenderEndTag();

            // IE should have div for valign
            if (IsDesignMode || (Page.Request.UserAgent != null && Page.Request.UserAgent.Contains("MSIE")))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "c1-valign-aux-ie");
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                writer.RenderEndTag();
            }
		}

		/// <summary>
		/// Renders topmost text.
		/// </summary>
		/// <param name="writer">An <see cref="HtmlTextWriter"/> that represents the output stream to write content to.</param>
		protected virtual void RenderTopText(HtmlTextWriter writer)
		{
			// create start tag
			writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1TopTextNode");
			writer.RenderBeginTag(HtmlTextWriterTag.Span);

			// An empty slot writes a non-breaking space so the span keeps its line height and the
			// three text rows stay aligned. The same rule applies to the middle, bottom and detail
			// text.
			if (!string.IsNullOrEmpty(TopText))
				writer.WriteEncodedText(TopText);
			else
				writer.Write("&nbsp;");

			// create end tag
			writer.RenderEndTag();
		}

		/// <summary>
		/// Renders midst text.
		/// </summary>
		/// <param name="writer">An <see cref="HtmlTextWriter"/> that represents the output stream to write content to.</param>
		protected virtual void RenderMiddleText(HtmlTextWriter writer)
		{
			// create start tag
			writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1MiddleTextNode");
			writer.RenderBeginTag(HtmlTextWriterTag.Span);

			// create child tag
			writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1TextNode");
			writer.RenderBeginTag(HtmlTextWriterTag.Span);

			if (!string.IsNullOrEmpty(Text))
				writer.WriteEncodedText(Text);
			else
				writer.Write("&nbsp;");
			
			writer.RenderEndTag();

			RenderDetailText(writer);
			
			// create end tag
			writer.RenderEndTag();
		}

		/// <summary>
		/// Renders bottommost text.
		/// </summary>
		/// <param name="writer">An <see cref="HtmlTextWriter"/> that represents the output stream to write content to.</param>
		protected virtual void RenderBottomText(HtmlTextWriter writer)
		{
			// create start tag
			writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1BottomTextNode");
			writer.RenderBeginTag(HtmlTextWriterTag.Span);

			if (!string.IsNullOrEmpty(BottomText))
				writer.WriteEncodedText(BottomText);
			else
				writer.Write("&nbsp;");
			
			// create end tag
			writer.RenderEndTag();
		}

		/// <summary>
		/// Renders the text on the right of list item.
		/// </summary>
		/// <param name="writer">An <see cref="HtmlTextWriter"/> that represents the output stream to write content to.</param>
		protected virtual void RenderDetailText(HtmlTextWriter writer)
		{
			RenderDetailTextBegin(writer);
			RenderDetailTextContents(writer);
			RenderDetailTextEnd(writer);
		}

		/// <summary>
		/// Renders the beginning tag.
		/// </summary>
		/// <param name="writer">An <see cref="HtmlTextWriter"/> that represents the output stream to write content to.</param>
		protected virtual void RenderDetailTextBegin(HtmlTextWriter writer)
		{
			// create attributes
			writer.AddAttribute("haslayout", "true");
			writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1DetailTextNode");
			writer.RenderBeginTag(HtmlTextWriterTag.Span);
		}

		/// <summary>
		/// Renders inner text.
		/// </summary>
		/// <param name="writer">An <see cref="HtmlTextWriter"/> that represents the output stream to write content to.</param>
		protected virtual void RenderDetailTextContents(HtmlTextWriter writer)
		{
			if (!string.IsNullOrEmpty(DetailText))
				writer.WriteEncodedText(DetailText);
			else
				writer.Write("&nbsp;");
		}

		/// <summary>
		/// Renders the end tag.
		/// </summary>
		/// <param name="writer">An <see cref="HtmlTextWriter"/> that represents the output stream to write content to.</param>
		protected virtual void RenderDetailTextEnd(HtmlTextWriter writer)
		{
			writer.RenderEndTag();
		}

		/// <summary>
		/// Called when the stream tag is ending, after the end tag is written.
		/// </summary>
		/// <param name="writer">A <see cref="HtmlTextWriter"/> that represents the output stream to write content to.</param>
		public override void RenderEndTag(HtmlTextWriter writer)
		{
			// write end tag
			base.RenderEndTag(writer);
		}

        /// <summary>
        /// Renders the image.
        /// </summary>
        /// <param name="htmlTextWriter">An <see cref="HtmlTextWriter"/> that represents the output stream to write content to.</param>
        protected virtual void RenderImage(HtmlTextWriter htmlTextWriter)
        {
			HtmlTextWriterWrapper writer = new HtmlTextWriterWrapper(htmlTextWriter);
			
			// resolve client url
            string imageUrl = GetStringFromLayout("ImageUrl");
            ImagePosition imagePosition = (ImagePosition)GetLayout("ImagePosition");
            imagePosition = (imagePosition == ImagePosition.Auto) ? ImagePosition.Left : imagePosition;

            string resolvedImageUrl = ResolveClientUrl(imageUrl);

            // create attributes
			writer.AddAttribute(HtmlTextWriterAttribute.Src, resolvedImageUrl);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, C1NavigationList.GetImageCssClass(imagePosition, imageUrl));
            writer.AddAttribute(HtmlTextWriterAttribute.Alt, "IMG");
            writer.AddAttribute(HtmlTextWriterAttribute.Align, "middle");

            // add css properties
            Unit paddingTop = (Unit)GetLayout("ImagePaddingTop");
            Unit paddingLeft = (Unit)GetLayout("ImagePaddingLeft");
            Unit width = (Unit)GetLayout("ImageWidth");
            Unit height = (Unit)GetLayout("ImageHeight");

            if (!paddingTop.IsEmpty)
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.PaddingTop, paddingTop.ToString());
            }
            if (!paddingLeft.IsEmpty)
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.PaddingLeft, paddingLeft.ToString());
            }

            if (!width.IsEmpty)
                writer.AddAttribute(HtmlTextWriterAttribute.Width, width.ToString());
            if (!height.IsEmpty)
                writer.AddAttribute(HtmlTextWriterAttribute.Height, height.ToString());

			//if item is disabled, then client side event handler will not be attached
			if (!Enabled)
				writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
			
			// create start tag
			writer.RenderBeginTag(HtmlTextWriterTag.Img);
            writer.EndRender();
        }

        /// <summary>
        /// Renders the detail image.
        /// </summary>
        /// <param name="htmlTextWriter">An <see cref="HtmlTextWriter"/> that represents the output stream to write content to.</param>
        protected virtual void RenderDetailImage(HtmlTextWriter htmlTextWriter)
        {
			HtmlTextWriterWrapper writer = new HtmlTextWriterWrapper(htmlTextWriter);

			// resolve client url
            string detailImageUrl = GetStringFromLayout("DetailImageUrl");
            string resolvedImageUrl = ResolveClientUrl(detailImageUrl);

            // create attributes
			writer.AddAttribute(HtmlTextWriterAttribute.Src, resolvedImageUrl);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1DetailImage");
            writer.AddStyleAttribute(HtmlTextWriterStyle.Position, "absolute");
            writer.AddAttribute(HtmlTextWriterAttribute.Alt, "IMG");
            writer.AddAttribute(HtmlTextWriterAttribute.Align, "middle");

            // add css properties
            Unit paddingTop = (Unit)GetLayout("DetailImagePaddingTop");
            Unit paddingRight = (Unit)GetLayout("DetailImagePaddingRight");
            Unit width = (Unit)GetLayout("DetailImageWidth");
            Unit height = (Unit)GetLayout("DetailImageHeight");
            DetailImageVisibility detailImageVisibility = (DetailImageVisibility)GetLayout("DetailImageVisibility");

            if (!paddingTop.IsEmpty)
            {
                writer.AddStyleAttribute("top", paddingTop.ToString());
            }
            if (!paddingRight.IsEmpty)
            {
                writer.AddStyleAttribute("right", paddingRight.ToString());
            }

            if (!width.IsEmpty)
                writer.AddAttribute(HtmlTextWriterAttribute.Width, width.ToString());
            if (!height.IsEmpty)
                writer.AddAttribute(HtmlTextWriterAttribute.Height, height.ToString());

            // Auto adds no display style and leaves visibility to the stylesheet. Only Hidden and
            // Visible force it.
            if (detailImageVisibility == DetailImageVisibility.Hidden)
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            }
            else if (detailImageVisibility == DetailImageVisibility.Visible)
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "block");
            }

			//if item is disabled, then client side event handler will not be attached
			if (!Enabled)
				writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
			
			// create start tag
			writer.RenderBeginTag(HtmlTextWriterTag.Img);
            writer.EndRender();
        }

		/// <summary>
		/// Gets a value that contains the css classes of the list item.
		/// </summary>
		/// <returns></returns>
		protected virtual string DetermineListItemCssClasses()
		{
			string cssClasses = "C1ListItem";

			if (IsFirst()) cssClasses += " C1FirstItem";
			if (IsLast()) cssClasses += " C1LastItem";
			if (HasChildItems()) cssClasses += " C1HasChildItems";
			if (IsTemplated) cssClasses += " C1TemplatedItem";

			return cssClasses;
		}

		/// <summary>
		/// Verifies if item is the first child of parent.
		/// </summary>
		/// <returns></returns>
		private bool IsFirst()
		{
			// A hidden item is never first, and hidden siblings before it are skipped. The first
			// visible item gets the class even when hidden siblings precede it.
			if (DisplayVisible)
			{
				C1NavigationListItem current = PrevSibling;
				while (current != null)
				{
					if (current.DisplayVisible)
					{
						return false;
					}
					else
					{
						current = current.PrevSibling;
					}
				}
				return true;
			}
			else
				return false;			
		}

		/// <summary>
		/// Verifies if item is the last child of parent.
		/// </summary>
		/// <returns></returns>
		private bool IsLast()
		{
			// This mirrors IsFirst going forward: trailing hidden siblings are ignored when
			// deciding which item is last.
			if (DisplayVisible)
			{
				C1NavigationListItem current = NextSibling;
				while (current != null)
				{
					if (current.DisplayVisible)
					{
						return false;
					}
					else
					{
						current = current.NextSibling;
					}
				}
				return true;
			}
			else
			return false;
		}

        /// <summary>
        /// Whether current item has child items.
        /// </summary>
        /// <returns>True if has child items.</returns>
		public bool HasChildItems()
		{
			if (Items.Count > 0)
				return true;

			return false;
		}

		/// <summary>
		/// Internal list of the controls
		/// </summary>
		[Browsable(false)]
		public SubList SubList
        {
            get
            {
                return this.subList;
            }
        }

        /// <summary>
        /// Gets child items.
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[MergableProperty(false)]
		[Browsable(false)]
        [Layout(LayoutType.Appearance)]
		[Category("Appearance")]
		[Description("Gets a C1NavigationListItemCollection object that includes the child items in the C1NavigationList control.")]
		[RefreshProperties(RefreshProperties.All)]
        [NotifyParentProperty(true)]
        public virtual C1NavigationListItemCollection Items
        {
            get
            {
                if (_childItems == null)
                {
                    _childItems = new C1NavigationListItemCollection(this);
                }

                return _childItems;
            }
        }

		/// <summary>
		/// Gets the C1NavigationListItem object that contains the current C1NavigationListItem object.
		/// </summary>
		[Browsable(false)]
		public IC1NavigationListItemCollectionOwner Owner
		{
			get
			{
				return _owner;
			}
		}

		internal virtual void LoadPropertiesFromClientData(System.Collections.Hashtable jsonData)
		{
			// While the item is refreshed from client data, change notifications are suppressed so
			// the list does not raise ItemPropertyChanged for values the client already has. The
			// flag is restored at the end; an exception in between, such as a non-bool AllowEdit,
			// would leave it off.
			_fireChangedEvent = false;

			string text = null;
			text = (string)jsonData["Text"];
			// An empty or missing string from the client never clears a value; it only ever
			// overwrites one with a non-empty string.
			if (!string.IsNullOrEmpty(text) && Text != text)
				Text = text;

			text = (string)jsonData["CommandName"];
			if (!string.IsNullOrEmpty(text) && CommandName != text)
				CommandName = text;

			text = (string)jsonData["CommandArgument"];
			if (!string.IsNullOrEmpty(text) && CommandArgument != text)
				CommandArgument = text;


			object obj = jsonData["AllowEdit"];
			if (obj != null && AllowEdit != (bool)obj)
				AllowEdit = (bool)obj;
			
			_fireChangedEvent = true;
		}

		string IUrlResolutionService.ResolveClientUrl(string relativeUrl)
		{
			return ResolveClientUrl(relativeUrl);
		}

		internal string ResolveClientUrl(string relativeUrl)
		{
			return this.NavigationList.ResolveClientUrl(relativeUrl);
		}

		#region IStateManager Members

		public object SaveViewState()
		{
			object[] state = new object[2];

			// The item's own state is saved first and the child collection second; LoadViewState
			// reads them back in the same order. Child state is only saved when the outer list has
			// TrackItemsStructure set.
			state[0] = SaveItemViewStateSkipChilds();

			if (_childItems != null && NavigationList != null && NavigationList.TrackItemsStructure)
				state[1] = ((IStateManager)_childItems).SaveViewState();

			// Returning null when both parts are empty lets an unchanged item add nothing to the
			// page's view state.
			if (state[0] == null && state[1] == null)
				return null;

			return state;
		}

		public void LoadViewState(object state)
		{
			// State that is not an object array throws here. A null state is accepted and leaves
			// the item unchanged.
			object[] pair = (object[])state;

			if (pair != null)
			{
				if (pair[0] != null)
					LoadItemViewStateSkipChilds(pair[0]);

				if (pair[1] != null)
					((IStateManager)Items).LoadViewState(pair[1]);
			}
		}

		private object SaveItemViewStateSkipChilds()
		{
			// The ID is written into ViewState before the save so that LoadItemViewStateSkipChilds
			// can restore it. Without this, an item rebuilt on postback would lose its ID, and its
			// ClientID and child naming would change.
			ViewState["ID"] = this.ID;
			return ((IStateManager)ViewState).SaveViewState();
		}

		internal virtual void LoadItemViewStateSkipChilds(object itemState)
		{
			((IStateManager)ViewState).LoadViewState(itemState);
			// The ID is only assigned when the saved state held one, so an item whose state
			// carried no ID keeps any ID it already has.
			if (ViewState["ID"] != null)
				this.ID = (string)ViewState["ID"];
		}

		/// <summary>
		/// Gets a value indicating whether tracking is enabled.
		/// </summary>
		[Description("Gets a value indicating whether a server control is tracking its view state changes.")]
		public bool IsTrackingViewState
		{
			get
			{
				return _viewStateTracking;
			}
		}

		/// <summary>
		/// Instructs the ViewState to track changes to its state.
		/// </summary>
		public void TrackViewState()
		{
			// The item's own ViewState starts tracking before its children do. Changes made after
			// this call are marked dirty and saved.
			_viewStateTracking = true;
			((IStateManager)ViewState).TrackViewState();

			if (_childItems != null)
				((IStateManager)_childItems).TrackViewState();
		}

		internal void ResetDirty()
		{
			// Marking everything dirty forces the whole subtree to be written on the next save,
			// even values that were set before tracking began.
			ViewState.SetDirty(true);
			if (Items.Count > 0)
				Items.ResetDirty();
		}
		#endregion

		/// <summary>
		/// Responds to the <see cref="ItemPropertyChanged"/> event generated when an <see cref="C1NavigationListItem"/> item's property value changes.
		/// </summary>
		/// <param name="propertyName">Item property name changed.</param>
		/// <param name="value">New value of the item property.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0"), SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
		protected virtual void OnItemPropertyChanged(string propertyName, object value)
		{
			// Raise the item's property changed event.
			if (!IsDesignMode)
			{
				Raise_ItemPropertyChanged(this, propertyName, value);
			}
		}

		/// <summary>
		/// Raises the item's property changed event.
		/// </summary>
		/// <param name="targetItem">Item whose property has changed.</param>
		/// <param name="propertyName">Name of the property that is changed.</param>
		[SuppressMessage("Microsoft.Globalization", "CA1304:SpecifyCultureInfo", MessageId = "System.String.ToLower"), SuppressMessage("Microsoft.Globalization", "CA1304:SpecifyCultureInfo", MessageId = "System.Char.ToUpper")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0"), SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        private void Raise_ItemPropertyChanged(C1NavigationListItem targetItem, string propertyName, object value)
		{
			if (!IsDesignMode)
			{
				C1ItemPropertyChangedEventArgs ev = new C1ItemPropertyChangedEventArgs(targetItem, propertyName, value);

				Raise_ItemPropertyChanged(ev);
			}
		}

		/// <summary>
		/// Raises the item property changed event.
		/// </summary>
		/// <param name="ev"><see cref="C1ItemPropertyChangedEventArgs"/> that contains the event data.</param>
		[SuppressMessage("Microsoft.Globalization", "CA1304:SpecifyCultureInfo", MessageId = "System.Char.ToUpper")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        private void Raise_ItemPropertyChanged(C1ItemPropertyChangedEventArgs ev)
		{
			if (!IsDesignMode)
			{
				// Notifications are dropped while loading client data and for items not yet
				// attached to a list.
				if (_fireChangedEvent && NavigationList != null)
				{
					NavigationList.RaiseItemPropertyChanged(ev);
				}
			}
		}

		/// <summary>
		///Sets the owner of the current item.
		/// </summary>
		/// <param name="owner"></param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        internal void SetOwner(IC1NavigationListItemCollectionOwner owner)
		{
			_owner = owner;

			// Setting the owner marks the list dirty so that structure changes are persisted.
			C1NavigationList nav = NavigationList;
			if (nav != null)
				nav.SetDirty();
		}

        /// <summary>
        /// Return zero-based Level.
        /// </summary>
        [Browsable(false)]
		[Description("Returns zero-based Level of current item.")]
        public int Level
        {
            get
            {
                return GetItemLevel();
            }
        }
        /// <summary>
        /// Returns zero-based Level of current item.
        /// </summary>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        internal int GetItemLevel()
        {
            // A group item passes on its owner's level without adding one, so items inside a group
            // sit at the same level as the group.
            if (_owner != null && _owner is C1NavigationListItem)
                return ((C1NavigationListItem)_owner).GetItemLevel() + ((_owner is C1NavigationListGroupItem) ? 0 : 1);
            else
            {
                return 0;
            }

        }


        /// <summary>
        /// Gets the outermost C1NavigationList control.
        /// </summary>
        [Browsable(false)]
		[Description("Gets the outermost C1NavigationList control.")]
        public C1NavigationList NavigationList
        {
            get
            {
                // This walks up through the item owners to the root. It returns null while the
                // item or one of its ancestors is detached.
                if (_owner is C1NavigationListItem)
                    return ((C1NavigationListItem)_owner).NavigationList;
                return _owner as C1NavigationList;
            }
        }

		internal virtual void DataBind(C1NavigationListItemBinding binding, System.Web.UI.IHierarchicalEnumerable enumerable, object data, IHierarchyData hdata, int depth, bool auto)
		{
			// get all propertydescriptors
			System.ComponentModel.PropertyDescriptorCollection propertyDesc = TypeDescriptor.GetProperties(data);

			// Navigation data fills in the defaults first. Value goes to both CommandName and
			// CommandArgument, and explicit binding fields below override these.
			if (data is INavigateUIData)
			{
				INavigateUIData ndata = (INavigateUIData)data;
				this.Text = ndata.Name;
				this.BottomText = ndata.Description;
				this.CommandName = ndata.Value;
				this.CommandArgument = ndata.Value;

				if (this is C1NavigationListLinkItem)
					((C1NavigationListLinkItem)this).NavigateUrl = ndata.NavigateUrl;
			}

			// Get Text value
			string value;
			value = FromPropertyValues(data, propertyDesc, binding, "Text");
			if (value != null)
			{
				this.Text = value;
			}
			else
			{
				// With auto binding and no Text field, the data object's ToString becomes the
				// text. Group items are left without text.
				if (auto && !(this is C1NavigationListGroupItem))
				{
					this.Text = data.ToString();
				}
			}

			// get ImageUrl value
			string imageUrl;
			imageUrl = FromPropertyValues(data, propertyDesc, binding, "ImageUrl");
			if (imageUrl != null)
			{
				this.ImageUrl = imageUrl;
			}

			if (this is C1NavigationListLinkItem)
			{
				// get NavigateUrl value
				string navigateUrl;
				navigateUrl = FromPropertyValues(data, propertyDesc, binding, "NavigateUrl");
				if (navigateUrl != null)
				{
					((C1NavigationListLinkItem)this).NavigateUrl = navigateUrl;
				}
			}

			// get CommandName value
			string commandName;
			commandName = FromPropertyValues(data, propertyDesc, binding, "CommandName");
			if (commandName != null)
			{
				this.CommandName = commandName;
			}

			// get CommandArgument value
			string commandArgument;
			commandArgument = FromPropertyValues(data, propertyDesc, binding, "CommandArgument");
			if (commandArgument != null)
			{
				this.CommandArgument = commandArgument;
			}

			// This throws if the item was bound before being attached to a list.
			this.NavigationList.RaiseItemDataBound(new ItemDataBoundEventArgs(this, hdata));
		}

        /// <summary>
        /// Returns specified data field of item's data.
        /// </summary>
        /// <param name="data">Item's data.</param>
        /// <param name="propertyDesc">Properties of the item's data.</param>
        /// <param name="binding">Binding object.</param>
        /// <param name="itemProperty">Item field that need to get from item's data.</param>
        /// <returns>Defined item field.</returns>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods"), SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1"), SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2")]
        static internal string FromPropertyValues(object data, PropertyDescriptorCollection propertyDesc, C1NavigationListItemBinding binding, string itemProperty)
		{
			object value = null;

			// A binding's "<Property>Field", such as TextField, names the data member to read.
			// When it is empty, missing or yields null, a data member named like the item property
			// is tried next.
			if (binding != null)
			{
				//get type of the databinding
				PropertyDescriptorCollection bindingPropertyDesc = TypeDescriptor.GetProperties(binding);

				PropertyDescriptor bindTextFieldDesc = bindingPropertyDesc.Find(itemProperty + "Field", true);
				if (bindTextFieldDesc != null)
				{
					object fieldValue = bindTextFieldDesc.GetValue(binding);
					string field = fieldValue as string;

					if (!string.IsNullOrEmpty(field))
					{
						PropertyDescriptor prop = propertyDesc.Find(field, true);
						if (prop != null)
						{
							value = prop.GetValue(data);
						}
					}
				}
			}

			if (value == null)
			{
				PropertyDescriptor prop = propertyDesc.Find(itemProperty, true);
				if (prop != null)
				{
					value = prop.GetValue(data);
				}

			}

			// Non-string values come back as null, so a numeric field never sets Text.
			return value as string;
		}

        /// <summary>
        /// Returns boolean value of item's data field.
        /// </summary>
        /// <param name="data">Item's data.</param>
        /// <param name="propertyDesc">Properties of the item's data.</param>
        /// <param name="prop">Item field that need to get from item's data.</param>
        /// <returns>Boolean value of the item's field.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1"), SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		static internal bool ToBoolFromPropertyValues(object data, PropertyDescriptorCollection propertyDesc, string prop)
		{
			object value = ObjectFromPropertyValues(data, propertyDesc, prop);

			if (value == null)
			{
				// For a flag like "Enabled", a member called "IsEnabled" is also accepted.
				value = ObjectFromPropertyValues(data, propertyDesc, "Is" + prop);
			}

			if (value != null && ObjectToBool(value))
				return true;

			return false;
		}
        /// <summary>
        /// Returns object value of item's data field.
        /// </summary>
        /// <param name="data">Item's data.</param>
        /// <param name="propertyDesc">Properties of the item's data.</param>
        /// <param name="itemProperty">Item field that need to get from item's data.</param>
        /// <returns>Defined object item field.</returns>
        static private object ObjectFromPropertyValues(object data, PropertyDescriptorCollection propertyDesc, string itemProperty)
		{
			PropertyDescriptor prop = propertyDesc.Find(itemProperty, true);
			if (prop != null)
			{
				return prop.GetValue(data);
			}
			return null;
		}

		private Unit ObjectToUnit(object prop)
		{
			if (prop == null)
				return Unit.Empty;

			string value = prop.ToString();
			try
			{

				// A value that cannot be parsed yields Unit.Empty, the same as no value at all.
				Unit u = Unit.Parse(value);

				return u;
			}
			catch (Exception)
			{
			}

			return Unit.Empty;
		}

        /// <summary>
        /// Returns int value of item's data field.
        /// </summary>
        /// <param name="prop">Item field that need to get from item's data.</param>
        /// <returns>Defined int field.</returns>
		static internal int ObjectToInt(object prop)
		{
			if (prop == null)
				return 0;

			if (prop is int)
				return (int)prop;

			string value = prop.ToString().ToLower();
			// Non-numeric text throws a FormatException here, because Int32.Parse is called with
			// no guard.
			return Int32.Parse(value);
		}

        /// <summary>
        /// Returns boolean value of item's data field.
        /// </summary>
        /// <param name="prop">Item field that need to get from item's data.</param>
        /// <returns>Defined boolean field.</returns>
		static internal bool ObjectToBool(object prop)
		{
			if (prop == null)
				return false;

			if (prop is bool)
				return (bool)prop;

			string value = prop.ToString().ToLower();
			// Anything other than "1", "true" or "on", in any case, counts as false.
			if (value == "1" || value == "true" || value == "on")
				return true;

			return false;
		}

		internal virtual void DataBindInternal(System.Web.UI.IHierarchicalEnumerable enumerable, int depth, C1NavigationListItemBinding parBinding)
		{
			// For every data item...
			foreach (Object data in enumerable)
			{
				// Get a IHierarchyData for the current item in the enumerator.
				IHierarchyData hdata = enumerable.GetHierarchyData(data);

				// Get the type name of the current data item.
				string dataType = hdata.Type;

				// Get the binding information based on the type of the data item.
				C1NavigationListItemBinding binding = NavigationList.GetBinding(dataType, depth);

				// Create a new item for the data item.
				C1NavigationListItem item = NavigationList.CreateItem(hdata, binding);

				// Raise the BeforeItemDataBind event.
				BeforeItemDataBindEventArgs e = new BeforeItemDataBindEventArgs(item, hdata);
				NavigationList.RaiseBeforeItemDataBind(e);

				// A handler may cancel the item or swap it for another one. A cancelled or null
				// item is skipped together with its whole subtree.
				if (!e.Cancel && e.Item != null)
				{
					item = e.Item;

					// The item is added before binding so that it can reach NavigationList during
					// DataBind.
					Items.Add(item);

					// Provides various data-bound properties to item.
					item.DataBind(binding, enumerable, data, hdata, depth, NavigationList.AutoBind);
	
					// If it has child data items...
					if (hdata.HasChildren)
					{
						// Get an IHierarchicalEnumerable object with all the child data items for the current item
						IHierarchicalEnumerable hen = hdata.GetChildren();
						if (hen != null)
						{
							// Recurse!
							item.DataBindInternal(hen, depth + 1, binding);
						}
					}
				}
			}
		}

		private object GetLayout(string name)
		{
			// A value the item has never set falls back to the list-wide ItemDefaults property of
			// the same name, found by reflection. This requires a property with exactly that name
			// on C1NavigationListItemSettings, and an item that belongs to a list.
			if (ViewState[name] == null)
			{
				C1NavigationListItemSettings defaults = NavigationList.ItemDefaults;
				return typeof(C1NavigationListItemSettings).GetProperty(name).GetValue(defaults, null);
			}
			else
			{
				return ViewState[name];
			}
		}

		private string GetStringFromLayout(string name)
		{
			return (string)GetLayout(name);
		}

		private Unit GetUnitFromLayout(string name)
		{
			Unit value = (Unit)GetLayout(name);
			return value;
		}


		internal void PerformClick(C1NavigationList sender)
		{
			// The handler is read from the field at call time; with no subscribers nothing is
			// raised.
			if (_clickHandler != null)
			{
				_clickHandler(sender, new C1NavigationListBaseEventArgs(this));
			}
		}
	}
}
