using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using ValreVex.RemoteControls.ArcSolo;
using ValreVex.RemoteControls.ArcPlus;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.AutoPilot.Logging;

namespace ValreVex.AutoPilot.CustomViews
{
	[Editor(typeof(AlarmCountAdaptorEditor), typeof(UITypeEditor))]
	public class AlarmCountAdaptor : ChannelAdaptor
    {
		/// <summary>
		/// Initializes a new instance of <see cref="AlarmCountAdaptor"/>.
		/// </summary>
		public AlarmCountAdaptor()
        {
        }

		/// <summary>
		/// Initializes a new instance of <see cref="AlarmCountAdaptor"/>.
		/// </summary>
		/// <param name="networkName">The name of the network used by the adaptor.</param>
		/// <param name="unitNumber">The unit used by the adaptor.</param>
		/// <param name="channelNumber">The channel used by the adaptor.</param>
		/// <param name="autoSetProperties">The setting for whether or not to set related properties when the adaptor is bound to a channel.</param>
		public AlarmCountAdaptor(string networkName, int unitNumber, int channelNumber, bool autoSetProperties)
			: base(networkName, unitNumber, channelNumber, autoSetProperties)
		{
		}

		/// <summary>
		/// The unit being adapted.
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
		public UnitBase  Unit { get; set; }

		/// <summary>
		/// Sets unit reference once adaptor is connected.
		/// </summary>
		/// <param name="component">The component being adapted.</param>
		public override void Resolve(IComponent component)
        {
            // Any exception while binding is swallowed, so a failed resolve leaves the adaptor
            // silently unbound with IsResolved still false.
            try
            {
                Component = component;
                // GetUnit may return a unit that is not a UnitBase; the cast then yields null and
                // no events are hooked.
                Unit = this.GetUnit() as UnitBase;
                if (Unit != null)
                {
                    Unit.AlarmList.AlarmInactivated += AlarmList_AlarmInactivated;
                    Unit.AlarmList.AlarmRemoved += AlarmList_AlarmRemoved;
                    Unit.AlarmList.NewAlarm += AlarmList_NewAlarm;
                    Unit.AlarmList.ActiveAlarmCountChanged += AlarmList_ActiveAlarmCountChanged;
                    Unit.MySite.ConnectionStateChanged += MySite_ConnectionStateChanged;
                    // Raised once straight away so the display shows the current count and
                    // connection state without waiting for the first alarm or state event.
                    OnDataChanged();
                    OnConnectionStateChanged(Unit.MySite.SiteConnectionState);
                }
                // Set even when no unit was found, so a resolved adaptor may still have a null
                // Unit.
                IsResolved = true;

            }
            catch
            {
            }
        }

		/// <summary>
		/// A connection change raises a data change and reports the site's current connection
		/// state.
		/// </summary>
		private void MySite_ConnectionStateChanged(object sender, ValreVex.RemoteControls.ObjectModel.ConnectionStateChangedEventArgs e)
        {
            OnDataChanged();
            OnConnectionStateChanged(Unit.MySite.SiteConnectionState);
        }

		private void AlarmList_NewAlarm(object sender, AlarmEventArgs e)
        {
            OnDataChanged();
        }

		private void AlarmList_AlarmRemoved(object sender, AlarmEventArgs e)
        {
            OnDataChanged();
        }

		private void AlarmList_AlarmInactivated(object sender, AlarmEventArgs e)
        {
            OnDataChanged();
        }

		private void AlarmList_ActiveAlarmCountChanged(object sender, EventArgs e)
        {
            OnDataChanged();
        }

		/// <summary>
		/// Returns a human readable string describing this instance.
		/// </summary>
		/// <returns>A human readable description of this instance.</returns>
		public override string ToString()
		{
			return "Active Alarm Count Adaptor";
		}
    }
}
