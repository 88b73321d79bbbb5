// Stand-in for the vendor's tree UI elements, written from the callers in src/. Not the vendor's code.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
	#region UltraTreeUIElement

	public class UltraTreeUIElement : ControlUIElementBase
	{
		private readonly UltraTree tree;

		public UltraTreeUIElement(UltraTree tree) : base(tree, tree)
		{
			this.tree = tree;
		}

		protected override void PositionChildElements()
		{
			NodeClientAreaUIElement area = UIElement.ExtractExistingElement(this.ChildElements, typeof(NodeClientAreaUIElement), true) as NodeClientAreaUIElement;

			if (area == null)
				area = new NodeClientAreaUIElement(this);

			this.ChildElements.Clear();
			area.Rect = this.tree.NodeArea;
			area.DirtyChildElements(false);
			this.ChildElements.Add(area);
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.tree.Appearance.MergeData(ref appearance, ref requestedProps);
			base.InitAppearance(ref appearance, ref requestedProps);
		}
	}

	#endregion // UltraTreeUIElement

	#region NodeClientAreaUIElement

	public class NodeClientAreaUIElement : UIElement
	{
		public NodeClientAreaUIElement(UIElement parent) : base(parent)
		{
		}

		public UltraTree Tree
		{
			get { return this.Control as UltraTree; }
		}

		protected override void PositionChildElements()
		{
			UltraTree tree = this.Tree;
			UIElementsCollection oldElements = this.childElementsCollection;
			this.childElementsCollection = null;

			if (tree != null)
			{
				List<UltraTreeNode> rows = tree.VisibleRows;
				Rectangle area = this.Rect;
				int y = area.Top;

				for (int i = tree.TopIndex; i < rows.Count && y < area.Bottom; i++)
				{
					UltraTreeNode node = rows[i];
					int height = tree.GetItemHeight(node);

					TreeNodeUIElement element = UIElement.ExtractExistingElement(oldElements, typeof(TreeNodeUIElement), node, true) as TreeNodeUIElement;
					if (element == null)
						element = new TreeNodeUIElement(this, node);

					element.Rect = new Rectangle(area.Left, y, area.Width, height);
					element.DirtyChildElements(false);
					this.ChildElements.Add(element);

					y += height;
				}
			}

			if (oldElements != null)
			{
				foreach (UIElement old in oldElements)
					old.Dispose();
			}
		}


	}

	#endregion // NodeClientAreaUIElement

	#region TreeNodeUIElement

	public class TreeNodeUIElement : UIElement
	{
		private const int CheckBoxWidth = 18;
		private readonly UltraTreeNode node;

		public TreeNodeUIElement(UIElement parent, UltraTreeNode node) : base(parent)
		{
			this.node = node;
			this.PrimaryContext = node;
		}

		public UltraTreeNode Node
		{
			get { return this.node; }
		}

		public UltraTree Tree
		{
			get { return this.Control as UltraTree; }
		}

		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				UltraTree tree = this.Tree;
				return tree != null ? tree.GetBorderStyle(this.node) : UIElementBorderStyle.None;
			}
			set { base.BorderStyle = value; }
		}

		protected override bool DrawsFocusRect
		{
			get
			{
				UltraTree tree = this.Tree;
				return tree != null && tree.ActiveNode == this.node && tree.DrawsFocusRect != DefaultableBoolean.False;
			}
		}

		protected override void PositionChildElements()
		{
			this.ChildElements.Clear();

			UltraTree tree = this.Tree;
			if (tree == null)
				return;

			Rectangle rect = this.RectInsideBorders;
			int indent = tree.IndentResolved;
			int levels = this.node.Level + (tree.ShowRootLines ? 1 : 0);
			int preWidth = levels * indent;

			PreNodeAreaUIElement preNodeArea = new PreNodeAreaUIElement(this);
			preNodeArea.Rect = new Rectangle(rect.Left, rect.Top, Math.Min(preWidth, rect.Width), rect.Height);
			this.ChildElements.Add(preNodeArea);

			int x = rect.Left + preWidth;

			if (tree.GetNodeStyle(this.node) != NodeStyle.Standard)
			{
				NodeCheckBoxUIElement checkBox = new NodeCheckBoxUIElement(this, this.node);
				checkBox.Rect = new Rectangle(x, rect.Top, CheckBoxWidth, rect.Height);
				this.ChildElements.Add(checkBox);
				x += CheckBoxWidth;
			}

			int textWidth = Math.Min(this.node.TextWidth + 6, Math.Max(0, rect.Right - x));
			if (tree.FullRowSelect)
				textWidth = Math.Max(0, rect.Right - x);

			NodeTextUIElement text = new NodeTextUIElement(this, this.node);
			text.Rect = new Rectangle(x, rect.Top, textWidth, rect.Height);
			this.ChildElements.Add(text);
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraTree tree = this.Tree;

			if (tree != null)
				tree.ResolveNodeAppearance(this.node, ref appearance, ref requestedProps, tree.FullRowSelect);
		}

		protected override void DrawFocus(ref UIElementDrawParams drawParams)
		{
			UltraTree tree = this.Tree;
			NodeTextUIElement text = UIElement.ExtractExistingElement(this.ChildElements, typeof(NodeTextUIElement), false) as NodeTextUIElement;

			if (text != null && tree != null && !tree.FullRowSelect)
				drawParams.DrawFocusRectangle(text.Rect);
			else
				drawParams.DrawFocusRectangle(Rectangle.Inflate(this.RectInsideBorders, -1, -1));
		}

		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			UltraTree tree = this.Tree;

			if (tree == null || !this.node.Enabled)
				return false;

			tree.OnNodeMouseDown(this.node, e);
			return true;
		}

		protected override bool OnDoubleClick(bool adjustableArea)
		{
			if (!this.node.HasNodes)
				return false;

			this.node.Expanded = !this.node.Expanded;
			return true;
		}
	}

	#endregion // TreeNodeUIElement

	#region PreNodeAreaUIElement

	public class PreNodeAreaUIElement : UIElement
	{
		public PreNodeAreaUIElement(UIElement parent) : base(parent)
		{
		}

		protected override void PositionChildElements()
		{
			this.ChildElements.Clear();

			UltraTreeNode node = this.GetContext(typeof(UltraTreeNode), true) as UltraTreeNode;
			UltraTree tree = this.Control as UltraTree;
			Rectangle rect = this.Rect;

			if (node == null || tree == null || rect.Width <= 0 || !tree.ShowsExpansionIndicator(node))
				return;

			int column = Math.Min(rect.Width, tree.IndentResolved);
			Size size = tree.ExpansionIndicatorSize.IsEmpty ? new Size(9, 9) : tree.ExpansionIndicatorSize;
			ExpansionIndicatorUIElement indicator = new ExpansionIndicatorUIElement(this, node);
			indicator.Rect = new Rectangle(rect.Right - column + (column - size.Width) / 2, rect.Top + (rect.Height - size.Height) / 2, size.Width, size.Height);
			this.ChildElements.Add(indicator);
		}


	}

	#endregion // PreNodeAreaUIElement

	#region ExpansionIndicatorUIElement

	public class ExpansionIndicatorUIElement : UIElement
	{
		private readonly UltraTreeNode node;
		private bool hot;

		public ExpansionIndicatorUIElement(UIElement parent, UltraTreeNode node) : base(parent)
		{
			this.node = node;
			this.PrimaryContext = node;
		}

		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			if (e.Button != MouseButtons.Left)
				return false;

			this.node.Expanded = !this.node.Expanded;
			return true;
		}

		protected override void OnMouseEnter()
		{
			this.hot = true;
			this.Invalidate();
		}

		protected override void OnMouseLeave()
		{
			this.hot = false;
			this.Invalidate();
		}


		protected override void DrawImage(ref UIElementDrawParams drawParams)
		{
			Graphics graphics = drawParams.Graphics;
			UltraTree tree = this.Control as UltraTree;

			if (graphics == null || tree == null)
				return;

			Image image = this.node.Expanded
				? (this.hot && tree.ExpansionIndicatorImageExpandedHotTracked != null ? tree.ExpansionIndicatorImageExpandedHotTracked : tree.ExpansionIndicatorImageExpanded)
				: (this.hot && tree.ExpansionIndicatorImageCollapsedHotTracked != null ? tree.ExpansionIndicatorImageCollapsedHotTracked : tree.ExpansionIndicatorImageCollapsed);

			if (image != null)
			{
				drawParams.DrawImage(image, this.Rect, true);
				return;
			}

			Rectangle box = this.Rect;
			box.Width -= 1;
			box.Height -= 1;
			Color color = tree.ExpansionIndicatorColor.IsEmpty ? SystemColors.ControlDarkDark : tree.ExpansionIndicatorColor;
			Pen pen = drawParams.GetPen(DrawCache.PenType.Solid, color);

			graphics.FillRectangle(SystemBrushes.Window, box);
			graphics.DrawRectangle(pen, box);

			int midY = box.Top + box.Height / 2;
			int midX = box.Left + box.Width / 2;
			graphics.DrawLine(pen, box.Left + 2, midY, box.Right - 2, midY);

			if (!this.node.Expanded)
				graphics.DrawLine(pen, midX, box.Top + 2, midX, box.Bottom - 2);
		}

	}

	#endregion // ExpansionIndicatorUIElement

	#region NodeCheckBoxUIElement

	public class NodeCheckBoxUIElement : CheckIndicatorUIElement
	{
		private readonly UltraTreeNode node;

		public NodeCheckBoxUIElement(UIElement parent, UltraTreeNode node) : base(parent)
		{
			this.node = node;
			this.PrimaryContext = node;
			this.CheckState = node.CheckedState;
		}

		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			UltraTree tree = this.Control as UltraTree;

			if (tree == null || e.Button != MouseButtons.Left || !this.node.Enabled)
				return false;

			if (tree.CanFocus && !tree.Focused)
				tree.Focus();

			tree.ActiveNode = this.node;
			tree.ToggleCheck(this.node);
			return true;
		}



		protected override void DrawImage(ref UIElementDrawParams drawParams)
		{
			if (this.CheckState != this.node.CheckedState)
				this.CheckState = this.node.CheckedState;

			base.DrawImage(ref drawParams);
		}
	}

	#endregion // NodeCheckBoxUIElement

	#region NodeTextUIElement

	public class NodeTextUIElement : TextUIElement
	{
		private readonly UltraTreeNode node;

		public NodeTextUIElement(UIElement parent, UltraTreeNode node) : base(parent, node.Text)
		{
			this.node = node;
			this.PrimaryContext = node;
			this.TextVAlign = VAlign.Middle;
			this.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
		}

		public UltraTreeNode Node
		{
			get { return this.node; }
		}

		public override bool Enabled
		{
			get { return this.node.Enabled && base.Enabled; }
			set { base.Enabled = value; }
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraTree tree = this.Control as UltraTree;

			if (tree != null)
				tree.ResolveNodeAppearance(this.node, ref appearance, ref requestedProps, true);
		}

		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			UltraTree tree = this.Control as UltraTree;

			if (tree == null || tree.FullRowSelect || !tree.IsNodeHighlighted(this.node))
				return;

			AppearanceData appearance = drawParams.AppearanceData;
			drawParams.DrawBackColor(ref appearance, this.Rect, drawParams.InvalidRect, this.Enabled);
		}

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			if (this.Text != this.node.Text)
				this.Text = this.node.Text;

			base.DrawForeground(ref drawParams);
		}
	}

	#endregion // NodeTextUIElement
}
