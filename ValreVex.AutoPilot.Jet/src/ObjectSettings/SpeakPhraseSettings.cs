namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    [FlowchartSettingsType(FlowchartObjectType.Action, FlowchartSettingsObjectType.SpeakPhrase, "Speak Phrase")]
    [SupportedRemoteControl(TargetSystems.ArcPlus | TargetSystems.ArcSolo)]
    public class SpeakPhraseSettings : FlowchartObjectSettingsBase
    {
        /// <summary>The words of the phrase, as vocabulary word numbers.</summary>
        [FlowchartObjectProperty(0, "Phrase", FlowchartObjectPropertyType.EsiPhrase)]
        public int[] Phrase { get; set; }

        public SpeakPhraseSettings(ActiveFlowchart myFlowchart) : base(myFlowchart)
        {
            this.Phrase = new int[0];
        }

        public override string GetDescription()
        {
            return string.Format("Speak phrase of {0} word(s)", this.Phrase.Length);
        }
    }
}
