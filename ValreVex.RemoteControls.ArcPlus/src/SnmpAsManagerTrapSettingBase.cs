namespace ValreVex.RemoteControls.ArcPlus
{
    /// <summary>
    /// Shared shape of the V1 and V2 trap definitions, so callers can edit the common trap fields
    /// without knowing the version.
    /// </summary>
    public abstract class SnmpAsManagerTrapSettingBase : ArcPlusSettings
    {
        // If present, this particular SNMP AC unit will be sending SNMP AsManager traps
        // to a configured +SNMP Manager for this Host
        // +SNMP ISA Master Unit0-256
        public abstract byte Device { get; set; }

        // The following fields constitute a SNMP Trap Definition
        public abstract string AlarmMessage { get; set; }

 
        public abstract Protocol.ArcPlusAlarmSeverity Severity { get; set; }

        public abstract byte DialOutList { get; set; }

      
        public abstract byte EmailList { get; set; }


        

        /// <summary>
        /// Only binds the unit; each subclass sets its own index and parameter mapping.
        /// </summary>
        public SnmpAsManagerTrapSettingBase(ArcPlusUnit myArcPlus) : base(myArcPlus) { }
    }
}
