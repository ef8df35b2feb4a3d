namespace Infragistics.Documents.Reports.Report.Text
{
	using System;

	/// <summary>
	/// Class representing a tab in a text.
	/// </summary>
    /// <exclude/>
	public class Tab
	{
		private float _offset = 0f;
		private LeaderFormat _leader = LeaderFormat.Spaces;

		/// <summary>
		/// Initializes a new instance of the <see cref="Tab"/> class with the offset from left margin.
		/// </summary>
		/// <param name="offset">The offset from left margin.</param>
		public Tab( float offset )
            : this( offset, LeaderFormat.Spaces )
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="Tab"/> class with the offset from left margin and leader format.
		/// </summary>
		/// <param name="offset">The offset from left margin.</param>
		/// <param name="leader">The leader format to be used.</param>
		public Tab( float offset, LeaderFormat leader )
		{
			// The offset must be strictly positive. Zero or a negative offset throws, which keeps
			// the default-tab stepping in Tabs.GetTab from stalling.
			if ( offset <= 0 )
			{
				throw new ArgumentOutOfRangeException( "offset", "(0.0, ...]" );
			}

			_offset = offset;
			_leader = leader;
		}

		/// <summary>
		/// Gets or sets a leader format to be used.
		/// </summary>
		public LeaderFormat Leader
		{
			get { return _leader; }
			set { _leader = value; }
		}
		/// <summary>
		/// Gets or sets the offset from left margin.
		/// </summary>
		public float Offset
		{
			get { return _offset; }
            set
            {
                // The setter keeps the same strictly positive rule as the constructor.
                if (value <= 0)
                {
                    throw new ArgumentOutOfRangeException("offset", "(0.0, ...]");
                }
                _offset = value;
            }
		}
	}
}
