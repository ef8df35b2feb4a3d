/*
 * Wraps the generated Settings.Default for the GscCommandAisRaise user setting. Reading returns
 * the stored value. Writing a different value stores it, saves user settings and then raises the
 * static GscCommandAisRaiseChanged event.
 */
using System;

namespace ValreVex.RemoteControls.Gsc
{
    /// <summary>
    /// This class is the home for all application settings.  
    /// 
    /// Some settings are set via preferences and saved to 
    /// global settings.
    /// </summary>
    public static class Setting
    {
        #region Aisle Control
        public static bool GscCommandAisRaise
        {
            get
            {
                return global::ValreVex.RemoteControls.Gsc.Properties.Settings.Default.GscCommandAisRaise;
            }
            set
            {
                // An equal value returns early, so no save or event happens when nothing changed.
                if (global::ValreVex.RemoteControls.Gsc.Properties.Settings.Default.GscCommandAisRaise != value)
                {
                    global::ValreVex.RemoteControls.Gsc.Properties.Settings.Default.GscCommandAisRaise = value;
                    global::ValreVex.RemoteControls.Gsc.Properties.Settings.Default.Save();
                    OnGscCommandAisRaiseChanged();
                }
            }
        }
        public static event EventHandler GscCommandAisRaiseChanged;
        private static void OnGscCommandAisRaiseChanged()
        {
            if (GscCommandAisRaiseChanged != null)
            {
                // Handlers receive a null sender because the event is static.
                GscCommandAisRaiseChanged(null, EventArgs.Empty);
            }
        }
        #endregion
    }
}
