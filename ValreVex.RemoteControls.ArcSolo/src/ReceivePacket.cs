/*
 * Holds no data; its only member is an empty parameterless constructor.
 */
using System.Web;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.ArcSolo.Properties;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ArcSolo
{
    public class ReceivePacket
    {
        public ReceivePacket()
        {
        }
    }
}
