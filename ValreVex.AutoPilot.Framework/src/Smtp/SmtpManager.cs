/*
 * Sends email messages from a background queue, so callers do not wait for the SMTP exchange.
 * Initialize must be called with settings before QueueMessage accepts anything. QueueMessage
 * enqueues under s_queueLock and, if no processor is running, starts one through an asynchronous
 * delegate call. That processor dequeues and sends until the queue is empty, logging each failure
 * and moving on. s_settingsLock keeps a send and a settings replacement from overlapping.
 */
using System;
using System.Collections.Generic;
using System.Net.Mail;
using System.Text;
using MailKit.Net.Smtp;
using MimeKit;
using ValreVex.Core.ApplicationEvents;

namespace ValreVex.AutoPilot.Framework.Smtp
{
    public static class SmtpManager
    {
        private static bool s_initialized;
        private static SmtpSettings s_settings;

        private delegate void QueueProcessor();

        private static object s_settingsLock = new object();
        private static object s_queueLock = new object();
        private static Queue<MailMessageSettings> s_queue = new Queue<MailMessageSettings>();
        private static bool s_processing;

        public static IEnumerable<string> SplitAddressList(string list)
        {
            // All spaces are removed before splitting on semicolons and commas, so "a; b,c" gives
            // a, b and c. Doubled or trailing separators leave empty entries, and a null list
            // throws NullReferenceException.
            list = list.Replace(" ", "");
            return list.Split(new char[] { ';', ',' });
        }

        public static string JoinAddressList(IList<string> addresses)
        {
            var newAddressList = new StringBuilder();
            for (int i = 0; i < addresses.Count; ++i)
            {
                // Entries are joined with "; " with nothing after the last, so x and y become "x;
                // y", which SplitAddressList splits back into the same two entries.
                newAddressList.AppendFormat("{0}{1}", addresses[i], (i < addresses.Count - 1 ? "; " : ""));
            }
            return newAddressList.ToString();
        }

        /// <summary>
        /// Sets the email settings so emails can be sent.  This is called if the
        /// SMTP settings change.
        /// </summary>
        public static void Initialize(SmtpSettings settings)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            lock (s_settingsLock)
            {
                // Send holds this same lock while connecting and sending, so a change of settings
                // waits for a send in progress and takes effect for the next message.
                s_settings = settings;
                s_initialized = true;
            }
        }

        /// <summary>
        /// Adds an email message to a queue so the send doesn't hold the GUI for a
        /// long time.
        /// </summary>
        public static void QueueMessage(MailMessageSettings message)
        {
            if (message == null)
            {
                throw new ArgumentNullException("message");
            }
            if (!s_initialized)
            {
                throw new InvalidOperationException("SMTP Manager not initialized.");
            }

            lock (s_queueLock)
            {
                s_queue.Enqueue(message);
                // The flag is tested and set under the same lock that Dequeue clears it under. A
                // message added while the processor is finishing is therefore either taken by that
                // processor or starts a new one, and never sits unprocessed.
                if (!s_processing)
                {
                    s_processing = true;
                    var processor = new QueueProcessor(BeginProcessQueue);
                    // The callback calls EndInvoke to complete the asynchronous call, which
                    // rethrows any exception that escaped BeginProcessQueue.
                    processor.BeginInvoke(result =>
                    {
                        var invoker = (QueueProcessor)result.AsyncState;
                        invoker.EndInvoke(result);
                    },
                        processor);
                }
            }
        }

        private static void BeginProcessQueue()
        {
            while (true)
            {
                var message = Dequeue();
                if (message == null)
                {
                    break;
                }

                // Each failure is caught and logged so the loop keeps draining the queue. The
                // processor stops only when Dequeue returns null.
                try
                {
                    Send(message);
                }
                catch (SmtpFailedRecipientsException ex)
                {
                    ApplicationLog.WriteFormattedEntry(ex, "Unable to send mail message to one or more recipients. ({0})", ex.FailedRecipient);
                }
                catch (SmtpException ex)
                {
                    ApplicationLog.WriteFormattedEntry(ex, "Unable to send mail message. {0} ({1})", ex.Message, ex.StatusCode);
                }
                catch (ArgumentOutOfRangeException ex)
                {
                    // This handler must stay before the ArgumentException one:
                    // ArgumentOutOfRangeException derives from it, and C# rejects a catch already
                    // covered by an earlier one.
                    ApplicationLog.WriteEntry(ex, "Invalid SMTP port number.");
                }
                catch (ArgumentException ex)
                {
                    ApplicationLog.WriteEntry(ex, "Unable to send mail message. Email address may be invalid.");
                }
                catch (InvalidOperationException ex)
                {
                    ApplicationLog.WriteEntry(ex, "Unable to send mail message. SMTP is not initialized or from address is invalid.");
                }
                catch (Exception ex)
                {
                    ApplicationLog.WriteEntry(ex);
                }
            }
        }

        private static MailMessageSettings Dequeue()
        {
            MailMessageSettings message = null;

            lock (s_queueLock)
            {
                if (s_queue.Count > 0)
                {
                    message = s_queue.Dequeue();
                }
                else
                {
                    // Make sure no other thread called BeginProcessQueue since we were here.
                    s_processing = false;
                }
            }

            return message;
        }

        /// <summary>
        /// Sends an email message.
        /// </summary>
        private static void Send(MailMessageSettings message)
        {
            if (!s_initialized)
            {
                throw new InvalidOperationException("SMTP Manager is not initialized.");
            }

            if (s_settings.FromAddress == null)
            {
                throw new InvalidOperationException("From address is null.");
            }

            lock (s_settingsLock)
            {
                // Connecting, and authenticating when UseSecurity is set, happen inside
                // CreateSmtpClient, outside the inner try, so their failures propagate to the
                // queue loop.
                using (var client = s_settings.CreateSmtpClient())
                {
                    // Send the message!
                    try
                    {
                        var mimeMessage = message.ToMailMessage(s_settings.FromAddress);
                        client.Send(mimeMessage);
                        client.Disconnect(true);
                    }
                    catch (InvalidOperationException ex)
                    {
                        throw new ArgumentException("Invalid message settings.", "message", ex);
                    }
                    catch (Exception err)
                    {
                        // Other send failures are only logged here, so the attachment deletion
                        // below still runs after them.
                        ApplicationLog.WriteEntry(err);
                    }
                }
            }

            // Deletion runs after every attempt that did not leave the method by an exception.
            // TempFileMaintainer retries briefly if a file is still held.
            if (message.DeleteAttachmentsAfterSending)
            {
                foreach (var path in message.AttachmentPaths)
                {
                    TempFileMaintainer.DeleteFile(path);
                }
            }
        }

        /// <summary>Checks if the SMTP manager can send messages.</summary>
        public static bool IsReady()
        {
            lock (s_settingsLock)
            {
                // Ready means Initialize has run and the settings have a server name, a port from
                // 1 to 65534 and a from address.
                return s_initialized && s_settings.IsValid();
            }
        }

        /// <summary>Check if an email address is valid.</summary>
        /// <param name="emailAddress">The email address to check.</param>
        /// <returns>True if the email address is valid, false if it is not.</returns>
        public static bool IsValidEmailAddress(string emailAddress)
        {
            bool isValid = false;
            try
            {
                // The MailAddress constructor decides the answer: null, empty and badly formed
                // strings each throw one of the caught types, and each of those gives false.
                var address = new MailAddress(emailAddress);
                isValid = true;
            }
            catch (ArgumentNullException)
            {
            }
            catch (ArgumentException)
            {
            }
            catch (FormatException)
            {
            }
            return isValid;
        }
    }
}
