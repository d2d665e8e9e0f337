using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ThemeBuilder.CssHelper;
using ThemeBuilder.Properties;

namespace ThemeBuilder.Views
{
	/// <summary>
	/// The NewVisualStyleDialog provides all options for the VisualStyle that will be created. Those options are:
	/// 1. Selection of controls for the VisualStyle
	/// 2. VisualStyle name
	/// 3. Optional base VisualStyle.
	/// </summary>
	internal partial class NewVisualStyleDialog : Form
	{
		#region Private Fields

		private const string CONST_NEWVSNAME_FROMEXISTINGVS_PREFIX_PATTERN = "{0}-Custom";
		private const string CONST_NEWVSNAME_FROMBLANKVS_PREFIX = "Untitled-";
		private const string CONST_INCLUDE_VISUALSTYLE_PREFIX = "Include_";
		/// <summary>
		/// The constructor replaces this instance with the options it is given, and
		/// LoadExistingVisualStyles reads CustomVisualStyles from it without a null check.
		/// </summary>
		private FoxyVSDOptions       _options                  = new FoxyVSDOptions( );
		private string               _baseVisualStyle          = string.Empty;		
		private string               _visualStyle              = string.Empty;
		/// <summary>
		/// Maps a custom style's display name to its full folder path. Only custom styles are added
		/// here, each once.
		/// </summary>
		private Hashtable            _visualStylePaths         = new Hashtable( );
		
		/// <summary>
		/// Determine if the ItemCheckChanged of the ChkLstBoxAllControls event handler a should raise.
		/// When user clicked the SelectAll CheckBox, that will modify all items check state, so it will
		/// raise the ItemCheckChanged event. To avoid looped raise event,use a bool flag to be used to
		/// determine if raise the ItemCheckChanged event when user checked the SelectAll CheckBox control
		/// or modified the ChkLstBoxAllControls CheckBoxList control.</summary>
		private bool                 _shouldRaiseEvent         = true;		

		#endregion

		#region Events

		internal event VisualStyleCreatedEventHandler VisualStyleCreated;

		#endregion

		#region Properties

		private string BaseVisualStyle
		{
			get { return _baseVisualStyle; }
			set { _baseVisualStyle = value; }
		}

		private string VisualStylePath
		{
			get
			{
				if ( _options != null )
					return _options.DefaultVisualStylePath;
				return string.Empty;
			}
		}

		private string VisualStyle
		{
			get { return _visualStyle; }
			set { _visualStyle = value; }
		}

		/// <summary>
		/// Determines whether the selected visual style is an included or a custom one.
		/// </summary>
		private bool IsIncludedVisualStyle
		{
			get
			{
				// "Custom VisualStyles" is a header item that divides the combo box; entries
				// before it are included styles and entries after it are custom ones. With no
				// custom styles the header is absent and every entry counts as included.
				int customVisualStyleIndex = cmbExistingVisualStyles.Items.IndexOf( "Custom VisualStyles" );
				return customVisualStyleIndex == -1 || cmbExistingVisualStyles.SelectedIndex < customVisualStyleIndex;
			}
		}

		#endregion

		#region Constructor

		/// <summary>
		/// Creates a new NewVisualStyleDialog using the passed in options data.
		/// </summary>
		/// <param name="options">FoxyVSD Options Data.</param>
		public NewVisualStyleDialog( FoxyVSDOptions options )
		{
			_options	= options;
			// _options must be set before InitializeComponent, because the designer raises
			// radioBtnExistingVS CheckedChanged and the name box is then filled from
			// BaseVisualStyle.
			InitializeComponent( );
			//Load the exiting visualstyles in the combobox and select the default visualstyle.
			InitializeExistingVisualStylesComboBox( );
			//Load the  all controls in the checkboxlist,and check they.
			InitializeAllControlsCheckBoxList( );
		}

		#endregion

		#region Private Methods						

		private void UpdateVisualStyleNameTextBox( bool fromEmbeddedVisualStyle )
		{
			//Sets the visual style name for the new visual style which a is number one added after the visual style name,such as 'Office2007-Blue-Custom1'.
			string visualstyleName = fromEmbeddedVisualStyle ?
				string.Format( CONST_NEWVSNAME_FROMEXISTINGVS_PREFIX_PATTERN, BaseVisualStyle ) : CONST_NEWVSNAME_FROMBLANKVS_PREFIX;
			// MakeUniqueName returns a name not yet used; a pattern such as
			// "Office2007-Blue-Custom" gets a number added, for example "Office2007-Blue-Custom1".
			txtBoxVisualStyleName.Text = FoxyVSDHelper.MakeUniqueNames.MakeUniqueName( visualstyleName );
		}

