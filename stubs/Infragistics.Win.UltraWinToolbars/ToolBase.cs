// Stand-in for the toolbars manager's tool base class and its shared / instance properties, written from the callers in src/. Not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Base class of all tools. A tool in the manager's Tools collection is a root tool; a tool in any other
	/// collection (a menu, a ribbon group, the quick access toolbar) is an instance of the root tool with the same key.
	/// Instances share the root's SharedProps and have their own InstanceProps.
	/// </summary>
	public abstract class ToolBase : IDisposable
	{
		#region Members

		private string key;
		private SharedProps sharedProps;
		private InstanceProps instanceProps;
		private ToolsCollectionBase parentCollection;
		private bool? isStockItem;
		private string customizedCaption;
		private DefaultableBoolean ribbonCustomizedVisibility = DefaultableBoolean.Default;
		private object ribbonCustomizedSmallImage;
		private object ribbonCustomizedLargeImage;
		private RibbonToolSize ribbonCustomizedPreferredSize;
		private RibbonToolSize ribbonCustomizedMinimumSize;
		private bool disposed;
		internal UIElement uiElement;

		#endregion // Members

		#region Constructor

		/// <summary>Creates a tool with the given key.</summary>
		protected ToolBase(string key)
		{
			this.key = key ?? string.Empty;
			this.sharedProps = new SharedProps(this);
			this.instanceProps = new InstanceProps();
		}

		#endregion // Constructor

		#region Identity and ownership

		/// <summary>The key that links instances to their root tool.</summary>
		public string Key
		{
			get { return this.key; }
		}

		/// <summary>The collection that holds this tool.</summary>
		public ToolsCollectionBase ParentCollection
		{
			get { return this.parentCollection; }
		}

		internal void SetParentCollection(ToolsCollectionBase collection)
		{
			this.parentCollection = collection;

			if (collection != null && this.isStockItem == null)
			{
				UltraToolbarsManager manager = collection.Manager;
				if (manager != null)
					this.isStockItem = !manager.RibbonCustomizationInProgress;
			}
		}

		/// <summary>The position of the tool in its collection, or -1.</summary>
		public int Index
		{
			get { return this.parentCollection != null ? this.parentCollection.IndexOf(this) : -1; }
		}

		/// <summary>True for the tool in the manager's Tools collection.</summary>
		public bool IsRootTool
		{
			get { return this.parentCollection is RootToolsCollection; }
		}

		/// <summary>The manager that holds the tool, through its collection.</summary>
		public UltraToolbarsManager ToolbarsManager
		{
			get { return this.parentCollection != null ? this.parentCollection.Manager : null; }
		}

		/// <summary>The root tool of this instance (the tool itself for a root tool); null when it cannot be found.</summary>
		public ToolBase UnderlyingTool
		{
			get
			{
				if (this.IsRootTool)
					return this;

				UltraToolbarsManager manager = this.ToolbarsManager;
				if (manager == null)
					return null;

				return manager.Tools.GetTool(this.key);
			}
		}

		internal ToolBase RootOrSelf
		{
			get { return this.UnderlyingTool ?? this; }
		}

		/// <summary>The menu whose Tools collection holds this instance.</summary>
		public PopupMenuTool OwningMenu
		{
			get { return this.parentCollection != null ? this.parentCollection.Owner as PopupMenuTool : null; }
		}

		/// <summary>The toolbar (for example the quick access toolbar) that holds this instance.</summary>
		public UltraToolbarBase OwningToolbarBase
		{
			get { return this.parentCollection != null ? this.parentCollection.Owner as UltraToolbarBase : null; }
		}

		/// <summary>The ribbon group that holds this instance.</summary>
		public RibbonGroup OwningRibbonGroup
		{
			get { return this.parentCollection != null ? this.parentCollection.Owner as RibbonGroup : null; }
		}

		/// <summary>True when the tool sits in an application menu area.</summary>
		public bool OwnerIsApplicationMenuAreaBase
		{
			get { return this.parentCollection != null && this.parentCollection.Owner is ApplicationMenuAreaBase; }
		}

		#endregion // Identity and ownership

		#region Properties

		/// <summary>The properties shared by the root tool and all its instances.</summary>
		public SharedProps SharedProps
		{
			get
			{
				ToolBase root = this.UnderlyingTool;
				if (root != null && root != this)
					return root.sharedProps;

				return this.sharedProps;
			}
		}

		/// <summary>The shared properties as the designer code sets them.</summary>
		public SharedProps SharedPropsInternal
		{
			get { return this.SharedProps; }
		}

		/// <summary>The properties of this instance.</summary>
		public InstanceProps InstanceProps
		{
			get { return this.instanceProps; }
		}

		/// <summary>The caption the end user gave the tool while customizing the ribbon, or null.</summary>
		public string CustomizedCaption
		{
			get { return this.customizedCaption; }
			set { this.customizedCaption = value; }
		}

		/// <summary>The caption shown for the tool in the customizer.</summary>
		public string CustomizerCaptionResolved
		{
			get
			{
				SharedProps shared = this.SharedProps;
				if (!string.IsNullOrEmpty(shared.CustomizerCaption))
					return shared.CustomizerCaption;

				string caption = this.CaptionResolved;
				return string.IsNullOrEmpty(caption) ? this.key : caption;
			}
		}

		internal string CaptionResolved
		{
			get
			{
				if (!string.IsNullOrEmpty(this.customizedCaption))
					return this.customizedCaption;

				if (this.instanceProps.Caption != null)
					return this.instanceProps.Caption;

				return this.SharedProps.Caption ?? string.Empty;
			}
		}

		/// <summary>The visibility the end user gave the tool while customizing the ribbon.</summary>
		public DefaultableBoolean RibbonCustomizedVisibility
		{
			get { return this.ribbonCustomizedVisibility; }
			set { this.ribbonCustomizedVisibility = value; }
		}

		/// <summary>The small image (image list key or Image) chosen while customizing the ribbon.</summary>
		public object RibbonCustomizedSmallImage
		{
			get { return this.ribbonCustomizedSmallImage; }
			set { this.ribbonCustomizedSmallImage = value; }
		}

		/// <summary>The large image (image list key or Image) chosen while customizing the ribbon.</summary>
		public object RibbonCustomizedLargeImage
		{
			get { return this.ribbonCustomizedLargeImage; }
			set { this.ribbonCustomizedLargeImage = value; }
		}

		/// <summary>The preferred size on the ribbon chosen while customizing the ribbon.</summary>
		public RibbonToolSize RibbonCustomizedPreferredSize
		{
			get { return this.ribbonCustomizedPreferredSize; }
			set { this.ribbonCustomizedPreferredSize = value; }
		}

		/// <summary>The minimum size on the ribbon chosen while customizing the ribbon.</summary>
		public RibbonToolSize RibbonCustomizedMinimumSize
		{
			get { return this.ribbonCustomizedMinimumSize; }
			set { this.ribbonCustomizedMinimumSize = value; }
		}

		/// <summary>True for tools that existed before the end user customized the ribbon.</summary>
		public bool IsStockItem
		{
			get { return this.isStockItem ?? true; }
		}

		internal bool? StockItemState
		{
			get { return this.isStockItem; }
			set { this.isStockItem = value; }
		}

		/// <summary>True when the customizer lists the tool.</summary>
		public bool IsVisibleInCustomizer
		{
			get { return this.SharedProps.ShowInCustomizer; }
		}

		/// <summary>True when the tool belongs to the "Popular Commands" of the customizer.</summary>
		public bool IsPopularCommand
		{
			get { return this.SharedProps.IsPopularCommand; }
			set { this.SharedProps.IsPopularCommand = value; }
		}

		/// <summary>True when the tool may have more than one instance.</summary>
		public bool AllowMultipleInstancesResolved
		{
			get
			{
				DefaultableBoolean allow = this.SharedProps.AllowMultipleInstances;
				if (allow == DefaultableBoolean.Default)
					return this.AllowMultipleInstancesDefault;

				return allow == DefaultableBoolean.True;
			}
		}

		internal virtual bool AllowMultipleInstancesDefault
		{
			get { return true; }
		}

		/// <summary>True when the tool is enabled.</summary>
		public bool EnabledResolved
		{
			get { return this.SharedProps.Enabled; }
		}

		internal bool VisibleResolved
		{
			get
			{
				if (!this.SharedProps.Visible || this.ribbonCustomizedVisibility == DefaultableBoolean.False)
					return false;

				if (this.ribbonCustomizedVisibility == DefaultableBoolean.True)
					return true;

				return this.instanceProps.Visible != DefaultableBoolean.False;
			}
		}

		/// <summary>The control hosted by the tool (only control container tools host one).</summary>
		public Control Control
		{
			get { return this.HostedControl; }
		}

		internal virtual Control HostedControl
		{
			get { return null; }
		}

		/// <summary>The UI element of the tool while its menu is shown.</summary>
		public UIElement UIElement
		{
			get { return this.uiElement; }
		}

		/// <summary>True when this tool is the manager's active (hot-tracked) tool.</summary>
		public bool IsActiveTool
		{
			get
			{
				UltraToolbarsManager manager = this.ToolbarsManager;
				return manager != null && manager.ActiveTool == this;
			}
			set
			{
				UltraToolbarsManager manager = this.ToolbarsManager;
				if (manager == null)
					return;

				if (value)
					manager.SetActiveTool(this);
				else if (manager.ActiveTool == this)
					manager.SetActiveTool(null);
			}
		}

		/// <summary>True when the tool is hidden because an MDI child manager merged over it (never in this stand-in).</summary>
		public bool GetIsHiddenByMdiMerge()
		{
			return false;
		}

		#endregion // Properties

		#region Events

		/// <summary>Raised when this tool (or any instance of it) is clicked.</summary>
		public event ToolClickEventHandler ToolClick
		{
			add { this.SharedProps.toolClick += value; }
			remove { this.SharedProps.toolClick -= value; }
		}

		internal void RaiseToolClick()
		{
			ToolClickEventArgs args = new ToolClickEventArgs(this);
			ToolClickEventHandler handler = this.SharedProps.toolClick;
			if (handler != null)
				handler(this, args);

			UltraToolbarsManager manager = this.ToolbarsManager;
			if (manager != null)
				manager.RaiseToolClick(args);
		}

		#endregion // Events

		#region Methods

		/// <summary>Scrolls the tool into view on its menu (menus here never scroll).</summary>
		public void BringIntoView()
		{
		}

		/// <summary>Clicks the tool as the user would on an open menu: the menus close, then ToolClick is raised.</summary>
		public void PerformClick()
		{
			UltraToolbarsManager manager = this.ToolbarsManager;
			if (manager != null)
				manager.ClickTool(this);
			else
				this.OnClicked();
		}

		internal virtual void OnClicked()
		{
			this.RaiseToolClick();
		}

		/// <summary>Merges the tool's appearance (images included) into the given data.</summary>
		public void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraToolbarsManager manager = this.ToolbarsManager;
			bool large = manager != null && (manager.ToolbarSettings.UseLargeImages == DefaultableBoolean.True || manager.MenuSettings.UseLargeImages == DefaultableBoolean.True);

			if ((requestedProps & AppearancePropFlags.Image) != 0)
			{
				object image = large ? (this.ribbonCustomizedLargeImage ?? this.ribbonCustomizedSmallImage) : this.ribbonCustomizedSmallImage;
				if (image != null)
				{
					appearance.Image = image;
					requestedProps &= ~AppearancePropFlags.Image;
				}
			}

			SharedProps shared = this.SharedProps;
			if (large && shared.HasAppearancesLarge)
				shared.AppearancesLarge.MergeNormal(ref appearance, ref requestedProps);

			if (shared.HasAppearancesSmall)
				shared.AppearancesSmall.MergeNormal(ref appearance, ref requestedProps);
		}

		/// <summary>Copies the settings of another tool into this one (used by Clone).</summary>
		protected void InitializeFrom(ToolBase source, bool cloneNewInstance)
		{
			if (source == null)
				return;

			if (cloneNewInstance)
				this.sharedProps = source.SharedProps;
			else
				this.sharedProps.CopyFrom(source.SharedProps);

			this.instanceProps.CopyFrom(source.instanceProps);
			this.CopyCustomizations(source);
			this.CopyToolState(source);
		}

		internal void CopyCustomizations(ToolBase source)
		{
			this.customizedCaption = source.customizedCaption;
			this.ribbonCustomizedVisibility = source.ribbonCustomizedVisibility;
			this.ribbonCustomizedSmallImage = source.ribbonCustomizedSmallImage;
			this.ribbonCustomizedLargeImage = source.ribbonCustomizedLargeImage;
			this.ribbonCustomizedPreferredSize = source.ribbonCustomizedPreferredSize;
			this.ribbonCustomizedMinimumSize = source.ribbonCustomizedMinimumSize;
		}

		internal virtual void CopyToolState(ToolBase source)
		{
		}

		internal ToolBase CloneTool(bool cloneNewInstance)
		{
			return this.Clone(cloneNewInstance);
		}

		internal void ShareSharedPropsWith(ToolBase root)
		{
			this.sharedProps = root.SharedProps;
		}

		internal SharedProps OwnSharedProps
		{
			get { return this.sharedProps; }
		}

		/// <summary>Releases the tool.</summary>
		public void Dispose()
		{
			if (this.disposed)
				return;

			this.disposed = true;
			this.OnDispose();
			GC.SuppressFinalize(this);
		}

		/// <summary>Called once when the tool is disposed.</summary>
		protected virtual void OnDispose()
		{
		}

		/// <summary>Returns the key and caption.</summary>
		public override string ToString()
		{
			return this.key;
		}

		#endregion // Methods

		#region Overridables

		/// <summary>Creates a copy of the tool; with cloneNewInstance the copy is a new instance sharing the SharedProps.</summary>
		protected abstract ToolBase Clone(bool cloneNewInstance);

		/// <summary>Lets the tool change the size of its menu item.</summary>
		protected virtual void AdjustMenuItemSize(ref Size size)
		{
		}

		internal void AdjustMenuItemSizeInternal(ref Size size)
		{
			this.AdjustMenuItemSize(ref size);
		}

		/// <summary>The accessible role of the tool.</summary>
		protected virtual AccessibleRole DefaultAccessibleRole
		{
			get { return AccessibleRole.MenuItem; }
		}

		/// <summary>The accessible default action of the tool.</summary>
		protected virtual string DefaultAction
		{
			get { return null; }
		}

		/// <summary>True when the tool draws itself hot-tracked while it is the active tool.</summary>
		protected virtual bool DrawAsActive
		{
			get { return true; }
		}

		internal bool DrawAsActiveInternal
		{
			get { return this.DrawAsActive; }
		}

		/// <summary>True when the tool is drawn pressed (checked).</summary>
		protected virtual bool IsPressed
		{
			get { return false; }
		}

		internal bool IsPressedInternal
		{
			get { return this.IsPressed; }
		}

		/// <summary>True when the tool can appear on menus.</summary>
		protected virtual bool IsVisibleOnMenus
		{
			get { return true; }
		}

		internal bool IsVisibleOnMenusInternal
		{
			get { return this.IsVisibleOnMenus; }
		}

		/// <summary>Returns the element that represents the tool on a menu, or null for the standard menu item.</summary>
		protected virtual UIElement GetMenuUIElement(ToolBase tool, UIElement parentElement, object menuItemContext)
		{
			return null;
		}

		internal UIElement GetMenuUIElementInternal(UIElement parentElement, object menuItemContext)
		{
			return this.GetMenuUIElement(this, parentElement, menuItemContext);
		}

		/// <summary>The type of the element returned by GetMenuUIElement.</summary>
		protected virtual Type GetMenuUIElementType()
		{
			return null;
		}

		/// <summary>The type of the element that represents the tool on a toolbar.</summary>
		protected virtual Type GetToolbarUIElementType()
		{
			return null;
		}

		/// <summary>Called when the tool stops being the active tool.</summary>
		protected virtual void OnDeactivate()
		{
		}

		internal void OnDeactivateInternal()
		{
			this.OnDeactivate();
		}

		/// <summary>Called before the menu processes a navigation key; return true when the tool handled it.</summary>
		protected virtual bool PreProcessNavigationKey(Keys keyCode)
		{
			return false;
		}

		internal bool PreProcessNavigationKeyInternal(Keys keyCode)
		{
			return this.PreProcessNavigationKey(keyCode);
		}

		/// <summary>Called after the menu processed a navigation key.</summary>
		protected virtual void PostProcessNavigationKey(Keys keyCode)
		{
		}

		internal void PostProcessNavigationKeyInternal(Keys keyCode)
		{
			this.PostProcessNavigationKey(keyCode);
		}

		/// <summary>The app-styling role of the tool on menus.</summary>
		public virtual UIRole UIRoleOnMenus
		{
			get { return null; }
		}

		/// <summary>The app-styling role of the tool in ribbon groups.</summary>
		public virtual UIRole UIRoleOnRibbonGroups
		{
			get { return null; }
		}

		/// <summary>The app-styling role of the tool on toolbars.</summary>
		public virtual UIRole UIRoleOnToolbars
		{
			get { return null; }
		}

		#endregion // Overridables
	}

	#region SharedProps

	/// <summary>The properties a root tool shares with all its instances.</summary>
	public class SharedProps
	{
		private ToolBase owner;
		private string caption;
		private bool visible = true;
		private bool enabled = true;
		private AppearancesHolder appearancesSmall;
		private AppearancesHolder appearancesLarge;
		internal ToolClickEventHandler toolClick;
		internal bool stateChecked;

		internal SharedProps(ToolBase owner)
		{
			this.owner = owner;
			this.ShowInCustomizer = true;
		}

		/// <summary>The caption of the tool.</summary>
		public string Caption
		{
			get { return this.caption; }
			set { this.caption = value; }
		}

		/// <summary>The caption the customizer shows, when it differs from Caption.</summary>
		public string CustomizerCaption { get; set; }

		/// <summary>The category of the tool.</summary>
		public string Category { get; set; }

		/// <summary>The tooltip text of the tool.</summary>
		public string ToolTipText { get; set; }

		/// <summary>False hides the tool and all its instances.</summary>
		public bool Visible
		{
			get { return this.visible; }
			set { this.visible = value; }
		}

		/// <summary>False disables the tool and all its instances.</summary>
		public bool Enabled
		{
			get { return this.enabled; }
			set { this.enabled = value; }
		}

		/// <summary>False keeps the tool out of the customizer's lists.</summary>
		public bool ShowInCustomizer { get; set; }

		/// <summary>True lists the tool among the customizer's popular commands.</summary>
		public bool IsPopularCommand { get; set; }

		/// <summary>Whether the tool may have more than one instance.</summary>
		public DefaultableBoolean AllowMultipleInstances { get; set; }

		/// <summary>The appearances used with small images.</summary>
		public AppearancesHolder AppearancesSmall
		{
			get
			{
				if (this.appearancesSmall == null)
					this.appearancesSmall = new AppearancesHolder();

				return this.appearancesSmall;
			}
		}

		internal bool HasAppearancesSmall
		{
			get { return this.appearancesSmall != null; }
		}

		/// <summary>The appearances used with large images.</summary>
		public AppearancesHolder AppearancesLarge
		{
			get
			{
				if (this.appearancesLarge == null)
					this.appearancesLarge = new AppearancesHolder();

				return this.appearancesLarge;
			}
		}

		internal bool HasAppearancesLarge
		{
			get { return this.appearancesLarge != null; }
		}

		/// <summary>The instances of the tool in the menus, ribbon groups and toolbars of its manager.</summary>
		public ToolInstancesCollection ToolInstances
		{
			get
			{
				List<ToolBase> instances = new List<ToolBase>();
				ToolBase root = this.owner != null ? this.owner.RootOrSelf : null;
				UltraToolbarsManager manager = root != null ? root.ToolbarsManager : null;

				if (manager != null)
				{
					foreach (ToolsCollection collection in manager.GetInstanceCollections())
					{
						foreach (ToolBase tool in collection)
						{
							if (tool.Key == root.Key && tool.SharedProps == this)
								instances.Add(tool);
						}
					}
				}

				return new ToolInstancesCollection(instances);
			}
		}

		internal void CopyFrom(SharedProps source)
		{
			this.caption = source.caption;
			this.visible = source.visible;
			this.enabled = source.enabled;
			this.CustomizerCaption = source.CustomizerCaption;
			this.Category = source.Category;
			this.ToolTipText = source.ToolTipText;
			this.ShowInCustomizer = source.ShowInCustomizer;
			this.IsPopularCommand = source.IsPopularCommand;
			this.AllowMultipleInstances = source.AllowMultipleInstances;
			this.stateChecked = source.stateChecked;

			if (source.appearancesSmall != null)
				this.AppearancesSmall.CopyFrom(source.appearancesSmall);

			if (source.appearancesLarge != null)
				this.AppearancesLarge.CopyFrom(source.appearancesLarge);
		}
	}

	#endregion // SharedProps

	#region InstanceProps

	/// <summary>The properties of one instance of a tool.</summary>
	public class InstanceProps
	{
		/// <summary>The caption of this instance; null uses the shared caption.</summary>
		public string Caption { get; set; }

		/// <summary>The visibility of this instance.</summary>
		public DefaultableBoolean Visible { get; set; }

		/// <summary>True draws a separator before this instance.</summary>
		public bool IsFirstInGroup { get; set; }

		/// <summary>The preferred size of this instance on a ribbon group.</summary>
		public RibbonToolSize PreferredSizeOnRibbon { get; set; }

		internal void CopyFrom(InstanceProps source)
		{
			this.Caption = source.Caption;
			this.Visible = source.Visible;
			this.IsFirstInGroup = source.IsFirstInGroup;
			this.PreferredSizeOnRibbon = source.PreferredSizeOnRibbon;
		}
	}

	#endregion // InstanceProps

	#region AppearancesHolder

	/// <summary>The appearances of a tool for one image size.</summary>
	public class AppearancesHolder
	{
		/// <summary>The normal appearance.</summary>
		public AppearanceBase Appearance { get; set; }

		/// <summary>The appearance while the tool is hot-tracked.</summary>
		public AppearanceBase HotTrackAppearance { get; set; }

		/// <summary>The appearance while the tool is pressed or checked.</summary>
		public AppearanceBase PressedAppearance { get; set; }

		internal void MergeNormal(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if (this.Appearance != null)
				this.Appearance.MergeData(ref appearance, ref requestedProps);
		}

		internal void CopyFrom(AppearancesHolder source)
		{
			this.Appearance = source.Appearance;
			this.HotTrackAppearance = source.HotTrackAppearance;
			this.PressedAppearance = source.PressedAppearance;
		}
	}

	#endregion // AppearancesHolder

	#region ToolInstancesCollection

	/// <summary>A read-only list of the instances of a root tool.</summary>
	public class ToolInstancesCollection : IEnumerable
	{
		private List<ToolBase> tools;

		internal ToolInstancesCollection(List<ToolBase> tools)
		{
			this.tools = tools;
		}

		/// <summary>The number of instances.</summary>
		public int Count
		{
			get { return this.tools.Count; }
		}

		/// <summary>The instance at the given position.</summary>
		public ToolBase this[int index]
		{
			get { return this.tools[index]; }
		}

		/// <summary>Enumerates the instances.</summary>
		public IEnumerator GetEnumerator()
		{
			return this.tools.GetEnumerator();
		}
	}

	#endregion // ToolInstancesCollection
}
