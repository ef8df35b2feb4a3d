/*
 * A plain list of tree nodes, adding no behavior.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Report.Tree
{
	internal class NodeCollection : List<Node>
	{
		public NodeCollection() :
			base()
		{
		}
	}
}
