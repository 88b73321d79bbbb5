// Stand-in for the toolbars manager component, written from the callers in src/. Not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The toolbars manager: root tools, a ribbon with its quick access toolbar, popup and context menus,
	/// saving and loading of the whole layout (binary and XML) and a restore point.
	/// </summary>
	public class UltraToolbarsManager : UltraComponentControlManagerBase, ISupportInitialize
	{
		#region Members

		private RootToolsCollection tools;
		private Ribbon ribbon;
		private MenuSettings menuSettings = new MenuSettings();
		private ToolbarSettings toolbarSettings = new ToolbarSettings();
		private ToolBase activeTool;
		private LayoutNode restorePoint;
		private Control dockWithinContainer;
		internal readonly List<UltraToolbarsDockArea> dockAreas = new List<UltraToolbarsDockArea>();
		private bool initializing;
		private UltraToolbarsManager activeMdiChildManager;
		private Dictionary<Control, string> contextMenus = new Dictionary<Control, string>();

		#endregion // Members

		#region Constructors

		/// <summary>Creates a manager.</summary>
		public UltraToolbarsManager()
		{
			this.tools = new RootToolsCollection(this);
			this.ribbon = new Ribbon(this);
			this.ImageSizeSmall = new Size(16, 16);
			this.ImageSizeLarge = new Size(32, 32);
		}

		/// <summary>Creates a manager and adds it to the container.</summary>
		public UltraToolbarsManager(IContainer container) : this()
		{
			if (container != null)
				container.Add(this);
		}

		#endregion // Constructors

		#region Properties

		/// <summary>The root tools.</summary>
		public RootToolsCollection Tools
		{
			get { return this.tools; }
		}

		/// <summary>The ribbon.</summary>
		public Ribbon Ribbon
		{
			get { return this.ribbon; }
		}

		/// <summary>The settings of the menus.</summary>
		public MenuSettings MenuSettings
		{
			get { return this.menuSettings; }
		}

		/// <summary>The settings of the toolbars.</summary>
		public ToolbarSettings ToolbarSettings
		{
			get { return this.toolbarSettings; }
		}

		/// <summary>The tool that is hot-tracked or was activated with the keyboard.</summary>
		public ToolBase ActiveTool
		{
			get { return this.activeTool; }
		}

		/// <summary>The image list of the small images.</summary>
		public ImageList ImageListSmall { get; set; }

		/// <summary>The image list of the large images.</summary>
		public ImageList ImageListLarge { get; set; }

		/// <summary>The size of the small images.</summary>
		public Size ImageSizeSmall { get; set; }

		/// <summary>The size of the large images.</summary>
		public Size ImageSizeLarge { get; set; }

		/// <summary>True keeps the Office 2007 behaviour of the file menu.</summary>
		public bool Office2007UICompatibility { get; set; }

		/// <summary>The look of the toolbars and menus.</summary>
		public ToolbarStyle Style { get; set; }

		/// <summary>The resolved look (Office 2007 when Style is Default).</summary>
		public ToolbarStyle StyleResolved
		{
			get { return this.Style == ToolbarStyle.Default ? ToolbarStyle.Office2007 : this.Style; }
		}

		/// <summary>Whether menu items are aligned to the right.</summary>
		public DefaultableBoolean RightAlignedMenus { get; set; }

		/// <summary>
		/// The container of the manager's dock areas. When the ribbon is visible and the container has no dock area of
		/// this manager yet, a top dock area showing the ribbon is added to it.
		/// </summary>
		public Control DockWithinContainer
		{
			get { return this.dockWithinContainer; }
			set
			{
				this.dockWithinContainer = value;
				this.EnsureRibbonDockArea();
			}
		}

		internal void EnsureRibbonDockArea()
		{
			Control container = this.dockWithinContainer;
			if (container == null || !this.ShouldCreateDockingAreas || !this.ribbon.Visible)
				return;

			foreach (Control child in container.Controls)
			{
				UltraToolbarsDockArea existing = child as UltraToolbarsDockArea;
				if (existing != null && existing.ToolbarsManager == this)
					return;
			}

			UltraToolbarsDockArea area = new UltraToolbarsDockArea();
			area.Height = 130;
			area.DockedPosition = DockedPosition.Top;
			area.ToolbarsManager = this;
			container.Controls.Add(area);
		}


		/// <summary>Clears DockWithinContainer.</summary>
		public void ResetDockWithinContainer()
		{
			this.DockWithinContainer = null;
		}

		/// <summary>Designer bookkeeping (kept, unused).</summary>
		public int DesignerFlags { get; set; }

		/// <summary>The delay before menus show all their items (kept, unused).</summary>
		public int ShowFullMenusDelay { get; set; }

		/// <summary>True while the end user customizes the ribbon: tabs, groups and tools added now are not stock items.</summary>
		public bool RibbonCustomizationInProgress { get; set; }

		/// <summary>True when an MDI child manager may merge into this one.</summary>
		public bool MdiMergeable { get; set; }

		/// <summary>The manager of the active MDI child, or null.</summary>
		public UltraToolbarsManager ActiveMdiChildManager
		{
			get { return this.activeMdiChildManager; }
		}

		/// <summary>Sets the manager of the active MDI child.</summary>
		public void InternalSetActiveMdiChildManager(UltraToolbarsManager manager, bool merge)
		{
			this.activeMdiChildManager = manager;
		}

		/// <summary>The root tools merged in from the active MDI child manager.</summary>
		public IEnumerable MergedTools
		{
			get
			{
				if (this.MdiMergeable && this.activeMdiChildManager != null)
					return this.activeMdiChildManager.Tools;

				return new ToolBase[0];
			}
		}

		/// <summary>Creates the app-styling role of the manager.</summary>
		protected override ComponentRole CreateComponentRole()
		{
			return new UltraToolbarsManagerRole(this);
		}

		/// <summary>True when the form of the manager is active (menus only track the keyboard then).</summary>
		protected virtual bool IsFormActive
		{
			get
			{
				Form form = this.DockWithinContainer as Form;
				return form == null || Form.ActiveForm == form;
			}
		}

		/// <summary>True when the manager creates dock areas on its container.</summary>
		protected virtual bool ShouldCreateDockingAreas
		{
			get { return true; }
		}

		#endregion // Properties

		#region Events

		/// <summary>Raised after Restore() put the restore point back.</summary>
		public event EventHandler Restored;

		/// <summary>Raised after LoadFromBinary / LoadFromXml loaded a layout.</summary>
		public event EventHandler LoadHelperComplete;

		/// <summary>Raised before a popup drops down; cancelable.</summary>
		public event BeforeToolDropdownEventHandler BeforeToolDropdown;

		/// <summary>Raised after a popup dropped down.</summary>
		public event ToolDropdownEventHandler AfterToolDropdown;

		/// <summary>Raised after a popup closed up.</summary>
		public event ToolDropdownEventHandler AfterToolCloseup;

		/// <summary>Raised when a tool is clicked.</summary>
		public event ToolClickEventHandler ToolClick;

		/// <summary>Raised before a tool becomes the active tool; cancelable.</summary>
		public event CancelableToolEventHandler BeforeToolActivate;

		/// <summary>Raised after a tool became the active tool.</summary>
		public event ToolEventHandler AfterToolActivate;

		/// <summary>Raised after a tool stopped being the active tool.</summary>
		public event ToolEventHandler AfterToolDeactivate;

		/// <summary>Raises BeforeToolDropdown.</summary>
		protected virtual void OnBeforeToolDropdown(BeforeToolDropdownEventArgs e)
		{
			if (this.BeforeToolDropdown != null)
				this.BeforeToolDropdown(this, e);
		}

		/// <summary>Raises AfterToolDropdown.</summary>
		protected virtual void OnAfterToolDropdown(ToolDropdownEventArgs e)
		{
			if (this.AfterToolDropdown != null)
				this.AfterToolDropdown(this, e);
		}

		/// <summary>Raises AfterToolCloseup.</summary>
		protected virtual void OnAfterToolCloseup(ToolDropdownEventArgs e)
		{
			if (this.AfterToolCloseup != null)
				this.AfterToolCloseup(this, e);
		}

		/// <summary>Raises ToolClick.</summary>
		protected virtual void OnToolClick(ToolClickEventArgs e)
		{
			if (this.ToolClick != null)
				this.ToolClick(this, e);
		}

		/// <summary>Raises BeforeToolActivate.</summary>
		protected virtual void OnBeforeToolActivate(CancelableToolEventArgs e)
		{
			if (this.BeforeToolActivate != null)
				this.BeforeToolActivate(this, e);
		}

		/// <summary>Raises AfterToolActivate.</summary>
		protected virtual void OnAfterToolActivate(ToolEventArgs e)
		{
			if (this.AfterToolActivate != null)
				this.AfterToolActivate(this, e);
		}

		/// <summary>Raises AfterToolDeactivate.</summary>
		protected virtual void OnAfterToolDeactivate(ToolEventArgs e)
		{
			if (this.AfterToolDeactivate != null)
				this.AfterToolDeactivate(this, e);
		}

		/// <summary>Called when Escape is pressed on a menu, before the menu closes.</summary>
		protected virtual void OnProcessEscapeKey()
		{
		}

		/// <summary>Raises Restored.</summary>
		protected virtual void OnRestored(EventArgs e)
		{
			if (this.Restored != null)
				this.Restored(this, e);
		}

		/// <summary>Raises LoadHelperComplete.</summary>
		protected virtual void OnLoadHelperComplete(EventArgs e)
		{
			if (this.LoadHelperComplete != null)
				this.LoadHelperComplete(this, e);
		}

		internal bool RaiseBeforeToolDropdown(ToolBase tool, Control sourceControl)
		{
			BeforeToolDropdownEventArgs e = new BeforeToolDropdownEventArgs(tool, sourceControl);
			this.OnBeforeToolDropdown(e);
			return !e.Cancel;
		}

		internal void RaiseAfterToolDropdown(ToolBase tool)
		{
			this.OnAfterToolDropdown(new ToolDropdownEventArgs(tool));
		}

		internal void RaiseAfterToolCloseup(ToolBase tool)
		{
			this.OnAfterToolCloseup(new ToolDropdownEventArgs(tool));
		}

		internal void RaiseToolClick(ToolClickEventArgs e)
		{
			this.OnToolClick(e);
		}

		internal void ProcessEscapeKey()
		{
			this.OnProcessEscapeKey();
		}

		internal bool IsFormActiveInternal
		{
			get { return this.IsFormActive; }
		}

		#endregion // Events

		#region Active tool and clicks

		internal void SetActiveTool(ToolBase tool)
		{
			if (tool == this.activeTool)
				return;

			if (tool != null)
			{
				CancelableToolEventArgs before = new CancelableToolEventArgs(tool);
				this.OnBeforeToolActivate(before);
				if (before.Cancel)
					return;
			}

			ToolBase old = this.activeTool;
			this.activeTool = null;

			if (old != null)
			{
				old.OnDeactivateInternal();
				this.OnAfterToolDeactivate(new ToolEventArgs(old));
			}

			this.activeTool = tool;

			if (tool != null)
				this.OnAfterToolActivate(new ToolEventArgs(tool));

			PopupMenuWindow.OnActiveToolChanged(old, tool);
		}

		internal void ClickTool(ToolBase tool)
		{
			if (tool == null || !tool.EnabledResolved)
				return;

			PopupMenuTool popup = tool as PopupMenuTool;
			if (popup != null && popup.OwningMenu != null && popup.OwningMenu.window != null)
			{
				popup.OwningMenu.window.OpenSubMenu(popup);
				return;
			}

			// The menus close (AfterToolCloseup) before ToolClick is raised.
			PopupMenuWindow.CloseAll(this);

			if (this.activeTool != null)
				this.SetActiveTool(null);

			tool.OnClicked();
		}

		#endregion // Active tool and clicks

		#region Popup and context menus

		/// <summary>Shows the root popup menu with the given key at a screen location, for a control.</summary>
		public void ShowPopup(string popupKey, Point screenPoint, Control sourceControl)
		{
			PopupMenuTool popup = this.tools.GetTool(popupKey) as PopupMenuTool;
			if (popup == null)
				throw new ArgumentException("There is no popup menu with the key '" + popupKey + "'.", "popupKey");

			popup.ShowPopup(screenPoint, Rectangle.Empty, DropDownPosition.BelowExcludedRectangleLeftAligned, sourceControl, false, sourceControl);
		}

		/// <summary>Shows the root popup menu with the given key at the mouse position.</summary>
		public void ShowPopup(string popupKey, Control sourceControl)
		{
			this.ShowPopup(popupKey, Control.MousePosition, sourceControl);
		}

		/// <summary>Makes the popup menu with the given key the control's context menu (null removes it).</summary>
		public void SetContextMenuUltra(Control control, string popupKey)
		{
			if (control == null)
				return;

			bool hooked = this.contextMenus.ContainsKey(control);

			if (string.IsNullOrEmpty(popupKey))
			{
				if (hooked)
				{
					this.contextMenus.Remove(control);
					control.MouseUp -= this.OnContextControlMouseUp;
					control.KeyUp -= this.OnContextControlKeyUp;
				}

				return;
			}

			this.contextMenus[control] = popupKey;

			if (!hooked)
			{
				control.MouseUp += this.OnContextControlMouseUp;
				control.KeyUp += this.OnContextControlKeyUp;
			}
		}

		/// <summary>The key of the control's context menu, or null.</summary>
		public string GetContextMenuUltra(Control control)
		{
			string key;
			return control != null && this.contextMenus.TryGetValue(control, out key) ? key : null;
		}

		private void OnContextControlMouseUp(object sender, MouseEventArgs e)
		{
			Control control = sender as Control;
			string key = this.GetContextMenuUltra(control);
			if (e.Button == MouseButtons.Right && key != null)
				this.ShowPopup(key, control.PointToScreen(e.Location), control);
		}

		private void OnContextControlKeyUp(object sender, KeyEventArgs e)
		{
			Control control = sender as Control;
			string key = this.GetContextMenuUltra(control);
			if (key != null && (e.KeyCode == Keys.Apps || (e.KeyCode == Keys.F10 && e.Shift)))
				this.ShowPopup(key, control.PointToScreen(Point.Empty), control);
		}

		#endregion // Popup and context menus

		#region Save, load and restore

		/// <summary>Saves the whole layout (tools, ribbon, quick access toolbar, restore point) in binary form.</summary>
		public void SaveAsBinary(Stream stream, bool saveUserCustomizations)
		{
			LayoutSerializer.WriteBinary(this.CreateLayoutToSave(), stream);
		}

		/// <summary>Saves the whole layout in binary form to a file.</summary>
		public void SaveAsBinary(string fileName, bool saveUserCustomizations)
		{
			using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
				this.SaveAsBinary(stream, saveUserCustomizations);
		}

		/// <summary>Saves the whole layout as XML.</summary>
		public void SaveAsXml(Stream stream, bool saveUserCustomizations)
		{
			LayoutSerializer.WriteXml(this.CreateLayoutToSave(), stream);
		}

		/// <summary>Saves the whole layout as XML to a file.</summary>
		public void SaveAsXml(string fileName, bool saveUserCustomizations)
		{
			using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
				this.SaveAsXml(stream, saveUserCustomizations);
		}

		/// <summary>Replaces the layout by one saved with SaveAsBinary; raises LoadHelperComplete.</summary>
		public void LoadFromBinary(Stream stream)
		{
			this.LoadLayout(LayoutSerializer.ReadBinary(stream));
		}

		/// <summary>Replaces the layout by one saved with SaveAsBinary to a file.</summary>
		public void LoadFromBinary(string fileName)
		{
			using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
				this.LoadFromBinary(stream);
		}

		/// <summary>Replaces the layout by one saved with SaveAsXml; raises LoadHelperComplete.</summary>
		public void LoadFromXml(Stream stream)
		{
			this.LoadLayout(LayoutSerializer.ReadXml(stream));
		}

		/// <summary>Replaces the layout by one saved with SaveAsXml to a file.</summary>
		public void LoadFromXml(string fileName)
		{
			using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
				this.LoadFromXml(stream);
		}

		/// <summary>Puts the layout of the restore point back; raises Restored.</summary>
		public void Restore()
		{
			this.EnsureRestorePoint();
			LayoutSerializer.Apply(this, this.restorePoint);
			this.InvalidateControls();
			this.OnRestored(EventArgs.Empty);
		}

		/// <summary>Loads this manager's restore point into another manager (which takes the restore point over).</summary>
		public void Restore(UltraToolbarsManager target)
		{
			if (target == null)
				throw new ArgumentNullException("target");

			this.EnsureRestorePoint();
			LayoutSerializer.Apply(target, this.restorePoint);
			target.restorePoint = this.restorePoint;
		}

		private void EnsureRestorePoint()
		{
			if (this.restorePoint == null)
				this.restorePoint = LayoutSerializer.Capture(this);
		}

		private LayoutNode CreateLayoutToSave()
		{
			this.EnsureRestorePoint();

			LayoutNode layout = LayoutSerializer.Capture(this);
			LayoutNode restore = new LayoutNode("RestorePoint");
			restore.Children.Add(this.restorePoint);
			layout.Children.Add(restore);
			return layout;
		}

		private void LoadLayout(LayoutNode layout)
		{
			LayoutNode restore = layout.Child("RestorePoint");
			LayoutSerializer.Apply(this, layout);

			if (restore != null && restore.Children.Count > 0)
				this.restorePoint = restore.Children[0];

			this.InvalidateControls();
			this.OnLoadHelperComplete(EventArgs.Empty);
		}

		#endregion // Save, load and restore

		#region ISupportInitialize

		/// <summary>Starts the designer's initialization.</summary>
		public void BeginInit()
		{
			this.initializing = true;
		}

		/// <summary>Ends the designer's initialization; the layout at this point becomes the restore point.</summary>
		public void EndInit()
		{
			this.initializing = false;

			if (this.restorePoint == null)
				this.restorePoint = LayoutSerializer.Capture(this);
		}

		#endregion // ISupportInitialize

		#region Controls

		/// <summary>Repaints the dock areas.</summary>
		protected override void InvalidateControls()
		{
			foreach (UltraToolbarsDockArea area in this.dockAreas.ToArray())
			{
				if (!area.IsDisposed)
					area.Invalidate();
			}
		}

		#endregion // Controls

		#region Instance collections

		internal IEnumerable<ToolsCollection> GetInstanceCollections()
		{
			foreach (ToolsCollection collection in this.ribbon.GetToolCollections())
				yield return collection;

			foreach (ToolBase tool in this.tools)
			{
				PopupMenuTool popup = tool as PopupMenuTool;
				if (popup != null)
					yield return popup.OwnTools;
			}
		}

		#endregion // Instance collections

		#region Dispose

		/// <summary>Closes open menus and releases the context menus.</summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				PopupMenuWindow.CloseAll(this);

				foreach (Control control in new List<Control>(this.contextMenus.Keys))
					this.SetContextMenuUltra(control, null);
			}

			base.Dispose(disposing);
		}

		#endregion // Dispose
	}

	#region Settings

	/// <summary>The settings of the manager's menus.</summary>
	public class MenuSettings
	{
		/// <summary>The appearance of the menus.</summary>
		public AppearanceBase Appearance { get; set; }

		/// <summary>The appearance of pressed (checked) items.</summary>
		public AppearanceBase PressedAppearance { get; set; }

		/// <summary>The appearance of hot-tracked items.</summary>
		public AppearanceBase HotTrackAppearance { get; set; }

		/// <summary>The appearance of the icon area.</summary>
		public AppearanceBase IconAreaAppearance { get; set; }

		/// <summary>The appearance of the tools.</summary>
		public AppearanceBase ToolAppearance { get; set; }

		/// <summary>Whether menu items show large images.</summary>
		public DefaultableBoolean UseLargeImages { get; set; }
	}

	/// <summary>The settings of the manager's toolbars.</summary>
	public class ToolbarSettings
	{
		/// <summary>Whether toolbar tools show large images.</summary>
		public DefaultableBoolean UseLargeImages { get; set; }
	}

	#endregion // Settings

	#region UltraToolbarsManagerRole

	/// <summary>The app-styling role of a toolbars manager.</summary>
	public class UltraToolbarsManagerRole : ComponentRole
	{
		/// <summary>Creates the role of the given manager.</summary>
		public UltraToolbarsManagerRole(UltraToolbarsManager manager) : base(manager, "UltraToolbarsManager")
		{
		}
	}

	#endregion // UltraToolbarsManagerRole
}
