/*
 * Mutable record for one laid-out line. It owns a list of units and a list of targets, plus values
 * that outside code reads and writes freely: indent, active width and count, wrap flag and last
 * tab index.
 */
namespace Infragistics.Documents.Reports.Report.Text.Blocks
{
    internal class Line : Block
    {
        private UnitCollection _units;
        private TargetCollection _targets;
        private float _indent;
        private float _activeWidth;
        private int _activeCount;
        private bool _wrapped;
        private int _lastTabIndex;

        public Line()
        {
            // Both lists are created here and exposed get-only, so callers fill them but can never
            // replace them.
            _units = new UnitCollection();
            _targets = new TargetCollection();
            // Starts at -1, outside any valid index into Units, rather than at 0.
            _lastTabIndex = -1;
        }

        public int ActiveCount
        {
            get { return _activeCount; }
            set { _activeCount = value; }
        }
        public float ActiveWidth
        {
            get { return _activeWidth; }
            set { _activeWidth = value; }
        }
        public float Indent
        {
            get { return _indent; }
            set { _indent = value; }
        }
        public int LastTabIndex
        {
            get { return _lastTabIndex; }
            set { _lastTabIndex = value; }
        }
        public TargetCollection Targets
        {
            get { return _targets; }
        }
        public UnitCollection Units
        {
            get { return _units; }
        }
        /// <summary>
        /// False until someone sets it; the constructor leaves it at the default.
        /// </summary>
        public bool Wrapped
        {
            get { return _wrapped; }
            set { _wrapped = value; }
        }
    }
}
