/*
 * Serves as the base for report rows. Each row takes its Timestamp from a data row's UTCDateTime
 * column, formats it through its report, and draws itself, returning the height it used. Rows sort
 * by timestamp, reversed when the report asks for descending order. Rows with equal times then
 * sort by the ReportRowSortOrder value on their class, lowest first, where the base's
 * Int32.MaxValue puts classes without their own value last. Equality and the hash code use
 * Timestamp alone.
 */
using System;
using System.Data;
using System.Drawing;

namespace ValreVex.AutoPilot.Reports
{
    [ReportRowSortOrder(Int32.MaxValue)]
    public abstract class ReportRowBase : IReportRow, IComparable<IReportRow>
    {
        /// <summary>
        /// Draws the row at x and y within maxWidth and returns the vertical space it took;
        /// ReportPrinter adds that to its running y.
        /// </summary>
        public abstract double Draw(ReportGraphics g, Font font, double x, double y, double maxWidth, double rowHeight);

        public IReport MyReport { get; set; }
        public DateTime Timestamp { get; set; }
        public string TimestampString { get { return MyReport.FormatTimestamp(Timestamp); } }

        protected ReportRowBase(IReport myReport, DataRow row)
        {
            if (row == null)
                throw new ArgumentNullException("row");

            MyReport = myReport;
            // The column must hold a DateTime; any other value, DBNull included, throws on this
            // cast.
            Timestamp = (DateTime)row["UTCDateTime"];
            Timestamp = DateTime.SpecifyKind(Timestamp, DateTimeKind.Local);
            Timestamp = Timestamp.ToLocalTime();
        }

        public virtual int CompareTo(IReportRow other)
        {
            if (other == null)
                return 1;

            int result = Timestamp.CompareTo(other.Timestamp);
            if (MyReport.SortOrder ==  ReportSortOrder.Descending)
            {
                result = -result;
            }
            
            if (result == 0)
            {
                // With inherit set to true, a subclass without its own attribute takes its base's
                // value, and since only one attribute is allowed per class, only the nearest one
                // is returned. Example: a VirtualStatusLogRow (2) and a VirtualStatusChangeRow (5)
                // with the same time compare as 2 against 5, so the log row sorts first. This
                // tie-break is not reversed for descending order.
                object[] objs = GetType().GetCustomAttributes(typeof(ReportRowSortOrderAttribute), true);
                object[] objs2 = other.GetType().GetCustomAttributes(typeof(ReportRowSortOrderAttribute), true);
                Int32 myValue = Int32.MaxValue;
                Int32 otherValue = Int32.MaxValue;
                if (objs.Length > 0)
                {
                    myValue = ((ReportRowSortOrderAttribute)objs[0]).Order;
                }
                if (objs2.Length > 0)
                {
                    otherValue = ((ReportRowSortOrderAttribute)objs2[0]).Order;
                }
                result = myValue.CompareTo(otherValue);
            }

            return result;
        }

        public override bool Equals(Object obj)
        {
            // If parameter is null return false.
            ReportRowBase other = obj as ReportRowBase;
            if (other != null)
            {
                // Return true if the fields match:
                return Timestamp.Equals(other.Timestamp);
            }
            return false;
        }

        public override int GetHashCode()
        {
            return Timestamp.GetHashCode();
        }

        public static bool operator == (ReportRowBase a, ReportRowBase b)
        {
            // If both are null, or both are same instance, return true.
            if (System.Object.ReferenceEquals(a, b))
            {
                return true;
            }

            // If one is null, but not both, return false.
            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }

            return a.Equals(b);
        }

        public static bool operator != (ReportRowBase a, ReportRowBase b)
        {
            return !(a == b);
        }

        public static bool operator < (ReportRowBase a, ReportRowBase b)
        {
            if (a == null)
                return true;

            return (a.CompareTo(b) < 0);
        }

        public static bool operator > (ReportRowBase a, ReportRowBase b)
        {
            if (a == null)
                return false;

            return (a.CompareTo(b) > 0);
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ReportRowSortOrderAttribute : Attribute
    {
        /// <summary>
        /// A lower order puts rows of the class earlier among rows with equal timestamps.
        /// </summary>
        public ReportRowSortOrderAttribute(Int32 order)
        {
            Order = order;
        }
        public Int32 Order { get; private set; }
    }
}
