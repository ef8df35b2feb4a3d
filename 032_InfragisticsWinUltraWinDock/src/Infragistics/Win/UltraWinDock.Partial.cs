namespace Infragistics.Win
{
	#region KeyEventType

	/// <summary>
	/// Specifies the type of a hooked key event.
	/// </summary>
	internal enum KeyEventType : int
	{
		/// <summary>
		/// A key was pressed.
		/// </summary>
		KeyDown = 0,

		/// <summary>
		/// A key was released.
		/// </summary>
		KeyUp = 1,
	}

	#endregion // KeyEventType

	#region KeyHookEventHandler

	/// <summary>
	/// Represents the method that handles a hooked key event.
	/// </summary>
	internal delegate void KeyHookEventHandler(object sender, KeyHookEventArgs e);

	#endregion // KeyHookEventHandler
}
