// Stand-in for the vendor's value lists, written from the callers in src/. Not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;
using Infragistics.Shared;

namespace Infragistics.Win
{
	public interface IValueList
	{
		ValueListItemsCollection ValueListItems { get; }
	}

	public class ValueListItem : SubObjectBase
	{
		private object dataValue;
		private string displayText;
		private Appearance appearance;

		public ValueListItem()
		{
		}

		public ValueListItem(object dataValue) : this(dataValue, null)
		{
		}

		public ValueListItem(object dataValue, string displayText)
		{
			this.dataValue = dataValue;
			this.displayText = displayText;
		}

		public object DataValue
		{
			get { return this.dataValue; }
			set { this.dataValue = value; }
		}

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

		public bool HasAppearance
		{
			get { return this.appearance != null; }
		}

		public override string ToString()
		{
			return this.DisplayText;
		}
	}

	public class ValueListItemsCollection : IEnumerable<ValueListItem>, IEnumerable
	{
		private readonly List<ValueListItem> items = new List<ValueListItem>();

		public event EventHandler Changed;

		public int Count
		{
			get { return this.items.Count; }
		}

		public ValueListItem this[int index]
		{
			get { return this.items[index]; }
		}

		public ValueListItem Add(ValueListItem item)
		{
			this.items.Add(item);
			this.OnChanged();
			return item;
		}

		public ValueListItem Add(object dataValue, string displayText)
		{
			return this.Add(new ValueListItem(dataValue, displayText));
		}

		public ValueListItem Add(object dataValue)
		{
			return this.Add(new ValueListItem(dataValue));
		}

		public void Clear()
		{
			this.items.Clear();
			this.OnChanged();
		}

		public bool Contains(ValueListItem item)
		{
			return this.items.Contains(item);
		}

		public int IndexOf(ValueListItem item)
		{
			return this.items.IndexOf(item);
		}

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

	public class ValueList : KeyedSubObjectBase, IValueList
	{
		private readonly ValueListItemsCollection valueListItems = new ValueListItemsCollection();
		private ValueListDisplayStyle displayStyle;

		public ValueList()
		{
		}

		public ValueList(string key) : base(key)
		{
		}

		public ValueListItemsCollection ValueListItems
		{
			get { return this.valueListItems; }
		}

		public ValueListDisplayStyle DisplayStyle
		{
			get { return this.displayStyle; }
			set { this.displayStyle = value; }
		}

	}
}
