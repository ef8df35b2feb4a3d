/*
 * Supplies custom functions and named values for NCalc expressions: unit alarms, maintenance mode,
 * relay, meter and status readings, other virtual channels, memory variables, calendar times and
 * some math. Eval and EvalParameter are the INCalcInterpreter entry points. Each takes a name,
 * looks it up in one of two static tables and runs the matching handler; names not in the tables
 * are left untouched. Each function handler pulls its arguments from FunctionArgs, calls a typed
 * static overload and stores the answer in args.Result. Lookups go through GetNetwork, GetUnit and
 * the channel getters, which throw TargetNotFoundException or TargetNotConnectedException instead
 * of returning null, so a missing or unreachable target aborts the evaluation. Times come back as
 * seconds from one fixed epoch on the local clock, so Now, Today and the calendar functions can be
 * compared and subtracted directly.
 */
using System;
using System.Collections.Generic;
using ValreVex.AutoPilot.Framework;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.AutoPilot.Jet;
using System.IO;
using NCalc;
using ValreVex.AutoPilot.Jet.ObjectModel;
using ValreVex.AutoPilot.Jet.Calendars;
using ValreVex.Core.Scripting;

namespace ValreVex.AutoPilot.VirtualChannels
{
	/// <summary>
	/// Holds no instance state. Both instance methods only dispatch into the shared static tables,
	/// so every instance behaves the same.
	/// </summary>
	public class Interpreter: INCalcInterpreter
	{
		/// <summary>
		/// Handler shapes for function calls and for bare identifiers. They match the static
		/// handler methods so those can be stored in the lookup tables.
		/// </summary>
		private delegate void InterpreterDelegate(FunctionArgs args);
		private delegate void ParameterDelegate(ParameterArgs args);
		
		/// <summary>
		/// Maps each function name usable in an expression to its handler. Lookup uses the default
		/// string comparer, which is case-sensitive, so "meter" would not match "Meter".
		/// </summary>
		private static readonly Dictionary<string,InterpreterDelegate> s_FunctionMap = new Dictionary<string, InterpreterDelegate>
		{
			{"Atan2", new InterpreterDelegate(atan2)},
			{"InAlarm", new InterpreterDelegate(InAlarm)},
			{"MaintMode", new InterpreterDelegate(MaintMode)},
			{"RelayRaised", new InterpreterDelegate(RelayRaised)},
			{"RelayLowered", new InterpreterDelegate(RelayLowered)},
			{"Meter", new InterpreterDelegate(Meter)},
			{"Status", new InterpreterDelegate(Status)},
			{"MemoryVariable", new InterpreterDelegate(MemoryVariable)},
			{"VirtualMeter", new InterpreterDelegate(VirtualMeter)},
			{"VirtualStatus", new InterpreterDelegate(VirtualStatus)},
			{"PreSunrise", new InterpreterDelegate(PreSunrise)},
			{"Sunrise", new InterpreterDelegate(Sunrise)},
			{"Sunset", new InterpreterDelegate(Sunset)},
			{"PostSunset", new InterpreterDelegate(PostSunset)},
			{"User1", new InterpreterDelegate(User1)},
			{"User2", new InterpreterDelegate(User2)},
			{"Iff", new InterpreterDelegate(Iff)},
			{"Log10", new InterpreterDelegate(Log10)},
			{"Log", new InterpreterDelegate(Log)},
			{"Max", new InterpreterDelegate(Max)},
			{"Min", new InterpreterDelegate(Min)},
			{"Ln", new InterpreterDelegate(Ln)},
			{"Round", new InterpreterDelegate(Round)}
		};
		
		/// <summary>
		/// Maps each bare identifier to its handler. The weekday names yield DayOfWeek values, so
		/// an expression such as Weekday == Saturday compares like with like.
		/// </summary>
		private static readonly Dictionary<string,ParameterDelegate> s_ParameterMap = new Dictionary<string, ParameterDelegate>
		{
			{"Pi", new ParameterDelegate(Pi)},
			{"e", new ParameterDelegate(E)},
			{"Now", new ParameterDelegate(_Now)},
			{"Weekday", new ParameterDelegate(_Weekday)},
			{"Today", new ParameterDelegate(_Today)},
			{"Sunday", new ParameterDelegate(_Sunday)},
			{"Monday", new ParameterDelegate(_Monday)},
			{"Tuesday", new ParameterDelegate(_Tuesday)},
			{"Wednesday", new ParameterDelegate(_Wednesday)},
			{"Thursday", new ParameterDelegate(_Thursday)},
			{"Friday", new ParameterDelegate(_Friday)},
			{"Saturday", new ParameterDelegate(_Saturday)},
		};
		
