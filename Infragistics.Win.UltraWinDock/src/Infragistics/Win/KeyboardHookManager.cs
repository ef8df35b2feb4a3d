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

	#region KeyHookEventArgs

	/// <summary>
	/// Carries a hooked key event and whether it was a key press or a release.
	/// </summary>
	internal class KeyHookEventArgs : System.Windows.Forms.KeyEventArgs
	{
		private readonly KeyEventType eventType;

		internal KeyHookEventArgs(KeyEventType eventType, System.Windows.Forms.Keys keyData) : base(keyData)
		{
			this.eventType = eventType;
		}

		/// <summary>
		/// Whether the key was pressed or released.
		/// </summary>
		internal KeyEventType EventType
		{
			get { return this.eventType; }
		}
	}

	#endregion // KeyHookEventArgs

	#region KeyboardHookManager

	/// <summary>
	/// Raises KeyHook for every key press and release that the application's message loop handles,
	/// whichever window it goes to. The message filter is installed while the event has handlers.
	/// </summary>
	internal static class KeyboardHookManager
	{
		private const int WM_KEYDOWN = 0x100;
		private const int WM_KEYUP = 0x101;
		private const int WM_SYSKEYDOWN = 0x104;
		private const int WM_SYSKEYUP = 0x105;

		private static KeyHookEventHandler keyHook;
		private static Filter filter;

		internal static event KeyHookEventHandler KeyHook
		{
			add
			{
				keyHook += value;
				if (keyHook != null && filter == null)
				{
					filter = new Filter();
					System.Windows.Forms.Application.AddMessageFilter(filter);
				}
			}
			remove
			{
				keyHook -= value;
				if (keyHook == null && filter != null)
				{
					System.Windows.Forms.Application.RemoveMessageFilter(filter);
					filter = null;
				}
			}
		}

		private sealed class Filter : System.Windows.Forms.IMessageFilter
		{
			public bool PreFilterMessage(ref System.Windows.Forms.Message m)
			{
				KeyEventType type;

				if (m.Msg == WM_KEYDOWN || m.Msg == WM_SYSKEYDOWN)
					type = KeyEventType.KeyDown;
				else if (m.Msg == WM_KEYUP || m.Msg == WM_SYSKEYUP)
					type = KeyEventType.KeyUp;
				else
					return false;

				KeyHookEventHandler handler = keyHook;
				if (handler != null)
				{
					System.Windows.Forms.Keys keyData = (System.Windows.Forms.Keys)(int)m.WParam.ToInt64() | System.Windows.Forms.Control.ModifierKeys;
					handler(null, new KeyHookEventArgs(type, keyData));
				}

				return false;
			}
		}
	}

	#endregion // KeyboardHookManager
}
