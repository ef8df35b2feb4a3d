/*
 * Holds the ordered list of output pages. AddPage creates a page of the given size, appends it and
 * returns it, so the caller can then set its section, indexes and number and add compositions to
 * it.
 */
namespace Infragistics.Documents.Reports.Report.Projection
{
	#region Projection Class

	internal class Projection
	{
		#region Fields

		private ProjectionPageCollection _pages;

		#endregion // Fields

		#region Constructor

		public Projection ()
		{
			_pages = new ProjectionPageCollection ();
		}

		#endregion // Constructor

		#region Properties

		#region Public

		public ProjectionPageCollection Pages
		{
			get
			{
				return _pages;
			}
		}

		#endregion // Public

		#endregion // Properties

		#region Methods

		#region Public

		public ProjectionPage AddPage ( float width, float height )
		{
			ProjectionPage page = new ProjectionPage ( width, height );

			_pages.Add ( page );

			return page;
		}

		#endregion // Public

		#endregion // Methods
	}

	#endregion // Projection Class
}
