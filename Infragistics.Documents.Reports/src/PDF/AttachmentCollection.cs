/*
 * A list of Attachment objects with no members beyond those of List<Attachment>.
 */
using System.Collections.Generic;
namespace Infragistics.Documents.Reports.PDF
{
    class AttachmentCollection : List<Attachment>
    {
    } // class AttachmentCollection
} // namespace
