/*
 * Connects to an Archer unit over JSON, maps the device's configuration and info data onto the
 * site's first unit, and pushes base-station settings back. ProcessConfig copies meter alarm
 * settings, status inversion and per-channel PTT settings into the unit's channel objects, then
 * tells the site its remote configuration changed. ProcessInfoData uses the alarm timestamp to
 * decide when to poll alarms, mirrors the maintenance flag and passes the config and event stamps
 * on for change polling. UpdateBaseStationCfg sends one command per setting, followed by three
 * save commands.
 */
using System;
using ValreVex.RemoteControls.ArcSolo.IO;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ArcSolo
{
	public class ArcherJsonConnection : JsonConnectionBase<ArcherJsonConfig, AutoPilotDataBase>
	{
		public ArcherJsonConnection(string Host, int Port, ArcherSite Site) : base(Host, Port, Site, "", "", false)
		{
		}

		protected override void ProcessConfig(ArcherJsonConfig info)
		{
			// Only the first unit of the site receives configuration; if it is not an ArcherUnit,
			// u is null and the loops below throw.
			ArcherUnit u = m_Site.Units[0] as ArcherUnit;


			// This loop and the status loop run over the counts the device sends, so the unit
			// needs at least as many meter and status channels, or the indexing throws.
			for (int iMeterChannel = 0; iMeterChannel < info.MetersCfg.Count; iMeterChannel++)
			{
				(u.MeterChannels[iMeterChannel] as ArcherMeterChannel).AlarmEnabled = info.MetersCfg[iMeterChannel].AlarmEnabled;
				(u.MeterChannels[iMeterChannel] as ArcherMeterChannel).AlarmDelayMs = info.MetersCfg[iMeterChannel].AlarmDelayMs;
			}

			for (int iStatusChannel = 0; iStatusChannel < info.StatusCfg.Count; iStatusChannel++)
			{
				(u.StatusChannels[iStatusChannel] as ArcherStatusChannel).Inverted = info.StatusCfg[iStatusChannel].Invert;
			}

			// This loop runs over the unit's own base-station count instead, so
			// info.BaseStationCfg must hold at least that many entries.
			for (int iPtt = 0; iPtt < u.BaseStationChannels.Count; iPtt++)
			{
				u.BaseStationChannels[iPtt].Config.PttBaseStationName = info.BaseStationCfg[iPtt].PttBaseStationName;
				u.BaseStationChannels[iPtt].Config.PttFwdPowerChannel = info.BaseStationCfg[iPtt].PttFwdPowerChannel;
				u.BaseStationChannels[iPtt].Config.PttRefPowerChannel = info.BaseStationCfg[iPtt].PttRefPowerChannel;
				u.BaseStationChannels[iPtt].Config.PttStatusChannel   = info.BaseStationCfg[iPtt].PttStatusChannel;
				u.BaseStationChannels[iPtt].Config.PttOnDelay         = info.BaseStationCfg[iPtt].PttOnDelay;
				u.BaseStationChannels[iPtt].Config.PttOffDelay        = info.BaseStationCfg[iPtt].PttOffDelay;
				u.BaseStationChannels[iPtt].Config.PttOnLevel         = info.BaseStationCfg[iPtt].PttOnLevel;
				u.BaseStationChannels[iPtt].Config.PttOffLevel        = info.BaseStationCfg[iPtt].PttOffLevel;
			}

			// Also fire m_Site.RemoteConfigurationChanged()
			if (m_Site is ArcherSite s)
				s.RemoteConfigurationChanged();
		}

		/// <summary>
		/// Turns dash-separated hex into bytes: "0A-FF-01" gives {0x0A, 0xFF, 0x01}. A part that is
		/// not hex throws a FormatException.
		/// </summary>
		private byte[] ConvertStringToMacroLine(string p) {
			string[] s = p.Split(new char[] { '-' });
			byte[] Lines = new byte[s.Length];
			for (int i = 0; i < s.Length; i++) {
				Lines[i] = Convert.ToByte(s[i], 16);
			}
			return Lines;
		}

		protected override void ProcessInfoData(AutoPilotDataBase info)
		{
			ArcSoloBaseUnit u = m_Site.Units[0] as ArcSoloBaseUnit;


			// The first info message, with a stored stamp of 0, only records the stamp. After
			// that, any different stamp triggers PollAlarms. For example, 0 then 500 only records;
			// 500 then 620 polls; 620 then 620 does nothing.
			if (AlarmDateTime == 0)
			{
				Console.WriteLine("Old Alarm Date = " + AlarmDateTime + "  New Alarm Date " + info.AlarmDateTime);
				AlarmDateTime = info.AlarmDateTime;
			}
			else if (AlarmDateTime != info.AlarmDateTime)
			{
				Console.WriteLine("Old Alarm Date = " + AlarmDateTime + "  New Alarm Date " + info.AlarmDateTime);
				AlarmDateTime = info.AlarmDateTime;
				PollAlarms();
			}

			// Any nonzero Maint value switches the unit into maintenance mode, and 0 switches it
			// out.
			bool newMaint = info.Maint != 0;
			u.MaintenanceMode = newMaint;


			PollChangedConfigAndEvents(info.Config, info.EventTime);
		}

		public void UpdateBaseStationCfg(ArcherUnit unit, int chan)
		{
			BaseStationCfg config = unit.BaseStationChannels[chan].Config;
			// Each setting is a separate command; for channel 1 named North the first one reads
			// "PttChanCfg[1][PttBaseStationName]=North".
			SendCommand("PttChanCfg[" + chan + "][PttBaseStationName]=" + config.PttBaseStationName);
			SendCommand("PttChanCfg[" + chan + "][PttFwdPowerChannel]=" + config.PttFwdPowerChannel);
			SendCommand("PttChanCfg[" + chan + "][PttRefPowerChannel]=" + config.PttRefPowerChannel);
			SendCommand("PttChanCfg[" + chan + "][PttStatusChannel]=" + config.PttStatusChannel);
			SendCommand("PttChanCfg[" + chan + "][PttOnDelay]=" + config.PttOnDelay);
			SendCommand("PttChanCfg[" + chan + "][PttOffDelay]=" + config.PttOffDelay);
			SendCommand("PttChanCfg[" + chan + "][PttOnLevel]=" + config.PttOnLevel);
			SendCommand("PttChanCfg[" + chan + "][PttOffLevel]=" + config.PttOffLevel);

			var fwdChannel = config.PttFwdPowerChannel;
			// Meter settings go out only when the referenced channel index is below the unit's
			// meter count; otherwise this block is skipped silently.
			if (fwdChannel < unit.MeterChannels.Count)
			{
				SendCommand("MetersCfg[" + fwdChannel + "][UnitsLabel]=" + unit.MeterChannels[fwdChannel].Units);
				SendCommand("MetersCfg[" + fwdChannel + "][Decimal]=" + unit.MeterChannels[fwdChannel].DecimalPlaces);
				// Value2U maps to the high critical limit, Value1U to high warning, Value1L to low
				// warning and Value2L to low critical.
				SendCommand("MetersCfg[" + fwdChannel + "][HighCriticalLimit]=" + unit.MeterChannels[fwdChannel].Value2U);		
				SendCommand("MetersCfg[" + fwdChannel + "][HighWarningLimit]=" + unit.MeterChannels[fwdChannel].Value1U);		
				SendCommand("MetersCfg[" + fwdChannel + "][LowWarningLimit]=" + unit.MeterChannels[fwdChannel].Value1L);		
				SendCommand("MetersCfg[" + fwdChannel + "][LowCriticalLimit]=" + unit.MeterChannels[fwdChannel].Value2L);		
				// bool.ToString sends "True" or "False".
				SendCommand("MetersCfg[" + fwdChannel + "][AlarmEnabled]=" + ((unit.MeterChannels[fwdChannel] as ArcherMeterChannel).AlarmEnabled).ToString());
				SendCommand("MetersCfg[" + fwdChannel + "][AlarmDelayMs]=" + (unit.MeterChannels[fwdChannel] as ArcherMeterChannel).AlarmDelayMs);
			}

			var refChannel = config.PttRefPowerChannel;
			// For the reflected-power meter only the high limits are sent, unlike the forward
			// meter above.
			if (refChannel < unit.MeterChannels.Count)
			{
				SendCommand("MetersCfg[" + refChannel + "][UnitsLabel]=" + unit.MeterChannels[refChannel].Units);
				SendCommand("MetersCfg[" + refChannel + "][Decimal]=" + unit.MeterChannels[refChannel].DecimalPlaces);
				SendCommand("MetersCfg[" + refChannel + "][HighCriticalLimit]=" + unit.MeterChannels[refChannel].Value2U);		
				SendCommand("MetersCfg[" + refChannel + "][HighWarningLimit]=" + unit.MeterChannels[refChannel].Value1U);
				SendCommand("MetersCfg[" + refChannel + "][AlarmEnabled]=" + ((unit.MeterChannels[refChannel] as ArcherMeterChannel).AlarmEnabled).ToString());
				SendCommand("MetersCfg[" + refChannel + "][AlarmDelayMs]=" + (unit.MeterChannels[refChannel] as ArcherMeterChannel).AlarmDelayMs);
			}

			var stsChannel = config.PttStatusChannel;
			if (config.PttStatusChannel < unit.StatusChannels.Count)
			{
				SendCommand("StatusCfg[" + stsChannel + "][Invert]=" + ((unit.StatusChannels[stsChannel] as ArcherStatusChannel).Inverted).ToString());
				SendCommand("StatusCfg[" + stsChannel + "][OnLabel]=" + unit.StatusChannels[stsChannel].LabelOn);
				SendCommand("StatusCfg[" + stsChannel + "][OffLabel]=" + unit.StatusChannels[stsChannel].LabelOff);
			}

			// The save commands come after all settings and are sent for all three groups, even
			// when a meter or status block was skipped.
			SendCommand("PttChanSaveConfig=true");
			SendCommand("MeterSaveConfig=true");
			SendCommand("StatusSaveConfig=true");
		}
	}
}
