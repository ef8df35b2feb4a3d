/*
 * Maps unit alarms and events to rows of the Alarms and Events tables, and holds column-name
 * constants for several logging tables. AlarmLog and ArcEventLog each fill FieldNames in their
 * constructor in the same order GetValues returns values, so each column lines up with its value.
 * Their GetExistingItems methods walk every unit of a site under the units reader lock and add an
 * item for each entry later than a cut-off date. CreateUpdateDefinition and GetInactiveAlarms turn
 * alarms that have gone inactive into updates of stored Active rows, and PttDatabaseRow derives
 * VSWR from forward and reflected power.
 */
using System;
using System.Collections.Generic;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Logging
{
    #region Log Item Definitions
    public class AlarmLog : LogItemBase
    {
		public Int32 AlarmType { get; set; }
		public Int32 AlarmSeverity { get; set; }
		public Int32 ChannelNumber { get; set; }
		public String ChannelName { get; private set; }
		public String AlarmMessage { get; set; }
		public Int32 AlarmClass { get; set; }
		public Int32 SourceIndex { get; set; }
		public DateTime InactiveTime { get; set; }
		public Int32 Disposition { get; set; }
		public Byte Priority { get; set; }

        /// <summary>
        /// Throws ArgumentNullException on a null alarm; the unit, offset and site come through
        /// data.MyAlarmList.MyUnit, so the alarm must belong to a unit's alarm list.
        /// </summary>
        public AlarmLog( IAlarm data )
	        : this()
        {
            if( data == null )
            {
                throw new ArgumentNullException( "data" );
            }

            // Marks the raw alarm time as UTC so that ToLocalTime in ToCsvString and the cut-off
            // comparison in GetExistingItems treat it as UTC rather than local time.
            this.Timestamp = DateTime.SpecifyKind( data.AlarmUtcTime, DateTimeKind.Utc );
            this.TimeZoneOffset = data.MyAlarmList.MyUnit.UtcOffset;
            this.Unit = data.MyAlarmList.MyUnit;
            this.AlarmType = ( Int32 ) data.AlarmType;
            this.AlarmSeverity = ( Int32 ) data.Severity;
            this.AlarmMessage = data.Message;
            this.AlarmClass = data.AlarmClass;
            this.SourceIndex = data.SourceIndex;
            this.InactiveTime = data.InactiveTime;
            this.Disposition = ( Int32 ) data.Disposition;
            this.Priority = ( Byte ) data.Priority;

            // Only limit and status alarms carry a channel; every other type keeps the defaults of
            // channel 0 and an empty name.
            if( data.AlarmType == RemoteControls.ObjectModel.AlarmType.HighLimit ||
                data.AlarmType == RemoteControls.ObjectModel.AlarmType.LowLimit )
            {
                this.ChannelNumber = data.Channel;
                this.ChannelName = data.ChannelName;
            }
            else if( data.AlarmType == RemoteControls.ObjectModel.AlarmType.Status )
            {
                this.ChannelNumber = data.Channel;
                this.ChannelName = data.ChannelName;
            }
        }

	    /// <summary>
	    /// FieldNames is cleared and refilled in exactly the order GetValues lists its values, so
	    /// adding or moving a column means changing both lists together.
	    /// </summary>
	    public AlarmLog()
	    {
			this.TableName = "Alarms";

			// Empty strings rather than null stand for alarms that have no channel or message.
			this.ChannelName = "";
			this.AlarmMessage = "";

			this.FieldNames.Clear();
			this.FieldNames.Add( TimestampField );
			this.FieldNames.Add( NetworkNameField );
			this.FieldNames.Add( SiteNameField );
			this.FieldNames.Add( SiteIdField );
			this.FieldNames.Add( AlarmFields.AlarmTypeField );
			this.FieldNames.Add( AlarmFields.AlarmSeverityField );
			this.FieldNames.Add( AlarmFields.ChannelNumberField );
			this.FieldNames.Add( AlarmFields.ChannelNameField );
			this.FieldNames.Add( AlarmFields.AlarmMessageField );
			this.FieldNames.Add( TimeZoneOffsetField );
			this.FieldNames.Add( AlarmFields.AlarmClassField );
			this.FieldNames.Add( AlarmFields.SourceIndexField );
			this.FieldNames.Add( AlarmFields.InactiveTimeField );
			this.FieldNames.Add( AlarmFields.DispositionField );
			this.FieldNames.Add( AlarmFields.PriorityField );
	    }

		protected override IList<Object> GetValues()
		{
			return new List<Object>()
			{
				Timestamp,
				NetworkName,
				SiteName,
				SiteId,
				AlarmType,
				AlarmSeverity,
				ChannelNumber,
				ChannelName,
				AlarmMessage,
				TimeZoneOffset,
				AlarmClass,
				SourceIndex,
				InactiveTime,
				Disposition,
				Priority
			};
		}

		/// <summary>
		/// Returns an empty string for any severity other than Warning or Critical, which leaves a
		/// double space in the text built by GetLogString.
		/// </summary>
		protected static String GetAlarmSeverityString( AlarmSeverity alarmSeverity )
		{
			String ret = "";

			if( alarmSeverity == RemoteControls.ObjectModel.AlarmSeverity.Warning )
			{
				ret = "Warning";
			}
			else if( alarmSeverity == RemoteControls.ObjectModel.AlarmSeverity.Critical )
			{
				ret = "Critical";
			}

			return ret;
		}

		/// <summary>
		/// Returns an empty string for types not listed here, such as Invalid.
		/// </summary>
		protected static String GetAlarmType( AlarmType alarmType )
		{
			String result = "";
			switch( alarmType )
			{
				case RemoteControls.ObjectModel.AlarmType.HighLimit:
					result = "High Limit";
					break;
				case RemoteControls.ObjectModel.AlarmType.LowLimit:
					result = "Low Limit";
					break;
				case RemoteControls.ObjectModel.AlarmType.Status:
					result = "Status";
					break;
				case RemoteControls.ObjectModel.AlarmType.System:
					result = "System";
					break;
				case RemoteControls.ObjectModel.AlarmType.User:
					result = "User";
					break;
            }
			return result;
		}

        /// <summary>
        /// The row is written as local time, then the separator, then the GetLogString text in
        /// quotes so it stays one CSV field.
        /// </summary>
        public override String ToCsvString()
        {
            return TextDatabase.GetTimestampString(this.Timestamp.ToLocalTime()) + TextDatabase.SeparatorString +
                "\"" +
                AlarmLog.GetLogString( ( AlarmType ) AlarmType, ( AlarmSeverity ) AlarmSeverity, ChannelName, ChannelNumber, AlarmMessage, Priority ) +
                "\"";
        }

        public override String ToLogString()
        {
            return AlarmLog.GetLogString( ( AlarmType ) AlarmType, ( AlarmSeverity ) AlarmSeverity, ChannelName, ChannelNumber, AlarmMessage, Priority);
        }

        /// <summary>
        /// Creates a log message suitable for interactive display
        /// </summary>
        public static String GetLogString(AlarmType alarmType, AlarmSeverity alarmSeverity, String channelName, Int32 channelNumber, String alarmMessage, Int32 priority)
        {
            // Int32.MaxValue is rejected because the increment below would overflow it.
            if(channelNumber == Int32.MaxValue)
            {
                throw new ArgumentOutOfRangeException("channelNumber");
            }
            String channelLocationString = "";
            channelNumber++;    // log these channels as 1-based indices

            // Example: HighLimit, Critical, name "Fwd", channel 2, priority 3 gives "Priority 3
            // Critical High Limit Alarm  on Fwd (Ch 3)". Status alarms show the message in place
            // of the name, and all other types show only the message with no channel.
            switch(alarmType)
            {
                case RemoteControls.ObjectModel.AlarmType.HighLimit:
                case RemoteControls.ObjectModel.AlarmType.LowLimit:
                    channelLocationString = " on " + channelName + " (Ch " + channelNumber.ToString() + ")";
                    break;
                case RemoteControls.ObjectModel.AlarmType.Status:
                    channelLocationString = ": " + alarmMessage + " (Ch " + channelNumber.ToString() + ")";
                    break;
                default:
                    channelLocationString = ": " + alarmMessage;
                    break;
            }
            return "Priority " + priority.ToString() + " " +
                GetAlarmSeverityString(alarmSeverity) + " " +
                GetAlarmType(alarmType) + " Alarm " +
                channelLocationString;
        }

	    /// <summary>
	    /// This overload does not collect the source alarms.
	    /// </summary>
	    public static void GetExistingItems( IRemoteControlSite site,
	                                        DateTime minimumDate,
	                                        LogItemCollection items )
	    {
		    GetExistingItems( site, minimumDate, items, null );
	    }

        /// <summary>
        /// Each unit is visited while the units reader lock is held. A null items argument is
        /// caught only per unit, so a site with no units does not throw for it.
        /// </summary>
        public static void GetExistingItems( IRemoteControlSite site,
	                                        DateTime minimumDate,
	                                        LogItemCollection items,
											ICollection<IAlarm> alarms )
	    {
		    if( site == null )
		    {
			    throw new ArgumentNullException( "site" );
		    }

		    using( site.Units.CreateReaderLock() )
			{
				foreach( IUnit unit in site.Units )
				{
					AlarmLog.GetExistingItems( unit, minimumDate, items, alarms );
				}
			}
	    }

	    public static void GetExistingItems( IUnit unit,
	                                        DateTime minimumDate,
	                                        LogItemCollection items )
	    {
		    GetExistingItems( unit, minimumDate, items, null );
	    }

        /// <summary>
        /// Adds an AlarmLog for every alarm of a valid type whose UTC time is strictly later than
        /// minimumDate. When alarms is not null, each matching source alarm is added to it as well,
        /// in the same order.
        /// </summary>
        public static void GetExistingItems( IUnit unit,
	                                        DateTime minimumDate,
	                                        LogItemCollection items,
	                                        ICollection<IAlarm> alarms )
        {
			if( unit == null )
			{
				throw new ArgumentNullException( "unit" );
			}
            if( items == null )
            {
                throw new ArgumentNullException( "items" );
            }

            foreach( IAlarm alarm in unit.AlarmList.Copy() )
            {
                if( alarm.AlarmType != RemoteControls.ObjectModel.AlarmType.Invalid )
                {
                    // minimumDate is converted to UTC first: a Local or Unspecified date is
                    // treated as local time, and a Utc date is used as it is. An alarm stamped
                    // exactly at the cut-off is skipped.
                    if( DateTime.SpecifyKind( alarm.AlarmUtcTime, DateTimeKind.Utc ) > minimumDate.ToUniversalTime() )
                    {
                        items.Add( new AlarmLog( alarm ) );
						if( alarms != null )
						{
							alarms.Add( alarm );
						}
                    }
                }
            }
        }

        /// <summary>
        /// Builds updates that turn stored Active rows into Inactive rows for every alarm that has
        /// since gone inactive.
        /// </summary>
        public static ICollection<IRecordUpdateDefinition> GetInactiveAlarms( IRemoteControlSite site )
        {
            if( site == null )
            {
                throw new ArgumentNullException( "site" );
            }

            List<IRecordUpdateDefinition> result = new List<IRecordUpdateDefinition>();

            // Every unit's alarms are scanned under the reader lock, and each alarm whose
            // Disposition is Inactive yields one update definition.
            using( site.Units.CreateReaderLock() )
            {
                foreach( IUnit unit in site.Units )
                {
                    foreach( IAlarm alarm in unit.AlarmList.Copy() )
                    {
                        if( alarm.Disposition == AlarmDisposition.Inactive )
                        {
                            result.Add( CreateUpdateDefinition( alarm ) );
                        }
                    }
                }
            }

            return result;
        }

        public static IRecordUpdateDefinition CreateUpdateDefinition( IAlarm alarm )
        {
            if( alarm == null )
            {
                throw new ArgumentNullException( "alarm" );
            }

            // The row is identified by Active disposition plus timestamp, network name, unit ID,
            // alarm class and source index. The literal "Disposition" is the same text as
            // AlarmFields.DispositionField.
            String[] matchFields = new String[]{
				"Disposition",
				AlarmLog.TimestampField,
				AlarmLog.NetworkNameField,
				AlarmLog.SiteIdField,
				AlarmFields.AlarmClassField,
				AlarmFields.SourceIndexField
			};

            Object[] matchValues = new Object[]{
			    (Int32)AlarmDisposition.Active,
			    alarm.AlarmUtcTime,
				alarm.MyAlarmList.MyUnit.NetworkName,
				alarm.MyAlarmList.MyUnit.UnitId,
				alarm.AlarmClass,
				alarm.SourceIndex
			};

            // The update switches the row to Inactive and records the time the alarm went
            // inactive.
            String[] updateFields = new String[]{
			    AlarmFields.DispositionField,
				AlarmFields.InactiveTimeField
			};

            Object[] updateValues = new Object[]{
				(Int32) AlarmDisposition.Inactive,
				alarm.InactiveTime
			};

            return new RecordUpdateDefinition( matchFields, matchValues, updateFields, updateValues, "Alarms" );
        }
    }

    /// <summary>
    /// Row of the Events table built from a unit event; it pairs FieldNames with GetValues by order
    /// in the same way as AlarmLog.
    /// </summary>
    public class ArcEventLog : LogItemBase
    {
        public Int32 EventType { get; set; }
        public String EventMessage { get; set; }
        public EventCategory Category { get; set; }

        public ArcEventLog()
        {
            TableName = "Events";
            FieldNames.Clear();
            FieldNames.Add( TimestampField );
            FieldNames.Add( NetworkNameField );
            FieldNames.Add( SiteNameField );
            FieldNames.Add( SiteIdField );
            FieldNames.Add( EventFields.EventTypeField );
            FieldNames.Add( EventFields.EventMessageField );
            FieldNames.Add( TimeZoneOffsetField );
            FieldNames.Add( EventFields.EventCategoryID );
        }

        public ArcEventLog(IEvent data)
            : this()
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            // Event times are also marked as UTC, for the same local conversion and cut-off
            // comparison as alarms.
            this.Timestamp = DateTime.SpecifyKind( data.EventTimeUtc, DateTimeKind.Utc );
            this.TimeZoneOffset = data.MyEventList.MyUnit.UtcOffset;
            this.Unit = data.MyEventList.MyUnit;
            this.EventType = data.EventType;
            this.Category = data.Category;
            this.EventMessage = data.Text;
        }

		/// <summary>
		/// The order matches FieldNames from the constructor, and Category is stored as its integer
		/// value.
		/// </summary>
		protected override IList<Object> GetValues()
		{
			return new List<Object>()
			{
				Timestamp,
				NetworkName,
				SiteName,
				SiteId,
				EventType,
				EventMessage,
				TimeZoneOffset,
				( Int32 ) Category
			};
		}

        public override String ToCsvString()
        {
            // Local timestamp, separator, then the event message in quotes.
            return TextDatabase.GetTimestampString(this.Timestamp.ToLocalTime()) + TextDatabase.SeparatorString + "\"" + ArcEventLog.GetLogString(EventMessage) + "\"";
        }

        public override String ToLogString()
        {
            return GetLogString( EventMessage );
        }

        static public String GetLogString(String eventMessage)
        {
            return eventMessage;
        }

        public static void GetExistingItems( IRemoteControlSite site,
	                                        DateTime minimumDate,
	                                        LogItemCollection items )
	    {
		    if( site == null )
		    {
			    throw new ArgumentNullException( "site" );
		    }

		    using( site.Units.CreateReaderLock() )
			{
				foreach (IUnit unit in site.Units)
				{
					// Units that do not implement ISupportsEvents are skipped and contribute no
					// events.
					ISupportsEvents events = unit as ISupportsEvents;
					if( events != null )
					{
						ArcEventLog.GetExistingItems( events, minimumDate, items );
					}
				}
			}
	    }

        public static void GetExistingItems( ISupportsEvents unit,
	                                        DateTime minimumDate,
	                                        LogItemCollection items )
        {
			if( unit == null )
			{
				throw new ArgumentNullException( "unit" );
			}
            if( items == null )
            {
                throw new ArgumentNullException( "items" );
            }

            foreach (IEvent evt in unit.EventList.Copy())
            {
                // Blank events are skipped; any other event is added when it is strictly later
                // than minimumDate in UTC.
                if (!evt.IsBlank())
                {
                    if (DateTime.SpecifyKind(evt.EventTimeUtc, DateTimeKind.Utc) > minimumDate.ToUniversalTime())
                    {
                        items.Add(new ArcEventLog(evt));
                    }
                }
            }
        }

	}
    #endregion Log Item Definitions

    #region Fields Classes

    /// <summary>
    /// Column names for the Alarms table beyond the shared ones in Fields; the private constructor
    /// leaves only the constants usable.
    /// </summary>
    public class AlarmFields : Fields
	{
		public const String AlarmTypeField = "AlarmTypeID";
		public const String AlarmSeverityField = "AlarmSeverityID";
		public const String ChannelNumberField = "ChannelNumber";
		public const String ChannelNameField = "ChannelName";
		public const String AlarmMessageField = "AlarmMessage";
		public const String AlarmClassField = "AlarmClass";
		public const String SourceIndexField = "SourceIndex";
		public const String InactiveTimeField = "UTCInactiveTime";
		public const String DispositionField = "Disposition";
		public const String PriorityField = "Priority";

		private AlarmFields()
		{
		}

        public static String IndexColumns
        {
            get
            {
                // Yields "AlarmTypeID, UnitID, AlarmSeverityID".
                return AlarmFields.AlarmTypeField + ", " + Fields.SiteIdField + ", " + AlarmFields.AlarmSeverityField;
            }
        }
	}

    public class EventFields : Fields
    {
		public const String EventTypeField = "EventTypeID";
		public const String EventMessageField = "EventMessage";
        public const String EventCategoryID = "EventCategoryID";

		private EventFields()
		{
		}

        public static String IndexColumns
        {
            get
            {
                // Yields "UnitID, EventTypeID, EventCategoryID".
                return Fields.SiteIdField + ", " + EventFields.EventTypeField + ", " + EventFields.EventCategoryID;
            }
        }
    }

	/// <summary>
	/// Column names shared by the unit-based tables; the protected constructor lets the field
	/// classes derive from it.
	/// </summary>
	public abstract class Fields
	{
		public const String TimestampField = "UTCDateTime";
		public const String TimeZoneOffsetField = "TimeZoneOffset";
		public const String NetworkNameField = "NetworkName";
		public const String SiteNameField = "UnitName";
		public const String SiteIdField = "UnitID";

		protected Fields()
		{
		}
	}

    public class StatusChangeFields : Fields
    {
        public const String ChannelNumberField = "ChannelNumber";
        public const String StatusMessageField = "StatusMessage";
        public const String StatusValueField = "StatusValue";
        public const String StatusAlarmStateField = "StatusStateID";

        private StatusChangeFields()
        {
        }

        public static String IndexColumns
        {
            get
            {
                // Yields "UnitID, StatusStateID".
                return Fields.SiteIdField + ", " + StatusChangeFields.StatusAlarmStateField;
            }
        }
    }

	public class TelemetryFields : Fields
	{
		public const String ChannelNumberField = "ChannelNumber";
		public const String MeterNameField = "ChannelName";
		public const String MeterUnitsField = "Units";
		public const String MeterValueField = "MeterValue";
		public const String MeterAlarmStateField = "AnalogStateID";
		public const String StatusValueField = "StatusValue";
		public const String StatusMessageField = "StatusMessage";
		public const String StatusAlarmStateField = "StatusStateID";

		private TelemetryFields()
		{
		}

        public static String IndexColumns
        {
            get
            {
	            // NetworkNameField and TimestampField are inherited from Fields, giving "UnitID,
	            // NetworkName, UTCDateTime".
	            return Fields.SiteIdField + ", "
	            		+ TelemetryFields.NetworkNameField + ", "
	            		+ TelemetryFields.TimestampField;
            }
        }
	}

    #endregion Fields Classes

    /// <summary>
    /// Exception for logging failures; the parameterless constructor supplies a default message.
    /// </summary>
    [Serializable]
    public class LoggingException : Exception
    {
        public LoggingException() : this( "Unable to log to the database." )
        {
        }

        public LoggingException( String message )
            : base( message )
        {
        }

        public LoggingException( String message,
                                    Exception innerException )
            : base( message, innerException )
        {
        }

        protected LoggingException( System.Runtime.Serialization.SerializationInfo info,
                                    System.Runtime.Serialization.StreamingContext context )
            : base( info, context )
        {
        }
    }

    public class PttDatabaseRow
    {
        private const float DEFAULT_VSWR = 0.0f;
        private const float INVALID_VSWR = float.PositiveInfinity;

        public DateTime Time { get; set; }
        public float FwdPower { get; set; }
        public float RefPower { get; set; }
        public bool PttSignal { get; set; }
        /// <summary>
        /// Public field that the constructor overwrites; Vswr reads it on every call.
        /// </summary>
        public float MinimumFwdPowerForVswr = 0.0f;
        /// <summary>
        /// Returns positive infinity if either power is negative, and 0 when forward power is not
        /// above MinimumFwdPowerForVswr. Otherwise it returns (1 + r) / (1 - r) with r =
        /// sqrt(RefPower / FwdPower). Example: forward 100 and reflected 4 give r = 0.2 and a VSWR
        /// of 1.2 / 0.8 = 1.5.
        /// </summary>
        public float Vswr
        {
            get
            {
                if (FwdPower < 0)
                {
                    return INVALID_VSWR;
                }
                else if (RefPower < 0)
                {
                    return INVALID_VSWR;
                }
                else if (FwdPower > MinimumFwdPowerForVswr)
                {
                    double vswr = Math.Sqrt(RefPower / FwdPower);
                    return (float)((1.0 + vswr) / (1.0 - vswr));
                }
                else
                {
                    // Not considered an issue.
                    return DEFAULT_VSWR;
                }
            }
        }

        public PttDatabaseRow(DateTime t, float fwd, float refp, bool ptt, float minimumFwdPowerForVswr)
        {
            this.Time = t;
            this.FwdPower = fwd;
            this.RefPower = refp;
            this.PttSignal = ptt;
            MinimumFwdPowerForVswr = minimumFwdPowerForVswr;
        }

        public override String ToString()
        {
            // Prints time, PTT flag, both powers and VSWR, with Vswr computed afresh on each call.
            return String.Format("{0}: {1} {2} {3} {4}", Time, PttSignal, FwdPower, RefPower, Vswr);
        }

    }
}
