// Stand-in for the vendor's tree control, written from the callers in src/. Not the vendor's code.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// A tree of nodes painted through UI elements: expand / collapse, selection and activation,
	/// check boxes, sorting, drag start of the selected node, keyboard navigation.
	/// </summary>
	public class UltraTree : UltraControlBase, ISupportInitialize
	{
		#region Constants

		private const int DefaultIndent = 16;
		private const int CheckBoxWidth = 18;

		#endregion // Constants

		#region Members

		private readonly TreeNodesCollection nodes;
		private readonly SelectedNodesCollection selectedNodes = new SelectedNodesCollection();
		private readonly TreeEventManager eventManager = new TreeEventManager();
		private readonly VScrollBar scrollBar;
		private UltraTreeUIElement uiElement;
		private Override treeOverride;
		private UltraTreeNode activeNode;
		private AppearanceBase appearance;
		private List<UltraTreeNode> rows;
		private int topIndex;
		private int updateCount;
		private bool adjustingScrollBar;
		private Point dragStartPoint;
		private bool dragArmed;

		private bool fullRowSelect;
		private bool hideSelection = true;
		private string pathSeparator = "\\";
		private ScrollBounds scrollBounds = ScrollBounds.ScrollToLastItem;
		private bool showLines = true;
		private bool showRootLines = true;
		private UltraTreeDisplayStyle displayStyle = UltraTreeDisplayStyle.Standard;
		private DefaultableBoolean drawsFocusRect = DefaultableBoolean.Default;
		private Color expansionIndicatorColor = Color.Empty;
		private Image expansionIndicatorImageCollapsed;
		private Image expansionIndicatorImageCollapsedHotTracked;
		private Image expansionIndicatorImageExpanded;
		private Image expansionIndicatorImageExpandedHotTracked;
		private int expansionIndicatorPadding = -1;
		private Size expansionIndicatorSize = Size.Empty;
		private DefaultableBoolean hideExpansionIndicators = DefaultableBoolean.Default;
		private int indent = -1;
		private Color nodeConnectorColor = Color.Empty;

		#endregion // Members

		#region Constructor

		/// <summary>
		/// Creates an empty tree.
		/// </summary>
		public UltraTree()
		{
			this.nodes = new TreeNodesCollection(this, null);
			this.SetStyle(ControlStyles.Selectable, true);
			this.BackColor = SystemColors.Window;

			this.scrollBar = new VScrollBar();
			this.scrollBar.Dock = DockStyle.Right;
			this.scrollBar.Visible = false;
			this.scrollBar.TabStop = false;
			this.scrollBar.ValueChanged += this.OnScrollBarValueChanged;
			this.Controls.Add(this.scrollBar);

			this.Size = new Size(120, 120);
		}

		#endregion // Constructor

		#region Events

		/// <summary>Raised before a node's check state changes; the new state can be changed or the change cancelled.</summary>
		public event BeforeCheckEventHandler BeforeCheck;

		/// <summary>Raised after a node's check state changed.</summary>
		public event AfterNodeChangedEventHandler AfterCheck;

		/// <summary>Raised after the selection changed.</summary>
		public event AfterNodeSelectEventHandler AfterSelect;

		/// <summary>Raised after the active node changed.</summary>
		public event AfterNodeChangedEventHandler AfterActivate;

		/// <summary>Raised before a node expands; can be cancelled.</summary>
		public event BeforeNodeChangedEventHandler BeforeExpand;

		/// <summary>Raised after a node expanded.</summary>
		public event AfterNodeChangedEventHandler AfterExpand;

		/// <summary>Raised before a node collapses; can be cancelled.</summary>
		public event BeforeNodeChangedEventHandler BeforeCollapse;

		/// <summary>Raised after a node collapsed.</summary>
		public event AfterNodeChangedEventHandler AfterCollapse;

		/// <summary>Raised when the user starts dragging the selected nodes (SelectionType SingleAutoDrag).</summary>
		public event EventHandler SelectionDragStart;

		#endregion // Events

		#region Properties

		/// <summary>The root nodes.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TreeNodesCollection Nodes
		{
			get { return this.nodes; }
		}

		/// <summary>The selected nodes.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SelectedNodesCollection SelectedNodes
		{
			get { return this.selectedNodes; }
		}

		/// <summary>Turns the tree's events on and off.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TreeEventManager EventManager
		{
			get { return this.eventManager; }
		}

		/// <summary>The main element of the tree.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraTreeUIElement UIElement
		{
			get
			{
				if (this.uiElement == null)
					this.uiElement = new UltraTreeUIElement(this);

				return this.uiElement;
			}
		}

		/// <summary>The settings of all nodes (the last level of resolution).</summary>
		public Override Override
		{
			get
			{
				if (this.treeOverride == null)
				{
					this.treeOverride = new Override();
					this.treeOverride.Changed += this.OnTreeOverrideChanged;
				}

				return this.treeOverride;
			}
			set
			{
				if (this.treeOverride != null)
					this.treeOverride.Changed -= this.OnTreeOverrideChanged;

				this.treeOverride = value;

				if (this.treeOverride != null)
					this.treeOverride.Changed += this.OnTreeOverrideChanged;

				this.OnTreeOverrideChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>The active node (the one with the keyboard focus), or null.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraTreeNode ActiveNode
		{
			get { return this.activeNode; }
			set
			{
				if (this.activeNode == value)
					return;

				if (value != null && value.Control != this)
					throw new ArgumentException("The node does not belong to this tree.");

				this.activeNode = value;
				this.InvalidateElements();

				if (value != null && this.eventManager.IsEnabled(TreeEventIds.AfterActivate))
				{
					AfterNodeChangedEventHandler handler = this.AfterActivate;
					if (handler != null)
						handler(this, new NodeEventArgs(value));
				}
			}
		}

		/// <summary>The node shown in the first row.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraTreeNode TopNode
		{
			get
			{
				List<UltraTreeNode> visibleRows = this.VisibleRows;
				return this.topIndex < visibleRows.Count ? visibleRows[this.topIndex] : null;
			}
			set
			{
				if (value == null)
					return;

				int index = this.VisibleRows.IndexOf(value);
				if (index >= 0)
					this.SetTopIndex(index);
			}
		}

		/// <summary>The appearance of the tree's background and nodes.</summary>
		public AppearanceBase Appearance
		{
			get
			{
				if (this.appearance == null)
					this.appearance = new Appearance();

				return this.appearance;
			}
			set
			{
				this.appearance = value;
				this.DirtyAllElements();
			}
		}

		/// <summary>Whether a node's row is highlighted over its whole width.</summary>
		public bool FullRowSelect
		{
			get { return this.fullRowSelect; }
			set { this.fullRowSelect = value; this.DirtyAllElements(); }
		}

		/// <summary>Whether the selection is hidden while the tree does not have the focus.</summary>
		public bool HideSelection
		{
			get { return this.hideSelection; }
			set { this.hideSelection = value; this.Invalidate(); }
		}

		/// <summary>The separator of a node's FullPath.</summary>
		public string PathSeparator
		{
			get { return this.pathSeparator; }
			set { this.pathSeparator = value; }
		}

		/// <summary>How far the tree scrolls.</summary>
		public ScrollBounds ScrollBounds
		{
			get { return this.scrollBounds; }
			set { this.scrollBounds = value; this.OnNodesChanged(true); }
		}

		/// <summary>Whether lines connect the nodes (drawn as dotted lines).</summary>
		public bool ShowLines
		{
			get { return this.showLines; }
			set { this.showLines = value; this.DirtyAllElements(); }
		}

		/// <summary>Whether the root nodes have lines and expansion indicators in front of them.</summary>
		public bool ShowRootLines
		{
			get { return this.showRootLines; }
			set { this.showRootLines = value; this.DirtyAllElements(); }
		}

		/// <summary>The look of the tree (plain here).</summary>
		public UltraTreeDisplayStyle DisplayStyle
		{
			get { return this.displayStyle; }
			set { this.displayStyle = value; this.Invalidate(); }
		}

		/// <summary>Whether the active node draws a focus rectangle.</summary>
		public DefaultableBoolean DrawsFocusRect
		{
			get { return this.drawsFocusRect; }
			set { this.drawsFocusRect = value; this.Invalidate(); }
		}

		/// <summary>The colour of the expansion indicators.</summary>
		public Color ExpansionIndicatorColor
		{
			get { return this.expansionIndicatorColor; }
			set { this.expansionIndicatorColor = value; this.Invalidate(); }
		}

		/// <summary>The image of a collapsed node's indicator.</summary>
		public Image ExpansionIndicatorImageCollapsed
		{
			get { return this.expansionIndicatorImageCollapsed; }
			set { this.expansionIndicatorImageCollapsed = value; this.Invalidate(); }
		}

		/// <summary>The image of a collapsed node's indicator under the mouse.</summary>
		public Image ExpansionIndicatorImageCollapsedHotTracked
		{
			get { return this.expansionIndicatorImageCollapsedHotTracked; }
			set { this.expansionIndicatorImageCollapsedHotTracked = value; this.Invalidate(); }
		}

		/// <summary>The image of an expanded node's indicator.</summary>
		public Image ExpansionIndicatorImageExpanded
		{
			get { return this.expansionIndicatorImageExpanded; }
			set { this.expansionIndicatorImageExpanded = value; this.Invalidate(); }
		}

		/// <summary>The image of an expanded node's indicator under the mouse.</summary>
		public Image ExpansionIndicatorImageExpandedHotTracked
		{
			get { return this.expansionIndicatorImageExpandedHotTracked; }
			set { this.expansionIndicatorImageExpandedHotTracked = value; this.Invalidate(); }
		}

		/// <summary>The space around an expansion indicator (-1: default).</summary>
		public int ExpansionIndicatorPadding
		{
			get { return this.expansionIndicatorPadding; }
			set { this.expansionIndicatorPadding = value; this.DirtyAllElements(); }
		}

		/// <summary>The size of an expansion indicator (empty: 9 x 9).</summary>
		public Size ExpansionIndicatorSize
		{
			get { return this.expansionIndicatorSize; }
			set { this.expansionIndicatorSize = value; this.DirtyAllElements(); }
		}

		/// <summary>Whether the expansion indicators are hidden.</summary>
		public DefaultableBoolean HideExpansionIndicators
		{
			get { return this.hideExpansionIndicators; }
			set { this.hideExpansionIndicators = value; this.DirtyAllElements(); }
		}

		/// <summary>The indentation of a level in pixels (-1: default).</summary>
		public int Indent
		{
			get { return this.indent; }
			set { this.indent = value; this.DirtyAllElements(); }
		}

		/// <summary>The indentation of a level in pixels, resolved.</summary>
		[Browsable(false)]
		public int IndentResolved
		{
			get { return this.indent >= 0 ? this.indent : DefaultIndent; }
		}

		/// <summary>The colour of the lines between nodes.</summary>
		public Color NodeConnectorColor
		{
			get { return this.nodeConnectorColor; }
			set { this.nodeConnectorColor = value; this.Invalidate(); }
		}

		/// <summary>The main element.</summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get { return this.UIElement; }
		}

		/// <summary>The nodes shown, top to bottom.</summary>
		internal List<UltraTreeNode> VisibleRows
		{
			get
			{
				if (this.rows == null)
				{
					this.rows = new List<UltraTreeNode>();
					AddVisibleRows(this.nodes, this.rows);
				}

				return this.rows;
			}
		}

		/// <summary>The index of the first row shown.</summary>
		internal int TopIndex
		{
			get { return this.topIndex; }
		}

		/// <summary>The area the rows are drawn in.</summary>
		internal Rectangle NodeArea
		{
			get
			{
				Rectangle client = this.ClientRectangle;

				if (this.scrollBar.Visible)
					client.Width = Math.Max(0, client.Width - this.scrollBar.Width);

				return client;
			}
		}

		#endregion // Properties

		#region Methods

		/// <summary>Stops repainting until EndUpdate.</summary>
		public void BeginUpdate()
		{
			this.updateCount++;
		}

		/// <summary>Repaints the changes made since BeginUpdate.</summary>
		public void EndUpdate()
		{
			if (this.updateCount > 0)
				this.updateCount--;

			if (this.updateCount == 0)
				this.OnNodesChanged(true);
		}

		/// <summary>Removes every node.</summary>
		public void ResetNodes()
		{
			this.nodes.Clear();
			this.topIndex = 0;
		}

		/// <summary>Collapses every node (each raising BeforeCollapse, which can keep it open).</summary>
		public void CollapseAll()
		{
			foreach (UltraTreeNode node in this.nodes.ToArray())
				node.CollapseAll();
		}

		/// <summary>The node whose row is under the point (client coordinates), or null.</summary>
		public UltraTreeNode GetNodeFromPoint(Point point)
		{
			Rectangle area = this.NodeArea;
			if (!area.Contains(point))
				return null;

			List<UltraTreeNode> visibleRows = this.VisibleRows;
			int y = area.Top;

			for (int i = this.topIndex; i < visibleRows.Count && y < area.Bottom; i++)
			{
				int height = this.GetItemHeight(visibleRows[i]);

				if (point.Y >= y && point.Y < y + height)
					return visibleRows[i];

				y += height;
			}

			return null;
		}

		void ISupportInitialize.BeginInit()
		{
			this.BeginUpdate();
		}

		void ISupportInitialize.EndInit()
		{
			this.EndUpdate();
		}

		#endregion // Methods

		#region Resolution

		internal int GetItemHeight(UltraTreeNode node)
		{
			int height = -1;

			if (node.HasOverride)
				height = node.Override.ItemHeight;

			if (height <= 0 && node.ParentNodesCollection != null && node.ParentNodesCollection.HasOverride)
				height = node.ParentNodesCollection.Override.ItemHeight;

			if (height <= 0 && this.treeOverride != null)
				height = this.treeOverride.ItemHeight;

			if (height <= 0)
				height = Math.Max(16, this.Font.Height + 4);

			return height;
		}

		internal SelectType GetSelectionType(UltraTreeNode node)
		{
			SelectType type = SelectType.Default;

			if (node.HasOverride)
				type = node.Override.SelectionType;

			if (type == SelectType.Default && node.ParentNodesCollection != null && node.ParentNodesCollection.HasOverride)
				type = node.ParentNodesCollection.Override.SelectionType;

			if (type == SelectType.Default && this.treeOverride != null)
				type = this.treeOverride.SelectionType;

			return type == SelectType.Default ? SelectType.Single : type;
		}

		internal NodeStyle GetNodeStyle(UltraTreeNode node)
		{
			NodeStyle style = NodeStyle.Default;

			if (node.HasOverride)
				style = node.Override.NodeStyle;

			if (style == NodeStyle.Default && node.ParentNodesCollection != null && node.ParentNodesCollection.HasOverride)
				style = node.ParentNodesCollection.Override.NodeStyle;

			if (style == NodeStyle.Default && this.treeOverride != null)
				style = this.treeOverride.NodeStyle;

			return style == NodeStyle.Default ? NodeStyle.Standard : style;
		}

		internal UIElementBorderStyle GetBorderStyle(UltraTreeNode node)
		{
			UIElementBorderStyle style = UIElementBorderStyle.Default;

			if (node.HasOverride)
				style = node.Override.BorderStyleNode;

			if (style == UIElementBorderStyle.Default && node.ParentNodesCollection != null && node.ParentNodesCollection.HasOverride)
				style = node.ParentNodesCollection.Override.BorderStyleNode;

			if (style == UIElementBorderStyle.Default && this.treeOverride != null)
				style = this.treeOverride.BorderStyleNode;

			return style == UIElementBorderStyle.Default ? UIElementBorderStyle.None : style;
		}

		internal bool ShowsExpansionIndicator(UltraTreeNode node)
		{
			if (this.hideExpansionIndicators == DefaultableBoolean.True)
				return false;

			if (node.Parent == null && !this.showRootLines)
				return false;

			ShowExpansionIndicator show = ShowExpansionIndicator.Default;

			if (node.HasOverride)
				show = node.Override.ShowExpansionIndicator;

			if (show == ShowExpansionIndicator.Default && node.ParentNodesCollection != null && node.ParentNodesCollection.HasOverride)
				show = node.ParentNodesCollection.Override.ShowExpansionIndicator;

			if (show == ShowExpansionIndicator.Default && this.treeOverride != null)
				show = this.treeOverride.ShowExpansionIndicator;

			switch (show)
			{
				case ShowExpansionIndicator.Always:
					return true;
				case ShowExpansionIndicator.Never:
					return false;
				case ShowExpansionIndicator.CheckOnExpand:
					return node.HasNodes;
				default:
					return node.HasVisibleNodes;
			}
		}

		/// <summary>
		/// Resolves a node's appearance: node override, its collection's override, the tree's override,
		/// the tree's appearance, then the selection colours.
		/// </summary>
		internal void ResolveNodeAppearance(UltraTreeNode node, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool includeHighlight)
		{
			if (includeHighlight && this.IsNodeHighlighted(node))
			{
				if ((requestedProps & AppearancePropFlags.BackColor) != 0)
				{
					appearance.BackColor = this.Focused ? SystemColors.Highlight : SystemColors.ControlLight;
					requestedProps &= ~AppearancePropFlags.BackColor;
				}

				if ((requestedProps & AppearancePropFlags.ForeColor) != 0)
				{
					appearance.ForeColor = this.Focused ? SystemColors.HighlightText : SystemColors.ControlText;
					requestedProps &= ~AppearancePropFlags.ForeColor;
				}
			}

			if (node.HasOverride && node.Override.HasNodeAppearance)
				node.Override.NodeAppearance.MergeData(ref appearance, ref requestedProps);

			for (TreeNodesCollection collection = node.ParentNodesCollection; collection != null; collection = collection.ParentNode != null ? collection.ParentNode.ParentNodesCollection : null)
			{
				if (collection.HasOverride && collection.Override.HasNodeAppearance)
					collection.Override.NodeAppearance.MergeData(ref appearance, ref requestedProps);
			}

			if (this.treeOverride != null && this.treeOverride.HasNodeAppearance)
				this.treeOverride.NodeAppearance.MergeData(ref appearance, ref requestedProps);

			if (this.appearance != null)
				this.appearance.MergeData(ref appearance, ref requestedProps);
		}

		internal bool IsNodeHighlighted(UltraTreeNode node)
		{
			return node.Selected && (this.Focused || !this.hideSelection);
		}

		#endregion // Resolution

		#region Node changes

		internal void OnNodesChanged(bool layout)
		{
			if (layout)
				this.rows = null;

			if (this.updateCount > 0 || this.IsDisposed)
				return;

			if (layout)
				this.UpdateScrollBar();

			this.UIElement.DirtyChildElements(false);
			this.Invalidate();
		}

		internal void OnNodeRemoving(UltraTreeNode node)
		{
			bool selectionChanged = false;

			foreach (UltraTreeNode removed in EnumerateSelfAndDescendants(node))
			{
				if (this.selectedNodes.RemoveInternal(removed))
					selectionChanged = true;

				removed.selected = false;

				if (this.activeNode == removed)
					this.activeNode = null;
			}

			if (selectionChanged)
				this.InvalidateElements();
		}

		internal void SetNodeSelected(UltraTreeNode node, bool value)
		{
			if (value)
			{
				if (!node.IsSelectable || this.GetSelectionType(node) == SelectType.None)
					return;

				if (this.selectedNodes.Count == 1 && this.selectedNodes[0] == node)
					return;

				foreach (UltraTreeNode selected in this.selectedNodes)
					selected.selected = false;

				this.selectedNodes.ClearInternal();
				this.selectedNodes.AddInternal(node);
				node.selected = true;
			}
			else
			{
				if (!this.selectedNodes.RemoveInternal(node))
					return;

				node.selected = false;
			}

			this.InvalidateElements();

			if (this.eventManager.IsEnabled(TreeEventIds.AfterSelect))
			{
				AfterNodeSelectEventHandler handler = this.AfterSelect;
				if (handler != null)
					handler(this, new SelectEventArgs(new SelectedNodesCollection(this.selectedNodes)));
			}
		}

		internal bool FireBeforeCheck(UltraTreeNode node, ref CheckState newValue)
		{
			if (!this.eventManager.IsEnabled(TreeEventIds.BeforeCheck))
				return true;

			BeforeCheckEventHandler handler = this.BeforeCheck;
			if (handler == null)
				return true;

			BeforeCheckEventArgs e = new BeforeCheckEventArgs(node, newValue);
			handler(this, e);
			newValue = e.NewValue;
			return !e.Cancel;
		}

		internal void FireAfterCheck(UltraTreeNode node)
		{
			if (!this.eventManager.IsEnabled(TreeEventIds.AfterCheck))
				return;

			AfterNodeChangedEventHandler handler = this.AfterCheck;
			if (handler != null)
				handler(this, new NodeEventArgs(node));
		}

		internal bool FireBeforeExpandedChange(UltraTreeNode node, bool expanding)
		{
			BeforeNodeChangedEventHandler handler = expanding ? this.BeforeExpand : this.BeforeCollapse;

			if (handler == null || !this.eventManager.IsEnabled(expanding ? TreeEventIds.BeforeExpand : TreeEventIds.BeforeCollapse))
				return true;

			CancelableNodeEventArgs e = new CancelableNodeEventArgs(node);
			handler(this, e);
			return !e.Cancel;
		}

		internal void FireAfterExpandedChange(UltraTreeNode node, bool expanded)
		{
			AfterNodeChangedEventHandler handler = expanded ? this.AfterExpand : this.AfterCollapse;

			if (handler != null && this.eventManager.IsEnabled(expanded ? TreeEventIds.AfterExpand : TreeEventIds.AfterCollapse))
				handler(this, new NodeEventArgs(node));
		}

		/// <summary>
		/// Raises SelectionDragStart.
		/// </summary>
		protected virtual void OnSelectionDragStart(EventArgs e)
		{
			if (!this.eventManager.IsEnabled(TreeEventIds.SelectionDragStart))
				return;

			EventHandler handler = this.SelectionDragStart;
			if (handler != null)
				handler(this, e);
		}

		private void OnTreeOverrideChanged(object sender, EventArgs e)
		{
			this.nodes.SortAll();
			this.OnNodesChanged(true);
		}

		private void InvalidateElements()
		{
			if (this.updateCount > 0 || this.IsDisposed)
				return;

			this.UIElement.DirtyChildElements(false);
			this.Invalidate();
		}

		private static void AddVisibleRows(TreeNodesCollection collection, List<UltraTreeNode> rows)
		{
			foreach (UltraTreeNode node in collection)
			{
				if (!node.Visible)
					continue;

				rows.Add(node);

				if (node.Expanded && node.HasNodes)
					AddVisibleRows(node.Nodes, rows);
			}
		}

		private static IEnumerable<UltraTreeNode> EnumerateSelfAndDescendants(UltraTreeNode node)
		{
			yield return node;

			if (node.HasNodes)
			{
				foreach (UltraTreeNode child in node.Nodes)
				{
					foreach (UltraTreeNode descendant in EnumerateSelfAndDescendants(child))
						yield return descendant;
				}
			}
		}

		private IEnumerable<UltraTreeNode> EnumerateAllNodes()
		{
			foreach (UltraTreeNode node in this.nodes)
			{
				foreach (UltraTreeNode descendant in EnumerateSelfAndDescendants(node))
					yield return descendant;
			}
		}

		internal UltraTreeNode GetAdjacentVisibleNode(UltraTreeNode node, bool next)
		{
			List<UltraTreeNode> visibleRows = this.VisibleRows;
			HashSet<UltraTreeNode> shown = new HashSet<UltraTreeNode>(visibleRows);
			List<UltraTreeNode> all = new List<UltraTreeNode>(this.EnumerateAllNodes());
			int index = all.IndexOf(node);

			if (index < 0)
				return null;

			if (next)
			{
				for (int i = index + 1; i < all.Count; i++)
				{
					if (shown.Contains(all[i]))
						return all[i];
				}
			}
			else
			{
				for (int i = index - 1; i >= 0; i--)
				{
					if (shown.Contains(all[i]))
						return all[i];
				}
			}

			return null;
		}

		#endregion // Node changes

		#region Scrolling

		internal void ScrollIntoView(UltraTreeNode node)
		{
			List<UltraTreeNode> visibleRows = this.VisibleRows;
			int index = visibleRows.IndexOf(node);

			if (index < 0)
				return;

			if (index < this.topIndex)
			{
				this.SetTopIndex(index);
				return;
			}

			int areaHeight = this.NodeArea.Height;
			int height = 0;

			for (int i = this.topIndex; i <= index; i++)
				height += this.GetItemHeight(visibleRows[i]);

			int newTop = this.topIndex;
			while (height > areaHeight && newTop < index)
			{
				height -= this.GetItemHeight(visibleRows[newTop]);
				newTop++;
			}

			this.SetTopIndex(newTop);
		}

		internal void SetTopIndex(int index)
		{
			int max = this.GetMaxTopIndex();
			index = Math.Max(0, Math.Min(index, max));

			if (index == this.topIndex)
				return;

			this.topIndex = index;
			this.SyncScrollBarValue();
			this.InvalidateElements();
		}

		private int GetMaxTopIndex()
		{
			List<UltraTreeNode> visibleRows = this.VisibleRows;

			if (visibleRows.Count == 0)
				return 0;

			if (this.scrollBounds == ScrollBounds.ScrollToLastItem)
				return visibleRows.Count - 1;

			int areaHeight = this.NodeArea.Height;
			int height = 0;
			int index = visibleRows.Count;

			while (index > 0 && height + this.GetItemHeight(visibleRows[index - 1]) <= areaHeight)
			{
				index--;
				height += this.GetItemHeight(visibleRows[index]);
			}

			return Math.Min(index, visibleRows.Count - 1);
		}

		private int GetTotalHeight()
		{
			int height = 0;

			foreach (UltraTreeNode node in this.VisibleRows)
				height += this.GetItemHeight(node);

			return height;
		}

		private void UpdateScrollBar()
		{
			if (this.adjustingScrollBar)
				return;

			this.adjustingScrollBar = true;

			try
			{
				List<UltraTreeNode> visibleRows = this.VisibleRows;
				bool needed = this.GetTotalHeight() > this.ClientRectangle.Height && visibleRows.Count > 1;

				if (this.scrollBar.Visible != needed)
					this.scrollBar.Visible = needed;

				if (!needed)
				{
					this.topIndex = 0;
					return;
				}

				int max = this.GetMaxTopIndex();
				this.topIndex = Math.Min(this.topIndex, max);

				int fitting = Math.Max(1, this.NodeArea.Height / Math.Max(1, this.GetItemHeight(visibleRows[0])));
				this.scrollBar.Minimum = 0;
				this.scrollBar.LargeChange = fitting;
				this.scrollBar.SmallChange = 1;
				this.scrollBar.Maximum = max + fitting - 1;
				this.scrollBar.Value = this.topIndex;
			}
			finally
			{
				this.adjustingScrollBar = false;
			}
		}

		private void SyncScrollBarValue()
		{
			if (!this.scrollBar.Visible || this.adjustingScrollBar)
				return;

			this.adjustingScrollBar = true;

			try
			{
				this.scrollBar.Value = Math.Max(this.scrollBar.Minimum, Math.Min(this.topIndex, this.scrollBar.Maximum));
			}
			finally
			{
				this.adjustingScrollBar = false;
			}
		}

		private void OnScrollBarValueChanged(object sender, EventArgs e)
		{
			if (this.adjustingScrollBar)
				return;

			this.SetTopIndex(this.scrollBar.Value);
		}

		#endregion // Scrolling

		#region Elements

		internal UIElement GetNodeUIElement(UltraTreeNode node)
		{
			if (this.updateCount > 0 && this.rows == null)
				return null;

			UltraTreeUIElement main = this.UIElement;
			main.VerifyChildElements(true);

			return main.GetDescendant(typeof(TreeNodeUIElement), node) as TreeNodeUIElement;
		}

		internal void OnNodeMouseDown(UltraTreeNode node, MouseEventArgs e)
		{
			if (this.CanFocus && !this.Focused)
				this.Focus();

			this.ActiveNode = node;

			if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
				node.Selected = true;

			if (e.Button == MouseButtons.Left && node.Selected && this.GetSelectionType(node) == SelectType.SingleAutoDrag)
			{
				this.dragArmed = true;
				this.dragStartPoint = e.Location;
			}
		}

		internal void ToggleCheck(UltraTreeNode node)
		{
			node.CheckedState = node.CheckedState == CheckState.Unchecked ? CheckState.Checked : CheckState.Unchecked;
		}

		#endregion // Elements

		#region Control overrides

		/// <summary>Starts the selection drag once the mouse moved far enough with the button down.</summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			if (!this.dragArmed)
				return;

			if ((e.Button & MouseButtons.Left) == 0)
			{
				this.dragArmed = false;
				return;
			}

			Size dragSize = SystemInformation.DragSize;
			Rectangle dragRect = new Rectangle(this.dragStartPoint.X - dragSize.Width / 2, this.dragStartPoint.Y - dragSize.Height / 2, dragSize.Width, dragSize.Height);

			if (!dragRect.Contains(e.Location))
			{
				this.dragArmed = false;

				if (this.selectedNodes.Count > 0)
					this.OnSelectionDragStart(EventArgs.Empty);
			}
		}

		/// <summary>Ends a drag that did not start.</summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			this.dragArmed = false;
			base.OnMouseUp(e);
		}

		/// <summary>Scrolls three rows per notch.</summary>
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);

			if (this.scrollBar.Visible)
				this.SetTopIndex(this.topIndex - Math.Sign(e.Delta) * 3);
		}

		/// <summary>Lays the rows out again.</summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			this.UpdateScrollBar();
		}

		/// <summary>Arrow keys move the active node.</summary>
		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
				case Keys.Home:
				case Keys.End:
				case Keys.PageUp:
				case Keys.PageDown:
					return true;
			}

			return base.IsInputKey(keyData);
		}

		/// <summary>
		/// Raises KeyDown, then (unless handled) moves the active node, expands / collapses or toggles the check box.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);

			if (e.Handled || e.Control || e.Alt)
				return;

			List<UltraTreeNode> visibleRows = this.VisibleRows;
			if (visibleRows.Count == 0)
				return;

			UltraTreeNode node = this.activeNode;
			int index = node != null ? visibleRows.IndexOf(node) : -1;
			UltraTreeNode target = null;

			switch (e.KeyCode)
			{
				case Keys.Up:
					target = index > 0 ? visibleRows[index - 1] : visibleRows[0];
					break;
				case Keys.Down:
					target = index < visibleRows.Count - 1 ? visibleRows[index + 1] : visibleRows[visibleRows.Count - 1];
					break;
				case Keys.Home:
					target = visibleRows[0];
					break;
				case Keys.End:
					target = visibleRows[visibleRows.Count - 1];
					break;
				case Keys.PageUp:
					target = visibleRows[Math.Max(0, index - Math.Max(1, this.scrollBar.LargeChange))];
					break;
				case Keys.PageDown:
					target = visibleRows[Math.Min(visibleRows.Count - 1, index + Math.Max(1, this.scrollBar.LargeChange))];
					break;
				case Keys.Left:
				case Keys.Subtract:
					if (node == null)
						return;

					if (node.Expanded && node.HasNodes)
						node.Expanded = false;
					else if (e.KeyCode == Keys.Left)
						target = node.Parent;
					break;
				case Keys.Right:
				case Keys.Add:
					if (node == null)
						return;

					if (!node.Expanded && node.HasNodes)
						node.Expanded = true;
					else if (e.KeyCode == Keys.Right && node.HasVisibleNodes)
						target = this.GetAdjacentVisibleNode(node, true);
					break;
				case Keys.Space:
					if (node != null && this.GetNodeStyle(node) != NodeStyle.Standard)
					{
						this.ToggleCheck(node);
						e.Handled = true;
					}
					return;
				default:
					return;
			}

			if (target != null)
			{
				this.ActiveNode = target;
				target.Selected = true;
				target.BringIntoView();
				e.Handled = true;
			}
		}

		/// <summary>Disposes the nodes and the main element.</summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				foreach (UltraTreeNode node in this.nodes.ToArray())
					node.Dispose();

				if (this.uiElement != null)
				{
					this.uiElement.Dispose();
					this.uiElement = null;
				}
			}

			base.Dispose(disposing);
		}

		#endregion // Control overrides
	}
}
