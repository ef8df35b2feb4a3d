using System;
using System.IO;
using System.Linq;
using ValreVex.AutoPilot.Charts;
using ValreVex.AutoPilot.Framework;
using Xunit;

namespace ValreVex.Tests
{
    /// <summary>
    /// The chart cache that the custom views' charts draw from keeps a line's points across a
    /// restart: written to the user's chart cache file and restored into the line of the same source,
    /// file name and duration.
    /// </summary>
    public class ChartCacheTests
    {
        [Fact]
        public void VirtualChartPointsComeBackIntoTheMatchingLineOnly()
        {
            string name = "chart-" + Guid.NewGuid().ToString("N") + ".vc";
            DateTime now = DateTime.Now;
            ChartCacheLine saved = new ChartCacheLine(ChartSourceType.VirtualMeter, name, 3600);
            saved.LoadValues(new IChartValue[] { new ChartValue(now.AddMinutes(-2), 1.5f), new ChartValue(now.AddMinutes(-1), null), new ChartValue(now, 4f) });
            string file = APPaths.UserFiles[AutoPilotUserFile.VirtualChartCache];
            ChartCache.Instance.AddLine(saved);
            try
            {
                ChartCache.Instance.WriteVirtualData(file);
                ChartCache.Instance.RemoveLine(saved);

                ChartCacheLine restored = new ChartCacheLine(ChartSourceType.VirtualMeter, name, 3600);
                ChartCacheLine otherDuration = new ChartCacheLine(ChartSourceType.VirtualMeter, name, 60);
                ChartCacheLine otherType = new ChartCacheLine(ChartSourceType.VirtualStatus, name, 3600);
                ChartCache.Instance.AddLine(restored);
                ChartCache.Instance.AddLine(otherDuration);
                ChartCache.Instance.AddLine(otherType);
                ChartCache.Instance.ReadCache();

                Assert.Equal(new float?[] { 1.5f, null, 4f }, restored.GetValues().Select(v => v.Value).ToArray());
                Assert.Empty(otherDuration.GetValues());
                Assert.Empty(otherType.GetValues());
                ChartCache.Instance.RemoveLine(restored);
                ChartCache.Instance.RemoveLine(otherDuration);
                ChartCache.Instance.RemoveLine(otherType);
            }
            finally
            {
                ChartCache.Instance.RemoveLine(saved);
                File.Delete(file);
            }
        }
    }
}
