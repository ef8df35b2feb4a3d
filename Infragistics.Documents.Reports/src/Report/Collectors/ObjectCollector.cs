using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace Infragistics.Documents.Reports.Report.Collectors
{
	/// <summary>
	/// Walks the fields of every element the report visits, and the fields of the objects they
	/// hold (styles, borders, backgrounds, patterns, lists...), and hands each object found to
	/// Found once per reference. Elements are not entered here: the report visits them itself.
	/// Fields are read, not properties, so nothing is created while collecting.
	/// </summary>
	internal abstract class ObjectCollector : Visitor
	{
		private const string ModelNamespace = "Infragistics.Documents.Reports";
		private static readonly Dictionary<Type, FieldInfo[]> _fields = new Dictionary<Type, FieldInfo[]>();

		protected override void Visit(object element)
		{
			Walk(element, new HashSet<object>(ReferenceComparer.Instance), 0, true);
		}

		/// <summary>
		/// Called for each object met; the same object may be met from several places.
		/// </summary>
		protected abstract void Found(object value);

		private void Walk(object value, HashSet<object> seen, int depth, bool root)
		{
			if (value == null || depth > 12 || !seen.Add(value))
				return;

			if (!root)
			{
				if (value is Element || value is Report || value is Section.Section)
					return;
				Found(value);
			}

			string typeNamespace = value.GetType().Namespace ?? string.Empty;
			IEnumerable items = value as IEnumerable;
			if (items != null && !(value is string))
			{
				// Lists and tables of the model: their items, or the values of a dictionary.
				if (typeNamespace.StartsWith(ModelNamespace) || typeNamespace.StartsWith("System.Collections"))
				{
					foreach (object item in items)
					{
						object entry = item;
						if (item is DictionaryEntry)
							entry = ((DictionaryEntry)item).Value;
						else if (item != null && item.GetType().IsGenericType && item.GetType().GetGenericTypeDefinition() == typeof(KeyValuePair<,>))
							entry = item.GetType().GetProperty("Value").GetValue(item, null);
						Walk(entry, seen, depth + 1, false);
					}
				}
				if (!typeNamespace.StartsWith(ModelNamespace))
					return;
			}

			if (!typeNamespace.StartsWith(ModelNamespace))
				return;

			foreach (FieldInfo field in Fields(value.GetType()))
			{
				if (field.FieldType.IsPrimitive || field.FieldType.IsEnum || field.FieldType == typeof(string))
					continue;
				Walk(field.GetValue(value), seen, depth + 1, false);
			}
		}

		private static FieldInfo[] Fields(Type type)
		{
			lock (_fields)
			{
				FieldInfo[] fields;
				if (!_fields.TryGetValue(type, out fields))
				{
					List<FieldInfo> list = new List<FieldInfo>();
					for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
					{
						foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							list.Add(field);
					}
					fields = list.ToArray();
					_fields.Add(type, fields);
				}
				return fields;
			}
		}

		private class ReferenceComparer : IEqualityComparer<object>
		{
			public static readonly ReferenceComparer Instance = new ReferenceComparer();

			public new bool Equals(object x, object y)
			{
				return ReferenceEquals(x, y);
			}

			public int GetHashCode(object obj)
			{
				return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
			}
		}
	}

	/// <summary>
	/// Numbers the objects of one kind that are used more than once, from 1 in the order first
	/// met, so they can be written once and referred to.
	/// </summary>
	internal abstract class SharedCollector<T> : ObjectCollector where T : class
	{
		private Dictionary<T, int> _uses = new Dictionary<T, int>();
		private Dictionary<T, int> _shared = new Dictionary<T, int>();
		private List<T> _order = new List<T>();

		protected override void Found(object value)
		{
			T item = value as T;
			if (item == null)
				return;
			int uses;
			_uses.TryGetValue(item, out uses);
			_uses[item] = uses + 1;
			if (uses == 0)
				_order.Add(item);
			else if (uses == 1)
				_shared.Clear();
		}

		/// <summary>
		/// The shared objects with their numbers.
		/// </summary>
		protected Dictionary<T, int> Shared
		{
			get
			{
				if (_shared.Count == 0)
				{
					int id = 1;
					foreach (T item in _order)
					{
						if (_uses[item] > 1)
							_shared.Add(item, id++);
					}
				}
				return _shared;
			}
		}
	}
}
