/*
 * Cleans the raw bytes stored for PID parameters before the rest of the program uses them.
 * Validate picks a checking method for each parameter through the PidValidatorAttribute markers on
 * the public static methods below. It finds these by reflection on its first call and keeps them
 * in a static dictionary. The chosen method gets the bytes by ref: it can replace out-of-range
 * numbers with the attribute's default, turn control characters in strings into spaces, cut
 * strings to length, or hand back a resized array. Each correction is logged as a warning together
 * with the caller's location, and the boolean result is true only when a validator reports that it
 * rewrote bytes.
 */
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.ArcPlus.Esi;
using ValreVex.Core;
using System;
using System.Reflection;
using System.Collections.Generic;

namespace ValreVex.RemoteControls.ArcPlus.Protocol
{
    /// <summary>
    /// The only state is the lazily built lookup. Every validator has the same signature so
    /// Validate can call it through ValidationMethod. A validator returns true only after it has
    /// written into Data; false means the bytes were left as they came or only extended.
    /// </summary>
    public static class PidValidator
    {
        #region Internal classes

        /// <summary>
        /// The signature every marked method must match exactly, since Delegate.CreateDelegate in
        /// Validate throws for a mismatch. Data is passed by ref so a validator can replace the
        /// caller's array with a resized one.
        /// </summary>
        private delegate bool ValidationMethod(Pid Pid, ref byte[] Data, PidValidatorAttribute validator, string location);

        /// <summary>
        /// Pairs a bound validator with the attribute instance that registered it, so one method
        /// can serve many parameters, each with its own minimum, maximum, default or string length.
        /// </summary>
        private struct ValidatorData
        {
            public ValidationMethod Method;
            public PidValidatorAttribute Attribute;
        };

        #endregion

        /// <summary>
        /// Lookup from parameter to validator. It is null until the first Validate call fills it,
        /// and all later calls reuse it. It holds one entry per PidValidatorAttribute found.
        /// </summary>
        private static Dictionary<PidParameter, ValidatorData> m_PidValidator;
        /// <summary>
        /// Label size that ValidateOutputLcdLabels measures against; the attributes on that method
        /// register LongCommandLabelLength + 1.
        /// </summary>
        public const int LongCommandLabelLength = 24;
        /// <summary>
        /// ValidateEsiWord looks up word values below this count in the ESI dictionary. Values at
        /// or above it skip the lookup and face only the range check.
        /// </summary>
        public const int NumberOfSystemWords = 1024;

        #region Validators

