using System;
using System.Web.UI;
using System.ComponentModel;
using System.Web.UI.WebControls;
using System.Web.UI.Design;
using System.Web.UI.Design.WebControls;

namespace C1.Web.iPhone.C1NavigationList
{
	#region C1NavigationListItemBinding

	/// <summary>
	/// Defines binding between C1NavigationListItem or its descendant class and data source.
	/// </summary>
	[DefaultProperty("TextField")]
	public sealed class C1NavigationListItemBinding : ICloneable, IDataSourceViewSchemaAccessor
	{

		/// <summary>
		/// Initializes a new instance of the C1NavigationListItemBinding class.
		/// </summary>
		public C1NavigationListItemBinding()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="C1NavigationListItemBinding"/> class.
		/// </summary>
		/// <param name="dataMember">The set table name to bind,</param>
		public C1NavigationListItemBinding(string dataMember)
		{
			this.DataMember = dataMember;
		}

		/// <summary>
		/// Returns clone.
		/// </summary>
		/// <returns>New object of the C1NavigationListItemBinding class.</returns>
		public object Clone()
		{
			// Copies every binding property except the schema set through
			// IDataSourceViewSchemaAccessor. A clone starts without a schema.
			C1NavigationListItemBinding clone = new C1NavigationListItemBinding();
			clone.DataMember = this.DataMember;
			clone.Depth = this.Depth;
			clone.ItemTypeField = this.ItemTypeField;
			clone.TextField = this.TextField;
			clone.ImageUrlField = this.ImageUrlField;
			clone.NavigateUrlField = this.NavigateUrlField;
			clone.CommandNameField = this.CommandNameField;
			clone.CommandArgumentField = this.CommandArgumentField;
			return clone;
		}

		#region Properties
		/// <summary>
		/// Gets or sets the data member to bind a C1NavigationListItem object.
		/// </summary>
		[DefaultValue("")]
		[Category("Data")]
		[Description("Gets or sets the data member to bind a menu item.")]
		public string DataMember
		{
			get { return this._dataMember; }
			set { this._dataMember = value; }
		}

		/// <summary>
		/// Gets or sets the menu depth to which the C1NavigationListItemBinding object is applied.
		/// </summary>
		[TypeConverter(typeof(TreeNodeBindingDepthConverter))]
		[DefaultValue(-1)]
		[Category("Data")]
		[Description("Gets or sets the menu depth to which the C1NavigationListItemBinding object is applied.")]
		public int Depth
		{
			// -1 means "any depth". A binding with Depth -1 and an empty DataMember counts as the
			// collection's default binding.
			get { return this._depth; }
			set { this._depth = value; }
		}

		/// <summary>
		/// Gets or sets the name of the field from the data source that indicates the type of the navigation list item created during data binding.
		/// </summary>
		[DefaultValue("")]
		[TypeConverter(typeof(DataSourceViewSchemaConverter))]
		[Category("Databindings")]
		[Description("Gets or sets the name of the field from the data source that will indicate type of the navigation list item that will be created during data binding. Value of the field must be string with name of the navigation list item type, e.g. C1NavigationListSwitchItem, all unknown values will be ignored and C1NavigationListItem will be created by default.")]
		public string ItemTypeField
		{
			// Only the field name is stored, verbatim. Interpreting the field's value happens
			// during data binding, not here.
			get { return this._itemTypeField; }
			set { this._itemTypeField = value; }
		}

		/// <summary>
		/// Gets or sets the name of the field from the data source to bind to the Text property of a C1NavigationListItem object to which the C1NavigationListItemBinding object is applied.
		/// </summary>
		[DefaultValue("")]
		[TypeConverter(typeof(DataSourceViewSchemaConverter))]
		[Category("Databindings")]
		[Description("Gets or sets the name of the field from the data source to bind to the Text property of a C1NavigationListItem object to which the C1NavigationListItemBinding object is applied.")]
		public string TextField
		{
			get { return this._textField; }
			set { this._textField = value; }
		}

