using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using C1.Web.iPhone.C1Button;
using System.Drawing.Design;
using System.Web.UI.Design;

namespace C1.Web.iPhone.C1TabBarController
{
    /// <summary>
    /// An internal base type over the concrete implementations of <see cref="C1Tab"/> and <see cref="C1SegmentedButton"/>. 
    /// </summary>
    /// <see cref="IC1TabBarItem"/>
    [ToolboxItem(false)]
    public abstract class C1TabBarItemBase : C1Button.C1Button
    {
        #region ** fields

        private C1TabBarControllerBase _tabBarController;
        private string _selectedImageUrl = "";
        private int _viewIndex = -1;

        #endregion

        #region ** constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="C1TabBarItemBase"/> class.
        /// </summary>
        public C1TabBarItemBase()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="C1TabBarItemBase"/> class.
        /// </summary>
        /// <param name="text">Item text.</param>
        public C1TabBarItemBase(string text)
        {
            Text = text;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="C1TabBarItemBase"/> class.
        /// </summary>
        /// <param name="text">Item text.</param>
        /// <param name="imageUrl">Item image URL.</param>
        public C1TabBarItemBase(string text, string imageUrl)
        {
            Text = text;
            ImageUrl = imageUrl;
        }

        #endregion

        #region ** properties

        /// <summary>
        /// Gets a value indicating whether or not the item is selected.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(false)]
        public virtual bool Selected
        {
            get
            {
                // Reads through the controller, so reading Selected before SetTabBarController has
                // run throws a null reference.
                return Enabled && _tabBarController.SelectedIndex == Index;
            }
            set 
            {
                // Assigning the current value does nothing, so repeating a selection leaves
                // SelectedIndex unchanged.
                if (value != this.Selected)
                {
                    // Clearing selection sets the controller to -1 for the whole group, not just
                    // for this item.
                    _tabBarController.SelectedIndex = value ? Index : -1;
                }
            }
        }

        /// <summary>
        /// Gets or sets the URL path to the image that will be shown when button is selected.
        /// </summary>
        [Category("Appearance")]
        [LayoutAttribute(LayoutType.Appearance)]
        [Editor(typeof(ImageUrlEditor), typeof(UITypeEditor))]
        [UrlProperty()]
        [DefaultValue("")]
        [Json(true)]
        [Description("Gets or sets the URL path to the image that will be shown when button is selected.")]
        public string SelectedImageUrl
        {
            get
            {
                return _selectedImageUrl;
            }
            set
            {
                // Null is stored as an empty string, so readers only need to check for empty.
                if (value == null)
                {
                    value = "";
                }

                _selectedImageUrl = value;
            }
        }

        /// <summary>
        /// Gets the index of the represented item within the collection it belongs to.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Index
        {
            get
            {
                // -1 means the item is not attached to a controller; IndexOf also gives -1 when
                // the controller does not hold this item.
                if (_tabBarController == null)
                {
                    return -1;
                }
                return _tabBarController.Items.IndexOf(this);
            }
        }

        /// <summary>
        /// Gets a value indicating whether or not the control is first within its collection.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsFirst
        {
            get
            {
                if (_tabBarController == null)
                {
                    return false;
                }
                return this.Index == 0 ;
            }
        }

        /// <summary>
        /// Gets a value indicating whether or not the control is last.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsLast
        {
            get
            {
                if (_tabBarController == null)
                {
                    return false;
                }
                // With one item, Index 0 equals Count - 1, so that item is both first and last.
                return this.Index == _tabBarController.Items.Count - 1;
            }
        }

        /// <summary>
        /// Gets or sets the index of the content element of the toggle panel accociated with tab.
        /// </summary>  
        /// <remarks>
        /// Giving a value, like 0, will make the first content element of the toggle panel accociated with tab.
        /// Specail value -1 will set to same index value as the index of toggle panel in collection.
        /// </remarks>
        [Category("Appearance")]
        [LayoutAttribute(LayoutType.Appearance)]
        [DefaultValue(-1)]
        [Json(true, true, -1)]
        public int ViewIndex
        {
            get
            {
                return _viewIndex;
            }
            set
            {
                // The change notice is raised only when the value really changes, so setting the
                // same index twice raises nothing.
                if (this.ViewIndex != value)
                {
                    _viewIndex = value;
                    OnPropertyChanged("ViewIndex");
                }
            }
        }

        #region ** properties which should be hided for C1SegmentedButton and C1Tab

        /// <summary>
        /// Property <see cref="ButtonType"/> is not applicable for <see cref="C1SegmentedButton"/>/<see cref="C1Tab"/> classes.
        /// </summary>
        [Obsolete("Property ButtonType is not applicable for C1SegmentedButton/C1TabBarItem classes.")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new C1ButtonType ButtonType
        {
            get { return base.ButtonType; }
            set { base.ButtonType = value; }
        }

        /// <summary>
        /// Property <see cref="VisualStyle"/> is not applicable for <see cref="C1SegmentedButton"/>/<see cref="C1Tab"/> classes.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string VisualStyle
        {
            get
            {
                return base.VisualStyle;
            }
            // The setter discards assigned values, so markup or code setting this property has no
            // effect.
            set
            {
            }
        }

        /// <summary>
        /// Property <see cref="UseEmbeddedVisualStyles"/> is not applicable for <see cref="C1SegmentedButton"/>/<see cref="C1Tab"/> classes.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool UseEmbeddedVisualStyles
        {
            get
            {
                return base.UseEmbeddedVisualStyles;
            }
            set
            {
            }
        }

        /// <summary>
        /// Property <see cref="VisualStylePath"/> is not applicable for <see cref="C1SegmentedButton"/>/<see cref="C1Tab"/> classes.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string VisualStylePath
        {
            get
            {
                return base.VisualStylePath;
            }
            set
            {
            }
        }

        #endregion
        #endregion

        #region ** overrides

        /// <summary>
        /// Gets a string that represents the image URL that is proper for control state.
        /// </summary>
        /// <returns>A string that represents the image URL that is proper for control state.</returns>
        protected override string DetermineImageUrlAccordingState()
        {
            // A disabled item always takes the base image, even when it would count as selected.
            if (!Enabled)
            {
                return base.DetermineImageUrlAccordingState();
            }
            else if (Selected && !String.IsNullOrEmpty(SelectedImageUrl))
            {
                return SelectedImageUrl;
            }
            else
            {
                return base.DetermineImageUrlAccordingState();
            }
        }

        /// <summary>
        /// Helps to render visual style at design time.
        /// </summary>
        /// <param name="writer">A <see cref="HtmlTextWriter"/> object that represents the output stream to render HTML content on the client.</param>
        protected override void RenderDesignTimeVisualStyleInternal(HtmlTextWriter writer)
        {
        }

        /// <summary>
        /// Registers visual styles using <see cref="ThemeHelper.RegisterRunTimeVisualStyle"/> methon.
        /// </summary>
        /// <remarks>Only Web build.</remarks>
        protected override void RegisterRunTimeVisualStyleInternal()
        {
        }

        /// <summary>
        /// Renders the HTML opening tag of the control to the specified writer.
        /// </summary>
        /// <param name="writer">A <see cref="HtmlTextWriter"/> that represents the output stream to render HTML content on the client.</param>
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            // An item with no height of its own takes the controller's height. Line-height gets
            // the same value so the text stays vertically centred; for a 30px controller both come
            // out as 30px.
            if (Height.IsEmpty && _tabBarController != null && !_tabBarController.Height.IsEmpty)
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.Height, _tabBarController.Height.ToString());
                writer.AddStyleAttribute("line-height", _tabBarController.Height.ToString());
            }
            base.AddAttributesToRender(writer);
        }

        #endregion

        #region ** interanl members

        internal override void VerifyLicense()
        {
            // Items count as licensed at once, so no separate license check runs for each item.
            _licFlag = true;
        }

        /// <summary>
        /// Must be called before Selected is read or written. Index, IsFirst and IsLast report no
        /// position until it is called.
        /// </summary>
        internal void SetTabBarController(C1TabBarControllerBase tabBarController)
        {
            _tabBarController = tabBarController;
        }

        #endregion
    }
}
