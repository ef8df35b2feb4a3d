namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// A class used to manage events.
	/// </summary>
	/// <remarks>
	/// <para class="body">This class can be used to disable/enable events and determine if events are currently being processed.</para>
	/// </remarks>
	public class EventManager : Infragistics.Shared.EventManagerBase
	{
		private UltraMaskedEdit maskedEdit;

		/// <summary>
		/// Initializes a new instance of the <see cref="EventManager"/> class
		/// </summary>
		/// <param name="maskedEdit">The associated UltraMaskedEdit</param>
		/// <remarks>
		/// <para class="body">When you create an instance of EventManager you pass it an UltraMaskedEdit. This UltraMaskedEdit is then associated with the EventManager for its lifetime. There is no way to change the UltraMaskedEdit that the EventManager manages. You simply create a new EventManager and pass it a new UltraMaskedEdit.</para>
		/// </remarks>
		public EventManager( UltraMaskedEdit maskedEdit ) : base( 7 )
		{
			this.maskedEdit = maskedEdit;
		}

		/// <summary>
		/// Returns the <see cref="Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit"/> control this instance is for.
		/// </summary>
		public UltraMaskedEdit MaskedEdit
		{
			get
			{
				return this.maskedEdit;
			}
		}

		/// <summary>
		/// Returns true if the specified event is currently being processed.
		/// </summary>
		/// <param name="eventid">The ID of the event to check.</param>
		/// <remarks>
		/// <para class="body">This method returns true if the control's code is in the process of raising the specified event and is currently executing code that was called as part of the raising other event handlers.</para>
		/// </remarks>
		public bool InProgress( EventIds eventid )
		{
			return base.InProgress( (int)eventid );
		}

		/// <summary>
		/// Returns true if the specified event is currently enabled.
		/// </summary>
		/// <param name="eventid">The ID of the event to check.</param>
		/// <remarks>
		/// <para class="body">This method returns true if the specified event is enabled.</para>
		/// </remarks>
		public bool IsEnabled( EventIds eventid )
		{
			return base.IsEnabled( (int)eventid );
		}

		/// <summary>
		/// Sets the specified event to enabled or disabled.
		/// </summary>
		/// <param name="eventid">The ID of the event to enable or disable.</param>
		/// <param name="enabled">enabled</param>
		/// <remarks>
		/// <para class="body">This method sets the specified event to either enabled or disabled. When an event is enabled the code to fire the event is enabled. It will get executed when the associated action occurs and will raise the associated event. When an event is disabled it will not get fired.</para>
		/// </remarks>
		public void SetEnabled( EventIds eventid, bool enabled )
		{
			base.SetEnabled( (int)eventid, enabled );
		}

		/// <summary>
		/// Calls must pair with DecrementInProgress, including on exceptions, or InProgress stays
		/// true.
		/// </summary>
		internal void IncrementInProgress(EventIds eventid)
		{
			base.IncrementInProgress( (int)eventid );
		}

		internal void DecrementInProgress(EventIds eventid)
		{
			base.DecrementInProgress( (int)eventid );
		}

		/// <summary>
		/// Routine to determine if it's okay to fire the event or go into some other processing.
		/// </summary>
		public bool CanFireEvent( EventIds eventid )
		{
			return this.IsEnabled( eventid );
		}
	}
}
