using System;
using System.Collections.Generic;
using System.ComponentModel;
using Infragistics.Shared;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;

namespace Infragistics.Win.SupportDialogs.RibbonCustomizationProvider
{
	/// <summary>
	/// The "Customize the Ribbon" page of the ribbon customization dialog: the tabs of the ribbon with their
	/// groups and tools on the right, the commands to add on the left.
	/// </summary>
	[ToolboxItem(false)]
	internal class RibbonCustomizationControl : CustomizationControlBase
	{
		#region Constructor

		internal RibbonCustomizationControl()
			: base()
		{
			this.lblHeader.Text = SR.GetString("RibbonCustomizationControl_Header");
			this.gbRight.Text = SR.GetString("RibbonCustomizationControl_Header_Layout");
			this.gbBottom.Text = SR.GetString("CustomizationControl_Header_Customizations");

			// The reset drop-down of this page also offers to reset the selected tab.
			this.ContextMenuManager.Tools["ResetSelectedTab"].SharedPropsInternal.Visible = true;
		}

		#endregion // Constructor

		#region Base Class Overrides

		#region LayoutStyleSelection

		/// <summary>
		/// The layout tree shows the main tabs and the tabs of the contextual tab groups.
		/// </summary>
		protected override AvailableItemsType LayoutStyleSelection
		{
			get { return AvailableItemsType.AllTabs; }
		}

		#endregion // LayoutStyleSelection

		#region Initialize

		/// <summary>
		/// Fills the lists of available commands and the layout tree from the given manager.
		/// </summary>
		protected override void Initialize(UltraToolbarsManager manager)
		{
			base.Initialize(manager);

			this.PopulateRibbonLayoutView(manager, this.LayoutStyleSelection, true);
		}

		#endregion // Initialize

		#region GetNextPosition

		internal override RibbonItemNodePositionInfo GetNextPosition(RibbonItemTreeNodeBase nodeToBeMoved, Direction direction)
		{
			if (nodeToBeMoved == null || !nodeToBeMoved.IsOnLayoutView || nodeToBeMoved.ParentNodesCollection == null)
				return null;

			int index;

			switch (nodeToBeMoved.RibbonItemNodeType)
			{
				case RibbonItemTreeNodeType.RibbonTabNode:
					{
						if (!nodeToBeMoved.IsAllowed(StockItemModificationOption.AllowTabReposition))
							return null;

						if (this.CanNodeBeMovedWithinCollection(nodeToBeMoved, direction, out index))
							return new RibbonItemNodePositionInfo(nodeToBeMoved.ParentNodesCollection, index, nodeToBeMoved.Parent as RibbonItemTreeNodeBase);

						// At the end of its contextual group the tab goes to the near end of the neighbouring group.
						UltraTreeNode sibling = nodeToBeMoved.Parent;
						NodePosition position = direction == Direction.Up ? NodePosition.Previous : NodePosition.Next;

						while (sibling != null && (sibling = sibling.GetSibling(position)) != null)
						{
							ContextualNode contextualNode = sibling as ContextualNode;

							if (contextualNode != null)
								return new RibbonItemNodePositionInfo(contextualNode.Nodes, direction == Direction.Up ? contextualNode.Nodes.Count : 0, contextualNode);
						}

						return null;
					}

				case RibbonItemTreeNodeType.RibbonGroupNode:
					{
						if (!nodeToBeMoved.IsAllowed(StockItemModificationOption.AllowGroupReposition))
							return null;

						if (this.CanNodeBeMovedWithinCollection(nodeToBeMoved, direction, out index))
							return new RibbonItemNodePositionInfo(nodeToBeMoved.ParentNodesCollection, index, nodeToBeMoved.Parent as RibbonItemTreeNodeBase);

						// At the end of its tab the group goes to the near end of the neighbouring tab that takes groups.
						List<RibbonItemTreeNodeBase> tabNodes = this.GetLayoutNodes(RibbonItemTreeNodeType.RibbonTabNode);

						foreach (RibbonTabNode tabNode in this.GetNeighbours(tabNodes, nodeToBeMoved.Parent as RibbonItemTreeNodeBase, direction))
						{
							if (tabNode.IsAllowed(StockItemModificationOption.AllowTabAddGroups))
								return new RibbonItemNodePositionInfo(tabNode.Nodes, direction == Direction.Up ? RibbonCustomizationControl.GetGroupCount(tabNode) : 0, tabNode);
						}

						return null;
					}

				case RibbonItemTreeNodeType.ToolNode:
					{
						if (!(nodeToBeMoved.Parent is RibbonGroupNode) ||
							!nodeToBeMoved.IsAllowed(StockItemModificationOption.AllowToolReposition))
							return null;

						if (this.CanNodeBeMovedWithinCollection(nodeToBeMoved, direction, out index))
							return new RibbonItemNodePositionInfo(nodeToBeMoved.ParentNodesCollection, index, nodeToBeMoved.Parent as RibbonItemTreeNodeBase);

						// At the end of its group the tool goes to the near end of the neighbouring group that does not hold it yet.
						List<RibbonItemTreeNodeBase> groupNodes = this.GetLayoutNodes(RibbonItemTreeNodeType.RibbonGroupNode);

						foreach (RibbonGroupNode groupNode in this.GetNeighbours(groupNodes, nodeToBeMoved.Parent as RibbonItemTreeNodeBase, direction))
						{
							if (!CustomizationControlHelper.HasDuplicate(groupNode.Nodes, nodeToBeMoved))
								return new RibbonItemNodePositionInfo(groupNode.Nodes, direction == Direction.Up ? groupNode.Nodes.Count : 0, groupNode);
						}

						return null;
					}
			}

			return null;
		}

