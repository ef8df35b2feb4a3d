using System;
using ValreVex.AutoPilot.DefaultViews;
using Xunit;

namespace ValreVex.Tests
{
    public class CustomViewsTests
    {
        [Fact]
        public void GscNumberingChangeReloadsTheDefaultViewsOnlyWhenTheValueChanges()
        {
            bool original = Settings.NumberGscTopToBottom;
            int raised = 0;
            EventHandler handler = (s, e) => raised++;
            Settings.NumberGscTopToBottomChanged += handler;
            try
            {
                Settings.NumberGscTopToBottom = original;
                Assert.Equal(0, raised);

                Settings.NumberGscTopToBottom = !original;
                Assert.Equal(1, raised);
                Assert.Equal(!original, Settings.NumberGscTopToBottom);
            }
            finally
            {
                Settings.NumberGscTopToBottomChanged -= handler;
                Settings.NumberGscTopToBottom = original;
            }
        }
    }
}
