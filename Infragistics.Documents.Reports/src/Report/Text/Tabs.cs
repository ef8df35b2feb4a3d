namespace Infragistics.Documents.Reports.Report.Text
{
    using System;

    /// <summary>
    /// Class representing a collection of tabs.
    /// </summary>
    /// <exclude/>
    public class Tabs
    {
        private Tab _default = null;
        /// <summary>
        /// The tabs are not sorted, so they must be added in ascending offset order for GetTab to
        /// find the nearest stop.
        /// </summary>
        private TabCollection _content = null;	//  consistent ordering

        /// <summary>
        /// Initializes a new instance of the <see cref="Tabs"/> class.
        /// </summary>
        public Tabs()
        {
            // The default tab stop repeats every 35 units. Its positive offset guarantees that the
            // stepping loop in GetTab ends.
            _default = new Tab( 35 );
            _content = new TabCollection();
        }

        /// <summary>
		/// Gets an internal list of user defined tabs.
		/// </summary>
		internal TabCollection Content
		{
			get { return _content; }
		}
        /// <summary>
        /// Gets the default tabs containing the offset from left margin and leader format.
        /// </summary>
        public Tab Default
        {
            get { return _default; }
        }

        /// <summary>
        /// Updates tabs by inserting the specified tab.
        /// </summary>
        /// <param name="offset">The offset from left margin.</param>
        /// <returns>Added tab</returns>
        public Tab AddTab( float offset )
        {
            // The Tab constructor rejects a non-positive offset, so no separate check is needed
            // here.
            Tab tab = new Tab( offset );
            _content.Add( tab );
            return tab;
        }
        /// <summary>
        /// Updates tabs by inserting the specified tab.
        /// </summary>
        /// <param name="offset">The offset from left margin.</param>
        /// <param name="leader">The leader format to be used.</param>
        /// <returns>Added tab!</returns>
        public Tab AddTab( float offset, LeaderFormat leader )
        {
            if ( offset <= 0 )
            {
                throw new ArgumentOutOfRangeException( "offset", "(0.0, ...]" );
            }

            Tab tab = new Tab( offset, leader );
            _content.Add( tab );
            return tab;
        }

        /// <summary>
        /// Returns the first user tab that lies right of x. If there is none, it returns the next
        /// multiple of the default offset above x.
        /// </summary>
        internal Tab GetTab( float x )
        {
            foreach ( Tab tab in _content )
            {
                if ( x < tab.Offset )
                {
                    return tab;
                }
            }

            float offset = _default.Offset;
            // The loop steps in multiples of the default offset. With 35 and x = 80, it goes 35,
            // 70, 105, giving a tab at 105. An x exactly on a stop moves to the following one.
            while ( x >= offset )
            {
                offset += _default.Offset;
            }
            // A new Tab is built each time, so changing the result does not affect the default.
            return new Tab( offset, _default.Leader );
        }
    }
}
