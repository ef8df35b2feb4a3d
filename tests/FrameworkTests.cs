using System;
using System.IO;
using ValreVex.AutoPilot.Framework;
using Xunit;

namespace ValreVex.Tests
{
    public class FrameworkTests
    {
        [Fact]
        public void UserFoldersAreCreatedAndEachFileHasOnePath()
        {
            Assert.True(Directory.Exists(APPaths.UserFolders[AutoPilotUserFolder.VirtualChannels]));
            Assert.True(Directory.Exists(APPaths.UserFolders[AutoPilotUserFolder.TextLogArchive]));
            Assert.StartsWith(APPaths.GetUserFileFolder(), APPaths.UserFiles[AutoPilotUserFile.EmailAlarmSettings]);
            // The alarm relationship editor saves the file that a network rename rewrites.
            Assert.Equal(APPaths.UserFiles[AutoPilotUserFile.SubordinateAlarms], APPaths.UserFiles[AutoPilotUserFile.AlarmSuppressions]);
            Assert.True(APPaths.TestUserFileReadWrite());
        }

        [Fact]
        public void ChosenFoldersAndLogDatabaseApplyOnlyWhenUsable()
        {
            string defaultViews = Path.Combine(APPaths.GetUserFileFolder(), "Custom Views");
            string defaultLog = APPaths.UserFiles[AutoPilotUserFile.DefaultLogDatabase];
            string chosen = Path.Combine(Path.GetTempPath(), "apviews-" + Guid.NewGuid().ToString("N"));
            try
            {
                APPaths.InitializeCustomViewFolder(false, chosen);
                Assert.Equal(defaultViews, APPaths.UserFolders[AutoPilotUserFolder.CustomViews]);
                Directory.CreateDirectory(chosen);
                APPaths.InitializeCustomViewFolder(false, chosen);
                Assert.Equal(chosen, APPaths.UserFolders[AutoPilotUserFolder.CustomViews]);

                APPaths.InitializeLogDatabase(false, Path.Combine(chosen, "log.db"));
                Assert.Equal(Path.Combine(chosen, "log.db"), APPaths.UserFiles[AutoPilotUserFile.LogFile]);
                // The options dialog shows this path when the default location is ticked.
                Assert.Equal(defaultLog, APPaths.UserFiles[AutoPilotUserFile.LogDb]);
                APPaths.InitializeLogDatabase(true, Path.Combine(chosen, "log.db"));
                Assert.Equal(defaultLog, APPaths.UserFiles[AutoPilotUserFile.LogFile]);
            }
            finally
            {
                APPaths.InitializeCustomViewFolder(true, null);
                APPaths.InitializeLogDatabase(true, null);
                if (Directory.Exists(chosen))
                {
                    Directory.Delete(chosen, true);
                }
            }
        }
    }
}
