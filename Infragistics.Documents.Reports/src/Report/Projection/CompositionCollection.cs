/*
 * A plain list of Composition objects; ProjectionPage keeps one for the compositions it draws in
 * order.
 */
#region Using directives

using System.Collections.Generic;

#endregion // Using directives

namespace Infragistics.Documents.Reports.Report.Projection
{
	#region CompositionCollection Class

	internal class CompositionCollection: List<Composition>
	{
	}

	#endregion // CompositionCollection Class
}
