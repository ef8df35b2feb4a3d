/*
 * Plain generic list of Atom items; it adds no members.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Report.Text.Atoms
{
	internal class AtomCollection : List<Atom>
    {
    }
}
