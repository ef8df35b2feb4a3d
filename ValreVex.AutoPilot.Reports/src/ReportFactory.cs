/*
 * Creates reports, either deserialized from an XML file or blank.
 */
using System.IO;
using System.Xml.Serialization;


namespace ValreVex.AutoPilot.Reports
{
    /// <summary>
    /// Instantiates reports from files or other sources.
    /// </summary>
    public static class ReportFactory
    {
        public static IReport CreateReport(string path)
        {
            IReport report = null;
            // A null, empty or missing path yields a blank Report rather than an error, and its
            // FileName stays unset.
            if (!string.IsNullOrEmpty(path) && File.Exists(path))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(Report));
                using (StreamReader reader = new StreamReader(path))
                {
                    report = (IReport)serializer.Deserialize(reader);
                    // FileName records the source path, which the printing service uses for email
                    // subjects and temporary PDF names.
                    report.FileName = path;
                }
            }
            else
            {
                report = new Report();
            }

            return report;
        }


        public static IReport CreateReport()
        {
            return new Report();
        }
    }
}
