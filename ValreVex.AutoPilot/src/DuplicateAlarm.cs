/*
 * Tracks a group of alarm rows: the constructor stores one row's hash and time, and each further
 * row passed to HandleOtherAlarm is counted and, if later, becomes the stored row.
 */
using System;
using Infragistics.Documents.Excel;
using Infragistics.Win.UltraWinDataSource;

namespace ValreVex.AutoPilot
{
    class DuplicateAlarm
    {
        public int AlarmHash { get; set; }
        public DateTime AlarmDateTime { get; set; }
        public int Count { get; set; }

        public DuplicateAlarm(UltraDataRow alarm)
        {
            AlarmHash = (int)alarm["AlarmHash"];
            AlarmDateTime = (DateTime)alarm["AlarmDateTime"];
        }

        public void HandleOtherAlarm(UltraDataRow alarm)
        {
            // Count starts at zero, so it excludes the constructor's row.
            Count++;

            DateTime oldestTimestamp = (DateTime)alarm["AlarmDateTime"];
            if (oldestTimestamp >AlarmDateTime)
            {
                AlarmDateTime = oldestTimestamp;
                AlarmHash = (int)alarm["AlarmHash"];
            }
        }
    }
}
