using ValreVex.RemoteControls.ObjectModel;
using System;
using System.Xml.XPath;

namespace ValreVex.RemoteControls.ArcPlus
{
    /// <summary>Represent a single 16-channel Arc-Plus unit.</summary>
    public sealed class Arc16Unit : ArcUnit
    {
        /// <summary>
        /// Stays false until the first NetworkStillHere update, so the attachment state seen then
        /// sets the baseline and raises no change event.
        /// </summary>
        bool m_gotFirstLinkStatus;
        /// <summary>
        /// Starts true, so the first change reported after the baseline is treated as a detach.
        /// </summary>
        bool m_lastLinkStatus = true;
                
        /// <summary>
        /// Returns the current unit name
        /// </summary>
        [PidProperty(PidParameter.LabelName, 1)]
        public override string UnitName
        {
            // The name comes from the LabelName PID data; the empty setter makes assignment a
            // no-op, so renaming goes through the PID.
            get { return ArcData[PidParameter.LabelName].ToString(); }
            set { }
        }

        /// <summary>Initializes a new instance of the <see cref="Arc16Unit"/> class.</summary>
        /// <param name="mySite">The arc site that hosts this unit.</param>
        /// <param name="siteLetter">The site letter of this unit. This must be greater than zero.</param>
        public Arc16Unit(ArcSite mySite,
            Protocol.Packets.ArcUnitNumber siteLetter) :
            base(mySite, siteLetter)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="Arc16Unit"/> class.</summary>
        /// <param name="xml">The XML configuration of the unit.</param>
        /// <param name="mySite">The Arc site that hosts this unit.</param>
        /// <param name="siteLetter">The site letter of this unit.</param>
        public Arc16Unit(
            IXPathNavigable xml,
            ArcSite mySite,
            Protocol.Packets.ArcUnitNumber siteLetter) :
            base(xml, mySite, siteLetter)
        {
        }

        /// <summary>
        /// Returns the amount of analog channels on the arc unit
        /// </summary>
        public override int ChannelCount
        {
            // Always 16 whatever is assigned, because the setter discards the value; assignments
            // elsewhere only document intent.
            get { return 16; }
            set { }
        }

        /// <summary>Refreshes the arc unit's channel data, and updates the unit name.</summary>
        public override void RefreshData()
        {
            // Base data is refreshed before the channels are rebuilt and their data read, so the
            // channel refresh works on current unit data.
            base.RefreshData();
            ChannelCount = 16;
            CreateChannels();
            RefreshChannelData();
        }

        /// <summary>Creates the default data for this unit.</summary>
        /// <param name="unitName">Name of the unit.</param>
        /// <param name="alias">The alias for the unit.</param>
        /// <param name="hierarchy">A string indicating where the unit is in the system hierarchy.</param>
        /// <exception cref="ArcPlusNotFoundException">The site has no Arc-Plus unit.</exception>
        public override void CreateDefaultUnit(
              string unitName, 
              ushort alias,
              string hierarchy)
        {
            // Default data is created before the Arc-Plus check, so it is already reset even when
            // the exception is thrown.
            CreateDefaultData();

            if (MySite.ArcPlus == null)
            {
                throw new ArcPlusNotFoundException();
            }
        
            Alias = alias;

            // The alias also goes into the next free entry of the host Arc-Plus site list, only
            // when such an entry exists.
            if (MySiteListItemExists()) MySite.ArcPlus.SiteList.FindNextAvailableSiteListItem().Alias = alias;
            Hierarchy = hierarchy;

            // The label is stored as ASCII bytes, so characters outside ASCII do not survive the
            // round trip.
            ArcData.RegisterInitializedPid(new Protocol.Pid(PidParameter.LabelName), System.Text.ASCIIEncoding.ASCII.GetBytes(unitName));

            ChannelCount = 16;
            CreateChannels();
            // Channels must exist before their default data is filled in.
            RefreshChannelDefaultData();

            // The alarm list is cleared first so defaults are not added on top of entries already
            // there.
            AlarmList.Clear();
            AlarmList.CreateDefaultData();
        }

        /// <summary>
        /// Determines whether this instance is attached.
        /// </summary>
        /// <returns>true if the current instance is attached to the site; otherwise false.</returns>
        private bool IsUnitAttached()
        {
            // Site letters count from 1 while bits count from 0: letter 3 gives shift 2, testing
            // bit value 4 of Arc16Sites.
            int mask = (int)SiteLetter - 1;
            return (MySite.ArcPlus.Arc16Sites >> mask & 0x01) == 0x01;
        }

        /// <summary>
        /// Returns whether the unit is connected to the telemetry system.
        /// </summary>
        /// <returns>True if the unit is connected, false otherwise.</returns>
        public override bool IsUnitConnected()
        {
            // Connected only when the link is up and the host Arc-Plus reports this unit's bit as
            // attached.
            return base.IsUnitConnected() && IsUnitAttached();
        }

        /// <summary>
        /// Event that is fired when there is a pid or ack update on the unit.
        /// </summary>
        /// <param name="sender">
        /// The object that triggered the update.
        /// </param>
        /// <param name="e">
        /// A <see cref="DataUpdateEventArgs"/> describing which pid was updated with new data.
        /// </param>
        protected internal override void UnitDataUpdate(object sender, DataUpdateEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            base.UnitDataUpdate(sender, e);

            if (e.PidValue.Pid.Parameter == PidParameter.NetworkStillHere)
            {
                bool attached = IsUnitAttached();

                // Fires only on a change after the baseline; repeated equal states raise nothing.
                if (m_gotFirstLinkStatus && attached != m_lastLinkStatus)
                {
                    m_lastLinkStatus = attached;
                    OnUnitLinkStatusChanged();
                }

                m_gotFirstLinkStatus = true;
            }
        }
    }
}
