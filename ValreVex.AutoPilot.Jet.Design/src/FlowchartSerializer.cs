/*
 * Converts flowchart controls into one byte buffer and back. The two general Serialize overloads
 * keep only the FlowchartControlBase instances and pass them to the typed overload. That overload
 * renumbers each control's Id and writes each control's bytes as a length-prefixed record.
 * Deserialize reads those records until the buffer ends and rebuilds each one against the given
 * flowchart. The typed overload enumerates its input twice, so that input must yield the same
 * controls in the same order both times.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using ValreVex.AutoPilot.Jet.Design.Controls;

namespace ValreVex.AutoPilot.Jet.Design
{
    /// <summary>
    /// Provides static methods to serialize/deserialize a set of <see cref="FlowchartControlBase"/> references.
    /// </summary>
    internal static class FlowchartSerializer
    {
        /// <summary>
        /// Serializes all the flowchart controls from a ComponentCollection.
        /// </summary>
        public static byte[] Serialize(ComponentCollection controls)
        {
            List<IComponent> components = new List<IComponent>();

            foreach (IComponent component in controls)
            {
                components.Add(component);
            }

            return Serialize(components);
        }

        /// <summary>
        /// Serializes all the flowchart controls from an enumeration of components.
        /// </summary>
        public static byte[] Serialize(IEnumerable<IComponent> components)
        {
            if (components == null)
            {
                throw new ArgumentNullException("components");
            }

            List<FlowchartControlBase> controls = new List<FlowchartControlBase>();

            foreach (IComponent component in components)
            {
                // Components that are not FlowchartControlBase instances are dropped without
                // error, so they never reach the output buffer.
                FlowchartControlBase control = component as FlowchartControlBase;

                if (control != null)
                {
                    controls.Add(control);
                }
            }

            // The cast routes the call to the typed overload rather than back into this one.
            return Serialize((IEnumerable<FlowchartControlBase>)controls);
        }

        /// <summary>
        /// Serializes an enumeration of flowchart controls.
        /// </summary>
        public static byte[] Serialize(IEnumerable<FlowchartControlBase> controls)
        {
            if (controls == null)
            {
                throw new ArgumentNullException("controls");
            }

            // Ids are assigned in a separate pass before any bytes are written, so every control
            // already has its new Id when any GetBytes call runs. For example, three controls get
            // the Ids 1, 2 and 3 in enumeration order.
            int id = 1;

            foreach (FlowchartControlBase control in controls)
            {
                control.Id = id++;
            }

            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    foreach (FlowchartControlBase control in controls)
                    {
                        byte[] bytes = control.GetBytes();

                        // The four-byte Int32 prefix marks where each record ends. For example, a
                        // 10-byte control takes 14 bytes in the buffer.
                        writer.Write(bytes.Length);
                        writer.Write(bytes);
                    }

                    return stream.ToArray();
                }
            }
        }

        /// <summary>
        /// Deserializes the specified buffer of bytes.
        /// </summary>
        public static IEnumerable<FlowchartControlBase> Deserialize(byte[] buffer, ActiveFlowchart flowchart)
        {
            if (flowchart == null)
            {
                throw new ArgumentNullException("flowchart");
            }

            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            List<FlowchartControlBase> controls = new List<FlowchartControlBase>();

            using (MemoryStream stream = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(stream))
                {
                    // An empty buffer skips the loop, so the method returns an empty list.
                    while (stream.Position < stream.Length)
                    {
                        int length = reader.ReadInt32();
                        // Each record is read with exactly the length that Serialize wrote before
                        // it.
                        byte[] bytes = reader.ReadBytes(length);

                        controls.Add(FlowchartControlBase.CreateControl(bytes, flowchart));
                    }
                }
            }

            return controls;
        }
    }
}
