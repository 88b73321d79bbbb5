// Stand-in for the vendor grid's layout, bands and columns, written from the callers in src/. Not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.CalcEngine;

namespace Infragistics.Win.UltraWinGrid
{
	#region UltraGridLayout

	public class UltraGridLayout
	{
		private readonly UltraGridBase grid;
		private readonly BandsCollection bands = new BandsCollection();
		private readonly UltraGridOverride gridOverride = new UltraGridOverride();
		private RowsCollection rows;
		private IList boundList;
		private int maxBandDepth = 5;

		internal UltraGridLayout(UltraGridBase grid)
		{
			this.grid = grid;
		}

		public UltraGridBase Grid
		{
			get { return this.grid; }
		}

		public BandsCollection Bands
		{
			get { return this.bands; }
		}

		public UltraGridOverride Override
		{
			get { return this.gridOverride; }
		}

		public UIElement UIElement
		{
			get { return this.grid != null ? this.grid.MainElement : null; }
		}

		public RowsCollection Rows
		{
			get
			{
				if (this.rows == null)
				{
					if (this.bands.Count == 0)
						return null;

					this.rows = new RowsCollection(this.bands[0], null);
				}

				return this.rows;
			}
		}

		internal IList BoundList
		{
			get { return this.boundList; }
		}

		internal void Bind(IList list, string itemName)
		{
			if (this.rows != null)
				this.rows.Discard();

			this.rows = null;
			this.boundList = list;
			this.bands.Clear();
			if (list == null)
				return;

			UltraGridBand root = new UltraGridBand(this, string.IsNullOrEmpty(itemName) ? "Band 0" : itemName, null, null);
			this.bands.Add(root);
			this.CreateBands(root, list, new List<PropertyDescriptor>(), 1);
		}

		private void CreateBands(UltraGridBand band, IList list, List<PropertyDescriptor> accessors, int depth)
		{
			PropertyDescriptorCollection properties = ListBindingHelper.GetListItemProperties(list, accessors.ToArray());
			List<KeyValuePair<UltraGridBand, PropertyDescriptor>> childBands = new List<KeyValuePair<UltraGridBand, PropertyDescriptor>>();
			foreach (PropertyDescriptor property in properties)
			{
				bool isList = property.PropertyType != typeof(string) && !property.PropertyType.IsArray &&
					(typeof(IList).IsAssignableFrom(property.PropertyType) || typeof(IListSource).IsAssignableFrom(property.PropertyType));
				if (!isList)
					band.Columns.AddBound(property);
				else if (depth < this.maxBandDepth)
				{
					UltraGridBand child = new UltraGridBand(this, property.Name, band, property);
					band.ChildBandList.Add(child);
					this.bands.Add(child);
					childBands.Add(new KeyValuePair<UltraGridBand, PropertyDescriptor>(child, property));
				}
			}

			foreach (KeyValuePair<UltraGridBand, PropertyDescriptor> pair in childBands)
			{
				List<PropertyDescriptor> childAccessors = new List<PropertyDescriptor>(accessors);
				childAccessors.Add(pair.Value);
				this.CreateBands(pair.Key, list, childAccessors, depth + 1);
			}
		}
	}

	public class BandsCollection : IEnumerable<UltraGridBand>
	{
		private readonly List<UltraGridBand> bands = new List<UltraGridBand>();

		public int Count
		{
			get { return this.bands.Count; }
		}

		public UltraGridBand this[int index]
		{
			get { return this.bands[index]; }
		}

		public UltraGridBand this[string key]
		{
			get
			{
				UltraGridBand band = this.bands.Find(b => string.Equals(b.Key, key, StringComparison.OrdinalIgnoreCase));
				if (band == null)
					throw new ArgumentException("No band with the key " + key + ".", "key");

				return band;
			}
		}

		public IEnumerator<UltraGridBand> GetEnumerator()
		{
			return this.bands.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		internal void Add(UltraGridBand band)
		{
			band.Index = this.bands.Count;
			this.bands.Add(band);
		}

		internal void Clear()
		{
			this.bands.Clear();
		}
	}

	#endregion // UltraGridLayout

	#region UltraGridOverride

	public class UltraGridOverride
	{
		public DefaultableBoolean AllowRowFiltering { get; set; }

		public FilterUIType FilterUIType { get; set; }

		public IFilterUIProvider FilterUIProvider { get; set; }

		public RowFilterMode RowFilterMode { get; set; }

		public int DefaultRowHeight { get; set; }

		public DefaultableBoolean ShowExpansionIndicators { get; set; }

		public DefaultableBoolean SummaryFooterVisible { get; set; }

	}

	#endregion // UltraGridOverride

	#region UltraGridBand

