/*
 * Holds the display names for enumerated parameter types, keyed by ParameterType. Each value is an
 * ordered list of labels. The dictionary is built lazily under a lock on the first read of
 * Strings, and every later read returns that same shared instance.
 */
using System.Collections.Generic;
namespace ValreVex.RemoteControls.ArcPlus.Macros
{
    public static class EnumerationStrings
    {
        #region Initialization
        private static object s_lock = new object();
        private static void Initialize()
        {
            lock (s_lock)
            {
                // Uses the null dictionary itself as the "not built yet" signal, so there is no
                // separate flag.
                if (s_strings == null)
                {
                    s_strings = new Dictionary<ParameterType, IList<string>>();
                    s_strings = new Dictionary<ParameterType,IList<string>>();
                    s_strings.Add(ParameterType.Calendar, new string[] {
                        "Pre-Sunrise",
                        "Sunrise",
                        "Sunset",
                        "Post-Sunset",
                        "User 1",
                        "User 2"
                        });
                    s_strings.Add(ParameterType.InputChannelType, new string[] {
                        "Status",
                        "Meter"
                        });
                    s_strings.Add(ParameterType.Limit, new string[] {
                        "Low Critical",
                        "Low Warning",
                        "High Warning",
                        "High Critical"
                        });
                    s_strings.Add(ParameterType.Mute, new string[] {
                        "Muted",
                        "Unmuted"
                        });
                    s_strings.Add(ParameterType.OffOn, new string[] {
                        "Off",
                        "On"
                        });
                    // The comparison operators appear in this order; the labels are shown as
                    // listed.
                    s_strings.Add(ParameterType.Operator, new string[] {
                        "=",
                        "<>",
                        "<",
                        ">"
                        });
                    s_strings.Add(ParameterType.RelayState, new string[] {
                        "Off",
                        "Raised",
                        "Lowered"
                        });
                    s_strings.Add(ParameterType.Severity, new string[] {
                        "Warning",
                        "Critical"
                        });
                }
            }
        }
        #endregion

        private static IDictionary<ParameterType, IList<string>> s_strings;
        /// <summary>
        /// Builds the table if needed and returns the shared dictionary itself, not a copy. Any
        /// change a caller makes to it is seen by every other caller.
        /// </summary>
        public static IDictionary<ParameterType, IList<string>> Strings
        {
            get
            {
                Initialize();
                return EnumerationStrings.s_strings;
            }
        }


    }
}
