namespace Infragistics.Documents.Reports.Report
{
	using System;

	/// <summary>
	/// Class representing an alignment of a page number.
	/// </summary>
    /// <exclude/>
	public class PageNumberAlignment
	{
		#region "_alignmentConstants"
		/// <summary>
		/// These shared instances are mutable through Horizontal and Vertical, so changing one
		/// affects every user of that preset.
		/// </summary>
		private static PageNumberAlignment _alignmentLeft   = new PageNumberAlignment(Alignment.Left);
		private static PageNumberAlignment _alignmentCenter = new PageNumberAlignment(Alignment.Center);
		private static PageNumberAlignment _alignmentRight  = new PageNumberAlignment(Alignment.Right);
		#endregion "_alignmentConstants"

		/// <summary>
		/// The defaults are bottom-right. They are overwritten by every constructor.
		/// </summary>
		private Alignment _h	= Alignment.Right;
		private Alignment _v	= Alignment.Bottom;

		/// <summary>
		/// Initializes a new instance of the <see cref="PageNumberAlignment"/> class.
		/// </summary>
		public PageNumberAlignment()
            : this( Alignment.Right, Alignment.Bottom )
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="PageNumberAlignment"/> class with the specified alignment.
		/// </summary>
		/// <param name="alignment">An <see cref="Alignment"/> enumerator that determines the horizontal alignment.</param>
		public PageNumberAlignment( Alignment alignment )
		{
			// A single value sets one axis only. A horizontal value keeps the vertical at Bottom,
			// and a vertical value keeps the horizontal at Right.
			switch ( alignment )
			{
				case Alignment.Left:
				case Alignment.Center:
				case Alignment.Right:
					_h = alignment;
					_v = Alignment.Bottom;
					break;

				case Alignment.Top:
				case Alignment.Bottom:
					_h = Alignment.Right;
					_v = alignment;
					break;

				// Values such as Middle or Justify are rejected because a page number supports
				// only these five.
				default:
					throw new ArgumentException( "Left, Center, Right, Top, Bottom", "alignment" );
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PageNumberAlignment"/> class with the specified alignment.
		/// </summary>
		/// <param name="h">An <see cref="Alignment"/> enumerator that determines the horizontal alignment.</param>
		/// <param name="v">An <see cref="Alignment"/> enumerator that determines the vertical alignment.</param>
		public PageNumberAlignment( Alignment h, Alignment v )
		{
			// The horizontal value must be Left, Center or Right.
			switch ( h )
			{
				case Alignment.Left:
				case Alignment.Center:
				case Alignment.Right:
					_h = h;
					break;

				default:
					throw new ArgumentException( "Left, Center, Right", "h" );
			}

			// The vertical value must be Top or Bottom. Middle is not allowed for page numbers.
			switch ( v )
			{
				case Alignment.Top:
				case Alignment.Bottom:
					_v = v;
					break;

				default:
					throw new ArgumentException( "Top, Bottom", "v" );
			}
		}

		/// <summary>
		/// Gets the enumerated alignment value for centering.
		/// </summary>
        public static PageNumberAlignment Center
        {
            get { return _alignmentCenter; }
        }
		/// <summary>
		/// Gets the enumerated alignment value for aligning to the left.
		/// </summary>
        public static PageNumberAlignment Left
        {
            get { return _alignmentLeft; }
        }
		/// <summary>
		/// Gets the enumerated alignment value for aligning to the right.
		/// </summary>
        public static PageNumberAlignment Right
        {
            get { return _alignmentRight; }
        }

		/// <summary>
		/// Gets or sets the horizontal alignment value.
		/// </summary>
		/// <remarks>The value must be one of the <see cref="Alignment.Left"/>, <see cref="Alignment.Center"/> or <see cref="Alignment.Right"/>.</remarks>
		public Alignment Horizontal
		{
			get { return _h; }
			set
			{
				// The same rule as the constructor applies, so an invalid value leaves the current
				// one unchanged.
				switch ( value )
				{
					case Alignment.Left:
					case Alignment.Center:
					case Alignment.Right:
						_h = value;
						break;

					default:
						throw new ArgumentException( "Left, Center, Right" );
				}
			}
		}
		/// <summary>
		/// Gets or sets the vertical alignment value.
		/// </summary>
		/// <remarks>The value must be one of the <see cref="Alignment.Top"/>, or <see cref="Alignment.Bottom"/>.</remarks>
		public Alignment Vertical
		{
			get { return _v; }
			set
			{
				// Only Top or Bottom is accepted. Anything else throws and keeps the previous
				// value.
				switch ( value )
				{
					case Alignment.Top:
					case Alignment.Bottom:
						_v = value;
						break;

					default:
						throw new ArgumentException( "Top, Bottom" );
				}
			}
		}
	}
}
