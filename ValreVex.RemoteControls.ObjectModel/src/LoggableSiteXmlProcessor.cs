/*
 * Saves and loads an ILoggable's logging settings as named XML settings through XmlProcessor. The
 * names AddSetting writes must match the names ReadValue looks up, or saved settings will not load
 * back.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using ValreVex.Core;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ObjectModel
{
	/// <summary>
	/// Summary description for LoggableSiteXmlProcessor.
	/// </summary>
	public static class LoggableSiteXmlProcessor
	{
		/// <summary>
		/// Checks both arguments for null before writing anything, loggingSettings first, so a null
		/// argument leaves the writer untouched. LoggingEnabled is stored under the key
		/// EnableLogging, not under its property name.
		/// </summary>
		public static void AddSetting(XmlWriter xml, ILoggable loggingSettings)
		{
		    if (loggingSettings == null)
		    {
		        throw new ArgumentNullException("loggingSettings");
		    }

		    if (xml == null)
		    {
		        throw new ArgumentNullException("xml");
		    }

		    // Save these settings
			XmlProcessor.AddSetting(xml, "EnableLogging", loggingSettings.LoggingEnabled);
			XmlProcessor.AddSetting(xml, "LoggingInterval", loggingSettings.LoggingInterval);
			XmlProcessor.AddSetting(xml, "NextLog", loggingSettings.NextLog);
			XmlProcessor.AddSetting(xml, "LastLog", loggingSettings.LastLog);
			XmlProcessor.AddSetting(xml, "UtcOffset", loggingSettings.UtcOffset);
		}
		
		/// <summary>
		/// Reads the same five names, passing false, 0, DateTime.MinValue for both times, and 0 as
		/// the per-setting defaults. When both arguments are null, the exception names
		/// loggingSettings, because that check runs first.
		/// </summary>
		public static void ReadValue(IXPathNavigable xml, ILoggable loggingSettings)
		{
		    if (loggingSettings == null)
		    {
		        throw new ArgumentNullException("loggingSettings");
		    }

		    if (xml == null)
		    {
		        throw new ArgumentNullException("xml");
		    }

		    // Load these settings
			loggingSettings.LoggingEnabled = XmlProcessor.ReadValue(xml, "EnableLogging", false);
			loggingSettings.LoggingInterval = XmlProcessor.ReadValue(xml, "LoggingInterval", 0);
			loggingSettings.NextLog = XmlProcessor.ReadValue(xml, "NextLog", DateTime.MinValue);
			loggingSettings.LastLog = XmlProcessor.ReadValue(xml, "LastLog", DateTime.MinValue);
			loggingSettings.UtcOffset = XmlProcessor.ReadValue(xml, "UtcOffset", 0);
		}
    }
}
