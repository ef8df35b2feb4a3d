/*
 * Base for an alarm notification list kept in a unit's settings. A list counts as empty when it
 * has no name, and GetUsedNumbers collects the numbers of the lists that do have one.
 */
using System;
using System.Collections.Generic;
using ValreVex.Core;
using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.ArcPlus.Protocol.Messages;

namespace ValreVex.RemoteControls.ArcPlus
{
    public abstract class AlarmNotificationList : ArcPlusSettings, IAlarmNotificationList
    {
        /// <summary>
        /// The default list number
        /// </summary>
        public const byte NotSet = 0xFF;

        /// <summary>
        /// Gets or sets the header of this notification list.
        /// </summary>
        public abstract string ListName { get; set; }

        public byte ListNumber { get; set; }

        public bool IsEmpty
        {
            get
            {
                // A null or empty ListName makes the list count as empty.
                return String.IsNullOrEmpty(ListName);
            }
        }

        public override string ToString()
        {
            return ListName;
        }

        protected AlarmNotificationList(ArcPlusUnit myArcPlus)
            : base(myArcPlus)
        {
        }

        /// <summary>
        /// Walks the collection in order and returns the ListNumber of each non-empty list.
        /// Duplicates are kept, and a collection of only empty lists yields an empty result.
        /// </summary>
        public static IList<byte> GetUsedNumbers<T>(ArcPlusSettingsCollection<T> list)
            where T : ArcPlusSettings, IAlarmNotificationList
        {
            var numbers = new List<byte>();
            foreach (var notifocationList in list)
            {
                if (!notifocationList.IsEmpty)
                {
                    numbers.Add(notifocationList.ListNumber);
                }
            }
            return numbers;
        }
    }
}