		#endregion // GetNextPosition

		#region FindPositionInfo

		internal override RibbonItemNodePositionInfo FindPositionInfo(RibbonItemTreeNodeBase nodeBeingPositioned, RibbonItemTreeNodeBase dropNode, bool allowDuplicates, bool topHalfOfNode)
		{
			if (nodeBeingPositioned == null || dropNode == null || !dropNode.IsOnLayoutView ||
				CustomizationControlHelper.IsSelfOrAncestor(nodeBeingPositioned, dropNode))
				return null;

			bool isMove = nodeBeingPositioned.IsOnLayoutView;

			switch (nodeBeingPositioned.RibbonItemNodeType)
			{
				case RibbonItemTreeNodeType.RibbonTabNode:
					{
						if (isMove && !nodeBeingPositioned.IsAllowed(StockItemModificationOption.AllowTabReposition))
							return null;

						// Dropped on a contextual group: its last tab; elsewhere: before or after the tab of the drop node.
						ContextualNode contextualNode = dropNode as ContextualNode;

						if (contextualNode != null)
							return new RibbonItemNodePositionInfo(contextualNode.Nodes, contextualNode.Nodes.Count, contextualNode);

						RibbonItemTreeNodeBase tabNode = Utilities.FindNodeOfType(dropNode, RibbonItemTreeNodeType.RibbonTabNode);

						if (tabNode == null || tabNode.ParentNodesCollection == null)
							return null;

						int index = tabNode.Index + (topHalfOfNode && tabNode == dropNode ? 0 : 1);
						return new RibbonItemNodePositionInfo(tabNode.ParentNodesCollection, index, tabNode.Parent as RibbonItemTreeNodeBase);
					}

				case RibbonItemTreeNodeType.RibbonGroupNode:
					{
						if (isMove && !nodeBeingPositioned.IsAllowed(StockItemModificationOption.AllowGroupReposition))
							return null;

						RibbonTabNode tabNode = Utilities.FindNodeOfType(dropNode, RibbonItemTreeNodeType.RibbonTabNode) as RibbonTabNode;

						if (tabNode == null || !tabNode.CanAddItem(RibbonItemTreeNodeType.RibbonGroupNode))
							return null;

						// A group may go to another tab only when that tab takes new groups.
						if (nodeBeingPositioned.Parent != tabNode && !tabNode.IsAllowed(StockItemModificationOption.AllowTabAddGroups))
							return null;

						int index;
						RibbonItemTreeNodeBase groupNode = Utilities.FindNodeOfType(dropNode, RibbonItemTreeNodeType.RibbonGroupNode);

						if (dropNode.RibbonItemNodeType == RibbonItemTreeNodeType.NewGroupNode)
							index = dropNode.Index;
						else if (groupNode != null)
							index = groupNode.Index + (topHalfOfNode && groupNode == dropNode ? 0 : 1);
						else
							index = topHalfOfNode ? 0 : RibbonCustomizationControl.GetGroupCount(tabNode);

						return new RibbonItemNodePositionInfo(tabNode.Nodes, index, tabNode);
					}

				case RibbonItemTreeNodeType.ToolNode:
					{
						if (isMove && !nodeBeingPositioned.IsAllowed(StockItemModificationOption.AllowToolReposition))
							return null;

						RibbonGroupNode groupNode = Utilities.FindNodeOfType(dropNode, RibbonItemTreeNodeType.RibbonGroupNode) as RibbonGroupNode;

						// Dropped on a tab: the tab's last group.
						if (groupNode == null && dropNode.RibbonItemNodeType == RibbonItemTreeNodeType.RibbonTabNode &&
							((RibbonTabNode)dropNode).CanAddItem(RibbonItemTreeNodeType.ToolNode))
						{
							int groupCount = RibbonCustomizationControl.GetGroupCount(dropNode);
							groupNode = groupCount > 0 ? dropNode.Nodes[groupCount - 1] as RibbonGroupNode : null;
						}

						if (groupNode == null || !groupNode.CanAddItem(RibbonItemTreeNodeType.ToolNode))
							return null;

						if (!allowDuplicates && CustomizationControlHelper.HasDuplicate(groupNode.Nodes, nodeBeingPositioned))
							return null;

						UltraTreeNode toolNode = CustomizationControlHelper.GetChildOf(groupNode, dropNode);

						int index = toolNode == null
							? groupNode.Nodes.Count
							: toolNode.Index + (topHalfOfNode && toolNode == dropNode ? 0 : 1);

						return new RibbonItemNodePositionInfo(groupNode.Nodes, index, groupNode);
					}
			}

			return null;
		}

