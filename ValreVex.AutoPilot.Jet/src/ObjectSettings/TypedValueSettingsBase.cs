using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.ObjectModel.Macros;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// Settings of a unit macro object whose operands are typed values: a constant, a meter or
    /// status channel of a unit (by alias), or a macro variable.
    /// </summary>
    public abstract class TypedValueSettingsBase : SiteSettingsBase
    {
        protected TypedValueSettingsBase(ActiveFlowchart myFlowchart)
            : base(myFlowchart)
        {
        }

        /// <summary>True when the value has a type and, for a channel, its unit is found.</summary>
        protected bool TypedValueIsValid(TypedValue value)
        {
            if (value == null)
            {
                return false;
            }
            switch (value.ValueType)
            {
                case MacroValueType.Constant:
                case MacroValueType.Variable:
                    return true;
                case MacroValueType.Meter:
                case MacroValueType.Status:
                    return GetUnit(value.Alias) != null;
                default:
                    return false;
            }
        }

        /// <summary>The value as shown in the flowchart: "12.5", "Power on Site 3", "var 2".</summary>
        protected string GetTypedValueDescription(TypedValue value)
        {
            if (value == null)
            {
                return "";
            }
            switch (value.ValueType)
            {
                case MacroValueType.Constant:
                    return value.Value.ToString();
                case MacroValueType.Variable:
                    return "var " + (value.Channel + 1);
                case MacroValueType.Meter:
                case MacroValueType.Status:
                    IUnit unit = GetUnit(value.Alias);
                    string channelName = null;
                    if (unit != null && value.ValueType == MacroValueType.Meter && unit.MeterChannels != null && value.Channel < unit.MeterChannels.Count)
                    {
                        channelName = unit.MeterChannels[value.Channel].Label;
                    }
                    else if (unit != null && value.ValueType == MacroValueType.Status && unit.StatusChannels != null && value.Channel < unit.StatusChannels.Count)
                    {
                        channelName = unit.StatusChannels[value.Channel].Label;
                    }
                    return string.Format("{0} on {1}",
                        string.IsNullOrEmpty(channelName) ? "Channel " + (value.Channel + 1) : channelName.Trim(),
                        unit != null ? unit.ToString() : "Site " + value.Alias);
                default:
                    return "";
            }
        }
    }
}
