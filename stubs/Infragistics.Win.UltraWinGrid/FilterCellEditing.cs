// Stand-in for the vendor grid's filter row cell editing, written from the callers in src/. Not the vendor's code.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	public abstract partial class UltraGridBase
	{
		private FilterCellOwner filterCellOwner;

		internal void DropDownFilterCell(UltraGridFilterCell cell)
		{
			FilterCellUIElement cellElement = this.MainElement.GetDescendant(typeof(FilterCellUIElement), cell) as FilterCellUIElement;
			IFilterUIProvider provider = cell.Band.FilterUIProviderResolved;
			EmbeddableEditorBase editor = provider != null ? provider.GetFilterCellEditor(cell.Column) : null;
			if (editor == null || cellElement == null)
			{
				Rectangle rect = cellElement != null ? this.RectangleToScreen(cellElement.Rect) : Rectangle.Empty;
				this.ShowColumnFilterDropDown(cell.Column, cell.Row.ParentCollection, rect);
				return;
			}

			if (this.filterCellOwner == null)
				this.filterCellOwner = new FilterCellOwner(this);

			FilterCellEditorUIElement editorElement = new FilterCellEditorUIElement(cellElement, this.filterCellOwner, editor, cell);
			Rectangle cellRect = cellElement.Rect;
			editorElement.Rect = new Rectangle(cellRect.X, cellRect.Y, Math.Max(0, cellRect.Width - 16), cellRect.Height);
			cellElement.ChildElements.Add(editorElement);
			if (!editor.EnterEditMode(editorElement))
				return;

			EventHandler exited = null;
			exited = delegate
			{
				editor.AfterExitEditMode -= exited;
				cell.SetDroppedDown(false);
				cellElement.ChildElements.Remove(editorElement);
				this.Invalidate();
			};
			editor.AfterExitEditMode += exited;
			cell.SetDroppedDown(true);
			if (!editor.DropDown())
				editor.ExitEditMode(true, false);
		}

		internal void CloseUpFilterCell(UltraGridFilterCell cell)
		{
			IFilterUIProvider provider = cell.Band.FilterUIProviderResolved;
			EmbeddableEditorBase editor = provider != null ? provider.GetFilterCellEditor(cell.Column) : null;
			if (editor != null && editor.IsInEditMode)
				editor.ExitEditMode(true, true);
			else if (provider != null)
				provider.Close(false);
		}

		private sealed class FilterCellOwner : EmbeddableEditorOwnerBase
		{
			private readonly UltraGridBase grid;

			internal FilterCellOwner(UltraGridBase grid)
			{
				this.grid = grid;
			}

			public override IValueList GetValueList(object ownerContext)
			{
				UltraGridFilterCell cell = ownerContext as UltraGridFilterCell;
				return cell != null ? this.grid.GetFilterValueList(cell.Column, cell.Row.ParentCollection) : null;
			}

			public override object GetValue(object ownerContext)
			{
				UltraGridCell cell = ownerContext as UltraGridCell;
				return cell != null ? cell.Value : null;
			}

			public override Control GetControl(object ownerContext)
			{
				return this.grid;
			}
		}
	}

	public class FilterCellEditorUIElement : EmbeddableUIElementBase
	{
		internal FilterCellEditorUIElement(UIElement parent, EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext)
			: base(parent, owner, editor, ownerContext)
		{
		}
	}
}
