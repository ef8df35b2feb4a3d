namespace Infragistics.Documents.Reports.PDF
{
	/// <summary>
	/// An action object (a link target) that an annotation refers to; each kind writes its own
	/// dictionary.
	/// </summary>
	internal abstract class Action : Object
	{
	}
}
