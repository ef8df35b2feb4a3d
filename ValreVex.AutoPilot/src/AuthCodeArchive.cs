/*
 * Keeps an auth code per serial number in an XML user file shaped as a Sites root holding Site
 * elements with SerialNumber and AuthCode attributes. SetAuthCode loads the document or starts a
 * new one, finds or adds the Site through FindSite, sets the code and saves. GetAuthCode reads the
 * same file and returns a stored code only when it passes the license key check for that serial
 * number.
 */
using System;
using System.IO;
using System.Xml;
using ValreVex.AutoPilot.Framework;
using ValreVex.Core.ApplicationEvents;

namespace ValreVex.AutoPilot
{
	internal static class AuthCodeArchive
	{
		private static Object s_lock = new object();

		public static void SetAuthCode(string serialNumber, string authCode)
		{
			lock (s_lock)
			{
				if (serialNumber == null) { throw new ArgumentNullException("serialNumber"); }

				try
				{
					string fileName = APPaths.UserFiles[AutoPilotUserFile.ProductKeysArchive];

					var doc = new XmlDocument();

					if (File.Exists(fileName))
					{
						try
						{
							doc.Load(fileName);
						}
						catch (XmlException)
						{
							// A file that won't parse is started over with an empty Sites root, so
							// the save below replaces its old contents.
							doc.AppendChild(doc.CreateElement("Sites"));
						}
					}
					else
					{
						doc.AppendChild(doc.CreateElement("Sites"));
					}

					XmlElement site = FindSite(doc, serialNumber);

					if (site == null)
					{
						site = doc.CreateElement("Site");
						site.SetAttribute("SerialNumber", serialNumber);
						doc.DocumentElement.AppendChild(site);
					}

					site.SetAttribute("AuthCode", authCode);

					doc.Save(fileName);
				}
				catch (IOException ex)
				{
					ApplicationLog.WriteEntry(ex, "Unable to update auth code archive.");
				}
				catch (UnauthorizedAccessException ex)
				{
					ApplicationLog.WriteEntry(ex, "Unable to update auth code archive.");
				}
			}
		}

		public static string GetAuthCode(string serialNumber)
		{
			string fileName = APPaths.UserFiles[AutoPilotUserFile.ProductKeysArchive];

			string authCode = null;

			if (File.Exists(fileName))
			{
				var doc = new XmlDocument();
				doc.Load(fileName);

				XmlElement site = FindSite(doc, serialNumber);

				if (site != null)
				{
					authCode = site.GetAttribute("AuthCode");

					// The serial number must parse as an int for the check, and a code that fails
					// the check is treated as absent, so null is returned.
					if (!ValreVex.Core.KeyGenerator.LicenseKey.CheckKey(ValreVex.Core.KeyGenerator.LicenseKey.ProductCode.AutoPilotPlus, authCode, int.Parse(serialNumber)))
					{
						authCode = null;
					}
				}
			}

			return authCode;
		}

		private static XmlElement FindSite(XmlDocument doc, string serialNumber)
		{
			foreach (XmlElement site in doc.DocumentElement.SelectNodes("descendant::Site"))
			{
				if (site.GetAttribute("SerialNumber") == serialNumber)
				{
					return site;
				}
			}

			return null;
		}
	}
}
