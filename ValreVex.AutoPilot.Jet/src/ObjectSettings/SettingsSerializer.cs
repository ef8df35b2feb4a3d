using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ValreVex.RemoteControls.ObjectModel.Macros;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// Writes and reads the settings of a flowchart object: every public property with a public
    /// setter (the most derived one of each name), in the order of their names, each as its
    /// type's binary form. Enums are stored as their integer value.
    /// </summary>
    public sealed class SettingsSerializer
    {
        public static readonly SettingsSerializer Instance = new SettingsSerializer();

        private SettingsSerializer()
        {
        }

        private static IEnumerable<PropertyInfo> GetProperties(object settings)
        {
            var seen = new HashSet<string>();
            var result = new List<PropertyInfo>();
            // Walking from the most derived type up keeps a property redeclared with "new" once.
            for (Type type = settings.GetType(); type != null; type = type.BaseType)
            {
                foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    if (property.GetIndexParameters().Length == 0 && property.GetGetMethod() != null && property.GetSetMethod() != null && seen.Add(property.Name))
                    {
                        result.Add(property);
                    }
                }
            }
            return result.OrderBy(p => p.Name, StringComparer.Ordinal);
        }

        public void WriteSettings(BinaryWriter bw, object settings)
        {
            foreach (var property in GetProperties(settings))
            {
                WriteValue(bw, property.PropertyType, property.GetValue(settings, null));
            }
        }

        public void ReadSettings(BinaryReader br, object settings)
        {
            foreach (var property in GetProperties(settings))
            {
                property.SetValue(settings, ReadValue(br, property.PropertyType), null);
            }
        }

        private static void WriteValue(BinaryWriter bw, Type type, object value)
        {
            if (type.IsEnum)
            {
                bw.Write(Convert.ToInt64(value));
            }
            else if (type == typeof(int))
            {
                bw.Write((int)value);
            }
            else if (type == typeof(double))
            {
                bw.Write((double)value);
            }
            else if (type == typeof(float))
            {
                bw.Write((float)value);
            }
            else if (type == typeof(bool))
            {
                bw.Write((bool)value);
            }
            else if (type == typeof(string))
            {
                bw.Write((string)value ?? "");
            }
            else if (type == typeof(DateTime))
            {
                bw.Write(((DateTime)value).ToBinary());
            }
            else if (type == typeof(TimeSpan))
            {
                bw.Write(((TimeSpan)value).Ticks);
            }
            else if (type == typeof(int[]))
            {
                int[] values = (int[])value ?? new int[0];
                bw.Write(values.Length);
                foreach (int i in values)
                {
                    bw.Write(i);
                }
            }
            else if (type == typeof(TypedValue))
            {
                TypedValue typedValue = (TypedValue)value ?? new TypedValue();
                bw.Write((byte)typedValue.ValueType);
                bw.Write(typedValue.GetBytes());
            }
            else
            {
                throw new NotSupportedException("Settings of type " + type.Name + " cannot be saved.");
            }
        }

        private static object ReadValue(BinaryReader br, Type type)
        {
            if (type.IsEnum)
            {
                return Enum.ToObject(type, br.ReadInt64());
            }
            if (type == typeof(int))
            {
                return br.ReadInt32();
            }
            if (type == typeof(double))
            {
                return br.ReadDouble();
            }
            if (type == typeof(float))
            {
                return br.ReadSingle();
            }
            if (type == typeof(bool))
            {
                return br.ReadBoolean();
            }
            if (type == typeof(string))
            {
                return br.ReadString();
            }
            if (type == typeof(DateTime))
            {
                return DateTime.FromBinary(br.ReadInt64());
            }
            if (type == typeof(TimeSpan))
            {
                return new TimeSpan(br.ReadInt64());
            }
            if (type == typeof(int[]))
            {
                int[] values = new int[br.ReadInt32()];
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = br.ReadInt32();
                }
                return values;
            }
            if (type == typeof(TypedValue))
            {
                MacroValueType valueType = (MacroValueType)br.ReadByte();
                return new TypedValue(valueType, br.ReadBytes(TypedValue.DataSize));
            }
            throw new NotSupportedException("Settings of type " + type.Name + " cannot be read.");
        }
    }
}
