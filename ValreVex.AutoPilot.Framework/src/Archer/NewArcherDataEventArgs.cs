using System;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.ArcSolo;

namespace ValreVex.AutoPilot.Framework.Archer
{
    #region Events

    /// <summary>
    /// When PTT data comes in we seek it out and send it up to any who are listening, like the archer trender for example
    /// Used to trend instrument voltage and battery level in the dashboard chart
    /// </summary>
    public class NewArcherDataEventArgs : System.EventArgs
    {
        /// <summary>
        /// The arrays are stored by reference, so subscribers share them with whoever raised the
        /// event.
        /// </summary>
        public ArcherUnit Unit;
        public float[] MeterValues;
        public bool[] StatusValues;
        public bool[] PttValues;

        public NewArcherDataEventArgs(ArcherUnit unit, float[] m, bool[] s, bool[] p)
        {
            Unit = unit;
            MeterValues = m;
            StatusValues = s;
            PttValues = p;
        }
    }

    #endregion Events
}
