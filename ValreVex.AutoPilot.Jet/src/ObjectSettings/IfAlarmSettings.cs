namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// Compares the number of alarms on a site with Count, which runs from 1 to 256.
    /// </summary>
    [FlowchartSettingsType(FlowchartObjectType.Conditional, FlowchartSettingsObjectType.IfAlarm, "If Alarm")]
    public class IfAlarmSettings : SiteSettingsBase, ISupportsOperator
    {
        [FlowchartObjectProperty(2, "Operator", FlowchartObjectPropertyType.Operator)]
        public FlowchartOperator Operator { get; set; }

        /// <summary>
        /// A null units label, unlike the "" used in other places.
        /// </summary>
        [FlowchartObjectProperty(3, "Count", FlowchartObjectPropertyType.Integer, 1, 256, null)]
        public int Count { get; set; }

        public override string GetDescription()
        {
            return string.Format("If alarm count on {0} {1} {2}",
                GetSiteName(),
				GetOperatorString(this.Operator),
                Count);
        }

        public IfAlarmSettings(ActiveFlowchart myFlowchart)
            : base(myFlowchart)
        {
        }
    }
}