        /// <summary>
        /// Parameters listed here get an entry in the lookup, so Validate reaches this method and
        /// returns false with Data unchanged, the same result as an unlisted parameter.
        /// </summary>
        [PidValidator(PidParameter.IfcVersion)]
        [PidValidator(PidParameter.DeiceType)]
        [PidValidator(PidParameter.UTypeNumber)]
        [PidValidator(PidParameter.NominalEarthGroundCurrent)]
        [PidValidator(PidParameter.UnitStatus)]
        [PidValidator(PidParameter.StationType)]
        [PidValidator(PidParameter.ControlSource)]
        [PidValidator(PidParameter.RemoteAlarmStatus)]
        [PidValidator(PidParameter.RemoteBeaconEnable)]
        [PidValidator(PidParameter.RemoteBeaconPeriod)]
        [PidValidator(PidParameter.RemoteBeaconVolume)]
        [PidValidator(PidParameter.IcomSelectedInput)]
        [PidValidator(PidParameter.RepeaterType)]
        [PidValidator(PidParameter.UnitCBaud)]
        [PidValidator(PidParameter.UnitCEnabled)]
        [PidValidator(PidParameter.UnitCMode)]
        [PidValidator(PidParameter.GPSLocalTimeOffset)]
        [PidValidator(PidParameter.CurrentUTCLeapSeconds)]
        [PidValidator(PidParameter.PAUnitType)]
        [PidValidator(PidParameter.PABeaconFM1)]
        [PidValidator(PidParameter.PABeaconFM2)]
        [PidValidator(PidParameter.PABeaconFM3)]
        [PidValidator(PidParameter.PABeaconFM4)]
        [PidValidator(PidParameter.PABeaconFM5)]
        [PidValidator(PidParameter.PABeaconFM6)]
        [PidValidator(PidParameter.PABeaconFM7)]
        [PidValidator(PidParameter.RemoteUnitLockControl)] 
        [PidValidator(PidParameter.RepeaterRelayType)]
        [PidValidator(PidParameter.EnableBIT)]
        [PidValidator(PidParameter.EnableFM7NoInput)]
        [PidValidator((PidParameter)1074)]
        [PidValidator((PidParameter)1076)]
        [PidValidator((PidParameter)1306)]
        [PidValidator((PidParameter)1308)]
        [PidValidator((PidParameter)1311)]
        [PidValidator((PidParameter)1313)]
        [PidValidator((PidParameter)1568)]
        [PidValidator((PidParameter)1813)]
        [PidValidator((PidParameter)2068)]
        [PidValidator((PidParameter)2072)]
        [PidValidator((PidParameter)2074)]
        [PidValidator((PidParameter)2084)]
        [PidValidator((PidParameter)4385)]
        [PidValidator((PidParameter)4402)]
        [PidValidator((PidParameter)4625)]
        [PidValidator((PidParameter)4626)]
        [PidValidator((PidParameter)4628)]
        [PidValidator((PidParameter)4629)]
        [PidValidator((PidParameter)4631)]
        [PidValidator((PidParameter)4634)]
        [PidValidator((PidParameter)4635)]
        [PidValidator((PidParameter)4881)]
        [PidValidator((PidParameter)2086)]
        [PidValidator((PidParameter)2087)]
        [PidValidator((PidParameter)2076)]
        [PidValidator((PidParameter)5393)]
        [PidValidator((PidParameter)7682)]
        [PidValidator((PidParameter)280)]
        [PidValidator((PidParameter)3856)]
        [PidValidator((PidParameter)5392)]
        [PidValidator((PidParameter)5394)]
        [PidValidator((PidParameter)7688)]
        [PidValidator((PidParameter)7687)]
        [PidValidator((PidParameter)2320)]
        [PidValidator((PidParameter)290)]
        [PidValidator((PidParameter)2336)]
        [PidValidator((PidParameter)2335)]
        [PidValidator((PidParameter)7686)]
        [PidValidator((PidParameter)4630)]
        [PidValidator((PidParameter)287)]
        [PidValidator((PidParameter)289)]
        [PidValidator((PidParameter)2331)]
        [PidValidator((PidParameter)532)]
        [PidValidator((PidParameter)533)]
        [PidValidator((PidParameter)536)]
        [PidValidator((PidParameter)7426)]
        [PidValidator((PidParameter)3857)]
        [PidValidator((PidParameter)3859)]
        [PidValidator((PidParameter)303)]
        [PidValidator((PidParameter)292)]
        [PidValidator((PidParameter)291)]
        [PidValidator((PidParameter)283)]
        [PidValidator((PidParameter)302)]
        [PidValidator((PidParameter)534)]
        [PidValidator((PidParameter)279)]
        [PidValidator((PidParameter)2049)]
        [PidValidator((PidParameter)4880)]
        [PidValidator((PidParameter)1562)]
        [PidValidator((PidParameter)1565)]
        [PidValidator((PidParameter)4398)]
        [PidValidator((PidParameter)4399)]
        [PidValidator((PidParameter)8176)]
        [PidValidator((PidParameter)7937)]
        [PidValidator((PidParameter)7942)]
        [PidValidator((PidParameter)7945)]
        [PidValidator((PidParameter)7944)]
        [PidValidator((PidParameter)7943)]
        [PidValidator((PidParameter)7941)]
        [PidValidator((PidParameter)7938)]
        [PidValidator((PidParameter)7939)]
        [PidValidator((PidParameter)7940)]
        [PidValidator((PidParameter)7958)]
        [PidValidator((PidParameter)8053)]
        [PidValidator((PidParameter)8052)]
        [PidValidator((PidParameter)8049)]
        [PidValidator((PidParameter)8050)]
        [PidValidator((PidParameter)8051)]
        [PidValidator((PidParameter)8058)]
        [PidValidator((PidParameter)8057)]
        [PidValidator((PidParameter)8054)]
        [PidValidator((PidParameter)8055)]
        [PidValidator((PidParameter)8056)]
        [PidValidator((PidParameter)8005)]
        [PidValidator((PidParameter)8004)]
        [PidValidator((PidParameter)8001)]
        [PidValidator((PidParameter)8002)]
        [PidValidator((PidParameter)8003)]
        [PidValidator((PidParameter)8037)]
        [PidValidator((PidParameter)8036)]
        [PidValidator((PidParameter)8033)]
        [PidValidator((PidParameter)8034)]
        [PidValidator((PidParameter)8035)]
        [PidValidator((PidParameter)8042)]
        [PidValidator((PidParameter)8041)]
        [PidValidator((PidParameter)8038)]
        [PidValidator((PidParameter)8039)]
        [PidValidator((PidParameter)8040)]
        [PidValidator((PidParameter)8021)]
        [PidValidator((PidParameter)8020)]
        [PidValidator((PidParameter)8017)]
        [PidValidator((PidParameter)8018)]
        [PidValidator((PidParameter)8019)]
        [PidValidator((PidParameter)7969)]
        [PidValidator((PidParameter)8177)]
        [PidValidator((PidParameter)8178)]
        [PidValidator((PidParameter)8068)]
        [PidValidator((PidParameter)8064)]
        [PidValidator((PidParameter)8069)]
        [PidValidator((PidParameter)8070)]
        [PidValidator((PidParameter)8065)]
        [PidValidator((PidParameter)8066)]
        [PidValidator((PidParameter)8067)]
        [PidValidator((PidParameter)8076)]
        [PidValidator((PidParameter)8072)]
        [PidValidator((PidParameter)8077)]
        [PidValidator((PidParameter)8078)]
        [PidValidator((PidParameter)8074)]
        [PidValidator((PidParameter)8073)]
        [PidValidator((PidParameter)8075)]
        [PidValidator((PidParameter)8193)]
        [PidValidator((PidParameter)8194)]
        [PidValidator((PidParameter)8195)]
        [PidValidator((PidParameter)8198)]
        [PidValidator((PidParameter)8202)]
        [PidValidator((PidParameter)8197)]
        [PidValidator((PidParameter)3077)]
        [PidValidator((PidParameter)3076)]
        [PidValidator((PidParameter)3075)]
        [PidValidator((PidParameter)3074)]
        [PidValidator((PidParameter)3081)]
        [PidValidator((PidParameter)309)]
        [PidValidator((PidParameter)8449, 16)]
        [PidValidator((PidParameter)8451)]
        [PidValidator((PidParameter)8453, 32)]
        [PidValidator((PidParameter)8454)]
        [PidValidator((PidParameter)2345, 7)]
        public static bool ValidateAllGood(Pid Pid, ref byte[] Data, PidValidatorAttribute validator, string location)
        {
            // No byte is inspected, so the extra numbers on some of the attributes above have no
            // effect here.
            return false;
        }

