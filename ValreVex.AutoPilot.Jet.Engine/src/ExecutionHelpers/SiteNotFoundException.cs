/*
 * Thrown by GetUnit when the settings name a network that SiteManager does not hold, or a site
 * that the network cannot return. The message gives the site id and network name, for example
 * "Site 7 on North not found.".
 */
using System;
using System.Runtime.Serialization;
using ValreVex.AutoPilot.Jet.ObjectSettings;

namespace ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers
{
    [Serializable]
    public class SiteNotFoundException : FlowchartExecutionException
    {
        public SiteNotFoundException(SiteSettingsBase settings)
            : base("Site " + settings.SiteId + " on " + settings.NetworkName + " not found.")
        {
        }

        public SiteNotFoundException(string message)
            : base(message)
        {
        }

        public SiteNotFoundException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public SiteNotFoundException()
        {
        }

        protected SiteNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
