/*
 * Carries a network rename through stored data: the logger's records first, then report files,
 * custom view scripts and the alarm suppression file. Only a LoggingException from any step is
 * caught, shown and logged, and it stops the remaining steps. Other exceptions reach the caller.
 */
using System;
using System.IO;
using System.Xml;
using ValreVex.AutoPilot.CustomViews;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Logging;
using ValreVex.Core.ApplicationEvents;

namespace ValreVex.AutoPilot
{
	internal static class NetworkMigrator
	{
		public static void RenameNetwork(string oldName, string newName)
		{
			try
			{
				Logger.Instance.RenameNetwork(oldName, newName);
				RenameReports(oldName, newName);
				RenameCustomViews(oldName, newName);
				RenameAlarmRelationships(oldName, newName);
			}
			catch (LoggingException ex)
			{
				System.Windows.Forms.MessageBox.Show(System.Windows.Forms.Application.ProductName + " was unable to update all of your data with the new network name.", "Rename Network");

				ApplicationLog.WriteEntry(ex, "Unable to update all of your data with the new network name.");
			}
		}

		private static void RenameAlarmRelationships(string oldName, string newName)
		{
			string path = APPaths.UserFiles[AutoPilotUserFile.AlarmSuppressions];

			if (File.Exists(path))
			{
				string data = File.ReadAllText(path);

				// This is a plain text replace, so only elements written exactly as
				// <Network>name</Network>, with no whitespace or attributes, are changed.
				data = data.Replace(string.Format("<Network>{0}</Network>", oldName), string.Format("<Network>{0}</Network>", newName));

				File.WriteAllText(APPaths.UserFiles[AutoPilotUserFile.AlarmSuppressions], data);
			}
		}

		private static void RenameReports(string oldName, string newName)
		{
			foreach (string fileName in APFileTypes.GetReportFiles())
			{
				bool save = false;
				var doc = new XmlDocument();
				doc.Load(fileName);

				var reportItems = doc.GetElementsByTagName("ReportItem");
				foreach (XmlElement reportItem in reportItems)
				{
					// Exact, case-sensitive match on the attribute; the file is saved only when at
					// least one item changed.
					if (reportItem.GetAttribute("networkName") == oldName)
					{
						reportItem.SetAttribute("networkName", newName);
						save = true;
					}
				}

				if (save)
				{
					doc.Save(fileName);
				}
			}
		}

		private static void RenameCustomViews(string oldName, string newName)
		{
			foreach (string fileName in APFileTypes.GetCustomViewFiles())
			{
				XmlDocument doc = CustomViewStorage.Load(fileName);

				XmlNode codeNode = doc.DocumentElement.SelectSingleNode("code");
				if (codeNode != null && codeNode.HasChildNodes)
				{
					// When the code element has children, the replace works on its first child,
					// such as a text or CDATA node.
					codeNode = codeNode.FirstChild;
				}

				if (codeNode != null)
				{
					// Matches the name only as a quoted string followed by a comma, e.g. "Plant
					// A", becomes "Plant B",.
					string key = string.Format("\"{0}\",", oldName);
					string value = string.Format("\"{0}\",", newName);

					if (codeNode.InnerText.Contains(key))
					{
						codeNode.InnerText = codeNode.InnerText.Replace(key, value);

						CustomViewStorage.DefaultStorage.Write(doc, fileName);
					}
				}
			}
		}
	}
}
