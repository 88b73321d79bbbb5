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

	/// <summary>What RowsCollection.Refresh does.</summary>
	public enum RefreshRow
	{
		RefreshDisplay,
		FireInitializeRow,
		ReloadData
	}

	#endregion // Enums

	#region UltraGridRow

	/// <summary>
	/// A row of the grid: one item of a bound list, with its cells and, for items holding lists, its child rows.
	/// </summary>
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

		/// <summary>The band.</summary>
		public UltraGridBand Band
		{
			get { return this.band; }
		}

		/// <summary>The rows collection holding the row.</summary>
		public RowsCollection ParentCollection
		{
			get { return this.parentCollection; }
		}

		/// <summary>The row's index in its collection (-1 for special rows).</summary>
		public virtual int Index
		{
			get { return this.parentCollection != null ? this.parentCollection.IndexOf(this) : -1; }
		}

		/// <summary>The bound list item.</summary>
		public object ListObject
		{
			get { return this.listObject; }
		}

		/// <summary>The row the row's collection belongs to, or null for root rows.</summary>
		public virtual UltraGridRow ParentRow
		{
			get { return this.parentCollection != null ? this.parentCollection.ParentRow : null; }
		}

		/// <summary>The child bands with their rows; null when the band has no child bands.</summary>
		public ChildBandsCollection ChildBands
		{
			get
			{
				if (this.childBands == null && this.listObject != null && this.band.ChildBandList.Count > 0)
					this.childBands = new ChildBandsCollection(this);

				return this.childBands;
			}
		}

		/// <summary>The cells.</summary>
		public CellsCollection Cells
		{
			get
			{
				if (this.cells == null)
					this.cells = new CellsCollection(this);

				return this.cells;
			}
		}

		/// <summary>Whether the child rows are shown.</summary>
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

		/// <summary>Whether the row is hidden by code.</summary>
		public bool Hidden
		{
			get { return this.hidden; }
			set
			{
				this.hidden = value;
				this.DirtyGrid();
			}
		}

		/// <summary>Whether the row fails the filters of its band or collection.</summary>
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

		/// <summary>Whether the row is not shown (hidden, or filtered out).</summary>
		public bool HiddenResolved
		{
			get { return this.hidden || this.IsFilteredOut || (this.band.Hidden); }
		}

		/// <summary>Whether this is the active row.</summary>
		public bool IsActiveRow
		{
			get
			{
				UltraGridBase grid = this.band.Layout.Grid;
				return grid != null && grid.ActiveRow == this;
			}
		}

		/// <summary>Whether this is a filter row.</summary>
		public virtual bool IsFilterRow
		{
			get { return false; }
		}

		/// <summary>The row's height; -1 uses the hosted control's height or the override's DefaultRowHeight.</summary>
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

		/// <summary>
		/// A control the plain stand-in shows over the row's cell area while the row is in view (its way of hosting
		/// a per-row editor, such as the conditional formatting dialog's row control). Focusing or clicking it activates the row.
		/// </summary>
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

		/// <summary>Makes this the active row; false when a BeforeRowActivate handler cancels.</summary>
		public bool Activate()
		{
			UltraGridBase grid = this.band.Layout.Grid;
			if (grid == null)
				return false;

			grid.ActiveRow = this;
			return grid.ActiveRow == this;
		}

		/// <summary>Whether the row has child rows.</summary>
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

		/// <summary>Whether the row has a parent row.</summary>
		public bool HasParent()
		{
			return this.ParentRow != null;
		}

		/// <summary>Returns the row's element while it is in view, else null.</summary>
		public UIElement GetUIElement()
		{
			UltraGridBase grid = this.band.Layout.Grid;
			return grid != null ? grid.FindRowElement(this) : null;
		}

		/// <summary>Resolves the row's appearance: a ControlDark border on the window colours.</summary>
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

		internal void SetListObject(object listObject)
		{
			this.listObject = listObject;
		}

		internal void SetParentCollection(RowsCollection collection)
		{
			this.parentCollection = collection;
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

	/// <summary>
	/// The footer row closing a rows collection (shown when the band's Override.SummaryFooterVisible is True).
	/// </summary>
	public class UltraGridSummaryRow : UltraGridRow
	{
		internal UltraGridSummaryRow(RowsCollection rows) : base(rows.Band, rows, null)
		{
		}

		/// <summary>Always -1.</summary>
		public override int Index
		{
			get { return -1; }
		}
	}

	/// <summary>
	/// The filter row of a rows collection: one filter cell per column, whose editor comes from the filter UI provider.
	/// </summary>
	public class UltraGridFilterRow : UltraGridRow
	{
		internal UltraGridFilterRow(RowsCollection rows) : base(rows.Band, rows, null)
		{
		}

		/// <summary>Always -1.</summary>
		public override int Index
		{
			get { return -1; }
		}

		/// <summary>True.</summary>
		public override bool IsFilterRow
		{
			get { return true; }
		}

		/// <summary>
		/// Puts the conditions of newFilter on the filter that oldFilter stands for (the band's or the rows collection's
		/// filter of the column) and hides the rows that fail it.
		/// </summary>
		public static void ApplyNewFiltersHelper(ColumnFilter oldFilter, ColumnFilter newFilter, UltraGridFilterRow filterRow)
		{
			ApplyNewFiltersHelper(oldFilter, newFilter, filterRow, true, filterRow != null ? filterRow.ParentCollection : null);
		}

		/// <summary>
		/// Puts the conditions of newFilter on the filter that oldFilter stands for and hides the rows that fail it;
		/// rows is the collection the filter was shown for (used for per-collection filters).
		/// </summary>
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

	/// <summary>
	/// The rows of one bound list (the root list, or the child list of a parent row for one child band).
	/// Rows keep their identity when the data is reloaded.
	/// </summary>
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

		/// <summary>The band.</summary>
		public UltraGridBand Band
		{
			get { return this.band; }
		}

		/// <summary>The row whose child rows these are, or null for the root rows.</summary>
		public UltraGridRow ParentRow
		{
			get { return this.parentRow; }
		}

		/// <summary>The number of rows.</summary>
		public int Count
		{
			get
			{
				this.EnsureLoaded();
				return this.rows.Count;
			}
		}

		/// <summary>The row at an index.</summary>
		public UltraGridRow this[int index]
		{
			get
			{
				this.EnsureLoaded();
				return this.rows[index];
			}
		}

		/// <summary>The number of shown rows, with the summary footer row when there is one.</summary>
		public int VisibleRowCount
		{
			get { return this.GetVisibleRows().Count; }
		}

		/// <summary>The filter row of this collection.</summary>
		public UltraGridFilterRow FilterRow
		{
			get
			{
				if (this.filterRow == null)
					this.filterRow = new UltraGridFilterRow(this);

				return this.filterRow;
			}
		}

		/// <summary>The summary footer row of this collection.</summary>
		public UltraGridSummaryRow SummaryRow
		{
			get
			{
				if (this.summaryRow == null)
					this.summaryRow = new UltraGridSummaryRow(this);

				return this.summaryRow;
			}
		}

		/// <summary>The filters of this collection (used when the band's RowFilterMode is SiblingRowsOnly).</summary>
		public ColumnFiltersCollection ColumnFilters
		{
			get
			{
				if (this.columnFilters == null)
					this.columnFilters = new ColumnFiltersCollection(this);

				return this.columnFilters;
			}
		}

		internal IList List
		{
			get
			{
				this.EnsureLoaded();
				return this.list;
			}
		}

		internal bool ShowsSummaryFooter
		{
			get { return this.band.SummaryFooterVisibleResolved && this.Count > 0; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>The index of a row, or -1.</summary>
		public int IndexOf(UltraGridRow row)
		{
			this.EnsureLoaded();
			return this.rows.IndexOf(row);
		}

		/// <summary>Returns the shown row at an index among the shown rows (the summary footer row comes last).</summary>
		public UltraGridRow GetRowAtVisibleIndex(int visibleIndex)
		{
			List<UltraGridRow> visible = this.GetVisibleRows();
			return visibleIndex >= 0 && visibleIndex < visible.Count ? visible[visibleIndex] : null;
		}

		/// <summary>Refreshes the rows; ReloadData re-reads the list (and, when recursive, the loaded child lists), keeping row identity.</summary>
		public void Refresh(RefreshRow action, bool recursive)
		{
			if (action == RefreshRow.ReloadData)
				this.Reload(recursive);

			if (this.band.Layout.Grid != null)
				this.band.Layout.Grid.DirtyLayout();
		}

		/// <summary>Refreshes the rows.</summary>
		public void Refresh(RefreshRow action)
		{
			this.Refresh(action, false);
		}

		/// <summary>Enumerates the rows.</summary>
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

	/// <summary>
	/// The child bands of a row, each with the row's child rows of that band.
	/// </summary>
	public class ChildBandsCollection : IEnumerable<UltraGridChildBand>
	{
		private readonly List<UltraGridChildBand> childBands = new List<UltraGridChildBand>();

		internal ChildBandsCollection(UltraGridRow row)
		{
			foreach (UltraGridBand band in row.Band.ChildBandList)
				this.childBands.Add(new UltraGridChildBand(row, band));
		}

		/// <summary>The number of child bands.</summary>
		public int Count
		{
			get { return this.childBands.Count; }
		}

		/// <summary>The child band at an index.</summary>
		public UltraGridChildBand this[int index]
		{
			get { return this.childBands[index]; }
		}

		/// <summary>Enumerates the child bands.</summary>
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

	/// <summary>
	/// One child band of a row, with the row's child rows.
	/// </summary>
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

		/// <summary>The band.</summary>
		public UltraGridBand Band
		{
			get { return this.band; }
		}

		/// <summary>The parent row.</summary>
		public UltraGridRow ParentRow
		{
			get { return this.parentRow; }
		}

		/// <summary>The child rows.</summary>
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

	/// <summary>
	/// The cells of a row, by column index, key or column.
	/// </summary>
	public class CellsCollection
	{
		private readonly UltraGridRow row;
		private readonly Dictionary<UltraGridColumn, UltraGridCell> cells = new Dictionary<UltraGridColumn, UltraGridCell>();

		internal CellsCollection(UltraGridRow row)
		{
			this.row = row;
		}

		/// <summary>The cell of a column.</summary>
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

		/// <summary>The cell of the column with a key.</summary>
		public UltraGridCell this[string key]
		{
			get { return this[this.row.Band.Columns[key]]; }
		}
	}

	/// <summary>
	/// A cell: the value of a row's list object for a column.
	/// </summary>
	public class UltraGridCell
	{
		private readonly UltraGridRow row;
		private readonly UltraGridColumn column;

		internal UltraGridCell(UltraGridRow row, UltraGridColumn column)
		{
			this.row = row;
			this.column = column;
		}

		/// <summary>The row.</summary>
		public UltraGridRow Row
		{
			get { return this.row; }
		}

		/// <summary>The column.</summary>
		public UltraGridColumn Column
		{
			get { return this.column; }
		}

		/// <summary>The band.</summary>
		public UltraGridBand Band
		{
			get { return this.row.Band; }
		}

		/// <summary>Whether this is a cell of a filter row.</summary>
		public virtual bool IsFilterRowCell
		{
			get { return false; }
		}

		/// <summary>The value.</summary>
		public virtual object Value
		{
			get { return this.row.GetCellValue(this.column); }
			set { this.row.SetCellValue(this.column, value); }
		}

		/// <summary>The text shown.</summary>
		public virtual string Text
		{
			get { return this.row.GetCellText(this.column); }
		}

		/// <summary>Whether the cell's drop-down is shown (for a filter row cell: the filter UI provider's menu).</summary>
		public virtual bool DroppedDown
		{
			get { return false; }
			set { }
		}

		/// <summary>Activates the cell's row.</summary>
		public bool Activate()
		{
			return this.row.Activate();
		}

		/// <summary>Resolves the cell's appearance: the column's value-based appearance when a condition matches, then the row's.</summary>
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

	/// <summary>
	/// A cell of the filter row; its editor is the filter UI provider's filter cell editor.
	/// </summary>
	public class UltraGridFilterCell : UltraGridCell
	{
		private bool droppedDown;

		internal UltraGridFilterCell(UltraGridRow row, UltraGridColumn column) : base(row, column)
		{
		}

		/// <summary>True.</summary>
		public override bool IsFilterRowCell
		{
			get { return true; }
		}

		/// <summary>The filter of the column for this row's collection.</summary>
		public ColumnFilter ColumnFilter
		{
			get { return this.Band.RowFilterModeResolved == RowFilterMode.SiblingRowsOnly ? this.Row.ParentCollection.ColumnFilters[this.Column] : this.Band.ColumnFilters[this.Column]; }
		}

		/// <summary>The text of the filter's conditions.</summary>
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

		/// <summary>The text of the filter's conditions.</summary>
		public override string Text
		{
			get { return Convert.ToString(this.Value); }
		}

		/// <summary>Setting true opens the filter UI provider's menu through the filter cell editor's drop-down button.</summary>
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
