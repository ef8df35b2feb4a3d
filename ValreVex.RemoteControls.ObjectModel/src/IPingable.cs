/*
 * An object that can be pinged, keeps its last ping time and a list of response times, and
 * analyses them into three ref flags against a maximum response time.
 */
using System;
using System.Collections.Generic;

namespace ValreVex.RemoteControls.ObjectModel
{
    public interface IPingable
    {
        event EventHandler PingResponse;
        DateTime LastPing { get; set; }
        IList<int> PingResponses { get; }
        void AnalyzePings(ref bool missed, ref bool responded, ref bool late, int maxResponseTime);
        void Ping();
        void RegisterPingResponse(int responseTime);
    }
}
