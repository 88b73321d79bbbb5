using System;

namespace Infragistics.Win.SupportDialogs.RibbonCustomizationProvider
{
	#region AvailableItemsType

	/// <summary>
	/// The kinds of items listed in a tree of the customization controls. The order is the order of the
	/// "Choose commands from" list; its first listed entry is selected first.
	/// </summary>
	public enum AvailableItemsType
	{
		/// <summary>The tools marked as popular commands.</summary>
		PopularCommands,

		/// <summary>All the tools of the toolbars manager.</summary>
		AllCommands,

		/// <summary>The tools of the application menu.</summary>
		ApplicationMenuCommands,

		/// <summary>The main tabs and the tabs of the contextual tab groups.</summary>
		AllTabs,

		/// <summary>The tabs that do not belong to a contextual tab group.</summary>
		MainTabs,

		/// <summary>The tabs of the contextual tab groups.</summary>
		ToolTabs,

		/// <summary>The tabs and groups added by the user.</summary>
		CustomTabsAndGroups,

		/// <summary>The tools of the quick access toolbar.</summary>
		QAT,
	}

	#endregion // AvailableItemsType

	#region RibbonItemAction

	/// <summary>
	/// The actions the buttons of a node in the ribbon layout tree perform.
	/// </summary>
	public enum RibbonItemAction
	{
		/// <summary>Shows the item.</summary>
		Show,

		/// <summary>Hides the item.</summary>
		Hide,

		/// <summary>Opens the dialog that renames the item and chooses its image and size.</summary>
		Modify,

		/// <summary>Removes the item.</summary>
		Remove,

		/// <summary>Adds a new group to a tab.</summary>
		NewGroup,
	}

	#endregion // RibbonItemAction

	#region RibbonItemTreeNodeType

	/// <summary>
	/// The kinds of nodes in the trees of the customization controls.
	/// </summary>
	internal enum RibbonItemTreeNodeType
	{
		RootNode,
		ContextualNode,
		RibbonTabNode,
		RibbonGroupNode,
		ToolNode,
		NewGroupNode,
	}

	#endregion // RibbonItemTreeNodeType

	#region Direction

	/// <summary>
	/// The direction of a move in the layout tree (Up is toward the first node).
	/// </summary>
	internal enum Direction
	{
		Up,
		Down,
	}

	#endregion // Direction

	#region ActiveRibbonActionButton

	/// <summary>
	/// The action button of a node that the keyboard has activated.
	/// </summary>
	internal enum ActiveRibbonActionButton
	{
		None = 0,
		Modify,
		ShowHide,
		Remove,
		NewGroup,
	}

	#endregion // ActiveRibbonActionButton

	#region StockItemModificationOption

	/// <summary>
	/// The changes the user may make to the stock tabs, groups and tools, the ones the toolbars manager had
	/// before any customization. Items the user added may always be changed.
	/// </summary>
	[Flags]
	public enum StockItemModificationOption
	{
		/// <summary>No stock item may be changed.</summary>
		None = 0,

		/// <summary>Stock tabs may be removed.</summary>
		AllowTabRemove = 0x1,

		/// <summary>Stock tabs may be renamed.</summary>
		AllowTabModify = 0x2,

		/// <summary>Stock tabs may be shown and hidden.</summary>
		AllowTabShowHide = 0x4,

		/// <summary>Stock tabs may be moved.</summary>
		AllowTabReposition = 0x8,

		/// <summary>Groups may be added to stock tabs.</summary>
		AllowTabAddGroups = 0x10,

		/// <summary>Stock groups may be removed.</summary>
		AllowGroupRemove = 0x20,

		/// <summary>Stock groups may be renamed.</summary>
		AllowGroupModify = 0x40,

		/// <summary>Stock groups may be shown and hidden.</summary>
		AllowGroupShowHide = 0x80,

		/// <summary>Stock groups may be moved.</summary>
		AllowGroupReposition = 0x100,

		/// <summary>Stock tools may be removed.</summary>
		AllowToolRemove = 0x200,

		/// <summary>Stock tools may be renamed.</summary>
		AllowToolModify = 0x400,

		/// <summary>Stock tools may be shown and hidden.</summary>
		AllowToolShowHide = 0x800,

		/// <summary>Stock tools may be moved.</summary>
		AllowToolReposition = 0x1000,

		/// <summary>Every change is allowed.</summary>
		All = 0x1FFF,
	}

	#endregion // StockItemModificationOption

	#region PropertyIds

	/// <summary>
	/// Identifies the properties of the ribbon customization components in change notifications.
	/// </summary>
	public enum PropertyIds
	{
		/// <summary>The AllowQATCustomization property.</summary>
		AllowQATCustomization,

		/// <summary>The AllowRibbonCustomization property.</summary>
		AllowRibbonCustomization,

		/// <summary>The DefaultSerializationFormat property.</summary>
		DefaultSerializationFormat,

		/// <summary>The ShowApplicationMenuCommands property.</summary>
		ShowApplicationMenuCommands,

		/// <summary>The StockItemModificationOptions property.</summary>
		StockItemModificationOptions,

		/// <summary>The ToolbarsManager property.</summary>
		ToolbarsManager,
	}

	#endregion // PropertyIds
}