        /// <summary>
        /// Each attribute gives (minimum, maximum, default) for single bytes. For example, (0, 1,
        /// 0) accepts 0 and 1, while (0, 32, 255) accepts 0 to 32 and also 255 because it is the
        /// default.
        /// </summary>
        [PidValidator(PidParameter.RemoteSquelchEnable, 0, 1, 0)]
        [PidValidator(PidParameter.ANSCancellationEnable, 0, 1, 0)]
        [PidValidator(PidParameter.ANSCancellationEnable2, 0, 1, 0)]
        [PidValidator(PidParameter.RemoteDelayEnable, 0, 1, 0)]
        [PidValidator(PidParameter.RemoteTemperatureManualControl, 0, 1, 0)]
        [PidValidator(PidParameter.RemoteLuxManualControl, 0, 1, 0)]
        [PidValidator(PidParameter.RemoteManualPowerSetting, 0, 6, 0)]
        [PidValidator(PidParameter.ALDManualOn, 0, 1, 0)]
        [PidValidator(PidParameter.PowerForced1WButtonState, 0, 4, 0)]
        [PidValidator(PidParameter.PowerForced250WButtonState, 0, 3, 0)]
        [PidValidator(PidParameter.RemoteControlRequestBanner, 0, 1, 0)]
        [PidValidator(PidParameter.UserSelectableLSDCustom1Line1, 0, 32, 255)]
        [PidValidator(PidParameter.UserSelectableLSDCustom1Line2, 0, 32, 255)]
        [PidValidator(PidParameter.UserSelectableLSDCustom2Line1, 0, 32, 255)]
        [PidValidator(PidParameter.UserSelectableLSDCustom2Line2, 0, 32, 255)]
        [PidValidator(PidParameter.LightningStrikeCounterResetCMD, 0, 1, 0)]
        [PidValidator(PidParameter.LightningStrikeInfoResetCMD, 0, 5, 0)]
        [PidValidator(PidParameter.CompassCalibrationCMD, 0, 31, 0)]
        [PidValidator(PidParameter.MSSTestCMD, 0, 3, 0)]
        [PidValidator(PidParameter.EnvDisplayCmd, 0, 1, 0)]
        [PidValidator(PidParameter.EnableLightSensor, 0, 1, 0)]
        [PidValidator(PidParameter.ANSCancellationEnableMenu, 0, 1, 0)]
        [PidValidator(PidParameter.CnfgCustomSquelchLampMsgLn1, 0, 32, 255)]
        [PidValidator(PidParameter.CnfgCustomSquelchLampMsgLn2, 0, 32, 255)]
        [PidValidator(PidParameter.RemoteDelayEnableMenu, 0, 1, 0)]
        [PidValidator(PidParameter.TimeBase, 0, 5, 0)]
        [PidValidator(PidParameter.CompassCalibrationPosition, 0, 31, 0)]
        [PidValidator(PidParameter.ALDManualOnMenu, 0, 1, 0)]
        [PidValidator(PidParameter.Navaid, 0, 4, 0)]
        [PidValidator(PidParameter.OutputLCDToRCB, 0, 1, 0)]
        [PidValidator(PidParameter.DuringTestShutdownUsingKeyswitch, 0, 1, 0)]
        [PidValidator((PidParameter)1302, 0, 3, 2)]
        [PidValidator((PidParameter)1304, 0, 3, 1)]
        [PidValidator((PidParameter)1305, 0, 5, 0)]
        [PidValidator((PidParameter)1307, 0, 31, 0)]
        [PidValidator((PidParameter)1561, 0, 1, 0)]
        [PidValidator((PidParameter)1563, 0, 1, 0)]
        [PidValidator((PidParameter)1564, 0, 1, 0)]
        [PidValidator((PidParameter)1572, 0, 32, 255)]
        [PidValidator((PidParameter)2064, 0, 3, 0)]
        [PidValidator((PidParameter)2082, 0, 1, 0)]
        [PidValidator((PidParameter)4369, 0, 1, 0)]
        [PidValidator((PidParameter)4370, 0, 1, 0)]
        [PidValidator((PidParameter)4373, 1, 15, 3)]
        [PidValidator((PidParameter)4374, 0, 1, 1)]
        [PidValidator((PidParameter)4387, 1, 30, 5)]
        [PidValidator((PidParameter)1282, 0, 4, 0)]
        [PidValidator((PidParameter)776, 0, 4, 0)]
        [PidValidator((PidParameter)1040, 0, 4, 0)]
        [PidValidator((PidParameter)1281, 0, 2, 0)]
        [PidValidator((PidParameter)4883, 0, 3, 0)]
        [PidValidator((PidParameter)4882, 0, 3, 0)]
        [PidValidator((PidParameter)1025, 0, 1, 0)]
        [PidValidator((PidParameter)1026, 0, 1, 0)]
        [PidValidator((PidParameter)6929, 0, 16, 16)]
        [PidValidator((PidParameter)6928, 0, 16, 0)]
        [PidValidator((PidParameter)260, 0, 1, 0)]
        [PidValidator((PidParameter)4368, 0, 1, 0)]
        [PidValidator((PidParameter)7684, 0, 1, 0)]
        [PidValidator((PidParameter)7685, 0, 1, 0)]
        [PidValidator((PidParameter)4884, 0, 1, 0)]
        [PidValidator((PidParameter)6419, 0, 1, 0)]
        [PidValidator((PidParameter)6421, 0, 32, 255)]
        [PidValidator((PidParameter)6420, 0, 32, 255)]
        [PidValidator((PidParameter)6423, 0, 4, 0)]
        [PidValidator((PidParameter)6422, 0, 4, 0)]
        [PidValidator((PidParameter)300, 0, 1, 0)]
        [PidValidator((PidParameter)2333, 0, 1, 0)]
        [PidValidator((PidParameter)2334, 0, 1, 0)]
        [PidValidator((PidParameter)6673, 0, 1, 0)]
        [PidValidator((PidParameter)6674, 0, 1, 0)]
        [PidValidator((PidParameter)6677, 0, 1, 0)]
        [PidValidator((PidParameter)530, 0, 1, 0)]
        [PidValidator((PidParameter)535, 0, 1, 0)]
        [PidValidator((PidParameter)3861, 0, 15, 157)]
        [PidValidator((PidParameter)3858, 0, 15, 0)]
        [PidValidator((PidParameter)3863, 0, 1, 0)]
        [PidValidator((PidParameter)284, 0, 4, 0)]
        [PidValidator((PidParameter)3345, 0, 2, 0)]
        [PidValidator((PidParameter)3346, 0, 1, 1)]
        [PidValidator((PidParameter)3329, 0, 15, 0)]
        [PidValidator((PidParameter)5148, 0, 1, 0)]
        [PidValidator((PidParameter)5151, 0, 1, 0)]
        [PidValidator((PidParameter)1577, 0, 1, 1)]
        [PidValidator((PidParameter)4638, 0, 1, 0)]
        [PidValidator((PidParameter)4639, 0, 1, 1)]
        [PidValidator((PidParameter)5152, 0, 1, 0)]
        [PidValidator(PidParameter.ScheduledBITEHour, 0, 23, 0)]
        [PidValidator(PidParameter.ScheduledBITEMinute, 0, 59, 0)]
        [PidValidator(PidParameter.ScheduledBITESecond, 0, 59, 0)]
        [PidValidator(PidParameter.LampOutOfToleranceAlert, 0, 1, 0)]
        [PidValidator(PidParameter.EnableDayNightTest, 0, 1, 0)]
        [PidValidator((PidParameter)308, 0, 1, 0)]
        [PidValidator((PidParameter)8450, 0, 1, 0)]
        [PidValidator(PidParameter.BITEReportDataPointer, 0, 255, 0)]
        public static bool ValidateUInt8(Pid Pid, ref byte[] Data, PidValidatorAttribute validator, string location)
        {
            int i;
            // Records whether any byte was rewritten and becomes the return value.
            bool t = false;
            // Every byte counts as a separate value, so multi-byte data is checked element by
            // element against the same limits.
            for (i = 0; i < Data.Length; i++)
            {
                byte value = Data[i];
                // Worked case with (1, 15, 3): byte 20 is above 15 and is neither 0 nor 3, so it
                // becomes 3. Byte 0 is below 1 but is kept by the next test.
                if (value < validator.Minimum | value > validator.Maximum)
                {
                    // Zero and the default are exempt even outside the range, so an unset byte or
                    // one already at its default is never logged or rewritten.
                    if (value != 0 & value != validator.Default)
                    {
                        // Logged before the write, so the entry shows this byte still uncorrected,
                        // while bytes fixed earlier in the same call already appear corrected.
                        LogValidationError(Pid, Data, location);
                        // The cast keeps only the low eight bits of Default; every default listed
                        // above is 255 or less and fits.
                        value = (byte)validator.Default;
                        Data[i] = value;
                        t = true;
                    }
                }
            }
            return t;
        }

