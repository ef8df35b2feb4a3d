using ValreVex.RemoteControls.ObjectModel;
using ValreVex.AutoPilot.Jet.ObjectModel;
using ValreVex.AutoPilot.Jet.ObjectSettings;

namespace ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers
{
	/// <summary>
	/// The helper class for the set macro command.
	/// </summary>
	[ExecutionHelper(FlowchartSettingsObjectType.SetMacro)]
	public class SetMacroHelper : ExecutionHelperBase<SetMacroSettings>
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="settings"></param>
		public SetMacroHelper(IFlowchartObjectSettings settings) : base(settings as SetMacroSettings)
		{}

		/// <summary>
		/// Executes the actions of this helper.
		/// </summary>
		/// <returns></returns>
		protected override ActionExecutionResult Tick()
		{
			IMacro macro = GetMacro(MySettings, MySettings.MacroNumber);
			// Any value other than On stops the macro, and Run or Stop is called whatever state
			// the macro is in.
			if (MySettings.Value == OffOn.On)
			{
				macro.Run();
			}
			else
			{
				macro.Stop();
			}

			return ActionExecutionResult.GotoPrimary;
		}
	}
}