		/// <summary>
		/// Argument order follows Math.Atan2(y, x): the first parameter is y and the second is x,
		/// so Atan2(1, 0) yields about 1.5708.
		/// </summary>
		public static void atan2(FunctionArgs args)
		{
			double argument1 = Convert.ToDouble(args.Parameters[0].Evaluate());
			double argument2 = Convert.ToDouble(args.Parameters[1].Evaluate());
			args.Result = Math.Atan2(argument1, argument2);
		}
		
		public static void InAlarm(FunctionArgs args)
		{
			// The network name is not evaluated; it is the argument's parsed text with every
			// single quote stripped, so a quoted literal becomes its bare name. The site number is
			// evaluated normally and converted to int.
			string network = args.Parameters[0].ParsedExpression.ToString().Replace("'", "");
			int site = Convert.ToInt32(args.Parameters[1].Evaluate());
			
			args.Result = InAlarm(network, site);
		}
		
		/// <summary>
		/// True when the unit's alarm list has one or more uncleared alarms. GetUnit throws first
		/// if the network or unit is missing or the site isn't connected.
		/// </summary>
		public static bool InAlarm(string network, int site)
		{
			IUnit unit = GetUnit(network, site);
			return (unit.AlarmList.UnclearedAlarmCount > 0);
		}
		
		public static void MaintMode(FunctionArgs args)
		{
			string network = args.Parameters[0].ParsedExpression.ToString().Replace("'", "");
			int site = Convert.ToInt32(args.Parameters[1].Evaluate());
			
			args.Result = MaintMode(network, site);
		}
		
		public static bool MaintMode(string network, int site)
		{
			IUnit unit = GetUnit(network, site);
			return unit.MaintenanceMode;
		}
		
		public static void RelayRaised(FunctionArgs args)
		{
			string network = args.Parameters[0].ParsedExpression.ToString().Replace("'", "");
			int site = Convert.ToInt32(args.Parameters[1].Evaluate());
			int channel = Convert.ToInt32(args.Parameters[2].Evaluate());
			
			args.Result = RelayRaised(network, site, channel);
		}
		
		/// <summary>
		/// Channel numbers here are one-based as written in the expression, and GetCommand shifts
		/// them to zero-based. An offline command throws rather than returning false, so the
		/// expression fails instead of reading the relay as not raised.
		/// </summary>
		public static bool RelayRaised(string network, int site, int channel)
		{
			ICommandChannel command = GetCommand(network, site, channel);
			if (command.Online == true)
			{
				return (command.RelayState == CommandRelayState.Raised);
			}
			throw new InterpreterException("Command offline.");
		}
		
		public static void RelayLowered(FunctionArgs args)
		{
			string network = args.Parameters[0].ParsedExpression.ToString().Replace("'", "");
			int site = Convert.ToInt32(args.Parameters[1].Evaluate());
			int channel = Convert.ToInt32(args.Parameters[2].Evaluate());
			
			args.Result = RelayLowered(network, site, channel);
		}
		
		/// <summary>
		/// Same lookup and offline rule as RelayRaised, but tests for the Lowered state.
		/// </summary>
		public static bool RelayLowered(string network, int site, int channel)
		{
			ICommandChannel command = GetCommand(network, site, channel);
			if (command.Online == true)
			{
				return (command.RelayState == CommandRelayState.Lowered);
			}
			throw new InterpreterException("Command offline.");
		}

		public static void Meter(FunctionArgs args)
		{
			string network = args.Parameters[0].ParsedExpression.ToString().Replace("'", "");
			int site = Convert.ToInt32(args.Parameters[1].Evaluate());
			int channel = Convert.ToInt32(args.Parameters[2].Evaluate());
			
			args.Result = Meter(network, site, channel);
		}
		
		/// <summary>
		/// Returns the live meter value only while the channel is online. Channel 1 in an
		/// expression reaches index 0 in the unit's meter collection.
		/// </summary>
		public static double Meter(string network, int site, int channel)
		{
			IMeterChannel meter = GetMeter(network, site, channel);
			if (meter.Online == true)
			{
				return meter.Value;
			}
			throw new InterpreterException("Meter offline.");
		}
		
