using System.IO;

namespace ValreVex.AutoPilot.Framework
{
	/// <summary>
	/// The file kinds the program opens and saves: their dialog filters, and the files of each kind in
	/// the user's folders (with subfolders).
	/// </summary>
	public static class APFileTypes
	{
		public const string CustomViewFileFilter = "Custom Views (*.cv)|*.cv|All Files (*.*)|*.*";
		public const string ReportFileFilter = "Reports (*.report)|*.report|All Files (*.*)|*.*";
		public const string JetFileFilter = "JET Files (*.jet)|*.jet|All Files (*.*)|*.*";
		public const string CalendarFileFilter = "Calendars (*.xml)|*.xml|All Files (*.*)|*.*";

		public static string[] GetCustomViewFiles()
		{
			return Directory.GetFiles(APPaths.UserFolders[AutoPilotUserFolder.CustomViews], "*.cv", SearchOption.AllDirectories);
		}

		public static string[] GetReportFiles()
		{
			return Directory.GetFiles(APPaths.UserFolders[AutoPilotUserFolder.Reports], "*.report", SearchOption.AllDirectories);
		}
	}
}
