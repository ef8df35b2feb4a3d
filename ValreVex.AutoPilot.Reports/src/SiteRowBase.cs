/*
 * Serves as the base for rows tied to a site. It reads the network name and unit id from the data
 * row and looks up the display name through the report on every access. Rows that tie on time and
 * row-type order then sort by ascending site id.
 */
using System;
using System.Data;

namespace ValreVex.AutoPilot.Reports
{
    public abstract class SiteRowBase : ReportRowBase
    {
        public string NetworkName { get; set; }
        public int SiteId { get; set; }
        protected string SiteName { get { return MyReport.GetSiteName(NetworkName, SiteId); } }

        protected SiteRowBase(IReport myReport, DataRow row) : base(myReport, row)
        {
            if (row == null)
                throw new ArgumentNullException("row");

            NetworkName = (string)row["NetworkName"];
            // Convert.ChangeType lets the UnitID column hold any numeric type that converts to
            // int.
            SiteId = (int)Convert.ChangeType(row["UnitID"], typeof(int));
        }

        public override int CompareTo(IReportRow other)
        {
            int result = base.CompareTo(other);
            if (result == 0)
            {
                SiteRowBase otherRow = other as SiteRowBase;
                if (otherRow != null)
                {
                    result = SiteId.CompareTo(otherRow.SiteId);
                }
            }
            return result;
        }
    }
}
