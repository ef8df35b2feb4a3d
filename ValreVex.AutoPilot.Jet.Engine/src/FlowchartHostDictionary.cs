/*
 * Keyed collection of flowchart information indexed by each item's FileName, rejecting null items
 * with ArgumentNullException.
 */
using System;

namespace ValreVex.AutoPilot.Jet.Engine
{
    class FlowchartHostDictionary : ValreVex.Core.ThreadSafeKeyedCollection<String,IFlowchartInformation>
    {
        protected override String GetKeyForItem(IFlowchartInformation item)
        {
            if (item == null) { throw new ArgumentNullException("item"); }
            return item.FileName;
        }
    }
}
