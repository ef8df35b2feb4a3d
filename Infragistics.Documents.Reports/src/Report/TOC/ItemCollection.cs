/*
 * A named list type for Item objects, adding nothing beyond List<Item>.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Report.TOC
{
    internal class ItemCollection : List<Item>
    {
        #region Constructors

        public ItemCollection()
        {
        }

        #endregion
    }
}
