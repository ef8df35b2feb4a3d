using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ValreVex.AutoPilot.Logging;
using Xunit;
using static ValreVex.Tests.NavigatorJobsTests;

namespace ValreVex.Tests
{
    /// <summary>Export (Tools > Export Logged Data), driven through its dialog.</summary>
    [Collection("Alarm, logging and report jobs")]
    public class ExportJobsTests
    {
        /// <summary>
        /// Export writes the chosen table's rows of the live log database, logged between the
        /// chosen dates, to the chosen file.
        /// </summary>
        [Fact]
        public void ExportWritesTheLoggedRowsOfTheChosenDatesToTheFile()
        {
            string folder = Path.Combine(Path.GetTempPath(), "jobs-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string primary = Logger.Instance.PrimaryDatabase.FileName;
            string live = Path.Combine(folder, "Log.db");
            var database = new SqliteDatabase(live);
            foreach (var day in new[] { 5, 12, 20 })
            {
                database.Log(new StatusLog { NetworkName = "Export", SiteName = "Tx", SiteId = 7, Timestamp = new DateTime(2024, 3, day, 10, 0, 0, DateTimeKind.Utc), ChannelNumber = 2, StatusValue = true, StatusMessage = "Door " + day });
            }
            for (int i = 0; i < 100 && (long)database.CreateDataSet("SELECT COUNT(*) FROM StatusChanges").Tables[0].Rows[0][0] < 3; i++) Thread.Sleep(100);
            string file = Path.Combine(folder, "Status.csv");
            OnSta(() =>
            {
                try
                {
                    Logger.Instance.ReassignPrimaryDatabase(live);
                    using (var dialog = (Form)Create("ValreVex.AutoPilot.Dialogs.ExportDialog"))
                    {
                        dialog.Show();
                        Field<TextBox>(dialog, "txtFile").Text = file;
                        Field<ComboBox>(dialog, "cboTable").SelectedItem = "StatusChanges";
                        Field<DateTimePicker>(dialog, "dtpFrom").Value = new DateTime(2024, 3, 10);
                        Field<DateTimePicker>(dialog, "dtpTo").Value = new DateTime(2024, 3, 20);
                        Field<Button>(dialog, "btnExport").PerformClick();
                    }
                }
                finally { Logger.Instance.ReassignPrimaryDatabase(primary); }
            });

            string[] lines = File.ReadAllLines(file);
            Assert.Equal(3, lines.Length);
            Assert.StartsWith("\"UTCDateTime\"", lines[0]);
            Assert.Contains("\"Door 12\"", lines[1]);
            Assert.Contains("\"Export\"", lines[1]);
            Assert.Contains("\"Door 20\"", lines[2]);
            // The folder stays: the database's timers keep using its file.
        }
    }
}
