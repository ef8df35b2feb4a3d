/*
 * A report channel with a sort position, ordered by position, then site id, then channel number,
 * with equality and hashing over position, site, network and channel number.
 */
using ValreVex.RemoteControls.ObjectModel;


namespace ValreVex.AutoPilot.Reports
{
    public class OrderedReportChannel : ReportChannel, System.IComparable<OrderedReportChannel>
    {
        public int Position { get; set; }


        public OrderedReportChannel(IChannel channel, int position)
            : base(channel)
        {
            Position = position;
        }


        /// <summary>
        /// Position int.MaxValue puts channels created without a position after every channel with
        /// a smaller position when sorted ascending.
        /// </summary>
        public OrderedReportChannel() : base()
        {
            Position = int.MaxValue;
        }


        #region -- IComparable<OrderedReportChannel> Methods --

        /// <summary>
        /// Any instance sorts after null. Example: positions 2 and 5 give a negative result, so the
        /// first sorts first; with equal positions SiteId and then ChannelNumber decide.
        /// </summary>
        public int CompareTo(OrderedReportChannel other)
        {
            if (other == null)
                return 1;

            int result = Position.CompareTo(other.Position);
            if (result == 0)
                result = SiteId.CompareTo(other.SiteId);
            if (result == 0)
                result = ChannelNumber.CompareTo(other.ChannelNumber);

            return result;
        }

        #endregion


        #region -- Equality and comparison operators --

        /// <summary>
        /// NetworkName is compared here but not in CompareTo, so channels on different networks can
        /// compare as 0 while not being equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            OrderedReportChannel item = obj as OrderedReportChannel;
            return item != null &&
                SiteId == item.SiteId &&
                Position == item.Position &&
                NetworkName == item.NetworkName &&
                ChannelNumber == item.ChannelNumber;
        }


        /// <summary>
        /// Hashes the same four fields that Equals compares, so equal channels get equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            return SiteId ^ NetworkName.GetHashCode() ^ Position ^ ChannelNumber;
        }


        public static bool operator ==(OrderedReportChannel a, OrderedReportChannel b)
        {
            if (System.Object.ReferenceEquals(a, b))
                return true;

            if (((object)a == null) || ((object)b == null))
                return false;

            return a.Equals(b);
        }


        public static bool operator !=(OrderedReportChannel a, OrderedReportChannel b)
        {
            return !(a == b);
        }


        /// <summary>
        /// A null left operand counts as smaller; a null right operand goes to CompareTo, which
        /// ranks any instance above null.
        /// </summary>
        public static bool operator <(OrderedReportChannel a, OrderedReportChannel b)
        {
            if (a == null)
                return true;

            return a.CompareTo(b) < 0;
        }


        public static bool operator >(OrderedReportChannel a, OrderedReportChannel b)
        {
            if (a == null)
                return false;

            return a.CompareTo(b) > 0;
        }
        #endregion
    }
}
