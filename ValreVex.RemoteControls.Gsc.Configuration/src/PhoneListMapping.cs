/*
 * Turns the raw phone-list mapping buffer into unit records and back, passing one shared index
 * through each unit in order.
 */
using ValreVex.Core;

namespace ValreVex.RemoteControls.Gsc.Configuration
{
    /// <summary>
    /// The phone-list mapping set file holds 16 unit records of 32 bytes each, 512 bytes in all.
    /// </summary>
    public class PhoneListMapping : SetFile, IWritable
    {
        /// <see cref="ValreVex.RemoteControls.Gsc.Configuration.SetFile.Name"/>
        public override SetFileName Name
        {
            get { return SetFileName.PhoneListMapping; }
        }

        #region Public Properties
        public PhoneListMappingUnit[] Units { get; set; }
        #endregion
        #region Public Methods
        public PhoneListMapping(byte[] buffer)
        {
            this.Units = new PhoneListMappingUnit[PhoneListMappingUnit.UnitCount];
            // Each unit moves index past its own record, so the next unit starts where the
            // previous one ended.
            int index = 0;
            for (int i = 0; i < PhoneListMappingUnit.UnitCount; i++)
            {
                this.Units[i] = new PhoneListMappingUnit(buffer, ref index);
            }
        }

        public byte[] GetBytes()
        {
            // This size is written out by hand, so it must change with UnitCount or the unit
            // record size.
            byte[] buffer = new byte[32 * 16];

            int index = 0;
            // Units must hold at least UnitCount entries, or indexing it throws here.
            for (int i = 0; i < PhoneListMappingUnit.UnitCount; i++)
            {
                this.Units[i].CopyToArray(buffer, ref index);
            }
            return buffer;

        }
        #endregion
    }
}
