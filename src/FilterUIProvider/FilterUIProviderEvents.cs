using System;
using System.Collections.Generic;
using Infragistics.Win.UltraWinGrid;

namespace Infragistics.Win.SupportDialogs.FilterUIProvider
{
	#region Delegates

	/// <summary>
	/// The handler of the <see cref="UltraGridFilterUIProvider.BeforeMenuPopulate"/> event.
	/// </summary>
	public delegate void BeforeMenuPopulateEventHandler(object sender, BeforeMenuPopulateEventArgs e);

	/// <summary>
	/// The handler of the <see cref="UltraGridFilterUIProvider.AfterMenuPopulate"/> event.
	/// </summary>
	public delegate void AfterMenuPopulateEventHandler(object sender, AfterMenuPopulateEventArgs e);

	/// <summary>
	/// The handler of the <see cref="UltraGridFilterUIProvider.ButtonToolClick"/> event.
	/// </summary>
	public delegate void ButtonToolClickEventHandler(object sender, ButtonToolClickEventArgs e);

	#endregion // Delegates

	#region MenuPopulateEventArgs

	/// <summary>
	/// The base of the arguments of the menu populate events: the column filter and the list of tools of the menu.
	/// </summary>
	public abstract class MenuPopulateEventArgs : EventArgs
	{
		private ColumnFilter columnFilter;
		private List<FilterTool> menuItems;

		/// <summary>
		/// Creates the arguments for the given column filter and list of tools.
		/// </summary>
		protected MenuPopulateEventArgs(ColumnFilter columnFilter, List<FilterTool> menuItems)
		{
			this.columnFilter = columnFilter;
			this.menuItems = menuItems;
		}

		/// <summary>
		/// Returns the filter of the column whose menu is being built.
		/// </summary>
		public ColumnFilter ColumnFilter
		{
			get { return this.columnFilter; }
		}

		/// <summary>
		/// Returns the tools the menu will show, in order; tools may be added, removed or changed.
		/// </summary>
		public List<FilterTool> MenuItems
		{
			get { return this.menuItems; }
		}
	}

	#endregion // MenuPopulateEventArgs

	#region BeforeMenuPopulateEventArgs

	/// <summary>
	/// The arguments of the <see cref="UltraGridFilterUIProvider.BeforeMenuPopulate"/> event.
	/// </summary>
	public class BeforeMenuPopulateEventArgs : MenuPopulateEventArgs
	{
		private bool handled;

		/// <summary>
		/// Creates the arguments for the given column filter and the (empty) list of tools.
		/// </summary>
		public BeforeMenuPopulateEventArgs(ColumnFilter columnFilter, List<FilterTool> menuItems)
			: base(columnFilter, menuItems)
		{
		}

		/// <summary>
		/// Returns or sets whether the menu shows only the tools added to <see cref="MenuPopulateEventArgs.MenuItems"/>,
		/// without the default ones.
		/// </summary>
		public bool Handled
		{
			get { return this.handled; }
			set { this.handled = value; }
		}
	}

	#endregion // BeforeMenuPopulateEventArgs

	#region AfterMenuPopulateEventArgs

	/// <summary>
	/// The arguments of the <see cref="UltraGridFilterUIProvider.AfterMenuPopulate"/> event.
	/// </summary>
	public class AfterMenuPopulateEventArgs : MenuPopulateEventArgs
	{
		/// <summary>
		/// Creates the arguments for the given column filter and the list of default tools.
		/// </summary>
		public AfterMenuPopulateEventArgs(ColumnFilter columnFilter, List<FilterTool> menuItems)
			: base(columnFilter, menuItems)
		{
		}
	}

	#endregion // AfterMenuPopulateEventArgs

	#region ButtonToolClickEventArgs

	/// <summary>
	/// The arguments of the <see cref="UltraGridFilterUIProvider.ButtonToolClick"/> event.
	/// </summary>
	public class ButtonToolClickEventArgs : EventArgs
	{
		private ColumnFilter columnFilter;
		private FilterButtonTool tool;
		private bool handled;

		/// <summary>
		/// Creates the arguments for the given column filter and clicked tool.
		/// </summary>
		public ButtonToolClickEventArgs(ColumnFilter columnFilter, FilterButtonTool tool)
		{
			this.columnFilter = columnFilter;
			this.tool = tool;
		}

		/// <summary>
		/// Returns the filter of the column whose menu holds the tool.
		/// </summary>
		public ColumnFilter ColumnFilter
		{
			get { return this.columnFilter; }
		}

		/// <summary>
		/// Returns the tool that was clicked.
		/// </summary>
		public FilterButtonTool Tool
		{
			get { return this.tool; }
		}

		/// <summary>
		/// Returns or sets whether the default action of the tool is skipped.
		/// </summary>
		public bool Handled
		{
			get { return this.handled; }
			set { this.handled = value; }
		}
	}

	#endregion // ButtonToolClickEventArgs
}
