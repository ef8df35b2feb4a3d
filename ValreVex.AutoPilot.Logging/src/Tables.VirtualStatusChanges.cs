/*
 * Maps virtual channels to rows of two tables: VirtualStatusChange goes to VirtualStatusChanges
 * and VirtualTelemetryLog goes to VirtualTelemetry. Each default constructor appends its columns
 * in the same order GetValues returns values. The channel constructors read the channel's name and
 * current value and the virtual channel engine's UTC offset. ToCsvString writes the local
 * timestamp followed by the values, while ToLogString returns an empty string for both types.
 */
using System;
using System.Collections.Generic;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.AutoPilot.VirtualChannels;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Jet.ObjectModel;

namespace ValreVex.AutoPilot.Logging
{
	// This class defines a virtual status change database event item
	public class VirtualStatusChange : LogItemBase
	{
		public String ChannelName { get; set; }
		public Boolean StatusValue { get; set; }
		public String StatusMessage { get; set; }

		public VirtualStatusChange()
		{
			this.TableName = "VirtualStatusChanges";

			this.StatusMessage = "";
			this.ChannelName = "";

			this.FieldNames.Add( VirtualStatusChangeFields.TimestampField );
			this.FieldNames.Add( VirtualStatusChangeFields.ChannelNameField );
			this.FieldNames.Add( VirtualStatusChangeFields.StatusValueField );
			this.FieldNames.Add( VirtualStatusChangeFields.StatusMessageField );
			this.FieldNames.Add( VirtualStatusChangeFields.TimeZoneOffsetField );
		}

        public VirtualStatusChange( IVirtualChannel channel, DateTime timestamp )
            : this()
        {
            if( channel == null )
            {
                throw new ArgumentNullException( "channel" );
            }

            // The caller's timestamp is stored as given, with its DateTimeKind left unchanged.
            this.Timestamp = timestamp;
            this.ChannelName = channel.Name;
            this.TimeZoneOffset = VirtualChannelEngine.Instance.UtcOffset;
            this.StatusValue = channel.ToBoolean();
            // Example: a channel named Door that reads true gives StatusValue true and the message
            // "Door = True".
            this.StatusMessage = String.Format( "{0} = {1}", channel.Name, StatusValue.ToString() );
        }

		protected override IList<Object> GetValues()
		{
			return new List<Object>()
			{
				Timestamp,
				ChannelName,
				StatusValue,
				StatusMessage,
				TimeZoneOffset
			};
		}

		public override String ToCsvString()
		{
			// The literal 0 sits where VirtualTelemetryLog writes its meter value, so both CSV
			// layouts have the same five columns: timestamp, quoted name, meter, quoted status and
			// quoted message.
			return string.Format( "{1}{0}\"{2}\"{0}0{0}\"{3}\"{0}\"{4}\"",
				TextDatabase.SeparatorString,
				TextDatabase.GetTimestampString( this.Timestamp.ToLocalTime() ),
				this.ChannelName,
				StatusValue.ToString(),
				StatusMessage );
		}

		public override String ToLogString()
		{
			return "";
		}
    }

    // This class defines a virtual telemetry database event item.
	public class VirtualTelemetryLog : LogItemBase
	{
		public String ChannelName { get; set; }
		public Single MeterValue { get; set; }
		public Boolean StatusValue { get; set; }
		public String StatusMessage { get; set; }
		public VirtualTelemetryLog()
		{
			this.TableName = "VirtualTelemetry";

			this.StatusMessage = "";
			this.ChannelName = "";

			this.FieldNames.Add( VirtualTelemetryFields.TimestampField );
			this.FieldNames.Add( VirtualTelemetryFields.ChannelNameField );
			this.FieldNames.Add( VirtualTelemetryFields.MeterValueField );
			this.FieldNames.Add( VirtualTelemetryFields.StatusValueField );
			this.FieldNames.Add( VirtualTelemetryFields.StatusMessageField );
			this.FieldNames.Add( VirtualTelemetryFields.TimeZoneOffsetField );
		}

		public VirtualTelemetryLog( IVirtualChannel channel, DateTime timestamp )
			: this()
		{
            if( channel == null )
            {
                throw new ArgumentNullException( "channel" );
            }

			this.Timestamp = timestamp;
			this.ChannelName = channel.Name;
			this.TimeZoneOffset = VirtualChannelEngine.Instance.UtcOffset;

			// Meter channels set only MeterValue, leaving StatusValue false and StatusMessage
			// empty. Other channels set only the status values, leaving MeterValue at 0.
			if( channel.ValueType == VirtualChannelValueType.Meter )
			{
				this.MeterValue = ( Single ) channel.ToDouble();
			}
			else
			{
				this.StatusValue = ( channel.ToBoolean() );
				this.StatusMessage = String.Format( "{0} = {1}", channel.Name, StatusValue.ToString() );
			}
		}

		protected override IList<Object> GetValues()
		{
			// MeterValue is widened to Double for storage.
			return new List<Object>()
			{
				Timestamp,
				ChannelName,
				( Double ) MeterValue,
				StatusValue,
				StatusMessage,
				TimeZoneOffset
			};
		}

		public override String ToCsvString()
		{
			return string.Format( "{1}{0}\"{2}\"{0}{3}{0}\"{4}\"{0}\"{5}\"",
				TextDatabase.SeparatorString,
				TextDatabase.GetTimestampString( this.Timestamp.ToLocalTime() ),
				this.ChannelName,
				MeterValue,
				StatusValue.ToString(),
				StatusMessage );
		}

		public override String ToLogString()
		{
			return "";
		}
	}
}
