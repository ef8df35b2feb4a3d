/*
 * Represents a raise/lower command relay channel of an ArcSolo unit. Raise and Lower only forward
 * the channel number to the unit's site. UpdateCommand applies a relay state reported back, marks
 * that a value has arrived and raises RelayStateChanged. Save and Load persist labels, visibility,
 * mode and pairing as named XML settings.
 */
using System.Xml;
using System.Xml.XPath;

using ValreVex.Core;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ArcSolo
{
	public class ArcSoloCommandChannel : CommandChannelBase<ArcSoloBaseUnit>
	{
		private bool m_Visible;
		private bool m_Paired;

		public ArcSoloCommandChannel(ArcSoloBaseUnit myUnit) : base(myUnit)
		{
		}

		public override bool Visible
		{
			get { return m_Visible; }
		}

		public bool Paired
		{
			get { return m_Paired; }
		}

		public override bool Online
		{
			// The channel counts as online while the site is Connected or UpdatingSettings; any
			// other connection state reports offline.
			get { return MyUnit.MySite.SiteConnectionState == SiteConnectionState.Connected || MyUnit.MySite.SiteConnectionState == SiteConnectionState.UpdatingSettings; }
		}

		public void SetVisible(bool b)
		{
			m_Visible = b;
		}

		public void SetPaired(bool b)
		{
			m_Paired = b;
		}

		public override void Lower()
		{
			MyUnit.MySite.Lower(ChannelNumber);
		}

		public override void Raise()
		{
			MyUnit.MySite.Raise(ChannelNumber);
		}

		/// <summary>
		/// The state is stored and the value marked received before the event fires, so handlers
		/// already see the new RelayState.
		/// </summary>
		internal void UpdateCommand(CommandRelayState state)
		{
			RelayState = state;
			bool b = ValueReceived;
			SetValueReceived();
			OnRelayStateChanged(new RelayStateChangedEventArgs(state));
		}

		internal void Save(XmlWriter xml)
		{
			// Each channel becomes one Command element. Load reads back the same setting names, so
			// renaming one here breaks reading saved files. Load does not read Channel.
			xml.WriteStartElement("Command");
			xml.AddSetting("Channel", ChannelNumber);
			xml.AddSetting("RaiseLabel", RaiseLabel);
			xml.AddSetting("LowerLabel", LowerLabel);
			xml.AddSetting("Visible", Visible);
			xml.AddSetting("Mode", (int)Mode);
			xml.AddSetting("Paired", Paired);
			xml.WriteEndElement();
		}

		internal void Load(XPathNavigator xml)
		{
			// When no label is stored, defaults come from the channel number: for channel 3 these
			// are "Raise 3" and "Lower 3".
			RaiseLabel = xml.ReadValue("RaiseLabel", "Raise " + ChannelNumber);
			LowerLabel = xml.ReadValue("LowerLabel", "Lower " + ChannelNumber);
			SetVisible(xml.ReadValue("Visible", false));
			// Save stores Mode as its integer value, so this cast restores it; a missing setting
			// gives mode 0.
			Mode = (CommandMode)xml.ReadValue("Mode", 0);
			SetPaired(xml.ReadValue("Paired", false));
		}
	}
}
