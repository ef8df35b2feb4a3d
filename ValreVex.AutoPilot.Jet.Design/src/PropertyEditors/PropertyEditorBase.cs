using System;
using System.Windows.Forms;
using ValreVex.AutoPilot.Jet.ObjectSettings;

namespace ValreVex.AutoPilot.Jet.Design.PropertyEditors
{
    /// <summary>
    /// An editor of one property of the selected block's settings, shown by
    /// <see cref="FlowchartObjectSettingsEditor"/>.
    /// </summary>
    public abstract class PropertyEditorBase : UserControl
    {
        /// <summary>The settings editor that shows this editor.</summary>
        public FlowchartObjectSettingsEditor MyEditor { get; private set; }

        /// <summary>The block whose settings are edited.</summary>
        public FlowchartControlBase TargetObject { get; private set; }

        /// <summary>The property edited.</summary>
        public FlowchartPropertyDescriptor TargetProperty { get; private set; }

        /// <summary>Binds the editor to a property of the block's settings and shows its value.</summary>
        public void Initialize(FlowchartObjectSettingsEditor editor, FlowchartControlBase target, FlowchartPropertyDescriptor property)
        {
            MyEditor = editor;
            TargetObject = target;
            TargetProperty = property;
            InitializeToTarget();
        }

        /// <summary>Shows the property's current value.</summary>
        protected abstract void InitializeToTarget();

        /// <summary>Clears the value, when a property it depends on has changed.</summary>
        public abstract void ResetValue();

        protected T GetValue<T>()
        {
            object value = TargetProperty.Property.GetValue(TargetObject.MyFlowchartObject.Settings, null);
            return value == null ? default(T) : (T)value;
        }

        /// <summary>Sets the property; null sets a value-type property to its default.</summary>
        protected void SetValue(object value)
        {
            TargetProperty.Property.SetValue(TargetObject.MyFlowchartObject.Settings, value, null);
        }

        /// <summary>Sets the property as the user chose it, and resets the properties that depend on it.</summary>
        protected void UpdateValue(object value)
        {
            SetValue(value);
            if (MyEditor != null)
            {
                MyEditor.OnValueUpdated(this);
            }
        }
    }

    /// <summary>The kind of property an editor class edits.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class PropertyEditorTypeAttribute : Attribute
    {
        public PropertyEditorTypeAttribute(FlowchartObjectPropertyType propertyType)
        {
            PropertyType = propertyType;
        }

        public FlowchartObjectPropertyType PropertyType { get; private set; }
    }
}
