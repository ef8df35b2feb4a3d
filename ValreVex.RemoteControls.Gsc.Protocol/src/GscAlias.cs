/*
 * Wraps a 32-bit unit address: the top 8 bits give the UnitType and the low 24 bits give the
 * unit's number. Display, the zero check and random creation all work on that split.
 */
using System;

namespace ValreVex.RemoteControls.Gsc.Protocol
{
    public class GscAlias
    {
        public uint Value { get; set; }
        public UnitType UnitType => (UnitType)(Value >> 24);
      
        /// <summary>
        /// Each read returns a new instance, so changing its Value has no effect on later reads.
        /// </summary>
        public static GscAlias NullAlias => new GscAlias(0);

        public bool IsZero
        {
            // Only the low 24 bits count, so an alias that has a unit type but number 0 is still
            // zero.
            get { return (Value & 0xFFFFFF) == 0; }
        }

        public GscAlias(uint value)
        {
            Value = value;
        }

        public GscAlias(UnitType unitType, uint value)
        {
            Value = (uint)(unitType) << 24;
            // The number is added, not masked, so a value above 0xFFFFFF spills into the unit type
            // bits.
            Value += value;
        }

        public override string ToString()
        {
            // For example, number 0x1234 prints as 001234, followed by the unit type in brackets.
            return string.Format("{0:X6} ({1})", (Value & 0xFFFFFF), UnitType);
        }

        public string ToFullString()
        {
            return string.Format("{0:X8}", Value);
        }

        public static GscAlias CreateRandom(UnitType unitType)
        {
            // Next excludes its upper bound, so the number falls in 1..0xFFFFFF: never zero and
            // always within 24 bits.
            return new GscAlias(unitType, (uint)new Random().Next(1, 0x1000000));
        }


        public string GetFriendlyUnitTypeString()
        {
            string result = "";
            switch (UnitType)
            {
                case UnitType.AC4:
                    result = "AC-4";
                    break;
                case UnitType.AC8:
                    result = "AC-8";
                    break;
                case UnitType.GT4:
                    result = "GT-4";
                    break;
                case UnitType.GX128:
                    result = "GX-128";
                    break;
                case UnitType.IO16:
                    result = "I/O 16";
                    break;
                case UnitType.IO8:
                    result = "I/O 8";
                    break;
                case UnitType.OneConnect:
                    result = "OneConnect";
                    break;
                case UnitType.VoiceInterface:
                    result = "Voice Interface";
                    break;
                default:
                    // Types not listed above fall back to the enum's own name, or to its number if
                    // the value is undefined.
                    result = UnitType.ToString();
                    break;
            }
            return result;
        }
    }


}
