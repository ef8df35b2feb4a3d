using System;
using System.IO;
using ValreVex.Core;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// Common base for every step settings object. It covers description, validation, binary saving
    /// and creation by type.
    /// </summary>
    public abstract class FlowchartObjectSettingsBase : IFlowchartObjectSettings
    {
        public abstract string GetDescription();

        public ActiveFlowchart MyFlowchart { get; private set; }

        /// <summary>
        /// The layout of the saved data is decided by SettingsSerializer, so the order of reading
        /// must match the order of writing.
        /// </summary>
        public void WriteSettings(BinaryWriter bw)
        {
            SettingsSerializer.Instance.WriteSettings(bw, this);
        }

        public void ReadSettings(BinaryReader br)
        {
            SettingsSerializer.Instance.ReadSettings(br, this);
        }

        /// <summary>
        /// Read from the FlowchartSettingsType attribute of the class. A class without it reports
        /// None.
        /// </summary>
        public FlowchartSettingsObjectType SettingsType
        {
            get
            {
                var result = FlowchartSettingsObjectType.None;

                object[] flowchartSettingsObjectTypes = this.GetType().GetCustomAttributes(typeof(FlowchartSettingsTypeAttribute), false);
                if (flowchartSettingsObjectTypes.Length > 0)
                {
                    result = ((FlowchartSettingsTypeAttribute)flowchartSettingsObjectTypes[0]).SettingsType;
                }

                return result;
            }
        }

        /// <summary>
        /// The default always succeeds with an empty message, and overrides depend on this. An
        /// empty message means the settings are valid.
        /// </summary>
        public virtual bool Validate(out string message)
        {
            message = "";
            return true;
        }

        /// <summary>
        /// Creates settings objects by their type key, using a constructor that takes a single
        /// ActiveFlowchart. Each concrete class needs such a constructor.
        /// </summary>
        private static ConstructorDictionary<IFlowchartObjectSettings, FlowchartSettingsObjectType> s_settingsConstructors =
            new ConstructorDictionary<IFlowchartObjectSettings, FlowchartSettingsObjectType>(new Type[] { typeof(ActiveFlowchart) });

        protected FlowchartObjectSettingsBase(ActiveFlowchart myFlowchart)
        {
            this.MyFlowchart = myFlowchart;
        }

        /// <summary>
        /// Any operator not listed gives an empty string, so the description simply leaves it out.
        /// </summary>
        public static string GetOperatorString(FlowchartOperator value)
        {
            string result = "";
            switch (value)
            {
                case FlowchartOperator.Equals:
                    result = "=";
                    break;
                case FlowchartOperator.NotEquals:
                    result = "<>";
                    break;
                case FlowchartOperator.GreaterThan:
                    result = ">";
                    break;
                case FlowchartOperator.LessThan:
                    result = "<";
                    break;
            }

            return result;
        }

        public static string GetEqualityOperatorString(FlowchartEqualityOperator value)
        {
            string result = "";
            switch (value)
            {
                case FlowchartEqualityOperator.Equals:
                    result = "=";
                    break;
                case FlowchartEqualityOperator.NotEquals:
                    result = "<>";
                    break;
            }

            return result;
        }

        public static string GetRelayStateString(RelayState value)
        {
            string result = "";
            switch (value)
            {
                case RelayState.Off:
                    result = "Off";
                    break;
                case RelayState.Raised:
                    result = "Raised";
                    break;
                case RelayState.Lowered:
                    result = "Lowered";
                    break;
            }

            return result;
        }

        public static string GetOffOnString(OffOn value)
        {
            return value == OffOn.On ? "On" : "Off";
        }

        public static string GetAlarmSeverityString(AlarmSeverity value)
        {
            string result = "";
            switch (value)
            {
                case AlarmSeverity.Warning:
                    result = "Warning";
                    break;
                case AlarmSeverity.Critical:
                    result = "Critical";
                    break;
            }

            return result;
        }

        public static string GetInputChannelTypeString(InputChannelType value)
        {
            string result = "";
            switch (value)
            {
                case InputChannelType.Status:
                    result = "Status";
                    break;
                case InputChannelType.Meter:
                    result = "Meter";
                    break;
            }

            return result;
        }

        public static string GetMuteStateString(MuteState value)
        {
            string result = "";
            switch (value)
            {
                case MuteState.Muted:
                    result = "Muted";
                    break;
                case MuteState.Unmuted:
                    result = "Unmuted";
                    break;
            }

            return result;
        }

        public static string GetMeterLimitString(MeterLimit value)
        {
            string result = "";
            switch (value)
            {
                case MeterLimit.HighCritical:
                    result = "High Critical";
                    break;
                case MeterLimit.HighWarning:
                    result = "High Warning";
                    break;
                case MeterLimit.LowCritical:
                    result = "Low Critical";
                    break;
                case MeterLimit.LowWarning:
                    result = "Low Warning";
                    break;
            }

            return result;
        }

        public static string GetCalendarTime(CalendarTime value)
        {
            string result = "";
            switch (value)
            {
                case CalendarTime.PostSunset:
                    result = "Post-Sunset";
                    break;
                case CalendarTime.PreSunrise:
                    result = "Pre-Sunrise";
                    break;
                case CalendarTime.Sunrise:
                    result = "Sunrise";
                    break;
                case CalendarTime.Sunset:
                    result = "Sunset";
                    break;
                case CalendarTime.User1:
                    result = "User 1";
                    break;
                case CalendarTime.User2:
                    result = "User 2";
                    break;
            }

            return result;
        }

        /// <summary>
        /// Returns null when no class is registered for the type; in that case nothing is read from
        /// the stream.
        /// </summary>
        public static IFlowchartObjectSettings CreateSettings(FlowchartSettingsObjectType settingsType, BinaryReader br, ActiveFlowchart myFlowchart)
        {
            IFlowchartObjectSettings settings = s_settingsConstructors.CreateInstance(settingsType, myFlowchart);
            if (settings != null)
            {
                settings.ReadSettings(br);
            }

            return settings;
        }

        public override string ToString()
        {
            return this.GetDescription();
        }
    }
}
