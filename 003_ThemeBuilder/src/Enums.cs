/*
 * Declares enumerations and event delegate signatures shared across the program's root namespace.
 */
namespace ThemeBuilder
{
	/// <summary>
	/// Values are distinct powers of two, so modes can be OR-combined, e.g. Margin | Padding = 10.
	/// </summary>
	public enum BoxMode
	{
		Location	= 1,
		Margin		= 2,
		Border		= 4,
		Padding		= 8,
		Size		= 16
	}

	public enum BoxSide
	{
		Top			= 1,
		Right		= 2,
		Bottom		= 4,
		Left		= 8,
		Width		= 16,
		Height		= 32,
		/// <summary>
		/// All equals Top | Right | Bottom | Left (1 + 2 + 4 + 8 = 15), so it leaves out Width and
		/// Height.
		/// </summary>
		All			= 15
	}

	public enum CSSChangedInvoker
	{
		/// <summary>
		/// None is -1, so default(CSSChangedInvoker) is PropertyWindow, not None.
		/// </summary>
		None			= -1,
		PropertyWindow	= 0,
		Ribbon			= 1,
		CSSView			= 2,
		Redo			= 3,
		Undo			= 4,
		All				= 5
	}

	internal enum CustomStyleAction
	{
		/// <summary>
		/// Here too None is -1, so default(CustomStyleAction) is New.
		/// </summary>
		None	= -1,
		New		= 0,
		Open	= 1,
		Import	= 2,
		Export	= 3
	}

	internal enum NodeAction
	{
		None	= 0,
		Cut		= 1,
		Copy	= 2
	}

	internal delegate void ProcessHSLDelegate( );

	public enum PropertyChangeAction
	{
		None	= 0,
		Add		= 1,
		Replace	= 2,
		Remove	= 3
	}

	internal delegate void RuleSelectedEventHandler( object sender, RuleSelectedEventArgs eArgs );

	internal delegate void RuleStyleEnableStateChangedEventHandler( object sender, RuleStyleEnabledStateChangedEventArgs eArgs );

	internal enum State
	{
		Normal	= 0,
		Hover	= 1,
		Active	= 2
	}

	public enum TreeNodeType
	{
		Close			= 0,
		Open			= 1,
		TreeViewBlank	= 2,
		TreeViewStyle	= 3,
		CSSFile			= 4,
		VisualStyle		= 5,
		Expand			= 6,
		Collapse		= 7
	}

	public enum ViewMode
	{
		/// <summary>
		/// Split is zero and thus the default value, while None comes last at 3.
		/// </summary>
		Split	= 0,
		Design	= 1,
		Code	= 2,
		None	= 3
	}

	internal delegate void ViewModeChangedEventHandler( object sender, ViewModeChangedEventArgs eArgs );

	internal enum VisualStyleAction
	{
		Rename	= 0,
		Delete	= 1
	}

	internal delegate void VisualStyleActivatedEventHandler( object sender, VisualStyleActivatedEventArgs eArgs );

	internal enum VisualStyleInfo
	{
		VisualStyle		= 0,
		ControlName		= 1,
		VisualStyles	= 2
	}
}