		public static void Status(FunctionArgs args)
		{
			string network = args.Parameters[0].ParsedExpression.ToString().Replace("'", "");
			int site = Convert.ToInt32(args.Parameters[1].Evaluate());
			int channel = Convert.ToInt32(args.Parameters[2].Evaluate());
			
			args.Result = Status(network, site, channel);
		}
		
		/// <summary>
		/// Returns the live status bit only while the channel is online. When offline it raises
		/// InterpreterException with no inner exception.
		/// </summary>
		public static bool Status(string network, int site, int channel)
		{
			IStatusChannel status = GetStatus(network, site, channel);
			if (status.Online == true)
			{
				return status.Value;
			}
			throw new InterpreterException("Status offline.");
		}
		
		public static void MemoryVariable(FunctionArgs args)
		{
			int memoryVariable = Convert.ToInt32(args.Parameters[0].Evaluate());
			args.Result = MemoryVariable(memoryVariable);
		}
		
		/// <summary>
		/// Reads the memory variable with the given number from MemoryVariableManager. The result
		/// is an int, not a double.
		/// </summary>
		public static int MemoryVariable(int memoryVariable)
		{
			return MemoryVariableManager.GetValue(memoryVariable);
		}
		
		public static void VirtualMeter(FunctionArgs args)
		{
			// The name is taken as raw text with quotes removed, as for networks.
			// GetVirtualChannel appends the .vc extension itself.
			string virtualChannel = args.Parameters[0].ParsedExpression.ToString().Replace("'", "");
			
			args.Result = VirtualMeter(virtualChannel);
		}
		
		/// <summary>
		/// Only a FormatException from the conversion is wrapped as InterpreterException, with the
		/// original kept as the inner exception. A missing or unknown channel already surfaces from
		/// GetVirtualChannel as TargetNotFoundException or TargetNotConnectedException.
		/// </summary>
		public static double VirtualMeter(string virtualChannel)
		{
			try
			{
				return GetVirtualChannel(virtualChannel).ToDouble();
			}
			catch (FormatException ex)
			{
				throw new InterpreterException("Not a valid meter value.", ex);
			}
		}
		
		public static void VirtualStatus(FunctionArgs args)
		{
			string virtualChannel = args.Parameters[0].ParsedExpression.ToString().Replace("'", "");
			
			args.Result = VirtualStatus(virtualChannel);
		}
		
		/// <summary>
		/// Same pattern as VirtualMeter, but converts the channel's value to bool.
		/// </summary>
		public static bool VirtualStatus(string virtualChannel)
		{
			try
			{
				return GetVirtualChannel(virtualChannel).ToBoolean();
			}
			catch (FormatException ex)
			{
				throw new InterpreterException("Not a valid status value.", ex);
			}
		}

		public static void PreSunrise(FunctionArgs args)
		{
			string calendar = args.Parameters[0].ParsedExpression.ToString().Replace("'", "");
			
			args.Result = PreSunrise(calendar);
		}
		
		/// <summary>
		/// The calendar functions from PreSunrise through User2 differ only in which
		/// FlowchartCalendarTime slot they ask for. Each returns that time on today's date, in
		/// seconds, through GetActiveCalendarTime.
		/// </summary>
		public static double PreSunrise(string calendar)
		{
			return GetActiveCalendarTime(calendar, FlowchartCalendarTime.PreSunrise);
		}
		
		public static void Sunrise(FunctionArgs args)
		{
			string calendar = args.Parameters[0].ParsedExpression.ToString().Replace("'", "");
			
			args.Result = Sunrise(calendar);
		}
		
		public static double Sunrise(string calendar)
		{
			return GetActiveCalendarTime(calendar, FlowchartCalendarTime.Sunrise);
		}
		
		public static void Sunset(FunctionArgs args)
		{
			string calendar = args.Parameters[0].ParsedExpression.ToString().Replace("'", "");
			
			args.Result = Sunset(calendar);
		}
		
		public static double Sunset(string calendar)
		{
			return GetActiveCalendarTime(calendar, FlowchartCalendarTime.Sunset);
		}
		
		public static void PostSunset(FunctionArgs args)
		{
			string calendar = args.Parameters[0].ParsedExpression.ToString().Replace("'", "");
			
			args.Result = PostSunset(calendar);
		}
		
