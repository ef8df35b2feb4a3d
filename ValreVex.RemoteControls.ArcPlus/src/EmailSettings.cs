/*
 * Exposes a unit's email server, credential and cloud-service settings as properties backed by
 * ArcData parameters. It also owns the tree of email lists and their address slots. PrepareData
 * rebuilds that tree from scratch, and both RefreshData and CreateDefaultData rebuild it before
 * acting on every address and list in turn.
 */
using System;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ArcPlus.Protocol.Messages;
using System.Xml.Serialization;

namespace ValreVex.RemoteControls.ArcPlus
{
	public class EmailSettings : ArcPlusSettings
	{
		[PidProperty(PidParameter.EmailServerName)]
		public string ServerName
		{
			get
			{
				return ArcData[PidParameter.EmailServerName, this].ToString();
			}
			set
			{
				ArcData[PidParameter.EmailServerName, this].SetData(value);
			}
		}

		[PidProperty(PidParameter.EmailServerPort, 2)]
		public UInt16 ServerPort
		{
			get
			{
				return ArcData[PidParameter.EmailServerPort, this].ToUInt16();
			}
			set
			{
				// A zero value is ignored, so the previous port is kept.
				if (value > 0)
				{
					ArcData[PidParameter.EmailServerPort, this].SetData(value);
				}
			}
		}

		[PidProperty(PidParameter.EmailUsername)]
		public string UserName
		{
			get
			{
				return ArcData[PidParameter.EmailUsername, this].ToString();
			}
			set
			{
				ArcData[PidParameter.EmailUsername, this].SetData(value);
			}
		}

		[PidProperty(PidParameter.EmailPassword)]
		public string Password
		{
			get
			{
				return ArcData[PidParameter.EmailPassword, this].ToString();
			}
			set
			{
				ArcData[PidParameter.EmailPassword, this].SetData(value);
			}
		}

		[PidProperty(PidParameter.EmailFrom)]
		public string FromAddress
		{
			get
			{
				return ArcData[PidParameter.EmailFrom, this].ToString();
			}
			set
			{
				ArcData[PidParameter.EmailFrom, this].SetData(value);
			}
		}

		[PidProperty(PidParameter.EmailReplyTo)]
		public string ReplyToAddress
		{
			get
			{
				return ArcData[PidParameter.EmailReplyTo, this].ToString();
			}
			set
			{
				ArcData[PidParameter.EmailReplyTo, this].SetData(value);
			}
		}

		[PidProperty(PidParameter.EmailMessageTimeout, 4)]
		public uint MessageTimeout
		{
			get
			{
				return ArcData[PidParameter.EmailMessageTimeout, this].ToUInt32();
			}
			set
			{
				ArcData[PidParameter.EmailMessageTimeout, this].SetData(value);
			}
		}

		[PidProperty(PidParameter.EmailUseCloudService, 1, new string[] { "3.0.2-3.999", "4.0.2-4.999", "5.0.2-999.999" })]
		public bool UseCloudService
		{
			get
			{
				return ArcData[PidParameter.EmailUseCloudService, this].ToBool();
			}
			set
			{
				ArcData[PidParameter.EmailUseCloudService, this].SetData(value);
			}
		}

		[PidProperty(PidParameter.EmailCloudServerName, 1, new string[] { "3.0.2-3.999", "4.0.2-4.999", "5.0.2-999.999" })]
		public string CloudServerName
		{
			get
			{
				return ArcData[PidParameter.EmailCloudServerName, this].ToString();
			}
			set
			{
				ArcData[PidParameter.EmailCloudServerName, this].SetData(value);
			}
		}

		[PidProperty(PidParameter.EmailCloudServerPort, 2, new string[] { "3.0.2-3.999", "4.0.2-4.999", "5.0.2-999.999" }, (ushort)4095)]
		public UInt16 CloudServerPort
		{
			get
			{
				return ArcData[PidParameter.EmailCloudServerPort, this].ToUInt16();
			}
			set
			{
				// As with ServerPort, zero is ignored and the stored value is left unchanged.
				if (value > 0)
				{
					ArcData[PidParameter.EmailCloudServerPort, this].SetData(value);
				}
			}
		}

		[PidProperty(PidParameter.EmailCloudProtocol, 1, new string[] { "3.0.2-3.999", "4.0.2-4.999", "5.0.2-999.999" })]
		public byte CloudProtocol
		{
			get
			{
				return ArcData[PidParameter.EmailCloudProtocol, this].ToByte();
			}
			set
			{
				ArcData[PidParameter.EmailCloudProtocol, this].SetData(value);
			}
		}

		[PidProperty(PidParameter.EmailCloudDebugEnable, 1, new string[] { "5.0.11-999.999" })]
		public bool CloudDebugEnable
		{
			get
			{
				return ArcData[PidParameter.EmailCloudDebugEnable, this].ToBool();
			}
			set
			{
				ArcData[PidParameter.EmailCloudDebugEnable, this].SetData(value);
			}
		}


		/// <summary>
		/// Created empty in the constructor and filled only by PrepareData.
		/// </summary>
		public ArcPlusSettingsCollection<EmailList> EmailLists
		{
			get;
			private set;
		}

		public EmailSettings(ArcPlusUnit myArcPlus)
			: base(myArcPlus)
		{
			EmailLists = new ArcPlusSettingsCollection<EmailList>();
		}

		/// <summary>
		/// Clears and recreates 32 lists with 100 address slots each, 3200 slots in total. List
		/// numbers run 0 to 31 and slot indexes 0 to 99, so address channels range from 0 up to
		/// (31&lt;&lt;8)+99, which is 8035.
		/// </summary>
		public override void PrepareData()
		{
			EmailLists.Clear();
			for (int i = 0; i < EmailList.MaxEmailLists; i++)
			{
				EmailList emailList = new EmailList(MyArcPlus);
				emailList.ListNumber = (byte)i;
				EmailLists.Add(emailList);
				for (int j = 0; j < EmailListAddress.MaxEmailAddresses; j++)
				{
					EmailListAddress address = new EmailListAddress(emailList);
					address.ListIndex = (byte)j;
					emailList.Addresses.Add(address);
				}
			}
		}

		/// <summary>
		/// Any earlier list objects are discarded by PrepareData. Within each list, the addresses
		/// are refreshed before the list itself.
		/// </summary>
		public override void RefreshData()
		{
			base.RefreshData();

			PrepareData();
			foreach (EmailList emailList in EmailLists)
			{
				foreach (EmailListAddress address in emailList.Addresses)
				{
					address.RefreshData();
				}
				emailList.RefreshData();
			}

			// Only queues a one-shot subscribe for EmailProgLockout; nothing is flushed here.
			if (ArcSite.Behavior.DownloadAllPids)
			{
				MyArcPlus.MySite.Connection.QueueMessage(new MsgSubscribeOneShot(
					new Pid(PidParameter.EmailProgLockout)),
					MyArcPlus.SiteLetter);
			}
		}

		/// <summary>
		/// Same rebuild-then-visit order as RefreshData, but it creates default values instead of
		/// refreshing.
		/// </summary>
		public override void CreateDefaultData()
		{
			base.CreateDefaultData();

			PrepareData();
			foreach (EmailList emailList in EmailLists)
			{
				foreach (EmailListAddress address in emailList.Addresses)
				{
					address.CreateDefaultData();
				}
				emailList.CreateDefaultData();
			}
		}
	}
}
