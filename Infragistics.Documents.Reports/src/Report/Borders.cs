/*
 * Holds the four side borders and the corner settings of a box, and every setter refuses changes
 * once the object is sealed. Side getters create an empty Border on first read, so reading a side
 * also makes its Has property report true. Sealing also seals the corners, which the
 * sealed-members check requires.
 */
using System;
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report
{	
	public class Borders : SealableBase
	{
		#region Members

		private Border _left;
		private Border _right;
		private Border _top;
		private Border _bottom;
		private Corners _corners;

		#endregion // Members

		#region Constructor
		
		public Borders()
		{
		}

		public Borders( Pen pen )
		{
			// All four sides end up sharing one Border instance.
			this.All = new Border( pen );
		}

		public Borders( Pen pen, float radius )
			:
			this( pen )
		{
			// Runs after the chained constructor has set all four sides from the pen, then adds
			// corners of the given radius drawn with the same pen.
			_corners = new Corners( pen, radius );
		}

		public Borders( Pen h, Pen v )
		{
			// A null pen leaves that pair of sides unset, so their Has properties stay false until
			// a getter creates them.
			if ( h != null )
				this.Horizontal = new Border( h );

			if ( v != null )
				this.Vertical = new Border( v );
		}

		public Borders( Pen left, Pen right, Pen top, Pen bottom )
		{
			_left   = new Border( left );
			_right  = new Border( right );
			_top    = new Border( top );
			_bottom = new Border( bottom );
		}

		#endregion // Constructor

		#region Public Properties

		public Border All
		{
			set
			{
				SealableBase.VerifyNotSealed( this );
				if ( value == null )
					throw new ArgumentNullException();

				_left   = value;
				_right  = value;
				_top    = value;
				_bottom = value;
			}
		}

		public Border Bottom
		{
			get
			{
				if ( _bottom == null )
					_bottom = new Border();

				return _bottom;
			}

			set
			{
				SealableBase.VerifyNotSealed( this );
				if ( value == null )
					throw new ArgumentNullException();

				_bottom = value;
			}
		}

		public Corners Corners
		{
			get
			{
				if ( _corners == null )
					_corners = new Corners();

				return _corners;
			}

			set
			{
				SealableBase.VerifyNotSealed( this );

				_corners = value;
			}
		}

		public bool HasAll
		{
			get
			{
				// True only when each side has been set or read at least once, since reading a
				// side creates it.
				return this.HasBottom && this.HasLeft && this.HasRight && this.HasTop;
			}
		}

		public bool HasBottom
		{
			get
			{
				return _bottom != null;
			}
		}

		public bool HasLeft
		{
			get
			{
				return _left != null;
			}
		}

		public bool HasRight
		{
			get
			{
				return _right != null;
			}
		}

		public bool HasTop
		{
			get
			{
				return _top != null;
			}
		}

		public Border Horizontal
		{
			set
			{
				SealableBase.VerifyNotSealed( this );

				// Unlike All, a null value is accepted and clears both sides.
				_left  = value;
				_right = value;
			}
		}

		public Border Left
		{
			get
			{
				if ( _left == null )
					_left = new Border();

				return _left;
			}

			set
			{
				SealableBase.VerifyNotSealed( this );

				_left = value;
			}
		}

		public Border Right
		{
			get
			{
				if ( _right == null )
					_right = new Border();

				return _right;
			}

			set
			{
				SealableBase.VerifyNotSealed( this );

				_right = value;
			}
		}

		public Border Top
		{
			get
			{
				if ( _top == null )
					_top = new Border();

				return _top;
			}

			set
			{
				SealableBase.VerifyNotSealed( this );

				_top = value;
			}
		}

		public Border Vertical
		{
			set
			{
				SealableBase.VerifyNotSealed( this );

				_top    = value;
				_bottom = value;
			}
		}

		#endregion // Public Properties

		#region Internal Methods

		public override void Seal()
		{
			base.Seal();
			// Reading Corners creates an empty Corners first if none exists, so there is always
			// one to seal.
			this.Corners.Seal();
		}

		internal override bool VerifyMembersSealed()
		{
			// Having no corners at all counts as sealed.
			return _corners == null || _corners.IsSealed;
		}

		#endregion // Internal Methods
    }
}