        /// <summary>
        /// Words must be at most 2048 and, below NumberOfSystemWords, must also be known to the ESI
        /// dictionary. Anything else becomes 65535 unless it already equals it.
        /// </summary>
        [PidValidator((PidParameter)817, 0, 2048, 65535)]
        [PidValidator((PidParameter)818, 0, 2048, 65535)]
        [PidValidator((PidParameter)1050, 0, 2048, 65535)]
        [PidValidator((PidParameter)1051, 0, 2048, 65535)]
        [PidValidator((PidParameter)2075, 0, 2048, 65535)]
        [PidValidator((PidParameter)4372, 0, 2048, 65535)]
        [PidValidator((PidParameter)4380, 0, 2048, 65535)]
        [PidValidator((PidParameter)4381, 0, 2048, 65535)]
        [PidValidator((PidParameter)4382, 0, 2048, 65535)]
        [PidValidator(PidParameter.BITECustomResult, 0, 2048, 65535)]
        public static bool ValidateEsiWord(Pid Pid, ref byte[] Data, PidValidatorAttribute validator, string location)
        {
            int i;
            bool t = false;

            // Covers Data.Length / 2 words; an odd final byte is not examined.
            for (i = 0; i < Data.Length / 2; i++)
            {
                // Read high byte first: bytes 0x03 0x20 give 0x0320, which is 800.
                UInt16 value = (UInt16)((Data[i * 2] << 8) | (Data[i * 2 + 1]));

                // && binds tighter than ||, and || stops at the first true test, so FindWord runs
                // only for in-range values under 1024. Traced with (0, 2048, 65535): 800 is
                // replaced if no word is found; 1500 is kept without a lookup; 3000 is replaced;
                // 65535 equals the default and is kept. Unlike the other numeric validators, zero
                // gets no exemption here.
                if ((value < validator.Minimum || value > validator.Maximum || value < NumberOfSystemWords && string.IsNullOrEmpty(EsiParser.Instance.Dictionary.FindWord(value))) &&
                    (value != validator.Default))
                {
                    // Logged once per rewritten word, before the new bytes are written.
                    LogValidationError(Pid, Data, location);
                    value = (UInt16)validator.Default;
                    // GetBytes uses the platform's byte order. With 65535, the default on every
                    // attribute here, both bytes are 0xFF, so the stored word reads back as 65535.
                    BitConverter.GetBytes(value).CopyTo(Data, i * 2);
                    t = true;
                }
            }

            return t;
        }

