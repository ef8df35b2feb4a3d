namespace ValreVex.RemoteControls.ObjectModel
{
	/// <summary>
	/// Specifies pid classification/blockid (ua blockid in the manual).
	/// </summary>
	public enum PidBlockID
	{
		/// <summary>
		/// The values follow device block IDs and are listed out of numeric order, so each value
		/// must stay as it is.
		/// </summary>
		Unknown = 0x00,
		Site = 0x01,
		Time = 0x02,
		Analog = 0x03,
		Status = 0x04,
		Output = 0x05,
		Alarm = 0x06,
		Event = 0x07,
		Macro = 0x08,
		Timer = 0x0C,
		EsiConfig = 0x11,
		Communications = 0x12,
		Led = 0x13,
		WebInterface = 0x0F,
		Email = 0x14,
		Peripheral = 0x19,
		String = 0x0A,
		Setpoint = 0x0B,
		Modem = 0x1A,
		Config = 0x09,
		PlusX = 0x15,
		Menu = 0x1B,
		Sntp = 0x1D,
		Snmp = 0x1E,
		SnmpAsManager = 0x1F,
		Capture = 0x20,
		Api = 0x21,
		// ARC Solo's Redis blocks: ArcSoloRedisConnection puts the member's name into the key
		// ("<serial>:AnalogChannelData:3"), so each needs its own name and value. The sources give
		// no codes and none goes on a wire: numbered from 0xE0, apart from the device blocks.
		Unit = 0xE0,
		Options = 0xE1,
		AnalogChannelConfig = 0xE2,
		StatusChannelConfig = 0xE3,
		CommandChannelConfig = 0xE4,
		MacroConfig = 0xE5,
		Alarms = 0xE6,
		AnalogChannelData = 0xE7,
		StatusChannelData = 0xE8,
		CommandChannelData = 0xE9,
		/// <summary>
		/// System uses the high value 0xFD, apart from the other block IDs.
		/// </summary>
		System = 0xFD
	}
}
