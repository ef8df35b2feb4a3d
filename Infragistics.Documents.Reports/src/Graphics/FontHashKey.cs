/*
 * Immutable value key over a font's name, size and style for use in hash tables; the constructor
 * applies the same null and positive-size checks as Font. Equals needs all three to match, with
 * size compared exactly as a float, and GetHashCode XORs the three parts so equal keys hash alike.
 */
#region Using directives

using System;

#endregion

namespace Infragistics.Documents.Reports.Graphics
{
	public class FontHashKey
	{
		private string _name;
		private float _size;
		private FontStyle _style;

		public FontHashKey( string name, float size, FontStyle style )
		{
			if ( name == null )
				throw new ArgumentNullException( "name" );
			if ( size <= 0 )
				throw new ArgumentOutOfRangeException( "size", "(0.0, ...]" );

			_name = name;
			_size = size;
			_style = style;
		}

		public string Name
		{
			get
			{
				return _name;
			}
		}

		public float Size
		{
			get
			{
				return _size;
			}
		}

		public FontStyle Style
		{
			get
			{
				return _style;
			}
		}

		public override bool Equals( object key )
		{
			if ( key == null )
				return false;

			if ( key == this )
				return true;

			if ( key is FontHashKey )
			{
				FontHashKey oKey = ( FontHashKey ) key;

				if ( _name == oKey.Name && _size == oKey.Size && _style == oKey.Style )
				{
					return true;
				}
			}

			return false;
		}

		public override int GetHashCode( )
		{
			return _name.GetHashCode( ) ^ _size.GetHashCode( ) ^ _style.GetHashCode( );
		}
	}
}
