using System;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.IO;
using System.Linq;
using ValreVex.AutoPilot.Logging;
using ValreVex.AutoPilot.Logging.LogItems;
using ValreVex.RemoteControls.ArcSolo;
using ValreVex.RemoteControls.ObjectModel;
using Xunit;

namespace ValreVex.Tests
{
    public class LoggingTests
    {
        /// <summary>A virtual channel value as the text log writes it.</summary>
        private sealed class VirtualLine : ILogItem
        {
            private readonly string m_text;

            public VirtualLine(DateTime timestamp, string text)
            {
                Timestamp = timestamp;
                m_text = text;
            }

            public int SiteId => 0;
            public DateTime Timestamp { get; }
            public IUnit Unit => null;
            public string TableName => "VirtualStatusChanges";
            public string FieldList => "";
            public string ParameterList => "";
            public string ToLogString() => m_text;
            public string ToCsvString() => TextDatabase.GetTimestampString(Timestamp) + TextDatabase.SeparatorString + "\"" + m_text + "\"";
            public int CompareTo(ILogItem other) => Timestamp.CompareTo(other.Timestamp);
            public TCommand CreateInsertCommand<TCommand, TParameter>() where TCommand : DbCommand, new() where TParameter : DbParameter, new() => throw new NotSupportedException();
            public DbCommand CreateInsertCommand(DbConnection conn) => throw new NotSupportedException();
        }

        [Fact]
        public void TextLogIsArchivedWhenItHoldsTheRowLimit()
        {
            string root = Path.Combine(Path.GetTempPath(), "textlog-" + Guid.NewGuid().ToString("N"));
            var database = new TextDatabase { Folder = Path.Combine(root, "Text"), ArchiveFolder = Path.Combine(root, "Archive") };
            Directory.CreateDirectory(database.Folder);
            Directory.CreateDirectory(database.ArchiveFolder);
            TextDatabase.Separator = ValueSeparator.Comma;
            TextDatabase.MaintenanceMode = FileMaintenanceMode.Archive;
            TextDatabase.MaintenanceUnits = FileMaintenanceUnits.Rows;
            TextDatabase.MaintenanceInterval = 2;
            try
            {
                DateTime now = DateTime.Now;
                database.LogVirtualChannelStatusChange(new VirtualLine(now, "Door = True"));
                database.LogVirtualChannelStatusChange(new VirtualLine(now.AddSeconds(1), "Door = False"));
                database.LogVirtualChannelStatusChange(new VirtualLine(now.AddSeconds(2), "Door = True"));

                string[] archived = Directory.GetFiles(database.ArchiveFolder);
                string archive = Assert.Single(archived);
                Assert.Equal("Virtual Channels [" + DateTime.Now.ToString("yyMMdd") + "] (1).txt", Path.GetFileName(archive));
                string[] old = File.ReadAllLines(archive);
                Assert.Equal(3, old.Length);
                Assert.StartsWith("\"Timestamp\",\"Channel Name\"", old[0]);
                Assert.EndsWith("\"Door = False\"", old[2]);

                string[] live = File.ReadAllLines(Path.Combine(database.Folder, "Virtual Channels.txt"));
                Assert.Equal(new[] { old[0], TextDatabase.GetTimestampString(now.AddSeconds(2)) + ",\"Door = True\"" }, live);
            }
            finally
            {
                TextDatabase.MaintenanceMode = FileMaintenanceMode.None;
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void RenamingANetworkLeavesTheLogsOfANetworkWhoseNameStartsWithIt()
        {
            string root = Path.Combine(Path.GetTempPath(), "textlog-" + Guid.NewGuid().ToString("N"));
            var database = new TextDatabase { Folder = Path.Combine(root, "Text"), ArchiveFolder = Path.Combine(root, "Archive") };
            Directory.CreateDirectory(database.Folder);
            Directory.CreateDirectory(database.ArchiveFolder);
            try
            {
                File.WriteAllText(Path.Combine(database.Folder, "North - Tx1 (4).txt"), "");
                File.WriteAllText(Path.Combine(database.Folder, "Northern - Rx2 (5).txt"), "");
                database.RenameNetwork("North", "South");
                Assert.Equal(new[] { "Northern - Rx2 (5).txt", "South - Tx1 (4).txt" }, Directory.GetFiles(database.Folder).Select(Path.GetFileName).OrderBy(n => n));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        /// <summary>A PTT sample that cannot be stored fails its batch: nothing of it is committed.</summary>
        [Fact]
        public void PttSampleThatCannotBeStoredRollsBackItsBatch()
        {
            string root = Path.Combine(Path.GetTempPath(), "pttlog-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            if (ValreVex.AutoPilot.Framework.SiteManager.Networks == null)
                ValreVex.AutoPilot.Framework.SiteManager.Initialize();
            try
            {
                var database = new SqliteDatabase(Path.Combine(root, "Log.db"));
                using (IDatabaseConnectionManager connection = database.CreatePttConnection())
                    database.ExecuteNonQuery(connection, "DROP TABLE PttData");
                var sample = new PttLog(new ArcherUnit(), new PttSnapshot { Timestamp = DateTime.UtcNow, FwdPower = 20, RefPower = 1, PttStatus = true });
                Assert.Throws<LoggingException>(() => database.LogPtt(new Collection<PttLog> { sample }));
                using (IDatabaseConnectionManager connection = database.CreatePttConnection())
                    Assert.Equal(0L, database.CreateDataSet(connection, "SELECT COUNT(*) FROM PttEvents").Tables[0].Rows[0][0]);
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
