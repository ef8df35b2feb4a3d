using System;

namespace ValreVex.RemoteControls.ArcPlus
{
    /// <summary>
    /// This class contains the parameters passed with the PidChanged event.
    /// </summary>
    public class PidChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the ARC Plus Parameter which has changed.
        /// </summary>
        public ArcParameter ArcParameter { get; private set; }

        /// <summary>
        /// Constructs an instance of the PidChangedEventArgs class.
        /// </summary>
        /// <param name="arcParameter">The changed ARC Plus Parameter.</param>
        public PidChangedEventArgs(ArcParameter arcParameter)
        {
            // The parameter object is passed on as it is, not copied, so handlers see its current
            // state.
            ArcParameter = arcParameter;
        }
    }
}
