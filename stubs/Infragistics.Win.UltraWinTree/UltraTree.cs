// Stand-in for the vendor's tree control, written from the callers in src/. Not the vendor's code.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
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

		private int indent = -1;

		#endregion // Members

		#region Constructor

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

		public event BeforeCheckEventHandler BeforeCheck;

		public event AfterNodeChangedEventHandler AfterCheck;

		public event AfterNodeSelectEventHandler AfterSelect;

		public event AfterNodeChangedEventHandler AfterActivate;

		public event BeforeNodeChangedEventHandler BeforeExpand;

		public event AfterNodeChangedEventHandler AfterExpand;

		public event BeforeNodeChangedEventHandler BeforeCollapse;

		public event AfterNodeChangedEventHandler AfterCollapse;

		public event EventHandler SelectionDragStart;

		#endregion // Events

		#region Properties

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TreeNodesCollection Nodes
		{
			get { return this.nodes; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SelectedNodesCollection SelectedNodes
		{
			get { return this.selectedNodes; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TreeEventManager EventManager
		{
			get { return this.eventManager; }
		}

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

		public bool FullRowSelect { get; set; }

		public bool HideSelection { get; set; } = true;

		public string PathSeparator { get; set; } = "\\";

		public ScrollBounds ScrollBounds { get; set; }

		public bool ShowLines { get; set; } = true;

		public bool ShowRootLines { get; set; } = true;

		public UltraTreeDisplayStyle DisplayStyle { get; set; }

		public DefaultableBoolean DrawsFocusRect { get; set; }

		public Color ExpansionIndicatorColor { get; set; }

		public Image ExpansionIndicatorImageCollapsed { get; set; }

		public Image ExpansionIndicatorImageCollapsedHotTracked { get; set; }

		public Image ExpansionIndicatorImageExpanded { get; set; }

		public Image ExpansionIndicatorImageExpandedHotTracked { get; set; }

		public int ExpansionIndicatorPadding { get; set; } = -1;

		public Size ExpansionIndicatorSize { get; set; }

		public DefaultableBoolean HideExpansionIndicators { get; set; }

		public int Indent
		{
			get { return this.indent; }
			set { this.indent = value; this.DirtyAllElements(); }
		}

		public Color NodeConnectorColor { get; set; }

		[Browsable(false)]
		public int IndentResolved
		{
			get { return this.indent >= 0 ? this.indent : DefaultIndent; }
		}

		protected override ControlUIElementBase ControlUIElement
		{
			get { return this.UIElement; }
		}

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

		internal int TopIndex
		{
			get { return this.topIndex; }
		}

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

		public void BeginUpdate()
		{
			this.updateCount++;
		}

		public void EndUpdate()
		{
			if (this.updateCount > 0)
				this.updateCount--;

			if (this.updateCount == 0)
				this.OnNodesChanged(true);
		}

		public void ResetNodes()
		{
			this.nodes.Clear();
			this.topIndex = 0;
		}

		public void CollapseAll()
		{
			foreach (UltraTreeNode node in this.nodes.ToArray())
				node.CollapseAll();
		}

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

		private T Resolve<T>(UltraTreeNode node, Func<Override, T> get, Func<T, bool> isSet, T fallback)
		{
			if (node.HasOverride && isSet(get(node.Override)))
				return get(node.Override);

			TreeNodesCollection collection = node.ParentNodesCollection;
			if (collection != null && collection.HasOverride && isSet(get(collection.Override)))
				return get(collection.Override);

			if (this.treeOverride != null && isSet(get(this.treeOverride)))
				return get(this.treeOverride);

			return fallback;
		}

		internal int GetItemHeight(UltraTreeNode node)
		{
			return this.Resolve(node, o => o.ItemHeight, h => h > 0, Math.Max(16, this.Font.Height + 4));
		}

		internal SelectType GetSelectionType(UltraTreeNode node)
		{
			return this.Resolve(node, o => o.SelectionType, t => t != SelectType.Default, SelectType.Single);
		}

		internal NodeStyle GetNodeStyle(UltraTreeNode node)
		{
			return this.Resolve(node, o => o.NodeStyle, t => t != NodeStyle.Default, NodeStyle.Standard);
		}

		internal UIElementBorderStyle GetBorderStyle(UltraTreeNode node)
		{
			return this.Resolve(node, o => o.BorderStyleNode, t => t != UIElementBorderStyle.Default, UIElementBorderStyle.None);
		}

		internal bool ShowsExpansionIndicator(UltraTreeNode node)
		{
			if (this.HideExpansionIndicators == DefaultableBoolean.True)
				return false;

			if (node.Parent == null && !this.ShowRootLines)
				return false;

			ShowExpansionIndicator show = this.Resolve(node, o => o.ShowExpansionIndicator, t => t != ShowExpansionIndicator.Default, ShowExpansionIndicator.CheckOnDisplay);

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
			return node.Selected && (this.Focused || !this.HideSelection);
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
			index = Math.Max(0, Math.Min(index, this.VisibleRows.Count - 1));

			if (index == this.topIndex)
				return;

			this.topIndex = index;
			this.UpdateScrollBar();
			this.InvalidateElements();
		}

		private void UpdateScrollBar()
		{
			if (this.adjustingScrollBar)
				return;

			this.adjustingScrollBar = true;

			try
			{
				List<UltraTreeNode> visibleRows = this.VisibleRows;
				int height = 0;

				foreach (UltraTreeNode node in visibleRows)
					height += this.GetItemHeight(node);

				this.scrollBar.Visible = height > this.ClientRectangle.Height && visibleRows.Count > 1;
				this.topIndex = this.scrollBar.Visible ? Math.Min(this.topIndex, visibleRows.Count - 1) : 0;

				if (this.scrollBar.Visible)
				{
					int fitting = Math.Max(1, this.NodeArea.Height / Math.Max(1, this.GetItemHeight(visibleRows[0])));
					this.scrollBar.LargeChange = fitting;
					this.scrollBar.Maximum = visibleRows.Count + fitting - 2;
					this.scrollBar.Value = this.topIndex;
				}
			}
			finally
			{
				this.adjustingScrollBar = false;
			}
		}

		private void OnScrollBarValueChanged(object sender, EventArgs e)
		{
			if (!this.adjustingScrollBar)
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

		public new DragDropEffects DoDragDrop(object data, DragDropEffects allowedEffects)
		{
			DataObject dataObject = data as DataObject;

			if (dataObject == null)
			{
				dataObject = new DataObject(data);

				if (data is System.Runtime.Serialization.ISerializable)
					dataObject.SetData(DataFormats.Serializable, data);
			}

			return base.DoDragDrop(dataObject, allowedEffects);
		}

		#region Control overrides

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

		protected override void OnMouseUp(MouseEventArgs e)
		{
			this.dragArmed = false;
			base.OnMouseUp(e);
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);

			if (this.scrollBar.Visible)
				this.SetTopIndex(this.topIndex - Math.Sign(e.Delta) * 3);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			this.UpdateScrollBar();
		}

		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
					return true;
			}

			return base.IsInputKey(keyData);
		}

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
				case Keys.Left:
					if (node == null)
						return;

					if (node.Expanded && node.HasNodes)
						node.Expanded = false;
					else
						target = node.Parent;
					break;
				case Keys.Right:
					if (node == null)
						return;

					if (!node.Expanded && node.HasNodes)
						node.Expanded = true;
					else if (node.HasVisibleNodes)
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
