using System;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;

namespace Infragistics.Documents.Reports.Report.Tree
{
	/// <summary>
	/// A tree of captioned nodes under one root. The root node lays the tree out, drawing the
	/// connecting lines, and breaks it across pages node by node.
	/// </summary>
	internal class Tree : DecoratedBlock, ITree
	{
		private Node _root;
		private TreePattern _pattern;
		private bool _keepSolid;
		private object _parent;

		public Tree(Report report) : base(report)
		{
			_root = new Node(report, this);
			_root.InitializeParent(this);
		}

		public INode Root
		{
			get { return _root; }
		}

		public TreePattern Pattern
		{
			get { return _pattern; }
		}

		public bool KeepSolid
		{
			get { return _keepSolid; }
			set { _keepSolid = value; }
		}

		/// <summary>
		/// Takes the pattern's decoration and node styling now, and keeps the pattern so nodes
		/// added later are styled by it too.
		/// </summary>
		public void ApplyPattern(TreePattern pattern)
		{
			if (pattern == null)
				throw new ArgumentNullException("pattern");
			_pattern = pattern;
			pattern.Apply(this);
		}

		public void InitializeParent(object parent)
		{
			if (parent == null)
				throw new ArgumentNullException("parent");
			_parent = parent;
		}

		public override Bounds GetBounds(Composition composition, IGraphics graphics)
		{
			Bounds bounds = _root.GetBounds(composition, graphics);
			float pad = MarginsResolved.Left + MarginsResolved.Right;
			if (_paddings != null)
				pad += _paddings.Left + _paddings.Right;
			return new Bounds(bounds.Min + pad, bounds.Max + pad);
		}

		public override MeasureResult Measure(Composition composition, IGraphics graphics, MeasureMode mode)
		{
			if (_state == MeasureState.End)
				return MeasureResult.Ok;

			MeasureResult result = _root.Measure(composition, graphics, mode);
			if (result == MeasureResult.Ok)
				_state = MeasureState.End;
			return result;
		}

		public override void Reset()
		{
			_root.Reset();
			base.Reset();
		}

		public override void Process(Visitor visitor)
		{
			visitor.Process(this);
			_root.Process(visitor);
			visitor.Exit(this);
		}

		public override ElementType Type
		{
			get { return ElementType.Tree; }
		}
	}
}
