using System;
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
