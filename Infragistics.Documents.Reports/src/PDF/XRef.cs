namespace Infragistics.Documents.Reports.PDF
{
	/// <summary>
	/// Class representing a PDF cross-reference entry.
	/// </summary>
	internal class XRef
	{
		// Source stream offset value.
		private int _offset;
		// The generation identification value.
		private int _generationId;
		/// <summary>
		/// Class constructor.
		/// </summary>
		/// <param name="offset">Source stream offset.</param>
		/// <param name="generationId">The generation identification.</param>
		public XRef(int offset, int generationId)
		{
			_offset = offset;
			_generationId = generationId;
		}
		/// <summary>
		/// Gets the offset and generation id in string format.
		/// </summary>
		/// <returns>The resource name.</returns>
		public string ResourceName()
		{
			string offsetString = _offset.ToString();
			string generationIdString = _generationId.ToString();
			// Entries are fixed width: a ten-digit offset and a five-digit generation, for example
			// offset 17 and generation 0 give "0000000017 00000 n ". Values with more digits make
			// the pad length negative and throw.
			string resourceName = new string('0', 10 - offsetString.Length) + offsetString + " " + new string('0', 5 - generationIdString.Length) + generationIdString;
			// Generation 65535 marks a free entry; every other value is written as in use.
			if (_generationId == 65535)
			{
				resourceName += " f ";
			}
			else
			{
				resourceName += " n ";
			}
			return resourceName;
		}
	}
}
