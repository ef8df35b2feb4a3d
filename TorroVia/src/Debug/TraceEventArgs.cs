/*
 * Carries one trace event as a direction plus a slice of a byte array given by offset and size.
 * Consumers such as FileTraceConsumer write exactly that slice after the prompt for the direction.
 */
using System;

namespace TorroVia.Debug
{
	/// <summary>
	/// This class holds the data of a single trace event.
	/// </summary>
	public class TraceEventArgs : EventArgs
	{
		TraceDirection _direction;
		byte[] _buffer;
		int _offset;
		int _size;

		public TraceEventArgs(TraceDirection direction, byte[] buffer, int offset, int size)
		{
			_direction = direction;
			// The array is kept by reference, and offset and size are stored unchecked, so callers
			// must keep them within the array.
			_buffer = buffer;
			_offset = offset;
			_size = size;
		}
		public TraceEventArgs(TraceDirection direction, string message)
		{
			_direction = direction;
			// The whole encoded message becomes the slice.
			_buffer = System.Text.Encoding.Default.GetBytes(message);
			_offset = 0;
			_size = _buffer.Length;
		}

		// these are read-only
		public TraceDirection Direction{ get{return _direction;} }
		public byte[] Buffer{ get{return _buffer;} }
		public int Offset{ get{return _offset;} }
		public int Size{ get{return _size;} }
	}
}
