using ValreVex.RemoteControls.ObjectModel;
using System;
using System.Linq;


namespace ValreVex.RemoteControls.ArcPlus
{
    /// <summary>
    /// Represents the global SNMP configuration settings of an ArcPlus unit.
    /// </summary>
    public class SnmpSettings : ArcPlusSettings
    {
        #region NonVolatilePidValues
        /// <summary>
        /// A password for core SNMP access in the absence of SNMP USM (User-based Security Model).
        /// Accepts US-ASCII strings up to 31 characters.
        /// </summary>
        [PidProperty(PidParameter.SnmpCommunity, 1, "3.0")]
        [BulkPidProperty]
        public string CommunityString
        {
            get
            {
                return ArcData[PidParameter.SnmpCommunity, this].ToString();
            }

            set
            {
                ArcData[PidParameter.SnmpCommunity, this].SetData(value);
            }
        }

        /// <summary>
        /// Enables or disables standalone SNMP traps for ArcPlus Master (Does NOT affect +SNMP AsManager or +SNMP ISA Master traps )
        /// </summary>
        [PidProperty(PidParameter.SnmpEnableTraps, 1, "3.0")]
        [BulkPidProperty]
        public bool EnableTraps
        {
            get
            {
                return ArcData[PidParameter.SnmpEnableTraps, this].ToBool();

            }

            set
            {
                ArcData[PidParameter.SnmpEnableTraps, this].SetData(value);
            }
        }

        /// <summary>
        /// The SNMP Enterprise OID (Object Identifier) for User-mib custom traps
        /// (If set, the maximum value is "1.3.6.1.4.1.132.277"; otherwise, the maximum value is "1.3.6.1.4.1.nnnn",
        /// where nnnn is the current Enterprise OID initialized at the factory).
        /// </summary>
        [PidProperty(PidParameter.SnmpV1Enterprise, 5, "3.0")]
        [BulkPidProperty]
        public Protocol.Oid CustomTrapEnterpriseOid
        {
            get
            {
                // Stored in 5 bytes.
                return ArcData[PidParameter.SnmpV1Enterprise, this].ToOid();

            }

            set
            {
                ArcData[PidParameter.SnmpV1Enterprise, this].SetData(value);
            }
        }

        /// <summary>
        /// The Enable/Disable Custom Trap repeat rate. A value of -1 sets Increment Sequence Number; a value of 0 disables repeat traps.
        /// </summary>
        [PidProperty(PidParameter.SnmpV1RepeatRate, 2, "3.0")]
        [BulkPidProperty]
        public TimeSpan CustomTrapRepeatRate
        {
            get
            {
                // The device value is unsigned, so it reads as seconds between 0 and 65535 and
                // never as the -1 the summary mentions.
                return TimeSpan.FromSeconds(ArcData[PidParameter.SnmpV1RepeatRate, this].ToUInt16());
            }

            set
            {
                // Fractional seconds are truncated, and spans outside 0 to 65535 seconds wrap when
                // cast to ushort.
                ArcData[PidParameter.SnmpV1RepeatRate, this].SetData((ushort)value.TotalSeconds);
            }
        }

        /// <summary>
        /// Enables or disables standalone ArcPlus custom SNMP traps (Does NOT affect SNMP AsManager custom traps).
        /// </summary>
        [PidProperty(PidParameter.SnmpEnableCustomTraps, 1, "3.0")]
        [BulkPidProperty]
        public bool EnableCustomTraps
        {
            get
            {
                return ArcData[PidParameter.SnmpEnableCustomTraps, this].ToBool();

            }

            set
            {
                ArcData[PidParameter.SnmpEnableCustomTraps, this].SetData(value);
            }
        }
        #endregion NonVolatilePidValues




        /// <summary>
        /// Gets an ArcPlusSettingsCollection that represents the collection of SNMP manager settings.
        /// </summary>
        public ArcPlusSettingsCollection<SnmpManager> SnmpManagers { get; private set; }

        /// <summary>
        /// Gets an ArcPlusSettingsCollection that represents the collection of SNMP Trap Names.
        /// </summary>
        public ArcPlusSettingsCollection<CustomSnmpTrap> CustomTraps { get; private set; }

        /// <summary>
        /// The `SnmpManagers` and `CustomTraps` lists must be seeded so values are linked
        /// contextually to a site controller instance. Don't seed here!
        /// </summary>
        /// <param name="myArcPlus">The site controller for this SNMP configuration.</param>
        public SnmpSettings(ArcPlusUnit myArcPlus) : base(myArcPlus) {
            // Starts empty; the lists are filled by PrepareData so each entry is bound to this
            // unit.
            SnmpManagers = new ArcPlusSettingsCollection<SnmpManager>();
            CustomTraps = new ArcPlusSettingsCollection<CustomSnmpTrap>();
        }

        #region DataManagement
        /// <summary>
        /// Prepares +SNMP SnmpSettings for download.
        /// </summary>
        public override void PrepareData()
        {
            // Base preparation runs first, then both child lists are rebuilt from scratch.
            base.PrepareData();

            // Clearing first keeps repeated calls from adding duplicate managers.
            SnmpManagers.Clear();
            for (int i = 0; i < SnmpManager.MaxSnmpManagers; i++)
            {
                SnmpManagers.Add(new SnmpManager(MyArcPlus, i));
            };

            CustomTraps.Clear();
            // Always builds 64 custom trap entries, indexed 0 to 63.
            for (int i = 0; i < CustomSnmpTrap.MaxCustomSnmpTraps; i++)
            {
                CustomTraps.Add(new CustomSnmpTrap(MyArcPlus, i));
            }

            
        }

        /// <summary>
        /// Retrieves current config values from the ArcPlus.
        /// </summary>
        public override void RefreshData()
        {

            base.RefreshData();
            // The lists are rebuilt before refreshing, so earlier entry objects are replaced and
            // not reused.
            this.PrepareData();

            foreach (SnmpManager manager in SnmpManagers)
            {
                manager.RefreshData();
            }

            foreach (CustomSnmpTrap trap in CustomTraps)
            {
                trap.RefreshData();
            }

            // Own fields are refreshed after the child entries.
            ArcData.RefreshPidProperties(this);

            // The trap count is requested only when the site is set to download every parameter.
            if (ArcSite.Behavior.DownloadAllPids)
            {
                // One-shot request to the unit at this site letter; the answer arrives later, not
                // by the time this method returns.
                MyArcPlus.MySite.Connection.QueueMessage(new Protocol.Messages.MsgSubscribeOneShot(new Protocol.Pid(PidParameter.SnmpAsManagerTrapCount)), MyArcPlus.SiteLetter);
            }
        }

        /// <summary>
        /// Establishes default values for SnmpSettings.
        /// </summary>
        public override void CreateDefaultData()
        {
            base.CreateDefaultData();

            // Rebuilds the lists so every manager and custom trap entry gets default values.
            this.PrepareData();

            foreach (SnmpManager manager in SnmpManagers)
            {
                manager.CreateDefaultData();
            }

            foreach (CustomSnmpTrap trap in CustomTraps)
            {
                trap.CreateDefaultData();
            }
        }

        #endregion



    }
}
