namespace Infragistics.Documents.Reports.Report.Text
{
	/// <summary>
	/// The face, size and colour in force before a font tag of HTML text; the end tag brings
	/// them back.
	/// </summary>
	internal class FontState
	{
		private string _name;
		private float _size;
		private Graphics.Color _color;

		public FontState(string name, float size, Graphics.Color color)
		{
			_name = name;
			_size = size;
			_color = color;
		}

		public string Name
		{
			get { return _name; }
		}

		public float Size
		{
			get { return _size; }
		}

		public Graphics.Color Color
		{
			get { return _color; }
		}
	}
}