		/// <summary>
		/// Gets or sets the name of the field from the data source to bind to the ImageUrl property of a C1NavigationListItem object to which the C1NavigationListItemBinding object is applied.
		/// </summary>
		[DefaultValue("")]
		[TypeConverter(typeof(DataSourceViewSchemaConverter))]
		[Category("Databindings")]
		[Description("Gets or sets the name of the field from the data source to bind to the ImageUrl property of a C1NavigationListItem object to which the C1NavigationListItemBinding object is applied.")]
		public string ImageUrlField
		{
			get { return this._imageUrlField; }
			set { this._imageUrlField = value; }
		}

		/// <summary>
		/// Gets or sets the name of the field from the data source to bind to the NavigateUrl property of a C1NavigationListItem object to which the C1NavigationListItemBinding object is applied.
		/// </summary>
		[DefaultValue("")]
		[TypeConverter(typeof(DataSourceViewSchemaConverter))]
		[Category("Databindings")]
		[Description("Gets or sets the name of the field from the data source to bind to the NavigateUrl property of a C1NavigationListItem object to which the C1NavigationListItemBinding object is applied.")]
		public string NavigateUrlField
		{
			get { return this._navigateUrlField; }
			set { this._navigateUrlField = value; }
		}

		/// <summary>
		/// Gets or sets the name of the field from the data source to bind to the CommandName property of a C1NavigationListItem object to which the C1NavigationListItemBinding object is applied.
		/// </summary>
		[DefaultValue("")]
		[TypeConverter(typeof(DataSourceViewSchemaConverter))]
		[Category("Databindings")]
		[Description("Gets or sets the name of the field from the data source to bind to the CommandName property of a C1NavigationListItem object to which the C1NavigationListItemBinding object is applied.")]
		public string CommandNameField
		{
			get { return this._commandNameField; }
			set { this._commandNameField = value; }
		}

		/// <summary>
		/// Gets or sets the name of the field from the data source to bind to the CommandArgument property of a C1NavigationListItem object to which the C1NavigationListItemBinding object is applied.
		/// </summary>
		[DefaultValue("")]
		[TypeConverter(typeof(DataSourceViewSchemaConverter))]
		[Category("Databindings")]
		[Description("Gets or sets the name of the field from the data source to bind to the CommandArgument property of a C1NavigationListItem object to which the C1NavigationListItemBinding object is applied.")]
		public string CommandArgumentField
		{
			get { return this._commandArgumentField; }
			set { this._commandArgumentField = value; }
		}

		#endregion

		#region IDataSourceViewSchemaAccessor implementation

		/// <summary>
		/// Implemented explicitly, so the schema is reachable only through the interface. This
		/// class stores it but never reads it.
		/// </summary>
		object IDataSourceViewSchemaAccessor.DataSourceViewSchema
		{
			get
			{
				return this._schema;
			}
			set
			{
				this._schema = value;
			}
		}

		#endregion

		/// <summary>
		/// Returns the value of the DataMember property.
		/// </summary>
		/// <returns>The data member.</returns>
		public override string ToString()
		{
			// Both null and empty members display as "Empty Binding".
			if (!String.IsNullOrEmpty(this.DataMember))
				return this.DataMember;
			else
				return "Empty Binding";
		}

		#region Fields
		private object _schema;

		/// <summary>
		/// With these defaults, an untouched binding (Depth -1, empty DataMember) passes the
		/// collection's default-binding test.
		/// </summary>
		private int _depth = -1;
		/// <summary>
		/// The string defaults are empty strings, not null, so the collection's DataMember.Length
		/// checks work on bindings whose fields were never set.
		/// </summary>
		private string _dataMember = "";

		private string _itemTypeField = "";
		private string _textField = "";
		private string _imageUrlField = "";
		private string _navigateUrlField = "";
		private string _commandNameField = "";
		private string _commandArgumentField = "";
		#endregion
	}

	#endregion
}
