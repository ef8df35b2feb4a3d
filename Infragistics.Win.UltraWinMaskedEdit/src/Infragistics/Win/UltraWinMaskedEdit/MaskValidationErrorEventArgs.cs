using System;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// UI Editor MaskedEdit ErrorEventArgs Class
	/// </summary>
	public class MaskValidationErrorEventArgs : EventArgs
	{
		private string message;
		private bool revert;
		
		/// <summary>
		/// Both default to true, so a handler must clear them to stop the beep or let focus leave.
		/// </summary>
		private bool beep = true;
		private bool retainFocus = true;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="message">The message to be displayed.</param>
		internal MaskValidationErrorEventArgs( string message )
		{
			this.message = message;
		}

		/// <summary>
		/// Accessor for Revert property which determines if the value needs to be reverted to the previous value or not.
		/// </summary>
		public bool Revert
		{
			get
			{
				return revert;
			}
			set
			{
				revert = value;
			}
		}


		/// <summary>
		/// Gets or sets a value indicating whether a MessageBeep should be performed when the user enters an invalid value for this element.
		/// </summary>
		public bool Beep 
		{ 
			get
			{
				return beep;
			}
			set
			{
				beep = value;
			}
		}

		/// <summary>
		/// Gets or sets whether or not the element with the invalid value retains focus after the ErrorMessage has closed. 
		/// </summary>
		public bool RetainFocus 
		{
			get
			{
				return retainFocus;
			}
			set
			{
				retainFocus = value;
			}
		}

		/// <summary>
		/// Gets the message to be displayed.
		/// </summary>
		public string Message 
		{
			get
			{
				// A null message is replaced with an empty string, so this never returns null.
				if ( null == this.message )
					this.message = string.Empty;

				return this.message;
			}
		}
	}
}