		#endregion // FindPositionInfo

		#region CanItemBeAdded

		internal override bool CanItemBeAdded(RibbonItemTreeNodeBase dragNode, RibbonItemTreeNodeBase dropNode)
		{
			if (dragNode == null)
				return false;

			return this.FindPositionInfo(dragNode, dropNode, dragNode.RibbonItemNodeType != RibbonItemTreeNodeType.ToolNode, false) != null;
		}

		#endregion // CanItemBeAdded

		#region AddItem

		internal override void AddItem(RibbonItemTreeNodeBase selectedAvailableNode, RibbonItemTreeNodeBase selectedLayoutNode, bool isCopy, bool topHalfOfNode, List<string> excludedToolKeys)
		{
			if (selectedAvailableNode == null)
				return;

			RibbonItemNodePositionInfo position = this.FindPositionInfo(selectedAvailableNode, selectedLayoutNode,
				selectedAvailableNode.RibbonItemNodeType != RibbonItemTreeNodeType.ToolNode, topHalfOfNode);

			if (position == null)
				return;

			bool oldSuspendSynchronization = this.suspendSynchronization;

			try
			{
				this.suspendSynchronization = true;

				RibbonItemTreeNodeBase node = isCopy
					? this.CopyItem(selectedAvailableNode, position, excludedToolKeys)
					: this.MoveItemTo(selectedAvailableNode, position);

				if (node != null)
				{
					if (node.Parent != null)
						node.Parent.Expanded = true;

					node.Selected = true;
					node.BringIntoView();
				}
			}
			finally
			{
				this.suspendSynchronization = oldSuspendSynchronization;
				this.SynchronizeControlsEnabledState();
			}
		}

		#endregion // AddItem

		#region OnContextMenuManagerBeforeToolDropdown

		/// <summary>
		/// Shows the context menu items of this page (new tab, new group, reset tab) that apply to the node.
		/// </summary>
		protected override void OnContextMenuManagerBeforeToolDropdown(BeforeToolDropdownEventArgs e)
		{
			base.OnContextMenuManagerBeforeToolDropdown(e);

			RibbonItemTreeNodeBase node = this.beforeDropDownNode as RibbonItemTreeNodeBase;

			if (e.Cancel || e.Tool.Key != "RibbonLayoutContext" || node == null)
				return;

			ToolsCollection tools = ((PopupMenuTool)e.Tool).Tools;
			RibbonTabNode tabNode = Utilities.FindNodeOfType(node, RibbonItemTreeNodeType.RibbonTabNode) as RibbonTabNode;

			tools["NewTab"].InstanceProps.Visible = DefaultableBoolean.True;
			tools["NewGroup"].InstanceProps.Visible = Utilities.ConvertBoolToDefaultableBoolean(
				tabNode != null && tabNode.IsAllowed(StockItemModificationOption.AllowTabAddGroups));
			tools["ResetTab"].InstanceProps.Visible = Utilities.ConvertBoolToDefaultableBoolean(tabNode != null && tabNode.IsStockItem);
			tools["MoveTo"].InstanceProps.Visible = DefaultableBoolean.False;

			if (node.RibbonItemNodeType == RibbonItemTreeNodeType.ContextualNode)
				tools["MoveUp"].InstanceProps.Visible = tools["MoveDown"].InstanceProps.Visible = DefaultableBoolean.False;
		}