		public static double PostSunset(string calendar)
		{
			return GetActiveCalendarTime(calendar, FlowchartCalendarTime.PostSunset);
		}
		
		public static void User1(FunctionArgs args)
		{
			string calendar = args.Parameters[0].ParsedExpression.ToString().Replace("'", "");
			
			args.Result = User1(calendar);
		}
		
		public static double User1(string calendar)
		{
			return GetActiveCalendarTime(calendar, FlowchartCalendarTime.User1);
		}
		
		public static void User2(FunctionArgs args)
		{
			string calendar = args.Parameters[0].ParsedExpression.ToString().Replace("'", "");
			
			args.Result = User2(calendar);
		}
		
		public static double User2(string calendar)
		{
			return GetActiveCalendarTime(calendar, FlowchartCalendarTime.User2);
		}
		
		public static void Iff(FunctionArgs args)
		{
			// All three arguments are evaluated before the choice is made. A failing branch, such
			// as an offline meter, therefore throws even when the condition would have picked the
			// other branch.
			bool condition = Convert.ToBoolean(args.Parameters[0].Evaluate());
			object trueValue = args.Parameters[1].Evaluate();
			object falseValue = args.Parameters[2].Evaluate();
			
			args.Result = Iff(condition, trueValue, falseValue);
		}
		
		public static object Iff(bool condition, object trueValue, object falseValue)
		{
			if (condition == false)
			{
				return falseValue;
			}
			else
			{
				return trueValue;
			}
		}

		public static void Log10(FunctionArgs args) {
			double d = Convert.ToDouble(args.Parameters[0].Evaluate());
			args.Result = Log10(d);
		}
		
		public static double Log10(double d)
		{
			return Math.Log10(d);
		}
		
		/// <summary>
		/// Uses Math.Log(d, newBase) with the base as the second argument, so Log(8, 2) yields 3.
		/// </summary>
		public static void Log(FunctionArgs args) {
			double d = Convert.ToDouble(args.Parameters[0].Evaluate());
			double newBase = Convert.ToDouble(args.Parameters[1].Evaluate());
			
			args.Result = Log(d, newBase);
		}
		
		/// <summary>
		/// Natural log, routed through the two-argument Log with base Math.E, so Ln(e) yields 1.
		/// </summary>
		public static void Ln(FunctionArgs args) {
			double d = Convert.ToDouble(args.Parameters[0].Evaluate());
			
			args.Result = Log(d, Math.E);
		}
		
		public static double Log(double d, double newBase)
		{
			return Math.Log(d, newBase);
		}
		
		/// <summary>
		/// Accepts any number of arguments. Starting from double.MinValue, each value replaces max
		/// only when it is larger: for 3, 7, -1 the running value goes 3, 7, 7 and the result is 7.
		/// With no arguments the result stays double.MinValue.
		/// </summary>
		public static void Max(FunctionArgs args) {
			double max = double.MinValue;
			foreach (Expression exp in args.Parameters)
			{
				double d = Convert.ToDouble(exp.Evaluate());
				max = (max < d) ? d : max;
			}
			
			args.Result = max;
		}
		
		/// <summary>
		/// Mirror of Max, starting from double.MaxValue. For 3, 7, -1 the result is -1; with no
		/// arguments it stays double.MaxValue.
		/// </summary>
		public static void Min(FunctionArgs args) {
			double min = double.MaxValue;
			foreach (Expression exp in args.Parameters)
			{
				double d = Convert.ToDouble(exp.Evaluate());
				min = (min > d) ? d : min;
			}
			
			args.Result = min;
		}
		
		public static void Round(FunctionArgs args)
		{
			double d = Convert.ToDouble(args.Parameters[0].Evaluate());
			
			// Rounds to a whole number with midpoints pushed away from zero, so 2.5 gives 3 and
			// -2.5 gives -3. The default banker's rounding would give 2 and -2.
			args.Result = Math.Round(d, MidpointRounding.AwayFromZero);
		}
		
		/// <summary>
		/// Looks the network up by name in SiteManager.Networks; every unit and channel lookup
		/// starts here.
		/// </summary>
		private static INetwork GetNetwork(string network)
		{
			//Does the network exist?
			if (SiteManager.Networks.Contains(network) == true)
			{
				//Yup. Return it
				return SiteManager.Networks[network];
			}
			else
			{
				//Nope. Freak out
				throw new TargetNotFoundException("Network not found: " + network + ".");
			}
		}
		
