using System;
using System.Web.UI.WebControls;

namespace C1.Web.iPhone.C1NavigationList
{
	/// <summary>
	/// Default settings for items in any C1NavigationList.
	/// </summary>
	[System.Serializable]
	[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public class C1NavigationListItemSettings : C1BaseStateManager
	{
		/// <summary>
		/// Owning list, kept for the lifetime of these settings.
		/// </summary>
		private C1NavigationList _owner;
		internal C1NavigationListItemSettings( C1NavigationList owner )
		{
			_owner = owner;
			// Track changes from the start, so values set after construction are written to view
			// state and survive postback.
			TrackViewState();
		}

		/// <summary>
		/// Gets or sets the default height for the items
		/// </summary>
		[System.ComponentModel.DefaultValue( typeof( Unit ), "" )]
		[System.ComponentModel.RefreshProperties( System.ComponentModel.RefreshProperties.All )]
		[System.ComponentModel.Category( "Layout" )]
		[System.ComponentModel.NotifyParentProperty( true )]
		[System.ComponentModel.Description( "Gets or sets the default height for the items." )]
		[Json( true, true, "" )]
		[Layout( LayoutType.Appearance )]
		public virtual Unit Height
		{
			// A missing view state entry means "not set"; Unit.Empty then tells the renderer to
			// use its own default height.
			get
			{
				// Entries are stored boxed, so the cast below must match the type the setter
				// wrote.
				Object objRes = this.ViewState[ "Height" ];
				if ( objRes != null )
					return ( (Unit) objRes );

				return ( Unit.Empty );
			}
			set
			{
				// Assigning Unit.Empty still stores an entry, but the getter returns the same
				// value as when nothing is stored.
				this.ViewState[ "Height" ] = value;
			}
		}

		/// <summary>
		/// Gets or sets the URL path to the image that is displayed next 
		/// to the text in the menu item.
		/// </summary>
		[System.ComponentModel.DefaultValue( "" )]
		[System.ComponentModel.Editor( typeof( System.Web.UI.Design.ImageUrlEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		[System.Web.UI.UrlProperty]
		[System.ComponentModel.NotifyParentProperty( true )]
		[System.ComponentModel.Category( "Appearance" )]
		[System.ComponentModel.RefreshProperties( System.ComponentModel.RefreshProperties.All )]
		[System.ComponentModel.Description( "Gets or sets the URL path to the image that is displayed next to the text in the menu item." )]
		[Json( true, true, "" )]
		[Layout( LayoutType.Appearance )]
		public string ImageUrl
		{
			// An empty string means no image; the DefaultValue attribute above must stay equal to
			// this fallback, or the designer will persist the value needlessly.
			get
			{
				Object objRes = this.ViewState[ "ImageUrl" ];
				if ( objRes != null )
					return ( (string) objRes );

				return ( "" );
			}
			set
			{
				this.ViewState[ "ImageUrl" ] = value;
			}
		}

		/// <summary>
		/// Gets or sets which side, left or right, the image will be rendered from the menu item
		/// </summary>
		[System.ComponentModel.DefaultValue( ImagePosition.Auto )]
		[System.ComponentModel.RefreshProperties( System.ComponentModel.RefreshProperties.All )]
		[System.ComponentModel.Category( "Appearance" )]
		[System.ComponentModel.NotifyParentProperty( true )]
		[System.ComponentModel.Description( "Gets or sets which side, left or right, the image will be rendered from the menu item." )]
		[Json( true, true, ImagePosition.Auto )]
		[Layout( LayoutType.Appearance )]
		public ImagePosition ImagePosition
		{
			// Auto is the fallback when nothing is stored and must match the DefaultValue
			// attribute.
			get
			{
				Object objRes = this.ViewState[ "ImagePosition" ];
				if ( objRes != null )
					return ( (ImagePosition) objRes );

				return ( ImagePosition.Auto );
			}
			set
			{
				this.ViewState[ "ImagePosition" ] = value;
			}
		}

		/// <summary>
		/// Gets or sets the image top padding value. If empty then 9px will be used.
		/// </summary>
		[System.ComponentModel.DefaultValue( typeof( Unit ), "" )]
		[System.ComponentModel.RefreshProperties( System.ComponentModel.RefreshProperties.All )]
		[System.ComponentModel.NotifyParentProperty( true )]
		[System.ComponentModel.Description( "Gets or sets the image top padding value. If empty then 9px will be used." )]
		[Json( true, true, "" )]
		[Layout( LayoutType.Appearance )]
		public virtual Unit ImagePaddingTop
		{
			// Empty means the renderer picks the top padding, 9px according to the description.
			get
			{
				Object objRes = this.ViewState[ "ImagePaddingTop" ];
				if ( objRes != null )
					return ( (Unit) objRes );

				return ( Unit.Empty );
			}
			set
			{
				this.ViewState[ "ImagePaddingTop" ] = value;
			}
		}

		/// <summary>
		/// Gets or sets the image left padding value. If empty then 5px will be used.
		/// </summary>
		[System.ComponentModel.DefaultValue( typeof( Unit ), "" )]
		[System.ComponentModel.RefreshProperties( System.ComponentModel.RefreshProperties.All )]
		[System.ComponentModel.NotifyParentProperty( true )]
		[System.ComponentModel.Description( "Gets or sets the image left padding value. If empty then 5px will be used." )]
		[Json( true, true, "" )]
		[Layout( LayoutType.Appearance )]
		public virtual Unit ImagePaddingLeft
		{
			// Empty means the renderer picks the left padding, 5px according to the description.
			get
			{
				Object objRes = this.ViewState[ "ImagePaddingLeft" ];
				if ( objRes != null )
					return ( (Unit) objRes );

				return ( Unit.Empty );
			}
			set
			{
				this.ViewState[ "ImagePaddingLeft" ] = value;
			}
		}

		/// <summary>
		/// Gets or sets the fixed width of the image.
		/// </summary>
		[System.ComponentModel.DefaultValue( typeof( Unit ), "" )]
		[System.ComponentModel.RefreshProperties( System.ComponentModel.RefreshProperties.All )]
		[System.ComponentModel.NotifyParentProperty( true )]
		[System.ComponentModel.Description( "Gets or sets the fixed width of the image." )]
		[Json( true, true, "" )]
		[Layout( LayoutType.Appearance )]
		public virtual Unit ImageWidth
		{
			// Empty leaves the image at its natural width.
			get
			{
				Object objRes = this.ViewState[ "ImageWidth" ];
				if ( objRes != null )
					return ( (Unit) objRes );

				return ( Unit.Empty );
			}
			set
			{
				this.ViewState[ "ImageWidth" ] = value;
			}
		}

		/// <summary>
		/// Gets or sets the fixed height of the image.
		/// </summary>
		[System.ComponentModel.DefaultValue( typeof( Unit ), "" )]
		[System.ComponentModel.RefreshProperties( System.ComponentModel.RefreshProperties.All )]
		[System.ComponentModel.NotifyParentProperty( true )]
		[System.ComponentModel.Description( "Gets or sets the fixed height of the image." )]
		[Json( true, true, "" )]
		[Layout( LayoutType.Appearance )]
		public virtual Unit ImageHeight
		{
			// Empty leaves the image at its natural height.
			get
			{
				Object objRes = this.ViewState[ "ImageHeight" ];
				if ( objRes != null )
					return ( (Unit) objRes );

				return ( Unit.Empty );
			}
			set
			{
				this.ViewState[ "ImageHeight" ] = value;
			}
		}

		/// <summary>
		/// Gets or sets the URL path to the detail image.
		/// </summary>
		[System.ComponentModel.DefaultValue( "res:detail_arrow.png" )]
		[System.ComponentModel.Editor( typeof( System.Web.UI.Design.ImageUrlEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		[System.Web.UI.UrlProperty]
		[System.ComponentModel.NotifyParentProperty( true )]
		[System.ComponentModel.Category( "Appearance" )]
		[System.ComponentModel.RefreshProperties( System.ComponentModel.RefreshProperties.All )]
		[System.ComponentModel.Description( "Gets or sets the URL path to the detail image." )]
		[Json( true, true, "" )]
		[Layout( LayoutType.Appearance )]
		public string DetailImageUrl
		{
			// The "res:" prefix marks a built-in resource image; keep this fallback equal to the
			// DefaultValue attribute.
			get
			{
				Object objRes = this.ViewState[ "DetailImageUrl" ];
				if ( objRes != null )
					return ( (string) objRes );

				// Returned until a value is set, so a detail arrow is shown by default.
				return ( "res:detail_arrow.png" );
			}
			set
			{
				this.ViewState[ "DetailImageUrl" ] = value;
			}
		}

		/// <summary>
		/// Gets or sets the URL path to the detail image that will be 
		/// shown when item is touched.
		/// </summary>
		[System.ComponentModel.DefaultValue( "res:detail_arrow_active.png" )]
		[System.ComponentModel.Editor( typeof( System.Web.UI.Design.ImageUrlEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		[System.Web.UI.UrlProperty]
		[System.ComponentModel.NotifyParentProperty( true )]
		[System.ComponentModel.Category( "Appearance" )]
		[System.ComponentModel.RefreshProperties( System.ComponentModel.RefreshProperties.All )]
		[System.ComponentModel.Description( "Gets or sets the URL path to the detail image that will be shown when item is touched." )]
		[Json( true, true, "" )]
		[Layout( LayoutType.Appearance )]
		public string DetailActiveImageUrl
		{
			// Fallback must stay equal to the DefaultValue attribute for the same reason as
			// DetailImageUrl.
			get
			{
				Object objRes = this.ViewState[ "DetailActiveImageUrl" ];
				if ( objRes != null )
					return ( (string) objRes );

				return ( "res:detail_arrow_active.png" );
			}
			set
			{
				this.ViewState[ "DetailActiveImageUrl" ] = value;
			}
		}

		/// <summary>
		/// Gets or sets the URL path to the spinner image that will be 
		/// shown instead of detail image when item is loading its content.
		/// </summary>
		[System.ComponentModel.DefaultValue( "res:detail_spinner.png" )]
		[System.ComponentModel.Editor( typeof( System.Web.UI.Design.ImageUrlEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		[System.Web.UI.UrlProperty]
		[System.ComponentModel.NotifyParentProperty( true )]
		[System.ComponentModel.Category( "Appearance" )]
		[System.ComponentModel.RefreshProperties( System.ComponentModel.RefreshProperties.All )]
		[System.ComponentModel.Description( "Gets or sets the URL path to the spinner image that will be shown instead of detail image when item is loading its content." )]
		[Json( true, true, "" )]
		[Layout( LayoutType.Appearance )]
		public string DetailSpinnerImageUrl
		{
			// Shown in place of the detail image while content loads; the fallback mirrors the
			// DefaultValue attribute.
			get
			{
				Object objRes = this.ViewState[ "DetailSpinnerImageUrl" ];
				if ( objRes != null )
					return ( (string) objRes );

				return ( "res:detail_spinner.png" );
			}
			set
			{
				this.ViewState[ "DetailSpinnerImageUrl" ] = value;
			}
		}

		/// <summary>
		/// Determines detail image visibility.
		/// </summary>
		[Json( true, true, DetailImageVisibility.Auto )]
		[System.ComponentModel.DefaultValue( DetailImageVisibility.Auto )]
		[System.ComponentModel.RefreshProperties( System.ComponentModel.RefreshProperties.All )]
		[System.ComponentModel.Category( "Behavior" )]
		[System.ComponentModel.NotifyParentProperty( true )]
		[System.ComponentModel.Description( "Determines detail image visibility." )]
		[Layout( LayoutType.Behavior )]
		public DetailImageVisibility DetailImageVisibility
		{
			// Auto is returned when unset and must match both DefaultValue and Json defaults.
			get
			{
				Object objRes = this.ViewState[ "DetailImageVisibility" ];
				if ( objRes != null )
					return ( (DetailImageVisibility) objRes );

				return ( DetailImageVisibility.Auto );
			}
			set
			{
				this.ViewState[ "DetailImageVisibility" ] = value;
			}
		}

		/// <summary>
		/// Gets or sets the detail image top padding value. If empty then 9px will be used.
		/// </summary>
		[System.ComponentModel.DefaultValue( typeof( Unit ), "" )]
		[System.ComponentModel.RefreshProperties( System.ComponentModel.RefreshProperties.All )]
		[System.ComponentModel.NotifyParentProperty( true )]
		[System.ComponentModel.Description( "Gets or sets the detail image top padding value. If empty then 9px will be used." )]
		[Json( true, true, "" )]
		[Layout( LayoutType.Appearance )]
		public virtual Unit DetailImagePaddingTop
		{
			// Empty means the renderer picks the top padding, 9px according to the description.
			get
			{
				Object objRes = this.ViewState[ "DetailImagePaddingTop" ];
				if ( objRes != null )
					return ( (Unit) objRes );

				return ( Unit.Empty );
			}
			set
			{
				this.ViewState[ "DetailImagePaddingTop" ] = value;
			}
		}

		/// <summary>
		/// Gets or sets the detail image right padding value. If empty then 5px will be used.
		/// </summary>
		[System.ComponentModel.DefaultValue( typeof( Unit ), "" )]
		[System.ComponentModel.RefreshProperties( System.ComponentModel.RefreshProperties.All )]
		[System.ComponentModel.NotifyParentProperty( true )]
		[System.ComponentModel.Description( "Gets or sets the detail image right padding value. If empty then 5px will be used." )]
		[Json( true, true, "" )]
		[Layout( LayoutType.Appearance )]
		public virtual Unit DetailImagePaddingRight
		{
			// Empty means the renderer picks the right padding, 5px according to the description.
			get
			{
				Object objRes = this.ViewState[ "DetailImagePaddingRight" ];
				if ( objRes != null )
					return ( (Unit) objRes );

				return ( Unit.Empty );
			}
			set
			{
				this.ViewState[ "DetailImagePaddingRight" ] = value;
			}
		}

		/// <summary>
		/// Gets or sets the fixed width of the detail image.
		/// </summary>
		[System.ComponentModel.DefaultValue( typeof( Unit ), "" )]
		[System.ComponentModel.RefreshProperties( System.ComponentModel.RefreshProperties.All )]
		[System.ComponentModel.NotifyParentProperty( true )]
		[System.ComponentModel.Description( "Gets or sets the fixed width of the detail image." )]
		[Json( true, true, "" )]
		[Layout( LayoutType.Appearance )]
		public virtual Unit DetailImageWidth
		{
			// Empty leaves the detail image at its natural width.
			get
			{
				Object objRes = this.ViewState[ "DetailImageWidth" ];
				if ( objRes != null )
					return ( (Unit) objRes );

				return ( Unit.Empty );
			}
			set
			{
				this.ViewState[ "DetailImageWidth" ] = value;
			}
		}

		/// <summary>
		/// Gets or sets the fixed height of the detail image.
		/// </summary>
		[System.ComponentModel.DefaultValue( typeof( Unit ), "" )]
		[System.ComponentModel.RefreshProperties( System.ComponentModel.RefreshProperties.All )]
		[System.ComponentModel.NotifyParentProperty( true )]
		[System.ComponentModel.Description( "Gets or sets the fixed height of the detail image." )]
		[Json( true, true, "" )]
		[Layout( LayoutType.Appearance )]
		public virtual Unit DetailImageHeight
		{
			// Empty leaves the detail image at its natural height.
			get
			{
				Object objRes = this.ViewState[ "DetailImageHeight" ];
				if ( objRes != null )
					return ( (Unit) objRes );

				return ( Unit.Empty );
			}
			set
			{
				this.ViewState[ "DetailImageHeight" ] = value;
			}
		}
	}
}
