/*
 * Exposes a unit's telephone voice-interface configuration as properties that read and write typed
 * values in the unit's pid data store, alongside collections of child settings objects.
 * PrepareData rebuilds the dial-out lists with their phone-number slots, then the site presets and
 * the macro presets. RefreshData and CreateDefaultData both call PrepareData first and then visit
 * every child, with phone numbers ahead of their own list and presets last. Only RefreshData also
 * queues a one-shot subscription for the programming lockout pid. After construction the
 * collections stay empty until one of these three methods runs.
 */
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
		[PidProperty(PidParameter.EsiConfigGreetingMessage, 32)]
		public EsiPhrase GreetingMessage
		{
			get
			{
				return new EsiPhrase(ArcData[PidParameter.EsiConfigGreetingMessage, this].Data);
			}
			set
			{
				// A null phrase throws here, since GetBytes is called on it.
				ArcData[PidParameter.EsiConfigGreetingMessage, this].SetData(value.GetBytes());
			}
		}

		[PidProperty(PidParameter.EsiConfigWelcomeMessage, 32)]
		public EsiPhrase WelcomeMessage
		{
			get
			{
				return new EsiPhrase(ArcData[PidParameter.EsiConfigWelcomeMessage, this].Data);
			}
			set
			{
				ArcData[PidParameter.EsiConfigWelcomeMessage, this].SetData(value.GetBytes());
			}
		}

		[PidProperty(PidParameter.EsiConfigRejectionMessage, 32)]
		public EsiPhrase RejectionMessage
		{
			get
			{
				return new EsiPhrase(ArcData[PidParameter.EsiConfigRejectionMessage, this].Data);
			}
			set
			{
				ArcData[PidParameter.EsiConfigRejectionMessage, this].SetData(value.GetBytes());
			}
		}

		[PidProperty(PidParameter.EsiConfigGoodbyeMessage, 32)]
		public EsiPhrase GoodbyeMessage
		{
			get
			{
				return new EsiPhrase(ArcData[PidParameter.EsiConfigGoodbyeMessage, this].Data);
			}
			set
			{
				ArcData[PidParameter.EsiConfigGoodbyeMessage, this].SetData(value.GetBytes());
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

		[PidProperty(PidParameter.EsiConfigAnswer)]
		public bool Answer
		{
			get
			{
				return ArcData[PidParameter.EsiConfigAnswer, this].ToBool();
			}
			set
			{
				ArcData[PidParameter.EsiConfigAnswer, this].SetData(value);
			}
		}

		/// <summary>
		/// RingCount is a single byte, so its values run from 0 to 255; GreetingRepeatCount uses
		/// the same byte form.
		/// </summary>
		[PidProperty(PidParameter.EsiConfigRingCount)]
		public byte RingCount
		{
			get
			{
				return ArcData[PidParameter.EsiConfigRingCount, this].ToByte();
			}
			set
			{
				ArcData[PidParameter.EsiConfigRingCount, this].SetData(value);
			}
		}

		[PidProperty(PidParameter.EsiConfigToneDial)]
		public bool ToneDial
		{
			get
			{
				return ArcData[PidParameter.EsiConfigToneDial, this].ToBool();
			}
			set
			{
				ArcData[PidParameter.EsiConfigToneDial, this].SetData(value);
			}
		}

		/// <summary>
		/// Properties declared with size 4 are read with ToUInt32 and written as uint, and every
		/// timeout below uses the same pairing.
		/// </summary>
		[PidProperty(PidParameter.EsiConfigExtendedContextHelpTimeout, 4)]
		public uint ExtendedHelpTimeout
		{
			get
			{
				return ArcData[PidParameter.EsiConfigExtendedContextHelpTimeout, this].ToUInt32();
			}
			set
			{
				ArcData[PidParameter.EsiConfigExtendedContextHelpTimeout, this].SetData(value);
			}
		}

		[PidProperty(PidParameter.EsiConfigGreetingTimeout, 4)]
		public uint GreetingTimeout
		{
			get
			{
				return ArcData[PidParameter.EsiConfigGreetingTimeout, this].ToUInt32();
			}
			set
			{
				ArcData[PidParameter.EsiConfigGreetingTimeout, this].SetData(value);
			}
		}

		[PidProperty(PidParameter.EsiConfigGreetingRepeatCount)]
		public byte GreetingRepeatCount
		{
			get
			{
				return ArcData[PidParameter.EsiConfigGreetingRepeatCount, this].ToByte();
			}
			set
			{
				ArcData[PidParameter.EsiConfigGreetingRepeatCount, this].SetData(value);
			}
		}

		[PidProperty(PidParameter.EsiConfigLoginTimeout, 4)]
		public uint LogOnTimeout
		{
			get
			{
				return ArcData[PidParameter.EsiConfigLoginTimeout, this].ToUInt32();
			}
			set
			{
				ArcData[PidParameter.EsiConfigLoginTimeout, this].SetData(value);
			}
		}

		/// <summary>
		/// Only the constructor assigns this collection. PrepareData clears and refills the same
		/// instance, so a reference to the collection itself stays usable, while the lists inside
		/// it are replaced on every rebuild.
		/// </summary>
		public ArcPlusSettingsCollection<EsiDialoutList> DialoutLists
		{
			get;
			private set;
		}

		[PidProperty(PidParameter.EsiConfigTimeBetweenDialOuts, 4)]
		public uint TimeBetweenDialouts
		{
			get
			{
				return ArcData[PidParameter.EsiConfigTimeBetweenDialOuts, this].ToUInt32();
			}
			set
			{
				ArcData[PidParameter.EsiConfigTimeBetweenDialOuts, this].SetData(value);
			}
		}

		[PidProperty(PidParameter.EsiConfigNetworkSubscribeTimeout, 4)]
		public uint NetworkSubscribeTimeout
		{
			get
			{
				return ArcData[PidParameter.EsiConfigNetworkSubscribeTimeout, this].ToUInt32();
			}
			set
			{
				ArcData[PidParameter.EsiConfigNetworkSubscribeTimeout, this].SetData(value);
			}
		}

		[PidProperty(PidParameter.EsiConfigCommandTimeout, 4)]
		public uint CommandTimeout
		{
			get
			{
				return ArcData[PidParameter.EsiConfigCommandTimeout, this].ToUInt32();
			}
			set
			{
				ArcData[PidParameter.EsiConfigCommandTimeout, this].SetData(value);
			}
		}

		[PidProperty(PidParameter.EsiConfigContextHelpTimeout, 4)]
		public uint ContextHelpTimeout
		{
			get
			{
				return ArcData[PidParameter.EsiConfigContextHelpTimeout, this].ToUInt32();
			}
			set
			{
				ArcData[PidParameter.EsiConfigContextHelpTimeout, this].SetData(value);
			}
		}

		[PidProperty(PidParameter.EsiConfigCommandHelpTimeout, 4)]
		public uint CommandHelpTimeout
		{
			get
			{
				return ArcData[PidParameter.EsiConfigCommandHelpTimeout, this].ToUInt32();
			}
			set
			{
				ArcData[PidParameter.EsiConfigCommandHelpTimeout, this].SetData(value);
			}
		}

		[PidProperty(PidParameter.EsiConfigLastChanceTimeout, 4)]
		public uint LastChanceTimeout
		{
			get
			{
				return ArcData[PidParameter.EsiConfigLastChanceTimeout, this].ToUInt32();
			}
			set
			{
				ArcData[PidParameter.EsiConfigLastChanceTimeout, this].SetData(value);
			}
		}

		/// <summary>
		/// PrepareData fills this with one EsiSitePreset per index, and each preset is built from
		/// the unit rather than from a parent list.
		/// </summary>
		public ArcPlusSettingsCollection<EsiSitePreset> SitePresets
		{
			get;
			private set;
		}

		/// <summary>
		/// Built in the same way as SitePresets, with one EsiMacroPreset per index.
		/// </summary>
		public ArcPlusSettingsCollection<EsiMacroPreset> MacroPresets
		{
			get;
			private set;
		}

		/// <summary>
		/// The PINs are declared with a size of 0, unlike the fixed sizes used elsewhere.
		/// </summary>
		[PidProperty(PidParameter.EsiConfigMasterPasscode, 0)]
		public string MasterPin
		{
			get
			{
				return ArcData[PidParameter.EsiConfigMasterPasscode, this].ToString();
			}
			set
			{
				ArcData[PidParameter.EsiConfigMasterPasscode, this].SetData(value);
			}
		}

		[PidProperty(PidParameter.EsiConfigUserPasscode, 0)]
		public string UserPin
		{
			get
			{
				return ArcData[PidParameter.EsiConfigUserPasscode, this].ToString();
			}
			set
			{
				ArcData[PidParameter.EsiConfigUserPasscode, this].SetData(value);
			}
		}

		/// <summary>
		/// Only empty collections are created here; no list, phone number or preset exists until
		/// PrepareData, RefreshData or CreateDefaultData runs.
		/// </summary>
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
			// Each collection is cleared before it is refilled, so a repeated call replaces the
			// objects instead of appending a second set.
			DialoutLists.Clear();
			for (int i = 0; i < EsiDialoutList.MaxDialoutLists; i++)
			{
				EsiDialoutList dialout = new EsiDialoutList(MyArcPlus);
				// The loop index, from 0 to 31, becomes the list number, and the list returns it
				// as its PidChannelNumber.
				dialout.ListNumber = (byte)i;
				DialoutLists.Add(dialout);
				// Twelve phone-number slots per dial-out list.
				for (int j = 0; j < EsiPhoneNumber.MaxPhoneNumbers; j++)
				{
					// Each number gets its parent list through the constructor, and ListIndex j
					// records its position within that list.
					EsiPhoneNumber number = new EsiPhoneNumber(dialout);
					number.ListIndex = (byte)j;
					dialout.PhoneNumbers.Add(number);
				}
			}

			SitePresets.Clear();
			// Presets use indices 0..97, which fit in the byte ListIndex.
			for (int i = 0; i < EsiSitePreset.MaxPresets; i++)
			{
				// Preset ListIndex comes straight from the loop counter i.
				EsiSitePreset sitePreset = new EsiSitePreset(MyArcPlus);
				sitePreset.ListIndex = (byte)i;
				SitePresets.Add(sitePreset);
			}

			MacroPresets.Clear();
			for (int i = 0; i < EsiMacroPreset.MaxPresets; i++)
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
			// The base refresh runs before PrepareData replaces the child objects.
			base.RefreshData();

			// PrepareData runs on every refresh, so any list, phone number or preset obtained
			// before this call is no longer in the collections afterwards.
			PrepareData();
			foreach (EsiDialoutList list in DialoutLists)
			{
				foreach (EsiPhoneNumber number in list.PhoneNumbers)
				{
					// Every phone number in a list is refreshed before that list's own
					// RefreshData.
					number.RefreshData();
				}
				list.RefreshData();
			}
			// Presets are refreshed only after all dial-out lists are done.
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

		/// <summary>
		/// Follows the same order as RefreshData: base defaults, then a rebuild, then defaults for
		/// each phone number, each list and each preset. No lockout subscription is queued here.
		/// </summary>
		public override void CreateDefaultData()
		{
			base.CreateDefaultData();

			// Rebuilding first means the defaults are applied to newly created objects, not to
			// earlier instances.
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