		/// <summary>
		/// A unit counts as usable only when its site is Connected or PollConnected. Any other
		/// connection state throws TargetNotConnectedException, so callers never read data from a
		/// site in another state.
		/// </summary>
		private static IUnit GetUnit(string network, int unit)
		{
			//Does network exist?
			INetwork ntwk = GetNetwork(network);
			
			//Does the unit exist?
			IUnit site = ntwk.GetUnit(unit);
			if (site == null)
			{
			    //Nope. Freak out.
			    throw new TargetNotFoundException("Site not found: ID " + unit + " on " + network + ".");
			}
			else if (site.MySite.SiteConnectionState != SiteConnectionState.Connected && site.MySite.SiteConnectionState != SiteConnectionState.PollConnected)
			{
				//It exists but it isn't connected. Sadface.
				throw new TargetNotConnectedException("Site is not connected: " + site.ToString() + ".");
			}
			else
			{
				//All good, return it.
				return site;
			}
		}
		
		/// <summary>
		/// Callers pass one-based channel numbers, and the decrement makes the number zero-based
		/// before both the Contains check and the indexer. A null MeterChannels collection is
		/// treated the same as a missing channel.
		/// </summary>
		private static IMeterChannel GetMeter(string network, int unit, int channel)
		{
			//Will make life easier to do everything else zero-based - including the query
			channel--;

			//Does unit exist?
			IUnit site = GetUnit(network, unit);
			
			//Does the meter exist?
			if (site.MeterChannels != null && site.MeterChannels.Contains(channel) == true)
			{
				//Yup. Return it.
				return site.MeterChannels[channel];
			}
			else
			{
				//Nope. Freak out.
				throw new TargetNotFoundException("Meter channel not found: Channel " + channel + " on " + site.ToString() + ".");
			}
		}
		
		/// <summary>
		/// Same one-based to zero-based shift and null handling as GetMeter, applied to the unit's
		/// status channels.
		/// </summary>
		private static IStatusChannel GetStatus(string network, int unit, int channel)
		{
			//Coordinated with GetMeter() Yo.
			channel--;
			
			//Does the unit exist?
			IUnit site = GetUnit(network, unit);

			//Does the Status exist?
			if (site.StatusChannels != null && site.StatusChannels.Contains(channel) == true)
			{
			    //Yup. Return it.
			    return site.StatusChannels[channel];
			}
			else
			{
				//Nope. Freak out.
				throw new TargetNotFoundException("Status channel not found: Channel " + channel + " on " + site.ToString() + ".");
			}
		}
		
		/// <summary>
		/// Same shift and null handling as GetMeter, applied to the unit's command channels.
		/// </summary>
		private static ICommandChannel GetCommand(string network, int unit, int channel)
		{
			//Coordinated with GetMeter() Yo.
			channel--;
			
			//Does the unit exist?
			IUnit site = GetUnit(network, unit);
			
			//Does the command exist?
			if (site.CommandChannels != null && site.CommandChannels.Contains(channel) == true)
			{
			    //Yup. Return it.
			    return site.CommandChannels[channel];
			}
			else
			{
				//Nope. Freak out.
				throw new TargetNotFoundException("Command channel not found: Channel " + channel + " on " + site.ToString() + ".");
			}
		}
		
		private static IVirtualChannel GetVirtualChannel(string name)
		{
			// The channel is found by full path: the user's virtual channel folder combined with
			// the name plus ".vc", so a name like Pump becomes Pump.vc in that folder.
			IVirtualChannel vc = VirtualChannelEngine.Instance.FindComponent(Path.Combine(APPaths.UserFolders[AutoPilotUserFolder.VirtualChannels], name + ".vc"));
   			if (vc != null)
   			{
   				// A channel that exists but whose state isn't Known is reported as not connected
   				// rather than missing. Callers can tell the two cases apart by exception type.
   				if (vc.State == VirtualChannelState.Known)
   				{
   					return vc;
   				}
   			    throw new TargetNotConnectedException("Virtual channel value unknown: " + name + ".");
   			}
   			throw new TargetNotFoundException("Virtual channel not found: " + name + ".");
		}
		
