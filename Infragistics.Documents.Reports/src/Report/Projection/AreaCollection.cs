/*
 * A plain list of Area objects with no behavior of its own.
 */
#region Using directives

using System.Collections.Generic;

#endregion // Using directives

namespace Infragistics.Documents.Reports.Report.Projection
{
	#region AreaCollection Class

	internal class AreaCollection: List<Area>
	{
	}

	#endregion // AreaCollection Class
}