		#endregion // OnContextMenuManagerBeforeToolDropdown

		#region OnContextMenuManagerToolClick

		/// <summary>
		/// Performs the context menu and reset drop-down items of this page, and leaves the others to the base.
		/// </summary>
		protected override void OnContextMenuManagerToolClick(ToolClickEventArgs e)
		{
			switch (e.Tool.Key)
			{
				case "NewTab":
					this.CreateNewTab(this.beforeDropDownNode as RibbonItemTreeNodeBase);
					break;

				case "NewGroup":
					this.CreateNewGroup(this.beforeDropDownNode as RibbonItemTreeNodeBase);
					break;

				case "ResetTab":
					this.ResetTab(this.beforeDropDownNode as RibbonItemTreeNodeBase);
					break;

				case "ResetSelectedTab":
					this.ResetTab(this.SelectedNodeRibbonLayoutView);
					break;

				default:
					base.OnContextMenuManagerToolClick(e);
					break;
			}
		}

		#endregion // OnContextMenuManagerToolClick

		#endregion // Base Class Overrides

		#region Methods

		#region RefreshLayoutView

		/// <summary>
		/// Fills the layout tree again from the manager, which the other page of the dialog may have changed.
		/// </summary>
		internal void RefreshLayoutView()
		{
			if (this.ToolbarsManager != null)
				this.PopulateRibbonLayoutView(this.ToolbarsManager, this.LayoutStyleSelection, false);
		}

		#endregion // RefreshLayoutView

		#region CopyItem

		// Adds a copy of an item of the available items tree at the given place of the layout.
		private RibbonItemTreeNodeBase CopyItem(RibbonItemTreeNodeBase source, RibbonItemNodePositionInfo position, List<string> excludedToolKeys)
		{
			TreeNodesCollection nodes = position.NewParentNodesCollection;
			int index = position.NewPositionIndex;
			RibbonItemTreeNodeBase node = null;

			switch (source.RibbonItemNodeType)
			{
				case RibbonItemTreeNodeType.RibbonTabNode:
					{
						RibbonTab sourceTab = ((RibbonTabNode)source).Tab;
						RibbonTabCollection tabs = this.ToolbarsManager.Ribbon.Tabs;
						RibbonTab tab = new RibbonTab(tabs.Exists(sourceTab.Key) ? Guid.NewGuid().ToString() : sourceTab.Key, sourceTab.Caption);
						tabs.Add(tab);

						ContextualNode contextualNode = position.NewParentNode as ContextualNode;

						if (contextualNode != null && !contextualNode.IsMainTabs)
							contextualNode.ContextualTabGroup.Tabs.Add(tab);

						foreach (RibbonGroup sourceGroup in sourceTab.Groups)
							CustomizationControlHelper.CopyGroup(sourceGroup, tab, tab.Groups.Count, excludedToolKeys);

						node = this.CreateTabNode(tab, true);
						nodes.Insert(index, node);
						RibbonCustomizationControl.RepositionTab(node as RibbonTabNode);
						break;
					}

				case RibbonItemTreeNodeType.RibbonGroupNode:
					{
						RibbonTab tab = ((RibbonTabNode)position.NewParentNode).Tab;
						RibbonGroup group = CustomizationControlHelper.CopyGroup(((RibbonGroupNode)source).Group, tab, index, excludedToolKeys);

						node = this.CreateGroupNode(group, true);
						nodes.Insert(index, node);
						break;
					}

				case RibbonItemTreeNodeType.ToolNode:
					{
						RibbonGroup group = ((RibbonGroupNode)position.NewParentNode).Group;
						ToolBase tool = group.Tools.InsertToolForRibbonCustomization(index, ((ToolNode)source).Tool, false, null);

						node = this.CreateNodeForTool(tool, true, null, true) as RibbonItemTreeNodeBase;
						nodes.Insert(index, node);
						break;
					}
			}

			return node;
		}

