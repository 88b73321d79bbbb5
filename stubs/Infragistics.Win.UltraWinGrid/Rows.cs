// Stand-in for the vendor grid's rows, written from the callers in src/. Not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	#region Enums

	public enum RefreshRow
	{
		RefreshDisplay,
		FireInitializeRow,
		ReloadData
	}

	#endregion // Enums

	#region UltraGridRow

	public class UltraGridRow
	{
		private readonly UltraGridBand band;
		private RowsCollection parentCollection;
		private object listObject;
		private ChildBandsCollection childBands;
		private CellsCollection cells;
		private bool expanded;
		private bool hidden;
		private int height = -1;
		private Control hostedControl;
		internal UltraGridRow(UltraGridBand band, RowsCollection parentCollection, object listObject)
		{
			this.band = band;
			this.parentCollection = parentCollection;
			this.listObject = listObject;
		}

		#region Properties

		public UltraGridBand Band
		{
			get { return this.band; }
		}

		public RowsCollection ParentCollection
		{
			get { return this.parentCollection; }
		}

		public virtual int Index
		{
			get { return this.parentCollection != null ? this.parentCollection.IndexOf(this) : -1; }
		}

		public object ListObject
		{
			get { return this.listObject; }
		}

		public virtual UltraGridRow ParentRow
		{
			get { return this.parentCollection != null ? this.parentCollection.ParentRow : null; }
		}

		public ChildBandsCollection ChildBands
		{
			get
			{
				if (this.childBands == null && this.listObject != null && this.band.ChildBandList.Count > 0)
					this.childBands = new ChildBandsCollection(this);

				return this.childBands;
			}
		}

		public CellsCollection Cells
		{
			get
			{
				if (this.cells == null)
					this.cells = new CellsCollection(this);

				return this.cells;
			}
		}

		public bool Expanded
		{
			get { return this.expanded; }
			set
			{
				if (this.expanded == value)
					return;

				this.expanded = value;
				UltraGridBase grid = this.band.Layout.Grid;
				if (grid != null)
					grid.DirtyLayout();
			}
		}

		public bool Hidden
		{
			get { return this.hidden; }
			set
			{
				this.hidden = value;
				this.DirtyGrid();
			}
		}

		public bool IsFilteredOut
		{
			get
			{
				if (this.parentCollection == null || this.listObject == null)
					return false;

				RowFilterMode mode = this.band.RowFilterModeResolved;
				ColumnFiltersCollection filters = mode == RowFilterMode.SiblingRowsOnly ? this.parentCollection.ColumnFilters : this.band.ColumnFilters;
				return !filters.MeetsCriteria(this);
			}
		}

		public bool HiddenResolved
		{
			get { return this.hidden || this.IsFilteredOut || (this.band.Hidden); }
		}

		public bool IsActiveRow
		{
			get
			{
				UltraGridBase grid = this.band.Layout.Grid;
				return grid != null && grid.ActiveRow == this;
			}
		}

		public virtual bool IsFilterRow
		{
			get { return false; }
		}

		public int Height
		{
			get
			{
				if (this.height > 0)
					return this.height;

				if (this.hostedControl != null)
					return this.hostedControl.Height + 2;

				return this.band.DefaultRowHeightResolved;
			}
			set
			{
				this.height = value;
				this.DirtyGrid();
			}
		}

		public Control HostedControl
		{
			get { return this.hostedControl; }
			set
			{
				if (this.hostedControl == value)
					return;

				UltraGridBase grid = this.band.Layout.Grid;
				if (this.hostedControl != null && grid != null)
					grid.UnhostControl(this.hostedControl);

				this.hostedControl = value;
				if (value != null && grid != null)
					grid.HostControl(this, value);

				this.DirtyGrid();
			}
		}

		#endregion // Properties

		#region Methods

		public bool Activate()
		{
			UltraGridBase grid = this.band.Layout.Grid;
			if (grid == null)
				return false;

			grid.ActiveRow = this;
			return grid.ActiveRow == this;
		}

		public bool HasChild()
		{
			ChildBandsCollection bands = this.ChildBands;
			if (bands == null)
				return false;

			for (int i = 0; i < bands.Count; i++)
			{
				if (bands[i].Rows.Count > 0)
					return true;
			}

			return false;
		}

		public bool HasParent()
		{
			return this.ParentRow != null;
		}

		public UIElement GetUIElement()
		{
			UltraGridBase grid = this.band.Layout.Grid;
			return grid != null ? grid.FindRowElement(this) : null;
		}

		public void ResolveAppearance(ref AppearanceData appData, AppearancePropFlags requestedProps)
		{
			AppearancePropFlags flags = requestedProps;
			if ((flags & AppearancePropFlags.BorderColor) != 0)
			{
				appData.BorderColor = SystemColors.ControlDark;
				flags &= ~AppearancePropFlags.BorderColor;
			}

			if ((flags & AppearancePropFlags.BackColor) != 0)
				appData.BackColor = SystemColors.Window;

			if ((flags & AppearancePropFlags.ForeColor) != 0)
				appData.ForeColor = SystemColors.WindowText;
		}

		internal object GetCellValue(UltraGridColumn column)
		{
			return this.listObject != null ? column.PropertyDescriptor.GetValue(this.listObject) : null;
		}

		internal void SetCellValue(UltraGridColumn column, object value)
		{
			if (this.listObject != null)
				column.PropertyDescriptor.SetValue(this.listObject, value);

			this.DirtyGrid();
		}

		internal string GetCellText(UltraGridColumn column)
		{
			object value;
			try
			{
				value = this.GetCellValue(column);
			}
			catch (Exception)
			{
				return string.Empty;
			}

			return column.GetDisplayText(value);
		}

		internal bool HasDataError(UltraGridColumn column)
		{
			try
			{
				this.GetCellValue(column);
			}
			catch (Exception)
			{
				return true;
			}

			IDataErrorInfo errorInfo = this.listObject as IDataErrorInfo;
			return errorInfo != null && !string.IsNullOrEmpty(errorInfo[column.Key]);
		}

		internal ChildBandsCollection LoadedChildBands
		{
			get { return this.childBands; }
		}

		private void DirtyGrid()
		{
			UltraGridBase grid = this.band.Layout.Grid;
			if (grid != null)
				grid.DirtyLayout();
		}

		#endregion // Methods
	}

	public class UltraGridSummaryRow : UltraGridRow
	{
		internal UltraGridSummaryRow(RowsCollection rows) : base(rows.Band, rows, null)
		{
		}

		public override int Index
		{
			get { return -1; }
		}
	}

	public class UltraGridFilterRow : UltraGridRow
	{
		internal UltraGridFilterRow(RowsCollection rows) : base(rows.Band, rows, null)
		{
		}

		public override int Index
		{
			get { return -1; }
		}

		public override bool IsFilterRow
		{
			get { return true; }
		}

		public static void ApplyNewFiltersHelper(ColumnFilter oldFilter, ColumnFilter newFilter, UltraGridFilterRow filterRow)
		{
			ApplyNewFiltersHelper(oldFilter, newFilter, filterRow, true, filterRow != null ? filterRow.ParentCollection : null);
		}

		public static void ApplyNewFiltersHelper(ColumnFilter oldFilter, ColumnFilter newFilter, UltraGridFilterRow filterRow, bool fireEvents, RowsCollection rows)
		{
			if (newFilter == null)
				throw new ArgumentNullException("newFilter");

			UltraGridColumn column = newFilter.Column ?? (oldFilter != null ? oldFilter.Column : null);
			if (column == null)
				return;

			ColumnFilter target = oldFilter;
			if (target == null || target.Owner == null)
			{
				UltraGridBand band = column.Band;
				target = band.RowFilterModeResolved == RowFilterMode.SiblingRowsOnly && rows != null ? rows.ColumnFilters[column] : band.ColumnFilters[column];
			}

			if (target != newFilter)
				target.CopyFrom(newFilter);

			UltraGridBase grid = column.Layout != null ? column.Layout.Grid : null;
			if (grid != null)
			{
				UltraGridRow activeRow = grid.ActiveRow;
				if (activeRow != null && activeRow.HiddenResolved)
					grid.ActiveRow = null;

				grid.DirtyLayout();
			}
		}
	}

	#endregion // UltraGridRow

	#region RowsCollection

	public class RowsCollection : IEnumerable<UltraGridRow>, IEnumerable
	{
		private readonly UltraGridBand band;
		private readonly UltraGridRow parentRow;
		private readonly List<UltraGridRow> rows = new List<UltraGridRow>();
		private IList list;
		private bool loaded;
		private ColumnFiltersCollection columnFilters;
		private UltraGridFilterRow filterRow;
		private UltraGridSummaryRow summaryRow;

		internal RowsCollection(UltraGridBand band, UltraGridRow parentRow)
		{
			this.band = band;
			this.parentRow = parentRow;
		}

		#region Properties

		public UltraGridBand Band
		{
			get { return this.band; }
		}

		public UltraGridRow ParentRow
		{
			get { return this.parentRow; }
		}

		public int Count
		{
			get
			{
				this.EnsureLoaded();
				return this.rows.Count;
			}
		}

		public UltraGridRow this[int index]
		{
			get
			{
				this.EnsureLoaded();
				return this.rows[index];
			}
		}

		public int VisibleRowCount
		{
			get { return this.GetVisibleRows().Count; }
		}

		public UltraGridFilterRow FilterRow
		{
			get
			{
				if (this.filterRow == null)
					this.filterRow = new UltraGridFilterRow(this);

				return this.filterRow;
			}
		}

		public UltraGridSummaryRow SummaryRow
		{
			get
			{
				if (this.summaryRow == null)
					this.summaryRow = new UltraGridSummaryRow(this);

				return this.summaryRow;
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

		#endregion // Properties

		#region Methods

		public int IndexOf(UltraGridRow row)
		{
			this.EnsureLoaded();
			return this.rows.IndexOf(row);
		}

		public UltraGridRow GetRowAtVisibleIndex(int visibleIndex)
		{
			List<UltraGridRow> visible = this.GetVisibleRows();
			return visibleIndex >= 0 && visibleIndex < visible.Count ? visible[visibleIndex] : null;
		}

		public void Refresh(RefreshRow action, bool recursive)
		{
			if (action == RefreshRow.ReloadData)
				this.Reload(recursive);

			if (this.band.Layout.Grid != null)
				this.band.Layout.Grid.DirtyLayout();
		}

		public void Refresh(RefreshRow action)
		{
			this.Refresh(action, false);
		}

		public IEnumerator<UltraGridRow> GetEnumerator()
		{
			this.EnsureLoaded();
			return this.rows.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		internal List<UltraGridRow> GetVisibleRows()
		{
			List<UltraGridRow> visible = new List<UltraGridRow>();
			foreach (UltraGridRow row in this)
			{
				if (!row.HiddenResolved)
					visible.Add(row);
			}

			if (visible.Count > 0 && this.band.SummaryFooterVisibleResolved)
				visible.Add(this.SummaryRow);

			return visible;
		}

		private void EnsureLoaded()
		{
			if (!this.loaded)
				this.Reload(false);
		}

		private IList ResolveList()
		{
			object source;
			if (this.parentRow == null)
				source = this.band.Layout.BoundList;
			else
			{
				object item = this.parentRow.ListObject;
				source = item != null && this.band.ListPropertyDescriptor != null ? this.band.ListPropertyDescriptor.GetValue(item) : null;
			}

			IListSource listSource = source as IListSource;
			return listSource != null ? listSource.GetList() : source as IList;
		}

		internal void Reload(bool recursive)
		{
			this.loaded = true;
			IList newList = this.ResolveList();
			if (!ReferenceEquals(newList, this.list))
			{
				this.Unhook();
				this.list = newList;
				IBindingList bindingList = this.list as IBindingList;
				if (bindingList != null)
					bindingList.ListChanged += new ListChangedEventHandler(this.OnListChanged);
			}

			Dictionary<object, UltraGridRow> existing = new Dictionary<object, UltraGridRow>(ReferenceComparer.Instance);
			foreach (UltraGridRow row in this.rows)
			{
				if (row.ListObject != null && !existing.ContainsKey(row.ListObject))
					existing[row.ListObject] = row;
			}

			List<UltraGridRow> newRows = new List<UltraGridRow>();
			if (this.list != null)
			{
				foreach (object item in this.list)
				{
					UltraGridRow row;
					if (item != null && existing.TryGetValue(item, out row))
						existing.Remove(item);
					else
						row = new UltraGridRow(this.band, this, item);

					newRows.Add(row);
				}
			}

			this.rows.Clear();
			this.rows.AddRange(newRows);

			UltraGridBase grid = this.band.Layout.Grid;
			foreach (UltraGridRow removed in existing.Values)
				this.DiscardRow(removed, grid);

			if (recursive)
			{
				foreach (UltraGridRow row in this.rows)
				{
					if (row.LoadedChildBands != null)
						row.LoadedChildBands.Reload();
				}
			}

			if (grid != null)
				grid.DirtyLayout();
		}

		private void DiscardRow(UltraGridRow row, UltraGridBase grid)
		{
			if (grid != null && grid.ActiveRow == row)
				grid.ActiveRow = null;

			row.HostedControl = null;
			if (row.LoadedChildBands != null)
				row.LoadedChildBands.Discard();
		}

		internal void Discard()
		{
			this.Unhook();
			UltraGridBase grid = this.band.Layout.Grid;
			foreach (UltraGridRow row in this.rows)
				this.DiscardRow(row, grid);
		}

		private void Unhook()
		{
			IBindingList bindingList = this.list as IBindingList;
			if (bindingList != null)
				bindingList.ListChanged -= new ListChangedEventHandler(this.OnListChanged);
		}

		private void OnListChanged(object sender, ListChangedEventArgs e)
		{
			if (e.ListChangedType == ListChangedType.ItemChanged)
			{
				if (this.band.Layout.Grid != null)
					this.band.Layout.Grid.DirtyLayout();

				return;
			}

			this.Reload(e.ListChangedType == ListChangedType.Reset);
		}

		#endregion // Methods

		private sealed class ReferenceComparer : IEqualityComparer<object>
		{
			internal static readonly ReferenceComparer Instance = new ReferenceComparer();

			public new bool Equals(object x, object y)
			{
				return ReferenceEquals(x, y);
			}

			public int GetHashCode(object obj)
			{
				return RuntimeHelpers.GetHashCode(obj);
			}
		}
	}

	#endregion // RowsCollection

	#region Child bands

	public class ChildBandsCollection : IEnumerable<UltraGridChildBand>
	{
		private readonly List<UltraGridChildBand> childBands = new List<UltraGridChildBand>();

		internal ChildBandsCollection(UltraGridRow row)
		{
			foreach (UltraGridBand band in row.Band.ChildBandList)
				this.childBands.Add(new UltraGridChildBand(row, band));
		}

		public int Count
		{
			get { return this.childBands.Count; }
		}

		public UltraGridChildBand this[int index]
		{
			get { return this.childBands[index]; }
		}

		public IEnumerator<UltraGridChildBand> GetEnumerator()
		{
			return this.childBands.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		internal void Reload()
		{
			foreach (UltraGridChildBand childBand in this.childBands)
			{
				if (childBand.IsLoaded)
					childBand.Rows.Reload(true);
			}
		}

		internal void Discard()
		{
			foreach (UltraGridChildBand childBand in this.childBands)
			{
				if (childBand.IsLoaded)
					childBand.Rows.Discard();
			}
		}
	}

	public class UltraGridChildBand
	{
		private readonly UltraGridRow parentRow;
		private readonly UltraGridBand band;
		private RowsCollection rows;

		internal UltraGridChildBand(UltraGridRow parentRow, UltraGridBand band)
		{
			this.parentRow = parentRow;
			this.band = band;
		}

		public RowsCollection Rows
		{
			get
			{
				if (this.rows == null)
					this.rows = new RowsCollection(this.band, this.parentRow);

				return this.rows;
			}
		}

		internal bool IsLoaded
		{
			get { return this.rows != null; }
		}
	}

	#endregion // Child bands

	#region Cells

	public class CellsCollection
	{
		private readonly UltraGridRow row;
		private readonly Dictionary<UltraGridColumn, UltraGridCell> cells = new Dictionary<UltraGridColumn, UltraGridCell>();

		internal CellsCollection(UltraGridRow row)
		{
			this.row = row;
		}

		public UltraGridCell this[UltraGridColumn column]
		{
			get
			{
				UltraGridCell cell;
				if (!this.cells.TryGetValue(column, out cell))
				{
					cell = this.row.IsFilterRow ? new UltraGridFilterCell(this.row, column) : new UltraGridCell(this.row, column);
					this.cells[column] = cell;
				}

				return cell;
			}
		}

		public UltraGridCell this[string key]
		{
			get { return this[this.row.Band.Columns[key]]; }
		}
	}

	public class UltraGridCell
	{
		private readonly UltraGridRow row;
		private readonly UltraGridColumn column;

		internal UltraGridCell(UltraGridRow row, UltraGridColumn column)
		{
			this.row = row;
			this.column = column;
		}

		public UltraGridRow Row
		{
			get { return this.row; }
		}

		public UltraGridColumn Column
		{
			get { return this.column; }
		}

		public UltraGridBand Band
		{
			get { return this.row.Band; }
		}

		public virtual bool IsFilterRowCell
		{
			get { return false; }
		}

		public virtual object Value
		{
			get { return this.row.GetCellValue(this.column); }
			set { this.row.SetCellValue(this.column, value); }
		}

		public virtual string Text
		{
			get { return this.row.GetCellText(this.column); }
		}

		public virtual bool DroppedDown
		{
			get { return false; }
			set { }
		}

		public bool Activate()
		{
			return this.row.Activate();
		}

		public void ResolveAppearance(ref AppearanceData appData, ref AppearancePropFlags flags)
		{
			if (!this.IsFilterRowCell && this.column.ValueBasedAppearance != null)
			{
				object value;
				try
				{
					value = this.Value;
				}
				catch (Exception)
				{
					value = null;
				}

				this.column.ValueBasedAppearance.ResolveAppearance(ref appData, ref flags, value, this.row);
			}

			this.row.ResolveAppearance(ref appData, flags);
		}
	}

	public class UltraGridFilterCell : UltraGridCell
	{
		private bool droppedDown;

		internal UltraGridFilterCell(UltraGridRow row, UltraGridColumn column) : base(row, column)
		{
		}

		public override bool IsFilterRowCell
		{
			get { return true; }
		}

		public ColumnFilter ColumnFilter
		{
			get { return this.Band.RowFilterModeResolved == RowFilterMode.SiblingRowsOnly ? this.Row.ParentCollection.ColumnFilters[this.Column] : this.Band.ColumnFilters[this.Column]; }
		}

		public override object Value
		{
			get
			{
				ColumnFilter filter = this.ColumnFilter;
				if (filter.FilterConditions.Count == 0)
					return null;

				List<string> texts = new List<string>();
				foreach (FilterCondition condition in filter.FilterConditions)
					texts.Add(condition.ToString());

				return string.Join(filter.LogicalOperator == FilterLogicalOperator.And ? " and " : " or ", texts.ToArray());
			}
			set { }
		}

		public override string Text
		{
			get { return Convert.ToString(this.Value); }
		}

		public override bool DroppedDown
		{
			get { return this.droppedDown; }
			set
			{
				UltraGridBase grid = this.Band.Layout.Grid;
				if (value && grid != null)
					grid.DropDownFilterCell(this);
				else if (!value && grid != null)
					grid.CloseUpFilterCell(this);
			}
		}

		internal void SetDroppedDown(bool droppedDown)
		{
			this.droppedDown = droppedDown;
		}
	}

	#endregion // Cells
}
