using System.Collections.Generic;
using Infragistics.Documents.Reports.Report.Flow;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.Tree;

namespace Infragistics.Documents.Reports.Report.Collectors
{
	/// <summary>
	/// Every pattern the report's elements keep, by kind, numbered from 1 within its kind.
	/// </summary>
	internal class PatternCollector : ObjectCollector
	{
		private Dictionary<object, int> _ids = new Dictionary<object, int>();
		private List<TextPattern> _textPatterns = new List<TextPattern>();
		private List<TablePattern> _tablePatterns = new List<TablePattern>();
		private List<GridPattern> _gridPatterns = new List<GridPattern>();
		private List<FlowPattern> _flowPatterns = new List<FlowPattern>();
		private List<ListPattern> _listPatterns = new List<ListPattern>();
		private List<TreePattern> _treePatterns = new List<TreePattern>();

		public List<TextPattern> TextPatterns { get { return _textPatterns; } }
		public List<TablePattern> TablePatterns { get { return _tablePatterns; } }
		public List<GridPattern> GridPatterns { get { return _gridPatterns; } }
		public List<FlowPattern> FlowPatterns { get { return _flowPatterns; } }
		public List<ListPattern> ListPatterns { get { return _listPatterns; } }
		public List<TreePattern> TreePatterns { get { return _treePatterns; } }

		public int GetId(object pattern)
		{
			int id;
			return pattern != null && _ids.TryGetValue(pattern, out id) ? id : -1;
		}

		protected override void Found(object value)
		{
			if (value == null || _ids.ContainsKey(value))
				return;
			if (value is TextPattern) Add(_textPatterns, (TextPattern)value);
			else if (value is TablePattern) Add(_tablePatterns, (TablePattern)value);
			else if (value is GridPattern) Add(_gridPatterns, (GridPattern)value);
			else if (value is FlowPattern) Add(_flowPatterns, (FlowPattern)value);
			else if (value is ListPattern) Add(_listPatterns, (ListPattern)value);
			else if (value is TreePattern) Add(_treePatterns, (TreePattern)value);
		}

		private void Add<T>(List<T> list, T pattern)
		{
			list.Add(pattern);
			_ids.Add(pattern, list.Count);
		}
	}
}
