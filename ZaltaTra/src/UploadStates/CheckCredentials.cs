/*
 * Checks FTP login details by sending a print-working-directory request to the unit's FTP root on
 * the background task and reporting the result through the state's progress, complete and error
 * calls. The response stream is opened and disposed without being read, so the server accepting
 * the login is the whole test.
 */
using System;
using System.Windows.Forms;
using Ionic.Zip;
using System.IO;
using System.Net;
using System.ComponentModel;

namespace ZaltaTra.UploadStates
{
    public class CheckCredentials : UploadStateBase
    {
        private string m_IPAddress;
        private string m_Username;
        private string m_Password;
        private int m_ftpPort;
        public CheckCredentials(string IPAddress, int ftpPort, string Username, string Password)
        {
            m_IPAddress = IPAddress;
            m_Username = Username;
            m_Password = Password;
            m_ftpPort = ftpPort;
        }

        protected override void BackgroundTask(object sender, DoWorkEventArgs e)
        {
            // The URL has no path beyond the root, so only the address, port and credentials are
            // exercised.
            FtpWebRequest request = WebRequest.Create(new Uri(String.Format("ftp://{0}:{1}/",m_IPAddress,m_ftpPort)))
                as FtpWebRequest;
            request.Method = WebRequestMethods.Ftp.PrintWorkingDirectory;
            request.UseBinary = false;
            // Active mode is used here, unlike UploadWebPage, which tries passive mode first.
            request.UsePassive = false;
            request.KeepAlive = true;
            request.Credentials = new NetworkCredential(m_Username, m_Password);
            request.ConnectionGroupName = "group";

            // The progress report sits halfway because the single request has no finer steps.
            OnProgress(0.5f);
            try
            {
                using (var result = request.GetResponse())
                {
                    using (var stream = result.GetResponseStream())
                    {

                    }

                }
                // Completion is reported only when GetResponse returns without throwing.
                OnComplete();
            }
            catch (System.Exception ex)
            {
                Console.WriteLine(ex.Message);
                // Any failure, including a rejected login or an unreachable host, becomes a single
                // error report carrying the exception text.
                OnError("Error checking credentials: " + ex.Message);
            }
        }

        public override string Name
        {
            get { return "Checking credentials..."; }
        }
    }
}
