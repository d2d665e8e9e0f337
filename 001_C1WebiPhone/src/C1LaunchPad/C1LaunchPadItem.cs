using System;
using System.Web.UI;
using System.ComponentModel;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using System.Drawing.Design;
using System.Web.UI.HtmlControls;
using System.Web;
using System.Text.RegularExpressions;

namespace C1.Web.iPhone.C1LaunchPad
{
	/// <summary>
	/// Items within the C1LaunchPad.
	/// </summary>
	[ToolboxItem(false)]
	[DefaultProperty("Text")]
	public class C1LaunchPadItem :
		IPhoneElement,
		INamingContainer,
		IUrlResolutionService
	{
		/// <summary>
		/// Set by the item collection on insert; when null, URLs resolve against this item itself.
		/// </summary>
		private C1LaunchPad _owner;
		private string _navigateUrl = String.Empty;
		private string _imageUrl = String.Empty;

		/// <summary>
		/// Initializes a new instance of the <see cref="C1LaunchPadItem"/> class.
		/// </summary>
		public C1LaunchPadItem()
			: base(HtmlTextWriterTag.Div)
		{
		}

		#region ** public properties

		/// <summary>
		/// Gets or sets the image for the element.
		/// </summary>
		/// <value>The URL of an image. 
		/// The default value is an empty string ("").</value>
		[Bindable(true)]
		[Category("Behavior")]
		[Layout(LayoutType.Behavior)]
		[DefaultValue("")]
		[Json(true, true, "")]
		[Editor(typeof(ImageUrlEditor), typeof(UITypeEditor))]
		[UrlProperty]
		[Description("Gets or sets the URL to the image associated with this item. Default value is empty string.")]
		public virtual string ImageUrl
		{
			get
			{
				return _imageUrl;
			}
			set
			{
				_imageUrl = value;
			}
		}

		/// <summary>
		/// Gets or sets the URL to link to when the hyperlink is clicked in the item.
		/// </summary>
		/// <value>
		/// The URL to link to when the hyperlink is clicked in the element. 
		/// The default value is an empty string ("").
		/// </value>
		[Layout(LayoutType.Behavior)]
		[Bindable(true)]
		[Category("Behavior")]
		[DefaultValue("")]
		[Json(true, true, "")]
		[Description("Gets or sets the URL to link to when the hyperlink is clicked in the item. Default value is empty string.")]
		[UrlProperty]
		public virtual string NavigateUrl
		{
			get
			{
				return this._navigateUrl;
			}
			set
			{
				this._navigateUrl = value;
			}
		}

		/// <summary>
		/// Gets or sets a value that indicates whether the element is enabled.
		/// </summary>
		/// <value>
		///		<c>true</c> if the element is enabled; otherwise, <c>false</c>. The default is true.
		/// <br />
		///	Disble a UIElement to prevent it from responding to user interaction.
		/// </value>
		[Json(true, true, true)]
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
		#endregion

		#region ** overrides

		/// <summary>
		/// Gets or sets the status text of the launch pad item.
		/// </summary>
		/// <value>Text that will be shown in the right top corner of the launch pad item.</value>
		[DefaultValue("")]
		[Description("The status text that will be shown as tip in the right top corner of the launch pad item.")]
		[Bindable(true)]
		[Category("Appearance")]
		[Localizable(true)]
		[Layout(LayoutType.Appearance)]
		public string StatusText
		{
			get
			{
				object obj = this.ViewState["StatusText"];
				if (obj != null)
				{
					return (string)obj;
				}
				return string.Empty;
			}
			set
			{
				this.ViewState["StatusText"] = value;
			}
		}

		/// <summary>
		/// Gets or sets the text that is used as the caption for the item.
		/// </summary>
		/// <value>The item's text. The default value is an empty string.</value>
		[Category("Appearance")]
		[Bindable(true)]
		[Layout(LayoutType.Appearance)]
		[Description("The text that is used as the caption for the item. This text will be shown at the bottom of the launch pad item.")]
		[Localizable(true)]
		[DefaultValue("")]
		public string Text
		{
			get
			{
				object obj = this.ViewState["Text"];
				if (obj != null)
				{
					return (string)obj;
				}
				return string.Empty;
			}
			set
			{
				this.ViewState["Text"] = value;
			}
		}

		/// <summary>
		/// Creates the child controls in the control.
		/// </summary>
		protected override void CreateChildControls()
		{
			base.CreateChildControls();
		}

		private string EncodeExceptBr(string source)
		{
			string encoded = HttpUtility.HtmlEncode(source) ?? string.Empty;
			return Regex.Replace(encoded, "&lt;br\\s*/?&gt;", "<br />", RegexOptions.IgnoreCase);
		}

		/// <summary>
		/// Renders the control to the specified HTML writer.
		/// </summary>
		/// <param name="writer">The System.Web.UI.HtmlTextWriter object that receives the
		/// control content.</param>
		protected override void Render(System.Web.UI.HtmlTextWriter writer)
		{
			string origClassStr = this.CssClass;
			// The fixed classes are used for this render only; the original CssClass is restored
			// after, so they are not stored twice.
			this.CssClass = "C1LaunchPadItem C1Thumb " + origClassStr;
			base.Render(writer);
			this.CssClass = origClassStr;
		}

		/// <summary>
		/// Renders the contents of the item to the specified HTML writer.
		/// </summary>
		/// <param name="htmlTextWriter">The System.Web.UI.HtmlTextWriter object that receives the
		/// control content.</param>
		protected override void RenderContents(HtmlTextWriter htmlTextWriter)
		{
			HtmlTextWriterWrapper writer = new HtmlTextWriterWrapper(htmlTextWriter);

			if (Common.IsJavascriptDisabled)
			{
				// Without script, an item with a NavigateUrl is wrapped in a plain link; the same
				// condition closes it at the end, and the two checks must stay matched.
				if (!string.IsNullOrEmpty(this.NavigateUrl))
				{
					writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1Link");
					writer.AddAttribute(HtmlTextWriterAttribute.Href, this.ResolveClientUrlInternal(this.NavigateUrl));
					writer.RenderBeginTag(HtmlTextWriterTag.A);
				}
			}

			if (this.StatusText.Length > 0)
			{
				// Badges longer than one character widen with the text: width is 4 pixels per
				// character less one, padding is length plus one. For example "12" gives width
				// 7px, padding 3px and margin -2px.
				if (this.StatusText.Length > 1)
				{
					int width = this.StatusText.Length * 4;
					writer.AddStyleAttribute(HtmlTextWriterStyle.Width, string.Concat(width - 1, "px"));
					writer.AddStyleAttribute(HtmlTextWriterStyle.PaddingRight, string.Concat(this.StatusText.Length + 1, "px"));
				}
				writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1Status");
				writer.RenderBeginTag(HtmlTextWriterTag.Div);

				if (this.StatusText.Length > 1)
				{
					writer.AddStyleAttribute(HtmlTextWriterStyle.MarginLeft, string.Concat(-this.StatusText.Length, "px"));
				}
				writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1Text");
				writer.RenderBeginTag(HtmlTextWriterTag.Span);

				writer.Write(this.StatusText);

				writer.RenderEndTag();
				writer.RenderEndTag();
			}

			writer.AddAttribute(HtmlTextWriterAttribute.Title, this.Text);
			writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1ImageNode");
			writer.RenderBeginTag(HtmlTextWriterTag.Div);

			{
				writer.AddAttribute(HtmlTextWriterAttribute.Border, "none");
				writer.AddAttribute(HtmlTextWriterAttribute.Alt, this.Text);
				string imageUrl = "";
				if (!string.IsNullOrEmpty(this.ImageUrl))
				{
					// Unlike the NavigateUrl, the image URL goes through the control's own
					// ResolveClientUrl, so the owner's res: handling is not applied here.
					imageUrl = this.ResolveClientUrl(this.ImageUrl);
				}
				writer.AddAttribute(HtmlTextWriterAttribute.Src, imageUrl);
				writer.RenderBeginTag(HtmlTextWriterTag.Img);
				writer.RenderEndTag();
			}

			writer.RenderEndTag();

			writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1Caption");
			writer.RenderBeginTag(HtmlTextWriterTag.Span);
			writer.Write(this.EncodeExceptBr(this.Text));
			writer.RenderEndTag();

			if (Common.IsJavascriptDisabled)
			{
				if (!string.IsNullOrEmpty(this.NavigateUrl))
				{
					writer.RenderEndTag();
				}
			}
		}

		#endregion
		#region ** JSON
		string IUrlResolutionService.ResolveClientUrl(string relativeUrl)
		{
			return this.ResolveClientUrlInternal(relativeUrl);
		}

		internal string ResolveClientUrlInternal(string url)
		{
			// An owned item delegates so res: URLs map to the launch pad's embedded resources.
			if (this._owner != null)
			{
				return this._owner.ResolveClientUrlInternal(url);
			}
			return this.ResolveClientUrl(url);
		}

		internal void SetOwner(C1LaunchPad owner)
		{
			this._owner = owner;
		}
		#endregion
	}
}
