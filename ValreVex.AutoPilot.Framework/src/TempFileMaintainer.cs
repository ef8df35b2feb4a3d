/*
 * Deletes a file, retrying for a limited time while it is in use, and logs a warning instead of
 * throwing when it cannot.
 */
using System;
using System.IO;
using System.Threading;
using ValreVex.Core.ApplicationEvents;

namespace ValreVex.AutoPilot.Framework
{
    public static class TempFileMaintainer
    {
        private static readonly TimeSpan s_defaultTimeout = TimeSpan.FromSeconds(3);
        /// <summary>Deletes files in the user's temp directory.</summary>
        public static void DeleteFile(string path)
        {
            DeleteFile(path, s_defaultTimeout);
        }

        public static void DeleteFile(string path, TimeSpan timeout)
        {
            var startTime = DateTime.Now;
            while (true)
            {
                try
                {
                    // File.Delete does not throw for a file that no longer exists, so that case
                    // ends the loop on the first pass.
                    File.Delete(path);
                }
                catch (IOException ex)
                {
                    // An IOException is retried every 250 ms until the timeout passes, about a
                    // dozen attempts for the default three seconds, and then logged once.
                    if (DateTime.Now - startTime < timeout)
                    {
                        Thread.Sleep(250);
                    }
                    else
                    {
                        ApplicationLog.WriteFormattedEntry(System.Diagnostics.EventLogEntryType.Warning, ex, "Unable to delete temp file: {0}.", path);
                        break;
                    }
                    continue;
                }
                catch (UnauthorizedAccessException ex)
                {
                    // Access denial is logged immediately, with no retry.
                    ApplicationLog.WriteFormattedEntry(System.Diagnostics.EventLogEntryType.Warning, ex, "Unable to delete temp file: {0}.", path);
                }
                break;
            }
        }
    }
}
