namespace C1.Web.iPhone.Design
{
	/// <summary>
	/// An entry of the visual style editor's list: the text shown, the visual style name it sets
	/// and its kind (0 for a style embedded in the assembly, 1 for an external style folder).
	/// </summary>
	public class LibraryListItem
	{
		public readonly string Text;
		public readonly string Value;
		public readonly int Type;

		public LibraryListItem(string text, string value, int type)
		{
			Text = text;
			Value = value;
			Type = type;
		}

		/// <summary>
		/// The list box shows and sorts the entries by this text.
		/// </summary>
		public override string ToString()
		{
			return Text;
		}
	}
}
