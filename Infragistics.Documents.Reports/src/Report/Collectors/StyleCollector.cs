using System.Collections.Generic;
using Infragistics.Documents.Reports.Report.Text;

namespace Infragistics.Documents.Reports.Report.Collectors
{
	/// <summary>
	/// Every text style the report uses, numbered from 1 in the order first met; styles are
	/// always written in the table and referred to by number.
	/// </summary>
	internal class StyleCollector : ObjectCollector
	{
		private List<Style> _styles = new List<Style>();
		private Dictionary<Style, int> _ids = new Dictionary<Style, int>();

		public List<Style> Styles
		{
			get { return _styles; }
		}

		public int GetId(Style style)
		{
			int id;
			return style != null && _ids.TryGetValue(style, out id) ? id : -1;
		}

		protected override void Found(object value)
		{
			Style style = value as Style;
			if (style == null || _ids.ContainsKey(style))
				return;
			_styles.Add(style);
			_ids.Add(style, _styles.Count);
		}
	}
}
