namespace Infragistics.Documents.Reports.PDF.Operators
{
	using System;

	/// <summary>
	/// Controls the operators.<para>Only one operator can be active. It is responsible for opening new operators after that the
	/// current operator will be flushed and setted on hold in the PDF content stream.</para>
	/// </summary>
	internal class Semaphore
	{
		// The stream.
		Stream _stream;

		// The currently managed operator.
		Operator _operator = null;

		/// <summary>
		/// Initializes a new <see cref="Semaphore"/>.
		/// </summary>
		/// <param name="stream">is the <see cref="Stream"/> to associate with the created <see cref="Semaphore"/>.</param>
		public Semaphore(Stream stream)
		{
			if (stream == null)
				throw new ArgumentNullException("stream");

			_stream = stream;
		}

		/// <summary>
		/// Selects an operator to be active.
		/// </summary>
		/// <param name="op">is the <see cref="Operator"/> to select.</param>
		public void Select(Operator op)
		{
			// Selecting the operator that is already current does nothing, so its buffer keeps
			// growing until a different one is selected.
			if (!Object.ReferenceEquals(_operator, op))	{
				// The previous operator's buffer is flushed to the content stream when it is
				// switched away from, which keeps the commands in the order they were issued.
				if (_operator != null && _operator.Active)	{
					// close (reset flag active) currently active operator
					_operator.Close();

					// write a buffered operator into the PDF content stream
					if (_stream != null) {
						_operator.FlushWrite(new Writer(_stream.Content));
					}
				}

				// open (set flag active) a new operator, if not opened yet
				if (op != null && !op.Active)
					op.Open();
				
				// Passing null closes and flushes the current operator and leaves none active.
				_operator = op;
			}
		}
	}
}
