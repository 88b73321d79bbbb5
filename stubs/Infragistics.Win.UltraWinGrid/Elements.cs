// Stand-in for the vendor grid's UI elements, written from the callers in src/. Not the vendor's code.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	#region UltraGridUIElement

	public class UltraGridUIElement : ControlUIElementBase
	{
		internal const int HeaderHeight = 22;
		internal const int FooterHeight = 6;
		internal const int ExpansionIndicatorWidth = 16;

		private readonly UltraGridBase grid;

		internal UltraGridUIElement(UltraGridBase grid) : base(grid, grid)
		{
			this.grid = grid;
		}

		public UltraGridBase Grid
		{
			get { return this.grid; }
		}

		internal int HeadersHeight
		{
			get
			{
				RowsCollection rows = this.grid.Rows;
				if (rows == null)
					return 0;

				UltraGridBand band = rows.Band;
				int height = band.ColHeadersVisible ? HeaderHeight : 0;
				if (band.FilterUITypeResolved == FilterUIType.FilterRow && band.AllowRowFilteringResolved)
					height += HeaderHeight;

				return height;
			}
		}

		internal int RowAreaHeight
		{
			get { return Math.Max(0, this.Rect.Height - this.HeadersHeight); }
		}

		internal static int GetRowHeight(UltraGridRow row)
		{
			return row is UltraGridSummaryRow ? FooterHeight : Math.Max(1, row.Height);
		}

		internal static int GetCellAreaX(UltraGridBand band)
		{
			if (band.ParentBand == null)
				return 0;

			UltraGridBand parent = band.ParentBand;
			return GetCellAreaX(parent) + GetIndicatorWidth(parent) + band.Indentation;
		}

		internal static int GetIndicatorWidth(UltraGridBand band)
		{
			return band.ChildBandList.Count > 0 && band.ShowExpansionIndicatorsResolved ? ExpansionIndicatorWidth : 0;
		}

		protected override void PositionChildElements()
		{
			foreach (UIElement old in this.ChildElements)
				old.Dispose();

			this.ChildElements.Clear();
			RowsCollection rows = this.grid.Rows;
			if (rows == null)
			{
				this.grid.PositionHostedControls(new Dictionary<UltraGridRow, Rectangle>());
				this.grid.UpdateScrollBar(0);
				return;
			}

			int max = this.grid.GetMaxFirstDisplayIndex();
			if (this.grid.FirstDisplayIndex > max)
				this.grid.FirstDisplayIndex = max;

			bool scrollBarNeeded = max > 0 || this.grid.FirstDisplayIndex > 0;
			Rectangle client = this.Rect;
			int right = client.Right - (scrollBarNeeded ? this.grid.ScrollBar.Width : 0);
			UltraGridBand band = rows.Band;
			int y = client.Top;
			int x = GetIndicatorWidth(band);

			if (band.ColHeadersVisible)
			{
				int headerX = x;
				foreach (UltraGridColumn column in band.Columns)
				{
					if (column.Hidden)
						continue;

					ColumnHeaderUIElement header = new ColumnHeaderUIElement(this, column);
					header.Rect = new Rectangle(headerX, y, column.Width, HeaderHeight);
					this.ChildElements.Add(header);
					headerX += column.Width;
				}

				y += HeaderHeight;
			}

			if (band.FilterUITypeResolved == FilterUIType.FilterRow && band.AllowRowFilteringResolved)
			{
				int cellX = x;
				foreach (UltraGridColumn column in band.Columns)
				{
					if (column.Hidden)
						continue;

					FilterCellUIElement cell = new FilterCellUIElement(this, (UltraGridFilterCell)rows.FilterRow.Cells[column]);
					cell.Rect = new Rectangle(cellX, y, column.Width, HeaderHeight);
					this.ChildElements.Add(cell);
					cellX += column.Width;
				}

				y += HeaderHeight;
			}

			RowColRegionIntersectionUIElement region = new RowColRegionIntersectionUIElement(this);
			region.Rect = new Rectangle(client.Left, y, Math.Max(0, right - client.Left), Math.Max(0, client.Bottom - y));
			this.ChildElements.Add(region);
			region.VerifyChildElements();
			this.grid.UpdateScrollBar(region.ChildElements.Count);
		}
	}

	#endregion // UltraGridUIElement

	#region Row area

	public class RowColRegionIntersectionUIElement : UIElement
	{
		internal RowColRegionIntersectionUIElement(UIElement parent) : base(parent)
		{
		}

		protected override void PositionChildElements()
		{
			foreach (UIElement old in this.ChildElements)
				old.Dispose();

			this.ChildElements.Clear();
			UltraGridBase grid = ((UltraGridUIElement)this.ControlElement).Grid;
			List<UltraGridRow> rows = grid.DisplayRows;
			Dictionary<UltraGridRow, Rectangle> hosted = new Dictionary<UltraGridRow, Rectangle>();
			Rectangle area = this.Rect;
			int y = area.Top;
			for (int i = grid.FirstDisplayIndex; i < rows.Count && y < area.Bottom; i++)
			{
				UltraGridRow row = rows[i];
				int height = UltraGridUIElement.GetRowHeight(row);
				UltraGridBand band = row.Band;
				if (row is UltraGridSummaryRow)
				{
					int footerX = area.Left + UltraGridUIElement.GetCellAreaX(band);
					SummaryFooterUIElement footer = new SummaryFooterUIElement(this, row.ParentCollection);
					footer.Rect = new Rectangle(footerX, y, Math.Max(0, area.Right - footerX), height);
					this.ChildElements.Add(footer);
				}
				else
				{
					int cellAreaX = area.Left + UltraGridUIElement.GetCellAreaX(band);
					int rowX = band.ParentBand != null ? cellAreaX - band.Indentation : cellAreaX;
					RowUIElement rowElement = new RowUIElement(this, row);
					rowElement.Rect = new Rectangle(rowX, y, Math.Max(0, area.Right - rowX), height);
					if (band.ParentBand != null)
					{
						PreRowAreaUIElement preRowArea = new PreRowAreaUIElement(rowElement);
						preRowArea.Initialize(row);
						preRowArea.Rect = new Rectangle(rowX, y, band.Indentation, height);
						rowElement.ChildElements.Add(preRowArea);
					}

					int indicatorWidth = UltraGridUIElement.GetIndicatorWidth(band);
					if (indicatorWidth > 0 && row.HasChild())
					{
						RowExpansionIndicatorUIElement indicator = new RowExpansionIndicatorUIElement(rowElement, row);
						indicator.Rect = new Rectangle(cellAreaX, y, indicatorWidth, height);
						rowElement.ChildElements.Add(indicator);
					}

					cellAreaX += indicatorWidth;
					RowCellAreaUIElement cellArea = new RowCellAreaUIElement(rowElement, row);
					cellArea.Rect = new Rectangle(cellAreaX, y, Math.Max(0, area.Right - cellAreaX), height);
					rowElement.ChildElements.Add(cellArea);
					if (row.HostedControl != null)
						hosted[row] = cellArea.Rect;
					else
					{
						int cellX = cellAreaX;
						foreach (UltraGridColumn column in band.Columns)
						{
							if (column.Hidden)
								continue;

							CellUIElement cell = new CellUIElement(cellArea, row.Cells[column]);
							cell.Rect = new Rectangle(cellX, y, column.Width, height);
							cellArea.ChildElements.Add(cell);
							cellX += column.Width;
						}
					}

					this.ChildElements.Add(rowElement);
				}

				y += height;
			}

			grid.PositionHostedControls(hosted);
		}
	}

	public class RowUIElement : UIElement
	{
		internal RowUIElement(UIElement parent, UltraGridRow row) : base(parent)
		{
			this.PrimaryContext = row;
		}

		public UltraGridRow Row
		{
			get { return (UltraGridRow)this.PrimaryContext; }
		}

		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			this.Row.Activate();
			return true;
		}

		protected override bool OnDoubleClick(bool adjustableArea)
		{
			if (!this.Row.HasChild())
				return false;

			this.Row.Expanded = !this.Row.Expanded;
			return true;
		}
	}

	public class PreRowAreaUIElement : UIElement
	{
		private UltraGridRow row;

		public PreRowAreaUIElement(UIElement parent) : base(parent)
		{
		}

		public UltraGridRow Row
		{
			get { return this.row; }
		}

		public void Initialize(UltraGridRow row)
		{
			this.row = row;
			this.PrimaryContext = row;
		}
	}

	public class RowExpansionIndicatorUIElement : UIElement
	{
		internal RowExpansionIndicatorUIElement(UIElement parent, UltraGridRow row) : base(parent)
		{
			this.PrimaryContext = row;
		}

		public UltraGridRow Row
		{
			get { return (UltraGridRow)this.PrimaryContext; }
		}

		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			this.Row.Activate();
			this.Row.Expanded = !this.Row.Expanded;
			return true;
		}

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			Rectangle rect = this.Rect;
			Rectangle box = new Rectangle(rect.X + (rect.Width - 9) / 2, rect.Y + (rect.Height - 9) / 2, 8, 8);
			Graphics g = drawParams.Graphics;
			g.FillRectangle(SystemBrushes.Window, box);
			g.DrawRectangle(SystemPens.ControlDark, box);
			g.DrawLine(SystemPens.ControlText, box.Left + 2, box.Top + 4, box.Right - 2, box.Top + 4);
			if (!this.Row.Expanded)
				g.DrawLine(SystemPens.ControlText, box.Left + 4, box.Top + 2, box.Left + 4, box.Bottom - 2);
		}
	}

	public class RowCellAreaUIElement : UIElement
	{
		internal RowCellAreaUIElement(UIElement parent, UltraGridRow row) : base(parent)
		{
			this.PrimaryContext = row;
		}

		public UltraGridRow Row
		{
			get { return (UltraGridRow)this.PrimaryContext; }
		}

		public override UIElementBorderStyle BorderStyle
		{
			get { return this.Row.IsActiveRow ? UIElementBorderStyle.Solid : UIElementBorderStyle.None; }
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraGridRow row = this.Row;
			if (row.IsActiveRow && (requestedProps & AppearancePropFlags.BorderColor) != 0)
			{
				appearance.BorderColor = SystemColors.Highlight;
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}

			row.ResolveAppearance(ref appearance, requestedProps);
		}
	}

	public class CellUIElement : UIElement
	{
		internal CellUIElement(UIElement parent, UltraGridCell cell) : base(parent)
		{
			this.PrimaryContext = cell;
		}

		public UltraGridCell Cell
		{
			get { return (UltraGridCell)this.PrimaryContext; }
		}

		public override UIElementBorderStyle BorderStyle
		{
			get { return UIElementBorderStyle.Solid; }
		}

		public override Border3DSide BorderSides
		{
			get { return Border3DSide.Right | Border3DSide.Bottom; }
		}

		public override object GetContext(Type type, bool checkParentElementContexts)
		{
			if (type == typeof(UltraGridColumn))
				return this.Cell.Column;

			if (type == typeof(UltraGridRow))
				return this.Cell.Row;

			return base.GetContext(type, checkParentElementContexts);
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.Cell.ResolveAppearance(ref appearance, ref requestedProps);
			if (!appearance.HasPropertyBeenSet(AppearancePropFlags.TextVAlign))
				appearance.TextVAlign = VAlign.Middle;
		}

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			Rectangle rect = this.Rect;
			rect.Inflate(-3, 0);
			drawParams.DrawString(rect, this.Cell.Text, true, HotkeyPrefix.None, false);
		}

		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			this.Cell.Activate();
			return true;
		}
	}

	public class SummaryFooterUIElement : UIElement
	{
		internal SummaryFooterUIElement(UIElement parent, RowsCollection rows) : base(parent)
		{
			this.PrimaryContext = rows;
		}

		public RowsCollection Rows
		{
			get { return (RowsCollection)this.PrimaryContext; }
		}

		public override object GetContext(Type type, bool checkParentElementContexts)
		{
			if (type == typeof(UltraGridRow) || type == typeof(UltraGridSummaryRow))
				return this.Rows.SummaryRow;

			return base.GetContext(type, checkParentElementContexts);
		}
	}

	#endregion // Row area

	#region Headers and filter row

	public class ColumnHeaderUIElement : UIElement
	{
		internal ColumnHeaderUIElement(UIElement parent, UltraGridColumn column) : base(parent)
		{
			this.PrimaryContext = column;
		}

		public UltraGridColumn Column
		{
			get { return (UltraGridColumn)this.PrimaryContext; }
		}

		public override UIElementBorderStyle BorderStyle
		{
			get { return UIElementBorderStyle.Solid; }
		}

		public override Border3DSide BorderSides
		{
			get { return Border3DSide.Right | Border3DSide.Bottom; }
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
				appearance.BackColor = SystemColors.Control;

			if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
				appearance.ForeColor = SystemColors.ControlText;

			if (!appearance.HasPropertyBeenSet(AppearancePropFlags.TextVAlign))
				appearance.TextVAlign = VAlign.Middle;
		}

		protected override void PositionChildElements()
		{
			this.ChildElements.Clear();
			UltraGridColumn column = this.Column;
			if (column.AllowRowFilteringResolved && column.Band.FilterUITypeResolved == FilterUIType.HeaderIcons)
			{
				FilterDropDownButtonUIElement button = new FilterDropDownButtonUIElement(this, column);
				Rectangle rect = this.Rect;
				button.Rect = new Rectangle(rect.Right - 16, rect.Y + (rect.Height - 14) / 2, 14, 14);
				this.ChildElements.Add(button);
			}
		}

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			Rectangle rect = this.Rect;
			rect.Inflate(-3, 0);
			if (this.ChildElements.Count > 0)
				rect.Width -= 16;

			drawParams.DrawString(rect, this.Column.Header.Caption, true, HotkeyPrefix.None, false);
		}
	}

	public class FilterDropDownButtonUIElement : UIElement
	{
		internal FilterDropDownButtonUIElement(UIElement parent, UltraGridColumn column) : base(parent)
		{
			this.PrimaryContext = column;
		}

		public UltraGridColumn Column
		{
			get { return (UltraGridColumn)this.PrimaryContext; }
		}

		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			return true;
		}

		protected override void OnClick()
		{
			UltraGridColumn column = this.Column;
			UltraGridBase grid = column.Layout.Grid;
			grid.ShowColumnFilterDropDown(column, grid.Rows, grid.RectangleToScreen(this.Rect));
		}

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			UltraGridColumn column = this.Column;
			UltraGridBase grid = column.Layout.Grid;
			ColumnFilter filter = column.Band.RowFilterModeResolved == RowFilterMode.SiblingRowsOnly && grid != null && grid.Rows != null ? grid.Rows.ColumnFilters[column] : column.Band.ColumnFilters[column];
			Rectangle rect = this.Rect;
			Point[] triangle = new Point[] { new Point(rect.Left + 2, rect.Top + 4), new Point(rect.Right - 2, rect.Top + 4), new Point(rect.Left + rect.Width / 2, rect.Bottom - 4) };
			drawParams.Graphics.FillPolygon(filter.FilterConditions.Count > 0 ? SystemBrushes.Highlight : SystemBrushes.ControlDarkDark, triangle);
		}
	}

	public class FilterCellUIElement : UIElement
	{
		internal FilterCellUIElement(UIElement parent, UltraGridFilterCell cell) : base(parent)
		{
			this.PrimaryContext = cell;
		}

		public UltraGridFilterCell Cell
		{
			get { return (UltraGridFilterCell)this.PrimaryContext; }
		}

		public override UIElementBorderStyle BorderStyle
		{
			get { return UIElementBorderStyle.Solid; }
		}

		public override Border3DSide BorderSides
		{
			get { return Border3DSide.Right | Border3DSide.Bottom; }
		}

		public override object GetContext(Type type, bool checkParentElementContexts)
		{
			if (type == typeof(UltraGridColumn))
				return this.Cell.Column;

			if (type == typeof(UltraGridRow) || type == typeof(UltraGridFilterRow))
				return this.Cell.Row;

			if (type == typeof(RowsCollection))
				return this.Cell.Row.ParentCollection;

			return base.GetContext(type, checkParentElementContexts);
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
				appearance.BackColor = SystemColors.Info;

			if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
				appearance.ForeColor = SystemColors.InfoText;

			if (!appearance.HasPropertyBeenSet(AppearancePropFlags.TextVAlign))
				appearance.TextVAlign = VAlign.Middle;
		}

		protected override void PositionChildElements()
		{
			UIElement editorElement = UIElement.ExtractExistingElement(this.ChildElements, typeof(FilterCellEditorUIElement), false);
			this.ChildElements.Clear();
			Rectangle rect = this.Rect;
			FilterCellDropDownButtonUIElement button = new FilterCellDropDownButtonUIElement(this);
			button.Rect = new Rectangle(rect.Right - 16, rect.Y + 1, 15, rect.Height - 2);
			this.ChildElements.Add(button);
			if (editorElement != null && !editorElement.Disposed)
			{
				editorElement.Rect = new Rectangle(rect.X, rect.Y, rect.Width - 16, rect.Height);
				this.ChildElements.Add(editorElement);
			}
		}

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			Rectangle rect = this.Rect;
			rect.Inflate(-3, 0);
			rect.Width -= 16;
			drawParams.DrawString(rect, this.Cell.Text, true, HotkeyPrefix.None, false);
		}
	}

	public class FilterCellDropDownButtonUIElement : UIElement
	{
		internal FilterCellDropDownButtonUIElement(UIElement parent) : base(parent)
		{
		}

		public override UIElementBorderStyle BorderStyle
		{
			get { return UIElementBorderStyle.Solid; }
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			appearance.BackColor = SystemColors.Control;
		}

		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			return true;
		}

		protected override void OnClick()
		{
			FilterCellUIElement cellElement = (FilterCellUIElement)this.Parent;
			cellElement.Cell.DroppedDown = true;
		}

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			Rectangle rect = this.Rect;
			int cx = rect.Left + rect.Width / 2;
			int cy = rect.Top + rect.Height / 2;
			drawParams.Graphics.FillPolygon(SystemBrushes.ControlText, new Point[] { new Point(cx - 3, cy - 1), new Point(cx + 4, cy - 1), new Point(cx, cy + 3) });
		}
	}

	#endregion // Headers and filter row
}
