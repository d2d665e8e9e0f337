/*
 * Renders the list's levels as server controls. ContainerPanel and UpdatableContainerPanel wrap a
 * level's content in a panel classed by its path. SubList renders one level as a ul element and
 * registers itself with its owner on construction. It wraps validators in li elements and, after
 * the list, writes a hidden input that holds the JSON of ItemsStateJsonSerializableObject. That
 * JSON carries the owner's items and, under load-on-demand, the owner item itself.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace C1.Web.iPhone.C1NavigationList
{
	/// <summary>
	/// "List Item appearance" container
	/// </summary>
	public class ContainerPanel : Panel
	{
		private string	_path;

		public ContainerPanel( string path )
		{
			_path = path;
		}

		protected override void Render( HtmlTextWriter writer )
		{
			writer.AddAttribute( HtmlTextWriterAttribute.Class, "C1Container C1Container-" + _path );
			// With no HTTP context, or when JavaScript is disabled, display:block is written so
			// the container shows without client script.
			if ( System.Web.HttpContext.Current == null || Common.IsJavascriptDisabled )
			{
				writer.AddStyleAttribute( HtmlTextWriterStyle.Display, "block" );
			}
			base.Render( writer );
		}
	}

	/// <summary>
	/// List of choice items.
	/// </summary>
	public class SubList : WebControl, INamingContainer
	{
		private IC1NavigationListItemCollectionOwner		_itemsOwner;
		private C1NavigationList				_navList;
		
		public SubList( IC1NavigationListItemCollectionOwner itemsOwner, C1NavigationList navList ) : base( HtmlTextWriterTag.Ul )
		{
			// Registers this list on its owner: the C1NavigationList's SubList property or an
			// item's subList field. An owner of neither type makes the second cast null and throws
			// NullReferenceException.
			if ( itemsOwner is C1NavigationList )
				( itemsOwner as C1NavigationList ).SubList = this;
			else
				( itemsOwner as C1NavigationListItem ).subList = this;

			_itemsOwner = itemsOwner;
			_navList = navList;
			// The ID follows the owner's path; for example, path "0_2" gives "LevelContainer_0_2".
			base.ID = "LevelContainer_" + _itemsOwner.Path;
		}

		protected override void Render( HtmlTextWriter writer )
		{
			if ( System.Web.HttpContext.Current == null || Common.IsJavascriptDisabled )
			{
				writer.AddStyleAttribute( HtmlTextWriterStyle.Display, "block" );
			}
			writer.AddAttribute( HtmlTextWriterAttribute.Class, "C1List" );
			base.Render( writer );
			// The hidden input is written after base.Render, so it follows the closing ul; for
			// example, ClientID "Nav1" and path "0" give the id and name "Nav1_0_children_state".
			string nameAndId = _navList.ClientID + "_" + _itemsOwner.Path + "_children_state";
			writer.AddAttribute( HtmlTextWriterAttribute.Id, nameAndId );
			writer.AddAttribute( HtmlTextWriterAttribute.Name, nameAndId );
			writer.AddAttribute( HtmlTextWriterAttribute.Type, "hidden" );

			ItemsStateJsonSerializableObject jSource = new ItemsStateJsonSerializableObject( _itemsOwner, _navList );
			writer.AddAttribute( HtmlTextWriterAttribute.Value, JsonHelper.ObjectToString( jSource, _navList ) );

			writer.RenderBeginTag( HtmlTextWriterTag.Input );
			writer.RenderEndTag();
		}

		protected override void RenderChildren( HtmlTextWriter writer )
		{
			for ( int i = 0; i < Controls.Count; i++ )
			{
				// Validators are wrapped in an li element so that the ul holds only list items;
				// all other children render unchanged.
				if ( Controls[ i ] is BaseValidator )
				{
					writer.AddAttribute( HtmlTextWriterAttribute.Class, "C1ListItem C1ValidatorContainer" );
					writer.RenderBeginTag( HtmlTextWriterTag.Li ); 
					Controls[ i ].RenderControl( writer );
					writer.RenderEndTag();
				}
				else
					Controls[ i ].RenderControl( writer );
			}
		}
	}

	internal class ItemsStateJsonSerializableObject
	{
		private IC1NavigationListItemCollectionOwner _owner;
		private C1NavigationList _navList;

		internal ItemsStateJsonSerializableObject( IC1NavigationListItemCollectionOwner owner, C1NavigationList navList )
		{
			_owner = owner;
			_navList = navList;
		}

		[Json( true )]
		public C1NavigationListItem OwnerStub
		{
			get
			{
				// The owner item is serialized only under LoadOnDemand and only when the owner is
				// an item; for the top-level list, or with load-on-demand off, the value is null.
				if ( _navList.LoadOnDemand && _owner is C1NavigationListItem )
					return ( C1NavigationListItem ) _owner;
				return null;
			}
		}

		[Json( true )]
		public C1NavigationListItemCollection Items
		{
			get
			{
				return _owner.Items;
			}
		}
	}

	public class UpdatableContainerPanel : UpdatePanel
	{
		private string _path;

		public UpdatableContainerPanel( string path )
		{
			_path = path;
			// Block mode renders the panel as a block element, and Conditional mode refreshes it
			// on a partial postback only when it is triggered or updated explicitly.
			this.RenderMode = UpdatePanelRenderMode.Block;
			this.UpdateMode = UpdatePanelUpdateMode.Conditional;
		}

		protected override void Render( HtmlTextWriter writer )
		{
			writer.AddAttribute( HtmlTextWriterAttribute.Class, "C1Container C1Container-" + _path );
			base.Render( writer );
		}

		public string Path
		{
			get
			{
				return _path;
			}
			set
			{
				_path = value;
			}
		}

	}
}
