using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using ValreVex.AutoPilot.CustomViews;
using ValreVex.AutoPilot.CustomViews.UI;
using Xunit;

namespace ValreVex.Tests
{
    // The viewer's window loads the site networks and stops SNMP management on closing, which
    // other tests share, so it runs alone.
    [CollectionDefinition("Programs", DisableParallelization = true)]
    public class ProgramsCollection { }

    [Collection("Programs")]
    public class ProgramsTests
    {
        // A view as the editor stores it (ContentObject's JSON through the default storage),
        // without the extents that views of the current form hold.
        private static string WriteView(string folder, string name, string caption)
        {
            var label = new ValreVex.AutoPilot.CustomViews.UI.Label { Location = new Point(10, 10), Size = new Size(200, 20), Caption = caption };
            var content = new ContentObject();
            content.EncodeComponents(new IComponent[] { label });
            var document = new XmlDocument();
            document.LoadXml("<form version='1' />");
            content.SaveToXml(document.DocumentElement);
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, name + ".cv");
            CustomViewStorage.DefaultStorage.Write(document, path);
            return path;
        }

        private static string TempFolder()
        {
            return Path.Combine(Path.GetTempPath(), "programs-" + Guid.NewGuid().ToString("N"));
        }

        // UpdateCustomViewFormat as a user runs it: every view under the user's views folder (subfolders too) is
        // opened in the editor and, being of an older form, written again with a backup beside it.
        [Fact]
        public void UpdateCustomViewFormatWritesEveryViewOfTheViewsFolderAgain()
        {
            string home = TempFolder();
            try
            {
                string views = Path.Combine(home, ".config", "ValreVex", "AutoPilot", "Custom Views");
                string plant = WriteView(views, "Plant", "Pump House");
                string pumps = WriteView(Path.Combine(views, "Sub"), "Pumps", "Pumps");
                string before = File.ReadAllText(plant);

                string output = RunUpdateCustomViewFormat(home);

                // The program's own output is the message when it did not finish.
                Assert.True(output.Contains("All files upgraded."), output);
                Assert.Contains("Updating " + plant + "...", output);
                Assert.Contains("Updating " + pumps + "...", output);
                Assert.Equal(before, File.ReadAllText(plant + ".bak"));
                Assert.True(File.Exists(pumps + ".bak"));
                Assert.Contains(CustomViewStorage.LoadComponents(CustomViewStorage.Load(plant)), c => c is CustomViewExtents);
            }
            finally
            {
                Directory.Delete(home, true);
            }
        }

        // A view that can't be opened is reported, and the run does not end saying all were upgraded.
        [Fact]
        public void UpdateCustomViewFormatReportsAViewItCannotOpen()
        {
            string home = TempFolder();
            try
            {
                string views = Path.Combine(home, ".config", "ValreVex", "AutoPilot", "Custom Views");
                Directory.CreateDirectory(views);
                File.WriteAllText(Path.Combine(views, "Broken.cv"), "not a view");
                string output = RunUpdateCustomViewFormat(home);

                Assert.Contains("Broken.cv... Failed: ", output);
                Assert.Contains("1 file(s) could not be upgraded.", output);
                Assert.DoesNotContain("All files upgraded.", output);
            }
            finally
            {
                Directory.Delete(home, true);
            }
        }

        // Runs UpdateCustomViewFormat for the user whose home is given and returns what it printed.
        private static string RunUpdateCustomViewFormat(string home)
        {
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UpdateCustomViewFormat.exe") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            start.EnvironmentVariables["HOME"] = home;
            start.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(home, ".config");
            using (Process process = Process.Start(start))
            {
                var read = process.StandardOutput.ReadToEndAsync();
                if (!process.WaitForExit(120000))
                {
                    process.Kill();
                }
                return read.Result;
            }
        }

        // The AutoPilot Viewer's window opens the view named on its command line once the networks are loaded.
        [Fact]
        public void ViewerWindowShowsTheViewFileItWasGiven()
        {
            string folder = TempFolder();
            try
            {
                string path = WriteView(folder, "Pump House", "Tank level");
                using (var form = new ValreVex.AutoPilot.Viewer.MainForm(path))
                {
                    form.Show();
                    // A message box the window shows when the view fails (modal) is closed after a
                    // while, so the test fails instead of waiting on it.
                    var watchdog = new System.Threading.Timer(_ => form.BeginInvoke((MethodInvoker)delegate
                    {
                        foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f != form).ToArray())
                            open.Close();
                    }), null, 40000, Timeout.Infinite);
                    Viewer viewer = null;
                    for (int i = 0; i < 600 && viewer == null; i++)
                    {
                        Application.DoEvents();
                        Thread.Sleep(50);
                        viewer = form.Controls[0].Controls.OfType<Viewer>().FirstOrDefault();
                    }

                    Assert.NotNull(viewer);
                    Assert.Equal("AutoPilot Viewer - Pump House", form.Text);
                    var label = Assert.Single(viewer.Controls.OfType<ValreVex.AutoPilot.CustomViews.UI.Label>());
                    Assert.Equal("Tank level", label.Caption);
                    watchdog.Dispose();
                    form.Close();
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
