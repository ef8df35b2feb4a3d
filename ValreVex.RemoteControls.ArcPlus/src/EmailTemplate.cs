using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ArcPlus
{
    /// <summary>
    /// Stores one string entry into the Email Template list.
    /// </summary>
    public class EmailTemplate : ArcPlusSettings
    {
        /// <summary>
        /// Physical Segment length per Pid.
        /// </summary>
        public const int SegmentLength = 249;

        /// <summary>
        /// The email template may be logically divided into two segments.
        /// This value represents the actual length of both segments, combined.
        /// </summary>
        public const int TemplateLength = 498;

        /// <summary>
        /// Maximum number of email templates.
        /// </summary>
        public const int MaxTemplates = 10;

        /// <summary>
        /// Maximum length of the convenience string (remote control file system name).
        /// </summary>
        public const int NameLength = 16;

        /// <summary>
        /// The logical index into the list of up to 10 templates.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// String representation of the email template.
        /// </summary>
        public string Template
        {
            // Reading concatenates both stored segments, so an empty Segment2 returns just
            // Segment1.
            get { return Segment1 + Segment2; }
            set
            {
                if ( value == null )
                {
                    // Null is stored as an empty template, clearing both segments.
                    value = "";
                }
                // If the new value is longer than the maxLength...
                if ( value.Length > TemplateLength )
                {
                    // Truncate it.
                    value = value.Substring( 0, TemplateLength );
                }
                // The split follows SegmentLength: a 300 character value gives 249 characters in
                // Segment1 and 51 in Segment2.
                var valueLength = value.Length;
                var length1 = valueLength > SegmentLength ? SegmentLength : valueLength;
                // After truncation to TemplateLength (twice SegmentLength), length2 never exceeds
                // 249.
                var length2 = valueLength > SegmentLength ? valueLength - SegmentLength : 0;
                Segment1 = value.Substring( 0, length1 );
                // Segment2 is always written, so a short value also clears any older second
                // segment.
                Segment2 = length2 > 0 ? value.Substring( SegmentLength, length2 ) : "";
            }
        }

        /// <summary>
        /// Template Segment 1
        /// </summary>
        [PidProperty(PidParameter.Email1TemplateData, SegmentLength, "3.0")]
        [RequiredPidProperty]
        public string Segment1
        {
            // Both segments and Name are addressed by PidChannelNumber, so Index must be set
            // before reading or writing.
            get { return ArcData[PidParameter.Email1TemplateData, this].ToString(); }
            set { ArcData[PidParameter.Email1TemplateData, this].SetData( value ); }
        }

        /// <summary>
        /// Template Segment 2
        /// </summary>
        [PidProperty(PidParameter.Email2TemplateData, SegmentLength, "3.0")]
        [RequiredPidProperty]
        public string Segment2
        {
            get { return ArcData[PidParameter.Email2TemplateData, this].ToString(); }
            set { ArcData[PidParameter.Email2TemplateData, this].SetData( value ); }
        }

        /// <summary>
        /// The convenience name of the template as displayed in the top-level remote control filesystem.
        /// </summary>
        [PidProperty(PidParameter.Email1DataFieldName, NameLength, "3.0")]
        [RequiredPidProperty]
        public string Name
        {
            get { return ArcData[PidParameter.Email1DataFieldName, this].ToString(); }
            set { ArcData[PidParameter.Email1DataFieldName, this].SetData( value ); }
        }

        /// <summary>
        /// Email index (0 - 9).
        /// </summary>
        public override ushort PidChannelNumber
        {
            // The cast to ushort assumes Index stays within 0 to 9; negative values wrap.
            get { return (ushort)Index; }
        }

        /// <summary>
        /// Create an Email Template bound to an actual ArcPlus device.
        /// This constructor is usually not called manually, because the LsmArcPlus
        /// automatically populates a collection of available Email Templates.
        /// </summary>
        /// <param name="myArcPlus"></param>
        public EmailTemplate( ArcPlusUnit myArcPlus )
           : base( myArcPlus )
        {
        }

        /// <summary>
        /// Get the convenience name, or the index + 1 if the name is undefined.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The fallback label is one-based, so index 0 shows as "Template 1".
            return string.IsNullOrEmpty( Name ) ? string.Format( "Template {0}", Index + 1 ) : Name;
        }
    }
}