		#endregion // CopyItem

		#region MoveItemTo

		// Moves an item of the layout tree to the given place.
		private RibbonItemTreeNodeBase MoveItemTo(RibbonItemTreeNodeBase node, RibbonItemNodePositionInfo position)
		{
			TreeNodesCollection nodes = position.NewParentNodesCollection;
			int index = position.NewPositionIndex;

			// the index was taken with the node still in place
			if (node.ParentNodesCollection == nodes && node.Index < index)
				index--;

			switch (node.RibbonItemNodeType)
			{
				case RibbonItemTreeNodeType.RibbonTabNode:
					{
						RibbonTab tab = ((RibbonTabNode)node).Tab;
						ContextualNode oldContextualNode = node.Parent as ContextualNode;
						ContextualNode newContextualNode = position.NewParentNode as ContextualNode;

						if (oldContextualNode != newContextualNode)
						{
							if (oldContextualNode != null && !oldContextualNode.IsMainTabs)
								oldContextualNode.ContextualTabGroup.Tabs.Remove(tab);

							if (newContextualNode != null && !newContextualNode.IsMainTabs)
								newContextualNode.ContextualTabGroup.Tabs.Add(tab);
						}

						node.Reposition(nodes, index);
						RibbonCustomizationControl.RepositionTab((RibbonTabNode)node);
						break;
					}

				case RibbonItemTreeNodeType.RibbonGroupNode:
					{
						RibbonGroup group = ((RibbonGroupNode)node).Group;
						RibbonTab oldTab = group.Tab;
						RibbonTab newTab = ((RibbonTabNode)position.NewParentNode).Tab;

						oldTab.Groups.Remove(group);

						if (oldTab != newTab && newTab.Groups.Exists(group.Key))
							group.Key = Guid.NewGuid().ToString();

						newTab.Groups.Insert(index, group);
						node.Reposition(nodes, index);
						break;
					}

				case RibbonItemTreeNodeType.ToolNode:
					{
						ToolBase tool = ((ToolNode)node).Tool;
						RibbonGroup newGroup = ((RibbonGroupNode)position.NewParentNode).Group;

						tool.OwningRibbonGroup.Tools.Remove(tool);
						ToolBase movedTool = newGroup.Tools.InsertToolForRibbonCustomization(index, tool, false, null);

						// a new node, so that the children of a popup tool are the moved tool's
						RibbonItemTreeNodeBase movedNode = this.CreateNodeForTool(movedTool, true, null, true) as RibbonItemTreeNodeBase;
						node.Remove();
						nodes.Insert(index, movedNode);
						node = movedNode;
						break;
					}
			}

			return node;
		}

		#endregion // MoveItemTo

		#region CreateNewTab

		// Adds a new tab, with a new group, after the tab of the given node (in its contextual group).
		private void CreateNewTab(RibbonItemTreeNodeBase node)
		{
			ContextualNode contextualNode = Utilities.FindNodeOfType(node, RibbonItemTreeNodeType.ContextualNode) as ContextualNode;

			if (contextualNode == null)
				return;

			bool oldSuspendSynchronization = this.suspendSynchronization;

			try
			{
				this.suspendSynchronization = true;

				contextualNode.Expanded = true;
				contextualNode.CreateNewTab(node);
			}
			finally
			{
				this.suspendSynchronization = oldSuspendSynchronization;
				this.SynchronizeControlsEnabledState();
			}
		}

		#endregion // CreateNewTab

		#region CreateNewGroup

		// Adds a new group to the tab of the given node, after the node's group (or last).
		private void CreateNewGroup(RibbonItemTreeNodeBase node)
		{
			RibbonTabNode tabNode = Utilities.FindNodeOfType(node, RibbonItemTreeNodeType.RibbonTabNode) as RibbonTabNode;

			if (tabNode == null || !tabNode.IsAllowed(StockItemModificationOption.AllowTabAddGroups))
				return;

			RibbonItemTreeNodeBase groupNode = Utilities.FindNodeOfType(node, RibbonItemTreeNodeType.RibbonGroupNode);
			int position = groupNode != null ? groupNode.Index + 1 : -1;

			bool oldSuspendSynchronization = this.suspendSynchronization;

			try
			{
				this.suspendSynchronization = true;

				tabNode.Expanded = true;
				tabNode.CreateNewGroup(tabNode.Tab, SR.GetString("RibbonCustomizer_TreeNode_NewGroup"), Guid.NewGuid().ToString(), position);
			}
			finally
			{
				this.suspendSynchronization = oldSuspendSynchronization;
				this.SynchronizeControlsEnabledState();
			}
		}

