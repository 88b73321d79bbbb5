// Stand-in for the toolbars manager's ribbon (tabs, groups, contextual tab groups, quick access toolbar, application menus), written from the callers in src/. Not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinToolbars
{
	#region Ribbon

	/// <summary>The ribbon of a toolbars manager.</summary>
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

		/// <summary>The manager that owns the ribbon.</summary>
		public UltraToolbarsManager ToolbarsManager
		{
			get { return this.manager; }
		}

		/// <summary>True shows the ribbon (in a top dock area of the manager's container).</summary>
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

		/// <summary>The caption of the ribbon.</summary>
		public string Caption { get; set; }

		/// <summary>The tabs of the ribbon, contextual ones included.</summary>
		public RibbonTabCollection Tabs
		{
			get { return this.tabs; }
		}

		/// <summary>The contextual tab groups.</summary>
		public ContextualTabGroupsCollection ContextualTabGroups
		{
			get { return this.contextualTabGroups; }
		}

		/// <summary>True when there is a contextual tab group to save.</summary>
		public bool ShouldSerializeContextualTabGroups()
		{
			return this.contextualTabGroups.Count > 0;
		}

		/// <summary>The quick access toolbar.</summary>
		public QuickAccessToolbar QuickAccessToolbar
		{
			get { return this.quickAccessToolbar; }
		}

		/// <summary>The Office 2007 application menu.</summary>
		public ApplicationMenu ApplicationMenu
		{
			get { return this.applicationMenu; }
		}

		/// <summary>The Office 2010 application menu.</summary>
		public ApplicationMenu2010 ApplicationMenu2010
		{
			get { return this.applicationMenu2010; }
		}

		/// <summary>How the ribbon shows its file menu.</summary>
		public FileMenuStyle FileMenuStyle { get; set; }

		/// <summary>The caption of the file menu button.</summary>
		public string FileMenuButtonCaption { get; set; }

		/// <summary>The resolved caption of the file menu button (empty when none is set).</summary>
		public string FileMenuButtonCaptionResolved
		{
			get { return this.FileMenuButtonCaption ?? string.Empty; }
		}

		/// <summary>True when the ribbon is minimized to its tab row.</summary>
		public bool IsMinimized { get; set; }

		/// <summary>The selected tab: the one set, or else the first visible tab.</summary>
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

		/// <summary>Merges the caption appearance of a group into the given data (the group's customized caption image).</summary>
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

	/// <summary>A tab of the ribbon.</summary>
	public class RibbonTab
	{
		private string key;
		private RibbonGroupCollection groups;
		private RibbonTabCollection parentCollection;
		internal ContextualTabGroup contextualTabGroup;
		internal bool? isStockItem;

		/// <summary>Creates a tab with the given key.</summary>
		public RibbonTab(string key) : this(key, null)
		{
		}

		/// <summary>Creates a tab with the given key and caption.</summary>
		public RibbonTab(string key, string caption)
		{
			this.key = key ?? string.Empty;
			this.Caption = caption;
			this.Visible = true;
			this.groups = new RibbonGroupCollection(this);
		}

		/// <summary>The key of the tab.</summary>
		public string Key
		{
			get { return this.key; }
			set { this.key = value ?? string.Empty; }
		}

		/// <summary>The caption of the tab.</summary>
		public string Caption { get; set; }

		/// <summary>False hides the tab.</summary>
		public bool Visible { get; set; }

		/// <summary>The groups of the tab.</summary>
		public RibbonGroupCollection Groups
		{
			get { return this.groups; }
		}

		/// <summary>The collection that holds the tab.</summary>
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

		/// <summary>The ribbon that holds the tab.</summary>
		public Ribbon Ribbon
		{
			get { return this.parentCollection != null ? this.parentCollection.Ribbon : null; }
		}

		/// <summary>The position of the tab in the ribbon's tabs.</summary>
		public int Index
		{
			get { return this.parentCollection != null ? this.parentCollection.IndexOf(this) : -1; }
		}

		/// <summary>The contextual tab group of the tab, or null for a main tab.</summary>
		public ContextualTabGroup ContextualTabGroup
		{
			get { return this.contextualTabGroup; }
		}

		/// <summary>True for tabs that existed before the end user customized the ribbon.</summary>
		public bool IsStockItem
		{
			get { return this.isStockItem ?? true; }
		}

		/// <summary>True when the tab is hidden by an MDI merge (never in this stand-in).</summary>
		public bool IsHiddenByMdiMerge
		{
			get { return false; }
		}

		/// <summary>The tab of the MDI child manager this tab was merged from (none in this stand-in).</summary>
		public RibbonTab UnderlyingTab
		{
			get { return null; }
		}

		/// <summary>The image (image list key or Image) chosen while customizing the ribbon.</summary>
		public object RibbonCustomizedImage { get; set; }

		/// <summary>Moves the tab before or after another tab of the same ribbon (to the end when relativeTab is null).</summary>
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

		/// <summary>Merges the tab item's appearance (its customized image) into the given data.</summary>
		public void ResolveTabItemAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if (this.RibbonCustomizedImage != null && (requestedProps & AppearancePropFlags.Image) != 0)
			{
				appearance.Image = this.RibbonCustomizedImage;
				requestedProps &= ~AppearancePropFlags.Image;
			}
		}

		/// <summary>Returns the key.</summary>
		public override string ToString()
		{
			return this.key;
		}
	}

	#endregion // RibbonTab

	#region RibbonTabCollection

	/// <summary>The tabs of a ribbon.</summary>
	public class RibbonTabCollection : IEnumerable
	{
		private Ribbon ribbon;
		internal readonly List<RibbonTab> list = new List<RibbonTab>();

		internal RibbonTabCollection(Ribbon ribbon)
		{
			this.ribbon = ribbon;
		}

		internal Ribbon Ribbon
		{
			get { return this.ribbon; }
		}

		/// <summary>The number of tabs.</summary>
		public int Count
		{
			get { return this.list.Count; }
		}

		/// <summary>The tab at the given position.</summary>
		public RibbonTab this[int index]
		{
			get { return this.list[index]; }
		}

		/// <summary>The tab with the given key; throws when there is none.</summary>
		public RibbonTab this[string key]
		{
			get
			{
				int index = this.IndexOf(key);
				if (index < 0)
					throw new KeyNotFoundException(key);

				return this.list[index];
			}
		}

		/// <summary>True when a tab with the given key exists.</summary>
		public bool Exists(string key)
		{
			return this.IndexOf(key) >= 0;
		}

		/// <summary>The position of the tab, or -1.</summary>
		public int IndexOf(RibbonTab tab)
		{
			return this.list.IndexOf(tab);
		}

		/// <summary>The position of the tab with the given key, or -1.</summary>
		public int IndexOf(string key)
		{
			return this.list.FindIndex(t => t.Key == key);
		}

		/// <summary>Adds a tab; its key must be unique.</summary>
		public RibbonTab Add(RibbonTab tab)
		{
			this.Insert(this.list.Count, tab);
			return tab;
		}

		/// <summary>Adds a new tab with the given key.</summary>
		public RibbonTab Add(string key)
		{
			return this.Add(new RibbonTab(key));
		}

		/// <summary>Adds a new tab with the given key and caption.</summary>
		public RibbonTab Add(string key, string caption)
		{
			return this.Add(new RibbonTab(key, caption));
		}

		/// <summary>Adds several tabs.</summary>
		public void AddRange(RibbonTab[] tabs)
		{
			foreach (RibbonTab tab in tabs)
				this.Add(tab);
		}

		/// <summary>Inserts a tab at the given position.</summary>
		public void Insert(int index, RibbonTab tab)
		{
			if (tab == null)
				throw new ArgumentNullException("tab");

			if (this.Exists(tab.Key) && this[tab.Key] != tab)
				throw new ArgumentException("A tab with the key '" + tab.Key + "' already exists.", "tab");

			if (tab.ParentCollection != null)
				tab.ParentCollection.Remove(tab);

			this.list.Insert(Math.Max(0, Math.Min(index, this.list.Count)), tab);
			tab.SetParentCollection(this);
		}

		/// <summary>Removes a tab (and takes it out of its contextual tab group).</summary>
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

		/// <summary>Enumerates the tabs.</summary>
		public IEnumerator GetEnumerator()
		{
			return this.list.ToArray().GetEnumerator();
		}
	}

	#endregion // RibbonTabCollection

	#region RibbonGroup

	/// <summary>A group of tools on a ribbon tab.</summary>
	public class RibbonGroup : IToolsCollectionOwner
	{
		private string key;
		private ToolsCollection tools;
		private RibbonGroupCollection parentCollection;
		private RibbonGroupSettings settings;
		internal bool? isStockItem;

		/// <summary>Creates a group with the given key.</summary>
		public RibbonGroup(string key) : this(key, null)
		{
		}

		/// <summary>Creates a group with the given key and caption.</summary>
		public RibbonGroup(string key, string caption)
		{
			this.key = key ?? string.Empty;
			this.Caption = caption;
			this.Visible = true;
			this.tools = new ToolsCollection(this);
		}

		/// <summary>The key of the group (unique within its tab).</summary>
		public string Key
		{
			get { return this.key; }
			set { this.key = value ?? string.Empty; }
		}

		/// <summary>The caption of the group.</summary>
		public string Caption { get; set; }

		/// <summary>False hides the group.</summary>
		public bool Visible { get; set; }

		/// <summary>The tool instances of the group.</summary>
		public ToolsCollection Tools
		{
			get { return this.tools; }
		}

		/// <summary>The settings of the group.</summary>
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

		/// <summary>The preferred size of the group's tools.</summary>
		public RibbonToolSize PreferredToolSize { get; set; }

		/// <summary>The caption image (image list key or Image) chosen while customizing the ribbon.</summary>
		public object RibbonCustomizedCaptionImage { get; set; }

		/// <summary>The collapsed image (image list key or Image) chosen while customizing the ribbon.</summary>
		public object RibbonCustomizedCollapsedImage { get; set; }

		/// <summary>The collection that holds the group.</summary>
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

		/// <summary>The tab that holds the group.</summary>
		public RibbonTab Tab
		{
			get { return this.parentCollection != null ? this.parentCollection.Tab : null; }
		}

		/// <summary>The ribbon that holds the group.</summary>
		public Ribbon Ribbon
		{
			get { return this.Tab != null ? this.Tab.Ribbon : null; }
		}

		/// <summary>The position of the group in its tab.</summary>
		public int Index
		{
			get { return this.parentCollection != null ? this.parentCollection.IndexOf(this) : -1; }
		}

		/// <summary>True for groups that existed before the end user customized the ribbon.</summary>
		public bool IsStockItem
		{
			get { return this.isStockItem ?? true; }
		}

		/// <summary>True when the group is hidden by an MDI merge (never in this stand-in).</summary>
		public bool IsHiddenByMdiMerge
		{
			get { return false; }
		}

		/// <summary>The group of the MDI child manager this group was merged from (none in this stand-in).</summary>
		public RibbonGroup UnderlyingMdiGroup
		{
			get { return null; }
		}

		/// <summary>The group itself (the group a popup ribbon group tool stands for).</summary>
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

		/// <summary>Puts a popup ribbon group tool for this group on the quick access toolbar at the given position.</summary>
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

		/// <summary>Returns the key.</summary>
		public override string ToString()
		{
			return this.key;
		}
	}

	/// <summary>The settings of a ribbon group.</summary>
	public class RibbonGroupSettings
	{
		/// <summary>Whether the group may collapse when the ribbon is narrow.</summary>
		public DefaultableBoolean CanCollapse { get; set; }
	}

	#endregion // RibbonGroup

	#region RibbonGroupCollection

	/// <summary>The groups of a ribbon tab.</summary>
	public class RibbonGroupCollection : IEnumerable
	{
		private RibbonTab tab;
		private readonly List<RibbonGroup> list = new List<RibbonGroup>();

		internal RibbonGroupCollection(RibbonTab tab)
		{
			this.tab = tab;
		}

		internal RibbonTab Tab
		{
			get { return this.tab; }
		}

		/// <summary>The number of groups.</summary>
		public int Count
		{
			get { return this.list.Count; }
		}

		/// <summary>The group at the given position.</summary>
		public RibbonGroup this[int index]
		{
			get { return this.list[index]; }
		}

		/// <summary>The group with the given key; throws when there is none.</summary>
		public RibbonGroup this[string key]
		{
			get
			{
				int index = this.IndexOf(key);
				if (index < 0)
					throw new KeyNotFoundException(key);

				return this.list[index];
			}
		}

		/// <summary>True when a group with the given key exists.</summary>
		public bool Exists(string key)
		{
			return this.IndexOf(key) >= 0;
		}

		/// <summary>The position of the group, or -1.</summary>
		public int IndexOf(RibbonGroup group)
		{
			return this.list.IndexOf(group);
		}

		/// <summary>The position of the group with the given key, or -1.</summary>
		public int IndexOf(string key)
		{
			return this.list.FindIndex(g => g.Key == key);
		}

		/// <summary>Adds a group; its key must be unique within the tab.</summary>
		public RibbonGroup Add(RibbonGroup group)
		{
			this.Insert(this.list.Count, group);
			return group;
		}

		/// <summary>Adds a new group with the given key.</summary>
		public RibbonGroup Add(string key)
		{
			return this.Add(new RibbonGroup(key));
		}

		/// <summary>Adds a new group with the given key and caption.</summary>
		public RibbonGroup Add(string key, string caption)
		{
			return this.Add(new RibbonGroup(key, caption));
		}

		/// <summary>Adds several groups.</summary>
		public void AddRange(RibbonGroup[] groups)
		{
			foreach (RibbonGroup group in groups)
				this.Add(group);
		}

		/// <summary>Inserts a group at the given position.</summary>
		public void Insert(int index, RibbonGroup group)
		{
			if (group == null)
				throw new ArgumentNullException("group");

			if (this.Exists(group.Key) && this[group.Key] != group)
				throw new ArgumentException("A group with the key '" + group.Key + "' already exists.", "group");

			if (group.ParentCollection != null)
				group.ParentCollection.Remove(group);

			this.list.Insert(Math.Max(0, Math.Min(index, this.list.Count)), group);
			group.SetParentCollection(this);
		}

		/// <summary>Removes a group.</summary>
		public void Remove(RibbonGroup group)
		{
			if (group != null && this.list.Remove(group))
				group.SetParentCollection(null);
		}

		/// <summary>Enumerates the groups.</summary>
		public IEnumerator GetEnumerator()
		{
			return this.list.ToArray().GetEnumerator();
		}
	}

	#endregion // RibbonGroupCollection

	#region ContextualTabGroup

	/// <summary>A group of contextual tabs (tool tabs) of the ribbon.</summary>
	public class ContextualTabGroup
	{
		private ContextualTabGroupTabsCollection tabs;

		/// <summary>Creates a contextual tab group with the given key.</summary>
		public ContextualTabGroup(string key) : this(key, null)
		{
		}

		/// <summary>Creates a contextual tab group with the given key and caption.</summary>
		public ContextualTabGroup(string key, string caption)
		{
			this.Key = key ?? string.Empty;
			this.Caption = caption;
			this.Visible = true;
			this.tabs = new ContextualTabGroupTabsCollection(this);
		}

		/// <summary>The key of the group.</summary>
		public string Key { get; private set; }

		/// <summary>The caption of the group.</summary>
		public string Caption { get; set; }

		/// <summary>False hides the group's tabs.</summary>
		public bool Visible { get; set; }

		/// <summary>The tabs of the group (they are also in the ribbon's Tabs).</summary>
		public ContextualTabGroupTabsCollection Tabs
		{
			get { return this.tabs; }
		}

		/// <summary>Returns the key.</summary>
		public override string ToString()
		{
			return this.Key;
		}
	}

	/// <summary>The tabs of a contextual tab group.</summary>
	public class ContextualTabGroupTabsCollection : IEnumerable
	{
		private ContextualTabGroup group;
		private readonly List<RibbonTab> list = new List<RibbonTab>();

		internal ContextualTabGroupTabsCollection(ContextualTabGroup group)
		{
			this.group = group;
		}

		/// <summary>The number of tabs.</summary>
		public int Count
		{
			get { return this.list.Count; }
		}

		/// <summary>The tab at the given position.</summary>
		public RibbonTab this[int index]
		{
			get { return this.list[index]; }
		}

		/// <summary>True when the tab is in the group.</summary>
		public bool Contains(RibbonTab tab)
		{
			return this.list.Contains(tab);
		}

		/// <summary>Adds a tab to the group (taking it out of any other group).</summary>
		public void Add(RibbonTab tab)
		{
			if (tab == null || this.list.Contains(tab))
				return;

			if (tab.contextualTabGroup != null)
				tab.contextualTabGroup.Tabs.Remove(tab);

			this.list.Add(tab);
			tab.contextualTabGroup = this.group;
		}

		/// <summary>Adds several tabs.</summary>
		public void AddRange(RibbonTab[] tabs)
		{
			foreach (RibbonTab tab in tabs)
				this.Add(tab);
		}

		/// <summary>Removes a tab from the group.</summary>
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

		/// <summary>Enumerates the tabs.</summary>
		public IEnumerator GetEnumerator()
		{
			return this.list.ToArray().GetEnumerator();
		}
	}

	/// <summary>The contextual tab groups of a ribbon.</summary>
	public class ContextualTabGroupsCollection : IEnumerable
	{
		private Ribbon ribbon;
		private readonly List<ContextualTabGroup> list = new List<ContextualTabGroup>();

		internal ContextualTabGroupsCollection(Ribbon ribbon)
		{
			this.ribbon = ribbon;
		}

		/// <summary>The number of groups.</summary>
		public int Count
		{
			get { return this.list.Count; }
		}

		/// <summary>The group at the given position.</summary>
		public ContextualTabGroup this[int index]
		{
			get { return this.list[index]; }
		}

		/// <summary>The group with the given key; throws when there is none.</summary>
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

		/// <summary>True when a group with the given key exists.</summary>
		public bool Exists(string key)
		{
			return this.list.Exists(g => g.Key == key);
		}

		/// <summary>Adds a group.</summary>
		public ContextualTabGroup Add(ContextualTabGroup group)
		{
			if (group != null && !this.list.Contains(group))
				this.list.Add(group);

			return group;
		}

		/// <summary>Adds a new group with the given key.</summary>
		public ContextualTabGroup Add(string key)
		{
			return this.Add(new ContextualTabGroup(key));
		}

		/// <summary>Removes a group (its tabs become main tabs).</summary>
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

		/// <summary>Enumerates the groups.</summary>
		public IEnumerator GetEnumerator()
		{
			return this.list.ToArray().GetEnumerator();
		}
	}

	#endregion // ContextualTabGroup

	#region Toolbars

	/// <summary>Base class of the toolbars (here only the quick access toolbar).</summary>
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

		/// <summary>The tool instances of the toolbar.</summary>
		public ToolsCollection Tools
		{
			get { return this.tools; }
		}

		/// <summary>False hides the toolbar.</summary>
		public bool Visible { get; set; }

		/// <summary>The manager that owns the toolbar.</summary>
		public UltraToolbarsManager ToolbarsManager
		{
			get { return this.manager; }
		}

		UltraToolbarsManager IToolsCollectionOwner.Manager
		{
			get { return this.manager; }
		}
	}

	/// <summary>The quick access toolbar of the ribbon.</summary>
	public class QuickAccessToolbar : UltraToolbarBase
	{
		internal QuickAccessToolbar(UltraToolbarsManager manager) : base(manager)
		{
		}
	}

	/// <summary>The footer toolbar of the application menu.</summary>
	public class ApplicationMenuFooterToolbar : UltraToolbarBase
	{
		internal ApplicationMenuFooterToolbar(UltraToolbarsManager manager) : base(manager)
		{
		}
	}

	#endregion // Toolbars

	#region Application menus

	/// <summary>Base class of the tool areas of the application menus.</summary>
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

		/// <summary>The tool instances of the area.</summary>
		public ToolsCollection Tools
		{
			get { return this.tools; }
		}

		/// <summary>The settings of the area.</summary>
		public ApplicationMenuAreaSettings Settings
		{
			get { return this.settings; }
		}

		UltraToolbarsManager IToolsCollectionOwner.Manager
		{
			get { return this.ribbon.ToolbarsManager; }
		}
	}

	/// <summary>The settings of an application menu area.</summary>
	public class ApplicationMenuAreaSettings
	{
		/// <summary>Whether the area's tools show large images.</summary>
		public DefaultableBoolean UseLargeImages { get; set; }
	}

	/// <summary>A tool area (left or right) of the Office 2007 application menu.</summary>
	public class ApplicationMenuArea : ApplicationMenuAreaBase
	{
		internal ApplicationMenuArea(Ribbon ribbon) : base(ribbon)
		{
		}
	}

	/// <summary>The navigation menu of the Office 2010 application menu.</summary>
	public class NavigationMenu : ApplicationMenuAreaBase
	{
		internal NavigationMenu(Ribbon ribbon) : base(ribbon)
		{
		}
	}

	/// <summary>The Office 2007 application menu.</summary>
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

		/// <summary>The left tool area.</summary>
		public ApplicationMenuArea ToolAreaLeft
		{
			get { return this.toolAreaLeft; }
		}

		/// <summary>The right tool area.</summary>
		public ApplicationMenuArea ToolAreaRight
		{
			get { return this.toolAreaRight; }
		}

		/// <summary>The footer toolbar.</summary>
		public ApplicationMenuFooterToolbar FooterToolbar
		{
			get { return this.footerToolbar; }
		}

		/// <summary>True when the left tool area has tools.</summary>
		public bool HasToolAreaLeft
		{
			get { return this.toolAreaLeft.Tools.Count > 0; }
		}

		/// <summary>True when the right tool area has tools.</summary>
		public bool HasToolAreaRight
		{
			get { return this.toolAreaRight.Tools.Count > 0; }
		}

		/// <summary>True when the footer toolbar has tools.</summary>
		public bool HasFooterToolbar
		{
			get { return this.footerToolbar.Tools.Count > 0; }
		}
	}

	/// <summary>The Office 2010 application menu.</summary>
	public class ApplicationMenu2010
	{
		private NavigationMenu navigationMenu;

		internal ApplicationMenu2010(Ribbon ribbon)
		{
			this.navigationMenu = new NavigationMenu(ribbon);
		}

		/// <summary>The navigation menu.</summary>
		public NavigationMenu NavigationMenu
		{
			get { return this.navigationMenu; }
		}

		/// <summary>True when the navigation menu has tools.</summary>
		public bool HasNavigationMenu
		{
			get { return this.navigationMenu.Tools.Count > 0; }
		}
	}

	#endregion // Application menus
}
