/*
 * Supplies past points for a line; a ChartCacheLine built on a physical channel calls it once, in
 * its constructor.
 */
using System.Collections.Generic;

namespace ValreVex.AutoPilot.Charts
{
    public interface IChartHistoryProvider
    {
        #region Public Methods

        IEnumerable<IChartValue> GetHistory(IChartCacheLine line);
        #endregion //Public Methods
    }
}