	public class UltraGridBand
	{
		private readonly UltraGridLayout layout;
		private readonly string key;
		private readonly UltraGridBand parentBand;
		private readonly PropertyDescriptor listPropertyDescriptor;
		private readonly ColumnsCollection columns;
		private readonly List<UltraGridBand> childBandList = new List<UltraGridBand>();
		private readonly UltraGridOverride bandOverride = new UltraGridOverride();
		private ColumnFiltersCollection columnFilters;
		private bool colHeadersVisible = true;
		private bool hidden;
		private int indentation = 18;

		internal UltraGridBand(UltraGridLayout layout, string key, UltraGridBand parentBand, PropertyDescriptor listPropertyDescriptor)
		{
			this.layout = layout;
			this.key = key;
			this.parentBand = parentBand;
			this.listPropertyDescriptor = listPropertyDescriptor;
			this.columns = new ColumnsCollection(this);
		}

		public string Key
		{
			get { return this.key; }
		}

		public int Index { get; internal set; }

		public UltraGridLayout Layout
		{
			get { return this.layout; }
		}

		public UltraGridBand ParentBand
		{
			get { return this.parentBand; }
		}

		public ColumnsCollection Columns
		{
			get { return this.columns; }
		}

		public UltraGridOverride Override
		{
			get { return this.bandOverride; }
		}

		public bool ColHeadersVisible
		{
			get { return this.colHeadersVisible; }
			set
			{
				this.colHeadersVisible = value;
				this.Dirty();
			}
		}

		public bool Hidden
		{
			get { return this.hidden; }
			set
			{
				this.hidden = value;
				this.Dirty();
			}
		}

		public int Indentation
		{
			get { return this.indentation; }
			set
			{
				this.indentation = value;
				this.Dirty();
			}
		}

		public ColumnFiltersCollection ColumnFilters
		{
			get
			{
				if (this.columnFilters == null)
					this.columnFilters = new ColumnFiltersCollection(this);

				return this.columnFilters;
			}
		}

		public RowFilterMode RowFilterModeResolved
		{
			get
			{
				RowFilterMode mode = this.bandOverride.RowFilterMode != RowFilterMode.Default ? this.bandOverride.RowFilterMode : this.layout.Override.RowFilterMode;
				return mode == RowFilterMode.Default ? RowFilterMode.AllRowsInBand : mode;
			}
		}

		public FilterUIType FilterUITypeResolved
		{
			get
			{
				FilterUIType type = this.bandOverride.FilterUIType != FilterUIType.Default ? this.bandOverride.FilterUIType : this.layout.Override.FilterUIType;
				return type == FilterUIType.Default ? FilterUIType.HeaderIcons : type;
			}
		}

		public IFilterUIProvider FilterUIProviderResolved
		{
			get { return this.bandOverride.FilterUIProvider ?? this.layout.Override.FilterUIProvider; }
		}

		internal bool AllowRowFilteringResolved
		{
			get { return Resolve(this.bandOverride.AllowRowFiltering, this.layout.Override.AllowRowFiltering, false); }
		}

		internal bool ShowExpansionIndicatorsResolved
		{
			get { return Resolve(this.bandOverride.ShowExpansionIndicators, this.layout.Override.ShowExpansionIndicators, true); }
		}

		internal bool SummaryFooterVisibleResolved
		{
			get { return Resolve(this.bandOverride.SummaryFooterVisible, this.layout.Override.SummaryFooterVisible, false); }
		}

		internal int DefaultRowHeightResolved
		{
			get
			{
				int height = this.bandOverride.DefaultRowHeight > 0 ? this.bandOverride.DefaultRowHeight : this.layout.Override.DefaultRowHeight;
				return height > 0 ? height : 20;
			}
		}

		internal PropertyDescriptor ListPropertyDescriptor
		{
			get { return this.listPropertyDescriptor; }
		}

		internal List<UltraGridBand> ChildBandList
		{
			get { return this.childBandList; }
		}

		private static bool Resolve(DefaultableBoolean bandValue, DefaultableBoolean layoutValue, bool defaultValue)
		{
			DefaultableBoolean value = bandValue != DefaultableBoolean.Default ? bandValue : layoutValue;
			return value == DefaultableBoolean.Default ? defaultValue : value == DefaultableBoolean.True;
		}

		private void Dirty()
		{
			if (this.layout.Grid != null)
				this.layout.Grid.DirtyLayout();
		}
	}

	#endregion // UltraGridBand

	#region Columns

	public class ColumnsCollection : IEnumerable<UltraGridColumn>
	{
		private readonly UltraGridBand band;
		private readonly List<UltraGridColumn> columns = new List<UltraGridColumn>();

		internal ColumnsCollection(UltraGridBand band)
		{
			this.band = band;
		}

		public UltraGridColumn this[int index]
		{
			get { return this.columns[index]; }
		}

		public UltraGridColumn this[string key]
		{
			get
			{
				UltraGridColumn column = this.Find(key);
				if (column == null)
					throw new ArgumentException("No column with the key " + key + ".", "key");

				return column;
			}
		}

		public bool Exists(string key)
		{
			return this.Find(key) != null;
		}

