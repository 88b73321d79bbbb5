// Stand-in for the vendor's tree enums, event arguments and delegates, written from the callers in src/. Not the vendor's code.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
	#region Enums

	public enum NodeStyle
	{
		Default = 0,
		Standard,
		CheckBox,
		CheckBoxTriState
	}

	public enum SelectType
	{
		Default = 0,
		None,
		Single,
		SingleAutoDrag
	}

	public enum ScrollBounds
	{
		ScrollToLastItem = 0,
		ScrollToFill
	}

	public enum UltraTreeDisplayStyle
	{
		Standard = 0,
		WindowsVista
	}

	public enum ShowExpansionIndicator
	{
		Default = 0,
		Always,
		Never,
		CheckOnExpand,
		CheckOnDisplay
	}

	public enum SortType
	{
		Default = 0,
		None,
		Ascending,
		Descending
	}

	public enum NodePosition
	{
		First,
		Last,
		Next,
		Previous
	}

	public enum TreeEventIds
	{
		BeforeCheck,
		AfterCheck,
		AfterSelect,
		AfterActivate,
		BeforeExpand,
		AfterExpand,
		BeforeCollapse,
		AfterCollapse,
		SelectionDragStart,
		TextFilterClear
	}

	#endregion // Enums

	#region Event arguments and delegates

	public class NodeEventArgs : EventArgs
	{
		private readonly UltraTreeNode treeNode;

		public NodeEventArgs(UltraTreeNode node)
		{
			this.treeNode = node;
		}

		public UltraTreeNode TreeNode
		{
			get { return this.treeNode; }
		}
	}

	public class CancelableNodeEventArgs : CancelEventArgs
	{
		private readonly UltraTreeNode treeNode;

		public CancelableNodeEventArgs(UltraTreeNode node)
		{
			this.treeNode = node;
		}

		public UltraTreeNode TreeNode
		{
			get { return this.treeNode; }
		}
	}

	public class BeforeCheckEventArgs : CancelableNodeEventArgs
	{
		private CheckState newValue;

		public BeforeCheckEventArgs(UltraTreeNode node, CheckState newValue) : base(node)
		{
			this.newValue = newValue;
		}

		public CheckState NewValue
		{
			get { return this.newValue; }
			set { this.newValue = value; }
		}
	}

	public class SelectEventArgs : EventArgs
	{
		private readonly SelectedNodesCollection newSelections;

		public SelectEventArgs(SelectedNodesCollection newSelections)
		{
			this.newSelections = newSelections;
		}

		public SelectedNodesCollection NewSelections
		{
			get { return this.newSelections; }
		}
	}

	public delegate void AfterNodeChangedEventHandler(object sender, NodeEventArgs e);

	public delegate void BeforeNodeChangedEventHandler(object sender, CancelableNodeEventArgs e);

	public delegate void BeforeCheckEventHandler(object sender, BeforeCheckEventArgs e);

	public delegate void AfterNodeSelectEventHandler(object sender, SelectEventArgs e);

	#endregion // Event arguments and delegates

	#region TreeEventManager

	public class TreeEventManager
	{
		private readonly System.Collections.Generic.HashSet<TreeEventIds> disabled = new System.Collections.Generic.HashSet<TreeEventIds>();

		public void SetEnabled(TreeEventIds eventId, bool enabled)
		{
			if (enabled)
				this.disabled.Remove(eventId);
			else
				this.disabled.Add(eventId);
		}

		public bool IsEnabled(TreeEventIds eventId)
		{
			return !this.disabled.Contains(eventId);
		}
	}

	#endregion // TreeEventManager
}
