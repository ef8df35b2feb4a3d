/*
 * Wraps System.Text.Encoding behind static helpers for reading an encoding's code page, getting
 * ASCII, and looking up an encoding by code page.
 */
using System.Text;

namespace Infragistics.Documents.Reports.Utils
{
	using System.Security;

	internal static class EncodingProxy
	{
		internal static int CodePage(Encoding en)
		{
			return en.CodePage;
		}

		internal static Encoding ASCII
		{
			get
			{
				return Encoding.ASCII;
			}
		}

		internal static Encoding GetEncoding(int codePage)
		{
			return Encoding.GetEncoding(codePage);
		}
	}
}
