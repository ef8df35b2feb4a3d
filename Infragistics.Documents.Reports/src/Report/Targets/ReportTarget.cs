/*
 * Pairs a name and a caption, both fixed at construction, with a Destination created empty in the
 * constructor. The Destination property returns that same instance, so callers can set its page
 * and y through it.
 */
namespace Infragistics.Documents.Reports.Report.Targets
{
    using Infragistics.Documents.Reports.Report.Projection;

    /// <exclude/>
	internal class ReportTarget
	{
		private string _name      = null;
		private string _caption   = null;

		private Destination _destination = null;

		public ReportTarget( string name, string caption )
		{
			_name    = name;
			_caption = caption;

			_destination = new Destination();
		}

		public string Caption
		{
			get { return _caption; }
		}

		public Destination Destination
		{
			get { return _destination; }
		}

		public string Name
		{
			get { return _name; }
		}
	}
}
