using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using ValreVex.Core.ApplicationEvents;
using Xunit;

namespace ValreVex.Tests
{
    /// <summary>The rules the program's dialogs hold.</summary>
    public class DialogsTests
    {
        private static readonly Assembly Program = typeof(ApplicationLog).Assembly;

        private static MethodInfo Rule(string type, string method)
        {
            Type t = Program.GetType(type, true);
            return t.GetMethod(method, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
        }

        [Fact]
        public void ManualOidMustBeNamedAndDottedNumeric()
        {
            MethodInfo validate = Rule("ValreVex.AutoPilot.Wizards.Snmp.NewOidDialog", "Validate");
            Assert.Null(validate.Invoke(null, new object[] { "Uptime", "1.3.6.1.2.1.1.3.0", "" }));
            Assert.Null(validate.Invoke(null, new object[] { "Port", ".1.3.6.1.2.1.2.2.1.8", "3" }));
            Assert.NotNull(validate.Invoke(null, new object[] { "", "1.3.6.1", "" }));
            Assert.NotNull(validate.Invoke(null, new object[] { "Uptime", "sysUpTime", "" }));
            Assert.NotNull(validate.Invoke(null, new object[] { "Port", "1.3.6.1", "x" }));

            // After its warning the dialog stays open with the name typed, and takes the OID then.
            NavigatorJobsTests.OnSta(() =>
            {
                var dialog = (Form)Activator.CreateInstance(Program.GetType("ValreVex.AutoPilot.Wizards.Snmp.NewOidDialog", true), true);
                DialogResult result = DialogResult.None;
                List<string> shown = NavigatorJobsTests.Answering(form => { if (form != dialog) NavigatorJobsTests.Close(form); }, () =>
                {
                    dialog.Shown += delegate
                    {
                        NavigatorJobsTests.Field<TextBox>(dialog, "txtName").Text = "Uptime";
                        NavigatorJobsTests.Field<Button>(dialog, "btnOK").PerformClick();
                        dialog.BeginInvoke((Action)(() =>
                        {
                            NavigatorJobsTests.Field<TextBox>(dialog, "txtOid").Text = "1.3.6.1.2.1.1.3.0";
                            NavigatorJobsTests.Field<Button>(dialog, "btnOK").PerformClick();
                        }));
                    };
                    result = dialog.ShowDialog();
                });
                Assert.Contains(shown, text => text.Contains("dotted numeric form"));
                Assert.Equal(DialogResult.OK, result);
                Assert.Equal("Uptime", dialog.GetType().GetProperty("Oid").GetValue(dialog).ToString());
            });
        }
    }
}
