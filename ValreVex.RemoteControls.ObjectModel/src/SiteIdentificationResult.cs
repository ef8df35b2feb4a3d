namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// This enumeration is used when attempting to identify a site. A SiteController can be identified by TcpIp, RS-232 or modem. 
    /// </summary>
    public enum SiteIdentificationResult
    {
        /// <summary>
        /// The zero value is DifferentUnitType, not success, so a default value never reads as a
        /// found unit.
        /// </summary>
        DifferentUnitType = 0,
        UnknownUnitId,
        AlreadyConnected,
        CommunicationError,
        UnitFound,
    };
}
