using System.Collections.ObjectModel;

namespace ValreVex.AutoPilot.Logging
{
    /// <summary>Items logged together, in one transaction.</summary>
    public class LogItemCollection : Collection<ILogItem>
    {
    }
}
