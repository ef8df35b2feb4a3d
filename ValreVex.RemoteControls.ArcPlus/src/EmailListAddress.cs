/*
 * One address slot within an email list; its channel number combines the owning list's number and
 * the slot's position.
 */
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ArcPlus.Protocol.Messages;
using System.Xml.Serialization;

namespace ValreVex.RemoteControls.ArcPlus
{
	public class EmailListAddress : ArcPlusSettings
	{
		public const int MaxEmailAddresses = 100;
		public const int MaxEmailAddressLength = 254;

		[BulkPidProperty]
		[PidProperty(PidParameter.EmailAddress, 1)]
		public string Address
		{
			get
			{
				return ArcData[PidParameter.EmailAddress, this].ToString();
			}
			set
			{
				ArcData[PidParameter.EmailAddress, this].SetData(value);
			}
		}

		public EmailList MyList {get; set;}
		public byte ListIndex { get; set; }

		public EmailListAddress(EmailList myList)
			: base(myList == null ? null : myList.MyArcPlus)
		{
			MyList = myList;
		}

		public override ushort PidChannelNumber
		{
			// List number in the high byte and slot index in the low byte; for example, list 2,
			// slot 5 gives 2<<8 + 5 = 517. MyList must be set.
			get { return (ushort)((MyList.ListNumber << 8) + ListIndex); }
		}
	}
}
