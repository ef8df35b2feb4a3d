/*
 * Holds one chart value; MeterChannel.OnNewValue builds it from NewValueEventArgs.Value.
 */
using System;

namespace ValreVex.RemoteControls.ObjectModel
{
    public class NewChartValueEventArgs : EventArgs
    {
        
        
        /// <summary>
        /// The measure channel value.
        /// </summary>
        public float Value { get; protected set; }
        public NewChartValueEventArgs( float f )
        {
            Value = f;
        }
    }
}
