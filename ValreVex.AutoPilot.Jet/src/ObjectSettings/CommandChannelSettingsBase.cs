using System;
using ValreVex.AutoPilot.Framework;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// Base for steps that drive a command channel. Duration is only exposed as a property on
    /// ArcPlus targets.
    /// </summary>
    public abstract class CommandChannelSettingsBase : ChannelSettingsBase
    {
        [FlowchartObjectProperty(2, "Channel", FlowchartObjectPropertyType.CommandChannel)]
        public new int ChannelNumber
        {
            get { return base.ChannelNumber; }
            set { base.ChannelNumber = value; }
        }

        /// <summary>
        /// The null description lets the editor supply its own label. The range runs from 1 to
        /// int.MaxValue, with the value in milliseconds.
        /// </summary>
        [FlowchartObjectProperty(TargetSystems.ArcPlus, 3, null, FlowchartObjectPropertyType.CommandDuration, 1, int.MaxValue, "ms")]
        public double Duration { get; set; }

        public bool UseDuration { get; set; }

        protected CommandChannelSettingsBase(ActiveFlowchart myFlowchart)
            : base(myFlowchart)
        {
            if (myFlowchart == null)
            {
                throw new ArgumentNullException("myFlowchart");
            }

            // UseDuration is not a property, so it is set here from the target system of the
            // flowchart.
            UseDuration = myFlowchart.IsTargetSystem(TargetSystems.ArcPlus);
        }

        protected ICommandChannel GetChannel()
        {
            IUnit unit = GetUnit();

            // Bounds are checked on both ends, so a stale or unset channel number gives null
            // rather than throwing.
            if ((unit != null) && (unit.CommandChannels != null) && (ChannelNumber < unit.CommandChannels.Count) && (ChannelNumber >= 0))
            {
                return unit.CommandChannels[ChannelNumber];
            }

            return null;
        }

        public override bool Validate(out string message)
        {
            // This repeats the check in the base class, but with a different message that has no
            // final full stop.
            if ((base.Validate(out message) == true) && (ChannelNumber < 0))
            {
                message = "Please select a channel";
            }

            return string.IsNullOrEmpty(message);
        }
    }
}