        /// <summary>
        /// Unsigned 16-bit limits. With (1, 65535, 2000) every value except 0 is in range, and 0 is
        /// kept by the zero exemption, so nothing is ever rewritten for those parameters.
        /// </summary>
        [PidValidator((PidParameter)835, 0, 2047, 65535)]
        [PidValidator((PidParameter)836, 0, 2047, 65535)]
        [PidValidator((PidParameter)838, 0, 2047, 65535)]
        [PidValidator((PidParameter)837, 0, 2047, 65535)]
        [PidValidator((PidParameter)846, 0, 2047, 65535)]
        [PidValidator((PidParameter)847, 0, 2047, 65535)]
        [PidValidator((PidParameter)849, 0, 2047, 65535)]
        [PidValidator((PidParameter)848, 0, 2047, 65535)]
        [PidValidator((PidParameter)852, 0, 2047, 65535)]
        [PidValidator((PidParameter)851, 0, 2047, 65535)]
        [PidValidator((PidParameter)850, 0, 2047, 65535)]
        [PidValidator((PidParameter)1066, 0, 2047, 65535)]
        [PidValidator((PidParameter)1067, 0, 2047, 65535)]
        [PidValidator((PidParameter)1073, 0, 2047, 65535)]
        [PidValidator((PidParameter)1078, 0, 2047, 65535)]
        [PidValidator((PidParameter)1077, 0, 2047, 65535)]
        [PidValidator(PidParameter.LightingIntensityLevelHD1, 0, 3600, 30)]
        [PidValidator(PidParameter.ADC1LampHourStorage1, 1, 65535, 2000)]
        [PidValidator(PidParameter.ADC1LampHourStorage2, 1, 65535, 80)]
        [PidValidator(PidParameter.ADC1LampHourStorage3, 1, 65535, 161)]
        [PidValidator(PidParameter.EnvSettingADuration, 1, 65535, 2000)]
        [PidValidator(PidParameter.UsageTimeDay, 1, 65535, 25)]
        [PidValidator(PidParameter.UsageTimeNight, 1, 65535, 123)]
        [PidValidator(PidParameter.EffectiveIntensityOutputPowerMode1, 1, 65535, 45000)]
        [PidValidator(PidParameter.EnvSettingADurationMaximum, 1, 100, 10)]
        [PidValidator(PidParameter.ADC1Status, 1, 65535, 4095)]
        public static bool ValidateUInt16(Pid Pid, ref byte[] Data, PidValidatorAttribute validator, string location)
        {
            int i;
            bool t = false;
            // Covers Data.Length / 2 values; a trailing odd byte is ignored.
            for (i = 0; i < Data.Length / 2; i++)
            {
                // BitConverter reads in the platform's byte order, not the high-byte-first order
                // of ValidateEsiWord.
                UInt16 value = BitConverter.ToUInt16(Data, i * 2);
                // With (1, 100, 10): 150 is above 100 and is neither 0 nor 10, so it becomes 10.
                // With (0, 3600, 30), 4000 becomes 30.
                if (value < validator.Minimum | value > validator.Maximum)
                {
                    // Same exemption as ValidateUInt8: zero and the default stay even when out of
                    // range.
                    if (value != 0 & value != validator.Default)
                    {
                        LogValidationError(Pid, Data, location);
                        value = (UInt16)validator.Default;
                        // The two bytes are written back at the same offset, so the array length
                        // never changes here.
                        BitConverter.GetBytes(value).CopyTo(Data, i * 2);
                        t = true;
                    }
                }
            }
            return t;
        }

