using System;

namespace TorroVia
{
	/// <summary>
	/// A simple buffer class, which can grow dynamically as needed.
	/// </summary>
	public class ByteBuffer
	{
		byte[] _buffer;
		int _buffersize;
		int _datasize;
		int _position;
		int _blocksize = 1024;

		/// <summary>
		/// Normal constructor.
		/// </summary>
		public ByteBuffer(){}

		/// <summary>
		/// Constructor that either uses the given external buffer directly or copies its data.
		/// </summary>
		/// <param name="buffer">The input external buffer to use.</param>
		/// <param name="copy">Wheter or not to copy the data from the input external buffer.</param>
		public ByteBuffer(byte[] buffer, bool copy)
		{
			if(buffer != null && buffer.Length>0)
			{
				if(copy)
				{
					ResizeIfNeeded(buffer.Length);
					Memory.Copy(buffer, 0, _buffer, _position, buffer.Length);
					_datasize = buffer.Length;
				}
				else
				{
					_buffer = buffer;
					_datasize = _buffer.Length;
					_buffersize = _datasize; // there is no room left
				}
			}
		}
		/// <summary>
		/// Constructor that allows for controlling what part of the specified buffer is copied.
		/// </summary>
		/// <param name="buffer">The input buffer to use.</param>
		/// <param name="offset">The offset in the input buffer to start at.</param>
		/// <param name="count">The number of bytes in the buffer.</param>
		public ByteBuffer(byte[] buffer, int offset, int count)
		{
			if(buffer != null && count > 0)
			{
				ResizeIfNeeded(count);
				Memory.Copy(buffer, offset, _buffer, _position, count);
				_datasize = count;
			}
		}

		/// <summary>
		/// Resizes the internal buffer, if needed.
		/// </summary>
		/// <param name="amountneeded">The amount of data that needs to be stored.</param>
		void ResizeIfNeeded(int amountneeded)
		{
			int freespace = _buffersize - _datasize;
			if(amountneeded > freespace)
			{
				// need to resize the internal buffer
				int extra = amountneeded - freespace;

				int blocksToAdd = (extra / _blocksize);
				blocksToAdd++;
				int newsize = _buffersize + (blocksToAdd * _blocksize);
				byte[] newbuffer = new byte[newsize];

				if(_buffer != null)
				{
					// copy the data to new space
					Memory.Copy(_buffer, 0, newbuffer, 0, _datasize);
				}
				_buffer = newbuffer;
				_buffersize = newsize;
			}
		}

		/// <summary>
		/// Gets or sets the current position in the ByteBuffer. Normally, you should use the
		/// Read and Write methods instead.
		/// </summary>
		public int Position { get{return _position;} set{ if(value > -1 && value <= _datasize) _position = value;} } 

		/// <summary>
		/// Gets the size of the data currently in the ByteBuffer.
		/// </summary>
		public int Length{ get{ return _datasize; } }

		/// <summary>
		/// Gets the size of the internal buffer, which may be larger than the data size
		/// since it allocates memory in chunks.
		/// </summary>
		public int Allocated{ get{ return _buffersize; }}

		/// <summary>
		/// Gets or sets the amount of memory to allocate when resizing the internal buffer.
		/// </summary>
		public int AllocationBlockSize{get{return _blocksize;}set{_blocksize = value;}}
		
		/// <summary>
		/// Gets or sets a specific index in the ByteBuffer. This method will not resize - and
		/// it generates an exception if you prod out of range.
		/// </summary>
		public byte this[int index]
		{
			get
			{
				byte ret = 0;
				
				if(_buffer != null && index < _datasize)
				{
					ret = _buffer[index];
				}
				else
				{
					// exception
					System.ArgumentOutOfRangeException e = new System.ArgumentOutOfRangeException("index", index, "Out of Range");
					throw e;
				}
				return ret;
			}
			set
			{
				if(_buffer != null && index < _datasize)
				{
					_buffer[index] = value;
				}
				else
				{
					// exception
					System.ArgumentOutOfRangeException e = new System.ArgumentOutOfRangeException("index", index, "Out of Range");
					throw e;
				}
			}
		}

		/// <summary>
		/// Resets the position to the 0 index.
		/// </summary>
		public void Reset()
		{
			_position = 0;
		}
		/// <summary>
		/// Clears the internal buffer and restes the position to zero.
		/// </summary>
		public void Clear()
		{
			Reset(); // resets position only
			_datasize = 0; // stops reading at the beginning
		}

		/// <summary>
		/// Writes data to the buffer. This will resize the internal buffer if needed, and adjusts the current position.
		/// </summary>
		/// <param name="buffer">The data to write.</param>
		/// <param name="offset">The offset of data to write.</param>
		/// <param name="size">The number of bytes to write.</param>
		public void Write(byte[] buffer, int offset, int size)
		{
			if(buffer != null)
			{
				ResizeIfNeeded(size);
				Memory.Copy(buffer, offset, _buffer, _position, size);
				_position += size;
				if(_position > _datasize)
				{
					_datasize = _position;
				}
			}
		}

