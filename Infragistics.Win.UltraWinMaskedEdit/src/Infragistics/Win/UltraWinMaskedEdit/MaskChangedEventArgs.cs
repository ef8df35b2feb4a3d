using System;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// EventArgs class which is passed to the <seealso cref="UltraMaskedEdit.MaskChanged"/> event.
	/// </summary>
	public class MaskChangedEventArgs : EventArgs
	{
		private string inputMask;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="inputMask">The new input mask to pass in the event.</param>
		internal MaskChangedEventArgs( string inputMask )
		{
			// Kept as passed. A null mask is not replaced.
			this.inputMask = inputMask;
		}

		/// <summary>
		/// Gets inputMask property.
		/// </summary>
		public string InputMask
		{ 
			get
			{
				return inputMask;
			
			}
		}
	}
}
