using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using ValreVex.Core.UI.Design.Undo;

namespace ValreVex.AutoPilot.CustomViews.UI.Design
{
	/// <summary>
	/// The editor's Bind commands: whether a control has an adaptor property of a given type, and
	/// editing that property of the selected control with the adaptor's own editor (as an undoable
	/// property change).
	/// </summary>
	internal static class ControlBinder
	{
		private static PropertyDescriptor FindAdaptorProperty(object component, Type adaptorType)
		{
			if (component == null)
			{
				return null;
			}
			foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(component))
			{
				if (property.PropertyType == adaptorType && !property.IsReadOnly)
				{
					return property;
				}
			}
			return null;
		}

		public static bool ControlSupportsChannel(Control control, Type adaptorType)
		{
			return FindAdaptorProperty(control, adaptorType) != null;
		}

		public static void EditAdaptorProperty(CustomViewEditor editor, PropertyControl propertyControl, Type adaptorType)
		{
			CustomViewComponentBase component = editor.PrimarySelection as CustomViewComponentBase;
			PropertyDescriptor property = FindAdaptorProperty(component, adaptorType);
			if (property == null)
			{
				return;
			}
			UITypeEditor typeEditor = property.GetEditor(typeof(UITypeEditor)) as UITypeEditor;
			if (typeEditor == null)
			{
				return;
			}
			object oldValue = property.GetValue(component);
			object newValue = typeEditor.EditValue(null, editor.GlobalServiceProvider, oldValue);
			if (!ReferenceEquals(newValue, oldValue))
			{
				property.SetValue(component, newValue);
				editor.UndoStack.Add(new UndoablePropertyChange(component, editor, property, oldValue, newValue));
				propertyControl.RefreshProperties();
			}
		}
	}
}
