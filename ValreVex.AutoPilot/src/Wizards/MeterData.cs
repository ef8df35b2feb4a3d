/*
 * Wraps one meter channel and exposes its minimum, maximum, two lower limits, two upper limits and
 * the colour of each band under short display names from System.ComponentModel. Every getter reads
 * from the wrapped channel and every setter writes to it directly, so a change made here reaches
 * the channel at once with no buffering.
 */
using System.ComponentModel;
using System.Drawing;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Wizards
{
    internal class MeterData
    {
        /// <summary>
        /// Set only by the constructor and never replaced. A null channel is stored as given, and
        /// any later property access then throws NullReferenceException.
        /// </summary>
        private IMeterChannel m_meter;

        [DisplayName("Min")]
        public float Minimum
        {
            get
            {
                return m_meter.MinimumValue;
            }
            set
            {
                m_meter.MinimumValue = value;
            }
        }


        /// <summary>
        /// Each limit and its colour share one display name, so "2nd Low" labels both the Value2L
        /// threshold and ColorLow2.
        /// </summary>
        [DisplayName("2nd Low")]
        public Color SecondLowerLimitColor
        {
            get
            {
                return m_meter.ColorLow2;
            }
            set
            {
                m_meter.ColorLow2 = value;
            }
        }

        [DisplayName("2nd Low")]
        public float SecondLowerLimit
        {
            get
            {
                return m_meter.Value2L;
            }
            set
            {
                m_meter.Value2L = value;
            }
        }

        [DisplayName("1st Low")]
        public Color FirstLowerLimitColor
        {
            get
            {
                return m_meter.ColorLow1;
            }
            set
            {
                m_meter.ColorLow1 = value;
            }
        }

        [DisplayName("1st Low")]
        public float FirstLowerLimit
        {
            get
            {
                return m_meter.Value1L;
            }
            set
            {
                m_meter.Value1L = value;
            }
        }

        /// <summary>
        /// NormalColor is the only colour with no limit value paired with it under the same display
        /// name.
        /// </summary>
        [DisplayName("Normal")]
        public Color NormalColor
        {
            get
            {
                return m_meter.ColorNormal;
            }
            set
            {
                m_meter.ColorNormal = value;
            }
        }

        /// <summary>
        /// The upper pairs list the limit before its colour, which is the reverse of the lower
        /// pairs.
        /// </summary>
        [DisplayName("1st High")]
        public float FirstUpperLimit
        {
            get
            {
                return m_meter.Value1U;
            }
            set
            {
                m_meter.Value1U = value;
            }
        }

        [DisplayName("1st High")]
        public Color FirstUpperLimitColor
        {
            get
            {
                return m_meter.ColorHigh1;
            }
            set
            {
                m_meter.ColorHigh1 = value;
            }
        }

        [DisplayName("2nd High")]
        public float SecondUpperLimit
        {
            get
            {
                return m_meter.Value2U;
            }
            set
            {
                m_meter.Value2U = value;
            }
        }

        [DisplayName("2nd High")]
        public Color SecondUpperLimitColor
        {
            get
            {
                return m_meter.ColorHigh2;
            }
            set
            {
                m_meter.ColorHigh2 = value;
            }
        }

        /// <summary>
        /// Like every setter here, the value is passed through as given and is not compared with
        /// Minimum or the limits.
        /// </summary>
        [DisplayName("Max")]
        public float Maximum
        {
            get
            {
                return m_meter.MaximumValue;
            }
            set
            {
                m_meter.MaximumValue = value;
            }
        }

        /// <summary>
        /// The wrapper makes no copy. It edits the caller's own channel object, so the caller and
        /// this wrapper always see the same values.
        /// </summary>
        public MeterData(IMeterChannel channel)
        {
            m_meter = channel;
        }
    }
}
