using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ValreVex.Core.ApplicationEvents;
using ValreVex.RemoteControls.ArcPlus;
using Xunit;

namespace ValreVex.Tests
{
    /// <summary>
    /// The navigator and connection jobs (JOBS.md A and B) as the commands run them: the node,
    /// wizard or dialog the command creates and the method its handler calls. Modal dialogs are
    /// answered by a timer on the same thread, as a user would click them.
    /// </summary>
    [Collection("ApplicationLog")]
    public class NavigatorJobsTests
    {
        private static readonly Assembly Program = typeof(ApplicationLog).Assembly;
        private const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        internal static void OnSta(Action action)
        {
            Exception failure = null;
            var thread = new Thread(() =>
            {
                try { action(); }
                catch (Exception e) { failure = e; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromSeconds(60)), "the job did not finish");
            if (failure != null)
            {
                throw new Exception(failure.ToString());
            }
        }

        /// <summary>
        /// Answers each modal window that opens while <paramref name="run"/> runs: the answer
        /// fills it in and closes it. Gives the texts each window showed.
        /// </summary>
        internal static List<string> Answering(Action<Form> answer, Action run)
        {
            var seen = new List<string>();
            var handled = new HashSet<Form>();
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (form.Modal && form.Visible && handled.Add(form))
                        {
                            seen.Add(form.Text + "\n" + string.Join("\n", Texts(form)));
                            answer(form);
                        }
                    }
                };
                timer.Start();
                run();
            }
            return seen;
        }

        private static IEnumerable<string> Texts(Control control)
        {
            // Mono's message box draws its text itself: it is in a field.
            FieldInfo message = control.GetType().GetField("msgbox_text", All);
            if (message != null) yield return (string)message.GetValue(control);
            foreach (Control child in control.Controls)
            {
                yield return child.Text;
                foreach (string text in Texts(child)) yield return text;
            }
        }

        internal static void Close(Form form)
        {
            form.DialogResult = DialogResult.OK;
        }

        internal static object Create(string type, params object[] args)
        {
            return Activator.CreateInstance(Program.GetType(type, true), All, null, args, null);
        }

        internal static object Call(object target, string method, params object[] args)
        {
            Type type = target as Type ?? target.GetType();
            MethodInfo info = type.GetMethods(All).Single(m => m.Name == method && m.GetParameters().Length == args.Length);
            try
            {
                return info.Invoke(target is Type ? null : target, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        internal static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, All).GetValue(target);
        }

        private static ArcPlusUnit ArcPlusSite(int port)
        {
            var site = new ArcSite();
            var unit = new ArcPlusUnit(site);
            site.Units.Add(unit);
            unit.CreateDefaultUnit("Plant", 12, "");
            site.PrimaryConnection = new ConnectionSettings { HostName = "127.0.0.1", Port = port, ConnectionMethod = ConnectionMethod.Tcp };
            return unit;
        }

        /// <summary>Job 1: OpenDefaultViewNewWindow on a unit node shows the unit's default view.</summary>
        [Fact]
        public void UnitNodeOpensTheUnitsDefaultViewInANewWindow()
        {
            OnSta(() =>
            {
                ArcPlusUnit unit = ArcPlusSite(2000);
                object node = Create("ValreVex.AutoPilot.Navigator.ArcPlusNode", unit);
                Call(node, "DisplayInNewWindow", null, true);

                Form window = Application.OpenForms.Cast<Form>().Single(f => f.GetType().Name == "DefaultViewWindow");
                try
                {
                    Assert.Equal(unit.ToString(), window.Text);
                    Control container = window.Controls[0];
                    Assert.Contains(Descendants(container), c => c.GetType().Name == "ArcDefaultView");
                }
                finally
                {
                    window.Close();
                }
            });
        }

        private static IEnumerable<Control> Descendants(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (Control c in Descendants(child)) yield return c;
            }
        }

        /// <summary>
        /// Job 9: Connect on a unit node goes through ConnectionManager to the site, and the
        /// component licence's refusal reaches the user in a message and the application log.
        /// </summary>
        [Fact]
        public void ConnectReachesTheComponentLicenceAndShowsItsRefusal()
        {
            string path = Path.Combine(Path.GetTempPath(), "ApplicationLog-" + Guid.NewGuid().ToString("N") + ".xml");
            string oldPath = ApplicationLog.LogPath;
            ApplicationLog.LogPath = path;
            try
            {
                List<string> shown = null;
                ArcPlusUnit unit = ArcPlusSite(1);
                OnSta(() =>
                {
                    object node = Create("ValreVex.AutoPilot.Navigator.ArcPlusNode", unit);
                    Assert.True((bool)Call(node, "CanConnect"));
                    shown = Answering(Close, () => Call(node, "Connect"));
                });
                string message = Assert.Single(shown);
                Assert.Contains("Unable to connect", message);
                Assert.Contains("licen", message.ToLowerInvariant());
                Assert.NotEqual(ValreVex.RemoteControls.ObjectModel.SiteConnectionState.Connected, unit.MySite.SiteConnectionState);
                DateTime end = DateTime.Now.AddSeconds(10);
                while (!ApplicationLog.ReadEvents().Any(e => e.Message.Contains("Unable to connect")) && DateTime.Now < end) Thread.Sleep(50);
                Assert.Contains(ApplicationLog.ReadEvents(), e => e.Message.Contains("Unable to connect"));
            }
            finally
            {
                ApplicationLog.LogPath = oldPath;
                File.Delete(path);
            }
        }

        /// <summary>
        /// Job 11: Poll Channels on an ARC Plus node: the channels ticked in SelectPollChannels
        /// become the unit's polled channels.
        /// </summary>
        [Fact]
        public void PollChannelsDialogSetsTheUnitsPolledChannels()
        {
            ArcPlusUnit unit = ArcPlusSite(2000);
            OnSta(() =>
            {
                object node = Create("ValreVex.AutoPilot.Navigator.ArcPlusNode", unit);
                Answering(form =>
                {
                    Field<CheckBox>(form, "chkPollEnabled").Checked = true;
                    Field<NumericUpDown>(form, "nudPollRate").Value = 30;
                    Field<CheckedListBox>(form, "clbMeters").SetItemChecked(2, true);
                    Field<CheckedListBox>(form, "clbStatus").SetItemChecked(0, true);
                    Close(form);
                }, () => Call(node, "ConfigurePolling"));
            });
            Assert.True(unit.PollEnabled);
            Assert.Equal(TimeSpan.FromSeconds(30), unit.PollRate);
            Assert.Equal(new[] { unit.MeterChannels[2].ChannelNumber }, unit.MeterChannelsToPoll.Cast<int>().ToArray());
            Assert.Equal(new[] { unit.StatusChannels[0].ChannelNumber }, unit.StatusChannelsToPoll.Cast<int>().ToArray());
        }
    }
}
