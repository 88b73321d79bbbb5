using System;
using System.Collections;
using System.Collections.Generic;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;

namespace Infragistics.Win.SupportDialogs.RibbonCustomizationProvider
{
	/// <summary>
	/// Tree and ribbon helpers shared by the ribbon and quick access toolbar customization controls.
	/// </summary>
	internal static class CustomizationControlHelper
	{
		#region Tree

		// Adds the nodes of the given type under the given nodes, depth first, in the order they are shown.
		internal static void CollectNodes(TreeNodesCollection nodes, RibbonItemTreeNodeType nodeType, List<RibbonItemTreeNodeBase> list)
		{
			foreach (UltraTreeNode node in nodes)
			{
				RibbonItemTreeNodeBase ribbonNode = node as RibbonItemTreeNodeBase;

				if (ribbonNode != null && ribbonNode.RibbonItemNodeType == nodeType)
					list.Add(ribbonNode);

				CustomizationControlHelper.CollectNodes(node.Nodes, nodeType, list);
			}
		}

		// The node among the children of the parent that is the given node or one of its ancestors (null if none).
		internal static UltraTreeNode GetChildOf(UltraTreeNode parent, UltraTreeNode node)
		{
			while (node != null && node.Parent != parent)
				node = node.Parent;

			return node;
		}

		// True when another node of the collection stands for the same item (key) as the given node.
		internal static bool HasDuplicate(TreeNodesCollection nodes, RibbonItemTreeNodeBase node)
		{
			foreach (UltraTreeNode other in nodes)
			{
				RibbonItemTreeNodeBase otherNode = other as RibbonItemTreeNodeBase;

				if (otherNode != null && otherNode != node && otherNode.RibbonItemNodeType == node.RibbonItemNodeType && otherNode.ItemKey == node.ItemKey)
					return true;
			}

			return false;
		}

		// True when the possible ancestor is the node itself or one of its ancestors.
		internal static bool IsSelfOrAncestor(UltraTreeNode possibleAncestor, UltraTreeNode node)
		{
			for (UltraTreeNode current = node; current != null; current = current.Parent)
			{
				if (current == possibleAncestor)
					return true;
			}

			return false;
		}

		#endregion // Tree

		#region Ribbon

		// Adds to the tab, at the index, a group with the caption and the tools of the given group (of any manager).
		internal static RibbonGroup CopyGroup(RibbonGroup source, RibbonTab tab, int index, List<string> excludedToolKeys)
		{
			RibbonGroup group = new RibbonGroup(tab.Groups.Exists(source.Key) ? Guid.NewGuid().ToString() : source.Key, source.Caption);
			tab.Groups.Insert(index, group);

			foreach (ToolBase tool in source.Tools)
			{
				if (excludedToolKeys == null || !excludedToolKeys.Contains(tool.Key))
					group.Tools.InsertToolForRibbonCustomization(group.Tools.Count, tool, false, null);
			}

			return group;
		}

		// Adds to the tab the groups of the stock tab as stock groups (not as the user's customization).
		internal static void CopyStockGroups(UltraToolbarsManager manager, RibbonTab stockTab, RibbonTab tab)
		{
			try
			{
				manager.RibbonCustomizationInProgress = false;

				foreach (RibbonGroup group in stockTab.Groups)
					CustomizationControlHelper.CopyGroup(group, tab, tab.Groups.Count, null);
			}
			finally
			{
				manager.RibbonCustomizationInProgress = true;
			}
		}

		// The items of a collection, typed.
		internal static IEnumerable<T> Enumerate<T>(IEnumerable collection)
		{
			foreach (object item in collection)
				yield return (T)item;
		}

		#endregion // Ribbon
	}
}
