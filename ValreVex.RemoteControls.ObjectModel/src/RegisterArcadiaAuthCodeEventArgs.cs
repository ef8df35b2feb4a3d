using System;

namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// Data for <see cref="IArcadiaSite.RegisterArcadiaAuthCode"/>: the unit that needs its Arcadia
    /// auth code registered and the codes it holds.
    /// </summary>
    public class RegisterArcadiaAuthCodeEventArgs : EventArgs
    {
        public string SerialNumber { get; private set; }
        public string UnitId { get; private set; }
        public string ArcadiaAuthCode { get; private set; }
        public string NocAuthCode { get; private set; }

        public RegisterArcadiaAuthCodeEventArgs(string serialNumber, string unitId, string arcadiaAuthCode, string nocAuthCode)
        {
            SerialNumber = serialNumber;
            UnitId = unitId;
            ArcadiaAuthCode = arcadiaAuthCode;
            NocAuthCode = nocAuthCode;
        }
    }
}
