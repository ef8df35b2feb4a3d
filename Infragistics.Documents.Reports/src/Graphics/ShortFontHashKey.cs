/*
 * Hash key over a font's name and style only, produced by Font.GetShortHashKey, so fonts differing
 * only in size compare equal. Equals needs both parts to match and GetHashCode XORs them, and a
 * null name is refused so hashing cannot fail on it.
 */
#region Using directives

using System;

#endregion

namespace Infragistics.Documents.Reports.Graphics
{
	internal class ShortFontHashKey
	{
		private string _name;
		private FontStyle _style;

		public ShortFontHashKey( string name, FontStyle style )
		{
			if ( name == null )
				throw new ArgumentNullException( "name" );

			_name = name;
			_style = style;
		}

		public string Name
		{
			get
			{
				return _name;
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

			if ( key is ShortFontHashKey )
			{
				ShortFontHashKey oKey = ( ShortFontHashKey ) key;

				if ( _name == oKey.Name && _style == oKey.Style )
				{
					return true;
				}
			}

			return false;
		}

		public override int GetHashCode( )
		{
			return _name.GetHashCode( ) ^ _style.GetHashCode( );
		}
	}
}
