using System.Text;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ArcPlus.Protocol.Messages;
using ValreVex.RemoteControls.ArcPlus.Esi;
using System.Xml.Serialization;

namespace ValreVex.RemoteControls.ArcPlus
{
	/// <summary>
	/// Telephone voice-interface settings: phrases, timeouts, PINs, dial-out lists and site and
	/// macro presets.
	/// </summary>
	public class EsiSettings : ArcPlusSettings
	{
		/// <summary>
		/// Each message phrase is stored as 32 bytes and converted to and from an EsiPhrase on
		/// every access.
		/// </summary>
		[PidProperty(PidParameter.EsiGreetingMessage, 32)]
		public EsiPhrase GreetingMessage
		{
			get
			{
				return new EsiPhrase(ArcData[PidParameter.EsiGreetingMessage, this].Data);
			}
			set
			{
				// A null phrase throws here, since GetBytes is called on it.
				ArcData[PidParameter.EsiGreetingMessage, this].SetData(value.GetBytes());
			}
		}

		[PidProperty(PidParameter.EsiWelcomeMessage, 32)]
		public EsiPhrase WelcomeMessage
		{
			get
			{
				return new EsiPhrase(ArcData[PidParameter.EsiWelcomeMessage, this].Data);
			}
			set
			{
				ArcData[PidParameter.EsiWelcomeMessage, this].SetData(value.GetBytes());
			}
		}

		[PidProperty(PidParameter.EsiRejectionMessage, 32)]
		public EsiPhrase RejectionMessage
		{
			get
			{
				return new EsiPhrase(ArcData[PidParameter.EsiRejectionMessage, this].Data);
			}
			set
			{
				ArcData[PidParameter.EsiRejectionMessage, this].SetData(value.GetBytes());
			}
		}

		[PidProperty(PidParameter.EsiGoodbyeMessage, 32)]
		public EsiPhrase GoodbyeMessage
		{
			get
			{
				return new EsiPhrase(ArcData[PidParameter.EsiGoodbyeMessage, this].Data);
			}
			set
			{
				ArcData[PidParameter.EsiGoodbyeMessage, this].SetData(value.GetBytes());
			}
		}

		[PidProperty(PidParameter.EsiAlarmsTrigger)]
		public bool CallOnAlarms
		{
			get
			{
				return ArcData[PidParameter.EsiAlarmsTrigger, this].ToBool();
			}
			set
			{
				ArcData[PidParameter.EsiAlarmsTrigger, this].SetData(value);
			}
		}

		[PidProperty(PidParameter.EsiAnswer)]
		public bool Answer
		{
			get
			{
				return ArcData[PidParameter.EsiAnswer, this].ToBool();
			}
			set
			{
				ArcData[PidParameter.EsiAnswer, this].SetData(value);
			}
		}

		[PidProperty(PidParameter.EsiRingCount)]
		public byte RingCount
		{
			get
			{
				return ArcData[PidParameter.EsiRingCount, this].ToByte();
			}
			set
			{
				ArcData[PidParameter.EsiRingCount, this].SetData(value);
			}
		}

		[PidProperty(PidParameter.EsiToneDial)]
		public bool ToneDial
		{
			get
			{
				return ArcData[PidParameter.EsiToneDial, this].ToBool();
			}
			set
			{
				ArcData[PidParameter.EsiToneDial, this].SetData(value);
			}
		}

		[PidProperty(PidParameter.EsiExtdHelpTimeout, 4)]
		public uint ExtendedHelpTimeout
		{
			get
			{
				return ArcData[PidParameter.EsiExtdHelpTimeout, this].ToUInt32();
			}
			set
			{
				ArcData[PidParameter.EsiExtdHelpTimeout, this].SetData(value);
			}
		}

		[PidProperty(PidParameter.EsiGreetingTimeout, 4)]
		public uint GreetingTimeout
		{
			get
			{
				return ArcData[PidParameter.EsiGreetingTimeout, this].ToUInt32();
			}
			set
			{
				ArcData[PidParameter.EsiGreetingTimeout, this].SetData(value);
			}
		}

		[PidProperty(PidParameter.EsiGreetingRepeatCount)]
		public byte GreetingRepeatCount
		{
			get
			{
				return ArcData[PidParameter.EsiGreetingRepeatCount, this].ToByte();
			}
			set
			{
				ArcData[PidParameter.EsiGreetingRepeatCount, this].SetData(value);
			}
		}

		[PidProperty(PidParameter.EsiLogonTimeout, 4)]
		public uint LogOnTimeout
		{
			get
			{
				return ArcData[PidParameter.EsiLogonTimeout, this].ToUInt32();
			}
			set
			{
				ArcData[PidParameter.EsiLogonTimeout, this].SetData(value);
			}
		}

		public ArcPlusSettingsCollection<EsiDialoutList> DialoutLists
		{
			get;
			private set;
		}

		[PidProperty(PidParameter.EsiTimeBetweenDials, 4)]
		public uint TimeBetweenDialouts
		{
			get
			{
				return ArcData[PidParameter.EsiTimeBetweenDials, this].ToUInt32();
			}
			set
			{
				ArcData[PidParameter.EsiTimeBetweenDials, this].SetData(value);
			}
		}

		[PidProperty(PidParameter.EsiNetSubHelpTimeout, 4)]
		public uint NetworkSubscribeTimeout
		{
			get
			{
				return ArcData[PidParameter.EsiNetSubHelpTimeout, this].ToUInt32();
			}
			set
			{
				ArcData[PidParameter.EsiNetSubHelpTimeout, this].SetData(value);
			}
		}

