namespace Infragistics.Documents.Reports.Report
{
	using System;

	/// <summary>
	/// Class representing an alignment of a text.
	/// </summary>
    /// <exclude/>
	public class TextAlignment : SealableBase
	{
		#region "_alignmentConstants"
		/// <summary>
		/// Shared presets, sealed, so a change through Horizontal or Vertical throws instead of
		/// altering every text and pattern that uses them.
		/// </summary>
		private static TextAlignment _alignmentLeft    = new TextAlignment(Alignment.Left);
		private static TextAlignment _alignmentCenter  = new TextAlignment(Alignment.Center);
		private static TextAlignment _alignmentRight   = new TextAlignment(Alignment.Right);
		private static TextAlignment _alignmentJustify = new TextAlignment(Alignment.Justify);
		#endregion "_alignmentConstants"

		static TextAlignment()
		{
			_alignmentLeft.Seal();
			_alignmentCenter.Seal();
			_alignmentRight.Seal();
			_alignmentJustify.Seal();
		}

		private Alignment _h;
		private Alignment _v;

		/// <summary>
		/// Initializes a new instance of the <see cref="TextAlignment"/> class.
		/// </summary>
		public TextAlignment()
            : this( Alignment.Left, Alignment.Top ) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="TextAlignment"/> class with the specified alignment.
		/// </summary>
		/// <param name="alignment">An <see cref="Alignment"/> enumerator that determines the horizontal alignment.</param>
		public TextAlignment( Alignment alignment )
		{
			// A single value sets one axis. A horizontal value keeps Top, and a vertical value
			// keeps Left. Any other value throws nothing and leaves both fields at their enum
			// defaults.
			switch ( alignment )
			{
				case Alignment.Left:
				case Alignment.Center:
				case Alignment.Right:
				case Alignment.Justify:
					_h = alignment;
					_v = Alignment.Top;
					break;

				case Alignment.Top:
				case Alignment.Middle:
				case Alignment.Bottom:
					_h = Alignment.Left;
					_v = alignment;
					break;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TextAlignment"/> class with the specified alignment.
		/// </summary>
		/// <param name="h">An <see cref="Alignment"/> enumerator that determines the horizontal alignment.</param>
		/// <param name="v">An <see cref="Alignment"/> enumerator that determines the vertical alignment.</param>
		public TextAlignment( Alignment h, Alignment v )
		{
			// The horizontal value must be Left, Center, Right or Justify.
			switch ( h )
			{
				case Alignment.Left:
				case Alignment.Center:
				case Alignment.Right:
				case Alignment.Justify:
					_h = h;
					break;

				default:
					throw new ArgumentException( "Left, Center, Right, Justify", "h" );
			}

			// The vertical value must be Top, Middle or Bottom.
			switch ( v )
			{
				case Alignment.Top:
				case Alignment.Middle:
				case Alignment.Bottom:
					_v = v;
					break;

				default:
					throw new ArgumentException( "Top, Middle, Bottom", "v" );
			}
		}

		/// <summary>
		/// Gets the enumerated alignment value for centering.
		/// </summary>
		public static TextAlignment Center
		{
			get { return _alignmentCenter; }
		}
		/// <summary>
		/// Gets the enumerated alignment value for justifying.
		/// </summary>
		public static TextAlignment Justify
		{
			get { return _alignmentJustify; }
		}
		/// <summary>
		/// Gets the enumerated alignment value for aligning to the left.
		/// </summary>
		public static TextAlignment Left
		{
			get { return _alignmentLeft; }
		}
		/// <summary>
		/// Gets the enumerated alignment value for aligning to the right.
		/// </summary>
		public static TextAlignment Right
		{
			get { return _alignmentRight; }
		}

		/// <summary>
		/// Gets or sets the horizontal alignment value.
		/// </summary>
		/// <remarks>The value must be one of the <see cref="Alignment.Left"/>, <see cref="Alignment.Center"/>, <see cref="Alignment.Right"/> or <see cref="Alignment.Justify"/>.</remarks>
		public Alignment Horizontal
		{
			get { return _h; }

			set
			{
				// The sealed check runs before validation, so a sealed instance throws even for a
				// valid value.
				VerifyNotSealed( this );

				// An invalid value throws and keeps the current alignment.
				switch ( value )
				{
					case Alignment.Left:
					case Alignment.Center:
					case Alignment.Right:
					case Alignment.Justify:
						_h = value;
						break;

					default:
						throw new ArgumentException( "Left, Center, Right, Justify" );
				}
			}
		}
		/// <summary>
		/// Gets or sets the vertical alignment value.
		/// </summary>
		/// <remarks>The value must be one of the <see cref="Alignment.Top"/>, <see cref="Alignment.Middle"/> or <see cref="Alignment.Bottom"/>.</remarks>
		public Alignment Vertical
		{
			get { return _v; }
			set
			{
				// The sealed check comes first, so no change is possible once the instance is
				// sealed.
				VerifyNotSealed( this );

				switch ( value )
				{
					case Alignment.Top:
					case Alignment.Middle:
					case Alignment.Bottom:
						_v = value;
						break;

					default:
						throw new ArgumentException( "Top, Middle, Bottom" );
				}
			}
		}
	}
}
