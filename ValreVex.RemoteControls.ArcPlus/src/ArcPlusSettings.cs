/*
 * Base for a group of settings tied to one unit: ArcData forwards to the unit's PidDictionary, and
 * RefreshData and CreateDefaultData pass this object to that dictionary so it can refresh or
 * create the PID values for it. ArcData needs MyArcPlus to be set, PidChannelNumber defaults to 0
 * and PrepareData does nothing unless overridden.
 */
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.ArcPlus.Protocol;

namespace ValreVex.RemoteControls.ArcPlus
{
    public abstract class ArcPlusSettings : ISettings
    {

        public ArcPlusUnit MyArcPlus { get; set; }

        /// <summary>Represents the MyArcPlus.ArcData property.</summary>
        public PidDictionary ArcData
        {
            get
            {
                return MyArcPlus.ArcData;
            }
        }

        public virtual ushort PidChannelNumber => 0;

        protected ArcPlusSettings(ArcPlusUnit myArcPlus)
        {
            MyArcPlus = myArcPlus;
        }

        public virtual void RefreshData()
        {
            ArcData.RefreshPidProperties(this);
        }

        public virtual void CreateDefaultData()
        {
            ArcData.CreateDefaultPidProperties(this);
        }

        public virtual void PrepareData()
        {
        }
    }
}