		/// <summary>
		/// Initializes the existing combobox items based on VisualStyles installed on the machine and
		/// VisualStyles used by current opened VisualStyles.
		/// </summary>
		private void InitializeExistingVisualStylesComboBox( )
		{
			//Load the existing visual styles.
			object[] visualstyles		= LoadExistingVisualStyles( );
			//Add the visualstyles into the combobox when there is a style besides the headers; a
			//single included style is enough.
			if ( visualstyles.Length > 2 || ( visualstyles.Length == 2 && !visualstyles[1].Equals( "Custom VisualStyles" ) ) )
			{
				cmbExistingVisualStyles.Items.AddRange( visualstyles );

				int selectedIndex			= 1;
				// Item 0 is always the "Included VisualStyles" header. When no included styles
				// were found, item 1 is the custom header, so the first real style sits at index
				// 2.
				if ( visualstyles[1].Equals( "Custom VisualStyles" ) )
					selectedIndex++;
				cmbExistingVisualStyles.SelectedIndex = selectedIndex;				
				BaseVisualStyle				= cmbExistingVisualStyles.SelectedItem.ToString( );
			}
		}

		/// <summary>
		/// Loads Existing Visual styles from the machine and the visual style that is currently being created
		/// in FoxyVSD.
		/// </summary>
		private object[] LoadExistingVisualStyles( )
		{
			//Add the header of the included visualstyles as the first item.
			ArrayList	values			= new ArrayList( new string[] { "Included VisualStyles" } );
			//Add the included visualstyle from machine into the arraylist.
			values.AddRange( FoxyVSDHelper.LoadExistingVisualStyles( VisualStylePath ) );

			//Add the custom visualstyle loaded from visualstyles(special)folder and the visual styles curerntly being created in FoxyVSD.
			Dictionary<string, ArrayList>	customVisualStyles			= _options.CustomVisualStyles;
			// The custom header is added even if every custom folder turns out to be missing, so
			// it can be the last item with nothing after it.
			if ( customVisualStyles.Count > 0 )
				values.Add( "Custom VisualStyles" );
			foreach ( string visualStylePath in customVisualStyles.Keys )
			{
				if ( !Directory.Exists( visualStylePath ) )
					continue;
				// The display name is the last path segment, for example "C:\Styles\MyStyle" gives
				// "MyStyle". Two folders with the same last segment keep only the first; the
				// second is skipped.
				string visualStyleName = visualStylePath.Substring( visualStylePath.LastIndexOf( "\\" ) + 1 );
				if ( !_visualStylePaths.Contains( visualStyleName ) )
				{
					_visualStylePaths.Add( visualStyleName, visualStylePath );
					values.Add( visualStyleName );
				}
			}
			return values.ToArray( );
		}

		/// <summary>
		/// Initializes the CheckBoxList of all controls inside the selected(by default) visual style
		/// and determine if all the checkbox is checked.
		/// </summary>
		private void InitializeAllControlsCheckBoxList( )
		{
			//If the selected visualstyle is empty,just return.
			if ( BaseVisualStyle.Equals( string.Empty ) )
				return;

			chkLstBoxAllControls.Items.Clear( );
			//Get the visualstyle's path.
			string		visualStylePath		= string.Empty;
			// Included styles are keyed with the "Include_" prefix in _visualStylePaths, while
			// custom styles are keyed by folder name alone. A style found under neither key falls
			// back to a subfolder of the default visual style path.
			string		tempVisualStyle		= IsIncludedVisualStyle ? CONST_INCLUDE_VISUALSTYLE_PREFIX + BaseVisualStyle : BaseVisualStyle;
			if ( _visualStylePaths.Contains( tempVisualStyle ) )
				visualStylePath	= _visualStylePaths[tempVisualStyle] as string;
			else
				visualStylePath	= string.Format( "{0}\\{1}", VisualStylePath, BaseVisualStyle );
			//Load the controls of the visualstyle.
			ArrayList	controls		= FoxyVSDHelper.LoadExistingControls( visualStylePath );
			if ( controls.Count == 0 )
				return;
			//If _options.CustomVisualStyles contains the visualstyle path, use its controls
			//when a custom visualstyle is selected.
			Dictionary<string, ArrayList>	customVisualStyles		= _options.CustomVisualStyles;
			// Custom styles keep their own control list in the options, and that list replaces the
			// one read from disk. It is only used when the folder itself held at least one
			// control, since an empty folder returns above.
			if ( customVisualStyles.ContainsKey( visualStylePath ) )
				controls		= customVisualStyles[visualStylePath];
			//Add those controls to the checkBoxList.
			chkLstBoxAllControls.Items.AddRange( controls.ToArray( ) );
			//All the loaded controls are checked.
			for ( int index = 0; index < chkLstBoxAllControls.Items.Count; index++ )
				chkLstBoxAllControls.SetItemChecked( index, true );
			// The flag stops chkSelectAll_CheckedChanged from checking every item a second time
			// while the Select All box is synced to the list.
			_shouldRaiseEvent = false;
			chkSelectAll.Checked	= true;
			_shouldRaiseEvent = true;
		}

