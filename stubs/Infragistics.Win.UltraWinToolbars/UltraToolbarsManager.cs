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

		public UltraToolbarsManager()
		{
			this.tools = new RootToolsCollection(this);
			this.ribbon = new Ribbon(this);
			this.ImageSizeSmall = new Size(16, 16);
			this.ImageSizeLarge = new Size(32, 32);
		}

		public UltraToolbarsManager(IContainer container) : this()
		{
			if (container != null)
				container.Add(this);
		}

		#endregion // Constructors

		#region Properties

		public RootToolsCollection Tools
		{
			get { return this.tools; }
		}

		public Ribbon Ribbon
		{
			get { return this.ribbon; }
		}

		public MenuSettings MenuSettings
		{
			get { return this.menuSettings; }
		}

		public ToolbarSettings ToolbarSettings
		{
			get { return this.toolbarSettings; }
		}

		public ToolBase ActiveTool
		{
			get { return this.activeTool; }
		}

		public ImageList ImageListSmall { get; set; }

		public ImageList ImageListLarge { get; set; }

		public Size ImageSizeSmall { get; set; }

		public Size ImageSizeLarge { get; set; }

		public bool Office2007UICompatibility { get; set; }

		public ToolbarStyle Style { get; set; }

		public ToolbarStyle StyleResolved
		{
			get { return this.Style == ToolbarStyle.Default ? ToolbarStyle.Office2007 : this.Style; }
		}

		public DefaultableBoolean RightAlignedMenus { get; set; }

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


		public void ResetDockWithinContainer()
		{
			this.DockWithinContainer = null;
		}

		public int DesignerFlags { get; set; }

		public int ShowFullMenusDelay { get; set; }

		public bool RibbonCustomizationInProgress { get; set; }

		public bool MdiMergeable { get; set; }

		public UltraToolbarsManager ActiveMdiChildManager
		{
			get { return this.activeMdiChildManager; }
		}

		public void InternalSetActiveMdiChildManager(UltraToolbarsManager manager, bool merge)
		{
			this.activeMdiChildManager = manager;
		}

		public IEnumerable MergedTools
		{
			get
			{
				if (this.MdiMergeable && this.activeMdiChildManager != null)
					return this.activeMdiChildManager.Tools;

				return new ToolBase[0];
			}
		}

		protected override ComponentRole CreateComponentRole()
		{
			return new UltraToolbarsManagerRole(this);
		}

		protected virtual bool IsFormActive
		{
			get
			{
				Form form = this.DockWithinContainer as Form;
				return form == null || Form.ActiveForm == form;
			}
		}

		protected virtual bool ShouldCreateDockingAreas
		{
			get { return true; }
		}

		#endregion // Properties

		#region Events

		public event EventHandler Restored;

		public event EventHandler LoadHelperComplete;

		public event BeforeToolDropdownEventHandler BeforeToolDropdown;

		public event ToolClickEventHandler ToolClick;

		protected virtual void OnBeforeToolDropdown(BeforeToolDropdownEventArgs e)
		{
			if (this.BeforeToolDropdown != null)
				this.BeforeToolDropdown(this, e);
		}

		protected virtual void OnAfterToolDropdown(ToolDropdownEventArgs e)
		{
		}

		protected virtual void OnAfterToolCloseup(ToolDropdownEventArgs e)
		{
		}

		protected virtual void OnToolClick(ToolClickEventArgs e)
		{
			if (this.ToolClick != null)
				this.ToolClick(this, e);
		}

		protected virtual void OnBeforeToolActivate(CancelableToolEventArgs e)
		{
		}

		protected virtual void OnAfterToolActivate(ToolEventArgs e)
		{
		}

		protected virtual void OnAfterToolDeactivate(ToolEventArgs e)
		{
		}

		protected virtual void OnProcessEscapeKey()
		{
		}

		protected virtual void OnRestored(EventArgs e)
		{
			if (this.Restored != null)
				this.Restored(this, e);
		}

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

			PopupMenuWindow window = tool is PopupMenuTool ? PopupMenuWindow.FindWindow(tool) : null;
			if (window != null)
			{
				window.OpenSubMenu((PopupMenuTool)tool);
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

		public void ShowPopup(string popupKey, Point screenPoint, Control sourceControl)
		{
			PopupMenuTool popup = this.tools.GetTool(popupKey) as PopupMenuTool;
			if (popup == null)
				throw new ArgumentException("There is no popup menu with the key '" + popupKey + "'.", "popupKey");

			popup.ShowPopup(screenPoint, Rectangle.Empty, DropDownPosition.BelowExcludedRectangleLeftAligned, sourceControl, false, sourceControl);
		}

		public void ShowPopup(string popupKey, Control sourceControl)
		{
			this.ShowPopup(popupKey, Control.MousePosition, sourceControl);
		}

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

		private string GetContextMenuUltra(Control control)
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

		public void SaveAsBinary(Stream stream, bool saveUserCustomizations)
		{
			LayoutSerializer.WriteBinary(this.CreateLayoutToSave(), stream);
		}

		public void SaveAsBinary(string fileName, bool saveUserCustomizations)
		{
			using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
				this.SaveAsBinary(stream, saveUserCustomizations);
		}

		public void SaveAsXml(Stream stream, bool saveUserCustomizations)
		{
			LayoutSerializer.WriteXml(this.CreateLayoutToSave(), stream);
		}

		public void SaveAsXml(string fileName, bool saveUserCustomizations)
		{
			using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
				this.SaveAsXml(stream, saveUserCustomizations);
		}

		public void LoadFromBinary(Stream stream)
		{
			this.LoadLayout(LayoutSerializer.ReadBinary(stream));
		}

		public void LoadFromBinary(string fileName)
		{
			using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
				this.LoadFromBinary(stream);
		}

		public void LoadFromXml(Stream stream)
		{
			this.LoadLayout(LayoutSerializer.ReadXml(stream));
		}

		public void LoadFromXml(string fileName)
		{
			using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
				this.LoadFromXml(stream);
		}

		public void Restore()
		{
			this.EnsureRestorePoint();
			LayoutSerializer.Apply(this, this.restorePoint);
			this.InvalidateControls();
			this.OnRestored(EventArgs.Empty);
		}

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

		public void BeginInit()
		{
			this.initializing = true;
		}

		public void EndInit()
		{
			this.initializing = false;

			if (this.restorePoint == null)
				this.restorePoint = LayoutSerializer.Capture(this);
		}

		#endregion // ISupportInitialize

		#region Controls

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

	public class MenuSettings
	{
		public AppearanceBase Appearance { get; set; }

		public AppearanceBase PressedAppearance { get; set; }

		public AppearanceBase HotTrackAppearance { get; set; }

		public AppearanceBase IconAreaAppearance { get; set; }

		public AppearanceBase ToolAppearance { get; set; }

		public DefaultableBoolean UseLargeImages { get; set; }
	}

	public class ToolbarSettings
	{
		public DefaultableBoolean UseLargeImages { get; set; }
	}

	#endregion // Settings

	#region UltraToolbarsManagerRole

	public class UltraToolbarsManagerRole : ComponentRole
	{
		public UltraToolbarsManagerRole(UltraToolbarsManager manager) : base(manager, "UltraToolbarsManager")
		{
		}
	}

	#endregion // UltraToolbarsManagerRole
}
