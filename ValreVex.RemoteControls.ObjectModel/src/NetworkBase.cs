using System;
using System.Xml;
using System.Xml.XPath;
using System.IO;
using ValreVex.Core.ApplicationEvents;
using ValreVex.Core;
using ValreVex.Core.IO;
using System.Linq;

namespace ValreVex.RemoteControls.ObjectModel
{
	/// <summary>
	/// Contains information about connecting to a controller on the network, including type of connection (network, serial, etc.), 
	/// IP address, serial port configuration, etc.
	/// </summary>
	public abstract class NetworkBase : INetwork
	{
		/// <summary>
		/// Creates a new instance of NetworkBase.
		/// </summary>
		protected NetworkBase()
		{
			// Sites is created here, and the other constructors chain to this one, so Sites
			// already exists before NetworkName is first set and its change event is raised.
			Sites = new ThreadSafeCollection<IRemoteControlSite>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="NetworkBase"/> class.
		/// </summary>
		/// <param name="networkName">Name of the network.</param>
		protected NetworkBase(string networkName) : this()
		{
			NetworkName = networkName;
		}

		/// <summary>
		/// Creates a new instance of NetworkBase using the attributes in parentNode.
		/// </summary>
		/// <param name="parentNode">XmlNode containing settings.</param>
		protected NetworkBase(XmlNode parentNode) : this()
		{
			// GetAttribute returns an empty string, not null, when the attribute is missing. The
			// cast throws if parentNode is not an element.
			NetworkName = ((XmlElement)parentNode).GetAttribute("NetworkName");
		}

		/// <summary>
		/// Loads network settings from the specified XML. Networks that build their sites from XML
		/// in their constructor (Arc16, Gsc, SNMP) keep them as they are.
		/// </summary>
		/// <param name="xml">The XML.</param>
		public virtual void LoadXml(IXPathNavigable xml)
		{
		}

		#region INetwork Members

		/// <summary>
		/// Determines whether to ignore new telemetry alarms.
		/// </summary>
		public bool IgnoreAlarms { get; set; }

		/// <summary>
		/// Determines whether to ignore new telemetry events.
		/// </summary>
		public bool IgnoreEvents { get; set; }

		/// <summary>
		/// Gets or sets the name of this network access point.
		/// </summary>
		public virtual string NetworkName  
		{
			get
			{
				return m_networkName;
			}
			set
			{
				// The comparison is ordinal and case-sensitive, so a change in case alone still
				// raises the event. Assigning the current name does nothing.
				if (value != m_networkName)
				{
					string oldName = m_networkName;
					// The field is updated before the event is raised, so handlers that read
					// NetworkName see the new name.
					m_networkName = value;
					OnNetworkNameChanged(new NetworkNameChangedEventArgs(oldName, value));
				}
			}
		}
		private string m_networkName;

		/// <summary>
		/// Occurs when network name changes.
		/// </summary>
		public event EventHandler<NetworkNameChangedEventArgs> NetworkNameChanged;

		/// <summary>
		/// Raises the NetworkNameChanged event.
		/// </summary>
		protected void OnNetworkNameChanged(NetworkNameChangedEventArgs e)
		{
			if (NetworkNameChanged != null) NetworkNameChanged(this, e);
		}

		/// <summary>
		/// Gets or sets a collection of sites belonging to this network.
		/// </summary>
		/// <value>The sites.</value>
		public ThreadSafeCollection<IRemoteControlSite> Sites { get; private set; }

		/// <summary>
		/// Gets the unit with the specified name.
		/// </summary>
		/// <param name="unitName">Name of the unit.</param>
		/// <returns>Matching unit, or null</returns>
		public IUnit GetUnit(string unitName)
		{
			// Reader locks are held on the site list and on each site's units while searching. The
			// first unit in site order whose name matches exactly, case included, is returned.
			// Null is returned if none matches.
			using (Sites.CreateReaderLock())
			{
				foreach (IRemoteControlSite site in Sites)
				{
					using (site.Units.CreateReaderLock())
					{
						foreach (IUnit unit in site.Units)
						{
							if (unit.UnitName == unitName)
								return unit;
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Gets the unit with the specified ID.
		/// </summary>
		/// <param name="unitId">Id of the unit.</param>
		/// <returns>Matching unit, or null</returns>
		public IUnit GetUnit(int unitId)
		{
			using (Sites.CreateReaderLock())
			{
				foreach (IRemoteControlSite site in Sites)
				{
					using (site.Units.CreateReaderLock())
					{
						foreach (IUnit unit in site.Units)
						{
							if (unit.UnitId == unitId)
								return unit;
						}
					}
				}
			}
			return null;
		}
		#endregion

		/// <summary>
		/// Returns a <see cref="T:System.String"/> that 
		/// represents this instance of INetwork.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.String"/> that represents this instance of INetwork.
		/// </returns>
		public override string ToString()
		{
			return NetworkName;
		}

		#region IDisposable Members

		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this); 
		}

		/// <summary>
		/// Finalizes an instance of the <see cref="T:System.Object"/> class.
		/// </summary>
		~NetworkBase()
		{
			Dispose(false);
		}

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources
		/// </summary>
		/// <param name="disposing">
		/// <c>true</c> to release both managed and unmanaged resources; 
		/// <c>false</c> to release only unmanaged resources.
		/// </param>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Sites are disposed under the reader lock. Clear runs only after that lock is
				// released. The finalizer passes false, so it never touches Sites.
				using (Sites.CreateReaderLock())
				{
					foreach (IRemoteControlSite site in Sites)
					{
						site.Dispose();
					}
				}
				Sites.Clear();
			}
		}
		#endregion

		/// <summary>
		/// Saves network settings to an XML file at the specified path. The file name is the current network name with the extension .xml.
		/// </summary>
		/// <param name="path">Directory to save file in.</param>
		public void Save(string path)
		{
			Save(path, NetworkName);
		}

		/// <summary>
		/// Saves network settings to an XML file at the specified path with the specified filename. The file will have the extension .xml.
		/// </summary>
		/// <param name="path">Directory to save file in.</param>
		/// <param name="filename">Name of the file.</param>
		public void Save(string path, string filename)
		{
			// Handle null network name
			if (String.IsNullOrEmpty(NetworkName)) NetworkName = filename;
			// An empty name has just been replaced by filename, so this branch runs only when the
			// caller asks to save under a different name than the current one.
			if (filename != NetworkName)
			{
				// The user has specified a different name during the save
				string oldPath = Path.Combine(path, NetworkName + ".xml");
				string newPath = Path.Combine(path, filename + ".xml");
				// The file, when one exists under the old name, is moved before NetworkName changes
				// and its event is raised. File.Move throws if one already exists under the new name.
				if (File.Exists(oldPath)) File.Move(oldPath, newPath);
				NetworkName = filename;
			}
			// This uses the name as it stands after any rename above.
			string savePath = Path.Combine(path, NetworkName + ".xml");
			// Lock to prevent multiple threads writing to a stream at the same time
			lock (m_serializationLock)
			{
				using (BufferedXmlWriter xml = new BufferedXmlWriter())
				{
					try
					{
						Save(xml);
					}
					catch (SaveXmlException ex)
					{
						ApplicationLog.WriteFormattedEntry(ex, "Unable to save network data for {0}.", NetworkName);
						throw;
					}
					xml.Save(savePath);
				}
			}
		}

		/// <summary>
		/// Deletes the network settings from the specified path.
		/// </summary>
		/// <param name="path">The path.</param>
		public void Delete(string path)
		{
			File.Delete(path);
		}

		/// <summary>
		/// Saves network settings to the specified XML node.
		/// </summary>
		/// <param name="xml">XML node to save to.</param>
		public virtual void Save(XmlWriter xml)
		{
			if (xml == null)
				throw new ArgumentNullException("xml");
			try
			{
				// The layout is a Network element with NetworkName and DeviceType attributes, then
				// any network-specific settings, then a Sites element with one child per saved
				// site.
				xml.WriteStartElement("Network");
				XmlProcessor.AddAttribute(xml, "NetworkName", NetworkName);
				XmlProcessor.AddAttribute(xml, "DeviceType", NetworkTypeNameAttribute.ReadNetworkTypeName(this));
				
				// XmlWriter accepts attributes only before child content, so an override may add
				// attributes here but must do so before writing any element.
				SaveNetworkSettings(xml);
 
				xml.WriteStartElement("Sites");
				using (Sites.CreateReaderLock())
				{
					foreach (IRemoteControlSite site in Sites)
					{
						// Sites that do not implement ISupportsSave are left out of the file.
						if (site is ISupportsSave)
							((ISupportsSave)site).Save(xml);
					}
				}
				xml.WriteEndElement();
				xml.WriteEndElement();
			}
			catch (SaveXmlException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new SaveXmlException(ex);
			}
		}

		/// <summary>
		/// Saves the network-specific settings for the network.
		/// </summary>
		/// <param name="xml">The XML.</param>
		protected virtual void SaveNetworkSettings(XmlWriter xml)
		{
		
		}

		/// <summary>
		/// Lock to prevent multiple threads writing to a stream at the same time.
		/// </summary>
		private static object m_serializationLock = new object();

	}

	/// <summary>
	/// Event information for the NetworkNameChanged event.
	/// </summary>
	public class NetworkNameChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Gets or sets the old name.
		/// </summary>
		/// <value>The old name.</value>
		public string OldName { get; set; }

		/// <summary>
		/// Gets or sets the new name.
		/// </summary>
		/// <value>The new name.</value>
		public string NewName { get; set; }

		/// <summary>
		/// Initializes a new instance of the NetworkNameChangedEventArgs class.
		/// </summary>
		/// <param name="oldName">The old name.</param>
		/// <param name="newName">The new name.</param>
		public NetworkNameChangedEventArgs(string oldName, string newName)
		{
			OldName = oldName;
			NewName = newName;
		}
	}
}
