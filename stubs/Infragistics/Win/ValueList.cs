// Stand-in for the Infragistics core (Infragistics.Win.ValueList): a list of value/text items, written from
// the callers in Infragistics.Win.UltraWinDock and the controls stand-in, not the maker's code.
using System;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>An item of a value list: a data value with the text shown for it.</summary>
	[Serializable]
	public class ValueListItem : KeyedSubObjectBase
	{
		private object dataValue;
		private string displayText;
		private AppearanceHolder appearanceHolder;
		internal ValueList valueList;

		public ValueListItem() { }

		public ValueListItem(object dataValue) : this(dataValue, null) { }

		public ValueListItem(object dataValue, string displayText)
		{
			this.dataValue = dataValue;
			this.displayText = displayText;
		}

		public object DataValue
		{
			get { return this.dataValue; }
			set { this.dataValue = value; this.NotifyPropChange("DataValue"); }
		}

		/// <summary>The text shown: the display text, else the data value's text.</summary>
		public string DisplayText
		{
			get
			{
				if (this.displayText != null)
					return this.displayText;
				return this.dataValue == null ? string.Empty : this.dataValue.ToString();
			}
			set { this.displayText = value; this.NotifyPropChange("DisplayText"); }
		}

		public string Text { get { return this.DisplayText; } }

		public ValueList ValueList { get { return this.valueList; } }

		public bool HasAppearance { get { return this.appearanceHolder != null && this.appearanceHolder.HasAppearance; } }

		public AppearanceBase Appearance
		{
			get
			{
				if (this.appearanceHolder == null)
				{
					this.appearanceHolder = new AppearanceHolder();
					this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				return this.appearanceHolder.Appearance;
			}
			set
			{
				if (this.appearanceHolder == null)
				{
					this.appearanceHolder = new AppearanceHolder();
					this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				this.appearanceHolder.Appearance = value;
			}
		}

		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			this.NotifyPropChange("Appearance", propChange);
		}

		public override string ToString() { return this.DisplayText; }
	}

	/// <summary>The items of a value list.</summary>
	[Serializable]
	public class ValueListItemsCollection : KeyedSubObjectsCollectionBase
	{
		private readonly ValueList owner;

		public ValueListItemsCollection(ValueList owner)
		{
			this.owner = owner;
		}

		public override bool IsReadOnly { get { return false; } }

		public ValueListItem this[int index] { get { return (ValueListItem)this.GetItem(index); } }

		public int Add(ValueListItem item)
		{
			item.valueList = this.owner;
			return this.InternalAdd(item);
		}

		public ValueListItem Add(object dataValue, string displayText)
		{
			ValueListItem item = new ValueListItem(dataValue, displayText);
			this.Add(item);
			return item;
		}

		public ValueListItem Add(object dataValue) { return this.Add(dataValue, null); }

		/// <summary>The first item holding the data value, or null.</summary>
		public ValueListItem ValueListItemFor(object dataValue)
		{
			foreach (ValueListItem item in this)
				if (object.Equals(item.DataValue, dataValue))
					return item;
			return null;
		}

		public void AddRange(ValueListItem[] items)
		{
			foreach (ValueListItem item in items)
				this.Add(item);
		}

		public void Remove(ValueListItem item)
		{
			this.InternalRemove(item);
			if (item.valueList == this.owner)
				item.valueList = null;
		}

		public void Clear()
		{
			foreach (ValueListItem item in this)
				if (item.valueList == this.owner)
					item.valueList = null;
			this.InternalClear();
		}

		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			this.NotifyPropChange("ValueListItems", propChange);
		}
	}

	/// <summary>A list of value/text items.</summary>
	[Serializable]
	public class ValueList : KeyedSubObjectBase
	{
		private ValueListItemsCollection items;
		private int selectedIndex = -1;
		private AppearanceHolder appearanceHolder;

		public ValueList() { }

		/// <summary>The number the designer gives the list; grid columns made with that number use it.</summary>
		public ValueList(int key) : base(key.ToString()) { this.Id = key; }

		internal int Id { get; }

		public ValueListDisplayStyle DisplayStyle { get; set; }

		public ScaleImage ScaleItemImage { get; set; }

		/// <summary>The index of the chosen item (-1 for none), for editors that show the list.</summary>
		public int SelectedIndex
		{
			get { return this.selectedIndex; }
			set { this.selectedIndex = value; }
		}

		public ValueListItem SelectedItem
		{
			get
			{
				return this.selectedIndex >= 0 && this.selectedIndex < this.ValueListItems.Count
					? this.ValueListItems[this.selectedIndex] : null;
			}
		}

		public AppearanceBase Appearance
		{
			get
			{
				if (this.appearanceHolder == null)
					this.appearanceHolder = new AppearanceHolder();
				return this.appearanceHolder.Appearance;
			}
			set
			{
				if (this.appearanceHolder == null)
					this.appearanceHolder = new AppearanceHolder();
				this.appearanceHolder.Appearance = value;
			}
		}

		public ValueListItemsCollection ValueListItems
		{
			get
			{
				if (this.items == null)
				{
					this.items = new ValueListItemsCollection(this);
					this.items.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				return this.items;
			}
		}

		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			this.NotifyPropChange("ValueListItems", propChange);
		}
	}
}
