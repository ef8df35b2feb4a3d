/*
 * Holds a view's chart lines and connects them to the Windows Forms designer. The converter turns
 * a collection into an InstanceDescriptor built from GetLinesData, so generated code recreates it
 * through the (string[], object[]) constructor. That constructor splits the flat value array back
 * into ChartLine objects. The converter also handles text through StringSerializer, or shows a
 * short count in the property grid, and the editor opens ChartLineCollectionEditorDialog and
 * returns the lines left in its list.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms;
using ValreVex.Core;
using ValreVex.Core.UI.Design;

namespace ValreVex.AutoPilot.CustomViews
{
	[Serializable]
	[TypeConverter(typeof(ChartLineCollectionConverter))]
	[Editor(typeof(ChartLineCollectionEditor), typeof(UITypeEditor))]
	public class ChartLineCollection : Collection<ChartLine>
	{
		public ChartLineCollection()
		{

		}
		/// <summary>
		/// The values array holds one row per line, each row as long as the properties array; for
		/// example, 3 properties and 6 values make two lines, from values 0 to 2 and 3 to 5. A
		/// length that is not a multiple throws DataMisalignedException, and an empty properties
		/// array makes the modulo throw DivideByZeroException.
		/// </summary>
		public ChartLineCollection(string[] properties, object[] values)
		{
			if (values.Length % properties.Length != 0)
			{
				throw new System.DataMisalignedException();
			}
			for (int count = 0; count < values.Length; count += properties.Length)
			{
				object[] vals = new object[properties.Length];
				Array.Copy(values, count, vals, 0, vals.Length);
				Add(new ChartLine(properties, vals));
			}
		}
		public void GetLinesData(out string[] properties, out object[] values)
		{
			// Writes every public property of ChartLine, in the order GetProperties returns, using
			// one names array for all rows so the constructor sets values by name; with
			// ChartLine's 10 properties and 2 lines, values holds 20 entries.
			PropertyInfo[] info = typeof(ChartLine).GetProperties();
			properties = new string[info.Length];
			for (int index = 0; index < info.Length; index++)
			{
				properties[index] = info[index].Name;
			}
			values = new object[info.Length * Count];
			int valuesIndex = 0;
			foreach (ChartLine line in this)
			{
				for (int index = 0; index < info.Length; index++)
				{
					values[valuesIndex++] = info[index].GetValue(line, null);
				}
			}
		}
	}

	public class ChartLineCollectionEditor : UITypeEditor
	{
		public ChartLineCollectionEditor()
        {
        }
      
        [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.LinkDemand, Name="FullTrust")]
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
			// A null value starts from an empty collection.
			ChartLineCollection cl = null;
			if (value != null)
			{
				cl = (ChartLineCollection)value;
			}
			else
			{
				cl = new ChartLineCollection();
			}
			using (ChartLineCollectionEditorDialog dlg = new ChartLineCollectionEditorDialog(context))
			{
				dlg.lstLines.Items.Clear();
				if (cl != null)
				{
					foreach (ChartLine line in cl)
					{
						// Unnamed lines are given a name before being listed, since the list shows
						// each line through ChartLine.ToString.
						if (line.ChannelName.Length == 0)
						{
							line.SetChannelName();
						}
						dlg.lstLines.Items.Add(line);
					}
				}
				dlg.InitializeColorDropdown();

				// On OK, a new collection is built from the dialog's list; otherwise the
				// collection passed in, or the new empty one, is returned.
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					cl = new ChartLineCollection();
					foreach (ChartLine line in dlg.lstLines.Items)
					{
						cl.Add(line);
					}
				}
			}
			return cl;
        }
      
        [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.LinkDemand, Name="FullTrust")]
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
          // Modal makes the property grid show a button that opens the dialog through EditValue.
          return UITypeEditorEditStyle.Modal;
        }
      }
	public class ChartLineCollectionConverter : TypeConverter
	{
		public ChartLineCollectionConverter()
		{
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(InstanceDescriptor))
				return true;

			if (destinationType == typeof(string))
				return true;

			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(InstanceDescriptor))
			{
				string[] properties;
				object[] values;
				((ChartLineCollection)value).GetLinesData(out properties, out values);
				// Finds the (string[], object[]) constructor so the descriptor calls it with the
				// two arrays.
				ConstructorInfo constructorInfo = value.GetType().GetConstructor(new Type[] { typeof(string[]), typeof(object[]) });
				InstanceDescriptor descriptor = new InstanceDescriptor(constructorInfo, new object[] { properties, values });
				return descriptor;
			}
			if (destinationType == typeof(string))
			{
				// Without a context, the full serialized text is returned; with one, as in the
				// property grid, only a summary such as "Chart Lines (3)" is returned, counting 0
				// for a null collection.
				if (context == null)
					return StringSerializer<ChartLineCollection>.Serialize((ChartLineCollection)value);

				ChartLineCollection collection = (ChartLineCollection)value;
				int count = collection == null ? 0 : collection.Count;
				return "Chart Lines (" + count.ToString() + ")";
			}
			if (destinationType == typeof(ChartLineCollection))
			{
				// Here value is taken to be text produced by StringSerializer.Serialize.
				return StringSerializer<ChartLineCollection>.Deserialize((string)value);
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
