/*
 * Holds one status condition as a label and an alarm configuration and converts it to and from a
 * 37-byte record. The record is 32 bytes of label text followed by the alarm configuration, which
 * therefore takes 5 bytes.
 */
using System.Text;

using ValreVex.RemoteControls.Gsc.Protocol;

namespace ValreVex.RemoteControls.Gsc.Configuration
{
    public class StatusCondition : SetFileSubitem, IAlarmable
    {
        public const int LabelSize = 32;
        public const int Size = 37;

        #region Public Properties
        public string Label { get; set; }
        public AlarmConfiguration AlarmConfiguration { get; set; }
        #endregion

        #region Public Methods
        public StatusCondition()
        {
            this.Label = string.Empty;
            this.AlarmConfiguration = new AlarmConfiguration();
        }
        public StatusCondition(byte[] buffer, int index) :
            this(buffer, ref index)
        {
        }
        public StatusCondition(byte[] buffer, ref int index)
        {
            // The label occupies its full 32-byte width before the alarm configuration begins.
            this.Label = GscString.GetString(buffer, ref index, StatusCondition.LabelSize);
            this.AlarmConfiguration = new AlarmConfiguration(buffer, ref index);
        }
        public override byte[] GetBytes()
        {
            byte[] buffer = new byte[StatusCondition.Size];
            int index = 0;
            // The non-ref overload does not move index, so it is advanced by the fixed label width
            // by hand; this keeps the alarm data at offset 32 whatever the label's length.
            GscString.CopyToArray(this.Label, buffer, index);
            index += StatusCondition.LabelSize;
            this.AlarmConfiguration.CopyToArray(buffer, ref index);
            return buffer;
        }

        #region Default Generators
        public static StatusCondition CreateDefaultStatusCondition()
        {
            return new StatusCondition
            {
                AlarmConfiguration = Configuration.AlarmConfiguration.CreateDefaultAlarmConfiguration(),
                Label = string.Empty
            };
        }
        #endregion
        #endregion

    }
}
