namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// Base for steps that act on one channel of a site. A negative ChannelNumber means that no
    /// channel has been chosen.
    /// </summary>
    public abstract class ChannelSettingsBase : SiteSettingsBase
    {
        public int ChannelNumber { get; set; }

        protected ChannelSettingsBase(ActiveFlowchart myFlowchart)
            : base(myFlowchart)
        {
        }

        public override bool Validate(out string message)
        {
            // Channel 0 is valid; only negative numbers are rejected.
            if ((base.Validate(out message) == true) && (ChannelNumber < 0))
            {
                message = "Please select a channel.";
            }

            return string.IsNullOrEmpty(message);
        }
    }
}
