using ValreVex.AutoPilot.Framework;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// Shared base for steps that address a one-based memory location from 1 to 256.
    /// </summary>
    public abstract class MemorySettingsBase : FlowchartObjectSettingsBase
    {
        [FlowchartObjectProperty(0, "Memory", FlowchartObjectPropertyType.Integer, 1, 256, "")]
        public int MemoryIndex { get; set; }

        protected MemorySettingsBase(ActiveFlowchart myFlowchart) : base(myFlowchart)
        {
        }

        public override bool Validate(out string message)
        {
            if (base.Validate(out message))
            {
                // Zero or negative means no memory location was selected.
                if (this.MemoryIndex < 1)
                {
                    message = "Please select a memory location.";
                }
            }

            return string.IsNullOrEmpty(message);
        }
    }
}
