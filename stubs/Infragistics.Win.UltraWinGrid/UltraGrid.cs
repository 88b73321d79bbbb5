// Stand-in for the vendor grid control, written from the callers in src/. Not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.CalcEngine;

namespace Infragistics.Win.UltraWinGrid
{
	#region Events

	public class BeforeCustomRowFilterDialogEventArgs : CancelEventArgs
	{
		public BeforeCustomRowFilterDialogEventArgs(CustomRowFiltersDialog dialog)
		{
			this.CustomRowFiltersDialog = dialog;
		}

		public CustomRowFiltersDialog CustomRowFiltersDialog { get; private set; }
	}

	public delegate void BeforeCustomRowFilterDialogEventHandler(object sender, BeforeCustomRowFilterDialogEventArgs e);

	#endregion // Events

	#region UltraGridBase

	public abstract partial class UltraGridBase : UltraControlBase
	{
		#region Members

		private readonly UltraGridLayout layout;
		private readonly RowScrollRegion activeRowScrollRegion;
		private readonly VScrollBar scrollBar = new VScrollBar();
		private readonly List<Control> hostedControls = new List<Control>();
		private UltraGridUIElement mainElement;
		private string dataMember = string.Empty;
		private UltraGridRow activeRow;
		private IUltraCalcManager calcManager;
		private List<UltraGridRow> displayRows;
		private int firstDisplayIndex;
		private bool updatingScrollBar;

		#endregion // Members

		#region Constructor

		protected UltraGridBase()
		{
			this.layout = new UltraGridLayout(this);
			this.activeRowScrollRegion = new RowScrollRegion(this);
			this.BackColor = SystemColors.Window;
			this.scrollBar.Visible = false;
			this.scrollBar.Dock = DockStyle.Right;
			this.scrollBar.Scroll += new ScrollEventHandler(this.OnScrollBarScroll);
			this.Controls.Add(this.scrollBar);
			this.SetStyle(ControlStyles.Selectable, true);
			this.Size = new Size(300, 200);
		}

		#endregion // Constructor

		#region Events

		public event EventHandler AfterRowActivate;

		public event BeforeCustomRowFilterDialogEventHandler BeforeCustomRowFilterDialog;

		#endregion // Events

		#region Properties

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraGridLayout DisplayLayout
		{
			get { return this.layout; }
		}

		[Browsable(false)]
		public RowsCollection Rows
		{
			get { return this.layout.Rows; }
		}

		[Browsable(false)]
		public UltraGridRow ActiveRow
		{
			get { return this.activeRow; }
			set
			{
				if (this.activeRow == value)
					return;

				this.activeRow = value;
				if (value != null)
					this.activeRowScrollRegion.ScrollRowIntoView(value);

				this.DirtyLayout();
				EventHandler after = this.AfterRowActivate;
				if (after != null)
					after(this, EventArgs.Empty);
			}
		}

		[Browsable(false)]
		public RowScrollRegion ActiveRowScrollRegion
		{
			get { return this.activeRowScrollRegion; }
		}

		[DefaultValue(null)]
		public IUltraCalcManager CalcManager
		{
			get { return this.calcManager; }
			set { this.calcManager = value; }
		}

		protected override ControlUIElementBase ControlUIElement
		{
			get
			{
				if (this.mainElement == null)
					this.mainElement = new UltraGridUIElement(this);

				return this.mainElement;
			}
		}

		internal UltraGridUIElement MainElement
		{
			get { return (UltraGridUIElement)this.ControlUIElement; }
		}

		internal VScrollBar ScrollBar
		{
			get { return this.scrollBar; }
		}

		internal int FirstDisplayIndex
		{
			get { return this.firstDisplayIndex; }
			set
			{
				int max = this.GetMaxFirstDisplayIndex();
				int index = Math.Max(0, Math.Min(value, max));
				if (index == this.firstDisplayIndex)
					return;

				this.firstDisplayIndex = index;
				this.DirtyLayout();
			}
		}

		#endregion // Properties

		#region Binding

		public void SetDataBinding(object dataSource, string dataMember)
		{
			this.dataMember = dataMember ?? string.Empty;
			this.activeRow = null;
			this.firstDisplayIndex = 0;
			foreach (Control control in this.hostedControls.ToArray())
				this.UnhostControl(control);

			IList list = null;
			if (dataSource != null)
			{
				object resolved = ListBindingHelper.GetList(dataSource, this.dataMember.Length > 0 ? this.dataMember : null);
				IListSource listSource = resolved as IListSource;
				list = listSource != null ? listSource.GetList() : resolved as IList;
			}

			this.layout.Bind(list, this.dataMember);
			if (list != null)
			{
				this.layout.Rows.Refresh(RefreshRow.ReloadData, false);
			}

			this.DirtyLayout();
		}