		/// <summary>
		/// A null result from CalendarManager.FindCalendar becomes TargetNotFoundException.
		/// </summary>
		private static ICalendar GetCalendar(string name)
		{
			ICalendar calendar = CalendarManager.FindCalendar(name);
			
			if (calendar != null)
			{
				return calendar;
			}
			throw new TargetNotFoundException("Calendar not found: " + name + ".");
		}
		
		private static double GetActiveCalendarTime(string name, FlowchartCalendarTime time)
		{
			// Keeps only the time of day from the calendar's active time and places it on today's
			// local date, then converts it to seconds since the epoch so it lines up with Now and
			// Today. For example, a calendar time of 06:30 yields Today + 23400.
			return (DateTime.Now.Date + GetCalendar(name).GetActiveCalendarTime(time).TimeOfDay - new DateTime(1970, 1, 1)).TotalSeconds;
		}
		
		/// <summary>
		/// Runs the handler for a known function name; names not in the table leave args.Result
		/// unset.
		/// </summary>
		public void Eval(string name, FunctionArgs args)
		{
			if (s_FunctionMap.ContainsKey(name))
			{
				s_FunctionMap[name](args);
			}
		}

		public static void Pi(ParameterArgs args)
		{
			args.Result = Math.PI;
		}
		
		public static void E(ParameterArgs args)
		{
			args.Result = Math.E;
		}
		
		/// <summary>
		/// Now, Today and Weekday are read fresh from the local clock each time they are evaluated.
		/// </summary>
		public static void _Now(ParameterArgs args)
		{
			args.Result = Now;
		}
		
		public static void _Today(ParameterArgs args)
		{
			args.Result = Today;
		}
		
		public static void _Weekday(ParameterArgs args)
		{
			args.Result = Weekday;
		}
		
		/// <summary>
		/// Seconds since the fixed epoch, including the fraction of the current second, using local
		/// time with no time-zone conversion.
		/// </summary>
		public static double Now
		{
			get
			{
				return (DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds;
			}
		}
		
		/// <summary>
		/// Midnight of the current local day on the same seconds scale. A moment 1 day and 13 hours
		/// after the epoch gives Now 133200 and Today 86400.
		/// </summary>
		public static double Today
		{
			get
			{
				return (DateTime.Now.Date - new DateTime(1970, 1, 1)).TotalSeconds;
			}
		}
		
		/// <summary>
		/// Returned as a DayOfWeek enum, so it compares with the Sunday to Saturday parameters
		/// below.
		/// </summary>
		public static DayOfWeek Weekday
		{
			get
			{
				return DateTime.Now.DayOfWeek;
			}
		}
		
		public static DayOfWeek Sunday
		{
			get
			{
				return DayOfWeek.Sunday;
			}
		}
		
		public static void _Sunday(ParameterArgs args)
		{
			args.Result = Sunday;
		}
		
		public static DayOfWeek Monday
		{
			get
			{
				return DayOfWeek.Monday;
			}
		}
		
		public static void _Monday(ParameterArgs args)
		{
			args.Result = Monday;
		}
		
		public static DayOfWeek Tuesday
		{
			get
			{
				return DayOfWeek.Tuesday;
			}
		}
		
		public static void _Tuesday(ParameterArgs args)
		{
			args.Result = Tuesday;
		}
		
		public static DayOfWeek Wednesday
		{
			get
			{
				return DayOfWeek.Wednesday;
			}
		}
		
		public static void _Wednesday(ParameterArgs args)
		{
			args.Result = Wednesday;
		}
		
		public static DayOfWeek Thursday
		{
			get
			{
				return DayOfWeek.Thursday;
			}
		}
		
		public static void _Thursday(ParameterArgs args)
		{
			args.Result = Thursday;
		}
		
		public static DayOfWeek Friday
		{
			get
			{
				return DayOfWeek.Friday;
			}
		}
		
		public static void _Friday(ParameterArgs args)
		{
			args.Result = Friday;
		}
		
		public static DayOfWeek Saturday
		{
			get
			{
				return DayOfWeek.Saturday;
			}
		}
		
		public static void _Saturday(ParameterArgs args)
		{
			args.Result = Saturday;
		}
		
		/// <summary>
		/// Runs the handler for a known identifier; names outside the table leave args.Result
		/// unset.
		/// </summary>
		public void EvalParameter(string name, ParameterArgs args)
		{
			if (s_ParameterMap.ContainsKey(name))
			{
				s_ParameterMap[name](args);
			}
		}
	}
}
