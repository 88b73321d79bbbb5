using System;
using System.Collections.Generic;
using System.ComponentModel;
using Infragistics.Shared;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;

namespace Infragistics.Win.SupportDialogs.RibbonCustomizationProvider
{
	/// <summary>
	/// The "Quick Access Toolbar" page of the ribbon customization dialog: the tools of the quick access
	/// toolbar on the right, the commands to add on the left.
	/// </summary>
	[ToolboxItem(false)]
	internal class QATCustomizationControl : CustomizationControlBase
	{
		#region Constructor

		internal QATCustomizationControl()
			: base()
		{
			this.lblHeader.Text = SR.GetString("QATCustomizationControl_Header");
			this.gbRight.Text = SR.GetString("QATCustomizationControl_Header_Layout");
			this.gbBottom.Text = SR.GetString("CustomizationControl_Header_Customizations");

			// The reset drop-down of this page also offers to reset only the quick access toolbar.
			this.ContextMenuManager.Tools["ResetQAT"].SharedPropsInternal.Visible = true;
		}

		#endregion // Constructor

		#region Base Class Overrides

		#region LayoutStyleSelection

		/// <summary>
		/// The layout tree shows the tools of the quick access toolbar.
		/// </summary>
		protected override AvailableItemsType LayoutStyleSelection
		{
			get { return AvailableItemsType.QAT; }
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
			int index;

			if (nodeToBeMoved == null || !nodeToBeMoved.IsOnLayoutView || nodeToBeMoved.Parent != null ||
				nodeToBeMoved.RibbonItemNodeType != RibbonItemTreeNodeType.ToolNode ||
				!nodeToBeMoved.IsAllowed(StockItemModificationOption.AllowToolReposition) ||
				!this.CanNodeBeMovedWithinCollection(nodeToBeMoved, direction, out index))
				return null;

			return new RibbonItemNodePositionInfo(this.treeRibbonLayoutView.Nodes, index, null);
		}

		#endregion // GetNextPosition

		#region FindPositionInfo

		internal override RibbonItemNodePositionInfo FindPositionInfo(RibbonItemTreeNodeBase nodeBeingPositioned, RibbonItemTreeNodeBase dropNode, bool allowDuplicates, bool topHalfOfNode)
		{
			if (nodeBeingPositioned == null || (dropNode != null && !dropNode.IsOnLayoutView))
				return null;

			switch (nodeBeingPositioned.RibbonItemNodeType)
			{
				case RibbonItemTreeNodeType.ToolNode:
					if (nodeBeingPositioned.IsOnLayoutView && !nodeBeingPositioned.IsAllowed(StockItemModificationOption.AllowToolReposition))
						return null;
					break;

				case RibbonItemTreeNodeType.RibbonGroupNode:
					// a group of the available items goes on the toolbar as a popup group
					if (nodeBeingPositioned.IsOnLayoutView)
						return null;
					break;

				default:
					return null;
			}

			TreeNodesCollection nodes = this.treeRibbonLayoutView.Nodes;

			if (!allowDuplicates && this.FindTool(nodeBeingPositioned) != null)
				return null;

			UltraTreeNode toolNode = CustomizationControlHelper.GetChildOf(null, dropNode);

			int index = toolNode == null
				? nodes.Count
				: toolNode.Index + (topHalfOfNode && toolNode == dropNode ? 0 : 1);

			return new RibbonItemNodePositionInfo(nodes, index, null);
		}

		#endregion // FindPositionInfo

		#region CanItemBeAdded

		internal override bool CanItemBeAdded(RibbonItemTreeNodeBase dragNode, RibbonItemTreeNodeBase dropNode)
		{
			return this.FindPositionInfo(dragNode, dropNode, false, false) != null;
		}

		#endregion // CanItemBeAdded

		#region AddItem