		#endregion // Binding

		#region Filtering

		public void ShowColumnFilterDropDown(UltraGridColumn column, RowsCollection rows, Rectangle exclusionRect)
		{
			if (column == null)
				throw new ArgumentNullException("column");

			rows = rows ?? this.Rows;
			ColumnFilter filter = column.Band.RowFilterModeResolved == RowFilterMode.SiblingRowsOnly ? rows.ColumnFilters[column] : column.Band.ColumnFilters[column];
			IFilterUIProvider provider = column.Band.FilterUIProviderResolved;
			if (provider != null)
			{
				provider.Show(filter, rows, exclusionRect, this.GetFilterValueList(column, rows));
				return;
			}

			ColumnFilter edited = filter.Clone();
			if (UltraGridBase.ShowCustomFilterDialogHelper(edited, rows))
				UltraGridFilterRow.ApplyNewFiltersHelper(filter, edited, rows.FilterRow, true, rows);
		}

		public void ShowColumnFilterDropDown(UltraGridColumn column)
		{
			Rectangle rect = Rectangle.Empty;
			UIElement header = this.MainElement.GetDescendant(typeof(ColumnHeaderUIElement), column);
			if (header != null)
				rect = this.RectangleToScreen(header.Rect);

			this.ShowColumnFilterDropDown(column, this.Rows, rect);
		}

		public ValueList GetFilterValueList(UltraGridColumn column, RowsCollection rows)
		{
			rows = rows ?? this.Rows;
			IFilterUIProviderEx providerEx = column.Band.FilterUIProviderResolved as IFilterUIProviderEx;
			bool cascading = providerEx == null || providerEx.OperandListFilterBehaviorResolved != OperandListFilterBehavior.NoCascading;
			ValueList list = new ValueList();
			list.ValueListItems.Add(new FilterValueListItem(null, Resources.GetString("RowFilterDropDownAllItem")));
			list.ValueListItems.Add(new FilterValueListItem(BlanksClass.Value, Resources.GetString("RowFilterDropDownBlanksItem")));

			SortedList<object, string> values = new SortedList<object, string>(new ValueSorter());
			bool hasErrors = false;
			IEnumerable<UltraGridRow> source = column.Band.RowFilterModeResolved == RowFilterMode.SiblingRowsOnly || rows.ParentRow == null ? (IEnumerable<UltraGridRow>)rows : this.GetBandRows(column.Band);
			foreach (UltraGridRow row in source)
			{
				if (row.Hidden || (cascading && !this.PassesOtherFilters(row, column)))
					continue;

				if (row.HasDataError(column))
				{
					hasErrors = true;
					continue;
				}

				object value = row.GetCellValue(column);
				if (ValueComparison.IsBlank(value) || values.ContainsKey(value))
					continue;

				values.Add(value, column.GetDisplayText(value));
			}

			foreach (KeyValuePair<object, string> pair in values)
				list.ValueListItems.Add(pair.Key, pair.Value);

			if (hasErrors)
			{
				list.ValueListItems.Add(new FilterValueListItem(ErrorsClass.Value, Resources.GetString("RowFilterDropDownErrorsItem")));
				list.ValueListItems.Add(new FilterValueListItem(NonErrorsClass.Value, Resources.GetString("RowFilterDropDownNonErrorsItem")));
			}

			return list;
		}

		public static bool ShowCustomFilterDialogHelper(ColumnFilter columnFilter, RowsCollection rows)
		{
			if (columnFilter == null)
				throw new ArgumentNullException("columnFilter");

			UltraGridBase grid = columnFilter.Column != null ? columnFilter.Column.Layout.Grid : null;
			using (CustomRowFiltersDialog dialog = new CustomRowFiltersDialog(columnFilter, rows))
			{
				if (grid != null)
				{
					BeforeCustomRowFilterDialogEventHandler handler = grid.BeforeCustomRowFilterDialog;
					if (handler != null)
					{
						BeforeCustomRowFilterDialogEventArgs args = new BeforeCustomRowFilterDialogEventArgs(dialog);
						handler(grid, args);
						if (args.Cancel)
							return false;
					}
				}

				Form owner = grid != null ? grid.FindForm() : null;
				return (owner != null && owner.Visible ? dialog.ShowDialog(owner) : dialog.ShowDialog()) == DialogResult.OK;
			}
		}

