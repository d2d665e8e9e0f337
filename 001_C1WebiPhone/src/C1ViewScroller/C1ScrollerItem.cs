using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;

using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System;
using System.Web;
using System.Web.UI.Design;

namespace C1.Web.iPhone.C1ViewScroller
{
	/// <summary>
    /// Represents an item that is either a C1ViewScroller item.
	/// </summary>
	[DefaultProperty("Text")]
	[ToolboxItem(false)]
    public class C1ScrollerItem : IPhoneElement
	{
        private C1ViewScroller _owner;

		/// <summary>
        /// Initialize a new instance of the C1ScrollerItem class.
		/// </summary>
		public C1ScrollerItem(): base(HtmlTextWriterTag.Div)
		{
		}

		/// <summary>
		/// Initializes a new instance of the C1ScrollerItem class, using the specified 
		/// text.
		/// </summary>
        /// <param name="text">A string that identifies the text that will be displayed when the C1ScrollerItem is rendered on a client browser.</param>
        public C1ScrollerItem(string text)
            : this()
		{
			Text = text;
		}

		/// <summary>
        /// Initializes a new instance of the C1ScrollerItem class, using the specified 
		/// text and C1ScrollerItem offset.
		/// </summary>
        /// <param name="text">A string that identifies the text that will be displayed when the C1ScrollerItem is rendered on a client browser.</param>
        /// <param name="offset">A integer that identifies the C1ScrollerItem top offset..</param>
        public C1ScrollerItem(string text, int offset)
            : this()
		{
			Text = text;
			TopOffset = offset;
		}

		private string _text = "";
		/// <summary>
        /// Gets or sets the text for a C1ScrollerItem control.
		/// </summary>
        /// <value>The text for the C1ScrollerItem control. The default is an empty string ("").</value>
		[Json(true, true, "")]
		[Category("Appearance")]
		[LayoutAttribute(LayoutType.Appearance)]
		public virtual string Text 
		{
			get 
			{ 
				return _text;
			}
			set
			{
				_text = value;
			}
		}

		private string _imageUrl = "";
		/// <summary>
        /// Gets or sets the URL path to the image that will be shown instead of text.
		/// </summary>
		[System.Web.UI.UrlProperty]
		[DefaultValue("")]
		[Json(true)]
		[Editor(typeof(ImageUrlEditor), typeof(UITypeEditor))]
		[Category("Appearance")]
        [Description("Gets or sets the URL path to the image that will be shown instead of text.")]
		[LayoutAttribute(LayoutType.Appearance)]
        public string ImageUrl
		{
			get 
			{ 
				return _imageUrl;
			}
			set 
			{
				// Null is stored as an empty string, which lets later code check only for
				// emptiness.
				if (value == null) value = "";
				_imageUrl = value;
			}
		}

		private int _topOffset = 0;
		/// <summary>
        /// Gets or sets the value which will be used to set the top position of the scrollable element (given by property ScrollTargetId of the C1ViewScroller).
		/// </summary>
        [Description("Gets or sets the value which will be used to set the top position of the scrollable element (given by property ScrollTargetId of the C1ViewScroller).")]
		[DefaultValue(0)]
		[Json(true, true, 0)]
		[Category("Appearance")]
		[LayoutAttribute(LayoutType.Appearance)]
		public virtual int TopOffset
		{
			get
			{
				return _topOffset;
			}
			set
			{
				_topOffset = value;
			}
		}

		private int _leftOffset = 0;
        /// <summary>
        /// Gets or sets the value which will be used to set the left position of the scrollable element (given by property ScrollTargetId of the C1ViewScroller).
        /// </summary>
        [Description("Gets or sets the value which will be used to set the left position of the scrollable element (given by property ScrollTargetId of the C1ViewScroller).")]
		[DefaultValue(0)]
		[Json(true, true, 0)]
		[Category("Appearance")]
		[LayoutAttribute(LayoutType.Appearance)]
		public virtual int LeftOffset
		{
			get
			{
				return _leftOffset;
			}
			set
			{
				_leftOffset = value;
			}
		}