		internal override void AddItem(RibbonItemTreeNodeBase selectedAvailableNode, RibbonItemTreeNodeBase selectedLayoutNode, bool isCopy, bool topHalfOfNode, List<string> excludedToolKeys)
		{
			RibbonItemNodePositionInfo position = this.FindPositionInfo(selectedAvailableNode, selectedLayoutNode, !isCopy, topHalfOfNode);

			if (position == null || (excludedToolKeys != null && excludedToolKeys.Contains(selectedAvailableNode.ItemKey)))
				return;

			QuickAccessToolbar qat = this.ToolbarsManager.Ribbon.QuickAccessToolbar;
			TreeNodesCollection nodes = position.NewParentNodesCollection;
			int index = position.NewPositionIndex;

			bool oldSuspendSynchronization = this.suspendSynchronization;

			try
			{
				this.suspendSynchronization = true;

				if (!isCopy)
				{
					// the index was taken with the node still in place
					if (selectedAvailableNode.Index < index)
						index--;

					ToolBase movedTool = ((ToolNode)selectedAvailableNode).Tool;
					qat.Tools.Remove(movedTool);
					qat.Tools.InsertToolForRibbonCustomization(index, movedTool, false, null);
					selectedAvailableNode.Remove();
				}
				else if (selectedAvailableNode.RibbonItemNodeType == RibbonItemTreeNodeType.RibbonGroupNode)
				{
					RibbonGroup group = this.FindGroup(((RibbonGroupNode)selectedAvailableNode).Group);

					if (group == null)
						return;

					group.InsertIntoQuickAccessToolbar(index);
				}
				else
				{
					qat.Tools.InsertToolForRibbonCustomization(index, ((ToolNode)selectedAvailableNode).Tool, false, null);
				}

				RibbonItemTreeNodeBase node = this.CreateNodeForTool(qat.Tools[index], false, null, true) as RibbonItemTreeNodeBase;
				nodes.Insert(index, node);
				node.Selected = true;
				node.BringIntoView();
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
		/// Shows the reset item of the quick access toolbar and hides the items of the ribbon page.
		/// </summary>
		protected override void OnContextMenuManagerBeforeToolDropdown(BeforeToolDropdownEventArgs e)
		{
			base.OnContextMenuManagerBeforeToolDropdown(e);

			if (e.Cancel || e.Tool.Key != "RibbonLayoutContext")
				return;

			ToolsCollection tools = ((PopupMenuTool)e.Tool).Tools;

			tools["ResetQAT"].InstanceProps.Visible = DefaultableBoolean.True;
			tools["MoveTo"].InstanceProps.Visible = DefaultableBoolean.False;
		}

		#endregion // OnContextMenuManagerBeforeToolDropdown

		#region OnContextMenuManagerToolClick

		/// <summary>
		/// Resets the quick access toolbar, and leaves the other items to the base.
		/// </summary>
		protected override void OnContextMenuManagerToolClick(ToolClickEventArgs e)
		{
			if (e.Tool.Key == "ResetQAT")
				this.ResetQAT();
			else
				base.OnContextMenuManagerToolClick(e);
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

		#region FindGroup

		// The group of the customized manager with the keys (tab and group) of the given group.
		private RibbonGroup FindGroup(RibbonGroup group)
		{
			foreach (RibbonTab tab in this.ToolbarsManager.Ribbon.Tabs)
			{
				if (group.Tab == null || tab.Key != group.Tab.Key)
					continue;

				foreach (RibbonGroup candidate in tab.Groups)
				{
					if (candidate.Key == group.Key)
						return candidate;
				}
			}

			return null;
		}

		#endregion // FindGroup

		#region FindTool

		// The node of the toolbar that stands for the same tool (or popup group) as the given node, other than the node itself.
		private RibbonItemTreeNodeBase FindTool(RibbonItemTreeNodeBase node)
		{
			RibbonGroupNode groupNode = node as RibbonGroupNode;

			foreach (UltraTreeNode child in this.treeRibbonLayoutView.Nodes)
			{
				ToolNode toolNode = child as ToolNode;

				if (toolNode == null || toolNode == node)
					continue;

				if (groupNode != null)
				{
					PopupRibbonGroupTool popupGroupTool = toolNode.Tool as PopupRibbonGroupTool;

					if (popupGroupTool != null && popupGroupTool.Group != null && popupGroupTool.Group.Key == groupNode.Group.Key)
						return toolNode;
				}
				else if (toolNode.ItemKey == node.ItemKey)
				{
					return toolNode;
				}
			}

			return null;
		}

		#endregion // FindTool

		#region ResetQAT

		// Puts the tools of the quick access toolbar back to the restore point.
		private void ResetQAT()
		{
			if (this.ToolbarsManager == null)
				return;

			ToolsCollection tools = this.ToolbarsManager.Ribbon.QuickAccessToolbar.Tools;

			using (UltraToolbarsManager restored = this.CreateRestoredToolbarsManager(this.ToolbarsManager))
			{
				foreach (ToolBase tool in new List<ToolBase>(CustomizationControlHelper.Enumerate<ToolBase>(tools)))
					tools.Remove(tool);

				foreach (ToolBase tool in restored.Ribbon.QuickAccessToolbar.Tools)
					tools.InsertToolForRibbonCustomization(tools.Count, tool, false, null);
			}

			this.PopulateRibbonLayoutView(this.ToolbarsManager, this.LayoutStyleSelection, false);
		}

		#endregion // ResetQAT

		#endregion // Methods
	}
}
