/*
 * Shows an SNMP unit's channels as Parameter/Value rows in a read-only grid and keeps those values
 * current. OnLoad adds one row for each non-obsolete meter, string and status channel, records it
 * in m_rowMap and subscribes to that channel's change event. Each handler formats the new value
 * and passes it to UpdateValue, which moves to the UI thread, rewrites the mapped row and rebinds
 * the grid. UnregisterEvents later detaches the handlers from the non-obsolete channels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.Snmp;

namespace ValreVex.AutoPilot.DefaultViews
{
    public partial class NetworkDeviceDefaultView : DefaultViewBase
    {
        /// <summary>
        /// Casts the base MyUnit on each read, so it throws InvalidCastException if MyUnit holds a
        /// unit of another type.
        /// </summary>
        public SnmpUnit MySnmpUnit { get { return (SnmpUnit)MyUnit; } }

        // used to update rows in grid
        private Dictionary<IChannel, Infragistics.Win.UltraWinDataSource.UltraDataRow> m_rowMap =
            new Dictionary<IChannel, Infragistics.Win.UltraWinDataSource.UltraDataRow>();

        public NetworkDeviceDefaultView()
        {
            InitializeComponent();
        }

        public NetworkDeviceDefaultView(SnmpUnit unit)
            : base(unit)
        {
            InitializeComponent();

            // Only this unit-bearing constructor sets Connected; the parameterless one just builds
            // the controls.
            Connected = true;
        }

        protected override void DefaultViewBase_NewStatus(object sender, NewStatusEventArgs e)
        {
            // For status channels the row's value is the channel's current label text.
            UpdateValue(sender as IChannel, e.CurrentLabel, e.Online);
        }

        protected override void DefaultViewBase_NewValue(object sender, NewValueEventArgs e)
        {
            // Only MeterChannel<SnmpUnit> senders update a row; a meter of any other type
            // subscribed in OnLoad is ignored here.
            MeterChannel<SnmpUnit> meterChannel = sender as MeterChannel<SnmpUnit>;
            if(meterChannel != null)
            {
                UpdateValue(meterChannel, GetValueString(meterChannel), e.Online);
            }
        }

        private void stringChannel_NewValue(object sender, NewStringValueEventArgs e)
        {
            // The string-value event carries no online flag, so the text is always shown as
            // online. The row colour in UpdateValue still follows channel.Online.
            UpdateValue(sender as IChannel, e.Value, true);
        }

        protected override void OnLoad(EventArgs e)
        {
            foreach (IMeterChannel meterChannel in MySnmpUnit.MeterChannels)
            {
                SnmpMeterChannel localMeterChannel = meterChannel as SnmpMeterChannel;

                // Meter channels that are not SnmpMeterChannel are always shown; only SNMP meter
                // channels can be skipped as obsolete.
                if (localMeterChannel == null || !localMeterChannel.Obsolete)
                {
                    AddRow(meterChannel, meterChannel.Label, GetValueString(meterChannel), meterChannel.Online);
                    meterChannel.NewValue += new EventHandler<NewValueEventArgs>(DefaultViewBase_NewValue);
                }
            }

            foreach (IStringChannel stringChannel in MySnmpUnit.StringChannels)
            {
                // This is a direct cast, so a string channel of any other type throws
                // InvalidCastException. The status loop below does the same.
                SnmpStringChannel localStringChannel = (SnmpStringChannel)stringChannel;
                if (!localStringChannel.Obsolete)
                {
                    AddRow(localStringChannel, localStringChannel.Label, localStringChannel.Value, localStringChannel.Online);
                    localStringChannel.NewValue += new EventHandler<NewStringValueEventArgs>(stringChannel_NewValue);
                }
            }

            foreach (IStatusChannel statusChannel in MySnmpUnit.StatusChannels)
            {
                SnmpStatusChannel localStatusChannel = (SnmpStatusChannel)statusChannel;

                if (!localStatusChannel.Obsolete)
                {
                    // The channel's ToString() becomes the Parameter text and CurrentLabel the
                    // Value text.
                    AddRow(localStatusChannel, localStatusChannel.ToString(), localStatusChannel.CurrentLabel, localStatusChannel.Online);
                    localStatusChannel.NewStatus += new EventHandler<NewStatusEventArgs>(DefaultViewBase_NewStatus);
                }
            }
        }

        /// <summary>
        /// For ping channels, a negative value gives "Not responding", zero gives "&lt; 1 ms" and
        /// 12 gives "12 ms". For other channels, if GetFormattedValue returns "3.3" and Units is
        /// "V", the result is "3.3 V".
        /// </summary>
        private string GetValueString(IMeterChannel channel)
        {
            string valueString;

            if (channel is PingResponseMeterChannel)
            {
                if (channel.Value < 0f)
                {
                    valueString = "Not responding";
                }
                else if (channel.Value > 0f)
                {
                    valueString = channel.Value.ToString() + " ms";
                }
                else
                {
                    valueString = "< 1 ms";
                }
            }
            else
            {
                valueString = channel.GetFormattedValue();

                if (!String.IsNullOrEmpty(channel.Units))
                {
                    valueString += " " + channel.Units;
                }
            }

            return valueString;
        }

        /// <summary>
        /// Offline channels show the Offline text instead of the value. Dictionary.Add throws
        /// ArgumentException if the same channel is added twice, so a second OnLoad on one instance
        /// would fail.
        /// </summary>
        private void AddRow(IChannel channel, string name, string value, bool online)
        {
            if (!online)
            {
                value = Offline;
            }

            // The array order matches the data source columns, Parameter first and Value second.
            Infragistics.Win.UltraWinDataSource.UltraDataRow row = udsReadings.Rows.Add(new object[] { name, value });

            m_rowMap.Add(channel, row);
        }

        private delegate void UpdateValueInvoker(IChannel channel, string value, bool online);

        private void UpdateValue(IChannel channel, string value, bool online)
        {
            // Calls from another thread are queued to the UI thread with BeginInvoke and return at
            // once; the queued call re-enters this method.
            if (InvokeRequired)
            {
                BeginInvoke(new UpdateValueInvoker(UpdateValue), channel, value, online);
                return;
            }

            // A queued call can run after teardown has begun, and it is dropped then.
            if (IsDisposed || Disposing)
            {
                return;
            }

            // Channels with no row, such as obsolete ones, are ignored.
            if (m_rowMap.ContainsKey(channel))
            {
                // The grid row is found through the data row's list index. Its colour reads
                // channel.Online now, while the text below follows the online argument.
                grdReadings.Rows.GetRowWithListIndex(m_rowMap[channel].Index).Appearance.ForeColor = channel.Online ? Color.Black : Color.Gray;
                // Column 1 is the Value column.
                m_rowMap[channel][1] = online ? value : Offline;

                // The grid is rebound only while it is visible.
                if (grdReadings.Visible == true)
                {
                    grdReadings.DataBind();
                }
            }
        }

        /// <summary>
        /// Removing a fresh delegate instance works because delegate removal matches on target and
        /// method, not on the instance.
        /// </summary>
        protected override void UnregisterEvents()
        {
            foreach (IMeterChannel meterChannel in MySnmpUnit.MeterChannels)
            {
                SnmpMeterChannel localMeterChannel = meterChannel as SnmpMeterChannel;
                if (localMeterChannel == null || !localMeterChannel.Obsolete)
                {
                    meterChannel.NewValue -= new EventHandler<NewValueEventArgs>(DefaultViewBase_NewValue);
                }
            }

            foreach (IStatusChannel statusChannel in MySnmpUnit.StatusChannels)
            {
                SnmpStatusChannel localStatusChannel = statusChannel as SnmpStatusChannel;
                if (localStatusChannel == null || !localStatusChannel.Obsolete)
                {
                    statusChannel.NewStatus -= new EventHandler<NewStatusEventArgs>(DefaultViewBase_NewStatus);
                }
            }

            foreach (IStringChannel stringChannel in MySnmpUnit.StringChannels)
            {
                SnmpStringChannel localStringChannel = (SnmpStringChannel)stringChannel;

                if (!localStringChannel.Obsolete)
                {
                    localStringChannel.NewValue -= new EventHandler<NewStringValueEventArgs>(stringChannel_NewValue);
                }
            }
        }
    }
}
