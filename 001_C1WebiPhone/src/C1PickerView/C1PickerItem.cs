using System;
using System.ComponentModel;
using System.Drawing.Design;

using System.Web.UI;
using System.Web.UI.WebControls;

namespace C1.Web.iPhone.C1PickerView
{
	/// <summary>
	/// Represents individual component item.
	/// </summary>
	[DefaultProperty("Text")]
    [ToolboxItem(false)]
    public class C1PickerItem : IPhoneElement
	{
		private String _text = "";
		private String _value = "";
        private C1Picker _picker;
        /// <summary>
        /// The value is -1 until the item is inserted into a collection through
        /// SetIndexedProperties.
        /// </summary>
        private int _index = -1;
        private ImagePosition _imagePos;
        private string _imageUrl = "";
        private Unit _imageWidth = Unit.Empty;
        private Unit _imageHeight = Unit.Empty;
        private Unit _iamgePaddingTop = Unit.Empty;
        private Unit _imagePaddingLeft = Unit.Empty;
        private Unit _imagePaddingRight = Unit.Empty;

		/// <summary>
		/// Initializes a new instance of the <see cref="C1PickerItem" /> class.
		/// </summary>
		public C1PickerItem() : base(HtmlTextWriterTag.Div)
		{

		}

		/// <summary>
		/// Specify the text for ListPicker.
		/// </summary>
		public C1PickerItem(string text) : this()
		{
			this.Text = text;
		}

		/// <summary>
		/// Specify the text and value for ListPicker.
		/// </summary>
		public C1PickerItem(string text, string value) : this()
		{
			this.Text = text;
			this.Value = value;
		}

		/// <summary>
		/// The text for ListPicker.
		/// </summary>
        [Layout(LayoutType.Appearance)]
		[Description("The text value which will be shown inside picker item.")]
		[Json(true, true, "")]
		[Category("Appearance")]
		public virtual String Text
		{
			get { return _text; }
			set { _text = value; }
		}

		/// <summary>
		/// The value for ListPicker.
		/// </summary>
        [Layout(LayoutType.Appearance)]
        [Json(true, true, "")]
        [Description("The string value which is associated with picker item.")]
		[Category("Appearance")]
		public virtual String Value
		{
			get { return _value; }
			set { _value = value; }
		}

        /// <summary>
        /// Gets the relative index of the item in the item collection.
        /// </summary>
        public int Index
        {
            get { return _index; }
        }

        /// <summary>
        /// Use a separate image - full URL or relative to the application.
        /// </summary>
        [DefaultValue("")]
        [Json(true)]
        [Category("Appearance")]
        [Editor(typeof(System.Web.UI.Design.ImageUrlEditor), typeof(UITypeEditor)), Layout(LayoutType.Appearance), UrlProperty]
        [Description("Gets or sets the URL path to the image that will be shown along with text.")]
        public string ImageUrl
        {
            get { return _imageUrl; }
            set
            {
                // Null is stored as "", so ImageUrl is never null and matches its
                // [DefaultValue("")].
                if (value == null)
                {
                    value = "";
                }
                _imageUrl = value;
            }
        }

        /// <summary>
        /// Image position on the button, may be image left or image right.
        /// </summary>
        [DefaultValue(ImagePosition.Left)]
        [Json(true, true, ImagePosition.Left)]
        [Category("Appearance")]
        [Layout(LayoutType.Appearance)]
        [Description("Gets or sets which side, left or right, the image will be rendered from the menu item.")]
        public ImagePosition ImagePosition
        {
            get { return _imagePos; }
            set
            {
                _imagePos = value;
            }
        }

        /// <summary>
        /// The fixed width of the image. 
        /// </summary>
        [Json(true, true, "")]
        [Category("Appearance")]
        [Layout(LayoutType.Appearance)]
        [DefaultValue(typeof(Unit), "")]
        [Description("Gets or sets the fixed width of the image.")]
        public virtual Unit ImageWidth
        {
            get { return _imageWidth; }
            set { _imageWidth = value; }
        }

        /// <summary>
        /// The fixed height of the image.
        /// </summary>
        [Json(true, true, "")]
        [Category("Appearance")]
        [Layout(LayoutType.Appearance)]
        [DefaultValue(typeof(Unit), "")]
        [Description("Gets or sets the fixed height of the image.")]
        public virtual Unit ImageHeight
        {
            get { return _imageHeight; }
            set { _imageHeight = value; }
        }

