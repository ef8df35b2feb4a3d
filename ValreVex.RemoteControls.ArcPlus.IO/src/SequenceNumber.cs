/*
 * Produces a wrapping ushort counter in which zero marks an unset value, and GetNext never returns
 * zero.
 */
namespace ValreVex.RemoteControls.ArcPlus.IO
{
    public class SequenceNumber
    {
        public const ushort InvalidValue = 0;
        private const ushort MaxValue = 65535;

        public ushort Value { get; set; }

        public SequenceNumber()
        {
            Value = InvalidValue;
        }

        public void ResetToInvalid()
        {
            Value = InvalidValue;
        }
        /// <summary>
        /// Counts up by one and wraps from 65535 to 1, so a fresh instance yields 1, 2, 3 and zero
        /// is skipped.
        /// </summary>
        public ushort GetNext()
        {
            if (Value == MaxValue)
            {
                Value = 1;
            }
            else
            {
                ++Value;
            }
            return Value;
        }
    }

}
