/*
 * A plain generic list of Resource objects that adds no members of its own.
 */
namespace Infragistics.Documents.Reports.Report
{
    using System.Collections.Generic;

    internal class ResourceCollection : List<Resource>
    {
    }
}