		[PidProperty(PidParameter.EsiCmdTimeout, 4)]
		public uint CommandTimeout
		{
			get
			{
				return ArcData[PidParameter.EsiCmdTimeout, this].ToUInt32();
			}
			set
			{
				ArcData[PidParameter.EsiCmdTimeout, this].SetData(value);
			}
		}

		[PidProperty(PidParameter.EsiContextHelpTimeout, 4)]
		public uint ContextHelpTimeout
		{
			get
			{
				return ArcData[PidParameter.EsiContextHelpTimeout, this].ToUInt32();
			}
			set
			{
				ArcData[PidParameter.EsiContextHelpTimeout, this].SetData(value);
			}
		}

		[PidProperty(PidParameter.EsiCmdHelpTimeout, 4)]
		public uint CommandHelpTimeout
		{
			get
			{
				return ArcData[PidParameter.EsiCmdHelpTimeout, this].ToUInt32();
			}
			set
			{
				ArcData[PidParameter.EsiCmdHelpTimeout, this].SetData(value);
			}
		}

		[PidProperty(PidParameter.EsiLastChanceTimeout, 4)]
		public uint LastChanceTimeout
		{
			get
			{
				return ArcData[PidParameter.EsiLastChanceTimeout, this].ToUInt32();
			}
			set
			{
				ArcData[PidParameter.EsiLastChanceTimeout, this].SetData(value);
			}
		}

		public ArcPlusSettingsCollection<EsiSitePreset> SitePresets
		{
			get;
			private set;
		}

		public ArcPlusSettingsCollection<EsiMacroPreset> MacroPresets
		{
			get;
			private set;
		}

		/// <summary>
		/// The PINs are declared with a size of 0, unlike the fixed sizes used elsewhere.
		/// </summary>
		[PidProperty(PidParameter.EsiMasterPIN, 0)]
		public string MasterPin
		{
			get
			{
				return ArcData[PidParameter.EsiMasterPIN, this].ToString();
			}
			set
			{
				ArcData[PidParameter.EsiMasterPIN, this].SetData(value);
			}
		}

		[PidProperty(PidParameter.EsiUserPIN, 0)]
		public string UserPin
		{
			get
			{
				return ArcData[PidParameter.EsiUserPIN, this].ToString();
			}
			set
			{
				ArcData[PidParameter.EsiUserPIN, this].SetData(value);
			}
		}

		public EsiSettings(ArcPlusUnit myArcPlus)
			: base(myArcPlus)
		{
			DialoutLists = new ArcPlusSettingsCollection<EsiDialoutList>();
			SitePresets = new ArcPlusSettingsCollection<EsiSitePreset>();
			MacroPresets = new ArcPlusSettingsCollection<EsiMacroPreset>();
		}

		/// <summary>
		/// Builds 32 dial-out lists of 12 numbers each, plus 98 site presets and 98 macro presets,
		/// discarding previous objects.
		/// </summary>
		public override void PrepareData()
		{
			DialoutLists.Clear();
			for (int i = 0; i < EsiDialoutList.MaxDialoutLists; i++)
			{
				EsiDialoutList dialout = new EsiDialoutList(MyArcPlus);
				dialout.ListNumber = (byte)i;
				DialoutLists.Add(dialout);
				// Twelve phone-number slots per dial-out list.
				for (int j = 0; j < 12; j++)
				{
					EsiPhoneNumber number = new EsiPhoneNumber(dialout);
					number.ListIndex = (byte)j;
					dialout.PhoneNumbers.Add(number);
				}
			}

			SitePresets.Clear();
			// Presets use indices 0..97, which fit in the byte ListIndex.
			for (int i = 0; i < 98; i++)
			{
				EsiSitePreset sitePreset = new EsiSitePreset(MyArcPlus);
				sitePreset.ListIndex = (byte)i;
				SitePresets.Add(sitePreset);
			}

			MacroPresets.Clear();
			for (int i = 0; i < 98; i++)
			{
				EsiMacroPreset macroPreset = new EsiMacroPreset(MyArcPlus);
				macroPreset.ListIndex = (byte)i;
				MacroPresets.Add(macroPreset);
			}
		}

		/// <summary>
		/// Recreates every child object before refreshing it, children before their parent list.
		/// </summary>
		public override void RefreshData()
		{
			base.RefreshData();

			PrepareData();
			foreach (EsiDialoutList list in DialoutLists)
			{
				foreach (EsiPhoneNumber number in list.PhoneNumbers)
				{
					number.RefreshData();
				}
				list.RefreshData();
			}
			foreach (EsiSitePreset preset in SitePresets)
			{
				preset.RefreshData();
			}
			foreach (EsiMacroPreset preset in MacroPresets)
			{
				preset.RefreshData();
			}

			// Unlike the e-mail settings, the lockout here is requested regardless of the download
			// behavior.
			MyArcPlus.MySite.Connection.QueueMessage(new MsgSubscribeOneShot(
				new Pid(PidParameter.EsiProgLockout)),
				MyArcPlus.SiteLetter);
		}

		public override void CreateDefaultData()
		{
			base.CreateDefaultData();

			PrepareData();
			foreach (EsiDialoutList list in DialoutLists)
			{
				foreach (EsiPhoneNumber number in list.PhoneNumbers)
				{
					number.CreateDefaultData();
				}
				list.CreateDefaultData();
			}
			foreach (EsiSitePreset preset in SitePresets)
			{
				preset.CreateDefaultData();
			}
			foreach (EsiMacroPreset preset in MacroPresets)
			{
				preset.CreateDefaultData();
			}
		}
	}
}
