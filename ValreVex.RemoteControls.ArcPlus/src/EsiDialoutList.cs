/*
 * Holds one telephone dial-out list: a name read and written through the unit's pid data, plus a
 * collection of phone-number objects. The collection starts empty. EsiSettings.PrepareData fills
 * it and sets ListNumber, which PidChannelNumber returns, so each list's name pid is addressed by
 * its own list number.
 */
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ArcPlus.Protocol.Messages;

namespace ValreVex.RemoteControls.ArcPlus
{
	/// <summary>
	/// One telephone dial-out list; its channel number is the list number.
	/// </summary>
	public class EsiDialoutList : AlarmNotificationList
	{
		/// <summary>
		/// EsiSettings.PrepareData builds exactly this many lists, numbered 0 to 31.
		/// </summary>
		public const int MaxDialoutLists = 32;
		public const int MaxListNameLength = 16;

		/// <summary>
		/// Name storage is sized by MaxListNameLength, 16.
		/// </summary>
		[RequiredPidProperty]
		[PidProperty(PidParameter.EsiConfigPhoneListName, MaxListNameLength)]
		public override string ListName
		{
			get
			{
				return ArcData[PidParameter.EsiConfigPhoneListName, this].ToString();
			}
			set
			{
				ArcData[PidParameter.EsiConfigPhoneListName, this].SetData(value);
			}
		}

		public ArcPlusSettingsCollection<EsiPhoneNumber> PhoneNumbers
		{
			get;
			private set;
		}

		public EsiDialoutList(ArcPlusUnit myArcPlus)
			: base(myArcPlus)
		{
			PhoneNumbers = new ArcPlusSettingsCollection<EsiPhoneNumber>();
		}

		public override ushort PidChannelNumber
		{
			get
			{
				return ListNumber;
			}
		}
	}
}
