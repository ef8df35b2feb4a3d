using System.IO;

namespace Infragistics.Documents.Reports.XPS
{
	/// <summary>
	/// A font part of the package: the TrueType program as it came, referenced by the pages
	/// that use it.
	/// </summary>
	internal class Font
	{
		private int _index;
		private int _relationId;
		private byte[] _data;
		private TTF.Font _ttf;

		public Font(int index, int relationId, Stream data)
		{
			_index = index;
			_relationId = relationId;
			MemoryStream copy = new MemoryStream();
			if (data != null)
			{
				data.Position = 0;
				data.CopyTo(copy);
			}
			_data = copy.ToArray();
			_ttf = new TTF.Font(new MemoryStream(_data));
		}

		public string InternalName
		{
			get { return (_ttf.Name ?? ("Font" + _index)).Replace(" ", string.Empty); }
		}

		internal TTF.Font TrueType
		{
			get { return _ttf; }
		}

		/// <summary>
		/// The part name in the package, or the name relative to a page.
		/// </summary>
		public string ResourceName(bool relative)
		{
			string name = "Resources/Fonts/" + _index.ToString() + ".ttf";
			return relative ? "../" + name : "Documents/1/" + name;
		}

		public string RelationId()
		{
			return "rId" + _relationId.ToString();
		}

		public Stream GetData()
		{
			return new MemoryStream(_data);
		}
	}
}
