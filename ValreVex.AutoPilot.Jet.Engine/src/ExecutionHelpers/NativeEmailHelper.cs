using ValreVex.AutoPilot.Framework.Smtp;
using ValreVex.AutoPilot.Jet.ObjectSettings;

namespace ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers
{
	/// <summary>
	/// The helper class for the Send Email flowchart item.
	/// </summary>
	[ExecutionHelper(FlowchartSettingsObjectType.NativeEmail)]
	public class NativeEmailHelper : ExecutionHelperBase<NativeEmailSettings>
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="settings"></param>
		public NativeEmailHelper(IFlowchartObjectSettings settings)
			: base(settings as NativeEmailSettings)
		{ }

		/// <summary>
		/// Executes the actions of this helper.
		/// </summary>
		/// <returns></returns>
		protected override ActionExecutionResult Tick()
		{
			ActionExecutionResult returnValue;
			// Without ready SMTP settings nothing is queued and the step fails, so no message is
			// dropped without a report.
			if (SmtpManager.IsReady())
			{
				// The message is only queued here; delivery happens later, so a send failure does
				// not show up on this step.
				SmtpManager.QueueMessage(new MailMessageSettings(SmtpManager.SplitAddressList(MySettings.To), MySettings.Subject, MySettings.Message));
				returnValue = ActionExecutionResult.GotoPrimary;
			}
			else
			{
				// the SMTP helper has not been set
				LastError = "No valid SMTP settings found.";
				returnValue = ActionExecutionResult.Error;

			}
			return returnValue;
		}
	}
}
