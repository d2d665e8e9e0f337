using System.Collections.Generic;
using System.Web.UI;
using System.ComponentModel;
using System.Web.UI.WebControls;
using System.Drawing;
using System.Web.UI.HtmlControls;

namespace C1.Web.iPhone.C1NavigationList
{
	/// <summary>
	/// Text item of C1NavigationList control.
	/// </summary>
	[
	DefaultProperty(("Text")),
	ToolboxItem(false)
	]
	public class C1NavigationListTextItem : C1NavigationListItem
	{
		/// <summary>
		/// Create C1NavigationListItem instance.
		/// </summary>
		public C1NavigationListTextItem()
		{
		}

		/// <summary>
		/// Create C1NavigationListItem instance.
		/// </summary>
		/// <param name="text">Text displayed on the item.</param>
		public C1NavigationListTextItem(string text)
			: base(text)
		{
		}

		/// <summary>
		/// This property is not used and is not shown.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public override string DetailText
		{
			get
			{
				// The overrides in this class only forward to base; they exist to hide the
				// properties from the designer, property grid and IntelliSense for text items.
				return base.DetailText;
			}
			set
			{
				base.DetailText = value;
			}
		}



		/// <summary>
		/// This property is not used and is not shown.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public override Unit DetailImageHeight
		{
			get
			{
				return base.DetailImageHeight;
			}
			set
			{
				base.DetailImageHeight = value;
			}
		}


		/// <summary>
		/// This property is not used and is not shown.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public override Unit DetailImagePaddingRight
		{
			get
			{
				return base.DetailImagePaddingRight;
			}
			set
			{
				base.DetailImagePaddingRight = value;
			}
		}


		/// <summary>
		/// This property is not used and is not shown.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public override Unit DetailImagePaddingTop
		{
			get
			{
				return base.DetailImagePaddingTop;
			}
			set
			{
				base.DetailImagePaddingTop = value;
			}
		}


		/// <summary>
		/// This property is not used and is not shown.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public override Unit DetailImageWidth
		{
			get
			{
				return base.DetailImageWidth;
			}
			set
			{
				base.DetailImageWidth = value;
			}
		}


		/// <summary>
		/// This property is not used and is not shown.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public override DetailImageVisibility DetailImageVisibility
		{
			get
			{
				return base.DetailImageVisibility;
			}
			set
			{
				base.DetailImageVisibility = value;
			}
		}
		

		/// <summary>
		/// This property is not used and is not shown.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public override string DetailImageUrl
		{
			get
			{
				return base.DetailImageUrl;
			}
			set
			{
				base.DetailImageUrl = value;
			}
		}

		/// <summary>
		/// List item is never editable.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public override bool AllowEdit
		{
			get
			{
				return base.AllowEdit;
			}
			set
			{
				base.AllowEdit = value;
			}
		}

		/// <summary>
		/// This property is not used and is not shown.
		/// </summary>
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false)
		]
		public override C1NavigationListItemCollection Items
		{
			// The collection is still returned, but it is hidden from the designer and not
			// persisted for text items.
			get
			{
				return base.Items;
			}
		}

		/// <summary>
		/// This property is not supported by this type of item.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public override string TopText
		{
			get
			{
				// TopText and BottomText are hidden here but still stored and read through base.
				return base.TopText;
			}
			set
			{
				base.TopText = value;
			}
		}

		/// <summary>
		/// Bottom text displayed on the Footer of the listitem element.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public override string BottomText
		{
			get
			{
				return base.BottomText;
			}
			set
			{
				base.BottomText = value;
			}
		}

		/// <summary>
		/// Height of the image associated with the list item.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public override Unit ImageHeight
		{
			get
			{
				// The image size and padding overrides only hide their values; base still holds
				// and returns them.
				return base.ImageHeight;
			}
			set
			{
				base.ImageHeight = value;
			}
		}

		/// <summary>
		/// Width of the image associated with the list item.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public override Unit ImageWidth
		{
			get
			{
				return base.ImageWidth;
			}
			set
			{
				base.ImageWidth = value;
			}
		}

		/// <summary>
		/// Margin left of image in list item.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public override Unit ImagePaddingLeft
		{
			get
			{
				return base.ImagePaddingLeft;
			}
			set
			{
				base.ImagePaddingLeft = value;
			}
		}

		/// <summary>
		/// Margin top of image associated image of list item.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public override Unit ImagePaddingTop
		{
			get
			{
				return base.ImagePaddingTop;
			}
			set
			{
				base.ImagePaddingTop = value;
			}
		}

		/// <summary>
		/// Image url shown on the list element.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public override string ImageUrl
		{
			get
			{
				return base.ImageUrl;
			}
			set
			{
				base.ImageUrl = value;
			}
		}

		/// <summary>
		/// This property is not supported by this type of item.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public override C1.Web.iPhone.C1ViewPort.C1NavigationBarType ViewPortNavigationBarType
		{
			get
			{
				return base.ViewPortNavigationBarType;
			}
			set
			{
				base.ViewPortNavigationBarType = value;
			}
		}

		/// <summary>
		/// This property is not supported by this type of item.
		/// It is only available for normal items.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public override string ViewPortText
		{
			get
			{
				return base.ViewPortText;
			}
			set
			{
				base.ViewPortText = value;
			}
		}

		/// <summary>
		///  Determine css classes based on list items data.
		/// </summary>
		/// <returns>css classes for list items.</returns>
		protected override string DetermineListItemCssClasses()
		{
			// Adds "C1TextItem" after whatever the base class emits, with one separating space
			// when base is not empty.
			string cssClasses = base.DetermineListItemCssClasses();
			if (cssClasses != "") cssClasses += " ";
			cssClasses += "C1TextItem";
			return cssClasses;
		}

	}
}
