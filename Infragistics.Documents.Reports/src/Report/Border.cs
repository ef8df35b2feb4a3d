using Infragistics.Documents.Reports.Graphics;


namespace Infragistics.Documents.Reports.Report
{
	#region Border
	
	/// <summary>
	/// Represents border appearance.
	/// </summary>
	/// <remarks>
	/// <p>The <b>Border</b> object establishes border appearance. You can retrieve it through the 
	/// <b>Border</b> property of the <see cref="Block"/> interface.</p>
	/// </remarks>
	/// <seealso cref="Block.Border"/>
	/// <seealso cref="Block.BorderLeft"/>
	/// <seealso cref="Block.BorderRight"/>
	/// <seealso cref="Block.BorderTop"/>
	/// <seealso cref="Block.BorderBottom"/>
	/// <seealso cref="Block.Borders"/>
	public class Border
	{
		#region Fields

		private Pen _pen;

		#endregion  //Fields


		#region Contributors: Constructors

		/// <summary>
		/// Leaves Pen null; layout code checks for a null pen and then adds no border width.
		/// </summary>
		internal Border ()
		{
		}

		/// <summary>
		/// Creates a new instance of the <b>Border</b> class.
		/// </summary>
		/// <param name="pen">A graphic pen that defines the color, pattern and thickness of the border.</param>
		public Border (Pen pen)
		{
			this._pen = pen;
		}

		#endregion  //Contributors: Constructors


		#region Contributors: Properties

		/// <summary>
		/// Gets the pen that defines the color, pattern and thickness of the border.
		/// </summary>
		public Pen Pen
		{
			// When set, half of its Width is added on each bordered side when sizes are measured.
			get
			{
				return this._pen;
			}
		}

		#endregion  //Contributors: Properties
	}

	#endregion  //Border
}