		#endregion // CreateNewGroup

		#region ResetTab

		// Puts the caption, visibility, groups and tools of the node's tab back to the restore point.
		private void ResetTab(RibbonItemTreeNodeBase node)
		{
			RibbonTabNode tabNode = Utilities.FindNodeOfType(node, RibbonItemTreeNodeType.RibbonTabNode) as RibbonTabNode;

			if (tabNode == null || this.ToolbarsManager == null)
				return;

			RibbonTab tab = tabNode.Tab;

			using (UltraToolbarsManager restored = this.CreateRestoredToolbarsManager(this.ToolbarsManager))
			{
				RibbonTab stockTab = null;

				foreach (RibbonTab candidate in restored.Ribbon.Tabs)
				{
					if (candidate.Key == tab.Key)
						stockTab = candidate;
				}

				if (stockTab == null)
					return;

				tab.Caption = stockTab.Caption;
				tab.Visible = stockTab.Visible;
				tab.RibbonCustomizedImage = null;

				foreach (RibbonGroup group in new List<RibbonGroup>(CustomizationControlHelper.Enumerate<RibbonGroup>(tab.Groups)))
					tab.Groups.Remove(group);

				CustomizationControlHelper.CopyStockGroups(this.ToolbarsManager, stockTab, tab);
			}

			bool oldSuspendSynchronization = this.suspendSynchronization;

			try
			{
				this.suspendSynchronization = true;

				RibbonTabNode newTabNode = this.CreateTabNode(tab, true);
				TreeNodesCollection nodes = tabNode.ParentNodesCollection;
				int index = tabNode.Index;

				tabNode.Remove();
				nodes.Insert(index, newTabNode);
				newTabNode.Expanded = true;
				newTabNode.Selected = true;
			}
			finally
			{
				this.suspendSynchronization = oldSuspendSynchronization;
				this.SynchronizeControlsEnabledState();
			}
		}

		#endregion // ResetTab

		#region Helpers

		// Places the node's tab in the ribbon's tabs before the tab of the next node, or after the previous one.
		private static void RepositionTab(RibbonTabNode node)
		{
			TreeNodesCollection nodes = node.ParentNodesCollection;
			int index = node.Index;

			if (index + 1 < nodes.Count && nodes[index + 1] is RibbonTabNode)
				node.Tab.Reposition(((RibbonTabNode)nodes[index + 1]).Tab, RelativePosition.BeforeItem);
			else if (index > 0 && nodes[index - 1] is RibbonTabNode)
				node.Tab.Reposition(((RibbonTabNode)nodes[index - 1]).Tab, RelativePosition.AfterItem);
		}

		// The number of group nodes of a tab node (the "create new group" node comes after them).
		private static int GetGroupCount(UltraTreeNode tabNode)
		{
			int count = 0;

			foreach (UltraTreeNode child in tabNode.Nodes)
			{
				if (child is RibbonGroupNode)
					count++;
			}

			return count;
		}

		// The nodes of the given type in the layout tree, in the order they are shown.
		private List<RibbonItemTreeNodeBase> GetLayoutNodes(RibbonItemTreeNodeType nodeType)
		{
			List<RibbonItemTreeNodeBase> list = new List<RibbonItemTreeNodeBase>();
			CustomizationControlHelper.CollectNodes(this.treeRibbonLayoutView.Nodes, nodeType, list);
			return list;
		}

		// The nodes before (Up, nearest first) or after (Down) the given node in the list, leaving out hidden ones.
		private IEnumerable<RibbonItemTreeNodeBase> GetNeighbours(List<RibbonItemTreeNodeBase> nodes, RibbonItemTreeNodeBase node, Direction direction)
		{
			int step = direction == Direction.Up ? -1 : 1;
			int start = nodes.IndexOf(node);

			if (start < 0)
				yield break;

			for (int i = start + step; i >= 0 && i < nodes.Count; i += step)
			{
				if (!nodes[i].IsHiddenDueToMerge)
					yield return nodes[i];
			}
		}

		#endregion // Helpers

		#endregion // Methods
	}
}
