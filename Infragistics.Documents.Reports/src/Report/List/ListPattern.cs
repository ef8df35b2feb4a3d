/*
 * Holds a set of list defaults (bullets, start number, item interval, borders, margins, paddings
 * and background) and copies them onto a list through Apply. List.ApplyPattern stores the pattern
 * and calls Apply on itself, so the list takes whatever values the pattern holds at that moment.
 */
using System;

namespace Infragistics.Documents.Reports.Report.List
{
	/// <summary>
	/// Contains initial parameters for any newly created list.
	/// </summary>
	public class ListPattern
	{
		private Bullets _bullets;
		private int _startNumber;
		private float _interval;

		private Borders _borders;
		private Margins _margins;
		private Paddings _paddings;
		private Background _background;

		//----------------------------------------------------------------------------------------------------

		public ListPattern()
		{
			// These match the defaults set in the List constructor: start number 1 and an interval
			// of 5 between items.
			_bullets = new Bullets();
			_startNumber = 1;
			_interval = 5;

			_borders = new Borders();
		}

		//----------------------------------------------------------------------------------------------------

		public Background Background
		{
			get
			{
				// The background is created on first read, so reading the property never yields
				// null, while the setter rejects null outright.
				if (_background == null)
				{
					_background = new Background();
				}

				return _background;
			}

			set
			{
				if (value == null)
				{
					throw new ArgumentNullException();
				}

				_background = value;
			}
		}

		public Borders Borders
		{
			get
			{
				return _borders;
			}

			set
			{
				if (value == null)
				{
					throw new ArgumentNullException();
				}

				_borders = value;
			}
		}

		public Bullets Bullets
		{
			get
			{
				return _bullets;
			}

			set
			{
				if (value == null)
				{
					throw new ArgumentNullException();
				}

				_bullets = value;
			}
		}

		public float Interval
		{
			get
			{
				return _interval;
			}

			set
			{
				_interval = value;
			}
		}

		public Paddings Paddings
		{
			get
			{
				// Paddings, like Margins below, is created on first read, but unlike Borders,
				// Bullets and Background its setter accepts null.
				if (_paddings == null)
				{
					_paddings = new Paddings();
				}

				return _paddings;
			}

			set
			{
				_paddings = value;
			}
		}

		public Margins Margins
		{
			get
			{
				if (_margins == null)
				{
					_margins = new Margins();
				}

				return _margins;
			}

			set
			{
				_margins = value;
			}
		}

		public int StartNumber
		{
			get
			{
				return _startNumber;
			}

			set
			{
				_startNumber = value;
			}
		}

		//----------------------------------------------------------------------------------------------------

		public void Apply(IList list)
		{
			if (list == null)
			{
				throw new ArgumentNullException("list");
			}

			// Apply reads the fields, not the lazy properties, so margins, paddings or a
			// background that were never read or set reach the list as null.
			list.Bullets = _bullets;
			list.StartNumber = _startNumber;
			list.Interval = _interval;

			list.Borders = _borders;
			list.Margins = _margins;
			list.Paddings = _paddings;

			list.Background = _background;
		}
	}
}