        /// <summary>
        /// Signed 16-bit limits. For example, (-780, 780, 0) turns -1000 into 0 and lets -500 pass.
        /// </summary>
        [PidValidator(PidParameter.RemoteReverseDetect, -9999, 9999, 0)]
        [PidValidator(PidParameter.RemoteForwardDetect, -9999, 9999, 0)]
        [PidValidator((PidParameter)798, -9999, 9999, 0)]
        [PidValidator((PidParameter)799, -9999, 9999, 0)]
        [PidValidator((PidParameter)806, -9999, 9999, 0)]
        [PidValidator((PidParameter)807, -9999, 9999, 0)]
        [PidValidator((PidParameter)823, -9999, 9999, 0)]
        [PidValidator(PidParameter.PA1Min, -9999, 9999, 0)]
        [PidValidator(PidParameter.DiesAssyTemp, -9999, 9999, 0)]
        [PidValidator(PidParameter.ADC1NominalTemp, -780, 780, 0)]
        public static bool ValidateSInt16(Pid Pid, ref byte[] Data, PidValidatorAttribute validator, string location)
        {
            int i;
            bool t = false;
            for (i = 0; i < Data.Length / 2; i++)
            {
                // Each byte pair is read as a signed value, so 0xFF 0xFF is -1, not 65535, and is
                // then compared against the signed limits.
                Int16 value = BitConverter.ToInt16(Data, i * 2);
                if (value < validator.Minimum | value > validator.Maximum)
                {
                    // Zero and the default are exempt, as in the unsigned validators.
                    if (value != 0 & value != validator.Default)
                    {
                        LogValidationError(Pid, Data, location);
                        value = (Int16)validator.Default;
                        BitConverter.GetBytes(value).CopyTo(Data, i * 2);
                        t = true;
                    }
                }
            }
            return t;
        }

        /// <summary>
        /// Four-byte unsigned limits. With (50, 3600000, 1000), 20 becomes 1000, while 0 is kept by
        /// the zero exemption.
        /// </summary>
        [PidValidator(PidParameter.RemoteGIT, 0, 3600000, 0)]
        [PidValidator(PidParameter.FAATimer, 50, 3600000, 1000)]
        [PidValidator(PidParameter.RemoteOutput1, 1000, 60000, 1000)]
        [PidValidator(PidParameter.RemoteOutput2, 0, 3600000, 1000)]
        [PidValidator(PidParameter.SupplySwitchover, 1000, 3600000, 120000)]
        [PidValidator(PidParameter.LogicInit, 1000, 60000, 1000)]
        [PidValidator(PidParameter.AnsOnlyDelayTimer, 1000, 60000, 5000)]
        [PidValidator(PidParameter.IC1YoungTime, 1000, 3600000, 60000)]
        [PidValidator(PidParameter.IC2DelayTime, 500, 3600000, 120000)]
        [PidValidator(PidParameter.IC2YoungTime, 1000, 60000, 1000)]
        [PidValidator(PidParameter.IC3DelayTime, 1000, 3600000, 30000)]
        [PidValidator(PidParameter.IC4DelayTime, 1000, 3600000, 15000)]
        [PidValidator(PidParameter.LHNynTimer, 1000, 3600000, 15000)]
        [PidValidator(PidParameter.IP1Late, 1000, 3600000, 15000)]
        [PidValidator(PidParameter.ADC1LampHourStorageLifetimeAlertInterval, 1000, 3600000, 60000)]
        [PidValidator(PidParameter.ADC1LampHourStorageNearTermAlertInterval, 1000, 3600000, 120000)]
        [PidValidator(PidParameter.EnvSettingALightLevelChangeWaitTime, 0, 3600000, 30000)]
        [PidValidator(PidParameter.EnvSettingFFluctuationWaitTime, 1000, 3600000, 60000)]
        [PidValidator(PidParameter.EnvSettingCDayNightThresholdTime, 1000, 6000000, 900000)]
        [PidValidator(PidParameter.EnvSettingFAverageDaytimeLightValue, 1000, 3600000, 30000)]
        [PidValidator(PidParameter.SerialPortBaud, 1000, 3600000, 120000)]
        [PidValidator(PidParameter.DerivedAnalog0, 9600, 115200, 38400)]
        [PidValidator(PidParameter.NominalTNDDay, 1000, 604800000, 3600000)]
        [PidValidator(PidParameter.SyncSquelchTime, 0, 115200, 9600)]
        [PidValidator(PidParameter.MaintenanceModeTimer, 5000, 172800000, 900000)]
        public static bool ValidateUInt32(Pid Pid, ref byte[] Data, PidValidatorAttribute validator, string location)
        {
            int i;
            bool t = false;
            // Covers Data.Length / 4 values; up to three trailing bytes are never checked.
            for (i = 0; i < Data.Length / 4; i++)
            {
                // BitConverter reads the four bytes at offset i * 4 in the platform's byte order.
                UInt32 value = BitConverter.ToUInt32(Data, i * 4);
                if (value < validator.Minimum | value > validator.Maximum)
                {
                    if (value != 0 & value != validator.Default)
                    {
                        LogValidationError(Pid, Data, location);
                        value = (UInt32)validator.Default;
                        // Default is cast to UInt32 and written over the same four bytes.
                        BitConverter.GetBytes(value).CopyTo(Data, i * 4);
                        t = true;
                    }
                }
            }
            return t;
        }

