/*
 * Plain generic list of Blocks.Image units; it adds no members.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Report.Text.Blocks
{
	internal class ImageCollection : List<Image>
    {
    }
}
