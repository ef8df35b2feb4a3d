namespace Infragistics.Documents.Reports.PDF
{
	/// <summary>
	/// WrapBound values of arrays and dictionaries: NONE keeps all entries on one line; PARENT
	/// puts every entry on its own line, as a top-level object's dictionary does.
	/// </summary>
	internal static class Wrappable
	{
		public const int NONE = 0;
		public const int PARENT = 1;
	}
}
