/*
 * Binds a command button to a target in the remote-control object model and runs it on request.
 * Resolve picks the target according to CommandAction: a command channel, macro, flowchart, unit,
 * pingable device, or the NetworkName string for file and URL actions. For unit-based targets it
 * subscribes to site and unit events, whose handlers refresh connection state, online state and
 * CommandAllowed. Execute casts the stored target to the type its action expects and performs it,
 * showing a message box on failure. CommandAction should be set before Resolve, and Resolve must
 * run before Execute or the target-based labels give results; Dispose removes the subscriptions.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using Newtonsoft.Json;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Jet.Engine;
using ValreVex.AutoPilot.Jet.ObjectModel;
using ValreVex.AutoPilot.Jet.ObjectSettings;

namespace ValreVex.AutoPilot.CustomViews
{
	[Editor(typeof(CommandChannelAdaptorEditor), typeof(UITypeEditor))]
	public class CommandChannelAdaptor : ChannelAdaptor
	{
		/// <summary>
		/// Holds the resolved target, whose type depends on CommandAction. It is null until Resolve
		/// runs or when the lookup finds nothing; for file and URL actions it is the NetworkName
		/// string.
		/// </summary>
		private object m_target;
		/// <summary>
		/// Selects the branch taken by every switch in this class, so the target's type and the
		/// checks applied all follow from it.
		/// </summary>
		private CommandAction m_commandAction;

		public CommandAction CommandAction
		{
			get { return m_commandAction; }
			set
			{
				// Each assignment raises OnBindingChanged, even when the value is the same; the
				// setter does not resolve a new target here.
				m_commandAction = value;
				OnBindingChanged();
			}
		}

		public override bool IsConnected
		{
			get
			{
				// For Connect the base flag is inverted, so a base value of false reports true and
				// a Connect button appears active while the site is disconnected.
				bool result = base.IsConnected;
				if (CommandAction == CommandAction.Connect)
				{
					result = !result;
				}

				return result;
			}
		}

		public override bool IsOnline
		{
			get
			{
				// Actions not listed below, such as Navigate, OpenUrl, PrintReport and
				// RunApplication, keep the base online flag.
				bool online = base.IsOnline;
				switch (CommandAction)
				{
					// command channel
					case CommandAction.Raise:
					case CommandAction.Lower:
						// These casts assume Resolve has set a target of the right type; an
						// unresolved adaptor reports offline.
						ICommandChannel commandChannel = m_target as ICommandChannel;
						// A channel counts as online only when its unit's site is Connected and
						// the channel itself reports Online.
						online = commandChannel != null && commandChannel.MyUnit.MySite.SiteConnectionState == SiteConnectionState.Connected && commandChannel.Online;
						break;

					// macro
					case CommandAction.RunMacro:
					case CommandAction.StopMacro:
						IMacro macro = m_target as IMacro;
						online = macro != null && macro.MyUnit.MySite.SiteConnectionState == SiteConnectionState.Connected;
						break;

					// Flowchart, default-view and ping actions always report online, whatever the
					// target or site state.
					case CommandAction.RunFlowchart:
					case CommandAction.StopFlowchart:
						online = true;
						break;

					case CommandAction.ClearAlarms:
					case CommandAction.Connect:
					case CommandAction.Disconnect:
						IUnit unit = m_target as IUnit;
						online = unit != null && unit.MySite.SiteConnectionState == SiteConnectionState.Connected;
						break;

					case CommandAction.OpenDefaultView:
					case CommandAction.OpenDefaultViewInNewWindow:
						online = true;
						break;

					// ping
					case CommandAction.Ping:
						online = true;
						break;
				}

				return online;
			}
		}

		/// <summary>
		/// The constructors set this to true. SetCommandAllowed recomputes it and raises
		/// CommandAllowedChanged only when the value changes; assigning it directly raises nothing.
		/// </summary>
		public bool CommandAllowed { get; set; }

		// The string of text to display if its used in a button
		[JsonIgnore]
		public string CommandText
		{
			get
			{
				// Stays empty when the target is unresolved or of another type, or when
				// NetworkName is empty for the path-based actions.
				string text = "";
				switch (CommandAction)
				{
					// clear unit alarms
					case CommandAction.ClearAlarms:
						IUnit clearUnit = m_target as IUnit;
						if (clearUnit != null)
						{
							text = $"Clear alarms on {clearUnit.ToString()}";
						}
						break;

					case CommandAction.Connect:
						IUnit connectUnit = m_target as IUnit;
						if (connectUnit != null)
						{
							IRemoteControlSite site = connectUnit.MySite;
							if (connectUnit != null)
							{
								text = $"Connect to {connectUnit.ToString()}";
							}
							// A nonzero ChannelNumber on Connect selects the backup connection;
							// Execute and ToString apply the same rule.
							if (ChannelNumber > 0)
							{
								text += " on backup";
							}
						}
						break;

					case CommandAction.Disconnect:
						IUnit disconnectUnit = m_target as IUnit;
						if (disconnectUnit != null)
						{
							text = $"Disconnect from {disconnectUnit.ToString()}";
						}
						break;

					// command channel
					case CommandAction.Lower:
						ICommandChannel lowerChannel = m_target as ICommandChannel;
						if (lowerChannel != null)
						{
							text = lowerChannel.LowerLabel;
						}
						break;

					case CommandAction.Raise:
						ICommandChannel raiseChannel = m_target as ICommandChannel;
						if (raiseChannel != null)
						{
							text = raiseChannel.RaiseLabel;
						}
						break;

					case CommandAction.NavigateInNewWindow:
					case CommandAction.Navigate:
						// The path-based actions read NetworkName rather than m_target, so they
						// have text before Resolve. For example, NetworkName "C:\Views\Pump.view"
						// gives "Navigate to Pump".
						if (NetworkName.Length > 0)
						{
							text = "Navigate to " + Path.GetFileNameWithoutExtension(NetworkName);
						}
						break;

					case CommandAction.OpenUrl:
						if (NetworkName.Length > 0)
						{
							text = "Open " + NetworkName;
						}
						break;

					case CommandAction.PrintReport:
						if (NetworkName.Length > 0)
						{
							text = "Print " + Path.GetFileNameWithoutExtension(NetworkName);
						}
						break;

					case CommandAction.RunApplication:
						if (NetworkName.Length > 0)
						{
							text = "Run " + Path.GetFileNameWithoutExtension(NetworkName);
						}
						break;

					// macros
					case CommandAction.RunMacro:
						IMacro macro = m_target as IMacro;
						if (macro != null)
						{
							text = "Run " + macro.Name;
						}
						break;

					case CommandAction.StopMacro:
						IMacro stopMacro = m_target as IMacro;
						if (stopMacro != null)
						{
							text = "Stop " + stopMacro.Name;
						}
						break;

					case CommandAction.RunFlowchart:
						IFlowchartInformation runFlowchart = m_target as IFlowchartInformation;
						if (runFlowchart != null)
						{
							text = "Run " + runFlowchart.Name;
						}
						break;

					case CommandAction.StopFlowchart:
						IFlowchartInformation stopFlowchart = m_target as IFlowchartInformation;
						if (stopFlowchart != null)
						{
							text = "Stop " + stopFlowchart.Name;
						}
						break;

					// ping
					case CommandAction.Ping:
						IUnit pingUnit = m_target as IUnit;
						if (pingUnit != null)
						{
							text = $"Ping {pingUnit.ToString()}";
						}
						break;

					case CommandAction.OpenDefaultView:
					case CommandAction.OpenDefaultViewInNewWindow:
						IUnit unit = m_target as IUnit;
						if (unit != null)
						{
							text = $"Navigate to {unit.ToString()}";
						}
						break;
				}

				return text;
			}
		}

		public CommandChannelAdaptor()
		{
			// This constructor does not call FixPaths, so a path given later through properties is
			// not rewritten.
			CommandAllowed = true;
		}

		public CommandChannelAdaptor(string networkName, int unitNumber, int channelNumber, bool autoSetProperties)
			: base(networkName, unitNumber, channelNumber, autoSetProperties)
		{
			// This constructor assigns no CommandAction, so whether FixPaths rewrites anything
			// depends on the value CommandAction already has.
			CommandAllowed = true;
			FixPaths();
		}

		public CommandChannelAdaptor(string networkName, int unitNumber, int channelNumber, bool autoSetProperties, CommandAction action)
			: base(networkName, unitNumber, channelNumber, autoSetProperties)
		{
			CommandAllowed = true;
			// The action must be assigned before FixPaths, because FixPaths only acts on Navigate
			// and NavigateInNewWindow.
			CommandAction = action;
			FixPaths();
		}

		/// <summary>
		/// Moves navigation paths onto the current user's custom views folder. A path that already
		/// starts with that folder, or lacks the fixed folder fragment, is left unchanged; the
		/// fragment match is case-sensitive.
		/// </summary>
		void FixPaths()
		{
			switch (CommandAction)
			{
				case CommandAction.Navigate:
				case CommandAction.NavigateInNewWindow:
					{
						if (!NetworkName.StartsWith(APPaths.UserFolders[AutoPilotUserFolder.CustomViews]))
						{
							if (NetworkName.Contains(@"ValreVex\AutoPilot\Custom Views"))
							{
								// Everything after the fragment is kept. For example,
								// "D:\Old\<fragment>\Plant\Main.view" becomes the user folder
								// followed by "\Plant\Main.view".
								int index = NetworkName.IndexOf(@"ValreVex\AutoPilot\Custom Views");
								index += @"ValreVex\AutoPilot\Custom Views".Length;
								NetworkName = $@"{APPaths.UserFolders[AutoPilotUserFolder.CustomViews]}{NetworkName.Substring(index)}";
							}
						}
					}
					break;
			}
		}

		/// <summary>
		/// Raised by SetCommandAllowed only when the computed permission differs from the stored
		/// one.
		/// </summary>
		public event EventHandler CommandAllowedChanged;
		public event EventHandler CommandOnlineChanged;

		public void Execute()
		{
			// An unresolved adaptor does nothing. Execute does not check CommandAllowed or
			// IsOnline itself.
			if (m_target != null)
			{
				try
				{
					// Each case casts m_target to the type its Resolve branch stores. A failing
					// cast or action lands in the catch below and is reported instead of
					// propagated.
					switch (CommandAction)
					{
						// command channel
						case CommandAction.Raise:
							((ICommandChannel)m_target).Raise();
							break;

						case CommandAction.Lower:
							((ICommandChannel)m_target).Lower();
							break;

						// macros
						case CommandAction.RunMacro:
							((IMacro)m_target).Run();
							break;

						case CommandAction.StopMacro:
							((IMacro)m_target).Stop();
							break;

						case CommandAction.RunFlowchart:
							((IFlowchartInformation)m_target).Run();
							break;

						case CommandAction.StopFlowchart:
							((IFlowchartInformation)m_target).Stop();
							break;

						case CommandAction.ClearAlarms:
							{
								IUnit unit = (IUnit)m_target;
								unit.AlarmList.ClearAllAlarms();
							}
							break;

						case CommandAction.Connect:
							{
								IUnit unit = (IUnit)m_target;
								// Connecting and disconnecting only happen when the site
								// implements IUserConnectable; otherwise the command does nothing
								// and shows no message.
								IUserConnectable user = unit.MySite as IUserConnectable;
								if (user != null)
								{
									if (ChannelNumber > 0)
									{
										user.ConnectBackup(ConnectionCause.User);
									}
									else
									{
										user.Connect();
									}
								}
							}
							break;

						case CommandAction.Disconnect:
							{
								IUnit unit = (IUnit)m_target;
								IUserConnectable user = unit.MySite as IUserConnectable;
								if (user != null)
								{
									user.Disconnect();
								}
							}
							break;

						case CommandAction.RunApplication:
							{
								// For the path-based actions the target is the NetworkName string
								// stored by Resolve's default branch.
								string buffer = (string)m_target;
								RunApp(buffer);
							}
							break;

						case CommandAction.OpenUrl:
							{
								string buffer = (string)m_target;
								OpenUrl(buffer);
							}
							break;

						case CommandAction.PrintReport:
							{
								string buffer = (string)m_target;
								PrintReport(buffer);
							}
							break;

						case CommandAction.Navigate:
							{
								string buffer = (string)m_target;
								Navigate(buffer);
							}
							break;

						case CommandAction.NavigateInNewWindow:
							{
								string buffer = (string)m_target;
								NavigateInNewWindow(buffer);
							}
							break;

						case CommandAction.Ping:
							((IPingable)m_target).Ping();
							break;

						case CommandAction.OpenDefaultView:
							{
								IUnit unit = (IUnit)m_target;
								ShowDefaultView(unit);
							}
							break;

						case CommandAction.OpenDefaultViewInNewWindow:
							{
								IUnit unit = (IUnit)m_target;
								ShowDefaultViewInNewWindow(unit);
							}
							break;
					}
				}
				catch (Exception x)
				{
					MessageBox.Show("Unable to execute this command: " + x.Message + ".", "Command error");
				}
			}
		}

		/// <summary>
		/// Reports failures with the path, so a missing or unassociated file shows a message
		/// instead of throwing.
		/// </summary>
		protected static void RunApp(string path)
		{
			try
			{
				Process.Start(path);
			}
			catch (Exception x)
			{
				MessageBox.Show("Unable to run the application: " + path + ". " + x.Message, "Run Application");
			}
		}

		protected void PrintReport(string path)
		{
			try
			{
				// The report service is looked up through the bound Component. Without one the
				// user sees a not-supported message, while errors from printing get a separate
				// message.
				IReportService report = DataLinkService.GetService<IReportService>(Component);
				if (report != null)
				{
					report.Print(path);
				}
				else
				{
					MessageBox.Show("Printing reports is not supported.", "Print Report");
				}
			}
			catch (Exception x)
			{
				MessageBox.Show("Unable to print report: " + x.Message, "Print Report");
			}
		}

		protected void ShowDefaultView(IUnit unit)
		{
			// Depends on Component for the service lookup, so this is only useful after Resolve
			// has stored it.
			IDefaultViewService defaultView = DataLinkService.GetService<IDefaultViewService>(Component);
			if (defaultView != null)
			{
				defaultView.DisplaySite(unit);
			}
			else
			{
				MessageBox.Show("Default views are not supported.", "Default View");
			}
		}

		protected void ShowDefaultViewInNewWindow(IUnit unit)
		{
			IDefaultViewService defaultView = DataLinkService.GetService<IDefaultViewService>(Component);
			if (defaultView != null)
			{
				defaultView.DisplaySiteInNewWindow(unit);
			}
			else
			{
				MessageBox.Show("Default views are not supported.", "Default View");
			}
		}

		protected void OpenUrl(string path)
		{
			// Null or empty paths are ignored silently.
			if (string.IsNullOrEmpty(path))
			{
				return;
			}

			try
			{
				// Disposing the Process object releases only the handle; the launched program
				// keeps running.
				using (Process process = new Process())
				{
					process.StartInfo.FileName = path;
					process.Start();
				}
			}
			catch (System.ComponentModel.Win32Exception x)
			{
				if (!path.StartsWith("http://", StringComparison.InvariantCultureIgnoreCase))
				{
					path = "http://" + path;
					OpenUrl(path);
				}
				else
				{
					MessageBox.Show("Unable to open " + path + ". " + x.Message, "Open URL");
				}
			}
		}

		public override void Resolve(IComponent component)
		{
			// The component is stored first, because the service lookups and Navigate read it
			// after resolution.
			Component = component;
			switch (CommandAction)
			{
				case CommandAction.Raise:
				case CommandAction.Lower:
					ResolveCommandChannel();
					break;

				case CommandAction.RunMacro:
				case CommandAction.StopMacro:
					ResolveMacro();
					break;

				case CommandAction.RunFlowchart:
				case CommandAction.StopFlowchart:
					ResolveFlowchart();
					break;

				case CommandAction.ClearAlarms:
				case CommandAction.Connect:
				case CommandAction.Disconnect:
				case CommandAction.OpenDefaultView:
				case CommandAction.OpenDefaultViewInNewWindow:
					ResolveUnit();
					break;

				case CommandAction.Ping:
					ResolvePingableDevice();
					break;

				default:
					// Path-based actions need no lookup, so they are marked connected and resolved
					// at once with the path as the target.
					m_target = NetworkName;
					OnConnectionStateChanged(true);
					IsResolved = true;
					break;
			}

			// This runs after every branch, so CommandAllowed always reflects the newly resolved
			// target, or false when none was found.
			SetCommandAllowed();
		}

		protected void ResolvePingableDevice()
		{
			try
			{
				// The unit is the target only if it implements IPingable. Otherwise m_target is
				// null, IsResolved is not set and exceptions are swallowed.
				IPingable pingable = GetUnit() as IPingable;
				m_target = pingable;
				if (pingable != null)
				{
					OnConnectionStateChanged(true);
					IsResolved = true;
				}
			}
			catch
			{
				// ignored
			}
		}

		protected void ResolveCommandChannel()
		{
			try
			{
				IUnit unit = GetUnit();
				if (unit != null)
				{
					// ChannelNumber indexes the unit's command channels directly. A failing lookup
					// is absorbed by the catch below, leaving the adaptor unresolved.
					m_target = unit.CommandChannels[ChannelNumber];
					OnConnectionStateChanged(unit.MySite.SiteConnectionState);
					unit.MySite.ConnectionStateChanged += connectionStateChange;
					unit.MySite.ConfigurationChanged += MySite_ConfigurationChanged;
					unit.MaintenanceModeChanged += Unit_MaintenanceModeChanged;
					unit.UnitLinkStatusChanged += Unit_UnitLinkStatusChanged;

					IRealTime realtime = m_target as IRealTime;
					if (realtime != null)
					{
						// Real-time updates enabled here are switched off again in Dispose.
						realtime.UpdatesEnabled = true;
					}

					// This goes to the base setter. For Raise and Lower the overriding getter
					// recomputes the value from the channel and site on each read.
					IsOnline = unit.CommandChannels[ChannelNumber].Online;
					(m_target as ICommandChannel).RelayStateChanged += command_RelayStateChanged;
					IsResolved = true;
				}
			}
			catch
			{
				// ignored
			}
		}

		private void command_RelayStateChanged(object sender, RelayStateChangedEventArgs e)
		{
			// Pushes the site's current state again and recomputes permission, since
			// SetCommandAllowed checks the channel's Online flag.
			ICommandChannel commandChannel = (ICommandChannel)sender;
			OnConnectionStateChanged(commandChannel.MyUnit.MySite.SiteConnectionState);
			SetCommandAllowed();
		}

		protected void ResolveMacro()
		{
			IUnit unit = GetUnit();
			ISupportsMacros macros = unit as ISupportsMacros;
			// The bounds check keeps an out-of-range macro index unresolved. This method has no
			// try block, so lookup exceptions reach Resolve's caller.
			if (unit != null && macros != null && ChannelNumber < macros.Macros.Count)
			{
				m_target = macros.Macros[ChannelNumber];
				OnConnectionStateChanged(unit.MySite.SiteConnectionState);
				unit.MySite.ConnectionStateChanged += connectionStateChange;
				unit.MySite.ConfigurationChanged += MySite_ConfigurationChanged;
				unit.MaintenanceModeChanged += Unit_MaintenanceModeChanged;
				unit.UnitLinkStatusChanged += Unit_UnitLinkStatusChanged;
				IsOnline = true;
				IsResolved = true;
			}
		}

		protected void ResolveFlowchart()
		{
			// The adaptor is marked online and resolved even when the lookup returns null; Execute
			// then does nothing and ToString falls back to the generic form.
			m_target = JetEngine.Instance.FindComponent(NetworkName);
			OnConnectionStateChanged(true);
			IsOnline = true;
			IsResolved = true;
		}

		protected void ResolveUnit()
		{
			// The unit itself is the target for the alarm, connect, disconnect and default-view
			// actions, all of which cast m_target to IUnit.
			IUnit unit = GetUnit();
			m_target = unit;
			if (unit != null)
			{
				OnConnectionStateChanged(unit.MySite.SiteConnectionState);
				unit.MySite.ConnectionStateChanged += connectionStateChange;
				unit.MySite.ConfigurationChanged += MySite_ConfigurationChanged;
				unit.MaintenanceModeChanged += Unit_MaintenanceModeChanged;
				unit.UnitLinkStatusChanged += Unit_UnitLinkStatusChanged;
				IsOnline = true;
				IsResolved = true;
			}
		}

		public override string ToString()
		{
			// Descriptions use a fresh GetUnit lookup and the stored numbers rather than m_target,
			// so most of them work before Resolve.
			string text = CommandAction.ToString();
			// Channels are shown one-based: with no unit found, Raise with ChannelNumber 2 and
			// UnitNumber 5 gives "Raise Ch 3 on site #5".
			string channel = "Ch " + (ChannelNumber + 1);
			string unitname = "site #" + UnitNumber;

			IUnit unit = GetUnit();
			ISupportsMacros macros = unit as ISupportsMacros;
			if (unit != null)
			{
				unitname = unit.UnitName;
			}

			switch (CommandAction)
			{
				case CommandAction.None:
					return "None";

				case CommandAction.Raise:
					// Contains guards the indexer, so a missing channel keeps the numbered
					// fallback instead of throwing.
					if (unit != null && unit.CommandChannels.Contains(ChannelNumber))
					{
						channel = unit.CommandChannels[ChannelNumber].RaiseLabel;
					}
					text = "Raise";
					break;

				case CommandAction.Lower:
					if (unit != null && unit.CommandChannels.Contains(ChannelNumber))
					{
						channel = unit.CommandChannels[ChannelNumber].LowerLabel;
					}
					text = "Lower";
					break;

				case CommandAction.RunMacro:
					if (macros != null && ChannelNumber < macros.Macros.Count)
					{
						channel = macros.Macros[ChannelNumber].Name;
					}
					text = "Run macro";
					break;

				case CommandAction.StopMacro:
					if (macros != null && ChannelNumber < macros.Macros.Count)
					{
						channel = macros.Macros[ChannelNumber].Name;
					}
					text = "Stop macro";
					break;

				case CommandAction.RunFlowchart:
					// An unresolved flowchart breaks out with text still holding the enum name,
					// giving for example "RunFlowchart Ch 1 on site #0".
					if (m_target != null)
					{
						return "Run " + Path.GetFileNameWithoutExtension(NetworkName);
					}
					break;

				case CommandAction.StopFlowchart:
					if (m_target != null)
					{
						return "Stop " + Path.GetFileNameWithoutExtension(NetworkName);
					}
					break;

				case CommandAction.ClearAlarms:
					return "Clear alarms on " + unitname;

				case CommandAction.Disconnect:
					return "Disconnect from " + unitname;

				case CommandAction.Connect:
					if (ChannelNumber > 0)
					{
						return "Connect to " + unitname + " on backup";
					}
					return "Connect to " + unitname;

				case CommandAction.PrintReport:
					return "Print " + NetworkName;

				case CommandAction.Navigate:
				case CommandAction.OpenUrl:
				case CommandAction.NavigateInNewWindow:
					return "Open " + NetworkName;

				case CommandAction.RunApplication:
					return "Run " + Path.GetFileNameWithoutExtension(NetworkName);

				case CommandAction.Ping:
					return "Ping " + unitname;

				case CommandAction.OpenDefaultView:
				case CommandAction.OpenDefaultViewInNewWindow:
					return "Navigate to " + unitname;
			}

			return text + " " + channel + " on " + unitname;
		}

		protected void Navigate(string filename)
		{
			if (!string.IsNullOrEmpty(filename))
			{
				// Navigation only happens at run time: an unsited component or one in design mode
				// does nothing.
				if (Component != null && Component.Site != null && !Component.Site.DesignMode)
				{
					// Walks up the control parents and hands the file to the nearest
					// ICustomViewDisplayer, maximized. If no ancestor implements it, nothing
					// happens.
					for (Control control = ((Control)Component).Parent; control != null; control = control.Parent)
					{
						if (control is ICustomViewDisplayer)
						{
							(control as ICustomViewDisplayer).DisplayCustomView(filename, CustomViewWindowState.Maximized, false, 0, 0, 0, 0);
							return;
						}
					}
				}
			}
		}

		protected void NavigateInNewWindow(string filename)
		{
			(Application.OpenForms[0] as IDefaultViewService).DisplayViewNewWindow(filename);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Finds the unit whose events were subscribed, either the target itself or the
				// MyUnit of a channel or macro, so the same four handlers added during resolution
				// are removed.
				IUnit unit = m_target as IUnit;
				ICommandChannel channel = m_target as ICommandChannel;
				IMacro macro = m_target as IMacro;
				if (unit == null && channel != null)
				{
					unit = channel.MyUnit;
				}
				if (unit == null && macro != null)
				{
					unit = macro.MyUnit;
				}

				if (unit != null)
				{
					unit.MySite.ConnectionStateChanged -= connectionStateChange;
					unit.MySite.ConfigurationChanged -= MySite_ConfigurationChanged;
					unit.MaintenanceModeChanged -= Unit_MaintenanceModeChanged;
					unit.UnitLinkStatusChanged -= Unit_UnitLinkStatusChanged;
				}

				if (channel != null)
				{
					// Only command-channel targets had the relay handler attached, so only they
					// detach it.
					channel.RelayStateChanged -= command_RelayStateChanged;
				}

				IRealTime realtime = m_target as IRealTime;
				if (realtime != null)
				{
					realtime.UpdatesEnabled = false;
				}
			}

			base.Dispose(disposing);
		}

		protected void SetCommandAllowed()
		{
			// Starts from allowed, so actions without a case below are allowed whenever a target
			// exists.
			bool fCommandAllowed = true;
			IUnit unit = null;

			try
			{
				if (m_target != null)
				{
					// Determine if alarming is allowed using the operation permissions and maintenance mode
					switch (CommandAction)
					{
						// clear unit alarms
						case CommandAction.ClearAlarms:
							unit = m_target as IUnit;
							// Clearing alarms needs the site permission and a unit outside
							// maintenance mode.
							fCommandAllowed = unit != null && unit.MySite.IsOperationAllowed(SecureOperation.ClearAlarms) && !unit.MaintenanceMode;
							break;

						// unit command channel
						case CommandAction.Raise:
						case CommandAction.Lower:
							ICommandChannel unitchannel = m_target as ICommandChannel;
							unit = unitchannel.MyUnit;
							// Raise and Lower additionally need per-channel permission and an
							// online channel. A target of another type throws here, and the catch
							// turns that into false.
							fCommandAllowed = unit.MySite.IsOperationAllowed(SecureOperation.IssueCommand, unitchannel.ChannelNumber) && !unit.MaintenanceMode && unitchannel.Online;
							break;

						// macros
						case CommandAction.RunMacro:
						case CommandAction.StopMacro:
							IMacro macro = m_target as IMacro;
							unit = macro.MyUnit;
							// Macro permission is checked per macro number.
							fCommandAllowed = unit.MySite.IsOperationAllowed(SecureOperation.RunMacro, macro.MacroNumber) && !unit.MaintenanceMode;
							break;

						default:
							break;
					}
				}
				else
				{
					fCommandAllowed = false;
				}
			}
			catch
			{
				// Any failure during the checks leaves the command disallowed.
				fCommandAllowed = false;
			}

			if (CommandAllowed != fCommandAllowed)
			{
				// The event fires only on a real change, so repeated recomputation from the event
				// handlers does not flood subscribers.
				CommandAllowed = fCommandAllowed;
				OnCommandAllowedChanged();
			}
		}

		protected void OnCommandAllowedChanged()
		{
			if (CommandAllowedChanged != null)
			{
				CommandAllowedChanged(this, EventArgs.Empty);
			}
		}

		protected void OnCommandOnlineChanged()
		{
			if (CommandOnlineChanged != null)
			{
				CommandOnlineChanged(this, EventArgs.Empty);
			}
		}

		private void connectionStateChange(object sender, EventArgs e)
		{
			// The sender is the site whose ConnectionStateChanged was subscribed during
			// resolution.
			IRemoteControlSite site = (IRemoteControlSite)sender;
			Console.Out.WriteLine($"Command Channel Adaptor Connection State Changed {site.SiteConnectionState}");
			OnConnectionStateChanged(site.SiteConnectionState);
			SetCommandAllowed();
		}

		private void MySite_ConfigurationChanged(object sender, EventArgs e)
		{
			// Forwarded as an appearance change; CommandText reads labels and names from the
			// target on each call.
			OnSourceAppearanceChanged();
		}

		// update the tooltip if used when the unit goes online/offline
		private void Unit_UnitLinkStatusChanged(object sender, EventArgs e)
		{
			IUnit unit = (IUnit)sender;
			// The unit's link status drives both the online flag and the connection state before
			// permission is recomputed.
			IsOnline = unit.IsUnitConnected();
			OnConnectionStateChanged(unit.IsUnitConnected());
			SetCommandAllowed();
		}

		// Called when the unit's maintenance mode changes, command permissions depend on this
		private void Unit_MaintenanceModeChanged(object sender, EventArgs e)
		{
			// Maintenance mode is one of the conditions SetCommandAllowed checks, so a change can
			// flip CommandAllowed.
			SetCommandAllowed();
		}
	}
}
