using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ValreVex.AutoPilot.Jet.Design.PropertyEditors;
using ValreVex.AutoPilot.Jet.ObjectSettings;

namespace ValreVex.AutoPilot.Jet.Design
{
    /// <summary>
    /// Shows an editor for each property of the selected block's settings that applies to the
    /// flowchart's target system, in the properties' order: the editor class made for the
    /// property's kind, or a list of the values of an enumeration. A property with neither is
    /// not shown.
    /// </summary>
    public class FlowchartObjectSettingsEditor : UserControl
    {
        private static readonly Dictionary<FlowchartObjectPropertyType, Type> s_editorTypes = new Dictionary<FlowchartObjectPropertyType, Type>();

        private readonly TableLayoutPanel m_table;
        private readonly List<PropertyEditorBase> m_editors = new List<PropertyEditorBase>();
        private FlowchartControlBase m_selectedObject;

        static FlowchartObjectSettingsEditor()
        {
            foreach (Type type in typeof(PropertyEditorBase).Assembly.GetTypes())
            {
                foreach (PropertyEditorTypeAttribute attribute in type.GetCustomAttributes(typeof(PropertyEditorTypeAttribute), false))
                {
                    s_editorTypes[attribute.PropertyType] = type;
                }
            }
        }

        public FlowchartObjectSettingsEditor()
        {
            m_table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, AutoScroll = true };
            Controls.Add(m_table);
        }

        /// <summary>The flowchart editor whose selection is edited.</summary>
        public JetEditor MyEditor { get; set; }

        /// <summary>The block whose settings are shown; null shows nothing.</summary>
        public FlowchartControlBase SelectedObject
        {
            get { return m_selectedObject; }
            set
            {
                m_selectedObject = value;
                ShowEditors();
            }
        }

        private void ShowEditors()
        {
            m_table.SuspendLayout();
            m_table.Controls.Clear();
            foreach (var editor in m_editors)
            {
                editor.Dispose();
            }
            m_editors.Clear();

            var settings = m_selectedObject != null && m_selectedObject.MyFlowchartObject != null ? m_selectedObject.MyFlowchartObject.Settings : null;
            if (settings != null)
            {
                var flowchart = MyEditor != null ? MyEditor.MyFlowchart : null;
                foreach (var property in FlowchartPropertyDescriptor.CreatePropertyDescriptors(settings))
                {
                    if (flowchart != null && !flowchart.IsTargetSystem(property.Info.RemoteControls))
                    {
                        continue;
                    }
                    PropertyEditorBase editor = CreateEditor(property);
                    if (editor == null)
                    {
                        continue;
                    }
                    if (!string.IsNullOrEmpty(property.Info.Description))
                    {
                        m_table.Controls.Add(new Label { Text = property.Info.Description, AutoSize = true });
                    }
                    editor.Dock = DockStyle.Top;
                    m_table.Controls.Add(editor);
                    m_editors.Add(editor);
                    editor.Initialize(this, m_selectedObject, property);
                }
            }
            m_table.ResumeLayout();
        }

        private static PropertyEditorBase CreateEditor(FlowchartPropertyDescriptor property)
        {
            Type editorType;
            if (!s_editorTypes.TryGetValue(property.Info.PropertyType, out editorType))
            {
                if (!property.Property.PropertyType.IsEnum)
                {
                    return null;
                }
                editorType = typeof(EnumerationEditor<>).MakeGenericType(property.Property.PropertyType);
            }
            return (PropertyEditorBase)Activator.CreateInstance(editorType);
        }

        /// <summary>After a change, clears the properties that follow one whose change invalidates them.</summary>
        internal void OnValueUpdated(PropertyEditorBase changed)
        {
            if (!changed.TargetProperty.Info.InvalidateFollowingProperties)
            {
                return;
            }
            int index = m_editors.IndexOf(changed);
            for (int i = index + 1; i < m_editors.Count; i++)
            {
                m_editors[i].ResetValue();
            }
        }
    }
}
