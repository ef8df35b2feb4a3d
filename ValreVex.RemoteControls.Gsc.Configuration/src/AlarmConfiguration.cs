using System;
using ValreVex.RemoteControls.Gsc.Protocol;

namespace ValreVex.RemoteControls.Gsc.Configuration
{
	/// <summary>
	/// Provides API to get and modify a GSC03 CH/ALM Settings item.
	/// </summary>
    public class AlarmConfiguration : SetFileSubitem
    {
        /// <summary>
        /// Size of the AlarmConfiguration on a GSC03.
        /// </summary>
        public const int Size = 5;

        /// <summary>
        /// Gets or sets the Alarm Severity
        /// </summary>
        public AlarmSeverity Severity { get; set; }

        /// <summary>
        /// Gets or sets the startup time for starting the Alarm Command.
        /// </summary>
        public GscDuration AlarmDelay { get; set; }

        /// <summary>
        /// Gets or sets the SCommand performed when the Alarm triggers.
        /// </summary>
        public SCommand Command { get; set; }

        /// <summary>
        /// Creates an instance of AlarmConfiguration
        /// </summary>
        public AlarmConfiguration()
        {
            // Starts with an empty command and a zero delay, so GetBytes can serialize a new
            // instance without null checks.
            this.Command = new SCommand();
            this.AlarmDelay = new GscDuration(0);
        }

        /// <summary>
        /// Creates an instance of AlarmConfiguration
        /// </summary>
        /// <param name="severity">Severity of the alarm.</param>
        /// <param name="alarmDelay">Delay before command execution.</param>
        /// <param name="command">Command executed when the alarm changes state.</param>
        public AlarmConfiguration(AlarmSeverity severity, GscDuration alarmDelay, SCommand command)
        {
            this.Severity = severity;
            this.AlarmDelay = alarmDelay;
            this.Command = command;
        }

        /// <summary>
        /// Creates an instance of AlarmConfiguration
        /// </summary>
        /// <param name="severity">Severity of the alarm.</param>
        /// <param name="alarmDelay">Delay before command execution, in tenths of seconds.</param>
        /// <param name="command">Command executed when the alarm changes state.</param>
        public AlarmConfiguration(AlarmSeverity severity, byte alarmDelay, SCommand command)
        {
            this.Severity = severity;
            this.AlarmDelay = new GscDuration(alarmDelay);
            this.Command = command;
        }

        /// <summary>
        /// Creates an instance of AlarmConfiguration.
        /// </summary>
        /// <param name="buffer">Bytes that represent the alarm settings.</param>
        /// <param name="index">Start index in the buffer of the alarm configuration.</param>
        public AlarmConfiguration(byte[] buffer, int index) :
            this(buffer, ref index)
        {
        }

        /// <summary>
        /// Creates an instance of AlarmConfiguration.
        /// </summary>
        /// <param name="buffer">Bytes that represent the alarm settings.</param>
        /// <param name="index">Start index in the buffer of the alarm configuration. On exit, updated to point to the next available byte.</param>
        public AlarmConfiguration(byte[] buffer, ref int index)
        {
            // Only null is checked here. A buffer shorter than Size from index throws
            // IndexOutOfRangeException partway through the read.
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            // The byte order is severity, delay, then command. GetBytes writes the same order, so
            // the two must change together.
            this.Severity = (AlarmSeverity)buffer[index++];
            // The delay byte is in tenths of a second. For example, 25 means 2.5 seconds.
            this.AlarmDelay = new GscDuration(buffer[index++]);
            // The command takes the remaining bytes of Size, which is 3 after the two header
            // bytes, and advances index past them.
            this.Command = new SCommand(buffer, ref index);
        }

        /// <summary>
        /// Get the raw data representing this AlarmConfiguration.
        /// </summary>
        public override byte[] GetBytes()
        {
            // The buffer is fixed at Size bytes. The command's serialized form must fill exactly
            // the space left after severity and delay.
            byte[] buffer = new byte[Size];
            int index = 0;

            buffer[index++] = (byte)(this.Severity);
            buffer[index++] = this.AlarmDelay.DurationByte;
            this.Command.CopyToArray(buffer, ref index);

            return buffer;
        }

        /// <summary>
        /// This is the value given to an unconfigured alarm: no severity, no delay, and a command
        /// of type None.
        /// </summary>
        public static AlarmConfiguration CreateDefaultAlarmConfiguration()
        {
            return new AlarmConfiguration()
            {
                AlarmDelay = new GscDuration(0),
                Severity = AlarmSeverity.None,
                Command = new SCommand(new GscCommand(GscCommandType.None))
            };
        }
    }
}