		#endregion

		#region EventHandlers

		private void radioBtnExistingVS_CheckedChanged( object sender, EventArgs e )
		{
			cmbExistingVisualStyles.Enabled = true;
			//Update the visualstyle name textbox.
			UpdateVisualStyleNameTextBox( true );
		}

		private void radioBtnBlank_CheckedChanged( object sender, EventArgs e )
		{
			cmbExistingVisualStyles.Enabled = false;
			//Update the visualstyle name textbox.
			UpdateVisualStyleNameTextBox( false );
		}

		private void cmbExistingVisualStyles_SelectedIndexChanged( object sender, EventArgs e )
		{
			string selectedValue	= cmbExistingVisualStyles.SelectedItem.ToString( );
			//If not select the 'Included Visualstyles' and 'Custom VisualStyles',update the allcontrols checkbox,and Visualstylename textbox.
			if ( !selectedValue.Equals( "Included VisualStyles" ) && !selectedValue.Equals( "Custom VisualStyles" ) )
			{
				BaseVisualStyle	= selectedValue;
				InitializeAllControlsCheckBoxList( );
				//Update the visualstyle name textbox.
				UpdateVisualStyleNameTextBox( true );
			}
		}

		private void chkSelectAll_CheckedChanged( object sender, EventArgs e )
		{
			// The handler is skipped while code sets the Select All box to match the list, so the
			// list's own check states are kept.
			if ( !_shouldRaiseEvent )
				return;
			for ( int index = 0; index < chkLstBoxAllControls.Items.Count; index++ )
				chkLstBoxAllControls.SetItemChecked( index, chkSelectAll.Checked );
		}

		private void chkLstBoxAllControls_SelectedIndexChanged( object sender, EventArgs e )
		{
			_shouldRaiseEvent			= false;
			// Select All reflects whether every item is checked, and an empty list counts as all
			// checked. The flag keeps this assignment from re-checking every item.
			chkSelectAll.Checked		= chkLstBoxAllControls.CheckedIndices.Count == chkLstBoxAllControls.Items.Count;
			_shouldRaiseEvent			= true;
		}

		private void OnVisualStyleCreated( VisualStyleCreatedEventArgs eArgs )
		{
			if ( VisualStyleCreated != null )
				VisualStyleCreated( this, eArgs );
		}

		private void btnOK_Click( object sender, EventArgs e )
		{
			// The name is registered as used before the event fires, so later suggested names
			// avoid it even if a handler fails.
			VisualStyle				= txtBoxVisualStyleName.Text;
			//Add the new visualstyle name to the make unique names list.
			FoxyVSDHelper.MakeUniqueNames.Add( VisualStyle );

			//Get the selected controls.
			ArrayList		value	= new ArrayList( );
			for ( int index = 0; index < chkLstBoxAllControls.CheckedItems.Count; index++ )
				value.Add( chkLstBoxAllControls.CheckedItems[index].ToString( ) );
			//Get the visualstyle's path.
			string		visualStylePath		= string.Empty;
			// The lookup matches InitializeAllControlsCheckBoxList, so the reported path is the
			// one the controls were loaded from.
			string		tempVisualStyle		= IsIncludedVisualStyle ? CONST_INCLUDE_VISUALSTYLE_PREFIX + BaseVisualStyle : BaseVisualStyle;
			if ( _visualStylePaths.Contains( tempVisualStyle ) )
				visualStylePath	= _visualStylePaths[tempVisualStyle] as string;
			else
				visualStylePath	= string.Format( "{0}\\{1}", VisualStylePath, BaseVisualStyle );

			//Create a new VisualStyleCreatedEventArgs and pass it to the eArgs of the created event.
			VisualStyleCreatedEventArgs	vscEArgs			= new VisualStyleCreatedEventArgs( BaseVisualStyle, VisualStyle, visualStylePath, value );
			// Subscribers run before the dialog sets its result and closes.
			OnVisualStyleCreated( vscEArgs );
			DialogResult	= DialogResult.OK;
			Close( );
		}

		private void btnCancel_Click( object sender, EventArgs e )
		{
			DialogResult	= DialogResult.Cancel;
			Close( );
		}

		#endregion
	}
}
