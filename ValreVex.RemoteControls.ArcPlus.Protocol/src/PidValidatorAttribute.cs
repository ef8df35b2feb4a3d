using System;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ArcPlus.Protocol
{
    /// <summary>
    /// This attribute is used to identify the relationship of which methods express PID validation and what range
    /// they are used for doing so.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class PidValidatorAttribute : Attribute
    {
        /// <summary>
        /// PidParameter - specifies the PID being validated.
        /// StringLength - specifies the length of the string PID parameter type being validated.
        /// Minimum - specifies the minimum value of the numeric PID parameter being validated
        /// Maximum - specifies the maximum value of the numeric PID parameter being validated
        /// Default - specifies the default value for the PID parameter if none has been specified
        /// </summary>        
        private PidParameter m_Pid;
        /// <summary>
        /// Fields that a constructor does not set stay at 0, so the numeric range and the string
        /// length cannot be told apart from explicit zeros.
        /// </summary>
        private int m_MinimumValue;
        private int m_MaximumValue;
        private int m_DefaultValue;
        private int m_StringLength;

        /// <summary>
        /// Construct the attribute to define the PID validation method P with a specified
        /// minimum, maximum and default values for the PID to be validated.
        /// </summary>
        /// <param name="Pid">The PID parameter being validate</param>
        /// <param name="MinimumValue">The minimum value for the PID parameter</param>
        /// <param name="MaximumValue">The maximum value for the PID parameter</param>
        /// <param name="DefaultValue">The default value for the PID parameter if none is specified</param>
        public PidValidatorAttribute(PidParameter Pid, int MinimumValue, int MaximumValue, int DefaultValue)
        {
            // The numeric form leaves StringLength at 0.
            m_Pid = Pid;
            m_MinimumValue = MinimumValue;
            m_MaximumValue = MaximumValue;
            m_DefaultValue = DefaultValue;
        }

        /// <summary>
        /// Construct the attribute to define the PID validation method with a specified length for a 
        /// string parameter
        /// </summary>
        /// <param name="Pid">The PID parameter being validated</param>
        /// <param name="StringLength">The length of the string PID parameter being validated</param>
        public PidValidatorAttribute(PidParameter Pid, int StringLength)
        {
            // The string form leaves Minimum, Maximum and Default at 0.
            m_Pid = Pid;
            m_StringLength = StringLength;
        }

        /// <summary>
        /// Construct the attribute to define the PID validation method with only a specified PID parameter
        /// </summary>
        /// <param name="Pid">The PID parameter being validate</param>
        public PidValidatorAttribute(PidParameter Pid)
        {
            // This form leaves every limit at 0, so the validating method alone decides the rule.
            m_Pid = Pid;
        }

        /// <summary>
        /// The string length of the string PID parameter being validated
        /// </summary>
        public int StringLength
        {
            get { return m_StringLength; }
            // StringLength is the only limit with a setter, so a named argument on the attribute
            // can set it.
            set { m_StringLength = value; }
        }

        /// <summary>
        /// The type of PID parameter being validated
        /// </summary>
        public PidParameter PidParameter
        {
            get { return m_Pid; }
        }

        /// <summary>
        /// The minimum value of the PID parameter being validated
        /// </summary>
        public int Minimum
        {
            get { return m_MinimumValue; }
        }

        /// <summary>
        /// The maximum value of the PID parameter being validated
        /// </summary>
        public int Maximum
        {
            get { return m_MaximumValue; }
        }

        /// <summary>
        /// The default value of the PID parameter being validated
        /// </summary>
        public int Default
        {
            get { return m_DefaultValue; }
        }
    }
}
