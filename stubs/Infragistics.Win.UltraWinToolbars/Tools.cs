// Stand-in for the toolbars manager's tool types, written from the callers in src/. Not the vendor's code.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	#region ButtonTool

	/// <summary>A plain button.</summary>
	public class ButtonTool : ToolBase
	{
		/// <summary>Creates a button with the given key.</summary>
		public ButtonTool(string key) : base(key)
		{
		}

		/// <summary>Creates a copy of the tool.</summary>
		protected override ToolBase Clone(bool cloneNewInstance)
		{
			ButtonTool tool = new ButtonTool(this.Key);
			tool.InitializeFrom(this, cloneNewInstance);
			return tool;
		}
	}

	#endregion // ButtonTool

	#region StateButtonTool

	/// <summary>A button with a checked state, shared by all instances; clicking toggles it.</summary>
	public class StateButtonTool : ToolBase
	{
		/// <summary>Creates a state button with the given key.</summary>
		public StateButtonTool(string key) : base(key)
		{
		}

		/// <summary>The checked state.</summary>
		public bool Checked
		{
			get { return this.SharedProps.stateChecked; }
			set { this.SharedProps.stateChecked = value; }
		}

		/// <summary>Checked tools draw pressed.</summary>
		protected override bool IsPressed
		{
			get { return this.Checked; }
		}

		internal override void OnClicked()
		{
			this.Checked = !this.Checked;
			base.OnClicked();
		}

		/// <summary>Creates a copy of the tool.</summary>
		protected override ToolBase Clone(bool cloneNewInstance)
		{
			StateButtonTool tool = new StateButtonTool(this.Key);
			tool.InitializeFrom(this, cloneNewInstance);
			return tool;
		}
	}

	#endregion // StateButtonTool

	#region LabelTool

	/// <summary>A caption that cannot be clicked.</summary>
	public class LabelTool : ToolBase
	{
		/// <summary>Creates a label with the given key.</summary>
		public LabelTool(string key) : base(key)
		{
		}

		/// <summary>Creates a copy of the tool.</summary>
		protected override ToolBase Clone(bool cloneNewInstance)
		{
			LabelTool tool = new LabelTool(this.Key);
			tool.InitializeFrom(this, cloneNewInstance);
			return tool;
		}
	}

	#endregion // LabelTool

	#region ListTool

	/// <summary>A tool that lists items (shown as a plain item here).</summary>
	public class ListTool : ToolBase
	{
		/// <summary>Creates a list tool with the given key.</summary>
		public ListTool(string key) : base(key)
		{
		}

		/// <summary>Creates a copy of the tool.</summary>
		protected override ToolBase Clone(bool cloneNewInstance)
		{
			ListTool tool = new ListTool(this.Key);
			tool.InitializeFrom(this, cloneNewInstance);
			return tool;
		}
	}

	#endregion // ListTool

	#region MdiMergePlaceholderTool

	/// <summary>Marks where the tools of an MDI child manager are merged in.</summary>
	public class MdiMergePlaceholderTool : ToolBase
	{
		/// <summary>Creates a placeholder with the given key.</summary>
		public MdiMergePlaceholderTool(string key) : base(key)
		{
		}

		/// <summary>Creates a copy of the tool.</summary>
		protected override ToolBase Clone(bool cloneNewInstance)
		{
			MdiMergePlaceholderTool tool = new MdiMergePlaceholderTool(this.Key);
			tool.InitializeFrom(this, cloneNewInstance);
			return tool;
		}
	}

	#endregion // MdiMergePlaceholderTool

	#region ControlContainerTool

	/// <summary>A tool that hosts a control on a menu or toolbar.</summary>
	public class ControlContainerTool : ToolBase
	{
		private Control control;

		/// <summary>Creates a control container with the given key.</summary>
		public ControlContainerTool(string key) : base(key)
		{
		}

		/// <summary>The hosted control (shared by the root tool and its instances).</summary>
		public new Control Control
		{
			get { return this.HostedControl; }
			set { this.control = value; }
		}

		internal override Control HostedControl
		{
			get
			{
				if (this.control != null)
					return this.control;

				ControlContainerTool root = this.UnderlyingTool as ControlContainerTool;
				return root != null && root != this ? root.control : null;
			}
		}

		internal override bool AllowMultipleInstancesDefault
		{
			get { return false; }
		}

		internal override void CopyToolState(ToolBase source)
		{
			ControlContainerTool other = source as ControlContainerTool;
			if (other != null)
				this.control = other.HostedControl;
		}

		/// <summary>Creates a copy of the tool.</summary>
		protected override ToolBase Clone(bool cloneNewInstance)
		{
			ControlContainerTool tool = new ControlContainerTool(this.Key);
			tool.InitializeFrom(this, cloneNewInstance);
			return tool;
		}
	}

	#endregion // ControlContainerTool

	#region PopupToolBase

	/// <summary>Base class of the tools that drop down.</summary>
	public abstract class PopupToolBase : ToolBase
	{
		private DropDownArrowStyle dropDownArrowStyle;

		/// <summary>Creates a popup tool with the given key.</summary>
		protected PopupToolBase(string key) : base(key)
		{
		}

		/// <summary>How the drop-down arrow is drawn.</summary>
		public DropDownArrowStyle DropDownArrowStyle
		{
			get { return this.dropDownArrowStyle; }
			set { this.dropDownArrowStyle = value; }
		}

		/// <summary>The resolved drop-down arrow style (of the root tool when not set here).</summary>
		public DropDownArrowStyle DropDownArrowStyleResolved
		{
			get
			{
				if (this.dropDownArrowStyle != DropDownArrowStyle.Default)
					return this.dropDownArrowStyle;

				PopupToolBase root = this.UnderlyingTool as PopupToolBase;
				if (root != null && root != this && root.dropDownArrowStyle != DropDownArrowStyle.Default)
					return root.dropDownArrowStyle;

				return DropDownArrowStyle.Standard;
			}
		}

		internal override void CopyToolState(ToolBase source)
		{
			PopupToolBase other = source as PopupToolBase;
			if (other != null)
				this.dropDownArrowStyle = other.dropDownArrowStyle;
		}
	}

	#endregion // PopupToolBase

	#region PopupMenuTool

	/// <summary>A menu: a tool that drops down a list of tool instances.</summary>
	public class PopupMenuTool : PopupToolBase, IToolsCollectionOwner, IPopupItem
	{
		private ToolsCollection tools;
		private PopupMenuSettings settings;
		internal PopupMenuWindow window;

		/// <summary>Creates a menu with the given key.</summary>
		public PopupMenuTool(string key) : base(key)
		{
			this.tools = new ToolsCollection(this);
		}

		/// <summary>The tools of the menu; an instance shows the tools of its root menu.</summary>
		public ToolsCollection Tools
		{
			get
			{
				PopupMenuTool root = this.UnderlyingTool as PopupMenuTool;
				if (root != null && root != this)
					return root.tools;

				return this.tools;
			}
		}

		internal ToolsCollection OwnTools
		{
			get { return this.tools; }
		}

		/// <summary>The settings of the menu.</summary>
		public PopupMenuSettings Settings
		{
			get
			{
				if (this.settings == null)
					this.settings = new PopupMenuSettings();

				return this.settings;
			}
		}

		/// <summary>The checked state of the menu item (shared by all instances).</summary>
		public bool Checked
		{
			get { return this.SharedProps.stateChecked; }
			set { this.SharedProps.stateChecked = value; }
		}

		/// <summary>Checked menus draw pressed.</summary>
		protected override bool IsPressed
		{
			get { return this.Checked || (this.DisplayAsPressedWhenAnyChildMenuItemIsPressed && this.AnyChildPressed()); }
		}

		/// <summary>True draws the menu item pressed while any of its items is pressed.</summary>
		protected virtual bool DisplayAsPressedWhenAnyChildMenuItemIsPressed
		{
			get { return false; }
		}

		private bool AnyChildPressed()
		{
			foreach (ToolBase tool in this.Tools)
			{
				if (tool.IsPressedInternal)
					return true;
			}

			return false;
		}

		/// <summary>True while the menu is dropped down.</summary>
		public bool IsOpen
		{
			get
			{
				PopupMenuTool root = this.RootOrSelf as PopupMenuTool;
				return (this.window != null && this.window.Visible) || (root != null && root.window != null && root.window.Visible);
			}
		}

		UltraToolbarsManager IToolsCollectionOwner.Manager
		{
			get { return this.ToolbarsManager; }
		}

		bool IPopupItem.IsDisplayed
		{
			get { return this.IsOpen; }
		}

		void IPopupItem.Open(Control owner, Rectangle exclusionRect)
		{
			this.ShowPopup(new Point(exclusionRect.Left, exclusionRect.Bottom), exclusionRect, DropDownPosition.BelowExcludedRectangleLeftAligned, owner, false, owner);
		}

		void IPopupItem.Close()
		{
			this.ClosePopup();
		}

		/// <summary>Shows the menu at the given screen location.</summary>
		public void ShowPopup(Point location)
		{
			this.ShowPopup(location, Rectangle.Empty, DropDownPosition.BelowExcludedRectangleLeftAligned, null, false, null);
		}

		/// <summary>Shows the menu at the given screen location for the given control.</summary>
		public void ShowPopup(Point location, Control sourceControl)
		{
			this.ShowPopup(location, Rectangle.Empty, DropDownPosition.BelowExcludedRectangleLeftAligned, sourceControl, false, sourceControl);
		}

		/// <summary>
		/// Shows the menu: below the exclusion rectangle (left aligned) when one is given, else at the location.
		/// Raises BeforeToolDropdown (cancelable) and AfterToolDropdown on the manager.
		/// </summary>
		public void ShowPopup(Point location, Rectangle exclusionRect, DropDownPosition position, Control owner, bool reserved, Control sourceControl)
		{
			if (this.IsOpen)
				return;

			UltraToolbarsManager manager = this.ToolbarsManager;
			if (manager != null && !manager.RaiseBeforeToolDropdown(this, sourceControl))
				return;

			Point screen = exclusionRect.IsEmpty ? location : new Point(exclusionRect.Left, exclusionRect.Bottom);
			this.window = new PopupMenuWindow(this, null, sourceControl ?? owner);
			this.window.ShowAt(screen, exclusionRect);

			if (manager != null)
				manager.RaiseAfterToolDropdown(this);
		}

		internal void ShowAsSubMenu(PopupMenuWindow parentWindow, Rectangle itemScreenRect)
		{
			if (this.window != null && this.window.Visible)
				return;

			UltraToolbarsManager manager = this.ToolbarsManager;
			if (manager != null && !manager.RaiseBeforeToolDropdown(this, parentWindow.SourceControl))
				return;

			this.window = new PopupMenuWindow(this, parentWindow, parentWindow.SourceControl);
			this.window.ShowAt(new Point(itemScreenRect.Right, itemScreenRect.Top), Rectangle.Empty);

			if (manager != null)
				manager.RaiseAfterToolDropdown(this);
		}

		/// <summary>Closes the menu and its open submenus; raises AfterToolCloseup for each.</summary>
		public void ClosePopup()
		{
			PopupMenuWindow w = this.window;
			if (w == null)
			{
				PopupMenuTool root = this.RootOrSelf as PopupMenuTool;
				w = root != null ? root.window : null;
			}

			if (w != null)
				w.CloseMenu();
		}

		internal void OnWindowClosed(PopupMenuWindow closed)
		{
			if (this.window == closed)
				this.window = null;

			PopupMenuTool root = this.RootOrSelf as PopupMenuTool;
			if (root != null && root.window == closed)
				root.window = null;
		}

		internal override void CopyToolState(ToolBase source)
		{
			base.CopyToolState(source);

			PopupMenuTool other = source as PopupMenuTool;
			if (other != null && other.settings != null)
				this.Settings.LabelDisplayStyle = other.settings.LabelDisplayStyle;
		}

		/// <summary>Closes the menu when the tool is disposed.</summary>
		protected override void OnDispose()
		{
			if (this.window != null)
				this.window.CloseMenu();

			base.OnDispose();
		}

		/// <summary>Creates a copy of the tool.</summary>
		protected override ToolBase Clone(bool cloneNewInstance)
		{
			PopupMenuTool tool = new PopupMenuTool(this.Key);
			tool.InitializeFrom(this, cloneNewInstance);
			return tool;
		}
	}

	/// <summary>The settings of a popup menu.</summary>
	public class PopupMenuSettings
	{
		/// <summary>How label tools appear on the menu.</summary>
		public LabelMenuDisplayStyle LabelDisplayStyle { get; set; }
	}

	#endregion // PopupMenuTool

	#region PopupRibbonGroupTool

	/// <summary>A tool that drops down a ribbon group (for example a group put on the quick access toolbar).</summary>
	public class PopupRibbonGroupTool : PopupToolBase
	{
		private string groupKey;

		/// <summary>Creates a popup ribbon group tool with the given key.</summary>
		public PopupRibbonGroupTool(string key) : base(key)
		{
		}

		/// <summary>The key of the ribbon group the tool drops down.</summary>
		public string GroupKey
		{
			get
			{
				if (this.groupKey == null)
				{
					PopupRibbonGroupTool root = this.UnderlyingTool as PopupRibbonGroupTool;
					if (root != null && root != this)
						return root.groupKey;
				}

				return this.groupKey;
			}
			set { this.groupKey = value; }
		}

		/// <summary>The ribbon group the tool drops down, or null.</summary>
		public RibbonGroup Group
		{
			get
			{
				UltraToolbarsManager manager = this.ToolbarsManager;
				string key = this.GroupKey;
				if (manager == null || key == null)
					return null;

				foreach (RibbonTab tab in manager.Ribbon.Tabs)
				{
					if (tab.Groups.Exists(key))
						return tab.Groups[key];
				}

				return null;
			}
		}

		internal override void CopyToolState(ToolBase source)
		{
			base.CopyToolState(source);

			PopupRibbonGroupTool other = source as PopupRibbonGroupTool;
			if (other != null)
				this.groupKey = other.GroupKey;
		}

		/// <summary>Creates a copy of the tool.</summary>
		protected override ToolBase Clone(bool cloneNewInstance)
		{
			PopupRibbonGroupTool tool = new PopupRibbonGroupTool(this.Key);
			tool.InitializeFrom(this, cloneNewInstance);
			return tool;
		}
	}

	#endregion // PopupRibbonGroupTool
}
