// Stand-in for the vendor's tree enums, event arguments and delegates, written from the callers in src/. Not the vendor's code.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
	#region Enums

	/// <summary>How the nodes show: plain, or with a check box.</summary>
	public enum NodeStyle
	{
		/// <summary>Resolved from the next level up.</summary>
		Default = 0,
		/// <summary>Plain nodes.</summary>
		Standard,
		/// <summary>Nodes with a check box.</summary>
		CheckBox,
		/// <summary>Nodes with a three-state check box.</summary>
		CheckBoxTriState
	}

	/// <summary>How nodes can be selected.</summary>
	public enum SelectType
	{
		/// <summary>Resolved from the next level up (single selection).</summary>
		Default = 0,
		/// <summary>Nodes cannot be selected.</summary>
		None,
		/// <summary>One node at a time.</summary>
		Single,
		/// <summary>One node at a time; dragging the selected node raises SelectionDragStart.</summary>
		SingleAutoDrag
	}

	/// <summary>How far the tree scrolls.</summary>
	public enum ScrollBounds
	{
		/// <summary>The last node can be scrolled to the top.</summary>
		ScrollToLastItem = 0,
		/// <summary>The tree scrolls only as far as the client area stays filled.</summary>
		ScrollToFill
	}

	/// <summary>The look of the tree.</summary>
	public enum UltraTreeDisplayStyle
	{
		/// <summary>Plain look.</summary>
		Standard = 0,
		/// <summary>Vista look (drawn plain here).</summary>
		WindowsVista
	}

	/// <summary>When a node shows its expansion indicator.</summary>
	public enum ShowExpansionIndicator
	{
		/// <summary>Resolved from the next level up (CheckOnDisplay).</summary>
		Default = 0,
		/// <summary>Always.</summary>
		Always,
		/// <summary>Never.</summary>
		Never,
		/// <summary>When the node has child nodes.</summary>
		CheckOnExpand,
		/// <summary>When the node has visible child nodes.</summary>
		CheckOnDisplay
	}

	/// <summary>How the nodes of a collection are sorted.</summary>
	public enum SortType
	{
		/// <summary>Resolved from the next level up (None).</summary>
		Default = 0,
		/// <summary>Not sorted.</summary>
		None,
		/// <summary>Ascending.</summary>
		Ascending,
		/// <summary>Descending.</summary>
		Descending
	}

	/// <summary>A sibling relative to a node.</summary>
	public enum NodePosition
	{
		/// <summary>The first sibling.</summary>
		First,
		/// <summary>The last sibling.</summary>
		Last,
		/// <summary>The next sibling.</summary>
		Next,
		/// <summary>The previous sibling.</summary>
		Previous
	}

	/// <summary>The events of the tree, for <see cref="TreeEventManager"/>.</summary>
	public enum TreeEventIds
	{
		/// <summary>BeforeCheck.</summary>
		BeforeCheck,
		/// <summary>AfterCheck.</summary>
		AfterCheck,
		/// <summary>AfterSelect.</summary>
		AfterSelect,
		/// <summary>AfterActivate.</summary>
		AfterActivate,
		/// <summary>BeforeExpand.</summary>
		BeforeExpand,
		/// <summary>AfterExpand.</summary>
		AfterExpand,
		/// <summary>BeforeCollapse.</summary>
		BeforeCollapse,
		/// <summary>AfterCollapse.</summary>
		AfterCollapse,
		/// <summary>SelectionDragStart.</summary>
		SelectionDragStart,
		/// <summary>The text filter being cleared (no filter UI here).</summary>
		TextFilterClear
	}

	#endregion // Enums

	#region Event arguments and delegates

	/// <summary>Arguments of an event about one node.</summary>
	public class NodeEventArgs : EventArgs
	{
		private readonly UltraTreeNode treeNode;

		/// <summary>Creates the arguments for the given node.</summary>
		public NodeEventArgs(UltraTreeNode node)
		{
			this.treeNode = node;
		}

		/// <summary>The node.</summary>
		public UltraTreeNode TreeNode
		{
			get { return this.treeNode; }
		}
	}

	/// <summary>Arguments of a cancelable event about one node.</summary>
	public class CancelableNodeEventArgs : CancelEventArgs
	{
		private readonly UltraTreeNode treeNode;

		/// <summary>Creates the arguments for the given node.</summary>
		public CancelableNodeEventArgs(UltraTreeNode node)
		{
			this.treeNode = node;
		}

		/// <summary>The node.</summary>
		public UltraTreeNode TreeNode
		{
			get { return this.treeNode; }
		}
	}

	/// <summary>Arguments of BeforeCheck: the new check state may be changed, or the change cancelled.</summary>
	public class BeforeCheckEventArgs : CancelableNodeEventArgs
	{
		private CheckState newValue;

		/// <summary>Creates the arguments for the given node and proposed state.</summary>
		public BeforeCheckEventArgs(UltraTreeNode node, CheckState newValue) : base(node)
		{
			this.newValue = newValue;
		}

		/// <summary>The state the node is about to get.</summary>
		public CheckState NewValue
		{
			get { return this.newValue; }
			set { this.newValue = value; }
		}
	}

	/// <summary>Arguments of AfterSelect.</summary>
	public class SelectEventArgs : EventArgs
	{
		private readonly SelectedNodesCollection newSelections;

		/// <summary>Creates the arguments with the selection after the change.</summary>
		public SelectEventArgs(SelectedNodesCollection newSelections)
		{
			this.newSelections = newSelections;
		}

		/// <summary>The nodes selected after the change.</summary>
		public SelectedNodesCollection NewSelections
		{
			get { return this.newSelections; }
		}
	}

	/// <summary>Handler of events raised after a node changed.</summary>
	public delegate void AfterNodeChangedEventHandler(object sender, NodeEventArgs e);

	/// <summary>Handler of cancelable events raised before a node changes.</summary>
	public delegate void BeforeNodeChangedEventHandler(object sender, CancelableNodeEventArgs e);

	/// <summary>Handler of BeforeCheck.</summary>
	public delegate void BeforeCheckEventHandler(object sender, BeforeCheckEventArgs e);

	/// <summary>Handler of AfterSelect.</summary>
	public delegate void AfterNodeSelectEventHandler(object sender, SelectEventArgs e);

	#endregion // Event arguments and delegates

	#region TreeEventManager

	/// <summary>Turns the tree's events on and off.</summary>
	public class TreeEventManager
	{
		private readonly System.Collections.Generic.HashSet<TreeEventIds> disabled = new System.Collections.Generic.HashSet<TreeEventIds>();

		/// <summary>Turns an event on or off.</summary>
		public void SetEnabled(TreeEventIds eventId, bool enabled)
		{
			if (enabled)
				this.disabled.Remove(eventId);
			else
				this.disabled.Add(eventId);
		}

		/// <summary>Whether an event is raised.</summary>
		public bool IsEnabled(TreeEventIds eventId)
		{
			return !this.disabled.Contains(eventId);
		}
	}

	#endregion // TreeEventManager
}
