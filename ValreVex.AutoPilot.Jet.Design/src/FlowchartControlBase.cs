using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ValreVex.AutoPilot.Jet.ObjectSettings;
using ValreVex.Core;

namespace ValreVex.AutoPilot.Jet.Design
{
    using ValreVex.AutoPilot.Jet.Design.Controls;

    /// <summary>
    /// A block of the flowchart designer: the flowchart object it edits, its place on the
    /// surface, and the lines that leave it (outputs) and reach it (inputs). Its saved form holds
    /// the block type, the id the lines refer to, its bounds, the object (id and settings) and
    /// its output lines.
    /// </summary>
    public abstract class FlowchartControlBase : UserControl
    {
        private static readonly ConstructorDictionary<FlowchartControlBase, FlowchartControlType> s_constructors =
            new ConstructorDictionary<FlowchartControlBase, FlowchartControlType>();

        protected FlowchartControlBase()
        {
            InputConnectors = new List<ConnectorControl>();
            OutputConnectors = new List<ConnectorControl>();
        }

        /// <summary>The block's number in saved data, which output lines use to name their destination.</summary>
        public int Id { get; set; }

        /// <summary>The flowchart object this block edits.</summary>
        public IFlowchartObject MyFlowchartObject { get; set; }

        public abstract FlowchartObjectType FlowchartObjectType { get; }

        public List<ConnectorControl> InputConnectors { get; private set; }

        public List<ConnectorControl> OutputConnectors { get; private set; }

        /// <summary>Whether another line may leave the block.</summary>
        public virtual bool OutputsAvailable
        {
            get { return true; }
        }

        /// <summary>Whether another line may reach the block.</summary>
        public virtual bool InputsAvailable
        {
            get { return true; }
        }

        /// <summary>Whether lines reaching the block are drawn without an arrow head.</summary>
        public bool SuppressInputArrows { get; set; }

        /// <summary>Shows the object's description on the block.</summary>
        public virtual void UpdateLabel()
        {
        }

        protected virtual void SetLabel(string text)
        {
            Text = text;
        }

        /// <summary>Drops every line that leaves or reaches the block.</summary>
        public void RemoveAllConnectors()
        {
            InputConnectors.Clear();
            OutputConnectors.Clear();
        }

        /// <summary>Sets the object's gotos from the output lines: the primary line and the other one.</summary>
        public void SynchronizeConnectors()
        {
            var primary = MyFlowchartObject as ISupportsPrimaryGoto;
            var alternate = MyFlowchartObject as ISupportsAlternateGoto;
            if (primary != null)
            {
                primary.PrimaryGoto = Guid.Empty;
            }
            if (alternate != null)
            {
                alternate.AlternateGoto = Guid.Empty;
            }

            foreach (ConnectorControl connector in OutputConnectors)
            {
                if (connector.DestinationConnection == null || connector.DestinationConnection.Control.MyFlowchartObject == null)
                {
                    continue;
                }
                Guid destination = connector.DestinationConnection.Control.MyFlowchartObject.UniqueId;
                if (alternate != null && !connector.SourceConnection.IsPrimary)
                {
                    alternate.AlternateGoto = destination;
                }
                else if (primary != null)
                {
                    primary.PrimaryGoto = destination;
                }
            }
        }

        /// <summary>The block in its saved form (see the class remarks).</summary>
        public byte[] GetBytes()
        {
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                writer.Write((byte)GetControlType(GetType()));
                writer.Write(Id);
                writer.Write(Left);
                writer.Write(Top);
                writer.Write(Width);
                writer.Write(Height);
                writer.Write(MyFlowchartObject.UniqueId.ToByteArray());

                var settings = MyFlowchartObject.Settings;
                writer.Write((int)(settings != null ? settings.SettingsType : FlowchartSettingsObjectType.None));
                if (settings != null)
                {
                    settings.WriteSettings(writer);
                }

                var lines = OutputConnectors.FindAll(c => c.DestinationConnection != null);
                writer.Write((byte)lines.Count);
                foreach (ConnectorControl line in lines)
                {
                    line.WriteData(writer);
                }
                writer.Flush();
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Rebuilds a block from its saved form. The object is the flowchart's one of that id when
        /// the flowchart holds it, else a new one with the saved settings. Output lines keep
        /// their destination as a pending id until the caller joins them.
        /// </summary>
        public static FlowchartControlBase CreateControl(byte[] bytes, ActiveFlowchart flowchart)
        {
            if (bytes == null)
            {
                throw new ArgumentNullException("bytes");
            }

            using (var reader = new BinaryReader(new MemoryStream(bytes)))
            {
                var control = s_constructors.CreateInstance((FlowchartControlType)reader.ReadByte());
                if (control == null)
                {
                    throw new InvalidDataException("Unknown flowchart block type.");
                }
                control.Id = reader.ReadInt32();
                control.Bounds = new Rectangle(reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32());

                Guid id = new Guid(reader.ReadBytes(16));
                var settingsType = (FlowchartSettingsObjectType)reader.ReadInt32();
                var settings = settingsType != FlowchartSettingsObjectType.None
                    ? FlowchartObjectSettingsBase.CreateSettings(settingsType, reader, flowchart)
                    : null;
                if (flowchart != null && flowchart.Items.Contains(id))
                {
                    control.MyFlowchartObject = flowchart.Items[id];
                }
                else
                {
                    control.MyFlowchartObject.UniqueId = id;
                    control.MyFlowchartObject.Settings = settings;
                }

                int lines = reader.ReadByte();
                for (int i = 0; i < lines; i++)
                {
                    control.OutputConnectors.Add(ConnectorControl.CreateConnectorControl(reader, control));
                }

                if (control.MyFlowchartObject.Settings != null)
                {
                    control.UpdateLabel();
                }
                return control;
            }
        }

        private static FlowchartControlType GetControlType(Type type)
        {
            object[] attributes = type.GetCustomAttributes(typeof(FlowchartControlTypeAttribute), false);
            return attributes.Length > 0 ? ((FlowchartControlTypeAttribute)attributes[0]).DictionaryKey : FlowchartControlType.None;
        }
    }
}
