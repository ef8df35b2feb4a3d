using ValreVex.AutoPilot.Charts;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    /// <summary>
    /// Provides the data for the StatusSound user control.
    /// </summary>
    public class StatusSoundData : CustomViewComponentBaseData
    {
        /// <summary>
        /// Creates a new instance of this type.
        /// </summary>
        public StatusSoundData()
        {

        }

        /// <summary>
        /// The file path to the sound file to be played.
        /// </summary>
        public virtual string SoundFile { get; set; }

        /// <summary>
        /// The sound play mode.
        /// </summary>
        public virtual SoundPlayMode PlayMode { get; set; }

        /// <summary>
        /// The time (in milliseconds) to wait between loop iterations.
        /// </summary>
        public virtual int LoopDelay { get; set; }

        /// <summary>
        /// The max amount of time in milliseconds to loop repeatedly.
        /// </summary>
        public virtual int MaxLoopTime { get; set; }

        /// <summary>
        /// The status channel adaptor.
        /// </summary>
        public virtual StatusChannelAdaptor ChannelAdaptor { get; set; }
    }
}
