using System;

namespace Infragistics.Documents.Reports.Graphics
{
	/// <summary>
	/// Progress of a publish: how many steps are done out of the total.
	/// </summary>
	public class PublishProgressEventArgs : EventArgs
	{
		private double _current;
		private double _total;

		public PublishProgressEventArgs(double current, double total)
		{
			_current = current;
			_total = total;
		}

		public double Current
		{
			get { return _current; }
		}

		public double Total
		{
			get { return _total; }
		}
	}
}
