/*
 * Uploads a web page file to the unit over FTP, trying passive mode first and active mode if that
 * fails. Each attempt builds a fresh request and an FtpState, starts an asynchronous
 * request-stream call, and blocks the worker thread on the state's event. The stream callback
 * copies the file in chunks while reporting progress, then starts the response call; the response
 * callback records the status or any exception and signals the event. The waiting attempt then
 * reads the exception from the shared state and returns success or a message, and BackgroundTask
 * reports completion or one combined error.
 */
using System;
using System.Windows.Forms;
using Ionic.Zip;
using System.IO;
using System.Net;
using System.ComponentModel;
using System.Security.Cryptography;
using ValreVex.Core;
using System.Threading;

namespace ZaltaTra.UploadStates
{
    public class UploadWebPage : UploadStateBase
    {
        // ManualResetEvent instances signal completion.
        public class FtpState
        {
            /// <summary>
            /// Created unsignalled; a callback sets it when the upload either finishes or fails.
            /// </summary>
            private ManualResetEvent wait;
            private FtpWebRequest request;
            private string fileName;
            /// <summary>
            /// Stays null on success; the waiting attempt treats any value as failure.
            /// </summary>
            private Exception operationException = null;
            private string status;
            /// <summary>
            /// Lets the static callbacks report progress on the state that started the upload.
            /// </summary>
            private UploadWebPage obj;

            public FtpState()
            {
                wait = new ManualResetEvent(false);
            }

            public ManualResetEvent OperationComplete
            {
                get { return wait; }
            }

            public FtpWebRequest Request
            {
                get { return request; }
                set { request = value; }
            }

            public string FileName
            {
                get { return fileName; }
                set { fileName = value; }
            }
            public Exception OperationException
            {
                get { return operationException; }
                set { operationException = value; }
            }
            public string StatusDescription
            {
                get { return status; }
                set { status = value; }
            }
            public UploadWebPage UploadState
            {
                get { return obj; }
                set { obj = value; }
            }
        }

        private string m_IPAddress;
        private string m_Username;
        private string m_Password;
        private string m_Filename;
        private int m_FtpPort;

        public UploadWebPage(string IPAddress, int FtpPort, string Username, string Password, string Filename)
        {
            m_IPAddress = IPAddress;
            m_Username = Username;
            m_Password = Password;
            m_Filename = Filename;
            m_FtpPort = FtpPort;
        }

        protected override void BackgroundTask(object sender, DoWorkEventArgs e)
        {
            string errorMessage = "";
            // Passive mode is tried first; only if it fails is the same upload repeated in active
            // mode, and only the second attempt's message is reported.
            if (!AttemptFtpUpload(true, out errorMessage))
            {
                if (!AttemptFtpUpload(false, out errorMessage))
                {
                    OnError("Error uploading web pages: " + errorMessage);
                    return;
                }
            }
            OnComplete();
        }

        /// <summary>
        /// Returns true only when the event is signalled within the request timeout and no callback
        /// recorded an exception; otherwise message holds the reason.
        /// </summary>
        bool AttemptFtpUpload(bool passiveMode, out string message)
        {
            FtpState state = new FtpState();
            try
            {
                FtpWebRequest request;


                string filename = m_Filename;

                // Get the FTP Request Object and specify to upload a file.

                request = GetFtpRequest(passiveMode);


                // The File which is going to be uploaded.

                state.Request = request;

                state.FileName = filename;
                state.UploadState = this;

                // Block the current thread until the whole operation is complete.

                ManualResetEvent wait = state.OperationComplete;

                // Start the asynchronous operation.
                IAsyncResult result = request.BeginGetRequestStream(
                    EndGetStreamCallback,
                    state);

                // Blocks the worker thread until a callback calls Set, or until the request
                // timeout passes, in which case the request is aborted.
                if (!wait.WaitOne(request.Timeout))
                {
                    // On timeout the request is aborted so the pending callbacks stop, and the
                    // attempt fails.
                    request.Abort();
                    message = "FTP operation timed out.";
                    return false;
                }

                if (state.OperationException != null)
                {
                    message = state.OperationException.Message;
                    return false;
                }
                message = "";
                return true;
            }
            catch (Exception e)
            {
                // An exception already stored by a callback takes priority over the one caught
                // here.
                message = state.OperationException != null ? state.OperationException.Message : e.Message;
                return false;
            }
        }