		internal IEnumerable<UltraGridRow> GetBandRows(UltraGridBand band)
		{
			List<UltraGridRow> result = new List<UltraGridRow>();
			this.CollectBandRows(this.Rows, band, result);
			return result;
		}

		private void CollectBandRows(RowsCollection rows, UltraGridBand band, List<UltraGridRow> result)
		{
			if (rows == null)
				return;

			if (rows.Band == band)
			{
				result.AddRange(rows);
				return;
			}

			foreach (UltraGridRow row in rows)
			{
				ChildBandsCollection childBands = row.ChildBands;
				if (childBands == null)
					continue;

				foreach (UltraGridChildBand childBand in childBands)
					this.CollectBandRows(childBand.Rows, band, result);
			}
		}

		private bool PassesOtherFilters(UltraGridRow row, UltraGridColumn column)
		{
			ColumnFiltersCollection filters = row.Band.RowFilterModeResolved == RowFilterMode.SiblingRowsOnly ? row.ParentCollection.ColumnFilters : row.Band.ColumnFilters;
			foreach (ColumnFilter filter in filters)
			{
				if (filter.Column != column && !filter.MeetsCriteria(row))
					return false;
			}

			return true;
		}


		#endregion // Filtering

		#region Layout

		internal void DirtyLayout()
		{
			this.displayRows = null;
			if (this.mainElement != null)
				this.mainElement.DirtyChildElements(false);

			this.Invalidate();
		}

		internal List<UltraGridRow> DisplayRows
		{
			get
			{
				if (this.displayRows == null)
				{
					this.displayRows = new List<UltraGridRow>();
					if (this.Rows != null)
						this.AddDisplayRows(this.Rows, this.displayRows);
				}

				return this.displayRows;
			}
		}

		private void AddDisplayRows(RowsCollection rows, List<UltraGridRow> result)
		{
			if (rows.Band.Hidden)
				return;

			foreach (UltraGridRow row in rows.GetVisibleRows())
			{
				result.Add(row);
				if (row is UltraGridSummaryRow || !row.Expanded || row.ChildBands == null)
					continue;

				foreach (UltraGridChildBand childBand in row.ChildBands)
					this.AddDisplayRows(childBand.Rows, result);
			}
		}

		internal int GetMaxFirstDisplayIndex()
		{
			List<UltraGridRow> rows = this.DisplayRows;
			int available = this.MainElement.RowAreaHeight;
			int height = 0;
			for (int i = rows.Count - 1; i >= 0; i--)
			{
				height += UltraGridUIElement.GetRowHeight(rows[i]);
				if (height > available)
					return Math.Min(rows.Count - 1, i + 1);
			}

			return 0;
		}

		internal void UpdateScrollBar(int visibleCount)
		{
			List<UltraGridRow> rows = this.DisplayRows;
			bool needed = this.GetMaxFirstDisplayIndex() > 0 || this.firstDisplayIndex > 0;
			this.updatingScrollBar = true;
			try
			{
				if (this.scrollBar.Visible != needed)
					this.scrollBar.Visible = needed;

				if (needed)
				{
					this.scrollBar.Minimum = 0;
					this.scrollBar.LargeChange = Math.Max(1, visibleCount);
					this.scrollBar.Maximum = Math.Max(0, rows.Count - 1);
					this.scrollBar.Value = Math.Min(this.firstDisplayIndex, this.scrollBar.Maximum);
				}
			}
			finally
			{
				this.updatingScrollBar = false;
			}
		}

		private void OnScrollBarScroll(object sender, ScrollEventArgs e)
		{
			if (!this.updatingScrollBar)
				this.FirstDisplayIndex = e.NewValue;
		}

		internal UIElement FindRowElement(UltraGridRow row)
		{
			return this.MainElement.GetDescendant(typeof(RowUIElement), row);
		}



		#endregion // Layout

		#region Hosted controls

		internal void HostControl(UltraGridRow row, Control control)
		{
			if (!this.hostedControls.Contains(control))
				this.hostedControls.Add(control);

			control.Visible = false;
			if (control.Parent != this)
				this.Controls.Add(control);

			control.Enter += new EventHandler(this.OnHostedControlEnter);
			HookMouseDown(control, true, this.OnHostedControlMouseDown);
		}