		public IEnumerator<UltraGridColumn> GetEnumerator()
		{
			return this.columns.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		internal void AddBound(PropertyDescriptor property)
		{
			UltraGridColumn column = new UltraGridColumn(this.band, property.Name, property);
			column.Index = this.columns.Count;
			this.columns.Add(column);
		}

		private UltraGridColumn Find(string key)
		{
			return this.columns.Find(c => string.Equals(c.Key, key, StringComparison.OrdinalIgnoreCase));
		}
	}

	public class ColumnHeader
	{
		private readonly UltraGridColumn column;
		private string caption;

		internal ColumnHeader(UltraGridColumn column)
		{
			this.column = column;
		}

		public string Caption
		{
			get { return this.caption ?? (this.column.PropertyDescriptor != null ? this.column.PropertyDescriptor.DisplayName : this.column.Key); }
			set
			{
				this.caption = value;
				if (this.column.Layout.Grid != null)
					this.column.Layout.Grid.DirtyLayout();
			}
		}
	}

	public class UltraGridColumn : IFormulaProvider
	{
		private readonly UltraGridBand band;
		private readonly string key;
		private readonly PropertyDescriptor propertyDescriptor;
		private readonly ColumnHeader header;
		private Type dataType;
		private IValueList valueList;
		private IValueAppearance valueBasedAppearance;
		private int width = 100;
		private bool hidden;
		private string formula;
		private ColumnReference reference;

		internal UltraGridColumn(UltraGridBand band, string key, PropertyDescriptor propertyDescriptor)
		{
			this.band = band;
			this.key = key;
			this.propertyDescriptor = propertyDescriptor;
			this.header = new ColumnHeader(this);
		}

		public string Key
		{
			get { return this.key; }
		}

		public int Index { get; internal set; }

		public UltraGridBand Band
		{
			get { return this.band; }
		}

		public UltraGridLayout Layout
		{
			get { return this.band.Layout; }
		}

		public ColumnHeader Header
		{
			get { return this.header; }
		}

		public Type DataType
		{
			get { return this.dataType ?? (this.propertyDescriptor != null ? this.propertyDescriptor.PropertyType : typeof(object)); }
			set { this.dataType = value; }
		}

		public IValueList ValueList
		{
			get { return this.valueList; }
			set
			{
				this.valueList = value;
				this.Dirty();
			}
		}

		public IValueAppearance ValueBasedAppearance
		{
			get { return this.valueBasedAppearance; }
			set
			{
				this.valueBasedAppearance = value;
				this.Dirty();
			}
		}

		public DefaultableBoolean AllowRowFiltering { get; set; }

		public string Format { get; set; }

		public int Width
		{
			get { return this.width; }
			set
			{
				this.width = Math.Max(1, value);
				this.Dirty();
			}
		}

		public bool Hidden
		{
			get { return this.hidden; }
			set
			{
				this.hidden = value;
				this.Dirty();
			}
		}

		public string Formula
		{
			get { return this.formula; }
			set { this.formula = value; }
		}

		public IUltraCalcManager CalcManager
		{
			get { return this.Layout.Grid != null ? this.Layout.Grid.CalcManager : null; }
		}

		public IUltraCalcReference Reference
		{
			get { return this.reference ?? (this.reference = new ColumnReference(this)); }
		}

		internal PropertyDescriptor PropertyDescriptor
		{
			get { return this.propertyDescriptor; }
		}

		internal bool AllowRowFilteringResolved
		{
			get { return this.AllowRowFiltering == DefaultableBoolean.Default ? this.band.AllowRowFilteringResolved : this.AllowRowFiltering == DefaultableBoolean.True; }
		}

		public Font GetResolvedFont()
		{
			Control grid = this.Layout.Grid;
			return (Font)(grid != null ? grid.Font : Control.DefaultFont).Clone();
		}

		public string GetDisplayText(object value)
		{
			if (value == null || value is DBNull)
				return string.Empty;

			ValueList list = this.valueList as ValueList;
			if (list != null)
			{
				foreach (ValueListItem item in list.ValueListItems)
				{
					if (Equals(item.DataValue, value))
						return item.DisplayText;
				}
			}

			if (value is DateTime && string.IsNullOrEmpty(this.Format) && ((DateTime)value).TimeOfDay == TimeSpan.Zero)
				return ((DateTime)value).ToShortDateString();

			IFormattable formattable = value as IFormattable;
			return formattable != null ? formattable.ToString(this.Format, null) : value.ToString();
		}

		private void Dirty()
		{
			if (this.Layout.Grid != null)
				this.Layout.Grid.DirtyLayout();
		}

		private sealed class ColumnReference : IUltraCalcReference
		{
			private readonly UltraGridColumn column;

			internal ColumnReference(UltraGridColumn column)
			{
				this.column = column;
			}

			public object Context
			{
				get { return this.column; }
			}
		}
	}

	#endregion // Columns
}
