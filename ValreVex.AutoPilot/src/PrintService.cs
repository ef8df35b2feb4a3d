/*
 * Runs scheduled printing and emailing of saved reports in the background. Initialize loads every
 * *.report file in the reports folder into a dictionary keyed by full path, starts a file watcher
 * that keeps that dictionary in step with the folder, and hands RunPrintThread to a timer with a
 * 30-second span. On each pass, while Enabled is set, it prints or emails the reports that are
 * due, then stores the next due time back into each report file. The print pass and all watcher
 * handlers share m_lock, so the dictionary is never changed while a pass is walking it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Framework.Smtp;
using ValreVex.AutoPilot.Reports;
using ValreVex.Core;
using ValreVex.Core.ApplicationEvents;

namespace ValreVex.AutoPilot
{
	internal sealed class PrintService : IDisposable
	{
		/// <summary>
		/// Single shared instance; Initialize creates the dictionary, watcher and timer that the
		/// other members use.
		/// </summary>
		private static readonly PrintService s_instance = new PrintService();

		private SimpleTimer m_timer;
		private FileSystemWatcher m_fileWatcher;
		private object m_lock = new object();

		private IStatusbarHost m_myHost;
		private Dictionary<string, IReport> m_reports;
		private volatile bool m_shutdown;

		static PrintService()
		{
		}

		private PrintService()
		{ }

		public static PrintService Instance
		{
			get { return s_instance; }
		}

		public bool Enabled { get; set; }

		public void Initialize(IStatusbarHost myHost)
		{
			m_myHost = myHost;

			string reportDirectory = APPaths.UserFolders[AutoPilotUserFolder.Reports];
			string filter = "*.report";
			m_reports = new Dictionary<string, IReport>();
			InitializeCollection(reportDirectory, filter);

			m_fileWatcher = new FileSystemWatcher(reportDirectory, filter);
			m_fileWatcher.Changed += new FileSystemEventHandler(m_fileWatcher_Changed);
			m_fileWatcher.Created += new FileSystemEventHandler(m_fileWatcher_Changed);
			m_fileWatcher.Deleted += new FileSystemEventHandler(m_fileWatcher_Changed);
			m_fileWatcher.Renamed += new RenamedEventHandler(m_fileWatcher_Renamed);
			m_fileWatcher.EnableRaisingEvents = true;

			m_timer = new SimpleTimer(RunPrintThread, TimeSpan.Zero, TimeSpan.FromSeconds(30));
		}

		public void Shutdown()
		{
			try
			{
				// The flag is set before the timer is disposed, so a pass already running stops at
				// its next report.
				m_shutdown = true;
				m_timer.Dispose();
				m_fileWatcher.Dispose();
			}
			catch (Exception ex)
			{
				ApplicationLog.WriteEntry(ex);
			}
		}

		#region IDisposable Members

		public void Dispose()
		{
			Shutdown();
		}

		#endregion IDisposable Members

		private void InitializeCollection(string folder, string filter)
		{
			lock (m_lock)
			{
				m_reports.Clear();

				string[] files = Directory.GetFiles(folder, filter);

				foreach (string file in files)
				{
					AddFile(file);
				}
			}
		}

		private void AddFile(string fileName)
		{
			AddFile(fileName, 0);
		}

		/// <summary>
		/// An IOException, or XML cut short, usually means the file is still being written. Loading
		/// retries every 100 ms, recursing up to 100 times (about 10 seconds), then logs a warning. Callers hold
		/// m_lock, so retries also hold up print passes and other watcher events.
		/// </summary>
		private void AddFile(string fileName, int tryCounter)
		{
			try
			{
				m_reports.Add(fileName, ReportFactory.CreateReport(fileName));
			}
			catch (Exception ex) when (ex is IOException || ex.InnerException is System.Xml.XmlException && tryCounter < 100)
			{
				if (tryCounter < 100)
				{
					Thread.Sleep(100);

					AddFile(fileName, ++tryCounter);
				}
				else
				{
					ApplicationLog.WriteEntry(EventLogEntryType.Warning, "Unable to load report for automatic printing. The file is open elsewhere.");
				}
			}
			catch (Exception ex)
			{
				ApplicationLog.WriteFormattedEntry(ex, "Unable to read report {0}. The file may be corrupt.", Path.GetFileNameWithoutExtension(fileName));
			}
		}

		private void RunPrintThread()
		{
			if (!Enabled)
			{
				return;
			}

			try
			{
				lock (m_lock)
				{
					foreach (IReport report in m_reports.Values)
					{
						// Shutdown sets this volatile flag from another thread, and checking it
						// per report lets a running pass stop before the next one.
						if (m_shutdown) { return; }

						if (report.AutoPrintSettings.EnableAny && report.AutoPrintSettings.NextPrintTime <= DateTime.Now)
						{
							try
							{
								if (report.AutoPrintSettings.EnablePrinting)
								{
									m_myHost.ShowStatusIcon("PrintReport", "Printing " + Path.GetFileNameWithoutExtension(report.FileName) + "...");
									ReportPrintingService.QuickPrint(report);
									m_myHost.HideStatusIcon("PrintReport");
								}

								if (report.AutoPrintSettings.EnableEmailing)
								{
									if (SmtpManager.IsReady())
									{
										m_myHost.ShowStatusIcon("EmailReport", "Emailing " + Path.GetFileNameWithoutExtension(report.FileName) + "...");
										ReportPrintingService.EmailReport(report);
										m_myHost.HideStatusIcon("EmailReport");
									}
									else
									{
										ApplicationLog.WriteFormattedEntry(EventLogEntryType.Warning,
											"Unable to email report {0}. No valid SMTP settings found. Please check your settings in Tools->Options.",
											Path.GetFileNameWithoutExtension(report.FileName));
									}
								}

								// Due times advance only after the print and email steps return
								// without throwing; an unready SMTP setup only logs a warning and
								// still advances. If either step throws, the report stays due and
								// is tried again on the next pass. Saving rewrites the file, so
								// the watcher reloads it once this pass releases the lock.
								report.AutoPrintSettings.LastPrintTime = DateTime.Now;
								report.AutoPrintSettings.SetNextPrintTime();
								report.Save(report.FileName);
							}
							catch (Exception ex)
							{
								ApplicationLog.WriteFormattedEntry(ex, "An error occurred while printing {0}.", Path.GetFileNameWithoutExtension(report.FileName));
							}
						}
					}
				}
			}
			catch (ThreadInterruptedException)
			{ }
			catch (ThreadAbortException)
			{ }
			catch (Exception ex)
			{
				ApplicationLog.WriteEntry(ex, "An error occurred while printing reports.");
			}
		}

		private void m_fileWatcher_Changed(object sender, FileSystemEventArgs e)
		{
			try
			{
				lock (m_lock)
				{
					switch (e.ChangeType)
					{
						case WatcherChangeTypes.Changed:
							{
								// A changed file is dropped and reloaded so the dictionary holds a
								// fresh report object; Remove on a missing key does nothing.
								m_reports.Remove(e.FullPath);
								AddFile(e.FullPath);
							}
							break;
						case WatcherChangeTypes.Created:
							{
								AddFile(e.FullPath);
							}
							break;
						case WatcherChangeTypes.Deleted:
							{
								m_reports.Remove(e.FullPath);
							}
							break;
					}
				}
			}
			catch
			{ }
		}

		private void m_fileWatcher_Renamed(object sender, RenamedEventArgs e)
		{
			lock (m_lock)
			{
				// The old path key is dropped and the report is reloaded under its new path.
				m_reports.Remove(e.OldFullPath);
				AddFile(e.FullPath);
			}
		}
	}
}
