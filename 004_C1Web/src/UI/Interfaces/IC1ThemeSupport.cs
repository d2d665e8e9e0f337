namespace C1.Web.UI.Interfaces
{
	/// <summary>
	/// Supports visual styles of a control: the style sheet of VisualStyle comes from the
	/// assembly (UseEmbeddedVisualStyles) or from VisualStylePath/VisualStyle/ControlTypeName/styles.css.
	/// </summary>
	public interface IC1ThemeSupport
	{
		string[] EmbeddedVisualStyles { get; }

		bool UseEmbeddedVisualStyles { get; set; }

		string VisualStyle { get; set; }

		string VisualStylePath { get; set; }
	}
}
