/*
 * A network type registered under the name Arc16 that carries one Arc16Site, and its saved
 * settings are those of Sites[0]. SaveNetworkSettings writes the primary connection, an optional
 * backup connection, and then site-level flags and identifiers, adding encrypted passwords only
 * when SavePassword is set. The XmlNode constructor builds the site from the same parent node the
 * base reads.
 */
using System;
using System.Xml;
using ValreVex.Core;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.Arc16
{
    [NetworkTypeName("Arc16")]
    public class Arc16Network : NetworkBase
    {
        private static string s_cachePath;

        public static void InitializeCache(string path)
        {
            s_cachePath = path;
        }

        protected override void SaveNetworkSettings(XmlWriter xml)
        {
            if (xml == null) throw new ArgumentNullException("xml");
            // Assumes at least one site; with an empty Sites list this index throws.
            Arc16Site site = (Arc16Site)Sites[0];
            xml.WriteStartElement("PrimaryConnection");
            site.PrimaryConnection.Save(xml);
            // The encrypted password is nested inside the connection element, after the
            // connection's own data.
            if (site.SavePassword) XmlProcessor.AddSetting(xml, "Password", site.PrimaryConnection.EncryptedPassword);
            xml.WriteEndElement();
            // With no backup connection, the BackupConnection element is omitted entirely.
            if (site.BackupConnection != null)
            {
                xml.WriteStartElement("BackupConnection");
                site.BackupConnection.Save(xml);
                if (site.SavePassword) XmlProcessor.AddSetting(xml, "Password", site.BackupConnection.EncryptedPassword);
                xml.WriteEndElement();
            }
            XmlProcessor.AddSetting(xml, "KeepConnected", site.KeepConnected);
            XmlProcessor.AddSetting(xml, "ConnectToBackupAutomatically", site.ConnectToBackupAutomatically);
            XmlProcessor.AddSetting(xml, "RetryPrimaryInterval", site.RetryPrimaryInterval);
            XmlProcessor.AddSetting(xml, "SavePassword", site.SavePassword);
            // The site letter is stored as its integer value.
            XmlProcessor.AddSetting(xml, "LocalSiteLetter", (int)site.LocalSiteLetter);
            XmlProcessor.AddSetting(xml, "SerialNumber", site.SerialNumber);
            XmlProcessor.AddSetting(xml, "AuthCode", site.AuthCode);
        }

        public Arc16Network(string networkName)
            : base(networkName)
        {
        }

        /// <summary>
        /// Unlike the XmlNode constructor, this one adds no site itself.
        /// </summary>
        public Arc16Network()
        {
        }

        public Arc16Network(XmlNode parentNode)
            : base(parentNode)
        {
            Sites.Add(new Arc16Site(this, parentNode));
        }
    }
}
