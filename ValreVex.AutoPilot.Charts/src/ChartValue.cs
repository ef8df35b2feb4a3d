/*
 * One timestamped chart point whose value may be null to mark a gap. On disk a point is an Int64
 * from DateTime.ToBinary, which keeps the DateTime kind, followed by a float in which null is
 * written as float.MinValue. Clone copies both fields into a new point.
 */
using System;
using System.IO;

namespace ValreVex.AutoPilot.Charts
{
    public class ChartValue : IChartValue, ICloneable
    {
        /// <summary>
        /// Sentinel for null on disk; a real value of exactly float.MinValue also reads back as
        /// null.
        /// </summary>
        private const float NullValue = float.MinValue;
        #region Public Properties

        public DateTime TimeStamp
        {
            get;
            set;
        }

        public float? Value
        {
            get;
            set;
        }
        #endregion //Public Properties

        public ChartValue(DateTime timeStamp, float? value)
        {
            this.TimeStamp = timeStamp;
            this.Value = value;
        }

        #region ICloneable Members

        public object Clone()
        {
            return new ChartValue(this.TimeStamp, this.Value);
        }
        #endregion

        #region IChartValue Members
        
        /// <summary>
        /// Age in whole seconds, truncated toward zero; ChartCacheLine purges a point once this
        /// exceeds its Duration.
        /// </summary>
        public int CalculateAge()
        {
            return (int)(DateTime.Now - this.TimeStamp).TotalSeconds;
        }

        public void WriteData(BinaryWriter bw)
        {
            bw.Write(this.TimeStamp.ToBinary());
            bw.Write(this.Value != null ? (float)this.Value : NullValue);
        }
        #endregion //IChartValue Members

        /// <summary>
        /// Reads the layout WriteData writes: the Int64 timestamp, then the float value.
        /// </summary>
        internal ChartValue(BinaryReader br)
        {
            this.TimeStamp = DateTime.FromBinary(br.ReadInt64());
            this.Value = br.ReadSingle();

            if (this.Value == NullValue)
            {
                this.Value = null;
            }
        }

        public override string ToString()
        {
            return string.Format("{0} - {1}", this.TimeStamp.ToString(), this.Value.ToString());
        }
    }
}