		internal void UnhostControl(Control control)
		{
			this.hostedControls.Remove(control);
			control.Enter -= new EventHandler(this.OnHostedControlEnter);
			HookMouseDown(control, false, this.OnHostedControlMouseDown);
			if (control.Parent == this)
				this.Controls.Remove(control);
		}

		internal void PositionHostedControls(Dictionary<UltraGridRow, Rectangle> shown)
		{
			foreach (Control control in this.hostedControls.ToArray())
			{
				UltraGridRow row = this.FindHostingRow(control, shown.Keys);
				Rectangle rect;
				if (row != null && shown.TryGetValue(row, out rect))
				{
					rect.Inflate(-1, -1);
					if (control.Bounds != rect)
						control.Bounds = rect;

					if (!control.Visible)
						control.Visible = true;
				}
				else if (control.Visible)
					control.Visible = false;
			}
		}

		private UltraGridRow FindHostingRow(Control control, IEnumerable<UltraGridRow> rows)
		{
			foreach (UltraGridRow row in rows)
			{
				if (row.HostedControl == control)
					return row;
			}

			return null;
		}

		private UltraGridRow FindRowOfControl(object sender)
		{
			for (Control control = sender as Control; control != null && control != this; control = control.Parent)
			{
				foreach (UltraGridRow row in this.DisplayRows)
				{
					if (row.HostedControl == control)
						return row;
				}
			}

			return null;
		}

		private void OnHostedControlEnter(object sender, EventArgs e)
		{
			UltraGridRow row = this.FindRowOfControl(sender);
			if (row != null)
				row.Activate();
		}

		private void OnHostedControlMouseDown(object sender, MouseEventArgs e)
		{
			this.OnHostedControlEnter(sender, e);
		}

		private static void HookMouseDown(Control control, bool hook, MouseEventHandler handler)
		{
			if (hook)
				control.MouseDown += handler;
			else
				control.MouseDown -= handler;

			foreach (Control child in control.Controls)
				HookMouseDown(child, hook, handler);
		}

		#endregion // Hosted controls

		#region Drag and drop

		public new DragDropEffects DoDragDrop(object data, DragDropEffects allowedEffects)
		{
			DataObject dataObject = data as DataObject ?? new DataObject(data);
			Point lastPosition = new Point(int.MinValue, int.MinValue);
			DragDropEffects effect = DragDropEffects.None;
			bool escapeWasDown = false;
			this.Capture = true;
			try
			{
				while (true)
				{
					Application.DoEvents();
					if (this.IsDisposed)
						return DragDropEffects.None;

					bool escapeDown = EscapeKeyFilter.TakeEscape();
					escapeWasDown |= escapeDown;
					QueryContinueDragEventArgs query = new QueryContinueDragEventArgs((int)Control.MouseButtons, escapeWasDown,
						escapeWasDown ? DragAction.Cancel : Control.MouseButtons == MouseButtons.None ? DragAction.Drop : DragAction.Continue);
					this.OnQueryContinueDrag(query);
					if (query.Action == DragAction.Cancel)
						return DragDropEffects.None;

					Point position = Control.MousePosition;
					if (query.Action == DragAction.Drop)
					{
						DragEventArgs drop = new DragEventArgs(dataObject, (int)Control.ModifierKeys, position.X, position.Y, allowedEffects, effect == DragDropEffects.None ? allowedEffects & DragDropEffects.Move : effect);
						this.OnDragDrop(drop);
						return drop.Effect;
					}

					if (position != lastPosition)
					{
						lastPosition = position;
						DragEventArgs over = new DragEventArgs(dataObject, (int)Control.ModifierKeys, position.X, position.Y, allowedEffects, allowedEffects & DragDropEffects.Move);
						this.OnDragOver(over);
						effect = over.Effect;
						this.OnGiveFeedback(new GiveFeedbackEventArgs(effect, true));
					}

					System.Threading.Thread.Sleep(10);
				}
			}
			finally
			{
				this.Capture = false;
			}
		}

		private sealed class EscapeKeyFilter : IMessageFilter
		{
			private static readonly EscapeKeyFilter instance = new EscapeKeyFilter();
			private static bool added;
			private static bool escapePressed;

			internal static bool TakeEscape()
			{
				if (!added)
				{
					Application.AddMessageFilter(instance);
					added = true;
				}

				bool pressed = escapePressed;
				escapePressed = false;
				return pressed;
			}

