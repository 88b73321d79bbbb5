// Stand-in for the vendor's tree Override, written from the callers in src/. Not the vendor's code.
using System;
using System.Collections;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Settings for the nodes of a tree, of a nodes collection or of one node. Unset values are
	/// taken from the next level up: node, its nodes collection, the tree.
	/// </summary>
	public class Override
	{
		#region Members

		private SelectType selectionType = SelectType.Default;
		private NodeStyle nodeStyle = NodeStyle.Default;
		private ShowExpansionIndicator showExpansionIndicator = ShowExpansionIndicator.Default;
		private int itemHeight = -1;
		private Appearance nodeAppearance;
		private UIElementBorderStyle borderStyleNode = UIElementBorderStyle.Default;
		private IComparer sortComparer;
		private SortType sort = SortType.Default;

		#endregion // Members

		#region Constructor

		/// <summary>Creates an override with nothing set.</summary>
		public Override()
		{
		}

		#endregion // Constructor

		#region Changed

		/// <summary>Raised when a setting changes; the owner repaints or re-sorts.</summary>
		internal event EventHandler Changed;

		private void OnChanged()
		{
			EventHandler handler = this.Changed;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		#endregion // Changed

		#region Properties

		/// <summary>How nodes can be selected.</summary>
		public SelectType SelectionType
		{
			get { return this.selectionType; }
			set { this.selectionType = value; this.OnChanged(); }
		}

		/// <summary>Whether the nodes show a check box.</summary>
		public NodeStyle NodeStyle
		{
			get { return this.nodeStyle; }
			set { this.nodeStyle = value; this.OnChanged(); }
		}

		/// <summary>When the expansion indicator shows.</summary>
		public ShowExpansionIndicator ShowExpansionIndicator
		{
			get { return this.showExpansionIndicator; }
			set { this.showExpansionIndicator = value; this.OnChanged(); }
		}

		/// <summary>The height of a node row in pixels; -1 (or 0) means unset.</summary>
		public int ItemHeight
		{
			get { return this.itemHeight; }
			set { this.itemHeight = value; this.OnChanged(); }
		}

		/// <summary>The appearance of the nodes.</summary>
		public Appearance NodeAppearance
		{
			get
			{
				if (this.nodeAppearance == null)
					this.nodeAppearance = new Appearance();

				return this.nodeAppearance;
			}
			set { this.nodeAppearance = value; this.OnChanged(); }
		}

		/// <summary>Whether a node appearance was created.</summary>
		public bool HasNodeAppearance
		{
			get { return this.nodeAppearance != null; }
		}

		/// <summary>The border style of the nodes.</summary>
		public UIElementBorderStyle BorderStyleNode
		{
			get { return this.borderStyleNode; }
			set { this.borderStyleNode = value; this.OnChanged(); }
		}

		/// <summary>The comparer used to sort the nodes (nodes are passed to it); null compares the texts.</summary>
		public IComparer SortComparer
		{
			get { return this.sortComparer; }
			set { this.sortComparer = value; this.OnChanged(); }
		}

		/// <summary>How the nodes are sorted.</summary>
		public SortType Sort
		{
			get { return this.sort; }
			set { this.sort = value; this.OnChanged(); }
		}

		#endregion // Properties
	}
}
