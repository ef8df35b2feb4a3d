using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Report.Projection
{
	/// <summary>
	/// The position (Left, Top) and rotation (Angle) a panel gives each of its children.
	/// </summary>
	internal class AttachedProperties : Dictionary<Element, PropertyCollection>
	{
	}
}
