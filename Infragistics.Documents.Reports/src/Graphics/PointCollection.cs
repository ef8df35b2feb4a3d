using System;
using System.Collections.Generic;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.Graphics
{
	/// <summary>
	/// Represents a collection of Point objects.
	/// </summary>
	public class PointCollection : List< Point >
	{
		/// <summary>
		/// Adds X and Y coordinates as a point to the collection.
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		public void Add( float x, float y )
		{
			base.Add( new Point( x, y ) );
		}

		/// <summary>
		/// Adds X and Y coordinates as a point to the collection at target index.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="x"></param>
		/// <param name="y"></param>
		public void Insert( int index, float x, float y )
		{
			base.Insert( index, new Point( x, y ) );
		}

		internal static PointCollection Parse( string data )
		{
			// Null or empty text returns null, not an empty collection.
			if ( data == null || data.Length == 0 )
				return null;

			CharBuffer buffer = new CharBuffer( );
			List< float > nativePoints = new List<float>( );

			char last = '\0';

			// Go through each character
			foreach ( char c in data )
			{
				// Digits, '.', an exponent marker and its sign build a number. A '-' otherwise ends
				// the current number and starts the next one. Every other character, including ',',
				// ends the current number and is then dropped.
				bool afterExponent = ( last == 'e' || last == 'E' ) && buffer.Count > 0;
				if ( char.IsDigit( c ) || c == '.'
					|| ( ( c == 'e' || c == 'E' ) && buffer.Count > 0 )
					|| ( ( c == '-' || c == '+' ) && afterExponent ) )
					buffer.Add( c );
				else
				{
					// If we have any data in the buffer, then convert it into a point
					if ( buffer.Count > 0 )
					{
						if ( buffer.ToString( ) != "-" )
							nativePoints.Add( Convert.ToSingle( buffer.ToString( ),
										Infragistics.Documents.Reports.Utils.Converter.NumberFormatInfo ) );

						buffer.Clear( );
					}

					if ( c == '-' )
						buffer.Add( c );
				}

				last = c;
			}

			// Add any last points
			if ( buffer.Count > 0 && buffer.ToString( ) != "-" )
				nativePoints.Add( Convert.ToSingle( buffer.ToString( ),
								Infragistics.Documents.Reports.Utils.Converter.NumberFormatInfo ) );

			PointCollection points = new PointCollection( );

			// Create the points
			int i = 0;
			// A trailing odd number is dropped, so only whole x,y pairs are kept. For example, 5
			// numbers give 2 points.
			int count = nativePoints.Count / 2 * 2;

			// The first i++ is evaluated before the second, so they give x and then y.
			while ( i < count )
				points.Add( new Point( nativePoints[ i++ ], nativePoints[ i++ ] ) );

			return points;
		}
	}
}
