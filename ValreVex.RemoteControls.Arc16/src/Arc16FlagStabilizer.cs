using System;

namespace ValreVex.RemoteControls.Arc16
{
    // Stabilizes the status of flags in packets.
    // You may determine the required number of like values that must occur
    // successive times in order for the output to change.
    internal sealed class Arc16FlagStabilizer
    {
        private bool[] m_values;
        private int m_index;

        public bool Value { get; private set; }

        /// <summary>
        /// requiredCount must be at least 1. With 1, every value passes straight through to the
        /// output.
        /// </summary>
        public Arc16FlagStabilizer(bool initialValue, int requiredCount)
        {
            if (requiredCount <= 0) throw new ArgumentOutOfRangeException("requiredCount", "Must be greater than zero.");
            m_values = new bool[requiredCount];
            Value = initialValue;
            for (int i = 0; i < requiredCount; i++)
                m_values[i] = initialValue;
        }

        /// <summary>
        /// The output changes only after requiredCount consecutive equal values. With 3, the
        /// sequence true, true, false, true never changes the output, but true, true, true does.
        /// </summary>
        public void HandleValue(bool value)
        {
            // store the new value
            m_values[m_index] = value;

            // See if all values are the same
            bool allEqual = true;
            foreach (bool b in m_values)
                if (b != value)
                    allEqual = false;
            if (allEqual)
                Value = value;

            // The slots form a ring that overwrites the oldest sample.
            if (++m_index >= m_values.Length)
                m_index = 0;
        }
    }
}