        private FtpWebRequest GetFtpRequest(bool usePassive)
        {
            // The remote file name is fixed as WebPages.bin whatever the local file is called.
            FtpWebRequest request = WebRequest.Create(new Uri(String.Format("ftp://{0}:{1}/WebPages.bin", m_IPAddress, m_FtpPort)))
                as FtpWebRequest;

            request.Method = WebRequestMethods.Ftp.UploadFile;
            // Binary mode keeps the file bytes unchanged during transfer.
            request.UseBinary = true;
            request.UsePassive = usePassive;
            request.KeepAlive = true;
            request.Credentials = new NetworkCredential(m_Username, m_Password);
            request.ConnectionGroupName = "group";

            // Still allow time for FTP server to upload entire web page tar ball in case of busy system
            // Large Control Interface, Program Editor, boot and kernel can take up to 22 seconds to complete upload
            request.Timeout = 30000;
            
            return request;
        }

        /// <summary>
        /// Runs when the request stream is ready; it must either start the response call or signal
        /// the event, or the attempt waits out the full timeout.
        /// </summary>
        private static void EndGetStreamCallback(IAsyncResult ar)
        {
            FtpState state = (FtpState)ar.AsyncState;

            Stream requestStream = null;
            // End the asynchronous call to get the request stream.
            try
            {
                requestStream = state.Request.EndGetRequestStream(ar);
                // Copy the file contents to the request stream.

                const int bufferLength = 2048;
                byte[] buffer = new byte[bufferLength];
                int count = 0;
                int readBytes = 0;
                FileInfo info = new FileInfo(state.FileName);
                long totalSize = info.Length;
                // The whole local file is streamed, so it must exist and be readable here or the
                // catch below records the failure.
                FileStream stream = File.OpenRead(state.FileName);
                do
                {
                    readBytes = stream.Read(buffer, 0, bufferLength);
                    requestStream.Write(buffer, 0, readBytes);
                    // Progress uses the count before this chunk is added. For a 5000-byte file
                    // read in 2048-byte chunks, reports are 0, 0.41, 0.82 and finally 1.0 on the
                    // empty read that ends the loop.
                    state.UploadState.OnProgress((float)count / (float)totalSize);
                    count += readBytes;
                }
                while (readBytes != 0);
                stream.Close();
                // Closing the request stream completes the upload before the server's response is
                // requested.
                requestStream.Close();

                // The event is not set here; the response callback does that once the server
                // replies.
                state.Request.BeginGetResponse(new AsyncCallback(EndGetResponseCallback), state);
            }
            catch (Exception e)
            {
                state.OperationException = e;
                // Setting the event wakes the waiting attempt at once instead of after the
                // timeout.
                state.OperationComplete.Set();
            }
        }

        private static void EndGetResponseCallback(IAsyncResult ar)
        {
            FtpState state = (FtpState)ar.AsyncState;

            FtpWebResponse response = null;
            try
            {
                // A server rejection of the upload surfaces here as an exception and is recorded
                // below.
                response = (FtpWebResponse)state.Request.EndGetResponse(ar);

                response.Close();

                state.StatusDescription = response.StatusDescription;

                // Success is signalled with OperationException still null.
                state.OperationComplete.Set();
            }
            catch (Exception e)
            {
                // The waiting attempt returns the failure; BackgroundTask reports it once.
                state.OperationException = e;
                state.OperationComplete.Set();

            }
        }

        public override string Name
        {
            get { return "Uploading web pages..."; }
        }
    }
}
