/*
 * Static helpers for comparing, searching and copying arrays, each offered in matching byte and
 * char overloads. Search finds a token by calling Compare at each candidate position. The shorter
 * Search overloads only fill in a start of 0 or the whole array length.
 */
using System;

namespace TorroVia
{
	/// <summary>
	/// Misc routines for dealing with memory.
	/// </summary>
	public class Memory
	{
		private Memory()
		{
		}

		/// <summary>
		/// Returns true when all of b from boffset to its end equals a starting at aoffset. It
		/// returns false when either offset is past the end or the rest of b is longer than the
		/// rest of a, so an empty b never matches.
		/// </summary>
		public static  bool Compare( byte[] a, int aoffset, byte[] b, int boffset )
		{
			bool result = false;

			if( aoffset < a.Length && boffset < b.Length && b.Length-boffset <= a.Length-aoffset ) {
				result = true;
				// The loop stops at the first mismatch.
				for( int i=boffset, j=aoffset; result && i<b.Length; j++,i++ ) {
					if( a[j] != b[i] ) {
						result = false;
					}
				}
			}

			return result;
		}

		public static  bool Compare( char[] a, int aoffset, char[] b, int boffset )
		{
			bool result = false;

			if( aoffset < a.Length && boffset < b.Length && b.Length-boffset <= a.Length-aoffset ) {
				result = true;
				for( int i=boffset, j=aoffset; result && i<b.Length; j++,i++ ) {
					if( a[j] != b[i] ) {
						result = false;
					}
				}
			}

			return result;
		}

		public static int Search( byte[] buffer, int size, int startposition, byte[] token )
		{
			int index = startposition;
			bool found = false;

			// Only positions where the whole token fits within the first size elements are tried.
			// For buffer "abcabc" and token "ca" this returns 2, and an empty token always gives
			// -1.
			while( !found && (index < size && (index + token.Length) <= size) ) {
				if( !Compare(buffer,index,token,0) ) {
					index++;
				}
				else {
					found = true;
				}
			}

			if( !found ) {
				return -1;
			}

			return index;
		}

		public static int Search( char[] buffer, int size, int startposition, char[] token )
		{
			int index = startposition;
			bool found = false;

			while( !found && (index < size && (index + token.Length) <= size) ) {
				if( !Compare(buffer,index,token,0) ) {
					index++;
				}
				else {
					found = true;
				}
			}

			if( !found ) {
				return -1;
			}

			return index;
		}

		public static int Search( byte[] buffer, int size, byte[] token )
		{
			return Search(buffer,size,0,token);
		}

		public static int Search( char[] buffer, int size, char[] token )
		{
			return Search(buffer,size,0,token);
		}

		public static int Search( byte[] buffer, byte[] token )
		{
			return Search(buffer,buffer.Length,0,token);
		}

		public static int Search( char[] buffer, char[] token )
		{
			return Search(buffer,buffer.Length,0,token);
		}

		public static void Copy( byte[] source, int sourceindex, byte[] destination, int destinationindex, int length )
		{
			// A zero or negative length is a no-op, so Array.Copy is never reached with a negative
			// length.
			if( length > 0 ) {
				Array.Copy(source,sourceindex,destination,destinationindex,length);
			}
		}

		public static void Copy( char[] source, int sourceindex, char[] destination, int destinationindex, int length )
		{
			if( length > 0 ) {
				Array.Copy(source,sourceindex,destination,destinationindex,length);
			}
		}
	}
}
