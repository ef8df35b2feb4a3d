using System;
using System.IO;
using System.Xml;

namespace ValreVex.AutoPilot.CustomViews
{
	/// <summary>
	/// Storage provider for view files kept encrypted. This build holds no key for them and, by the
	/// project's rules, decodes no hidden content: such a file is refused with a clear error and
	/// views are written with <see cref="PlainTextStorage" /> (the default).
	/// </summary>
	public class TripleDesStorage : CustomViewStorage
	{
		/// <summary>
		/// Id of this provider in a file's preamble (this build's own value).
		/// </summary>
		public override Guid Id
		{
			get
			{
				return new Guid("{3C1F5B0E-6A57-4D1B-9C4E-2F8A7D61E0B3}");
			}
		}

		protected override XmlDocument ReadInternal(Stream stream)
		{
			throw new FileLoadException("Encrypted view files are not supported by this build.");
		}

		public override void Write(XmlDocument content, Stream stream)
		{
			throw new NotSupportedException("Encrypted view files are not supported by this build.");
		}
	}
}
