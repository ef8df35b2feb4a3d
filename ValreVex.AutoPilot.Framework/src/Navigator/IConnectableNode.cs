/*
 * Declares three bool queries beside five parameterless actions for connecting, backup connection,
 * disconnecting and showing traffic.
 */
namespace ValreVex.AutoPilot.Framework.Navigator
{
    public interface IConnectableNode
    {
        bool CanConnect();
        bool CanConnectBackup();
        bool CanDisconnect();

        void Connect();
        void ConnectBackup();
        void ConnectAs();
        void Disconnect();
        void ShowTrafficMonitor();
    }
}
