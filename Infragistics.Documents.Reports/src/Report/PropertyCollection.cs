/*
 * A string-keyed bag of boxed values with typed accessors. Reads fall back to a caller-supplied
 * default when the key is absent, and writes add or replace. Site reads the "Left", "Top" and
 * "Angle" entries from such a collection to place itself inside a panel.
 */
#region Using directives

using System;
using System.Collections.Generic;

using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report;

#endregion // Using directives

namespace Infragistics.Documents.Reports.Report
{
	#region PropertyCollection Class

	internal class PropertyCollection : Dictionary<string, object>
	{
		/// <summary>
		/// A null key throws. A present key returns its stored value as is, even if that value is
		/// null.
		/// </summary>
		public object GetValue (string key, object defaultValue)
		{
			if(key == null)
			{
				throw new ArgumentNullException ("key");
			}

			return ContainsKey (key)? this[key]: defaultValue;
		}

		public string GetValue (string key, string defaultValue)
		{
			return (string)GetValue (key, (object)defaultValue);
		}

		public int GetValue (string key, int defaultValue)
		{
			// The typed getters unbox with a direct cast, so the stored type must match exactly.
			// An int 5 stored under "Left" and read with a float default throws
			// InvalidCastException.
			return (int)GetValue (key, (object)defaultValue);
		}

		public float GetValue (string key, float defaultValue)
		{
			return (float)GetValue (key, (object)defaultValue);
		}

		public bool GetValue (string key, bool defaultValue)
		{
			// Uses Convert.ToBoolean instead of a cast, so stored values such as the string "true"
			// or the int 1 are accepted. A stored null reads as false.
			return Convert.ToBoolean (GetValue (key, (object)defaultValue));
		}

		public Color GetValue (string key, Color defaultValue)
		{
			return (Color)GetValue (key, (object)defaultValue);
		}

		/// <summary>
		/// A null key throws; an existing key is overwritten rather than rejected as a duplicate.
		/// </summary>
		public void SetValue (string key, object value)
		{
			if(key == null)
			{
				throw new ArgumentNullException ("key");
			}

			if(ContainsKey (key))
			{
				this[key] = value;
			}
			else
			{
				Add (key, value);
			}
		}

		public void SetValue (string key, string value)
		{
			SetValue (key, (object)value);
		}

		public void SetValue (string key, int value)
		{
			SetValue (key, (object)value);
		}

		public void SetValue (string key, float value)
		{
			SetValue (key, (object)value);
		}
        
		public void SetValue (string key, bool value)
		{
			SetValue (key, (object)value);
		}
        
		public void SetValue (string key, Color value)
		{
			SetValue (key, (object)value);
		}
	}

	#endregion // PropertyCollection Class
}
