using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Report.Attachments
{
	/// <summary>
	/// List of Attachment objects.
	/// </summary>
	internal class AttachmentCollection : List<Infragistics.Documents.Reports.Report.Attachments.Attachment>
	{
	}
}
