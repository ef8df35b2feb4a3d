using System;
using System.Text;
using ValreVex.Core;
using ValreVex.RemoteControls.Gsc.Protocol;

namespace ValreVex.RemoteControls.Gsc.Configuration
{
    /// <summary>
    /// Represents the set file for the site and unit name of a G360 device.
    /// </summary>
    public class SiteUnitName : SetFile, IWritable
    {
        /// <summary>
        /// Gets the unit name.
        /// </summary>
        public String UnitName { get; set; }

        /// <summary>
        /// Gets the site name.
        /// </summary>
        public String SiteName { get; set; }

        public const Int32 NameSize = 20;

        /// <summary>
        /// Gets the name of the set file.
        /// </summary>
        public override SetFileName Name
        {
            get { return SetFileName.UnitName; }
        }

        /// <summary>
        /// Site name comes first, then unit name, each a fixed 20-byte field.
        /// </summary>
        public SiteUnitName(Byte[] buffer)
        {
            Int32 index = 0;
            SiteName = GscString.GetString(buffer, ref index, NameSize);
            UnitName = GscString.GetString(buffer, ref index, NameSize);
        }

        public SiteUnitName(String siteName, String unitName)
        {
            this.SiteName = siteName;
            this.UnitName = unitName;
        }

        public Byte[] GetBytes()
        {
            // Two 20-byte fields give a 40-byte file, in the same order the constructor reads
            // them.
            Byte[] buffer = new Byte[NameSize*2];
            Int32 index = 0;

            GscString.CopyToArray(SiteName, NameSize, buffer, ref index);
            GscString.CopyToArray(UnitName, NameSize, buffer, ref index);

            return buffer;
        }
    }
}
