namespace Infragistics.Documents.Reports.PDF.Operators
{
	using System;
	using System.IO;

	/// <summary>
	/// It is the base class of all Operators.
	/// </summary>
	internal class Operator
	{
		// The stream to write the the Operators.
		protected MemoryStream _stream;
		
		// The writer to write graphical content as a rendering a graphic shape,
		// positioning and rendering text and images, or the clipping to a region.
		protected Writer _writer;

		// Whether the Operator is active or not.
		protected Boolean _active;

		// Whether or not any of the commands have been written to the stream.
		protected Boolean _empty;

		/// <summary>
		/// Initializes the @<see cref="Operator"/>.
		/// </summary>
		public Operator()
		{
			// Commands are buffered in a private stream and reach the content stream only through
			// FlushWrite.
			_stream = new MemoryStream();
			_writer = new Writer(_stream);
			_empty = true;
		}

		/// <summary>
		/// Closes the operator.<para>Is called when the operator have to be closed and setted on hold because of other operators. In fact, all opened operators are closed when new operator is opened.</para>
		/// </summary>
		public virtual void Close()
		{
			// While inactive, the write methods of derived operators discard their commands
			// silently.
			_active = false;
		}

		/// <summary>
		/// Opens the operator.<para>Is called when the operator is opened. In fact, all opened operators are closed when new operator is opened.</para>
		/// </summary>
		public virtual void Open()
		{
			_active = true;
		}

		/// <summary>
		/// Gets whether the Operator is active.
		/// </summary>
		public Boolean Active
		{
			get { return _active; }
		}

		/// <summary>
		/// Flush the operator into thePDF content stream.<para>Is called when the operator has to be closed and setted on hold because of other operators. In fact, all opened operators are closed when new operator is opened.</para>
		/// </summary>
		/// <param name="writer">is the PDF content stream where the operator will be written into.</param>
		public void FlushWrite(Writer writer)
		{
			// After a flush the buffer is replaced with a fresh one, so the same commands are
			// never written twice.
			if (!_empty) {
				// write a buffered operator into the PDF content stream
				writer.WriteUnchecked(_stream.ToArray());
				_stream = new MemoryStream();
				_writer = new Writer(_stream);
				_empty = true;
			}
		}
	}
}
