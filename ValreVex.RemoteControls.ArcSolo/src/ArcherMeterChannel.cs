/*
 * Extends the Arc Solo meter channel with alarm settings and reference-counted real-time updates.
 * Setting UpdatesEnabled to true adds a request, and setting it to false removes one. The first
 * request calls Subscribe, and the removal that brings the count back to zero calls Unsubscribe,
 * so several listeners share one subscription.
 */
namespace ValreVex.RemoteControls.ArcSolo
{
    using System;
    using System.Timers;
    using ValreVex.Core;
    using ValreVex.RemoteControls.ObjectModel;

    public class ArcherMeterChannel : ArcSoloMeterChannel, IRealTime
    {
        /// <summary>
        /// Count of outstanding update requests; it is clamped so it never stays below zero.
        /// </summary>
        private int m_updateListeners;

        public bool AlarmEnabled
        {
            get;
            set;
        }

        public int AlarmDelayMs
        {
            get;
            set;
        }

        public ArcherMeterChannel(ArcSoloBaseUnit myUnit) : base(myUnit)
        {
        }

        public bool UpdatesEnabled
        {
            get
            {
                return m_updateListeners > 0;
            }
            set
            {
                if (value)
                {
                    int num = this.m_updateListeners + 1;
                    this.m_updateListeners = num;
                    if (num == 1)
                    {
                        this.Subscribe();
                    }
                }
                else
                {
                    // A disable at zero gives -1, skips Unsubscribe, and is then reset to 0 by the
                    // check below.
                    int num = this.m_updateListeners - 1;
                    this.m_updateListeners = num;
                    if (num == 0)
                    {
                        this.Unsubscribe();
                    }
                }
                if (this.m_updateListeners < 0)
                {
                    this.m_updateListeners = 0;
                    return;
                }
            }
        }
    }
}
