using System;
using ValreVex.Core;
using ValreVex.Core.ApplicationEvents;
using ValreVex.Core.IO;

namespace ValreVex.RemoteControls.ObjectModel
{
	/// <summary>
	/// Abstract base class for a SiteIdentifier.
	/// </summary>
	public abstract class SiteIdentifierBase : ISiteIdentifier
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SiteIdentifierBase"/> class.
		/// </summary>
		/// <param name="networks">The networks.</param>
		protected SiteIdentifierBase(NetworkCollection networks)
	  {
		  Networks = networks;
	  }

	  #region ISiteIdentifier Members
		
		/// <summary>
		/// Identifies the site.
		/// </summary>
		/// <param name="modem">The modem.</param>
		/// <param name="result">The result.</param>
		/// <returns>The site.</returns>
		public ISupportsDialin IdentifySite(IModem modem, out SiteIdentificationResult result)
		{
			// The modem is stored and DataReceived is subscribed before any query, so replies
			// reach PacketAssembler. The finally block unsubscribes on every path, including the
			// early return and exceptions.
			Modem = modem;
			Modem.DataReceived += Modem_DataReceived;
			// This default is reported if IsCorrectType returns false.
			result = SiteIdentificationResult.DifferentUnitType;
	    ISupportsDialin site = null;
			try
			{
				if (IsCorrectType())
				{
					if (GetSiteId())
					{
						site = GetSite();
						if (site == null)
						{
							result = SiteIdentificationResult.UnknownUnitId;
							return site;
						}
						// Only a NotConnected site counts as UnitFound. In any other state
						// AlreadyConnected is reported, but the site is still returned.
						switch (site.SiteConnectionState)
						{
							case SiteConnectionState.NotConnected:
								result = SiteIdentificationResult.UnitFound;
							  break;
							default:
								result = SiteIdentificationResult.AlreadyConnected;
								break;
						}
					}
					else
					{
					  result = SiteIdentificationResult.CommunicationError;
					}
				}
        else
        {
          result = SiteIdentificationResult.DifferentUnitType;
        }
      }
			catch (Exception ex)
			{
				// Any exception is logged, then rethrown as an IOException with the original as
				// its inner exception.
				ApplicationLog.WriteEntry(ex);
				throw new System.IO.IOException("Communications error.", ex);
			}
			finally
			{
				Modem.DataReceived -= Modem_DataReceived;
			}
			return site;
		}

		void Modem_DataReceived(object sender, DataReceivedEventArgs e)
		{
			// PacketAssembler must be set by the subclass before IdentifySite is called, because
			// incoming data goes straight to it.
			PacketAssembler.ReadData(e.GetData());
		}

		/// <summary>
		/// Gets the description of the device type identified by this instance.
		/// </summary>
		public string SiteDescription { get; protected set; }	
  	#endregion  	

  	#region Abstract members

		/// <summary>
		/// Determines whether the device on the other end of the connection is of the correct device type.
		/// </summary>
		/// <returns>
		/// 	<c>true</c> if device is of the correct device type; otherwise, <c>false</c>.
		/// </returns>
	  protected abstract bool IsCorrectType();
		
		/// <summary>
		/// Gets the site id from the device on the other end of the connection.
		/// </summary>
		/// <returns>True if it could connect, false if comm error occurred.</returns>
		protected abstract bool GetSiteId();

		/// <summary>
		/// Gets the site the connection.
		/// </summary>
		/// <returns>Matching site, or null.</returns>
		protected abstract ISupportsDialin GetSite();

		#endregion

		#region Properties
		/// <summary>
		/// Gets the network collection.
		/// </summary>
		/// <value>The networks.</value>
		protected NetworkCollection Networks { get; private set; }
		
		/// <summary>
		/// Gets a reference to the working modem.
		/// </summary>
		protected IModem Modem { get; set; }

		/// <summary>
		/// The packet assembler
		/// </summary>
		protected IPacketAssembler PacketAssembler { get; set; }

		#endregion
	}
}
