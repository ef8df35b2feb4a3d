using ValreVex.AutoPilot.Framework.Smtp;
using ValreVex.AutoPilot.Jet.Engine;
using ValreVex.AutoPilot.Properties;

namespace ValreVex.AutoPilot
{
	/// <summary>
	/// Hands the saved SMTP and Jet settings to the parts that use them, at start and after the
	/// Options dialog saves.
	/// </summary>
	internal static class SettingsManager
	{
		/// <summary>
		/// Gives SmtpManager the server settings; without a valid from address e-mail stays off.
		/// </summary>
		public static void LoadSmtpSettings()
		{
			Settings settings = Settings.Default;
			if (SmtpManager.IsValidEmailAddress(settings.SmtpFromAddress))
			{
				SmtpManager.Initialize(new SmtpSettings(settings.SmtpServer, (int)settings.SmtpPort, settings.SmtpFromAddress,
					settings.SmtpUseSecurity, settings.SmtpSsl, settings.SmtpUsername, settings.SmtpPassword));
			}
		}

		/// <summary>
		/// Gives the Jet engine its timing settings (the time-outs in ms, the delays and ages in seconds).
		/// </summary>
		public static void LoadJetSettings()
		{
			Settings settings = Settings.Default;
			JetEngine.Instance.DataTimeout = (int)settings.JetDataTimeout;
			JetEngine.Instance.MaximumValueAge = (int)settings.JetMaximumValueAge;
			JetEngine.Instance.NewValueDelay = (int)settings.JetNewValueDelay;
			JetEngine.Instance.StartupDelay = (int)settings.JetStartupDelay;
			JetEngine.Instance.UnsubscribeDelay = (int)settings.JetDisconnectDelay;
		}
	}
}
