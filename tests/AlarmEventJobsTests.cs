using System;
using System.ComponentModel;
using System.Windows.Forms;
using ValreVex.RemoteControls.ArcPlus;
using ValreVex.RemoteControls.Gsc;
using ValreVex.RemoteControls.Gsc.Protocol;
using ValreVex.RemoteControls.ObjectModel;
using ConnectionMethod = ValreVex.RemoteControls.ArcPlus.ConnectionMethod;
using ConnectionSettings = ValreVex.RemoteControls.ArcPlus.ConnectionSettings;
using Xunit;
using static ValreVex.Tests.NavigatorJobsTests;

namespace ValreVex.Tests
{
    /// <summary>
    /// The dialogs that AddEvent and AlarmMuting open, filled in and confirmed as a user
    /// does.
    /// </summary>
    public class AlarmEventJobsTests
    {
        /// <summary>Shows the dialog modally, as its command does; the answer runs once it shows.</summary>
        private static void ShowAndAnswer(string dialog, object unit, Action<Form> answer)
        {
            OnSta(() =>
            {
                using (var form = (Form)Create("ValreVex.AutoPilot.Dialogs." + dialog, unit))
                {
                    form.Shown += delegate { answer(form); form.Close(); };
                    form.ShowDialog();
                }
            });
        }

        [Fact]
        public void AddEventPutsTheUsersMessageInTheUnitsEventList()
        {
            using (var site = new GscSite())
            {
                var unit = new GscUnit(site, 2, new GscAlias(UnitType.GX128, 0x123456));
                site.Units.Add(unit);
                ShowAndAnswer("AddMessageDialog", unit.EventList, form =>
                {
                    Field<TextBox>(form, "txtMessage").Text = "Pump 2 serviced";
                    Field<ComboBox>(form, "cboSeverity").SelectedItem = EventSeverity.Warning;
                    Field<Button>(form, "btnOK").PerformClick();
                });
                IEvent added = Assert.Single(unit.EventList);
                Assert.Equal("Pump 2 serviced", added.Text);
                Assert.Equal(EventSeverity.Warning, added.Severity);
                Assert.Equal(EventCategory.User, added.Category);
            }
        }

        /// <summary>
        /// The mute choice becomes the unit's AlarmMute setting and goes to the unit: for a site of
        /// a downloaded list that is a UDP connection, which stops at the component licence.
        /// </summary>
        [Fact]
        public void AlarmMutingSetsTheUnitsMuteAndSendsItUpToTheLicence()
        {
            var site = new ArcSite();
            var unit = new ArcPlusUnit(site);
            site.Units.Add(unit);
            unit.CreateDefaultUnit("Plant", 12, "");
            site.PrimaryConnection = new ConnectionSettings { HostName = "127.0.0.1", Port = 2000, ConnectionMethod = ConnectionMethod.Tcp };
            site.SiteConnectionState = SiteConnectionState.ListDownloaded;
            Exception refusal = null;
            ShowAndAnswer("AlarmMutingDialog", unit, form =>
            {
                Assert.False(Field<CheckBox>(form, "chkMute").Checked);
                Field<CheckBox>(form, "chkMute").Checked = true;
                refusal = Record.Exception(() => Field<Button>(form, "btnOK").PerformClick());
            });
            Assert.True(unit.AlarmMute);
            Assert.IsType<LicenseException>(refusal);
        }
    }
}
