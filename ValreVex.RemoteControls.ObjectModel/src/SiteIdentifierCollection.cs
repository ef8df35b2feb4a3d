using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using ValreVex.Core.IO;

namespace ValreVex.RemoteControls.ObjectModel
{
	/// <summary>
	/// Represents a collection of SiteIdentifiers.
	/// </summary>
	public class SiteIdentifierCollection : Collection<ISiteIdentifier>
	{
		/// <summary>
		/// Attempts to identify the site on the specified modem.
		/// </summary>
		/// <param name="modem">The modem to examine.</param>
		/// <param name="result">Result of the attempt.</param>
		/// <param name="siteDescription">The site description.</param>
		/// <returns>Returns the site if identified, or null.</returns>
		public ISupportsDialin IdentifySite(IModem modem, out SiteIdentificationResult result, out string siteDescription)
		{
			ISupportsDialin site = null;
			result = SiteIdentificationResult.DifferentUnitType;
			// siteDescription is changed only when an identifier reports an error. After
			// UnitFound, or when no identifier matched, it stays "(Unknown)".
			siteDescription = "(Unknown)";
			foreach (ISiteIdentifier identifier in this)
			{
				// Identifiers are tried in order. DifferentUnitType moves on to the next one, and
				// any other result stops the search. An empty collection returns null with
				// DifferentUnitType.
				site = identifier.IdentifySite(modem, out result);
				if (result == SiteIdentificationResult.UnitFound)
				{
					// Found.
					break;
				}
				else if (result != SiteIdentificationResult.DifferentUnitType)
				{
					// Some error occured.
					siteDescription = identifier.SiteDescription;
					break;
				}
				// We continue the loop if nothing was found and the error is DifferentUnitType.
			}
			return site;
		}
		/// <summary>
		/// Creates a SiteIdentifierCollection from the site types in the NetworkCollection.
		/// </summary>
		/// <param name="networks">Collection of networks to search.</param>
		/// <returns>Returns a new site identifier collection.</returns>
		public static SiteIdentifierCollection CreateCollection(NetworkCollection networks)
		{
			if (networks == null)
				throw new ArgumentNullException("networks");
			List<Type> typeKeys = new List<Type>();
			SiteIdentifierCollection result = new SiteIdentifierCollection();
			foreach (INetwork network in networks)
			{
				using (network.Sites.CreateReaderLock())
				{
					foreach (IRemoteControlSite site in network.Sites)
					{
						Type type = site.GetType();
						// One identifier is created per exact runtime site type, by the first site
						// of that type found. Sites that do not support dial-in add none.
						if (!typeKeys.Contains(type))
						{
							if (site is ISupportsDialin)
							{
								result.Add((site as ISupportsDialin).CreateSiteIdentifier(networks));
								typeKeys.Add(type);
							}
						}
					}
				}
			}
			return result;
		}
	}
}
