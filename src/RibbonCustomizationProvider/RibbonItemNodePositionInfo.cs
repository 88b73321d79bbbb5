using Infragistics.Win.UltraWinTree;

namespace Infragistics.Win.SupportDialogs.RibbonCustomizationProvider
{
	/// <summary>
	/// A place in the layout tree where a node is moved or dropped: the nodes collection, the index in it
	/// and the node owning the collection (null at the root).
	/// </summary>
	internal class RibbonItemNodePositionInfo
	{
		#region Member Variables

		private readonly TreeNodesCollection newParentNodesCollection;
		private readonly int newPositionIndex;
		private readonly RibbonItemTreeNodeBase newParentNode;

		#endregion // Member Variables

		#region Constructor

		internal RibbonItemNodePositionInfo(TreeNodesCollection newParentNodesCollection, int newPositionIndex, RibbonItemTreeNodeBase newParentNode)
		{
			this.newParentNodesCollection = newParentNodesCollection;
			this.newPositionIndex = newPositionIndex;
			this.newParentNode = newParentNode;
		}

		#endregion // Constructor

		#region Properties

		internal TreeNodesCollection NewParentNodesCollection
		{
			get { return this.newParentNodesCollection; }
		}

		internal int NewPositionIndex
		{
			get { return this.newPositionIndex; }
		}

		internal RibbonItemTreeNodeBase NewParentNode
		{
			get { return this.newParentNode; }
		}

		#endregion // Properties
	}
}
