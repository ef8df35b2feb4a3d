/*
 * Keeps one chart series over a rolling window of Duration seconds, for either a physical input
 * channel or a virtual channel. Values arrive from channel events and from ChartCache's timer
 * through Tick. Both paths go through AddValue, which averages raw samples into one point per
 * Duration/2048-second interval and adds null points for gaps. m_lock guards Points and
 * m_sampleValues, and AddValue raises PointsUpdated after releasing that lock. Points can be
 * written to and loaded from the cache files, and Dispose removes the subscription the constructor
 * made.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ValreVex.AutoPilot.VirtualChannels;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Charts
{
    public sealed class ChartCacheLine : IChartCacheLine, IDisposable
    {
        /// <summary>
        /// Target number of points per window. With Duration 3600, each point covers 3600 / 2048 =
        /// 1.7578125 seconds.
        /// </summary>
        public const int MaxSamples = 2048;

        public event EventHandler PointsUpdated;

        private object m_lock = new object();
        /// <summary>
        /// Raw samples of the current interval; the last element of Points holds their average.
        /// Cleared when an interval ends or a null value arrives.
        /// </summary>
        private ChartValueCollection m_sampleValues = new ChartValueCollection();

        /// <summary>
        /// Builds a virtual line and seeds it with the named virtual channel's current value when
        /// the engine can find that channel.
        /// </summary>
        public ChartCacheLine(ChartSourceType type, string filename, int duration)
        {
            Points = new ChartValueCollection();
            Filename = filename;
            Duration = duration;
            Type = type;

            // This subscription is removed in Dispose, so the line stops receiving values after
            // removal.
            VirtualChannelEngine.Instance.ValueChanged += new EventHandler<VirtualChannelEventArgs>(Instance_ValueChanged);

            IVirtualChannel vc = VirtualChannelEngine.Instance.FindComponent(filename);
            
            if (vc != null)
            {
                AddValue(vc);
            }
        }

        /// <summary>
        /// A VirtualMeter line charts the value as a float. Any other type charts it as a boolean,
        /// with true as 1 and false as 0.
        /// </summary>
        private void AddValue(IVirtualChannel vc)
        {
            if (vc == null)
            {
                return;
            }
            
            if (this.Type == ChartSourceType.VirtualMeter)
            {
                AddValue(Convert.ToSingle(vc.Value));
            }
            else
            {
                if (Convert.ToBoolean(vc.Value))
                {
                    AddValue(1.0f);
                }
                else
                {
                    AddValue(0.0f);
                }
            }
        }
        
        /// <summary>
        /// Raised for every virtual channel change; only changes to this line's own filename are
        /// charted.
        /// </summary>
        private void Instance_ValueChanged(object sender, VirtualChannelEventArgs e)
        {
            if (e.VirtualChannel.FileName == Filename)
            {
                AddValue(e.VirtualChannel);
            }
        }

        /// <summary>
        /// Builds a meter or status line. History from ChartCache.Instance.HistoryProvider is
        /// loaded first, so the series starts with past points. A ChartCacheIOException from the
        /// provider leaves the line empty; any other exception propagates. Live values are then
        /// subscribed, and the current value is added when the unit is connected.
        /// </summary>
        public ChartCacheLine(IInputChannel channel, int duration, bool isMeter)
        {
            Points = new ChartValueCollection();
            Channel = channel;
            Duration = duration;
            Type = isMeter ? ChartSourceType.Meter : ChartSourceType.Status;

            try
            {
                LoadValues(ChartCache.Instance.HistoryProvider.GetHistory(this));
            }
            catch (ChartCacheIOException)
            {
            }

            channel.NewChartValue += new EventHandler<NewChartValueEventArgs>(meter_NewValue);

            IRealTime meterRT = channel as IRealTime;

            if (meterRT != null)
            {
                if (meterRT.UpdatesEnabled && channel.MyUnit.IsUnitConnected())
                {
                    // If we have updates enabled and we're connected just grab the live value (since we
                    // might not get a GL update for a long period of time).  Also, as long as we're starting
                    // the chart off, always grab the live value instead of waiting for a GL update.
                    AddValue(channel.ChartValue);
                }
                // Set after the check above, so that check sees the earlier state. Dispose does
                // not turn updates back off.
                meterRT.UpdatesEnabled = true;
            }
            else
            {
                if (channel.MyUnit.IsUnitConnected() && channel.ValueReceived)
                {
                    AddValue(channel.ChartValue);
                }
            }
        }

        #region Properties

        public IInputChannel Channel
        {
            get;
            private set;
        }

        public int Duration
        {
            get;
            set;
        }

        public ChartSourceType Type
        {
            get;
            set;
        }

        public string Filename
        {
            get;
            set;
        }

        private ChartValueCollection Points
        {
            get;
            set;
        }
        #endregion //Properties

        /// <summary>
        /// Returns a new list, so callers can enumerate it without the lock. The list still holds
        /// the same point objects, so the last point can change in place as further samples are
        /// averaged into it.
        /// </summary>
        public IEnumerable<IChartValue> GetValues()
        {
            List<IChartValue> values = new List<IChartValue>();

            lock(m_lock)
            {
                values.AddRange(Points);
            }

            return values;
        }

        /// <summary>
        /// ChartCache.RunUpdate calls this when NeedsTick is true, so a line gains points even when
        /// no value event arrives. For a meter or status line on a connected site, an online
        /// channel adds its current value only if a value has been received; an online channel with
        /// no value adds nothing. Otherwise a null gap point is added. A virtual line adds a null
        /// when its filename is missing or the engine cannot find the channel.
        /// </summary>
        public void Tick()
        {
            ChartSourceType type = Type;

            switch(type)
            {
                case ChartSourceType.Meter:
                case ChartSourceType.Status:
                    if (this.Channel.MyUnit.MySite.SiteConnectionState == SiteConnectionState.Connected ||
                        this.Channel.MyUnit.MySite.SiteConnectionState == SiteConnectionState.PollConnected)
                    {
                        if (Channel.Online)
                        {
                            if (Channel.ValueReceived)
                            {
                                AddValue(Channel.ChartValue);
                            }
                        }
                        else
                        {
                            // No data yet, just add an empty value
                            AddValue((float?)null);
                        }
                    }
                    else
                    {
                        // Not online, just add an empty value
                        AddValue((float?)null);
                    }

                    break;
                case ChartSourceType.VirtualMeter:
                case ChartSourceType.VirtualStatus:
                    if (this.Filename != null)
                    {
                        IVirtualChannel vc = VirtualChannelEngine.Instance.FindComponent(this.Filename);

                        if (vc != null)
                        {
                            AddValue(vc);
                        }
                        else
                        {
                            AddValue((float?)null);
                        }
                    }
                    else
                    {
                        AddValue((float?)null);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Skips null points and returns 0 when the line has no non-null point.
        /// </summary>
        public float FindMaxValue()
        {
            float maxValue = float.MinValue;
            bool atLeastOnce = false;

            lock(m_lock)
            {
                foreach (IChartValue value in Points)
                {
                    if (value.Value != null && value.Value > maxValue)
                    {
                        maxValue = (float)value.Value;
                        atLeastOnce = true;
                    }
                }
            }

            if (!atLeastOnce)
            {
                maxValue = 0.0f;
            }

            return maxValue;
        }

        /// <summary>
        /// Mirrors FindMaxValue: returns the smallest non-null value, or 0 when there is none.
        /// </summary>
        public float FindMinValue()
        {
            float minValue = float.MaxValue;
            bool atLeastOnce = false;

            lock (m_lock)
            {
                foreach (IChartValue value in Points)
                {
                    if (value.Value != null && value.Value < minValue)
                    {
                        minValue = (float)value.Value;
                        atLeastOnce = true;
                    }
                }
            }

            if (!atLeastOnce)
            {
                minValue = 0.0f;
            }

            return minValue;
        }

        /// <summary>
        /// True when more than Duration/2048 seconds have passed since the newest raw sample, or
        /// since the newest point when no samples are held. An empty line always needs a tick,
        /// because lastTime stays at DateTime.MinValue. Example: a line with Duration 3600 needs a
        /// tick after about 1.76 s without a new value.
        /// </summary>
        public bool NeedsTick()
        {
            DateTime lastTime = DateTime.MinValue;

            lock (m_lock)
            {
                if (m_sampleValues.Count > 0)
                {
                    lastTime = m_sampleValues[m_sampleValues.Count - 1].TimeStamp;
                }
                else if (Points.Count > 0)
                {
                    lastTime = Points[Points.Count - 1].TimeStamp;
                }
            }

            TimeSpan span = DateTime.Now - lastTime;
            return (span.TotalSeconds > (Duration / (double)MaxSamples));
        }

        private double SampleDuration
        {
            get
            {
                return (Duration / (double)MaxSamples);
            }
        }

        private void AddValue(float? value)
        {
            AddValue(value, DateTime.Now);
        }

        /// <summary>
        /// A non-null value arriving within SampleDuration of the first sample of the current
        /// interval joins m_sampleValues, and the last point takes their average and the new
        /// timestamp. Example with SampleDuration 1.76 s: 10 at 0 s adds a point of 10, 20 at 1 s
        /// changes that point to 15, and 30 at 2 s starts a new interval and adds a point of 30. A
        /// null value, or a value with no samples pending, purges expired points and appends a new
        /// point; a null also clears the samples.
        /// </summary>
        private void AddValue(float? value, DateTime timeStamp)
        {
            lock (m_lock)
            {
                if (value != null && m_sampleValues.Count > 0)
                {
                    // Is this the start of a new sampling period, or if no data has been captured yet?
                    if (((timeStamp - m_sampleValues[0].TimeStamp).TotalSeconds >= SampleDuration) || (Points.Count == 0))
                    {
                        m_sampleValues.Clear();
                        AddValue(value, timeStamp);
                    }
                    else
                    {
                        m_sampleValues.Add(new ChartValue(timeStamp, value));

                        IChartValue lastPoint = Points[Points.Count - 1];
                        lastPoint.Value = m_sampleValues.GetAverageValue();
                        lastPoint.TimeStamp = timeStamp;
                    }
                }
                else
                {
                    // Expired points are removed only when a new point is appended.
                    PurgeOldData();

                    if (value != null)
                    {
                        m_sampleValues.Add(new ChartValue(timeStamp, value));
                    }
                    else
                    {
                        m_sampleValues.Clear();
                    }

                    Points.Add(new ChartValue(timeStamp, value));
                }
            }

            OnPointsUpdated();
        }

        /// <summary>
        /// Removes points from the front while their age in whole seconds exceeds Duration, and
        /// stops at the first point that does not, so only a leading run of old points is removed.
        /// The caller holds m_lock.
        /// </summary>
        private void PurgeOldData()
        {
            while (Points.Count > 0)
            {
                if (Points[0].CalculateAge() > Duration)
                {
                    Points.RemoveAt(0);
                }
                else
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Writes the unit ID and the channel number, raised by ChartCache.StatusChartChannelOffset
        /// for status channels, then the shared duration and points block, in the order
        /// ChartCache.ReadData reads them. Channel is dereferenced, so ChartCache passes only Meter
        /// and Status lines here.
        /// </summary>
        public void WriteData(BinaryWriter bw)
        {
            lock (m_lock)
            {

                int channelOffset = 0;

                if (this.Channel is IStatusChannel)
                {
                    channelOffset = ChartCache.StatusChartChannelOffset;
                }

                bw.Write(Channel.MyUnit.UnitId);
                bw.Write(Channel.ChannelNumber + channelOffset);

                WriteCommonData(bw);
            }
        }

        /// <summary>
        /// Writes Duration, the point count, and each point's timestamp and value. Callers hold
        /// m_lock, so the count matches the points written.
        /// </summary>
        private void WriteCommonData(BinaryWriter bw)
        {
            bw.Write(Duration);
            bw.Write(Points.Count);

            foreach (IChartValue value in Points)
            {
                value.WriteData(bw);
            }
        }

        /// <summary>
        /// Keys a virtual line by its type as Int32 and its filename, in the order
        /// ChartCache.ReadVirtualData reads them.
        /// </summary>
        public void WriteVirtualData(BinaryWriter bw)
        {
            lock (m_lock)
            {
                bw.Write((int)this.Type);
                bw.Write(this.Filename);

                WriteCommonData(bw);
            }
        }

        /// <summary>
        /// Appends the given points after any existing ones, without sorting or merging. Used for
        /// provider history and for points read from the cache files.
        /// </summary>
        public void LoadValues(IEnumerable<IChartValue> values)
        {
            lock (m_lock)
            {
                Points.AddRange(values);
            }
        }

        #region Overrides

        public override string ToString()
        {
            return string.Format("{0} on {1} for {2} seconds", Channel.Label, Channel.MyUnit.UnitName, Duration.ToString());
        }
        #endregion //Overrides

        #region Event Subscription
        
        private void OnPointsUpdated()
        {
            if (PointsUpdated != null)
            {
                PointsUpdated(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Live values from a physical channel go through the same sampling as timer ticks.
        /// </summary>
        private void meter_NewValue(object sender, NewChartValueEventArgs e)
        {
            AddValue(e.Value);
        }

        #endregion //Event Subscription

        #region IDisposable Members

        /// <summary>
        /// Removes the subscription that matches the constructor used: a line with a Channel came
        /// from the physical-channel constructor, and a line without one came from the virtual
        /// constructor. A new delegate instance works for removal because delegates compare by
        /// target and method.
        /// </summary>
        public void Dispose()
        {
            if (Channel != null)
            {
                Channel.NewChartValue -= new EventHandler<NewChartValueEventArgs>(meter_NewValue);
            }
            else
            {
                VirtualChannelEngine.Instance.ValueChanged -= new EventHandler<VirtualChannelEventArgs>(Instance_ValueChanged);
            }
        }

        #endregion
    }
}
