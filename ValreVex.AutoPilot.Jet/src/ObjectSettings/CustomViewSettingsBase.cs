using ValreVex.AutoPilot.Framework;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// Base for steps that name a custom view file. The file path is the only property, at index 0.
    /// </summary>
    public abstract class CustomViewSettingsBase : FlowchartObjectSettingsBase
    {
        [FlowchartObjectProperty(0, "Custom View", FlowchartObjectPropertyType.CustomView)]
        public string CustomViewFile { get; set; }

        public CustomViewSettingsBase(ActiveFlowchart myFlowchart) : base(myFlowchart) { }
    }
}
