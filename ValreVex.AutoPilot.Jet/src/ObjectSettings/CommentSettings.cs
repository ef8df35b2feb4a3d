using ValreVex.AutoPilot.Framework;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// Comment blocks take no part in running the flowchart.
    /// </summary>
    [FlowchartSettingsType(FlowchartObjectType.Comment, FlowchartSettingsObjectType.CommentText, "Comment")]
    public class CommentSettings : FlowchartObjectSettingsBase
    {
        /// <summary>
        /// The text may be 1 to 256 characters long.
        /// </summary>
        [FlowchartObjectProperty(0, "Comment", FlowchartObjectPropertyType.LongString, 1, 256, "")]
        public string CommentText { get; set; }

        public CommentSettings(ActiveFlowchart myFlowchart)
            : base(myFlowchart)
        {
        }

        public override string GetDescription()
        {
            // Returns an empty string when there is no text, so ToString never returns null.
            return CommentText ?? "";
        }
    }

}
