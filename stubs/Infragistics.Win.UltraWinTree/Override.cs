// Stand-in for the vendor's tree Override, written from the callers in src/. Not the vendor's code.
using System;
using System.Collections;

namespace Infragistics.Win.UltraWinTree
{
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

		public Override()
		{
		}

		#endregion // Constructor

		#region Changed

		internal event EventHandler Changed;

		private void OnChanged()
		{
			EventHandler handler = this.Changed;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		#endregion // Changed

		#region Properties

		public SelectType SelectionType
		{
			get { return this.selectionType; }
			set { this.selectionType = value; this.OnChanged(); }
		}

		public NodeStyle NodeStyle
		{
			get { return this.nodeStyle; }
			set { this.nodeStyle = value; this.OnChanged(); }
		}

		public ShowExpansionIndicator ShowExpansionIndicator
		{
			get { return this.showExpansionIndicator; }
			set { this.showExpansionIndicator = value; this.OnChanged(); }
		}

		public int ItemHeight
		{
			get { return this.itemHeight; }
			set { this.itemHeight = value; this.OnChanged(); }
		}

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

		public bool HasNodeAppearance
		{
			get { return this.nodeAppearance != null; }
		}

		public UIElementBorderStyle BorderStyleNode
		{
			get { return this.borderStyleNode; }
			set { this.borderStyleNode = value; this.OnChanged(); }
		}

		public IComparer SortComparer
		{
			get { return this.sortComparer; }
			set { this.sortComparer = value; this.OnChanged(); }
		}

		public SortType Sort
		{
			get { return this.sort; }
			set { this.sort = value; this.OnChanged(); }
		}

		#endregion // Properties
	}
}
