using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using C1.Web.iPhone;
using System.Collections;

namespace C1.Web.iPhone.C1MultiView
{
	/// <summary>
	/// Represents a PageView inside of a <see cref="C1.Web.iPhone.C1MultiView"/> control.
	/// </summary>
	[ParseChildren(false)]
	[PersistChildren(true)]
	[ToolboxItem(false)]
	public class C1View : ContentPanel
	{
		/// <summary>
		/// Scrollbars are off by default. Markup or code applied after construction can still
		/// change this.
		/// </summary>
		public C1View()
		{
			this.ScrollBars = ScrollBars.None;
		}

		#region Public properties

		/// <summary>
		/// Index and Selected dereference this without a null check, so they need Owner assigned
		/// first.
		/// </summary>
		protected internal C1MultiView Owner
		{
			get { return _pageView; }
			set { _pageView = value; }
		}
		#endregion

		#region Private fields

		private C1MultiView _pageView;
		#endregion

		#region Internal methods

		internal int Index
		{
			// Returns -1 when this view is not in the owner's Views.
			get { return _pageView.Views.IndexOf(this); ; }
		}

		internal bool Selected
		{
			get
			{
				// A hidden view is never reported as selected, even when its index matches
				// SelectedIndex.
				if (this.Visible == false)
					return false;
				return this.Index == _pageView.SelectedIndex;
			}
		}
		#endregion
		#region Overrides of WebControl and ContentPanel
		/// <summary>
		/// Gets the width of the content area.
		/// </summary>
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
		/// Gets the height of the content area.
		/// </summary>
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

		/// <summary>
		/// Gets a value indicating whether themes apply to this control.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override bool EnableTheming
		{
			get
			{
				return base.EnableTheming;
			}
			set
			{
				base.EnableTheming = value;
			}
		}

		/// <summary>
		/// Gets or sets the caption for a grouping control.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override string GroupingText
		{
			get
			{
				return base.GroupingText;
			}
			set
			{
				base.GroupingText = value;
			}
		}
		#endregion

		/// <summary>
		/// Gets or sets the text associated with this view.
		/// </summary>
		[DefaultValue("")]
		[Localizable(true)]
		[Description("Gets or sets the text associated with this view.")]
		[Category("Appearance")]
		[Json(true, true, "")]
		[Layout(LayoutType.Appearance)]
		public string Text
		{
			get
			{
				object text = ViewState["Text"];
				return text == null ? string.Empty : (string)text;
			}
			set
			{
				ViewState["Text"] = value;
			}
		}

		/// <summary>
		/// Gets or sets the value associated with this view.
		/// </summary>
		[DefaultValue("")]
		[Localizable(true)]
		[Description("Gets or sets the value associated with this view.")]
		[Category("Appearance")]
		[Json(true, true, "")]
		[Layout(LayoutType.Appearance)]
		public string Value
		{
			get
			{
				object text = ViewState["Value"];
				return text == null ? string.Empty : (string)text;
			}
			set
			{
				ViewState["Value"] = value;
			}
		}



		#region Overrides of WebControl
		protected override void Render(HtmlTextWriter htmlTextWriter)
		{
			HtmlTextWriterWrapper htmlWriter = new HtmlTextWriterWrapper(htmlTextWriter);

			htmlWriter.writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1Page");

			// In BlackBerry mode the tag is written directly with only the class and height. Id,
			// style and other attributes from AddAttributesToRender are not emitted. Otherwise
			// RenderBeginTag adds them alongside the queued class.
			if (Common.IsBlackBerryMode)
			{
				Unit pageHeight = this.Height;
				if (!pageHeight.IsEmpty)
				{
					htmlWriter.writer.AddStyleAttribute("height", this.Height.ToString());
				}
				htmlWriter.writer.RenderBeginTag(this.TagKey);
			}
			else
			{
				this.RenderBeginTag(htmlWriter.writer);
			}


			this.RenderContents(htmlWriter.writer);

			if (Common.IsBlackBerryMode)
			{
				htmlWriter.writer.RenderEndTag();
			}
			else
			{
				this.RenderEndTag(htmlWriter.writer);
			}

		}
		#endregion

		#region ** internal methods
		/// <summary>
		/// Per-view entries from posted JSON reach this method and are accepted without effect.
		/// </summary>
		internal void LoadControlState(Hashtable jData)
		{
		}
		#endregion ** internal methods
    }
}
