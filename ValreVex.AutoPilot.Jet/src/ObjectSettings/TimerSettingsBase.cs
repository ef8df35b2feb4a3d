namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// Settings of an object that works on one timer channel of a site.
    /// </summary>
    public abstract class TimerSettingsBase : SiteSettingsBase
    {
        [FlowchartObjectProperty(2, "Timer", FlowchartObjectPropertyType.TimerChannel)]
        public int TimerIndex { get; set; }

        protected TimerSettingsBase(ActiveFlowchart myFlowchart)
            : base(myFlowchart)
        {
        }

        public override bool Validate(out string message)
        {
            if (base.Validate(out message) && this.TimerIndex < 0)
            {
                message = "Please select a timer.";
            }

            return string.IsNullOrEmpty(message);
        }
    }
}
