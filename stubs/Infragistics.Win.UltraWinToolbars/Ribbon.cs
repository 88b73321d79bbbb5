// Stand-in for the toolbars manager's ribbon (tabs, groups, contextual tab groups, quick access toolbar, application menus), written from the callers in src/. Not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinToolbars
{
	#region Ribbon

	public class Ribbon
	{
		private UltraToolbarsManager manager;
		private RibbonTabCollection tabs;
		private ContextualTabGroupsCollection contextualTabGroups;
		private QuickAccessToolbar quickAccessToolbar;
		private ApplicationMenu applicationMenu;
		private ApplicationMenu2010 applicationMenu2010;
		private RibbonTab selectedTab;
		private bool visible;

		internal Ribbon(UltraToolbarsManager manager)
		{
			this.manager = manager;
			this.tabs = new RibbonTabCollection(this);
			this.contextualTabGroups = new ContextualTabGroupsCollection(this);
			this.quickAccessToolbar = new QuickAccessToolbar(manager);
			this.applicationMenu = new ApplicationMenu(this);
			this.applicationMenu2010 = new ApplicationMenu2010(this);
		}

		public UltraToolbarsManager ToolbarsManager
		{
			get { return this.manager; }
		}

		public bool Visible
		{
			get { return this.visible; }
			set
			{
				this.visible = value;

				if (value && this.manager != null)
					this.manager.EnsureRibbonDockArea();
			}
		}

		public RibbonTabCollection Tabs
		{
			get { return this.tabs; }
		}

		public ContextualTabGroupsCollection ContextualTabGroups
		{
			get { return this.contextualTabGroups; }
		}

		public bool ShouldSerializeContextualTabGroups()
		{
			return this.contextualTabGroups.Count > 0;
		}

		public QuickAccessToolbar QuickAccessToolbar
		{
			get { return this.quickAccessToolbar; }
		}

		public ApplicationMenu ApplicationMenu
		{
			get { return this.applicationMenu; }
		}

		public ApplicationMenu2010 ApplicationMenu2010
		{
			get { return this.applicationMenu2010; }
		}

		public FileMenuStyle FileMenuStyle { get; set; }

		public string FileMenuButtonCaption { get; set; }

		public string FileMenuButtonCaptionResolved
		{
			get { return this.FileMenuButtonCaption ?? string.Empty; }
		}

		public bool IsMinimized { get; set; }

		public RibbonTab SelectedTab
		{
			get
			{
				if (this.selectedTab != null && this.selectedTab.Ribbon == this)
					return this.selectedTab;

				foreach (RibbonTab tab in this.tabs)
				{
					if (tab.Visible)
						return tab;
				}

				return null;
			}
			set { this.selectedTab = value; }
		}

		public void ResolveGroupCaptionAppearance(RibbonGroup group, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if (group != null && group.RibbonCustomizedCaptionImage != null && (requestedProps & AppearancePropFlags.Image) != 0)
			{
				appearance.Image = group.RibbonCustomizedCaptionImage;
				requestedProps &= ~AppearancePropFlags.Image;
			}
		}

		internal void Clear()
		{
			foreach (RibbonTab tab in this.tabs.ToArray())
				this.tabs.Remove(tab);

			this.contextualTabGroups.Clear();
			this.quickAccessToolbar.Tools.Clear();
			this.applicationMenu.ToolAreaLeft.Tools.Clear();
			this.applicationMenu.ToolAreaRight.Tools.Clear();
			this.applicationMenu.FooterToolbar.Tools.Clear();
			this.applicationMenu2010.NavigationMenu.Tools.Clear();
			this.selectedTab = null;
		}

		internal IEnumerable<ToolsCollection> GetToolCollections()
		{
			yield return this.quickAccessToolbar.Tools;

			foreach (RibbonTab tab in this.tabs)
			{
				foreach (RibbonGroup group in tab.Groups)
					yield return group.Tools;
			}

			yield return this.applicationMenu.ToolAreaLeft.Tools;
			yield return this.applicationMenu.ToolAreaRight.Tools;
			yield return this.applicationMenu.FooterToolbar.Tools;
			yield return this.applicationMenu2010.NavigationMenu.Tools;
		}
	}

	#endregion // Ribbon

	#region RibbonTab

	public class RibbonTab
	{
		private string key;
		private RibbonGroupCollection groups;
		private RibbonTabCollection parentCollection;
		internal ContextualTabGroup contextualTabGroup;
		internal bool? isStockItem;

		public RibbonTab(string key) : this(key, null)
		{
		}

		public RibbonTab(string key, string caption)
		{
			this.key = key ?? string.Empty;
			this.Caption = caption;
			this.Visible = true;
			this.groups = new RibbonGroupCollection(this);
		}

		public string Key
		{
			get { return this.key; }
			set { this.key = value ?? string.Empty; }
		}

		public string Caption { get; set; }

		public bool Visible { get; set; }

		public RibbonGroupCollection Groups
		{
			get { return this.groups; }
		}

		public RibbonTabCollection ParentCollection
		{
			get { return this.parentCollection; }
		}

		internal void SetParentCollection(RibbonTabCollection collection)
		{
			this.parentCollection = collection;

			if (collection != null && this.isStockItem == null && collection.Ribbon.ToolbarsManager != null)
				this.isStockItem = !collection.Ribbon.ToolbarsManager.RibbonCustomizationInProgress;
		}

		public Ribbon Ribbon
		{
			get { return this.parentCollection != null ? this.parentCollection.Ribbon : null; }
		}

		public ContextualTabGroup ContextualTabGroup
		{
			get { return this.contextualTabGroup; }
		}

		public bool IsStockItem
		{
			get { return this.isStockItem ?? true; }
		}

		public bool IsHiddenByMdiMerge
		{
			get { return false; }
		}

		public RibbonTab UnderlyingTab
		{
			get { return null; }
		}

		public object RibbonCustomizedImage { get; set; }

		public void Reposition(RibbonTab relativeTab, RelativePosition position)
		{
			RibbonTabCollection collection = this.parentCollection;
			if (collection == null || relativeTab == this)
				return;

			collection.list.Remove(this);

			int index = relativeTab != null ? collection.list.IndexOf(relativeTab) : -1;
			if (index < 0)
				index = collection.list.Count;
			else if (position == RelativePosition.AfterItem)
				index++;

			collection.list.Insert(index, this);
		}

		public void ResolveTabItemAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if (this.RibbonCustomizedImage != null && (requestedProps & AppearancePropFlags.Image) != 0)
			{
				appearance.Image = this.RibbonCustomizedImage;
				requestedProps &= ~AppearancePropFlags.Image;
			}
		}
	}

	#endregion // RibbonTab

	#region RibbonCollectionBase

	// The keyed, ordered list behind the tab and group collections; an item lives in one collection at a time.
	public abstract class RibbonCollectionBase<T> : IEnumerable where T : class
	{
		internal readonly List<T> list = new List<T>();

		public int Count
		{
			get { return this.list.Count; }
		}

		public T this[int index]
		{
			get { return this.list[index]; }
		}

		public T this[string key]
		{
			get
			{
				int index = this.IndexOf(key);
				if (index < 0)
					throw new KeyNotFoundException(key);

				return this.list[index];
			}
		}

		public bool Exists(string key)
		{
			return this.IndexOf(key) >= 0;
		}

		public int IndexOf(T item)
		{
			return this.list.IndexOf(item);
		}

		public int IndexOf(string key)
		{
			return this.list.FindIndex(item => this.GetKey(item) == key);
		}

		public T Add(T item)
		{
			this.Insert(this.list.Count, item);
			return item;
		}

		public void Insert(int index, T item)
		{
			if (item == null)
				throw new ArgumentNullException("item");

			string key = this.GetKey(item);
			if (this.Exists(key) && this[key] != item)
				throw new ArgumentException("An item with the key '" + key + "' already exists.", "item");

			this.RemoveFromParent(item);
			this.list.Insert(Math.Max(0, Math.Min(index, this.list.Count)), item);
			this.SetParent(item);
		}

		internal abstract string GetKey(T item);

		internal abstract void RemoveFromParent(T item);

		internal abstract void SetParent(T item);

		public IEnumerator GetEnumerator()
		{
			return this.list.ToArray().GetEnumerator();
		}
	}

	#endregion // RibbonCollectionBase

	#region RibbonTabCollection

	public class RibbonTabCollection : RibbonCollectionBase<RibbonTab>
	{
		private Ribbon ribbon;

		internal RibbonTabCollection(Ribbon ribbon)
		{
			this.ribbon = ribbon;
		}

		internal Ribbon Ribbon
		{
			get { return this.ribbon; }
		}

		public RibbonTab Add(string key, string caption)
		{
			return this.Add(new RibbonTab(key, caption));
		}

		public void Remove(RibbonTab tab)
		{
			if (tab == null || !this.list.Remove(tab))
				return;

			if (tab.contextualTabGroup != null)
				tab.contextualTabGroup.Tabs.Remove(tab);

			tab.SetParentCollection(null);
		}

		internal RibbonTab[] ToArray()
		{
			return this.list.ToArray();
		}

		internal override string GetKey(RibbonTab tab)
		{
			return tab.Key;
		}

		internal override void RemoveFromParent(RibbonTab tab)
		{
			if (tab.ParentCollection != null)
				tab.ParentCollection.Remove(tab);
		}

		internal override void SetParent(RibbonTab tab)
		{
			tab.SetParentCollection(this);
		}
	}

	#endregion // RibbonTabCollection

	#region RibbonGroup

	public class RibbonGroup : IToolsCollectionOwner
	{
		private string key;
		private ToolsCollection tools;
		private RibbonGroupCollection parentCollection;
		private RibbonGroupSettings settings;
		internal bool? isStockItem;

		public RibbonGroup(string key) : this(key, null)
		{
		}

		public RibbonGroup(string key, string caption)
		{
			this.key = key ?? string.Empty;
			this.Caption = caption;
			this.Visible = true;
			this.tools = new ToolsCollection(this);
		}

		public string Key
		{
			get { return this.key; }
			set { this.key = value ?? string.Empty; }
		}

		public string Caption { get; set; }

		public bool Visible { get; set; }

		public ToolsCollection Tools
		{
			get { return this.tools; }
		}

		public RibbonGroupSettings Settings
		{
			get
			{
				if (this.settings == null)
					this.settings = new RibbonGroupSettings();

				return this.settings;
			}
		}

		internal bool HasSettings
		{
			get { return this.settings != null; }
		}

		public RibbonToolSize PreferredToolSize { get; set; }

		public object RibbonCustomizedCaptionImage { get; set; }

		public object RibbonCustomizedCollapsedImage { get; set; }

		public RibbonGroupCollection ParentCollection
		{
			get { return this.parentCollection; }
		}

		internal void SetParentCollection(RibbonGroupCollection collection)
		{
			this.parentCollection = collection;

			UltraToolbarsManager manager = ((IToolsCollectionOwner)this).Manager;
			if (collection != null && this.isStockItem == null && manager != null)
				this.isStockItem = !manager.RibbonCustomizationInProgress;
		}

		public RibbonTab Tab
		{
			get { return this.parentCollection != null ? this.parentCollection.Tab : null; }
		}

		public Ribbon Ribbon
		{
			get { return this.Tab != null ? this.Tab.Ribbon : null; }
		}

		public bool IsStockItem
		{
			get { return this.isStockItem ?? true; }
		}

		public bool IsHiddenByMdiMerge
		{
			get { return false; }
		}

		public RibbonGroup UnderlyingMdiGroup
		{
			get { return null; }
		}

		public RibbonGroup UnderlyingGroup
		{
			get { return this; }
		}

		UltraToolbarsManager IToolsCollectionOwner.Manager
		{
			get
			{
				Ribbon ribbon = this.Ribbon;
				return ribbon != null ? ribbon.ToolbarsManager : null;
			}
		}

		public void InsertIntoQuickAccessToolbar(int index)
		{
			UltraToolbarsManager manager = ((IToolsCollectionOwner)this).Manager;
			if (manager == null)
				return;

			string toolKey = "PopupRibbonGroup:" + this.key;
			ToolBase root = manager.Tools.GetTool(toolKey);
			if (root == null)
			{
				PopupRibbonGroupTool tool = new PopupRibbonGroupTool(toolKey);
				tool.GroupKey = this.key;
				tool.SharedProps.Caption = this.Caption;
				manager.Tools.Add(tool);
			}

			ToolsCollection qatTools = manager.Ribbon.QuickAccessToolbar.Tools;
			qatTools.InsertTool(Math.Max(0, Math.Min(index, qatTools.Count)), toolKey);
		}
	}

	public class RibbonGroupSettings
	{
		public DefaultableBoolean CanCollapse { get; set; }
	}

	#endregion // RibbonGroup

	#region RibbonGroupCollection

	public class RibbonGroupCollection : RibbonCollectionBase<RibbonGroup>
	{
		private RibbonTab tab;

		internal RibbonGroupCollection(RibbonTab tab)
		{
			this.tab = tab;
		}

		internal RibbonTab Tab
		{
			get { return this.tab; }
		}

		public RibbonGroup Add(string key, string caption)
		{
			return this.Add(new RibbonGroup(key, caption));
		}

		public void Remove(RibbonGroup group)
		{
			if (group != null && this.list.Remove(group))
				group.SetParentCollection(null);
		}

		internal override string GetKey(RibbonGroup group)
		{
			return group.Key;
		}

		internal override void RemoveFromParent(RibbonGroup group)
		{
			if (group.ParentCollection != null)
				group.ParentCollection.Remove(group);
		}

		internal override void SetParent(RibbonGroup group)
		{
			group.SetParentCollection(this);
		}
	}

	#endregion // RibbonGroupCollection

	#region ContextualTabGroup

	public class ContextualTabGroup
	{
		private ContextualTabGroupTabsCollection tabs;

		public ContextualTabGroup(string key) : this(key, null)
		{
		}

		public ContextualTabGroup(string key, string caption)
		{
			this.Key = key ?? string.Empty;
			this.Caption = caption;
			this.Visible = true;
			this.tabs = new ContextualTabGroupTabsCollection(this);
		}

		public string Key { get; private set; }

		public string Caption { get; set; }

		public bool Visible { get; set; }

		public ContextualTabGroupTabsCollection Tabs
		{
			get { return this.tabs; }
		}
	}

	public class ContextualTabGroupTabsCollection : IEnumerable
	{
		private ContextualTabGroup group;
		private readonly List<RibbonTab> list = new List<RibbonTab>();

		internal ContextualTabGroupTabsCollection(ContextualTabGroup group)
		{
			this.group = group;
		}

		public RibbonTab this[int index]
		{
			get { return this.list[index]; }
		}

		public void Add(RibbonTab tab)
		{
			if (tab == null || this.list.Contains(tab))
				return;

			if (tab.contextualTabGroup != null)
				tab.contextualTabGroup.Tabs.Remove(tab);

			this.list.Add(tab);
			tab.contextualTabGroup = this.group;
		}

		public void AddRange(RibbonTab[] tabs)
		{
			foreach (RibbonTab tab in tabs)
				this.Add(tab);
		}

		public void Remove(RibbonTab tab)
		{
			if (tab != null && this.list.Remove(tab) && tab.contextualTabGroup == this.group)
				tab.contextualTabGroup = null;
		}

		internal void Clear()
		{
			foreach (RibbonTab tab in this.list.ToArray())
				this.Remove(tab);
		}

		public IEnumerator GetEnumerator()
		{
			return this.list.ToArray().GetEnumerator();
		}
	}

	public class ContextualTabGroupsCollection : IEnumerable
	{
		private Ribbon ribbon;
		private readonly List<ContextualTabGroup> list = new List<ContextualTabGroup>();

		internal ContextualTabGroupsCollection(Ribbon ribbon)
		{
			this.ribbon = ribbon;
		}

		public int Count
		{
			get { return this.list.Count; }
		}

		public ContextualTabGroup this[int index]
		{
			get { return this.list[index]; }
		}

		public ContextualTabGroup this[string key]
		{
			get
			{
				ContextualTabGroup group = this.list.Find(g => g.Key == key);
				if (group == null)
					throw new KeyNotFoundException(key);

				return group;
			}
		}

		public bool Exists(string key)
		{
			return this.list.Exists(g => g.Key == key);
		}

		public ContextualTabGroup Add(ContextualTabGroup group)
		{
			if (group != null && !this.list.Contains(group))
				this.list.Add(group);

			return group;
		}

		public ContextualTabGroup Add(string key)
		{
			return this.Add(new ContextualTabGroup(key));
		}

		public void Remove(ContextualTabGroup group)
		{
			if (group != null && this.list.Remove(group))
				group.Tabs.Clear();
		}

		internal void Clear()
		{
			foreach (ContextualTabGroup group in this.list.ToArray())
				this.Remove(group);
		}

		public IEnumerator GetEnumerator()
		{
			return this.list.ToArray().GetEnumerator();
		}
	}

	#endregion // ContextualTabGroup

	#region Toolbars

	public abstract class UltraToolbarBase : IToolsCollectionOwner
	{
		private UltraToolbarsManager manager;
		private ToolsCollection tools;

		internal UltraToolbarBase(UltraToolbarsManager manager)
		{
			this.manager = manager;
			this.tools = new ToolsCollection(this);
			this.Visible = true;
		}

		public ToolsCollection Tools
		{
			get { return this.tools; }
		}

		public bool Visible { get; set; }

		UltraToolbarsManager IToolsCollectionOwner.Manager
		{
			get { return this.manager; }
		}
	}

	public class QuickAccessToolbar : UltraToolbarBase
	{
		internal QuickAccessToolbar(UltraToolbarsManager manager) : base(manager)
		{
		}
	}

	public class ApplicationMenuFooterToolbar : UltraToolbarBase
	{
		internal ApplicationMenuFooterToolbar(UltraToolbarsManager manager) : base(manager)
		{
		}
	}

	#endregion // Toolbars

	#region Application menus

	public abstract class ApplicationMenuAreaBase : IToolsCollectionOwner
	{
		private Ribbon ribbon;
		private ToolsCollection tools;
		private ApplicationMenuAreaSettings settings = new ApplicationMenuAreaSettings();

		internal ApplicationMenuAreaBase(Ribbon ribbon)
		{
			this.ribbon = ribbon;
			this.tools = new ToolsCollection(this);
		}

		public ToolsCollection Tools
		{
			get { return this.tools; }
		}

		public ApplicationMenuAreaSettings Settings
		{
			get { return this.settings; }
		}

		UltraToolbarsManager IToolsCollectionOwner.Manager
		{
			get { return this.ribbon.ToolbarsManager; }
		}
	}

	public class ApplicationMenuAreaSettings
	{
		public DefaultableBoolean UseLargeImages { get; set; }
	}

	public class ApplicationMenuArea : ApplicationMenuAreaBase
	{
		internal ApplicationMenuArea(Ribbon ribbon) : base(ribbon)
		{
		}
	}

	public class NavigationMenu : ApplicationMenuAreaBase
	{
		internal NavigationMenu(Ribbon ribbon) : base(ribbon)
		{
		}
	}

	public class ApplicationMenu
	{
		private ApplicationMenuArea toolAreaLeft;
		private ApplicationMenuArea toolAreaRight;
		private ApplicationMenuFooterToolbar footerToolbar;

		internal ApplicationMenu(Ribbon ribbon)
		{
			this.toolAreaLeft = new ApplicationMenuArea(ribbon);
			this.toolAreaRight = new ApplicationMenuArea(ribbon);
			this.footerToolbar = new ApplicationMenuFooterToolbar(ribbon.ToolbarsManager);
		}

		public ApplicationMenuArea ToolAreaLeft
		{
			get { return this.toolAreaLeft; }
		}

		public ApplicationMenuArea ToolAreaRight
		{
			get { return this.toolAreaRight; }
		}

		public ApplicationMenuFooterToolbar FooterToolbar
		{
			get { return this.footerToolbar; }
		}

		public bool HasToolAreaLeft
		{
			get { return this.toolAreaLeft.Tools.Count > 0; }
		}

		public bool HasToolAreaRight
		{
			get { return this.toolAreaRight.Tools.Count > 0; }
		}

		public bool HasFooterToolbar
		{
			get { return this.footerToolbar.Tools.Count > 0; }
		}
	}

	public class ApplicationMenu2010
	{
		private NavigationMenu navigationMenu;

		internal ApplicationMenu2010(Ribbon ribbon)
		{
			this.navigationMenu = new NavigationMenu(ribbon);
		}

		public NavigationMenu NavigationMenu
		{
			get { return this.navigationMenu; }
		}

		public bool HasNavigationMenu
		{
			get { return this.navigationMenu.Tools.Count > 0; }
		}
	}

	#endregion // Application menus
}
