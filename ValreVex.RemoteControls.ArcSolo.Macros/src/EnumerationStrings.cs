/*
 * Supplies the display strings for parameter types whose value is picked from a fixed list,
 * building the table once on first access under a lock.
 */
using System.Collections.Generic;

namespace ValreVex.RemoteControls.ArcSolo.Macros
{
    public static class EnumerationStrings
    {
        private static object s_lock = new object();

        private static IDictionary<ParameterType, IList<string>> s_strings;
        /// <summary>
        /// Each read runs Initialize, and callers receive the shared dictionary itself, so a change
        /// made through it is seen everywhere. The lists are arrays, so Add or Remove on them
        /// throws NotSupportedException.
        /// </summary>
        public static IDictionary<ParameterType, IList<string>> Strings
        {
            get
            {
                Initialize();
                return s_strings;
            }
        }

        private static void Initialize()
        {
            lock (s_lock)
            {
                // Null doubles as the not-yet-built flag; the check happens inside the lock so
                // that only one thread fills the table.
                if (s_strings == null)
                {
                    s_strings = new Dictionary<ParameterType,
                        IList<string>>();

                    s_strings = new Dictionary<ParameterType, IList<string>>();
                    s_strings.Add(ParameterType.Calendar, new string[] { "Pre-Sunrise", "Sunrise", "Sunset", "Post-Sunset", "User 1", "User 2" });
                    s_strings.Add(ParameterType.InputChannelType, new string[] { "Status", "Meter" });
                    s_strings.Add(ParameterType.Limit, new string[] { "Low Critical", "Low Warning", "High Warning", "High Critical" });
                    s_strings.Add(ParameterType.Mute, new string[] { "Muted", "Unmuted" });
                    s_strings.Add(ParameterType.OffOn, new string[] { "Off", "On" });
                    s_strings.Add(ParameterType.Operator, new string[] { "=", "<>", "<", ">" });
                    s_strings.Add(ParameterType.RelayState, new string[] { "Off", "Raised", "Lowered" });
                    s_strings.Add(ParameterType.Severity, new string[] { "Warning", "Critical" });
                }
            }
        }
    }
}
