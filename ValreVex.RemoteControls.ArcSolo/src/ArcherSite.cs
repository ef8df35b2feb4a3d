/*
 * Archer site that inherits ArcSoloSite, talks through an ArcherJsonConnection to the primary
 * connection's host and port, and creates ArcherConnector objects when connecting.
 */
using ValreVex.Core;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ArcSolo
{
	public class ArcherSite : ArcSoloSite
	{
		public ArcherSite() : this((INetwork)null)
		{
			// Without a network, the site starts with default connection settings.
			PrimaryConnection = new ConnectionSettings();
		}

		public ArcherSite(INetwork myNetwork) : base(myNetwork)
		{
		}

		protected override void InitializeConnection()
		{
			Connection = new ArcherJsonConnection(PrimaryConnection.HostName, PrimaryConnection.Port, this);
		}

		protected override Connector CreateConnector(string username, string password, ConnectionCause cause)
		{
			return new ArcherConnector(this, ActiveConnection.Username, ActiveConnection.Password, cause);
		}
	}
}