        /// <summary>
        /// The image padding top
        /// </summary>
        [Category("Appearance")]
        [Layout(LayoutType.Appearance)]
        [DefaultValue(typeof(Unit), "")]
        public virtual Unit ImagePaddingTop
        {
            get { return _iamgePaddingTop; }
            set { _iamgePaddingTop = value; }
        }

        /// <summary>
        /// The image padding left
        /// </summary>
        [Category("Appearance")]
        [Layout(LayoutType.Appearance)]
        [DefaultValue(typeof(Unit), "")]
        public virtual Unit ImagePaddingLeft
        {
            get { return _imagePaddingLeft; }
            set { _imagePaddingLeft = value; }
        }

        /// <summary>
        /// The image padding right
        /// </summary>
        [Category("Appearance")]
        [Layout(LayoutType.Appearance)]
        [DefaultValue(typeof(Unit), "")]
        public virtual Unit ImagePaddingRight
        {
            get { return _imagePaddingRight; }
            set { _imagePaddingRight = value; }
        }

		/// <summary>
		/// Write an specific attribute to an HTML tag using an specific HtmlTextWriter object.
		/// </summary>
		protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            // CssClass is changed only while the base class writes attributes, then restored. This
            // keeps the stored value from collecting the prefix on every render. Example: CssClass
            // "big" renders class="C1PickerItem big", and an empty CssClass renders
            // class="C1PickerItem".
            string oldStyle = CssClass;
            string style = "C1PickerItem";
            if (!string.IsNullOrEmpty(oldStyle))
            {
                style += " " + oldStyle;
            }
            CssClass = style;
            // This is queued before the base call so it lands on the same opening tag that the
            // base render writes.
            writer.AddAttribute("value", Value);
            base.AddAttributesToRender(writer);
            CssClass = oldStyle;
		}
        /// <summary>
        /// Renders the control to the specified HTML writer.
        /// </summary>
        /// <param name="writer">The System.Web.UI.HtmlTextWriter object that receives the control content.</param>
        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);
        }

        /// <summary>
        /// Renders the HTML opening tag of the control to the specified writer.
        /// </summary>
        /// <param name="writer">The System.Web.UI.HtmlTextWriter that represents the output stream to render HTML content on the client.</param>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            // The image goes before or after the text depending on ImagePosition. A position other
            // than Left or Right renders no image.
            if (ImagePosition == ImagePosition.Left)
            {
                RenderImage(writer);
            }
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1TextNode");
            writer.RenderBeginTag(HtmlTextWriterTag.Span);
            string text = Text;
            // TextFormat gets Text as argument {0}. For example, format "Item {0}" with Text "A"
            // gives "Item A". A malformed format throws FormatException. An item without a picker
            // renders its raw Text.
            if (_picker != null && !string.IsNullOrEmpty(_picker.TextFormat))
            {
                text = String.Format(_picker.TextFormat, text);
            }
            // Encoding happens after formatting, so markup from either Text or TextFormat shows as
            // literal text.
            writer.Write(System.Web.HttpUtility.HtmlEncode(text));
            writer.RenderEndTag();

            if (ImagePosition == ImagePosition.Right)
            {
                RenderImage(writer);
            }
        }
        private void RenderImage(HtmlTextWriter writer)
        {
            // An empty ImageUrl means no img element is written at all.
            if (!String.IsNullOrEmpty(ImageUrl))
            {
                string url = this.ImageUrl;
                // This needs _picker, which is set only by SetIndexedProperties when the item is
                // inserted into a collection. Without a picker, this dereference throws
                // NullReferenceException.
                var absolutePath = this._picker.Owner.ResolveClientUrlInternal(url);
                writer.AddAttribute(HtmlTextWriterAttribute.Src, absolutePath);
                // Example: ImagePosition.Left gives class="C1Image C1LeftImage".
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1Image " + C1.Web.iPhone.C1PickerView.C1PickerItem.GetImageCSSClass(this.ImagePosition, url));
                writer.AddAttribute(HtmlTextWriterAttribute.Alt, "IMG");
                writer.AddAttribute(HtmlTextWriterAttribute.Align, "middle");

                // The paddings are written as CSS margins. Empty Units are skipped so that no
                // blank style entries are emitted.
                if (!this.ImagePaddingTop.IsEmpty)
                {
                    writer.AddStyleAttribute(HtmlTextWriterStyle.MarginTop, this.ImagePaddingTop.ToString());
                }

                if (!this.ImagePaddingLeft.IsEmpty)
                {
                    writer.AddStyleAttribute(HtmlTextWriterStyle.MarginLeft, this.ImagePaddingLeft.ToString());
                }

                if (!this.ImagePaddingRight.IsEmpty)
                {
                    writer.AddStyleAttribute(HtmlTextWriterStyle.MarginRight, this.ImagePaddingRight.ToString());
                }

                // Width and height are written as HTML attributes, not as style.
                if (!this.ImageWidth.IsEmpty)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Width, this.ImageWidth.ToString());
                }

                if (!this.ImageHeight.IsEmpty)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Height, this.ImageHeight.ToString());
                }

                // All attributes must be queued before RenderBeginTag, which writes them onto the
                // img tag.
                if (!this.Enabled)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
                }
                writer.RenderBeginTag(HtmlTextWriterTag.Img);
                writer.RenderEndTag();
            }
        }
        /// <summary>
        /// Every position other than Right maps to C1LeftImage.
        /// </summary>
        internal static string GetImageCSSClass(ImagePosition pos, string noUrl)
        {
            switch (pos)
            {
                case ImagePosition.Left:
                    {
                        return "C1LeftImage";
                    }
                case ImagePosition.Right:
                    {
                        return "C1RightImage";
                    }
                default:
                    {
                        return "C1LeftImage";
                    }
            }
        }
        /// <summary>
        /// The collections' Insert calls this before the item is stored. The index is the position
        /// requested at that time.
        /// </summary>
        internal void SetIndexedProperties(C1Picker _owner, int index)
        {
            _picker = _owner;
            _index = index;
        }
	}

    /// <summary>
    /// Represents C1PickerItemCollection which contain C1PickerItem in C1PickerView.
    /// </summary>
    public class C1PickerItemCollection : C1ObservableItemCollection<
			C1Picker,
			C1PickerItem
		>,IJsonEmptiable
    {
        /// <summary>
        /// Initializes a new instance owned by the specified C1Picker.
        /// </summary>
        /// <param name="owner">The C1Picker which owns the collection.</param>
        public C1PickerItemCollection(C1Picker owner)
            : base(owner)
        {

        }

        /// <summary>
        /// Remove all picker item objects stored in the collection.
        /// </summary>
        public void Clear()
        {
            this.ClearItems();
        }

        /// <summary>
        /// Adds the specified picker item object to the collection.
        /// </summary>
        /// <param name="child">New C1PickerItem object to be added.</param>
        public void Add(C1PickerItem child)
        {
            // Null children are skipped; anything else is appended at the current Count.
            if (child != null)
                this.Insert(this.Count, child);
        }

        /// <summary>
        /// Inserts the picker item into the specified index, and the item who has this index will be set the very next to current one. 
        /// </summary>
        /// <param name="index">Reference index whether the current will be inserted.</param>
        /// <param name="child">New C1PickerItem object to be added.</param>
        public void Insert(int index, C1PickerItem child)
        {
            // Only the new child's owner and index are set. Items after the insertion point keep
            // their stored index.
            child.SetIndexedProperties(this.Owner,index);
            // On an empty collection the child always goes to position 0, whatever index was
            // passed.
            if (Count == 0)
            {
                InsertItem(0, child);
            }
            else
            {
                InsertItem(index, child);
            }
        }

        /// <summary>
        /// Remove the object of specified picker item.
        /// </summary>
        /// <param name="child">C1PickerItem object to be removed.</param>
        public void Remove(C1PickerItem child)
        {
            // A child not in the collection gives -1, and RemoveItem throws
            // ArgumentOutOfRangeException on it.
            RemoveAt(IndexOf(child));
        }

        /// <summary>
        /// Remove the object who's index is eqauls the specified index.
        /// </summary>
        /// <param name="index">Index of picker item that will be removed.</param>
        public void RemoveAt(int index)
        {
            RemoveItem(index);
        }
        /// <summary>
        /// Indicates whether the collection has zero items.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return Count <= 0;
            }
        }
    }
}
