// Stand-in for the vendor's value lists, written from the callers in src/. Not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// A list that maps data values to display texts.
	/// </summary>
	public interface IValueList
	{
		/// <summary>The display text of the data value, or null; index receives the item's index (-1 when none).</summary>
		string GetText(object dataValue, ref int index);

		/// <summary>The data value of the display text, or null; index receives the item's index (-1 when none).</summary>
		object GetValue(string text, ref int index);

		/// <summary>The number of items.</summary>
		int ItemCount { get; }
	}

	/// <summary>
	/// One item of a value list: a data value and the text shown for it.
	/// </summary>
	public class ValueListItem : SubObjectBase
	{
		#region Private Members

		private object dataValue;
		private string displayText;
		private Appearance appearance;

		#endregion // Private Members

		#region Constructors

		/// <summary>
		/// Creates an empty item.
		/// </summary>
		public ValueListItem()
		{
		}

		/// <summary>
		/// Creates an item whose text is the value's text.
		/// </summary>
		public ValueListItem(object dataValue) : this(dataValue, null)
		{
		}

		/// <summary>
		/// Creates an item with a value and its text.
		/// </summary>
		public ValueListItem(object dataValue, string displayText)
		{
			this.dataValue = dataValue;
			this.displayText = displayText;
		}

		#endregion // Constructors

		#region Properties

		/// <summary>The data value.</summary>
		public object DataValue
		{
			get { return this.dataValue; }
			set { this.dataValue = value; }
		}

		/// <summary>The text shown (the data value's text when none was given).</summary>
		public string DisplayText
		{
			get
			{
				if (this.displayText != null)
					return this.displayText;

				return this.dataValue != null ? this.dataValue.ToString() : string.Empty;
			}
			set { this.displayText = value; }
		}

		/// <summary>The appearance of the item.</summary>
		public Appearance Appearance
		{
			get
			{
				if (this.appearance == null)
					this.appearance = new Appearance();

				return this.appearance;
			}
			set { this.appearance = value; }
		}

		/// <summary>Whether the item has an appearance.</summary>
		public bool HasAppearance
		{
			get { return this.appearance != null; }
		}

		#endregion // Properties

		/// <summary>The display text.</summary>
		public override string ToString()
		{
			return this.DisplayText;
		}
	}

	/// <summary>
	/// The items of a value list.
	/// </summary>
	public class ValueListItemsCollection : IEnumerable<ValueListItem>, IEnumerable
	{
		private readonly List<ValueListItem> items = new List<ValueListItem>();

		/// <summary>Raised after the items changed.</summary>
		public event EventHandler Changed;

		/// <summary>The number of items.</summary>
		public int Count
		{
			get { return this.items.Count; }
		}

		/// <summary>The item at the index.</summary>
		public ValueListItem this[int index]
		{
			get { return this.items[index]; }
		}

		/// <summary>Adds an item.</summary>
		public ValueListItem Add(ValueListItem item)
		{
			this.items.Add(item);
			this.OnChanged();
			return item;
		}

		/// <summary>Adds an item with a value and its text.</summary>
		public ValueListItem Add(object dataValue, string displayText)
		{
			return this.Add(new ValueListItem(dataValue, displayText));
		}

		/// <summary>Adds an item for the value.</summary>
		public ValueListItem Add(object dataValue)
		{
			return this.Add(new ValueListItem(dataValue));
		}

		/// <summary>Inserts an item.</summary>
		public void Insert(int index, ValueListItem item)
		{
			this.items.Insert(index, item);
			this.OnChanged();
		}

		/// <summary>Removes an item.</summary>
		public bool Remove(ValueListItem item)
		{
			bool removed = this.items.Remove(item);

			if (removed)
				this.OnChanged();

			return removed;
		}

		/// <summary>Removes the item at the index.</summary>
		public void RemoveAt(int index)
		{
			this.items.RemoveAt(index);
			this.OnChanged();
		}

		/// <summary>Removes every item.</summary>
		public void Clear()
		{
			this.items.Clear();
			this.OnChanged();
		}

		/// <summary>Whether the item is in the collection.</summary>
		public bool Contains(ValueListItem item)
		{
			return this.items.Contains(item);
		}

		/// <summary>The index of the item, or -1.</summary>
		public int IndexOf(ValueListItem item)
		{
			return this.items.IndexOf(item);
		}

		/// <summary>A copy of the items.</summary>
		public ValueListItem[] All
		{
			get { return this.items.ToArray(); }
		}

		/// <summary>Enumerates the items.</summary>
		public IEnumerator<ValueListItem> GetEnumerator()
		{
			return this.items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.items.GetEnumerator();
		}

		private void OnChanged()
		{
			EventHandler handler = this.Changed;

			if (handler != null)
				handler(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// A list of value / text items used by editors and grid columns.
	/// </summary>
	public class ValueList : KeyedSubObjectBase, IValueList
	{
		#region Private Members

		private readonly ValueListItemsCollection valueListItems = new ValueListItemsCollection();
		private ValueListDisplayStyle displayStyle;

		#endregion // Private Members

		#region Constructors

		/// <summary>
		/// Creates an empty list.
		/// </summary>
		public ValueList()
		{
		}

		/// <summary>
		/// Creates an empty list with a key.
		/// </summary>
		public ValueList(string key) : base(key)
		{
		}

		#endregion // Constructors

		#region Properties

		/// <summary>The items.</summary>
		public ValueListItemsCollection ValueListItems
		{
			get { return this.valueListItems; }
		}

		/// <summary>What the items show.</summary>
		public ValueListDisplayStyle DisplayStyle
		{
			get { return this.displayStyle; }
			set { this.displayStyle = value; }
		}

		/// <summary>The number of items.</summary>
		public int ItemCount
		{
			get { return this.valueListItems.Count; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// The first item with the data value, or null.
		/// </summary>
		public ValueListItem FindByDataValue(object dataValue)
		{
			foreach (ValueListItem item in this.valueListItems)
			{
				if (object.Equals(item.DataValue, dataValue))
					return item;
			}

			return null;
		}

		/// <summary>
		/// The first item with the display text (ignoring case), or null.
		/// </summary>
		public ValueListItem FindByDisplayText(string text)
		{
			foreach (ValueListItem item in this.valueListItems)
			{
				if (string.Equals(item.DisplayText, text, StringComparison.CurrentCultureIgnoreCase))
					return item;
			}

			return null;
		}

		/// <summary>The display text of the data value, or null.</summary>
		public string GetText(object dataValue, ref int index)
		{
			ValueListItem item = this.FindByDataValue(dataValue);
			index = item != null ? this.valueListItems.IndexOf(item) : -1;
			return item != null ? item.DisplayText : null;
		}

		/// <summary>The data value of the display text, or null.</summary>
		public object GetValue(string text, ref int index)
		{
			ValueListItem item = this.FindByDisplayText(text);
			index = item != null ? this.valueListItems.IndexOf(item) : -1;
			return item != null ? item.DataValue : null;
		}

		#endregion // Methods
	}
}
