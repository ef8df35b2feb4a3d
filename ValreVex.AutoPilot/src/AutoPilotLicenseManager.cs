/*
 * Keeps the licenses for one company, loaded once from an XML file when the singleton is first
 * used and rewritten on each Add or Remove. Loading keeps only keys that decode to a valid type
 * and are not past their expiration date. Queries report whether a non-expired license of a type
 * exists, the demo days left, and a statement for display. The list is guarded by m_lock.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Xml;
using ValreVex.AutoPilot.Framework;
using ValreVex.Core;

namespace ValreVex.AutoPilot
{
	[SuppressMessage("Microsoft.MSInternal", "CA902:DeclareTypesInNamespaces", Justification = "This class is non-public, though it may need to be made public in the future.")]
	internal sealed class AutoPilotLicenseManager
	{
		/// <summary>
		/// Set by the static constructor, so the license file is read the first time the class is
		/// used; an exception while loading surfaces as a TypeInitializationException.
		/// </summary>
		private static readonly AutoPilotLicenseManager s_instance;

		static AutoPilotLicenseManager()
		{
			s_instance = new AutoPilotLicenseManager();
		}

		public static AutoPilotLicenseManager Instance
		{
			get
			{
				return s_instance;
			}
		}

		public string CompanyName { get; private set; }

		private List<AutoPilotLicense> m_licenses = new List<AutoPilotLicense>();
		private object m_lock = new object();
		/// <summary>
		/// Field initializers run before the constructor body, so the path is set when loading
		/// starts.
		/// </summary>
		private string m_path = APPaths.UserFiles[AutoPilotUserFile.LicenseInformation];

		private AutoPilotLicenseManager()
		{
			lock (m_lock)
			{
				if (File.Exists(m_path))
				{
					XmlDocument xmldoc = new XmlDocument();
					xmldoc.Load(m_path);
					// Expected shape: an AutoPilotLicensing root with CompanyName and Keys
					// children; each child of Keys supplies a key through its inner text, whatever
					// its element name.
					XmlNode root = xmldoc.SelectSingleNode(@"AutoPilotLicensing");
					if (root != null)
					{
						CompanyName = XmlProcessor.ReadValue(root, "CompanyName", "");
						XmlNode licenseKeys = root.SelectSingleNode(@"Keys");
						if (licenseKeys != null)
						{
							foreach (XmlNode node in licenseKeys.ChildNodes)
							{
								AutoPilotLicense license = AutoPilotLicense.CreateLicense(node.InnerText, CompanyName);
								// Keys expiring today are kept, as are keys that never expire
								// (MaxValue date).
								if (license.LicenseType != AutoPilotLicenseType.Invalid && license.ExpirationDate >= DateTime.Now.Date)
								{
									m_licenses.Add(license);
								}
							}
						}
					}
				}
			}
		}

		public bool SiteAuthorizationRequred
		{
			get
			{
				// True unless a non-expired SiteLicense or Demo license is held.
				return !ValidLicenseExists(AutoPilotLicenseType.SiteLicense) && !ValidLicenseExists(AutoPilotLicenseType.Demo);
			}
		}

		public IList<AutoPilotLicense> GetLicenses()
		{
			List<AutoPilotLicense> ret = new List<AutoPilotLicense>();
			lock (m_lock)
			{
				// Returns a copy taken under the lock, so callers can enumerate it while the list
				// changes.
				ret.AddRange(m_licenses);
			}
			return ret;
		}

		public int GetDemoDaysRemaining()
		{
			// Gives the DaysRemaining of the first non-expired demo license, or 0 when there is
			// none.
			int ret = 0;
			lock (m_lock)
			{
				foreach (AutoPilotLicense license in m_licenses)
				{
					if (license.LicenseType == AutoPilotLicenseType.Demo && !license.Expired)
					{
						ret = license.DaysRemaining;
						break;
					}
				}
			}
			return ret;
		}

		public string GetLicenseStatement()
		{
			// Empty when no company name is set; for company "X" with a five-day demo it reads
			// "Demo for X (5 days remaining)".
			string s = "";
			if (!string.IsNullOrEmpty(CompanyName))
			{
				if (ValidLicenseExists(AutoPilotLicenseType.Demo))
				{
					s = "Demo for " + CompanyName + " (" + GetDemoDaysRemaining().ToString() + " days remaining)";
				}
				else
				{
					s = "Licensed to " + CompanyName;
				}
			}
			return s;
		}

		public bool ValidLicenseExists(AutoPilotLicenseType type)
		{
			bool ret = false;
			lock (m_lock)
			{
				foreach (AutoPilotLicense license in m_licenses)
				{
					if (license.LicenseType == type && !license.Expired)
					{
						ret = true;
						break;
					}
				}
			}
			return ret;
		}

		public void Add(AutoPilotLicense license)
		{
			lock (m_lock)
			{
				// The first license added sets the company name; later ones must match it,
				// ignoring case, or ArgumentException is thrown and nothing is stored. Duplicates
				// are not checked.
				if (string.IsNullOrEmpty(CompanyName))
				{
					CompanyName = license.CompanyName;
				}
				else if (!license.CompanyName.Equals(CompanyName, StringComparison.CurrentCultureIgnoreCase))
				{
					throw new ArgumentException("Incorrect company name", "license");
				}
				m_licenses.Add(license);
				SaveToFile();
			}
		}

		public void Remove(AutoPilotLicense license)
		{
			lock (m_lock)
			{
				// AutoPilotLicense does not override Equals, so only the same instance that was
				// added is found and removed.
				if (m_licenses.Contains(license))
				{
					m_licenses.Remove(license);
					SaveToFile();
					// SaveToFile has already run with the list empty and deleted the file before
					// the company name is cleared.
					if (m_licenses.Count == 0)
					{
						CompanyName = null;
					}
				}
			}
		}

		private void SaveToFile()
		{
			// Writes only when there is at least one license and a company name; otherwise any
			// existing file is deleted, so no empty license file is kept.
			if (m_licenses.Count > 0 && !string.IsNullOrEmpty(CompanyName))
			{
				using (BufferedXmlWriter xmlwriter = new BufferedXmlWriter())
				{
					xmlwriter.WriteStartElement("AutoPilotLicensing");
					xmlwriter.WriteElementString("CompanyName", CompanyName);
					xmlwriter.WriteStartElement("Keys");
					foreach (AutoPilotLicense license in m_licenses)
					{
						xmlwriter.WriteElementString("Key", license.LicenseKey);
					}
					xmlwriter.WriteEndElement();
					xmlwriter.WriteEndElement();
					xmlwriter.Save(m_path);
				}
			}
			else if (File.Exists(m_path))
			{
				File.Delete(m_path);
			}
		}
	}
}
