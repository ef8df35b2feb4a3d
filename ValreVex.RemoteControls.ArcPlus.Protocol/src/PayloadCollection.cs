using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;

namespace ValreVex.RemoteControls.ArcPlus.Protocol
{
	/// <summary>
	/// Stores a collection of <see cref="IPayloadValue">IPayloadValue objects</see>.
	/// </summary>
	public class PayloadCollection : Collection<IPayloadValue>
	{
		/// <summary>
		/// Calculates the size of all the elements combined in this collection.
		/// </summary>
		public int CalculateSize()
		{
			int requestSize = 0;

			// Sums the declared Size of each element without serializing them.
			foreach( var v in this ) {
				requestSize += v.Size;
			}

			return requestSize;
		}

		/// <summary>
		/// Gets a byte array that represents the current object instance.
		/// </summary>
		/// <returns>A byte array that represents the data contained within the object instance.</returns>
		public byte[] GetBytes()
		{
			int bufferSize = 0;
			byte[] arrBuffer;
			int index;

			foreach( var v in this ) {
				bufferSize += v.Size;
			}

			arrBuffer = new byte[bufferSize];
			index = 0;

			// Each element's GetBytes must return exactly Size bytes, or the copy throws or the
			// following elements shift.
			foreach( var v in this ) {
				var arrReadValue = v.GetBytes();

				arrReadValue.CopyTo( arrBuffer, index );
				index += arrReadValue.Length;
			}

			return arrBuffer;
		}

		/// <summary>
		/// Retrieves a <see cref="String"/> representing all the PIDs stored in this message.
		/// </summary>
		public override string ToString()
		{
			var str = new StringBuilder();
			int index = 0;

			if( this.Count > 0 ) {
				foreach(var pid in this) {
					if( index > 0 )
						str.Append(", ");

					var pidValue = pid as PidValue;

					if( pidValue != null ) {
						str.Append( pidValue.ToDiagnosticString() );
					} else {
						str.Append( pid.ToString() );
					}

					// At most four entries are listed; with six entries four are shown, followed
					// by " (2 more)".
					if( ( ++index ) > 3 ) {
						if( index < this.Count )
							str.AppendFormat( " ({0} more)", this.Count - index );
						break;
					}
				}
			} else {
				str.Append( "No data" );
			}

			return str.ToString();
		}
	}
}