			public bool PreFilterMessage(ref Message m)
			{
				if (m.Msg == 0x0100 && m.WParam.ToInt64() == 0x1B)
					escapePressed = true;

				return false;
			}
		}

		#endregion // Drag and drop

		#region Control overrides

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (this.CanFocus && !this.ContainsFocus)
				this.Focus();

			base.OnMouseDown(e);
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			this.FirstDisplayIndex -= Math.Sign(e.Delta) * 3;
		}

		protected override void OnResize(EventArgs e)
		{
			this.displayRows = null;
			base.OnResize(e);
		}

		#endregion // Control overrides

		private sealed class ValueSorter : IComparer<object>
		{
			public int Compare(object x, object y)
			{
				if (x is IComparable && x.GetType() == y.GetType())
					return ((IComparable)x).CompareTo(y);

				return string.Compare(Convert.ToString(x), Convert.ToString(y), StringComparison.CurrentCultureIgnoreCase);
			}
		}
	}

	[ToolboxItem(true)]
	public class UltraGrid : UltraGridBase
	{
	}

	#endregion // UltraGridBase

	#region RowScrollRegion

	public enum RowScrollAction
	{
		LineUp,
		LineDown,
		PageUp,
		PageDown,
		Top,
		Bottom
	}

	public class RowScrollRegion
	{
		private readonly UltraGridBase grid;

		internal RowScrollRegion(UltraGridBase grid)
		{
			this.grid = grid;
		}

		public VisibleRowsCollection VisibleRows
		{
			get
			{
				UIElement region = this.grid.MainElement.GetDescendant(typeof(RowColRegionIntersectionUIElement));
				List<VisibleRow> rows = new List<VisibleRow>();
				if (region != null)
				{
					foreach (UIElement child in region.ChildElements)
					{
						if (child is RowUIElement)
							rows.Add(new VisibleRow(((RowUIElement)child).Row));
						else if (child is SummaryFooterUIElement)
							rows.Add(new VisibleRow(((SummaryFooterUIElement)child).Rows.SummaryRow));
					}
				}

				return new VisibleRowsCollection(rows);
			}
		}

		public void Scroll(RowScrollAction action)
		{
			int page = Math.Max(1, this.VisibleRows.Count - 1);
			switch (action)
			{
				case RowScrollAction.LineUp: this.grid.FirstDisplayIndex--; break;
				case RowScrollAction.LineDown: this.grid.FirstDisplayIndex++; break;
				case RowScrollAction.PageUp: this.grid.FirstDisplayIndex -= page; break;
				case RowScrollAction.PageDown: this.grid.FirstDisplayIndex += page; break;
				case RowScrollAction.Top: this.grid.FirstDisplayIndex = 0; break;
				default: this.grid.FirstDisplayIndex = int.MaxValue; break;
			}
		}

		public void ScrollRowIntoView(UltraGridRow row)
		{
			List<UltraGridRow> rows = this.grid.DisplayRows;
			int index = rows.IndexOf(row);
			if (index < 0)
				return;

			if (index < this.grid.FirstDisplayIndex)
			{
				this.grid.FirstDisplayIndex = index;
				return;
			}

			int available = this.grid.MainElement.RowAreaHeight;
			int height = 0;
			for (int i = index; i >= this.grid.FirstDisplayIndex; i--)
				height += UltraGridUIElement.GetRowHeight(rows[i]);

			if (height <= available)
				return;

			int first = index;
			height = 0;
			while (first >= 0 && height + UltraGridUIElement.GetRowHeight(rows[first]) <= available)
			{
				height += UltraGridUIElement.GetRowHeight(rows[first]);
				first--;
			}

			this.grid.FirstDisplayIndex = Math.Min(index, first + 1);
		}
	}

	public class VisibleRowsCollection : IEnumerable<VisibleRow>
	{
		private readonly List<VisibleRow> rows;

		internal VisibleRowsCollection(List<VisibleRow> rows)
		{
			this.rows = rows;
		}

		public int Count
		{
			get { return this.rows.Count; }
		}

		public VisibleRow this[int index]
		{
			get { return this.rows[index]; }
		}

		public IEnumerator<VisibleRow> GetEnumerator()
		{
			return this.rows.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}

	public class VisibleRow
	{
		internal VisibleRow(UltraGridRow row)
		{
			this.Row = row;
		}

		public UltraGridRow Row { get; private set; }
	}

	#endregion // RowScrollRegion
}
