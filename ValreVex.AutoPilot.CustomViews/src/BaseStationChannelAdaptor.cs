using System;
using System.ComponentModel;
using System.Drawing.Design;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.ArcSolo;
using ValreVex.AutoPilot.Logging;

namespace ValreVex.AutoPilot.CustomViews
{
	[Editor(typeof(BaseStationChannelAdaptorEditor), typeof(UITypeEditor))]
	public class BaseStationChannelAdaptor : ChannelAdaptor
	{
		/// <summary>
		/// Occurs when a new PTT Value is recorded.
		/// </summary>
		public event EventHandler <PttDataPointArgs > NewPttValue;

		/// <summary>
		/// Gets the BaseStationChannel being adapted.
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
		public BaseStationChannel BaseStationChannel { get; private set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="BaseStationChannelAdaptor"/> class.
		/// </summary>
		public BaseStationChannelAdaptor()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BaseStationChannelAdaptor"/> class.
		/// </summary>
		/// <param name="networkName">The name of the network.</param>
		/// <param name="unitNumber">The unit number of the site.</param>
		/// <param name="channelNumber">The channel number from the channel list.</param>
		/// <param name="autoSetProperties">if set to <c>true</c> related properties are set automatically.</param>
		public BaseStationChannelAdaptor(string networkName, int unitNumber, int channelNumber, bool autoSetProperties)
			: base(networkName, unitNumber, channelNumber, autoSetProperties)
		{
		}

		/// <summary>
		/// Sets Channel reference once adaptor is connected.
		/// </summary>
		/// <param name="component">Component that trigger this adaptor.</param>
		public override void Resolve(System.ComponentModel.IComponent component)
		{
			this.Component = component;
			IUnit unit = this.GetUnit();

			// Only ArcherUnit units can be bound; any other unit leaves the adaptor unresolved
			// with no channel.
			if (unit is ArcherUnit)
			{
				ArcherUnit site = unit as ArcherUnit;
				// ChannelNumber is a zero-based key into the base-station channel list; ToString
				// shows it as number plus one.
				this.BaseStationChannel = site.BaseStationChannels[this.ChannelNumber];
				// Every PTT point in the primary database is routed here and filtered in
				// OnNewPttValues. This handler is removed in Dispose.
				Logger.Instance.PrimaryDatabase.NewPttDataPoint += PrimaryDatabase_NewPttDataPoint;
				site.MySite.ConnectionStateChanged += MySite_ConnectionStateChanged;
				site.MySite.ConfigurationChanged += MySite_ConfigurationChanged;
				this.IsResolved = true;
			}
		}

		private void PrimaryDatabase_NewPttDataPoint(object sender, PttDataPointArgs e)
		{
			this.OnNewPttValues(e);
		}

		private void MySite_ConfigurationChanged(object sender, EventArgs e)
		{
			this.OnSourceAppearanceChanged();
		}

		private void MySite_ConnectionStateChanged(object sender, ValreVex.RemoteControls.ObjectModel.ConnectionStateChangedEventArgs e)
		{
			this.OnConnectionStateChanged(e.NewState == SiteConnectionState.Connected);
		}

		private void OnNewPttValues(PttDataPointArgs e)
		{
			// SiteId is compared with UnitNumber, so the unit number must equal the database's
			// site id for PTT values to pass through.
			if (e.SiteId == this.UnitNumber && e.Channel == this.ChannelNumber)
			{
				if (this.NewPttValue != null)
				{
					this.NewPttValue(this, e);
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Only a resolved adaptor hooked the logger, so an unresolved one does not start it here.
				if (this.IsResolved)
				{
					Logger.Instance.PrimaryDatabase.NewPttDataPoint -= PrimaryDatabase_NewPttDataPoint;
				}
				// Looks the unit up again, so it unhooks only if the same ArcherUnit is still
				// reachable.
				IUnit unit = this.GetUnit();
				if (unit is ArcherUnit)
				{
					ArcherUnit site = unit as ArcherUnit;
					site.MySite.ConnectionStateChanged -= MySite_ConnectionStateChanged;
					site.MySite.ConfigurationChanged -= MySite_ConfigurationChanged;
				}
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String"/> that represents this instance.
		/// </returns>
		public override string ToString()
		{
			ArcherUnit unit = GetUnit() as ArcherUnit;
			// Defaults shown before resolution: channel 0 on unit 5 gives "Ch 1 on site #5".
			string channelName = "Ch " + (ChannelNumber + 1).ToString();
			string siteName = "site #" + UnitNumber.ToString();
			if (unit != null)
			{
				siteName = unit.UnitName;
				// A unit found without this channel shows an empty channel name, giving " on "
				// followed by the unit name.
				if (unit.BaseStationChannels.Contains(ChannelNumber))
					channelName = unit.BaseStationChannels[ChannelNumber].ToString();
				else
					channelName = "";
			}
			return channelName + " on " + siteName;

		}
	}
}
