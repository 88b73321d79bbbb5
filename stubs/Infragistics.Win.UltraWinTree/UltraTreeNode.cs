// Stand-in for the vendor's tree node and node collections, written from the callers in src/. Not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
	[Serializable]
	public class UltraTreeNode : IDisposable, ISerializable
	{
		#region Members

		private string key;
		private string text;
		private object tag;
		private bool visible = true;
		private bool expanded;
		private bool enabled = true;
		internal bool selected;
		private CheckState checkedState = CheckState.Unchecked;
		private TreeNodesCollection nodes;
		internal TreeNodesCollection parentCollection;
		private Override nodeOverride;
		private bool disposed;

		#endregion // Members

		#region Constructors

		public UltraTreeNode()
		{
		}

		public UltraTreeNode(string key)
		{
			this.key = key;
		}

		public UltraTreeNode(string key, string text)
		{
			this.key = key;
			this.text = text;
		}

		#endregion // Constructors

		#region Properties

		public string Key
		{
			get { return this.key; }
			set { this.key = value; }
		}

		public string Text
		{
			get { return this.text == null ? string.Empty : this.text; }
			set
			{
				this.text = value;
				this.NotifyLayoutChanged(false);
			}
		}

		public object Tag
		{
			get { return this.tag; }
			set { this.tag = value; }
		}

		public bool Visible
		{
			get { return this.visible; }
			set
			{
				if (this.visible == value)
					return;

				this.visible = value;
				this.NotifyLayoutChanged(true);
			}
		}

		public bool Enabled
		{
			get { return this.enabled; }
			set
			{
				this.enabled = value;
				this.NotifyLayoutChanged(false);
			}
		}

		public bool Expanded
		{
			get { return this.expanded; }
			set
			{
				if (this.expanded == value)
					return;

				UltraTree tree = this.Control;

				if (tree != null && !tree.FireBeforeExpandedChange(this, value))
					return;

				this.expanded = value;

				if (tree != null)
				{
					tree.OnNodesChanged(true);
					tree.FireAfterExpandedChange(this, value);
				}
			}
		}

		public bool Selected
		{
			get { return this.selected; }
			set
			{
				UltraTree tree = this.Control;

				if (tree == null)
				{
					this.selected = value;
					return;
				}

				tree.SetNodeSelected(this, value);
			}
		}

		public virtual bool IsSelectable
		{
			get { return this.enabled; }
		}

		public CheckState CheckedState
		{
			get { return this.checkedState; }
			set
			{
				if (this.checkedState == value)
					return;

				UltraTree tree = this.Control;

				if (tree != null)
				{
					CheckState newValue = value;

					if (!tree.FireBeforeCheck(this, ref newValue))
						return;

					if (newValue == this.checkedState)
						return;

					this.checkedState = newValue;
					tree.OnNodesChanged(false);
					tree.FireAfterCheck(this);
				}
				else
				{
					this.checkedState = value;
				}
			}
		}

		public TreeNodesCollection Nodes
		{
			get
			{
				if (this.nodes == null)
					this.nodes = new TreeNodesCollection(null, this);

				return this.nodes;
			}
		}

		public bool HasNodes
		{
			get { return this.nodes != null && this.nodes.Count > 0; }
		}

		public bool HasVisibleNodes
		{
			get
			{
				if (this.nodes == null)
					return false;

				foreach (UltraTreeNode node in this.nodes)
				{
					if (node.Visible)
						return true;
				}

				return false;
			}
		}

		public UltraTreeNode Parent
		{
			get { return this.parentCollection == null ? null : this.parentCollection.ParentNode; }
		}

		public TreeNodesCollection ParentNodesCollection
		{
			get { return this.parentCollection; }
		}

		public UltraTree Control
		{
			get { return this.parentCollection == null ? null : this.parentCollection.Control; }
		}

		public int Index
		{
			get { return this.parentCollection == null ? -1 : this.parentCollection.IndexOf(this); }
		}

		public int Level
		{
			get
			{
				int level = 0;
				for (UltraTreeNode parent = this.Parent; parent != null; parent = parent.Parent)
					level++;

				return level;
			}
		}

		public Override Override
		{
			get
			{
				if (this.nodeOverride == null)
				{
					this.nodeOverride = new Override();
					this.nodeOverride.Changed += this.OnOverrideChanged;
				}

				return this.nodeOverride;
			}
		}

		public bool HasOverride
		{
			get { return this.nodeOverride != null; }
		}

		public int TextWidth
		{
			get
			{
				UltraTree tree = this.Control;
				Font font = tree != null ? tree.Font : System.Windows.Forms.Control.DefaultFont;

				return TextRenderer.MeasureText(this.Text, font).Width;
			}
		}

		public UIElement UIElement
		{
			get
			{
				UltraTree tree = this.Control;
				return tree == null ? null : tree.GetNodeUIElement(this);
			}
		}

		public UltraTreeNode PrevVisibleNode
		{
			get
			{
				UltraTree tree = this.Control;
				return tree == null ? null : tree.GetAdjacentVisibleNode(this, false);
			}
		}

		#endregion // Properties

		#region Methods

		public UltraTreeNode GetSibling(NodePosition position)
		{
			TreeNodesCollection collection = this.parentCollection;
			if (collection == null || collection.Count == 0)
				return null;

			int index = collection.IndexOf(this);

			switch (position)
			{
				case NodePosition.First:
					return collection[0];
				case NodePosition.Last:
					return collection[collection.Count - 1];
				case NodePosition.Next:
					return index + 1 < collection.Count ? collection[index + 1] : null;
				case NodePosition.Previous:
					return index > 0 ? collection[index - 1] : null;
			}

			return null;
		}

		public void Remove()
		{
			if (this.parentCollection != null)
				this.parentCollection.Remove(this);
		}

		public void Reposition(TreeNodesCollection nodes, int index)
		{
			if (nodes == null)
				throw new ArgumentNullException("nodes");

			// Within one tree the activation stays with the node; like a removal, the move takes it out of the selection.
			bool sameTree = this.Control != null && this.Control == nodes.Control;
			if (sameTree)
				this.Selected = false;

			if (this.parentCollection != null)
				this.parentCollection.RemoveInternal(this, !sameTree);

			index = Math.Max(0, Math.Min(index, nodes.Count));
			nodes.InsertInternal(index, this);
		}

		public void BringIntoView()
		{
			for (UltraTreeNode parent = this.Parent; parent != null; parent = parent.Parent)
				parent.Expanded = true;

			UltraTree tree = this.Control;
			if (tree != null)
				tree.ScrollIntoView(this);
		}

		public void CollapseAll()
		{
			if (this.nodes != null)
			{
				foreach (UltraTreeNode node in this.nodes.ToArray())
					node.CollapseAll();
			}

			this.Expanded = false;
		}

		public override string ToString()
		{
			return this.Text;
		}

		internal void OnRemovedFromTree()
		{
			this.selected = false;
		}

		private void OnOverrideChanged(object sender, EventArgs e)
		{
			this.NotifyLayoutChanged(true);
		}

		private void NotifyLayoutChanged(bool layout)
		{
			UltraTree tree = this.Control;
			if (tree != null)
				tree.OnNodesChanged(layout);
		}

		#endregion // Methods

		#region Dispose

		public void Dispose()
		{
			if (this.disposed)
				return;

			this.disposed = true;
			this.OnDispose();
		}

		protected virtual void OnDispose()
		{
			if (this.nodes != null)
			{
				foreach (UltraTreeNode node in this.nodes.ToArray())
					node.Dispose();
			}
		}

		#endregion // Dispose

		#region ISerializable

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Key", this.key);
			info.AddValue("Text", this.text);
		}

		#endregion // ISerializable
	}

	public class TreeNodesCollection : IEnumerable<UltraTreeNode>
	{
		#region Members

		private readonly List<UltraTreeNode> list = new List<UltraTreeNode>();
		private readonly UltraTree control;
		private readonly UltraTreeNode parentNode;
		private Override collectionOverride;

		#endregion // Members

		#region Constructor

		internal TreeNodesCollection(UltraTree control, UltraTreeNode parentNode)
		{
			this.control = control;
			this.parentNode = parentNode;
		}

		#endregion // Constructor

		#region Properties

		public UltraTree Control
		{
			get
			{
				if (this.control != null)
					return this.control;

				return this.parentNode == null ? null : this.parentNode.Control;
			}
		}

		public UltraTreeNode ParentNode
		{
			get { return this.parentNode; }
		}

		public int Count
		{
			get { return this.list.Count; }
		}

		public UltraTreeNode this[int index]
		{
			get { return this.list[index]; }
		}

		public UltraTreeNode this[string key]
		{
			get
			{
				foreach (UltraTreeNode node in this.list)
				{
					if (key != null && node.Key == key)
						return node;
				}

				return null;
			}
		}

		public Override Override
		{
			get
			{
				if (this.collectionOverride == null)
				{
					this.collectionOverride = new Override();
					this.collectionOverride.Changed += this.OnOverrideChanged;
				}

				return this.collectionOverride;
			}
		}

		public bool HasOverride
		{
			get { return this.collectionOverride != null; }
		}

		#endregion // Properties

		#region Methods

		public UltraTreeNode Add(string key, string text)
		{
			UltraTreeNode node = new UltraTreeNode(key, text);
			this.Add(node);
			return node;
		}

		public void Add(UltraTreeNode node)
		{
			if (node == null)
				return;

			if (node.parentCollection != null)
				node.parentCollection.RemoveInternal(node, true);

			int index = this.list.Count;
			IComparer comparer;
			if (this.IsSorted(out comparer))
			{
				index = 0;
				while (index < this.list.Count && comparer.Compare(this.list[index], node) <= 0)
					index++;
			}

			this.InsertInternal(index, node);
		}

		public void Insert(int index, UltraTreeNode node)
		{
			if (node == null)
				throw new ArgumentNullException("node");

			if (node.parentCollection != null)
				node.parentCollection.RemoveInternal(node, true);

			if (index < 0 || index > this.list.Count)
				throw new ArgumentOutOfRangeException("index");

			this.InsertInternal(index, node);
			this.Sort();
		}

		public void Remove(UltraTreeNode node)
		{
			if (node != null && node.parentCollection == this)
				this.RemoveInternal(node, true);
		}

		public void Clear()
		{
			UltraTree tree = this.Control;

			foreach (UltraTreeNode node in this.list)
			{
				if (tree != null)
					tree.OnNodeRemoving(node);

				node.parentCollection = null;
				node.OnRemovedFromTree();
			}

			this.list.Clear();

			if (tree != null)
				tree.OnNodesChanged(true);
		}

		public bool Contains(UltraTreeNode node)
		{
			return node != null && this.list.Contains(node);
		}

		public bool Exists(string key)
		{
			return this[key] != null;
		}

		public int IndexOf(UltraTreeNode node)
		{
			return this.list.IndexOf(node);
		}

		public void ResetOverride()
		{
			if (this.collectionOverride != null)
			{
				this.collectionOverride.Changed -= this.OnOverrideChanged;
				this.collectionOverride = null;
			}

			UltraTree tree = this.Control;
			if (tree != null)
				tree.OnNodesChanged(true);
		}

		public void Sort()
		{
			IComparer comparer;
			if (!this.IsSorted(out comparer))
				return;

			// A stable insertion sort: the comparer may look at (and cache into) the nodes.
			for (int i = 1; i < this.list.Count; i++)
			{
				UltraTreeNode node = this.list[i];
				int j = i - 1;
				while (j >= 0 && comparer.Compare(this.list[j], node) > 0)
				{
					this.list[j + 1] = this.list[j];
					j--;
				}

				this.list[j + 1] = node;
			}

			UltraTree tree = this.Control;
			if (tree != null)
				tree.OnNodesChanged(true);
		}

		public UltraTreeNode[] ToArray()
		{
			return this.list.ToArray();
		}

		public IEnumerator<UltraTreeNode> GetEnumerator()
		{
			return this.list.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.list.GetEnumerator();
		}

		internal void InsertInternal(int index, UltraTreeNode node)
		{
			this.list.Insert(index, node);
			node.parentCollection = this;

			UltraTree tree = this.Control;
			if (tree != null)
			{
				if (node.selected && !tree.SelectedNodes.Contains(node))
				{
					node.selected = false;
					tree.SetNodeSelected(node, true);
				}

				tree.OnNodesChanged(true);
			}
		}

		internal void RemoveInternal(UltraTreeNode node, bool clearState)
		{
			UltraTree tree = this.Control;

			if (tree != null && clearState)
				tree.OnNodeRemoving(node);

			this.list.Remove(node);
			node.parentCollection = null;

			if (clearState)
				node.OnRemovedFromTree();

			if (tree != null)
				tree.OnNodesChanged(true);
		}

		internal void SortAll()
		{
			this.Sort();

			foreach (UltraTreeNode node in this.list)
			{
				if (node.HasNodes)
					node.Nodes.SortAll();
			}
		}

		private bool IsSorted(out IComparer comparer)
		{
			SortType sort = SortType.Default;
			comparer = null;

			if (this.collectionOverride != null)
			{
				sort = this.collectionOverride.Sort;
				comparer = this.collectionOverride.SortComparer;
			}

			UltraTree tree = this.Control;
			if (sort == SortType.Default && tree != null)
			{
				sort = tree.Override.Sort;
				if (comparer == null)
					comparer = tree.Override.SortComparer;
			}

			if (sort != SortType.Ascending && sort != SortType.Descending)
				return false;

			if (comparer == null)
				comparer = new NodeTextComparer();

			if (sort == SortType.Descending)
				comparer = new ReverseComparer(comparer);

			return true;
		}

		private void OnOverrideChanged(object sender, EventArgs e)
		{
			this.Sort();

			UltraTree tree = this.Control;
			if (tree != null)
				tree.OnNodesChanged(true);
		}

		#endregion // Methods

		#region Comparers

		private class NodeTextComparer : IComparer
		{
			public int Compare(object x, object y)
			{
				return string.Compare(((UltraTreeNode)x).Text, ((UltraTreeNode)y).Text, StringComparison.CurrentCulture);
			}
		}

		private class ReverseComparer : IComparer
		{
			private readonly IComparer inner;

			public ReverseComparer(IComparer inner)
			{
				this.inner = inner;
			}

			public int Compare(object x, object y)
			{
				return this.inner.Compare(y, x);
			}
		}

		#endregion // Comparers
	}

	public class SelectedNodesCollection : IEnumerable<UltraTreeNode>
	{
		private readonly List<UltraTreeNode> list = new List<UltraTreeNode>();

		internal SelectedNodesCollection()
		{
		}

		internal SelectedNodesCollection(IEnumerable<UltraTreeNode> nodes)
		{
			this.list.AddRange(nodes);
		}

		public int Count
		{
			get { return this.list.Count; }
		}

		public UltraTreeNode this[int index]
		{
			get { return this.list[index]; }
		}

		public bool Contains(UltraTreeNode node)
		{
			return this.list.Contains(node);
		}

		public IEnumerator<UltraTreeNode> GetEnumerator()
		{
			return this.list.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.list.GetEnumerator();
		}

		internal void AddInternal(UltraTreeNode node)
		{
			this.list.Add(node);
		}

		internal bool RemoveInternal(UltraTreeNode node)
		{
			return this.list.Remove(node);
		}

		internal void ClearInternal()
		{
			this.list.Clear();
		}
	}
}
