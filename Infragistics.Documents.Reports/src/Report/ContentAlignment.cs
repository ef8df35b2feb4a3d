namespace Infragistics.Documents.Reports.Report
{
	/// <summary>
	/// Defines the alignment which is applied to the inner items of a <see cref="Container"/>
	/// (further alignment discription see <see cref="Alignment"/>).
	/// </summary>
	public class ContentAlignment : SealableBase
	{
// ----------------------------------------- FIELDS -----------------------------------------

		private Alignment _h;
		private Alignment _v;

// ----------------------------------------- CONSTANTS -----------------------------------------

		private static ContentAlignment _alignmentLeft    = new ContentAlignment(Alignment.Left);
		private static ContentAlignment _alignmentCenter  = new ContentAlignment(Alignment.Center);
		private static ContentAlignment _alignmentRight   = new ContentAlignment(Alignment.Right);
		private static ContentAlignment _alignmentJustify = new ContentAlignment(Alignment.Justify);

// ----------------------------------------- CONSTRUCTORS -----------------------------------------

		// The predefined instances are shared by every caller, so they are sealed: a change goes
		// through a new instance instead of altering the alignment of every other user.
		static ContentAlignment()
		{
			_alignmentLeft.Seal();
			_alignmentCenter.Seal();
			_alignmentRight.Seal();
			_alignmentJustify.Seal();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ContentAlignment"/> class with default alignment.
		/// </summary>
		public ContentAlignment() : this(Alignment.Left, Alignment.Top)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ContentAlignment"/> class with alignment.
		/// If alignment equals <b>Alignment.Top</b>, <b>Alignment.Middle</b> or <b>Alignment.Bottom</b>
		/// it is associated with a vertical alignment. Else it is associated with horizontal alignment.
		/// </summary>
		/// <param name="alignment">The alignment</param>
		public ContentAlignment(Alignment alignment)
		{
			// An alignment value outside these cases throws no error and leaves both fields at the
			// enum's default value.
			switch (alignment)
			{
				case Alignment.Left:
				case Alignment.Center:
				case Alignment.Right:
				case Alignment.Justify:
					_h = alignment;
					// A horizontal-only alignment keeps the vertical alignment at Top.
					_v = Alignment.Top;
					break;
				case Alignment.Top:
				case Alignment.Middle:
				case Alignment.Bottom:
					// A vertical-only alignment keeps the horizontal alignment at Left.
					_h = Alignment.Left;
					_v = alignment;
					break;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ContentAlignment"/> class with horizontal and vertical alignment.
		/// </summary>
		/// <exception cref="ArgumentException">"Left, Center, Right, Justify" or/and "Top, Middle, Bottom, Justify" exception or both.</exception>
		public ContentAlignment(Alignment h, Alignment v)
		{
			switch (h)
			{
				case Alignment.Left:
				case Alignment.Center:
				case Alignment.Right:
				case Alignment.Justify:
					_h = h;
					break;
				default:
					throw new System.ArgumentException("Left, Center, Right, Justify", "h");
			}

			switch (v)
			{
				// Justify is the only value accepted for both axes.
				case Alignment.Justify:
				case Alignment.Top:
				case Alignment.Middle:
				case Alignment.Bottom:
					_v = v;
					break;
				default:
					throw new System.ArgumentException("Top, Middle, Bottom, Justify", "v");
			}
		}

// ----------------------------------------- PROPERTIES -----------------------------------------

		/// <summary>
		/// Gets the predefined <see cref="ContentAlignment"/> with center alignment instance.
		/// </summary>
		public static ContentAlignment Center
		{
			get { return _alignmentCenter; }
		}

		/// <summary>
		/// Gets the predefined <see cref="ContentAlignment"/> with justify alignment instance.
		/// </summary>
		public static ContentAlignment Justify
		{
			get { return _alignmentJustify; }
		}

		/// <summary>
		/// Gets the predefined <see cref="ContentAlignment"/> with left alignment instance.
		/// </summary>
		public static ContentAlignment Left
		{
			get { return _alignmentLeft; }
		}

		/// <summary>
		/// Gets the predefined <see cref="ContentAlignment"/> with right alignment instance.
		/// </summary>
		public static ContentAlignment Right
		{
			get { return _alignmentRight; }
		}

		/// <summary>
		/// Gets or sets the horizontal alignment.
		/// </summary>
		/// <exception cref="ArgumentException">Horizontal alignment must be
		/// <b>Left</b>, <b>Center</b>, <b>Right</b> or <b>Justify</b>.</exception>
		public Alignment Horizontal
		{
			get { return _h; }
			set
			{
				// The value can only be set while the instance is not sealed.
				VerifyNotSealed(this);
				switch (value)
				{
					case Alignment.Left:
					case Alignment.Center:
					case Alignment.Right:
					case Alignment.Justify:
						_h = value;
						break;
					default:
						throw new System.ArgumentException("Left, Center, Right, Justify");
				}
			}
		}

		/// <summary>
		/// Gets or sets the vertical alignment.
		/// </summary>
		/// <exception cref="ArgumentException">Vertical alignment must be
		/// <b>Top</b>, <b>Middle</b>, <b>Bottom</b> or <b>Justify</b>.</exception>
		public Alignment Vertical
		{
			get { return _v; }
			set
			{
				VerifyNotSealed(this);
				switch (value)
				{
					case Alignment.Justify:
					case Alignment.Top:
					case Alignment.Middle:
					case Alignment.Bottom:
						_v = value;
						break;
					default:
						throw new System.ArgumentException("Top, Middle, Bottom, Justify");
				}
			}
		}
	}
}
