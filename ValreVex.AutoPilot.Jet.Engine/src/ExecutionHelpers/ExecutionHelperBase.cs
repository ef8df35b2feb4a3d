/*
 * Shared base for flowchart execution helpers. A caller invokes Run repeatedly, and each call runs
 * the subclass's Tick once against typed settings. Run turns flowchart-level exceptions into an
 * Error result with LastError set, and wraps any other exception as FlowchartUnexpectedException.
 * FirstTick is cleared only after a Tick returns normally, so subclasses can do one-time setup
 * there. The lookup methods resolve flowcharts, units, channels and macros from settings, and
 * throw FlowchartExecutionException subclasses when a target is missing.
 */
using System;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Jet.ObjectSettings;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers
{
    public abstract class ExecutionHelperBase<T> : IExecutionHelper where T : IFlowchartObjectSettings
    {
        protected abstract ActionExecutionResult Tick();

        public T MySettings { get; private set; }

        public string LastError { get; protected set; }

        protected bool FirstTick { get; private set; }

        public ActiveFlowchartState MyState { get; protected set; }

        /// <summary>
        /// Subclasses pass their settings through an as cast, so a settings object of the wrong
        /// type arrives here as null and is reported later by Run instead of failing here.
        /// </summary>
        protected ExecutionHelperBase(T mySettings)
        {
            MyState = ActiveFlowchartState.Running;
            MySettings = mySettings;
            FirstTick = true;
        }

        public ActionExecutionResult Run()
        {
            var result = ActionExecutionResult.Error;
            // This returns before Tick runs, so FirstTick stays true and every later Run returns
            // Error with the same message.
            if (MySettings == null)
            {
                LastError = "Invalid settings type.";
                return ActionExecutionResult.Error;
            }
            try
            {
                result = Tick();
                // This line is skipped when Tick throws. A failed first Tick therefore leaves
                // FirstTick true, and the next Run repeats the one-time setup.
                FirstTick = false;
            }
            catch (FlowchartExecutionException ex)
            {
                LastError = ex.Message;
                result = ActionExecutionResult.Error;
            }
            catch (Exception ex)
            {
                // Any exception outside the flowchart hierarchy reaches the caller as a
                // FlowchartUnexpectedException, with the original exception kept as the inner
                // exception.
                throw new FlowchartUnexpectedException("Internal Jet error.", ex);
            }

            return result;
        }

        protected static IFlowchartInformation GetFlowchart(FlowchartSettingsBase settings)
        {
            var flowchart = JetEngine.Instance.FindComponent(settings.FlowchartPath);

            if (flowchart == null)
            {
                throw new FlowchartNotFoundException(settings);
            }

            return flowchart;
        }

        protected static IUnit GetUnit(SiteSettingsBase settings)
        {
            IUnit unit = null;
            // Only a network that Contains reports is indexed. An unknown network and a null unit
            // from GetUnit both end in SiteNotFoundException.
            if (SiteManager.Networks.Contains(settings.NetworkName))
            {
                unit = SiteManager.Networks[settings.NetworkName].GetUnit(settings.SiteId);
            }

            if (unit == null)
            {
                throw new SiteNotFoundException(settings);
            }

            return unit;
        }

        protected IMeterChannel GetMeterChannel(SiteSettingsBase settings, int channelNumber)
        {
            var unit = GetUnit(settings);
            // Numbers are zero-based: with 4 meter channels, 0 to 3 succeed, while -1, 4 or a null
            // channel list throw ChannelNotFoundException.
            if (channelNumber >= 0 &&
                unit.MeterChannels != null &&
                unit.MeterChannels.Count > channelNumber)
            {
                return unit.MeterChannels[channelNumber];
            }

            throw new ChannelNotFoundException(unit, "Meter", channelNumber);
        }

        protected IStatusChannel GetStatusChannel(SiteSettingsBase settings, int channelNumber)
        {
            var unit = GetUnit(settings);
            if (channelNumber >= 0 &&
                unit.StatusChannels != null &&
                unit.StatusChannels.Count > channelNumber)
            {
                return unit.StatusChannels[channelNumber];
            }

            throw new ChannelNotFoundException(unit, "Status", channelNumber);
        }

        protected ICommandChannel GetCommandChannel(SiteSettingsBase settings, int channelNumber)
        {
            var unit = GetUnit(settings);
            if (channelNumber >= 0 &&
                unit.CommandChannels != null &&
                unit.CommandChannels.Count > channelNumber)
            {
                return unit.CommandChannels[channelNumber];
            }

            throw new ChannelNotFoundException(unit, "Command", channelNumber);
        }

        protected IMacro GetMacro(SiteSettingsBase settings, int macroNumber)
        {
            var unit = GetUnit(settings);
            // A unit that does not implement ISupportsMacros is treated like a unit with no
            // macros, so any number throws ChannelNotFoundException labelled Macro.
            var macrosUnit = unit as ISupportsMacros;
            if (macroNumber >= 0 &&
                macrosUnit != null &&
                macrosUnit.Macros != null &&
                macrosUnit.Macros.Count > macroNumber)
            {
                return macrosUnit.Macros[macroNumber];
            }

            throw new ChannelNotFoundException(unit, "Macro", macroNumber);
        }
    }
}
