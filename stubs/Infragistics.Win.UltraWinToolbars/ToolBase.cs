// Stand-in for the toolbars manager's tool base class and its shared / instance properties, written from the callers in src/. Not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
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

		protected ToolBase(string key)
		{
			this.key = key ?? string.Empty;
			this.sharedProps = new SharedProps(this);
			this.instanceProps = new InstanceProps();
		}

		#endregion // Constructor

		#region Identity and ownership

		public string Key
		{
			get { return this.key; }
		}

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

		public int Index
		{
			get { return this.parentCollection != null ? this.parentCollection.IndexOf(this) : -1; }
		}

		public bool IsRootTool
		{
			get { return this.parentCollection is RootToolsCollection; }
		}

		public UltraToolbarsManager ToolbarsManager
		{
			get { return this.parentCollection != null ? this.parentCollection.Manager : null; }
		}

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

		public PopupMenuTool OwningMenu
		{
			get { return this.parentCollection != null ? this.parentCollection.Owner as PopupMenuTool : null; }
		}

		public UltraToolbarBase OwningToolbarBase
		{
			get { return this.parentCollection != null ? this.parentCollection.Owner as UltraToolbarBase : null; }
		}

		public RibbonGroup OwningRibbonGroup
		{
			get { return this.parentCollection != null ? this.parentCollection.Owner as RibbonGroup : null; }
		}

		public bool OwnerIsApplicationMenuAreaBase
		{
			get { return this.parentCollection != null && this.parentCollection.Owner is ApplicationMenuAreaBase; }
		}

		#endregion // Identity and ownership

		#region Properties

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

		public SharedProps SharedPropsInternal
		{
			get { return this.SharedProps; }
		}

		public InstanceProps InstanceProps
		{
			get { return this.instanceProps; }
		}

		public string CustomizedCaption
		{
			get { return this.customizedCaption; }
			set { this.customizedCaption = value; }
		}

		public string CustomizerCaptionResolved
		{
			get
			{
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

		public DefaultableBoolean RibbonCustomizedVisibility
		{
			get { return this.ribbonCustomizedVisibility; }
			set { this.ribbonCustomizedVisibility = value; }
		}

		public object RibbonCustomizedSmallImage
		{
			get { return this.ribbonCustomizedSmallImage; }
			set { this.ribbonCustomizedSmallImage = value; }
		}

		public object RibbonCustomizedLargeImage
		{
			get { return this.ribbonCustomizedLargeImage; }
			set { this.ribbonCustomizedLargeImage = value; }
		}

		public RibbonToolSize RibbonCustomizedPreferredSize
		{
			get { return this.ribbonCustomizedPreferredSize; }
			set { this.ribbonCustomizedPreferredSize = value; }
		}

		public RibbonToolSize RibbonCustomizedMinimumSize
		{
			get { return this.ribbonCustomizedMinimumSize; }
			set { this.ribbonCustomizedMinimumSize = value; }
		}

		public bool IsStockItem
		{
			get { return this.isStockItem ?? true; }
		}

		internal bool? StockItemState
		{
			get { return this.isStockItem; }
			set { this.isStockItem = value; }
		}

		public bool IsVisibleInCustomizer
		{
			get { return this.SharedProps.ShowInCustomizer; }
		}

		public bool IsPopularCommand
		{
			get { return this.SharedProps.IsPopularCommand; }
			set { this.SharedProps.IsPopularCommand = value; }
		}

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

		public Control Control
		{
			get { return this.HostedControl; }
		}

		internal virtual Control HostedControl
		{
			get { return null; }
		}

		public UIElement UIElement
		{
			get { return this.uiElement; }
		}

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

		public bool GetIsHiddenByMdiMerge()
		{
			return false;
		}

		#endregion // Properties

		#region Events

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

		public void BringIntoView()
		{
		}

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

		public void Dispose()
		{
			if (this.disposed)
				return;

			this.disposed = true;
			this.OnDispose();
			GC.SuppressFinalize(this);
		}

		protected virtual void OnDispose()
		{
		}

		#endregion // Methods

		#region Overridables

		protected abstract ToolBase Clone(bool cloneNewInstance);

		protected virtual void AdjustMenuItemSize(ref Size size)
		{
		}

		internal void AdjustMenuItemSizeInternal(ref Size size)
		{
			this.AdjustMenuItemSize(ref size);
		}

		protected virtual AccessibleRole DefaultAccessibleRole
		{
			get { return AccessibleRole.MenuItem; }
		}

		protected virtual string DefaultAction
		{
			get { return null; }
		}

		protected virtual bool DrawAsActive
		{
			get { return true; }
		}

		internal bool DrawAsActiveInternal
		{
			get { return this.DrawAsActive; }
		}

		protected virtual bool IsPressed
		{
			get { return false; }
		}

		internal bool IsPressedInternal
		{
			get { return this.IsPressed; }
		}

		protected virtual bool IsVisibleOnMenus
		{
			get { return true; }
		}

		internal bool IsVisibleOnMenusInternal
		{
			get { return this.IsVisibleOnMenus; }
		}

		protected virtual UIElement GetMenuUIElement(ToolBase tool, UIElement parentElement, object menuItemContext)
		{
			return null;
		}

		internal UIElement GetMenuUIElementInternal(UIElement parentElement, object menuItemContext)
		{
			return this.GetMenuUIElement(this, parentElement, menuItemContext);
		}

		protected virtual Type GetMenuUIElementType()
		{
			return null;
		}

		protected virtual Type GetToolbarUIElementType()
		{
			return null;
		}

		protected virtual void OnDeactivate()
		{
		}

		internal void OnDeactivateInternal()
		{
			this.OnDeactivate();
		}

		protected virtual bool PreProcessNavigationKey(Keys keyCode)
		{
			return false;
		}

		internal bool PreProcessNavigationKeyInternal(Keys keyCode)
		{
			return this.PreProcessNavigationKey(keyCode);
		}

		protected virtual void PostProcessNavigationKey(Keys keyCode)
		{
		}

		internal void PostProcessNavigationKeyInternal(Keys keyCode)
		{
			this.PostProcessNavigationKey(keyCode);
		}

		public virtual UIRole UIRoleOnMenus
		{
			get { return null; }
		}

		public virtual UIRole UIRoleOnRibbonGroups
		{
			get { return null; }
		}

		public virtual UIRole UIRoleOnToolbars
		{
			get { return null; }
		}

		#endregion // Overridables
	}

	#region SharedProps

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

		public string Caption
		{
			get { return this.caption; }
			set { this.caption = value; }
		}

		public bool Visible
		{
			get { return this.visible; }
			set { this.visible = value; }
		}

		public bool Enabled
		{
			get { return this.enabled; }
			set { this.enabled = value; }
		}

		public bool ShowInCustomizer { get; set; }

		public bool IsPopularCommand { get; set; }

		public DefaultableBoolean AllowMultipleInstances { get; set; }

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

	public class InstanceProps
	{
		public string Caption { get; set; }

		public DefaultableBoolean Visible { get; set; }

		public bool IsFirstInGroup { get; set; }

		internal void CopyFrom(InstanceProps source)
		{
			this.Caption = source.Caption;
			this.Visible = source.Visible;
			this.IsFirstInGroup = source.IsFirstInGroup;
		}
	}

	#endregion // InstanceProps

	#region AppearancesHolder

	public class AppearancesHolder
	{
		public AppearanceBase Appearance { get; set; }

		public AppearanceBase HotTrackAppearance { get; set; }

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

	public class ToolInstancesCollection : IEnumerable
	{
		private List<ToolBase> tools;

		internal ToolInstancesCollection(List<ToolBase> tools)
		{
			this.tools = tools;
		}

		public int Count
		{
			get { return this.tools.Count; }
		}

		public ToolBase this[int index]
		{
			get { return this.tools[index]; }
		}

		public IEnumerator GetEnumerator()
		{
			return this.tools.GetEnumerator();
		}
	}

	#endregion // ToolInstancesCollection
}
