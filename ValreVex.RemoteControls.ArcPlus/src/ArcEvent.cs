using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ObjectModel;
using System;

namespace ValreVex.RemoteControls.ArcPlus
{
	/// <summary>
	/// Event object that matches event code structure of ARC Plus RTU's.
	/// </summary>
	public class ArcEvent : EventData, IEvent
	{
		/// <summary>
		/// Gets or sets the zero based relative index of the event record (Owner is responsible for assigning).
		/// </summary>
		public int ListIndex { get; set; }

		/// <summary>
		/// Gets the back reference to the collection of events from which this event was built.
		/// </summary>
		public EventCollection MyList { get; private set; }

		/// <summary>
		/// Gets a back reference to the list that holds this event.
		/// </summary>
		public IEventList MyEventList { get { return MyList; } }

		/// <summary>
		/// Gets a mapping of ArcEventCode to EventSeverity.
		/// </summary>
		public EventSeverity Severity
		{
			get
			{
				switch (Category)
				{
					case EventCategory.Warning:
						// A warning is shown as a warning and an error as critical. Any other
						// category counts as normal.
						return EventSeverity.Warning;
					case EventCategory.Error:
						return EventSeverity.Critical;
					default:
						return EventSeverity.Normal;
				}
			}
		}

		/// <summary>
		/// Gets a mapping of ArcEventCode to EventCategory (INFO/FAULT/ERROR)
		/// </summary>
		public EventCategory Category
		{
			get { return GetCategory(EventCode); }
		}


		/// <summary>
		/// Constructs an instance of the ARCEvent class.
		/// </summary>
		public ArcEvent(EventCollection myList, int listIndex, byte[] buffer)
			: base(buffer)
		{
			MyList = myList;
			ListIndex = listIndex;
		}

		/// <summary>
		/// Constructs an instance of the ArcEvent class.
		/// </summary>
		public ArcEvent(EventCollection myList, int listIndex, DateTime eventTime, ArcEventCode eventCode, String text)
		{
			MyList = myList;
			ListIndex = listIndex;
			EventTimeUtc = eventTime;
			EventCode = eventCode;
			Text = text;
		}

		/// <summary>
		/// This method computes whether a candidate event object is equal to the current event.
		/// </summary>
		public override bool Equals(object obj)
		{
			// Null or an object that is not an ArcEvent is never equal.
			ArcEvent candidate = obj as ArcEvent;
			if (candidate == null)
			{
				return false;
			}
			byte[] thisBytes = GetBytes();
			byte[] thatBytes = candidate.GetBytes();
			// Events are equal only when their serialized bytes match exactly.
			if (thisBytes.Length != thatBytes.Length)
			{
				return false;
			}

			for (int i = 0; i < thisBytes.Length; i++)
			{
				if (thisBytes[i] != thatBytes[i])
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Generates a fairly unique hash code from a unique combination of three PID event values.
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
			// The hash covers only time, code and text, so events that are equal by bytes get the
			// same hash as long as those fields are part of the bytes. A null Text throws here.
			return EventTimeUtc.GetHashCode() ^ EventCode.GetHashCode() ^ Text.GetHashCode();
		}

		/// <summary>
		/// Returns a human readable string representation of the event.
		/// </summary>
		public override string ToString()
		{
			// Produces, for example, "3: <local time> (<code>) text".
			return string.Format("{0}: {1} ({2}) {3}", ListIndex, EventTimeLocal, EventCode, Text);
		}

		#region IEvent Members

		bool IEvent.IsBlank()
		{
			return base.IsBlank();
		}
		#endregion
	}
}
