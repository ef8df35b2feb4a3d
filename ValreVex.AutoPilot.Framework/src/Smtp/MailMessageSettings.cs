/*
 * Holds the recipients, subject, body text and attachment paths of one outgoing email. Each
 * recipient is parsed into a System.Net.Mail MailAddress as the object is built, so a malformed
 * address fails in the constructor rather than at send time. Every public constructor chains to
 * the protected one, which starts with empty lists, and then replaces ToAddresses or
 * AttachmentPaths. ToMailMessage turns the values into a MimeKit message, and SmtpManager queues
 * instances and deletes the attachments afterwards when DeleteAttachmentsAfterSending is set.
 */
using System;
using System.Collections.Generic;
using System.Net.Mail;
using System.Text;
using MimeKit;

namespace ValreVex.AutoPilot.Framework.Smtp
{
    /// <summary>Defines email messages to send.</summary>
    public class MailMessageSettings
    {
        /// <summary>The list of addresses to send the email message to.</summary>
        public IEnumerable<MailAddress> ToAddresses { get; private set; }
        /// <summary>The subject line of the email message.</summary>
        public string Subject { get; private set; }
        /// <summary>The message of the email message.</summary>
        public string Message { get; private set; }
        /// <summary>Paths on the local file system of files to send attachments.</summary>
        public IEnumerable<string> AttachmentPaths { get; private set; }
        /// <summary>Delete the attachments after sending them.</summary>
        public bool DeleteAttachmentsAfterSending { get; set; }
        /// <summary>The name of a unit to send this message from.</summary>
        /// If FromUnit is not null, the display name of the From: field in the sent mail
        /// is set to the name of FromUnit.
        private string FromUnit { get; set; }

        /// <summary>
        /// Empty lists mean that a message built without attachments still gives ToMailMessage and
        /// the deletion step an empty sequence to enumerate rather than null.
        /// </summary>
        protected MailMessageSettings(string subject, string message)
        {
            ToAddresses = new List<MailAddress>();
            AttachmentPaths = new List<string>();
            Subject = subject;
            Message = message;
        }

        public MailMessageSettings(string to, string subject, string message)
            : this(subject, message)
        {
            // MailAddress throws on a null, empty or malformed string, so a bad recipient makes
            // this constructor throw.
            ToAddresses = new[] { CreateAddress(to) };
        }

        public MailMessageSettings(IEnumerable<string> to, string subject, string message)
            : this(subject, message)
        {
            if (to == null)
            {
                throw new ArgumentNullException("to");
            }
            try
            {
                // The sequence itself was checked above, so an ArgumentNullException here comes
                // from a null entry. It is rethrown as an ArgumentException that names the
                // parameter.
                ToAddresses = CreateAddress(to);
            }
            catch (ArgumentNullException ex)
            {
                throw new ArgumentException("to contains a null address.", "to", ex);
            }
        }

        public MailMessageSettings(string unitName, IEnumerable<string> to, string subject, string message)
            : this(to, subject, message)
        {
            // Only this constructor sets FromUnit, which ToMailMessage then uses as the sender's
            // display name.
            FromUnit = unitName;
        }

        public MailMessageSettings(string to, string subject, string message, string attachment)
            : this(to, subject, message)
        {
            AttachmentPaths = new[] { attachment };
        }

        public MailMessageSettings(string to, string subject, string message, IEnumerable<string> attachments)
            : this(to, subject, message)
        {
            if (attachments == null)
            {
                throw new ArgumentNullException("attachments");
            }
            // The sequence is stored as given and enumerated again later, both by ToMailMessage
            // and by the deletion step after sending.
            AttachmentPaths = attachments;
        }

        public MailMessageSettings(IEnumerable<string> to, string subject, string message, string attachment)
            : this(to, subject, message)
        {
            AttachmentPaths = new[] { attachment };
        }

        public MailMessageSettings(IEnumerable<string> to, string subject, string message, IEnumerable<string> attachments)
            : this(to, subject, message)
        {
            if (attachments == null)
            {
                throw new ArgumentNullException("attachments");
            }
            AttachmentPaths = attachments;
        }

        /// <summary>
        /// Gets a string containing all the ToAddresses joined with ", ".
        /// </summary>
        public string ToAddressList()
        {
            // Copying into a list allows indexing, so the separator goes only between entries. For
            // three recipients it follows the first two (i = 0 and 1) but not the last, and no
            // recipients yields an empty string.
            var addresses = new List<MailAddress>(ToAddresses);
            var addressList = new StringBuilder("");
            for (int i = 0; i < addresses.Count; ++i)
            {
                addressList.Append(addresses[i].Address);
                if (i < addresses.Count - 1)
                {
                    addressList.Append(", ");
                }
            }
            return addressList.ToString();
        }

        private static MailAddress CreateAddress(string address)
        {
            return new MailAddress(address);
        }

        private static IEnumerable<MailAddress> CreateAddress(IEnumerable<string> address)
        {
            var addresses = new List<MailAddress>();
            foreach (var item in address)
            {
                addresses.Add(CreateAddress(item));
            }
            return addresses;
        }

        /// <summary>Converts this object into an email message object for sending to an SMTP server.</summary>
        public MimeKit.MimeMessage ToMailMessage(MailAddress fromAddress)
        {
            if (fromAddress == null)
            {
                throw new ArgumentNullException("fromAddress");
            }

            try
            {
                var msg = new MimeMessage();
                foreach (var to in ToAddresses)
                {
                    // MailAddress.User is the local part before the at sign, so each recipient
                    // gets that as its display name alongside the full address.
                    msg.To.Add(new MailboxAddress(to.User, to.Address));
                }

                // With a unit name, the sender shows as that unit but keeps the configured
                // address. Otherwise the local part of the configured address becomes the display
                // name.
                if (FromUnit != null)
                {
                    msg.From.Add(new MailboxAddress(FromUnit, fromAddress.Address));
                }
                else
                {
                    msg.From.Add(new MailboxAddress(fromAddress.User, fromAddress.Address));
                }

                msg.Subject = Subject;

                var bodyBuilder = new BodyBuilder();
                bodyBuilder.TextBody = Message;
                foreach (var path in AttachmentPaths)
                {
                    // Attachments are added from the stored paths at conversion time, so the files
                    // are read only when the queued message is actually sent.
                    bodyBuilder.Attachments.Add(path);
                }
                msg.Body = bodyBuilder.ToMessageBody();

                return msg;
            }
            catch (ArgumentException ex)
            {
                // Argument and format errors are rethrown as InvalidOperationException.
                // SmtpManager.Send turns that into an ArgumentException, which its queue loop logs
                // as a possibly invalid address.
                throw new InvalidOperationException("Invalid mail message settings.", ex);
            }
            catch (FormatException ex)
            {
                throw new InvalidOperationException("Invalid mail message settings.", ex);
            }
        }
    }
}
