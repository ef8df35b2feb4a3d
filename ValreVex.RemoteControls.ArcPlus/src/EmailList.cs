/*
 * Models one email notification list on a unit. Its name is bound to an ArcData parameter on the
 * list-number channel, and it holds the list's address entries. It can also send a test message
 * for the list over the site connection.
 */
using System;
using System.Text;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ArcPlus.Protocol.Messages;

namespace ValreVex.RemoteControls.ArcPlus
{
	public class EmailList : AlarmNotificationList
	{
		public const int MaxListDataSize = 1024;
		public const int MaxEmailLists = 32;
		public const int MaxTestMessageLength = 255;
		public const int MaxListNameLength = 16;

		[RequiredPidProperty]
		[PidProperty(PidParameter.EmailAddressListName, 1)]
		public override string ListName
		{
			get
			{
				return ArcData[PidParameter.EmailAddressListName, this].ToString();
			}
			set
			{
				ArcData[PidParameter.EmailAddressListName, this].SetData(value);
			}
		}

		private ArcPlusSettingsCollection<EmailListAddress> m_addresses = new ArcPlusSettingsCollection<EmailListAddress>();

		public ArcPlusSettingsCollection<EmailListAddress> Addresses
		{
			get
			{
				return m_addresses;
			}
		}

		/// <summary>
		/// Total number of characters across all address strings in Addresses.
		/// </summary>
		public int DataSize
		{
			get
			{
				int count = 0;
				foreach (EmailListAddress address in Addresses)
				{
					count += address.Address.Length;
				}
				return count;
			}
		}

		public EmailList(ArcPlusUnit myArcPlus)
			: base(myArcPlus)
		{
		}

		public override ushort PidChannelNumber
		{
			get { return ListNumber; }
		}

		/// <summary>
		/// Builds "subject CR message NUL". The 255 limit applies to the whole string, so subject
		/// plus message may be at most 253 characters, as the exception text says. ASCII encoding
		/// turns non-ASCII characters into '?'. The message is queued on this list's channel and
		/// flushed immediately.
		/// </summary>
		public void SendTestMessage(string subject, string message)
		{
			string subjectAndMessage = String.Format("{0}\r{1}\0", subject, message);
			if (subjectAndMessage.Length > MaxTestMessageLength)
			{
				throw new ArgumentException("Subject and message cannot exceed " + (MaxTestMessageLength - 2) + " characters.");
			}
			byte[] data = Encoding.ASCII.GetBytes(subjectAndMessage);
			MsgSetParameter msgTest = new MsgSetParameter(new Pid(PidParameter.EmailTestMessage, ListNumber), data);
			MyArcPlus.MySite.Connection.QueueMessage(msgTest, MyArcPlus.SiteLetter);
			MyArcPlus.MySite.Connection.FlushQueue();
		}
	}
}
