/*
 * Starts the program on the Visual Basic WindowsFormsApplicationBase model: a single instance with
 * visual styles, a splash screen, then MainForm. OnInitialize runs before any form is created: it
 * recovers from an unreadable user settings file, sets up the custom view folder, checks that the
 * user file folder can be written, and reads the /Diagnostics and /ResetPrefs switches. Returning
 * false there ends startup.
 */
using System;
using System.Collections.ObjectModel;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using ValreVex.AutoPilot.Framework;
using System.Diagnostics.CodeAnalysis;

namespace ValreVex.AutoPilot
{
	[SuppressMessage("Microsoft.MSInternal", "CA902:DeclareTypesInNamespaces", Justification = "This class is non-public, though it may need to be made public in the future.")]
	internal class AutoPilotApplication : Microsoft.VisualBasic.ApplicationServices.WindowsFormsApplicationBase
	{
		/// <summary>
		/// volatile so a value set on one thread is seen by reads on other threads without a lock.
		/// </summary>
		private volatile bool m_shuttingDown = false;
		public bool ShuttingDown
		{
			get
			{
				return m_shuttingDown;
			}
			set
			{
				m_shuttingDown = value;
			}
		}

		public bool DiagnosticsEnabled { get; private set; }

		public AutoPilotApplication()
		{
			// A second launch calls OnStartupNextInstance in the running instance instead of
			// starting another copy.
			IsSingleInstance = true;
			EnableVisualStyles = true;
		}

		protected override void OnCreateMainForm()
		{
			MainForm = new MainForm();
		}

		/// <summary>
		/// MinimumSplashScreenDisplayTime is in milliseconds, so the splash screen stays up for at
		/// least one second.
		/// </summary>
		protected override void OnCreateSplashScreen()
		{
			// Always create the splash screen.
			MinimumSplashScreenDisplayTime = 1000;
			SplashScreen = new SplashScreen();
		}

		protected override void OnStartupNextInstance(Microsoft.VisualBasic.ApplicationServices.StartupNextInstanceEventArgs eventArgs)
		{
			// Runs in the first instance; after the message is closed that instance is brought to
			// the front.
			MessageBox.Show(string.Format("{0} is already running.", Application.ProductName), Application.ProductName);
			eventArgs.BringToForeground = true;
		}

		protected override bool OnInitialize(ReadOnlyCollection<string> commandLineArgs)
		{
			try
			{
				// The opened configuration is not used; the call is there so a corrupt per-user
				// settings file raises ConfigurationErrorsException here.
				ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
			}
			catch (ConfigurationErrorsException ex)
			{
				MessageBox.Show(string.Format("The file '{0}' is corrupt.  AutoPilot will move it to *.bak.", ex.Filename));
				string s = ex.Filename + ".bak";
				// An old backup is deleted first because File.Copy without overwrite throws if the
				// target exists; deleting the original then lets the settings load from their
				// defaults.
				if (File.Exists(s))
				{
					File.Delete(s);
				}
				File.Copy(ex.Filename, s);
				File.Delete(ex.Filename);
			}

			// Find the first possible custom view folder
			APPaths.InitializeCustomViewFolder(Properties.Settings.Default.UseDefaultCustomViewFolder, Properties.Settings.Default.CustomViewFolder);

			if (!APPaths.TestUserFileReadWrite())
			{
				MessageBox.Show(
					string.Format("Unable to run {0}.\r\n\r\nThe user account \"{1}\" does not have sufficient privileges to write to\r\n{2}",
					Application.ProductName, Environment.UserName, APPaths.GetUserFileFolder()),
					Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				// Returning false from OnInitialize stops startup before any form is created.
				return false;
			}

			// Contains compares whole arguments by exact, case-sensitive equality, so
			// "/diagnostics" is not recognised.
			DiagnosticsEnabled = commandLineArgs.Contains("/Diagnostics");

			if (commandLineArgs.Contains("/ResetPrefs"))
			{
				// The reset happens after InitializeCustomViewFolder has already read the settings
				// above.
				Properties.Settings.Default.Reset();
			}

			return base.OnInitialize(commandLineArgs);
		}

		/// <summary>
		/// Relies on SplashScreen being the SplashScreen created in OnCreateSplashScreen.
		/// </summary>
		public void SetSplashScreenStatus(string message)
		{
			((SplashScreen)SplashScreen).SetStatus(message);
		}
	}
}
