/*
 * Stores an X.509 certificate and three descriptive strings (reason, location, contact info)
 * behind the ISignature interface, and each property only reads or replaces its backing field
 * without any checking.
 */
using System.Security.Cryptography.X509Certificates;

namespace Infragistics.Documents.Reports.Report.Preferences.PDF
{
	//  Signature
	//-----------------------------
	internal class Signature : ISignature
	{
		#region Member variables

		private X509Certificate2 _certificate;
		private string _reason;
		private string _location;
		private string _contactInfo;

		#endregion

		#region Properties

		#region Certificate

		/// <summary>
		/// Null is accepted here, and nothing in this class checks the certificate.
		/// </summary>
		public X509Certificate2 Certificate
		{
			get { return _certificate; }
			set { _certificate = value; }
		}

		#endregion Certificate

		#region ContactInfo

		public string ContactInfo
		{
			get { return _contactInfo; }
			set { _contactInfo = value; }
		}

		#endregion ContactInfo

		#region Location

		public string Location
		{
			get { return _location; }
			set { _location = value; }
		}

		#endregion Location

		#region Reason

		public string Reason
		{
			get { return _reason; }
			set { _reason = value; }
		}

		#endregion Reason

		#endregion
	}
}
