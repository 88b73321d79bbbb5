// Stand-in for the toolbars manager's tool collections, written from the callers in src/. Not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinToolbars
{
	internal interface IToolsCollectionOwner
	{
		UltraToolbarsManager Manager { get; }
	}

	#region ToolsCollectionBase

	public abstract class ToolsCollectionBase : IEnumerable
	{
		internal readonly List<ToolBase> list = new List<ToolBase>();

		internal abstract UltraToolbarsManager Manager { get; }

		internal abstract object Owner { get; }

		public int Count
		{
			get { return this.list.Count; }
		}

		public ToolBase this[int index]
		{
			get { return this.list[index]; }
		}

		public ToolBase this[string key]
		{
			get
			{
				ToolBase tool = this.GetTool(key);
				if (tool == null)
					throw new KeyNotFoundException(key);

				return tool;
			}
		}

		internal ToolBase GetTool(string key)
		{
			int index = this.IndexOf(key);
			return index >= 0 ? this.list[index] : null;
		}

		public bool Exists(string key)
		{
			return this.IndexOf(key) >= 0;
		}

		public int IndexOf(ToolBase tool)
		{
			return this.list.IndexOf(tool);
		}

		public int IndexOf(string key)
		{
			for (int i = 0; i < this.list.Count; i++)
			{
				if (string.Equals(this.list[i].Key, key, StringComparison.Ordinal))
					return i;
			}

			return -1;
		}

		public bool Contains(ToolBase tool)
		{
			return this.list.Contains(tool);
		}

		public void Remove(ToolBase tool)
		{
			if (tool != null && this.list.Remove(tool) && tool.ParentCollection == this)
				tool.SetParentCollection(null);
		}

		public void Clear()
		{
			foreach (ToolBase tool in this.list.ToArray())
				this.Remove(tool);
		}

		internal void InsertInternal(int index, ToolBase tool)
		{
			if (tool.ParentCollection != null && tool.ParentCollection != this)
				tool.ParentCollection.Remove(tool);

			this.list.Remove(tool);
			index = Math.Max(0, Math.Min(index, this.list.Count));
			this.list.Insert(index, tool);
			tool.SetParentCollection(this);
		}

		public IEnumerator GetEnumerator()
		{
			return this.list.ToArray().GetEnumerator();
		}
	}

	#endregion // ToolsCollectionBase

	#region RootToolsCollection

	public class RootToolsCollection : ToolsCollectionBase
	{
		private UltraToolbarsManager manager;

		internal RootToolsCollection(UltraToolbarsManager manager)
		{
			this.manager = manager;
		}

		internal override UltraToolbarsManager Manager
		{
			get { return this.manager; }
		}

		internal override object Owner
		{
			get { return this.manager; }
		}

		public ToolBase Add(ToolBase tool)
		{
			if (tool == null)
				throw new ArgumentNullException("tool");

			if (this.Exists(tool.Key) && this.GetTool(tool.Key) != tool)
				throw new ArgumentException("A tool with the key '" + tool.Key + "' already exists.", "tool");

			this.InsertInternal(this.Count, tool);
			return tool;
		}

		public void AddRange(ToolBase[] tools)
		{
			foreach (ToolBase tool in tools)
				this.Add(tool);
		}
	}

	#endregion // RootToolsCollection

	#region ToolsCollection

	public class ToolsCollection : ToolsCollectionBase
	{
		private IToolsCollectionOwner owner;

		internal ToolsCollection(IToolsCollectionOwner owner)
		{
			this.owner = owner;
		}

		internal override UltraToolbarsManager Manager
		{
			get { return this.owner != null ? this.owner.Manager : null; }
		}

		internal override object Owner
		{
			get { return this.owner; }
		}

		public ToolBase AddTool(string key)
		{
			return this.InsertTool(this.Count, key);
		}

		public void AddTools(string[] keys)
		{
			foreach (string key in keys)
				this.AddTool(key);
		}

		public ToolBase InsertTool(int index, string key)
		{
			UltraToolbarsManager manager = this.Manager;
			ToolBase root = manager != null ? manager.Tools.GetTool(key) : null;
			if (root == null)
				throw new ArgumentException("There is no root tool with the key '" + key + "'.", "key");

			ToolBase instance = root.CloneTool(true);
			this.InsertInternal(index, instance);
			return instance;
		}

		public void AddRange(ToolBase[] tools)
		{
			foreach (ToolBase tool in tools)
				this.InsertInternal(this.Count, tool);
		}

		public ToolBase InsertToolForRibbonCustomization(int index, ToolBase tool, bool ensureUniqueInstance, object reserved)
		{
			if (tool == null)
				throw new ArgumentNullException("tool");

			UltraToolbarsManager manager = this.Manager;
			if (manager == null)
			{
				this.InsertInternal(index, tool);
				return tool;
			}

			if (ensureUniqueInstance && this.Exists(tool.Key))
				return this.GetTool(tool.Key);

			ToolBase root = manager.Tools.GetTool(tool.Key);
			if (root == null)
			{
				ToolBase sourceRoot = tool.UnderlyingTool ?? tool;
				root = sourceRoot.CloneTool(false);
				manager.Tools.Add(root);
			}

			if (tool.ParentCollection == null && tool != root && (tool.ToolbarsManager == null || tool.ToolbarsManager == manager))
			{
				tool.ShareSharedPropsWith(root);
				this.InsertInternal(index, tool);
				return tool;
			}

			ToolBase instance = root.CloneTool(true);
			if (!tool.IsRootTool)
			{
				instance.InstanceProps.CopyFrom(tool.InstanceProps);
				instance.CopyCustomizations(tool);
			}

			this.InsertInternal(index, instance);
			return instance;
		}
	}

	#endregion // ToolsCollection
}
