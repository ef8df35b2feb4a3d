/*
 * Contract for a chart line held by ChartCache: the cache ticks it, matches it by Channel or by
 * Filename together with Duration and Type, writes it to the meter or virtual cache file, and
 * loads saved points into it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Charts
{
    public interface IChartCacheLine : IDisposable
    {
        #region Events

        event EventHandler PointsUpdated;
        #endregion //Events

        #region Properties

        IInputChannel Channel
        {
            get;
        }

        int Duration
        {
            get;
            set;
        }

        ChartSourceType Type
        {
            get;
            set;
        }

        string Filename
        {
            get;
            set;
        }
        #endregion

        #region Public Methods

        void Tick();
        float FindMaxValue();
        float FindMinValue();
        
        /// <summary>
        /// ChartCache calls Tick only when this returns true.
        /// </summary>
        bool NeedsTick();

        void WriteData(BinaryWriter bw);
        void WriteVirtualData(BinaryWriter bw);

        void LoadValues(IEnumerable<IChartValue> values);
        IEnumerable<IChartValue> GetValues();
        #endregion //Public Methods
    }
}
