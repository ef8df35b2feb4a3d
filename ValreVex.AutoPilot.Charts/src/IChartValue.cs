/*
 * One chart point: a timestamp and a value that is null for a gap, with its age in seconds and
 * binary serialization.
 */
using System;
using System.IO;

namespace ValreVex.AutoPilot.Charts
{
    public interface IChartValue : ICloneable
    {
        #region Properties

        DateTime TimeStamp
        {
            get;
            set;
        }

        float? Value
        {
            get;
            set;
        }
        #endregion //Properties

        #region Public Methods
        int CalculateAge();
        void WriteData(BinaryWriter bw);
        #endregion //Public Methods
    }
}
