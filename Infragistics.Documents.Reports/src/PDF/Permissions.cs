/*
 * Holds the document access flags for adding, copying, modifying and printing. All four start
 * allowed.
 */
namespace Infragistics.Documents.Reports.PDF
{
	internal class Permissions : IPermissions
	{
		private bool _add;
		private bool _copy;
		private bool _modify;
		private bool _print;

		#region Constructor

		public Permissions():
			base()
		{
			_add		= true;
			_copy		= true;
			_modify	= true;
			_print	= true;
		}
		
		#endregion

		#region Properties

		public bool Add
		{
			get { return _add; }
			set { _add = value; }
		}

		public bool Copy
		{
			get { return _copy; }
			set { _copy = value; }
		}

		public bool IsRestricted
		{
			get
			{
				// Returns true as soon as any one of the four flags is denied.
				if (!_add || !_copy || !_modify || !_print)
					return true;

				return false;
			}
		}

		public bool Modify
		{
			get { return _modify; }
			set { _modify = value; }
		}

		public bool Print
		{
			get { return _print; }
			set { _print = value; }
		}

		#endregion
	}
}
