// Stand-in for the toolbars manager's drop-down menus, written from the callers in src/. Not the vendor's code.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	#region PopupMenuWindow

	internal sealed class PopupMenuWindow : Form
	{
		#region Members

		private const int ItemHeight = 22;
		private const int SeparatorHeight = 7;
		private const int TextLeft = 28;

		private static readonly List<PopupMenuWindow> openWindows = new List<PopupMenuWindow>();
		private static OutsideClickFilter outsideClickFilter;

		private readonly PopupMenuTool menu;
		private readonly PopupMenuWindow parentWindow;
		private readonly Control sourceControl;
		private readonly UltraToolbarsManager manager;
		private readonly PopupMenuSurface surface;
		private PopupMenuWindow childWindow;
		private bool closing;

		#endregion // Members

		#region Constructor

		public PopupMenuWindow(PopupMenuTool menu, PopupMenuWindow parentWindow, Control sourceControl)
		{
			this.menu = menu;
			this.parentWindow = parentWindow;
			this.sourceControl = sourceControl;
			this.manager = menu.ToolbarsManager;

			this.FormBorderStyle = FormBorderStyle.None;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.BackColor = SystemColors.ControlDark;
			this.Padding = new Padding(1);

			this.surface = new PopupMenuSurface(this);
			this.surface.Dock = DockStyle.Fill;
			this.Controls.Add(this.surface);
		}

		#endregion // Constructor

		#region Properties

		public Control SourceControl
		{
			get { return this.sourceControl; }
		}

		public UltraToolbarsManager Manager
		{
			get { return this.manager; }
		}

		#endregion // Properties

		#region Layout

		internal sealed class ItemLayout
		{
			public ToolBase Tool;
			public Rectangle Rect;
			public int SeparatorY = -1;
		}

		internal List<ItemLayout> ComputeLayout()
		{
			List<ItemLayout> items = new List<ItemLayout>();
			int width = 150;
			int y = 2;
			Font font = this.surface.Font;

			foreach (ToolBase tool in this.menu.Tools)
			{
				if (!tool.VisibleResolved || !tool.IsVisibleOnMenusInternal)
					continue;

				ItemLayout item = new ItemLayout();
				item.Tool = tool;

				if (tool.InstanceProps.IsFirstInGroup && items.Count > 0)
				{
					item.SeparatorY = y + SeparatorHeight / 2;
					y += SeparatorHeight;
				}

				Size size;
				Control control = tool is ControlContainerTool ? tool.Control : null;
				if (control != null)
					size = new Size(control.Width + 8, control.Height + 6);
				else
					size = new Size(TextRenderer.MeasureText(tool.CaptionResolved, font).Width + TextLeft + 40, ItemHeight);

				tool.AdjustMenuItemSizeInternal(ref size);
				item.Rect = new Rectangle(2, y, size.Width, size.Height);
				width = Math.Max(width, size.Width);
				y += size.Height;
				items.Add(item);
			}

			foreach (ItemLayout item in items)
				item.Rect.Width = width;

			return items;
		}

		#endregion // Layout

		#region Show and close

		public void ShowAt(Point screenLocation, Rectangle exclusionRect)
		{
			List<ItemLayout> items = this.ComputeLayout();
			int width = 4, height = 4;
			foreach (ItemLayout item in items)
			{
				width = Math.Max(width, item.Rect.Right + 2);
				height = Math.Max(height, item.Rect.Bottom + 2);
			}

			Size size = new Size(width + this.Padding.Horizontal, height + this.Padding.Vertical);
			Rectangle area = Screen.FromPoint(screenLocation).WorkingArea;
			int x = screenLocation.X;
			int y = screenLocation.Y;

			if (x + size.Width > area.Right)
				x = this.parentWindow != null ? this.parentWindow.Left - size.Width : area.Right - size.Width;

			if (y + size.Height > area.Bottom)
				y = (exclusionRect.IsEmpty ? area.Bottom : exclusionRect.Top) - size.Height;

			this.Bounds = new Rectangle(Math.Max(area.Left, x), Math.Max(area.Top, y), size.Width, size.Height);

			lock (openWindows)
			{
				openWindows.Add(this);

				if (outsideClickFilter == null)
				{
					outsideClickFilter = new OutsideClickFilter();
					Application.AddMessageFilter(outsideClickFilter);
				}
			}

			if (this.parentWindow != null)
				this.parentWindow.childWindow = this;

			Form owner = this.parentWindow ?? (this.sourceControl != null ? this.sourceControl.FindForm() : null);
			if (owner != null && !owner.IsDisposed && owner.Visible && owner != this)
				this.Show(owner);
			else
				this.Show();

			// The tools' elements exist as soon as the menu is shown.
			this.surface.MainUIElement.VerifyChildElements();
			this.surface.Focus();
		}

		public void OpenSubMenu(PopupMenuTool instance)
		{
			if (this.childWindow != null)
			{
				if (this.childWindow.menu == instance)
					return;

				this.childWindow.CloseMenu();
			}

			Rectangle itemRect = Rectangle.Empty;
			foreach (ItemLayout item in this.ComputeLayout())
			{
				if (item.Tool == instance)
					itemRect = this.surface.RectangleToScreen(item.Rect);
			}

			instance.ShowAsSubMenu(this, itemRect);
		}

		private void FocusSurface()
		{
			if (!this.ContainsFocus)
				this.Activate();

			this.surface.Focus();
		}

		public void OnItemHover(ToolBase tool)
		{
			PopupMenuTool popup = tool as PopupMenuTool;
			if (popup != null && tool.EnabledResolved)
				this.OpenSubMenu(popup);
			else if (this.childWindow != null)
				this.childWindow.CloseMenu();
		}

		public void CloseMenu()
		{
			if (this.closing)
				return;

			this.closing = true;

			if (this.childWindow != null)
				this.childWindow.CloseMenu();

			if (this.parentWindow != null && this.parentWindow.childWindow == this)
			{
				this.parentWindow.childWindow = null;

				if (this.ContainsFocus && this.parentWindow.Visible)
					this.parentWindow.FocusSurface();
			}

			// Hosted controls are given back before the window goes away.
			foreach (Control control in new List<Control>(this.surface.HostedControls))
				this.surface.Controls.Remove(control);

			foreach (ToolBase tool in this.menu.Tools)
				tool.uiElement = null;

			this.Hide();

			lock (openWindows)
				openWindows.Remove(this);

			if (this.manager != null)
			{
				ToolBase active = this.manager.ActiveTool;
				if (active != null && active.ParentCollection == this.menu.Tools)
					this.manager.SetActiveTool(this.parentWindow != null ? this.parentWindow.FindTool(this.menu) : null);
			}

			this.menu.OnWindowClosed(this);

			if (this.manager != null)
				this.manager.RaiseAfterToolCloseup(this.menu);

			if (this.IsHandleCreated)
				this.BeginInvoke(new MethodInvoker(this.Dispose));
			else
				this.Dispose();
		}

		private ToolBase FindTool(ToolBase tool)
		{
			return this.menu.Tools.Contains(tool) ? tool : null;
		}

		public static void CloseAll(UltraToolbarsManager manager)
		{
			PopupMenuWindow[] windows;
			lock (openWindows)
				windows = openWindows.ToArray();

			foreach (PopupMenuWindow window in windows)
			{
				if (window.parentWindow == null && (manager == null || window.manager == manager))
					window.CloseMenu();
			}
		}

		internal static PopupMenuWindow FindWindow(ToolBase tool)
		{
			if (tool == null)
				return null;

			lock (openWindows)
				return openWindows.Find(w => w.menu.Tools.Contains(tool));
		}

		public static void OnActiveToolChanged(ToolBase oldTool, ToolBase newTool)
		{
			PopupMenuWindow oldWindow = FindWindow(oldTool);
			PopupMenuWindow newWindow = FindWindow(newTool);

			if (oldWindow != null)
				oldWindow.surface.Invalidate();

			if (newWindow == null)
				return;

			newWindow.surface.Invalidate();

			Control control = newTool is ControlContainerTool ? newTool.Control : null;
			if (control != null && control.Parent == newWindow.surface)
			{
				if (!control.ContainsFocus)
					control.Focus();
			}
			else if (newWindow.Visible && !newWindow.surface.Focused)
			{
				newWindow.FocusSurface();
			}
		}

		protected override bool ShowWithoutActivation
		{
			get { return false; }
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			if (keyData == Keys.Escape)
			{
				this.ProcessNavigationKey(Keys.Escape);
				return true;
			}

			return base.ProcessDialogKey(keyData);
		}

		#endregion // Show and close

		#region Keyboard

		public void ProcessNavigationKey(Keys keyCode)
		{
			ToolBase active = this.manager != null ? this.manager.ActiveTool : null;
			if (active != null && active.ParentCollection != this.menu.Tools)
				active = null;

			bool handled = active != null && active.PreProcessNavigationKeyInternal(keyCode);

			if (!handled)
				this.DefaultNavigation(keyCode, active);

			if (active != null)
				active.PostProcessNavigationKeyInternal(keyCode);
		}

		private void DefaultNavigation(Keys keyCode, ToolBase active)
		{
			bool shift = (Control.ModifierKeys & Keys.Shift) == Keys.Shift;

			switch (keyCode)
			{
				case Keys.Down:
				case Keys.Up:
				case Keys.Tab:
					bool forward = keyCode == Keys.Down || (keyCode == Keys.Tab && !shift);
					ToolBase next = this.NextSelectableTool(active, forward);
					if (next != null)
						next.IsActiveTool = true;
					break;

				case Keys.Return:
				case Keys.Right:
					PopupMenuTool popup = active as PopupMenuTool;
					if (popup != null)
						this.OpenSubMenu(popup);
					else if (active != null && keyCode == Keys.Return && !(active is LabelTool))
						this.ClickItem(active);
					break;

				case Keys.Left:
					if (this.parentWindow != null)
						this.CloseMenu();
					break;

				case Keys.Escape:
					if (this.manager != null)
						this.manager.ProcessEscapeKey();

					if (this.parentWindow != null)
						this.CloseMenu();
					else
						this.CloseMenu();
					break;
			}
		}

		private ToolBase NextSelectableTool(ToolBase from, bool forward)
		{
			List<ToolBase> tools = new List<ToolBase>();
			foreach (ItemLayout item in this.ComputeLayout())
			{
				if (item.Tool.EnabledResolved && !(item.Tool is LabelTool))
					tools.Add(item.Tool);
			}

			if (tools.Count == 0)
				return null;

			int index = from != null ? tools.IndexOf(from) : -1;
			if (index < 0)
				return forward ? tools[0] : tools[tools.Count - 1];

			index = (index + (forward ? 1 : tools.Count - 1)) % tools.Count;
			return tools[index];
		}

		internal void ClickItem(ToolBase tool)
		{
			if (tool == null || !tool.EnabledResolved || tool is LabelTool)
				return;

			PopupMenuTool popup = tool as PopupMenuTool;
			if (popup != null)
			{
				this.OpenSubMenu(popup);
				return;
			}

			if (tool is ControlContainerTool)
				return;

			if (this.manager != null)
			{
				this.manager.ClickTool(tool);
			}
			else
			{
				CloseAll(null);
				tool.OnClicked();
			}
		}

		#endregion // Keyboard

		#region OutsideClickFilter

		// Closes the menus when the mouse goes down outside them.
		private sealed class OutsideClickFilter : IMessageFilter
		{
			public bool PreFilterMessage(ref Message m)
			{
				switch (m.Msg)
				{
					case 0x201: // WM_LBUTTONDOWN
					case 0x204: // WM_RBUTTONDOWN
					case 0x207: // WM_MBUTTONDOWN
					case 0xA1:  // WM_NCLBUTTONDOWN
					case 0xA4:  // WM_NCRBUTTONDOWN
						bool any;
						lock (openWindows)
							any = openWindows.Count > 0;

						if (!any)
							break;

						Control control = Control.FromChildHandle(m.HWnd);
						Form form = control != null ? control.FindForm() : null;
						if (!(form is PopupMenuWindow) && !(control is PopupMenuWindow))
							CloseAll(null);
						break;
				}

				return false;
			}
		}

		#endregion // OutsideClickFilter
	}

	#endregion // PopupMenuWindow

	#region PopupMenuSurface

	internal sealed class PopupMenuSurface : UltraControlBase
	{
		private readonly PopupMenuWindow window;
		private PopupMenuUIElement element;

		public PopupMenuSurface(PopupMenuWindow window)
		{
			this.window = window;
			this.BackColor = SystemColors.Menu;

			Appearance menuAppearance = window.Manager != null ? window.Manager.MenuSettings.Appearance as Appearance : null;
			if (menuAppearance != null && !menuAppearance.BackColor.IsEmpty)
				this.BackColor = menuAppearance.BackColor;
			this.SetStyle(ControlStyles.Selectable, true);
			this.TabStop = true;
		}

		public PopupMenuWindow Window
		{
			get { return this.window; }
		}

		protected override ControlUIElementBase ControlUIElement
		{
			get
			{
				if (this.element == null)
					this.element = new PopupMenuUIElement(this);

				return this.element;
			}
		}

		internal IEnumerable<Control> HostedControls
		{
			get
			{
				foreach (Control control in this.Controls)
					yield return control;
			}
		}

		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
				case Keys.Tab:
				case Keys.Return:
				case Keys.Escape:
					return true;
			}

			return base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);

			if (!e.Handled)
			{
				this.window.ProcessNavigationKey(e.KeyCode);
				e.Handled = true;
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			this.Invalidate();
		}
	}

	#endregion // PopupMenuSurface

	#region PopupMenuUIElement

	internal sealed class PopupMenuUIElement : ControlUIElementBase
	{
		private readonly PopupMenuSurface surface;
		private readonly List<int> separators = new List<int>();

		public PopupMenuUIElement(PopupMenuSurface surface) : base(surface, surface)
		{
			this.surface = surface;
		}

		public override IUIElementCreationFilter CreationFilter
		{
			get
			{
				UltraToolbarsManager manager = this.surface.Window.Manager;
				return manager != null ? manager.CreationFilter : null;
			}
		}

		public override IUIElementDrawFilter DrawFilter
		{
			get
			{
				UltraToolbarsManager manager = this.surface.Window.Manager;
				return manager != null ? manager.DrawFilter : null;
			}
		}

		protected override void PositionChildElements()
		{
			foreach (UIElement old in this.ChildElements)
			{
				if (!(old is MenuItemUIElement))
					old.Dispose();
			}

			this.ChildElements.Clear();
			this.separators.Clear();

			foreach (PopupMenuWindow.ItemLayout item in this.surface.Window.ComputeLayout())
			{
				ToolBase tool = item.Tool;

				if (item.SeparatorY >= 0)
					this.separators.Add(item.SeparatorY);

				UIElement element = tool.GetMenuUIElementInternal(this, tool);
				if (element == null)
					element = new MenuItemUIElement(this, tool);

				element.Rect = item.Rect;
				tool.uiElement = element;
				this.ChildElements.Add(element);

				Control control = tool is ControlContainerTool ? tool.Control : null;
				if (control != null)
				{
					if (control.Parent != this.surface)
					{
						if (control.Parent != null)
							control.Parent.Controls.Remove(control);

						this.surface.Controls.Add(control);
					}

					control.Location = new Point(item.Rect.X + 4, item.Rect.Y + 3);
					control.Visible = true;
				}
			}
		}

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			Rectangle rect = this.Rect;
			foreach (int y in this.separators)
				drawParams.Graphics.DrawLine(SystemPens.ControlDark, rect.Left + TextLeftMargin, y, rect.Right - 4, y);
		}

		private const int TextLeftMargin = 26;
	}

	#endregion // PopupMenuUIElement

	#region MenuItemUIElement

	internal sealed class MenuItemUIElement : UIElement
	{
		private readonly ToolBase tool;

		public MenuItemUIElement(UIElement parent, ToolBase tool) : base(parent)
		{
			this.tool = tool;
			this.PrimaryContext = tool;
		}

		public override bool Enabled
		{
			get { return this.tool.EnabledResolved; }
		}

		private bool IsHeader
		{
			get
			{
				PopupMenuTool menu = this.tool.OwningMenu;
				return this.tool is LabelTool && menu != null && menu.Settings.LabelDisplayStyle == LabelMenuDisplayStyle.Header;
			}
		}

		private bool IsHot
		{
			get
			{
				UltraToolbarsManager manager = this.tool.ToolbarsManager;
				return manager != null && manager.ActiveTool == this.tool && this.tool.DrawAsActiveInternal && this.tool.EnabledResolved;
			}
		}

		// The tool's appearances, then the menu settings: hot-tracked, pressed, then normal.
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraToolbarsManager manager = this.tool.ToolbarsManager;
			SharedProps shared = this.tool.SharedProps;
			AppearancesHolder own = shared.HasAppearancesSmall ? shared.AppearancesSmall : null;
			MenuSettings settings = manager != null ? manager.MenuSettings : null;

			if (this.IsHot)
			{
				Merge(own != null ? own.HotTrackAppearance : null, ref appearance, ref requestedProps);
				Merge(settings != null ? settings.HotTrackAppearance : null, ref appearance, ref requestedProps);
			}

			if (this.tool.IsPressedInternal)
			{
				Merge(own != null ? own.PressedAppearance : null, ref appearance, ref requestedProps);
				Merge(settings != null ? settings.PressedAppearance : null, ref appearance, ref requestedProps);
			}

			Merge(own != null ? own.Appearance : null, ref appearance, ref requestedProps);
			Merge(settings != null ? settings.ToolAppearance : null, ref appearance, ref requestedProps);
		}

		private static void Merge(AppearanceBase source, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if (source != null)
				source.MergeData(ref appearance, ref requestedProps);
		}

		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			if (this.tool is ControlContainerTool)
				return;

			Graphics g = drawParams.Graphics;
			Rectangle rect = this.Rect;
			AppearanceData appearance = drawParams.AppearanceData;

			if (appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
			{
				using (SolidBrush brush = new SolidBrush(appearance.BackColor))
					g.FillRectangle(brush, Rectangle.Inflate(rect, -1, -1));
			}
			else if (this.IsHeader)
				g.FillRectangle(SystemBrushes.ControlLight, rect);
			else if (this.IsHot)
				g.FillRectangle(SystemBrushes.GradientInactiveCaption, Rectangle.Inflate(rect, -1, -1));
		}

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			if (this.tool is ControlContainerTool)
				return;

			Graphics g = drawParams.Graphics;
			Rectangle rect = this.Rect;
			bool enabled = this.tool.EnabledResolved;
			AppearanceData appearance = drawParams.AppearanceData;
			Color color = !enabled ? SystemColors.GrayText : appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor) ? appearance.ForeColor : SystemColors.MenuText;

			if (this.tool.IsPressedInternal)
			{
				Rectangle box = new Rectangle(rect.Left + 5, rect.Top + (rect.Height - 14) / 2, 14, 14);
				g.DrawRectangle(SystemPens.Highlight, box);
				using (Pen pen = new Pen(color, 2f))
				{
					g.DrawLines(pen, new Point[] { new Point(box.Left + 3, box.Top + 7), new Point(box.Left + 6, box.Top + 10), new Point(box.Left + 11, box.Top + 4) });
				}
			}

			Font font = this.surfaceFont();
			Rectangle textRect = new Rectangle(rect.Left + 28, rect.Top, rect.Width - 28 - 18, rect.Height);
			if (this.IsHeader)
				textRect = new Rectangle(rect.Left + 6, rect.Top, rect.Width - 12, rect.Height);

			using (Font drawFont = this.IsHeader ? new Font(font, FontStyle.Bold) : null)
			{
				TextRenderer.DrawText(g, this.tool.CaptionResolved, drawFont ?? font, textRect, color,
					TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
			}

			if (this.tool is PopupMenuTool)
			{
				int x = rect.Right - 12;
				int y = rect.Top + rect.Height / 2;
				using (SolidBrush brush = new SolidBrush(color))
					g.FillPolygon(brush, new Point[] { new Point(x, y - 4), new Point(x + 4, y), new Point(x, y + 4) });
			}
		}

		private Font surfaceFont()
		{
			Control control = this.Control;
			return control != null ? control.Font : Control.DefaultFont;
		}

		protected override void OnMouseEnter()
		{
			if (this.tool.EnabledResolved && !(this.tool is LabelTool))
				this.tool.IsActiveTool = true;

			PopupMenuSurface surface = this.Control as PopupMenuSurface;
			if (surface != null)
				surface.Window.OnItemHover(this.tool);

			this.Invalidate();
		}

		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			captureMouseForElement = this;
			return true;
		}

		protected override void OnClick()
		{
			PopupMenuSurface surface = this.Control as PopupMenuSurface;
			if (surface != null)
				surface.Window.ClickItem(this.tool);
		}
	}

	#endregion // MenuItemUIElement
}