        /// <summary>
        /// Each attribute gives the StringLength that longer data is cut to, after the character
        /// pass.
        /// </summary>
        [PidValidator(PidParameter.DeviceID, 13)] 
        [PidValidator(PidParameter.BulbLife, 5)]
        [PidValidator(PidParameter.BulbPower, 21)]
        [PidValidator(PidParameter.Source, 21)]
        [PidValidator(PidParameter.Target, 21)]
        [PidValidator(PidParameter.AssetNumber, 22)]
        [PidValidator(PidParameter.TxCorrectionUnitPartNumber, 251)]
        [PidValidator(PidParameter.RxCorrectionUnitPartNumber, 251)]
        [PidValidator(PidParameter.ManufDate, 13)]
        [PidValidator(PidParameter.DistCenter, 13)]
        [PidValidator(PidParameter.TestStartUp, 13)]
        [PidValidator(PidParameter.MaxOperationTime, 87)]
        [PidValidator(PidParameter.ANM, 33)]
        [PidValidator(PidParameter.BatteryCounterIncrement, 17)]
        [PidValidator(PidParameter.InductiveLoopState1P1, 9)] 
        [PidValidator(PidParameter.InductiveLoopState1P2, 9)] 
        [PidValidator(PidParameter.BatteryCounterStart, 17)]
        [PidValidator(PidParameter.AnalogModuleSerialNumber, 255)]
        [PidValidator(PidParameter.MaintenanceModeVersion, 32)]
        [PidValidator(PidParameter.USBPortSampleDAQSerialNumber, 16)]
        [PidValidator(PidParameter.uSDCardPhotobitSerialNumber, 64)]
        [PidValidator(PidParameter.KeyPad, 200)]
        [PidValidator(PidParameter.RxChecksum, 65)]
        [PidValidator(PidParameter.TxChecksum, 65)]
        [PidValidator(PidParameter.FileChecksum, 64)]
        [PidValidator(PidParameter.MonitorFWChecksum, 64)]
        [PidValidator(PidParameter.ControllerFWChecksum, 30)]
        [PidValidator(PidParameter.LightingCtrl, 32)]
        [PidValidator(PidParameter.Range, 20)]
        [PidValidator(PidParameter.Bearing, 20)]
        [PidValidator(PidParameter.Firmwware, 64)]
        [PidValidator(PidParameter.CPU, 64)]
        [PidValidator(PidParameter.Checksum, 33)]
        [PidValidator(PidParameter.LastCarChecksum, 32)]
        [PidValidator(PidParameter.InductiveLoopSoftwareVersion2, 9)]
        [PidValidator(PidParameter.AnalogSoftwareVersion, 65)]
        [PidValidator(PidParameter.RCTypeSelected, 21)]
        public static bool ValidateStrings(Pid Pid, ref byte[] Data, PidValidatorAttribute validator, string location)
        {
            // Becomes true on any replaced character or on truncation.
            bool t = false;

            // Stops before the last byte, so the final byte is never replaced, whatever it holds.
            // An empty array runs no iterations.
            for (int i = 0; i < Data.Length - 1; i++)
            {
                // Bytes 1 to 31 and 127 to 255 become spaces; 0 and printable ASCII 32 to 126
                // stay. For example, 41 07 42 00 becomes 41 20 42 00.
                if ((Data[i] > 0 & Data[i] < 32) | Data[i] >= 127)
                {
                    // Logged once per replaced byte, each time before that byte changes.
                    LogValidationError(Pid, Data, location);
                    Data[i] = 32;
                    t = true;
                }
            }

            // Runs after the character pass, so bytes about to be cut off have already been
            // cleaned and logged.
            if (Data.Length > validator.StringLength)
            {
                LogValidationError(Pid, Data, location);
                // Array.Resize builds a new array holding the first StringLength bytes; through
                // ref it reaches Validate's caller. Any zero at the old end is dropped with the
                // rest.
                Array.Resize(ref Data, validator.StringLength);
                t = true;
            }
            return t;
        }

