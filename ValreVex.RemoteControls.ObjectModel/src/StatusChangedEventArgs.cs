/*
 * Tells MacroBase.StatusChanged handlers whether the macro is now running.
 */
using System;

namespace ValreVex.RemoteControls.ObjectModel
{
    public class StatusChangedEventArgs : EventArgs
    {
        public bool Running { get; set; }

        public StatusChangedEventArgs(bool running)
        {
            Running = running;
        }
    }
}
