/*
 * Holds the users of the security set file. They are read in sequence from one buffer with a
 * shared index and written back in the same order into a 1344-byte array.
 */
using ValreVex.Core;

namespace ValreVex.RemoteControls.Gsc.Configuration
{
    public class Users : SetFile, IWritable
    {
        /// <see cref="ValreVex.RemoteControls.Gsc.Configuration.SetFile.Name"/>
        public override SetFileName Name
        {
            get { return SetFileName.Security; }
        }

        #region Public Properties
        /// <remarks>
        /// <see cref="ValreVex.RemoteControls.Gsc.Configuration.GscUser"/>
        /// </remarks>
        public GscUser[] GscUsers { get; set; }
        #endregion

        #region Public Methods
        public Users(byte[] buffer)
        {
            this.GscUsers = new GscUser[GscUser.UserCount];
            int index = 0;
            for (int i = 0; i < GscUser.UserCount; i++)
            {
                // Each GscUser advances index past its own record, so users must appear back to
                // back in the buffer.
                this.GscUsers[i] = new GscUser(buffer, ref index);
            }
        }
        public byte[] GetBytes()
        {
            byte[] buffer = new byte[1344];
            int index = 0;
            for (int i = 0; i < GscUser.UserCount; i++)
            {
                this.GscUsers[i].CopyToArray(buffer, ref index);
            }
            return buffer;
        }

        #endregion
    }
}
