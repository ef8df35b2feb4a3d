/*
 * A console tool that finds every .cv file under the user Views folder and its subfolders, then
 * processes each file by opening it in an EditorForm and closing the form. Main first installs
 * exception handlers, then runs the upgrade. SiteManager is initialized before the file loop
 * starts. A static counter shared by the two UpgradeCustomViewFiles overloads tallies failed files
 * for the closing summary.
 */
using System;
using System.IO;

using System.Windows.Forms;

using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.CustomViews;
using ValreVex.AutoPilot.CustomViews.UI;
using ValreVex.AutoPilot.CustomViews.UI.Design;
using ValreVex.AutoPilot.Reports;

namespace UpdateCustomViewFormat {
    class Program {
        private static int failedCount;

        [STAThread]
        static void Main(string[] args) {
            // Both handlers have empty bodies and write nothing.
            Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

            UpgradeCustomViewFiles();
        }

        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e) { }

        static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e) { }

        private static void UpgradeCustomViewFiles()
        {
            Console.WriteLine("Upgrading the Custom View Files...");

	    // With SearchOption.AllDirectories, this pattern matches .cv files at any depth below the
	    // Views folder.
	    string path = @"*.cv";
            string folder = APPaths.UserFolders[AutoPilotUserFolder.Views];

	    try {

                SiteManager.Initialize();

                // Custom Views
                UpgradeCustomViewFiles(Directory.GetFiles(folder, path, SearchOption.AllDirectories));

                // failedCount is incremented only in the per-file catch, so zero means every file
                // opened and closed without throwing.
                if (failedCount == 0)
                    Console.WriteLine("All files upgraded.");
                else
                    Console.WriteLine(failedCount + " file(s) could not be upgraded.");
            }
            catch (System.Exception ex)
            {
                // An exception here ends the whole run, for example from initialization or the
                // folder search, and no summary line is printed.
                Console.WriteLine(ex.ToString() + ": " + ex.Message + ":  ");
            }
        }

        private static void UpgradeCustomViewFiles(string[] files)
        {
            DefaultViewService service = new DefaultViewService();

            ArrowLed led = new ArrowLed();

            foreach (string file in files)
            {
                // A new form is built for each file. The using block disposes it even when the
                // catch skips to the next file.
                using (EditorForm form = new EditorForm(new CustomViewReportPrinter(), service))
                {

                    Console.Write("Updating " + file + "...");
                    try
                    {
                        form.OpenFile(file);
                        form.Close();
                    }
                    catch (System.Exception ex)
                    {
                        Console.WriteLine(" Failed: " + ex.Message);
                        failedCount++;
                        continue;
                    }

                    Console.WriteLine(" Done.");
                }
            }
        }

    }
}
