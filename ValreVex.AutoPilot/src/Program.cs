/*
 * Entry point that configures logging from log4net.config, sets Windows Forms rendering and the
 * Infragistics color scheme, hooks both unhandled-exception events to the application log, then
 * runs AutoPilotApplication.
 */
using System;
using System.Windows.Forms;

using log4net.Config;
using ValreVex.Core.ApplicationEvents;
using Infragistics.Win;

namespace ValreVex.AutoPilot
{
	internal class Program
	{
		public static AutoPilotApplication MyApplication { get; private set; }

		[STAThread]
		static void Main(string[] args)
		{
			// This must run before any window is created, as must the visual style calls below.
			Application.SetUnhandledExceptionMode(UnhandledExceptionMode.Automatic);

			// The relative path resolves against the current working directory.
			XmlConfigurator.Configure(new System.IO.FileInfo("log4net.config"));

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			Office2007ColorTable.ColorScheme = Office2007ColorScheme.Silver;

			Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

			MyApplication = new AutoPilotApplication();

			try
			{
				MyApplication.Run(args);
			}
			catch (InvalidOperationException)
			{
				if (!MyApplication.ShuttingDown) { throw; }

				// else - MyApplication.Shutdown was called
			}
			catch (Exception ex)
			{
				// Any other exception from Run is logged, and Main then returns, ending the
				// process.
				ValreVex.Core.ApplicationEvents.ApplicationLog.WriteEntry(ex, "Error in application.");
			}
		}

		static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			ApplicationLog.WriteEntry(System.Diagnostics.EventLogEntryType.Error, e.ExceptionObject.ToString(), "Unhandled exception");
		}

		static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
		{
			ApplicationLog.WriteEntry(e.Exception, "Unhandled exception");
		}
	}
}
