/*
 * Stores a rectangle by left, top, width and height, all freely settable. ImageArea adds Left and
 * Top to its view origin and uses Width and Height as the drawn size.
 */
namespace Infragistics.Documents.Reports.Report.Projection
{
	#region Scene Class

	/// <summary>
	/// The scene represent the relativly place where the area will be displayed
	/// in its composition.
	/// Examples:
	/// Composition --------------------------
    /// 	Area ----------------
	///	----------
	///	Scene (0,10,300,100)
	///         Scene (5,5,200,30) ============
	///			Area
	///	    ------------------
	/// 
	/// Composition ----------------------------------
	///		subCompostion --------------------------
	/// 		Area ----------------
	///		--------------------
	///		Scene (0,50,400,100)
	///				Scene (10,10,300,30) =============
	///                   Scene (5,5,200,30) ============
	///						Area
	///					------
	/// </summary>
	internal class Scene
	{
		#region Fields

		private float _left;
		private float _top;
		private float _width;
		private float _height;

		#endregion // Fields

		#region Constructor

		/// <summary>
		/// Leaves all four values at zero.
		/// </summary>
		public Scene ()
		{
		}

		/// <summary>
		/// Performs no validation, so negative or zero sizes are stored as given.
		/// </summary>
		public Scene ( float left, float top, float width, float height )
		{
			_left = left;
			_top = top;
			_width = width;
			_height = height;
		}

		#endregion // Constructor

		#region Properties

		#region Public

		public float Height
		{
			get
			{
				return _height;
			}

			set
			{
				_height = value;
			}
		}

		public float Left
		{
			get
			{
				return _left;
			}

			set
			{
				_left = value;
			}
		}

		public float Top
		{
			get
			{
				return _top;
			}

			set
			{
				_top = value;
			}
		}

		public float Width
		{
			get
			{
				return _width;
			}

			set
			{
				_width = value;
			}
		}

		#endregion // Public

		#endregion // Properties
	}

	#endregion // Scene Class
}
