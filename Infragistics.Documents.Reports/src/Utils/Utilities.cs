using System;

namespace Infragistics.Documents.Reports.Utils
{
	/// <summary>
	/// Small helpers shared by the graphics objects and the text model.
	/// </summary>
	internal static class Utilities
	{
		/// <summary>
		/// The object a weak reference still holds, or null when there is none or it was collected.
		/// </summary>
		public static object GetWeakReferenceTarget(WeakReference reference)
		{
			if (reference == null)
				return null;
			try
			{
				return reference.Target;
			}
			catch (InvalidOperationException)
			{
				return null;
			}
		}

		/// <summary>
		/// The characters of the text, with a surrogate that has no partner replaced by U+FFFD so
		/// every character can be measured and encoded on its own.
		/// </summary>
		public static char[] GetUnicodeSafeCharArray(string text)
		{
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				if (char.IsHighSurrogate(chars[i]))
				{
					if (i + 1 < chars.Length && char.IsLowSurrogate(chars[i + 1]))
						i++;
					else
						chars[i] = '\uFFFD';
				}
				else if (char.IsLowSurrogate(chars[i]))
				{
					chars[i] = '\uFFFD';
				}
			}
			return chars;
		}
	}
}
