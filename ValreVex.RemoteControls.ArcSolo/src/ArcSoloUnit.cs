/*
 * Builds a full ArcSolo unit with 16 meter, status and command channels numbered 0 to 15, 32
 * macros and 32 empty macro variable names. Construction runs the base InitializeUnit, then this
 * class's InitializeUnit, and, in the XML constructor, ReadXml last, because ReadXml loads into
 * channels that must already exist.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Xml.XPath;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.Core;
using StackExchange.Redis;

namespace ValreVex.RemoteControls.ArcSolo
{
    public class ArcSoloUnit : ArcSoloBaseUnit, ISupportsMacros, IUnit
    {
        public const int MacroCount = 32;
        public const int MacroVariableCount = 32;

        public Collection<string> MacroVariableNames { get; private set; }

        public Collection<string> MacroMessages { get; private set; }

        public Collection<string> DialOutList { get; private set; }

        public IList<IMacro> Macros { get; private set; }

        public Collection<string> TemplateName { get; set; }

        public int ConfigDateTime { get; set; }

        /// <summary>
        /// Creates a unit with no site attached.
        /// </summary>
        public ArcSoloUnit() : this(null) { }

        public ArcSoloUnit(ArcSoloSite mySite)
            : base(mySite)
        {
            InitializeUnit();
        }

        public ArcSoloUnit(IXPathNavigable xml, ArcSoloSite site)
            : base(xml, site)
        {
            InitializeUnit();
            ReadXml(xml, site);
        }

        private void EmptyRedisAlarms()
        {
        }

        #region initialization

        /// <summary>
        /// This private method is separate from the base's InitializeUnit, and both run. Each macro
        /// gets its index 0 to 31, and the variable-name list is pre-filled so all 32 slots can be
        /// set by index.
        /// </summary>
        private void InitializeUnit()
        {
            ChannelCount = 16;
            for (int i = 0; i < ChannelCount; i++)
            {
                ArcSoloMeterChannel mc = new ArcSoloMeterChannel(this);
                ArcSoloStatusChannel sc = new ArcSoloStatusChannel(this);
                ArcSoloCommandChannel cc = new ArcSoloCommandChannel(this);

                mc.ChannelNumber = i;
                sc.ChannelNumber = i;
                cc.ChannelNumber = i;

                MeterChannels.Add(mc);
                StatusChannels.Add(sc);
                CommandChannels.Add(cc);
            }

            Macros = new List<IMacro>();
            for (int i = 0; i < MacroCount; ++i)
            {
                Macros.Add(new ArcSoloMacro(this, i));
            }

            MacroVariableNames = new Collection<string>();
            for (int i = 0; i < MacroVariableCount; ++i)
            {
                MacroVariableNames.Add("");
            }

            MacroMessages = new Collection<string>();
            DialOutList = new Collection<string>();

            TemplateName = new Collection<string>();
        }

        #endregion
    }
}
