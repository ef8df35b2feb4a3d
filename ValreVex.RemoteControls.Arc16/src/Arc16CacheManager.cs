using System;
using System.IO;
using System.Xml;
using ValreVex.Core;
using ValreVex.RemoteControls.Arc16.Protocol;

namespace ValreVex.RemoteControls.Arc16
{
    // Currently, ARC-16 units do not return enough information to populate their settings fully, so
    // the settings of each unit are cached as XML files. Update writes the file for a unit and Read
    // loads it back, so the exposed properties are not null.
    public static class Arc16CacheManager
    {
        private static string s_path;
        private static bool s_initialized;

        public static void Initialize(string path)
        {
            s_path = path;
            if (!Directory.Exists(s_path)) Directory.CreateDirectory(s_path);
            s_initialized = true;
        }

        /// <summary>
        /// Does nothing until Initialize has been called. IO and invalid-operation failures are
        /// swallowed, so a failed write leaves the previous file as it was.
        /// </summary>
        internal static void Update(Arc16Unit unit)
        {
            if (unit == null) throw new ArgumentNullException("unit");
            if (!s_initialized)
                return;
            try
            {
                string fileName = GetFileName(unit.MySite.NetworkName, unit.SiteLetter);

                // write the file
                using (BufferedXmlWriter xml = new BufferedXmlWriter())
                {
                    xml.WriteStartElement("CachedSiteSettings");
                    unit.Save(xml);
                    xml.WriteEndElement();
                    xml.Save(fileName);
                }
            }
            catch (IOException)
            {
            }
            catch (InvalidOperationException)
            {
            }
        }

        /// <summary>
        /// A missing, unreadable or malformed file is ignored and the unit keeps its current
        /// settings.
        /// </summary>
        internal static void Read(Arc16Unit unit)
        {
            if (unit == null) throw new ArgumentNullException("unit");
            if (!s_initialized)
                return;
            string fileName = GetFileName(unit.MySite.NetworkName, unit.SiteLetter);
            if (File.Exists(fileName))
            {
                try
                {
                    // read the file
                    XmlDocument doc = new XmlDocument();
                    doc.Load(fileName);
                    // Update wraps the unit's output in a CachedSiteSettings root, so the unit's
                    // data is the root's first child.
                    unit.LoadXmlData(doc.DocumentElement.FirstChild);
                }
                catch (IOException)
                {
                }
                catch (XmlException)
                {
                }
            }
        }

        /// <summary>
        /// The file name is the network name made filename-safe plus the site letter, so each unit
        /// on a network gets its own file.
        /// </summary>
        private static string GetFileName(string networkName, SiteLetter siteLetter)
        {
            return Path.Combine(s_path, string.Format("{0}-{1}.xml", Formatter.ToFileName(networkName), siteLetter.ToString()));
        }
    }
}