        /// <summary>
        /// Only makes short labels zero-terminated; the content is not checked and the attribute's
        /// value is not read.
        /// </summary>
        [PidValidator(PidParameter.OutputLCDToRCBMenuLine1, LongCommandLabelLength + 1)]
        [PidValidator(PidParameter.OutputLCDToRCBMenuLine2, LongCommandLabelLength + 1)]
        public static bool ValidateOutputLcdLabels(Pid Pid, ref byte[] Data, PidValidatorAttribute validator, string location)
        {
            // Applies only to labels of 1 to 23 bytes whose last byte is not zero. Empty labels
            // and labels of 24 bytes or more stay as they are.
            if (Data.Length > 0 && Data.Length < LongCommandLabelLength && Data[Data.Length - 1] != 0)
            {
                // Array.Resize fills the new slot with 0, so a 10-byte label "ABCDEFGHIJ" becomes
                // 11 bytes ending in a zero terminator.
                Array.Resize(ref Data, Data.Length + 1);
            }
            // False is returned in every case, including when a byte was appended.
            return false;
        }


        /// <summary>
        /// Only the attribute's Default is used here; its minimum and maximum are not read.
        /// </summary>
        [PidValidator(PidParameter.DaisyChainToUnitType, 0, 0, 1)]
        public static bool ValidateFloats(Pid Pid, ref byte[] Data, PidValidatorAttribute Attrib, string location)
        {
            int i = 0;
            bool t = false;
            // Only the first four bytes are read. Shorter data is treated as NaN, so it takes the
            // repair path below.
            float Value = Data.Length >= 4 ? BitConverter.ToSingle(Data, i * 4) : float.NaN;
            // Any length other than 4 is repaired too. Three bytes are padded to four and set to
            // the default; eight bytes keep their length, and only the first four are overwritten.
            if (float.IsInfinity(Value) | float.IsNaN(Value) | Data.Length != 4)
            {
                LogValidationError(Pid, Data, location);
                // For DaisyChainToUnitType the default 1 becomes the float 1.0.
                Value = Attrib.Default;
                if (Data.Length < 4)
                {
                    Array.Resize(ref Data, 4);
                }
                // GetBytes of a float yields four bytes, written at offset 0 whatever the array
                // length.
                BitConverter.GetBytes(Value).CopyTo(Data, 0);
                t = true;
            }
            return t;
        }

        /// <summary>
        /// Builds text of the form "location cleaned Pid: &lt;Pid.ToString()&gt; = 01-FF-20", using
        /// BitConverter.ToString's dash-separated hex for the bytes.
        /// </summary>
        private static void LogValidationError(Pid Pid, byte[] Data, string location)
        {
            string str = location + " cleaned Pid: " + Pid.ToString() + " = " + BitConverter.ToString(Data);

            // Every correction made by a validator goes through this one warning entry in the
            // shared PidValidatorLog.
            ValreVex.Core.ApplicationEvents.PidValidatorLog.WriteEntry(System.Diagnostics.EventLogEntryType.Warning, str);
        }

        /// <summary>
        /// Returns true when the matched validator reports a correction, and false when no
        /// validator matched or none was reported. Data may come back as a different array.
        /// </summary>
        public static bool Validate(Pid Pid, ref byte[] Data, string location)
        {
            // The lookup is built on the first call only.
            if (m_PidValidator == null)
            {
                try
                {
                    // GetMethods returns public methods only, so the private LogValidationError is
                    // never scanned. Validate itself carries no attribute, so it is not
                    // registered.
                    MethodInfo[] minfos = typeof(PidValidator).GetMethods();
                    // Assigned before the scan fills it, so every later call uses whatever entries
                    // this scan has added.
                    m_PidValidator = new Dictionary<PidParameter, ValidatorData>();
                    foreach (MethodInfo minfo in minfos)
                    {
                        // A method carries one attribute per parameter it handles, so the same
                        // method is registered many times, each time with a fresh delegate.
                        foreach (Object obj in minfo.GetCustomAttributes(true))
                        {
                            if (obj is PidValidatorAttribute)
                            {
                                PidValidatorAttribute test = (obj as PidValidatorAttribute);
                                ValidationMethod del = (ValidationMethod)Delegate.CreateDelegate(typeof(ValidationMethod), minfo);
                                ValidatorData validator = new ValidatorData();
                                validator.Method = del;
                                validator.Attribute = test;
                                // Dictionary.Add throws when the key is already present, so after
                                // this message the exception goes to the catch below, which ends
                                // the scan.
                                if (m_PidValidator.ContainsKey(test.PidParameter))
                                {
                                    Console.WriteLine("Duplicate Pid Key" + test.PidParameter.ToString());
                                }
                                m_PidValidator.Add(test.PidParameter, validator);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from the scan are printed to the console and not rethrown;
                    // Validate goes on with the entries added so far.
                    Console.WriteLine(ex);
                }
            }

            // A parameter with no entry falls through to false with Data untouched.
            if (m_PidValidator.ContainsKey(Pid.Parameter))
            {
                // The stored attribute is passed so the method sees this parameter's own limits,
                // and ref Data carries any replaced array back to the caller.
                return m_PidValidator[Pid.Parameter].Method.Invoke(Pid, ref Data, m_PidValidator[Pid.Parameter].Attribute, location);
            }
            return false;
        }


        #endregion
    }
}
