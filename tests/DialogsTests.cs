using System;
using System.IO;
using System.Reflection;
using ValreVex.Core.ApplicationEvents;
using Xunit;

namespace ValreVex.Tests
{
    /// <summary>The rules the issue-12 dialogs hold (the forms themselves are not tested).</summary>
    public class DialogsTests
    {
        private static readonly Assembly Program = typeof(ApplicationLog).Assembly;

        private static MethodInfo Rule(string type, string method)
        {
            Type t = Program.GetType(type, true);
            return t.GetMethod(method, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
        }

        private static string TempFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "dialogs-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void CustomViewTemplateListIsTheViewsOfTheTemplatesFolder()
        {
            MethodInfo templates = Rule("ValreVex.AutoPilot.CustomViews.UI.Design.CustomViewTemplateDialog", "GetTemplates");
            string folder = TempFolder();
            File.WriteAllText(Path.Combine(folder, "b.cv"), "");
            File.WriteAllText(Path.Combine(folder, "A.cv"), "");
            File.WriteAllText(Path.Combine(folder, "notes.txt"), "");

            var list = (System.Collections.Generic.IList<string>)templates.Invoke(null, new object[] { folder });
            Assert.Equal(new[] { "A.cv", "b.cv" }, new[] { Path.GetFileName(list[0]), Path.GetFileName(list[1]) });
            Assert.Equal(2, list.Count);

            var none = (System.Collections.Generic.IList<string>)templates.Invoke(null, new object[] { Path.Combine(folder, "missing") });
            Assert.Empty(none);
        }

        [Fact]
        public void NewVirtualChannelRefusesAnEmptyInvalidOrTakenName()
        {
            MethodInfo newFileName = Rule("ValreVex.AutoPilot.Dialogs.VirtualChannelEditor", "GetNewFileName");
            string folder = TempFolder();
            File.WriteAllText(Path.Combine(folder, "Taken.vc"), "");

            foreach (string refused in new[] { "", "a/b", "Taken" })
            {
                var args = new object[] { folder, refused, null };
                Assert.Null(newFileName.Invoke(null, args));
                Assert.False(string.IsNullOrEmpty((string)args[2]));
            }

            var ok = new object[] { folder, "Flow", null };
            Assert.Equal(Path.Combine(folder, "Flow.vc"), newFileName.Invoke(null, ok));
            Assert.Null(ok[2]);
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
        }
    }
}