		private string _scrollToId = "";
        /// <summary>
        /// Gets or sets the client id of the element that will be used as top offset when finger is over letter..
        /// </summary>
        [Description("Gets or sets the client id of the element that will be used as top offset when finger is over letter..")]
		[DefaultValue(0)]
		[Json(true, true, "")]
		[Category("Appearance")]
		[LayoutAttribute(LayoutType.Appearance)]
		public virtual string ScrollToId
		{
			get
			{
				// The getter resolves the id to a client id on every read, so the value read back
				// can differ from the value that was set.
				return findScrollableElement(_scrollToId);
			}
			set
			{
				_scrollToId = value;
			}
		}
		/// <summary>
		/// When the owner's scroll target is a C1NavigationList, the id is matched against list
		/// items. Otherwise it is looked up among all controls on the page. If nothing matches, the
		/// raw id is returned unchanged, so the client receives whatever was entered.
		/// </summary>
		private string findScrollableElement(string id)
        {
            if (string.IsNullOrEmpty(id)) return id;
            // At design time, and before the item is attached to an owner, there is no page to
            // search, so the stored id is returned as is.
            if (IsDesignMode) return id;
            if (_owner == null) return id;

            System.Web.UI.Control container = _owner.FindControlByProperty(_owner.Page.Controls, _owner.ScrollTargetId);
            if (container != null && container is Web.iPhone.C1NavigationList.C1NavigationList)
            {
                Web.iPhone.C1NavigationList.C1NavigationListItem item =
                    ((Web.iPhone.C1NavigationList.C1NavigationList)container).FindItemByID(id);
                if (item != null)
                    return item.ClientID;
            }
            else
            {
                System.Web.UI.Control control =
                    _owner.FindControlByProperty(_owner.Page.Controls, id);
                if (control != null)
                {
                    return control.ClientID;
                }
            }
            return id;
        }
        /// <summary>
        /// Gets C1ScrollerItem index in which it is stored.
        /// </summary>
        public int Index
        {
            get
            {
                // An item that is not attached to a scroller reports -1.
                if (_owner != null)
                {
                    return _owner.Items.IndexOf(this);
                }
                return -1;
            }
        }

        #region Control
        /// <summary>
        /// Outputs C1ScrollerItem markup to the specified writer object.
        /// </summary>
        /// <param name="writer">The object that receives the control content.</param>
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            // The user's CssClass follows "C1ScrollerItem" and is restored once the attributes
            // have been written.
            string cssClass = CssClass;

            string myClass = "C1ScrollerItem";

            if (!String.IsNullOrEmpty(cssClass))
            {
                myClass = myClass + " " + cssClass;
            }
            CssClass = myClass;
            // These attributes carry the scroll target to client script. ScrollToId is resolved to
            // a client id at this point.
            writer.AddAttribute("c1_topoffset", TopOffset.ToString());
            writer.AddAttribute("c1_leftoffset", LeftOffset.ToString());
            writer.AddAttribute("c1_scrolltoid", ScrollToId);

            base.AddAttributesToRender(writer);
            CssClass = cssClass;
        }

        /// <summary>
        /// Outputs C1ScrollerItem markup to the specified writer object.
        /// </summary>
        /// <param name="writer">The object that receives the control content.</param>
        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);
        }

        /// <summary>
        /// Outputs content of the C1ScrollerItem to the specified writer object.
        /// </summary>
        /// <param name="writer">The object that receives the control content.</param>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            // The image is written before the text, so an item that has both shows the image
            // first.
            string img = ImageUrl;
            if (!string.IsNullOrEmpty(img))
            {

                writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1ImageNode");
                writer.RenderBeginTag(HtmlTextWriterTag.Div);

                // This step needs an owner. An item with an image that is rendered without an
                // attached scroller has no _owner to resolve its URL.
                string link = _owner.ResolveUrl(img);

                writer.AddAttribute(HtmlTextWriterAttribute.Src, link);
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1Image");
                writer.AddAttribute(HtmlTextWriterAttribute.Alt, "IMG");
                writer.AddAttribute(HtmlTextWriterAttribute.Align, "middle");

                writer.RenderBeginTag(HtmlTextWriterTag.Img);
                writer.RenderEndTag();

                writer.RenderEndTag();
            }

            if (!string.IsNullOrEmpty(Text))
            {

                writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1TextNode");
                writer.RenderBeginTag(HtmlTextWriterTag.Div);

                // The text is HTML-encoded, so markup in Text appears literally on the page.
                writer.Write(HttpUtility.HtmlEncode(Text));

                writer.RenderEndTag();
            }
        }
        #endregion

        internal void IAttachViewScroller(C1ViewScroller parent)
        {
            _owner = parent;
        }
    }
}