		/// <summary>
		/// Writes data to the buffer.
		/// </summary>
		/// <param name="buffer"></param>
		public void Write(byte[] buffer)
		{
			if(buffer != null)
			{
				Write(buffer, 0, buffer.Length);
			}
		}

		/// <summary>
		/// Write a single byte to the buffer.
		/// </summary>
		/// <param name="val"></param>
		public void Write(byte val)
		{
			byte [] tmp = new byte[1];
			tmp[0] = val;
			Write(tmp);
		}
		
		/// <summary>
		/// Reads data from the buffer.
		/// </summary>
		/// <param name="buffer">The destination buffer to read to.</param>
		/// <param name="offset">Thee offset into the buffer to read to.</param>
		/// <param name="size">The amount of data to read.</param>
		/// <returns></returns>
		public int Read(byte[] buffer, int offset, int size)
		{
			int ret = 0;
			if(_buffer != null && _position < _datasize)
			{
				ret = _datasize - _position;
				if(ret > size)
				{
					ret = size;
				}
				Memory.Copy(_buffer, _position, buffer, offset, ret);
				_position += ret;
			}
			return ret;
		}

		/// <summary>
		/// Reads data from the ByteBuffer.
		/// </summary>
		/// <param name="buffer">The buffer to read to.</param>
		/// <returns>The amount of data read.</returns>
		public int Read(byte[] buffer)
		{
			int ret = 0;
			if(buffer != null)
			{
				ret = Read(buffer, 0, buffer.Length);
			}
			return ret;
		}

		/// <summary>
		/// Reads a single byte from the ByteBuffer.
		/// </summary>
		/// <returns></returns>
		public byte Read()
		{
			byte ret = 0;
			if(_buffer != null && _position < _datasize)
			{
				ret = (byte)_buffer.GetValue(_position);
				_position++;
			}
			return ret;
		}

		/// <summary>
		/// Searches the ByteBuffer for a specific pattern of bytes.
		/// </summary>
		/// <param name="token">The byte pattern to search for.</param>
		/// <param name="startposition">The location in the buffer to start searching at.</param>
		/// <returns>The index of where the pattern starts. Is -1 if not found.</returns>
		public int Search(byte[] token, int startposition)
		{
			int idx = -1;
			if(startposition < _datasize)
			{
				if(_buffer != null)
				{
					idx = Memory.Search(_buffer, _datasize, startposition, token);
				}
			}
			return idx;
		}

		/// <summary>
		/// Copy data in the ByteBuffer without modifying the current internal data.
		/// </summary>
		/// <param name="startposition">The position to start copying at.</param>
		/// <param name="size">The number of bytes to copy.</param>
		/// <returns></returns>
		public byte[] Copy(int startposition, int size)
		{
			byte[] ret = null;
			if(startposition >= 0 && size >= 0 && startposition < _datasize && size <= _datasize - startposition)
			{
				ret = new byte[size];
				Memory.Copy(_buffer, startposition, ret, 0, size);
			}
			return ret;
		}

		/// <summary>
		/// Copy data in the ByteBuffer, and remove it from the internal buffer.
		/// </summary>
		/// <param name="startposition">The position to start copying at.</param>
		/// <param name="size">The number of bytes to copy.</param>
		/// <returns></returns>
		public byte[] Cut(int startposition, int size)
		{
			byte[] ret = Copy(startposition, size);
			if(ret != null)
			{
				Memory.Copy(_buffer, startposition+size, _buffer, startposition, _datasize - startposition-size);
				_datasize -= size;
				if(_position > _datasize)
				{
					_position = _datasize;
				}
			}
			return ret;
		}

		/// <summary>
		/// Insert a buffer into the ByteBuffer at the current position.
		/// This is not supported and always throws a NotImplementedException.
		/// </summary>
		/// <param name="buffer">The buffer to insert.</param>
		public void Insert(byte[] buffer)
		{
			Insert(buffer, 0, buffer.Length);
		}
		/// <summary>
		/// Insert a buffer ito the ByteBuffer at the current position.
		/// This is not supported and always throws a NotImplementedException.
		/// </summary>
		/// <param name="buffer">The buffer to insert.</param>
		/// <param name="offset">The starting index of the buffer to insert from.</param>
		/// <param name="size">The amount of data to insert.</param>
		public void Insert(byte[] buffer, int offset, int size)
		{
			throw new NotImplementedException("ByteBuffer:Insert - This feature is not implemented yet. Please check in future releases.");
		}
	}
}
