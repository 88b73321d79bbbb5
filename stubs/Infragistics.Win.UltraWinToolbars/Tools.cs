// Stand-in for the toolbars manager's tool types, written from the callers in src/. Not the vendor's code.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	#region ButtonTool

	public class ButtonTool : ToolBase
	{
		public ButtonTool(string key) : base(key)
		{
		}

		protected override ToolBase Clone(bool cloneNewInstance)
		{
			ButtonTool tool = new ButtonTool(this.Key);
			tool.InitializeFrom(this, cloneNewInstance);
			return tool;
		}
	}

	#endregion // ButtonTool

	#region StateButtonTool

	public class StateButtonTool : ToolBase
	{
		public StateButtonTool(string key) : base(key)
		{
		}

		public bool Checked
		{
			get { return this.SharedProps.stateChecked; }
			set { this.SharedProps.stateChecked = value; }
		}

		protected override bool IsPressed
		{
			get { return this.Checked; }
		}

		internal override void OnClicked()
		{
			this.Checked = !this.Checked;
			base.OnClicked();
		}

		protected override ToolBase Clone(bool cloneNewInstance)
		{
			StateButtonTool tool = new StateButtonTool(this.Key);
			tool.InitializeFrom(this, cloneNewInstance);
			return tool;
		}
	}

	#endregion // StateButtonTool

	#region LabelTool

	public class LabelTool : ToolBase
	{
		public LabelTool(string key) : base(key)
		{
		}

		protected override ToolBase Clone(bool cloneNewInstance)
		{
			LabelTool tool = new LabelTool(this.Key);
			tool.InitializeFrom(this, cloneNewInstance);
			return tool;
		}
	}

	#endregion // LabelTool

	#region ListTool

	public class ListTool : ToolBase
	{
		public ListTool(string key) : base(key)
		{
		}

		protected override ToolBase Clone(bool cloneNewInstance)
		{
			ListTool tool = new ListTool(this.Key);
			tool.InitializeFrom(this, cloneNewInstance);
			return tool;
		}
	}

	#endregion // ListTool

	#region MdiMergePlaceholderTool

	public class MdiMergePlaceholderTool : ToolBase
	{
		public MdiMergePlaceholderTool(string key) : base(key)
		{
		}

		protected override ToolBase Clone(bool cloneNewInstance)
		{
			MdiMergePlaceholderTool tool = new MdiMergePlaceholderTool(this.Key);
			tool.InitializeFrom(this, cloneNewInstance);
			return tool;
		}
	}

	#endregion // MdiMergePlaceholderTool

	#region ControlContainerTool

	public class ControlContainerTool : ToolBase
	{
		private Control control;

		public ControlContainerTool(string key) : base(key)
		{
		}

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

		protected override ToolBase Clone(bool cloneNewInstance)
		{
			ControlContainerTool tool = new ControlContainerTool(this.Key);
			tool.InitializeFrom(this, cloneNewInstance);
			return tool;
		}
	}

	#endregion // ControlContainerTool

	#region PopupToolBase

	public abstract class PopupToolBase : ToolBase
	{
		private DropDownArrowStyle dropDownArrowStyle;

		protected PopupToolBase(string key) : base(key)
		{
		}

		public DropDownArrowStyle DropDownArrowStyle
		{
			get { return this.dropDownArrowStyle; }
			set { this.dropDownArrowStyle = value; }
		}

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

	public class PopupMenuTool : PopupToolBase, IToolsCollectionOwner, IPopupItem
	{
		private ToolsCollection tools;
		private PopupMenuSettings settings;
		internal PopupMenuWindow window;

		public PopupMenuTool(string key) : base(key)
		{
			this.tools = new ToolsCollection(this);
		}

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

		public PopupMenuSettings Settings
		{
			get
			{
				if (this.settings == null)
					this.settings = new PopupMenuSettings();

				return this.settings;
			}
		}

		public bool Checked
		{
			get { return this.SharedProps.stateChecked; }
			set { this.SharedProps.stateChecked = value; }
		}

		protected override bool IsPressed
		{
			get { return this.Checked || (this.DisplayAsPressedWhenAnyChildMenuItemIsPressed && this.AnyChildPressed()); }
		}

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

		public void ShowPopup(Point location)
		{
			this.ShowPopup(location, Rectangle.Empty, DropDownPosition.BelowExcludedRectangleLeftAligned, null, false, null);
		}

		public void ShowPopup(Point location, Control sourceControl)
		{
			this.ShowPopup(location, Rectangle.Empty, DropDownPosition.BelowExcludedRectangleLeftAligned, sourceControl, false, sourceControl);
		}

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

		protected override void OnDispose()
		{
			if (this.window != null)
				this.window.CloseMenu();

			base.OnDispose();
		}

		protected override ToolBase Clone(bool cloneNewInstance)
		{
			PopupMenuTool tool = new PopupMenuTool(this.Key);
			tool.InitializeFrom(this, cloneNewInstance);
			return tool;
		}
	}

	public class PopupMenuSettings
	{
		public LabelMenuDisplayStyle LabelDisplayStyle { get; set; }
	}

	#endregion // PopupMenuTool

	#region PopupRibbonGroupTool

	public class PopupRibbonGroupTool : PopupToolBase
	{
		private string groupKey;

		public PopupRibbonGroupTool(string key) : base(key)
		{
		}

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

		protected override ToolBase Clone(bool cloneNewInstance)
		{
			PopupRibbonGroupTool tool = new PopupRibbonGroupTool(this.Key);
			tool.InitializeFrom(this, cloneNewInstance);
			return tool;
		}
	}

	#endregion // PopupRibbonGroupTool
}
