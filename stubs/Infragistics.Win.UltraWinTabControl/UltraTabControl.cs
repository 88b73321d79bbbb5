// Stand-in for the vendor's tab control, written from the callers in src/. Not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabControl
{
	public class SelectedTabChangedEventArgs : EventArgs
	{
		public SelectedTabChangedEventArgs(UltraTab tab)
		{
			this.Tab = tab;
		}

		public UltraTab Tab { get; private set; }
	}

	public delegate void SelectedTabChangedEventHandler(object sender, SelectedTabChangedEventArgs e);

	public class UltraTab
	{
		public UltraTab(string key, string text)
		{
			this.Key = key;
			this.Text = text;
			this.TabPage = new UltraTabPageControl();
		}

		public string Key { get; set; }

		public string Text { get; set; }

		public UltraTabPageControl TabPage { get; private set; }

		public UltraTabControl TabControl { get; internal set; }

		public bool Selected
		{
			get { return this.TabControl != null && this.TabControl.SelectedTab == this; }
		}
	}

	[ToolboxItem(false)]
	public class UltraTabPageControl : Panel
	{
	}

	public class UltraTabsCollection : IEnumerable<UltraTab>
	{
		private readonly List<UltraTab> tabs = new List<UltraTab>();
		private readonly UltraTabControl tabControl;

		internal UltraTabsCollection(UltraTabControl tabControl)
		{
			this.tabControl = tabControl;
		}

		public UltraTab this[int index]
		{
			get { return this.tabs[index]; }
		}

		public UltraTab this[string key]
		{
			get
			{
				UltraTab tab = this.tabs.Find(t => string.Equals(t.Key, key, StringComparison.OrdinalIgnoreCase));

				if (tab == null)
					throw new KeyNotFoundException(key);

				return tab;
			}
		}

		public bool Exists(string key)
		{
			return this.tabs.Exists(t => string.Equals(t.Key, key, StringComparison.OrdinalIgnoreCase));
		}

		public UltraTab Add(string key, string text)
		{
			if (key != null && this.Exists(key))
				throw new ArgumentException(key);

			UltraTab tab = new UltraTab(key, text);
			tab.TabControl = this.tabControl;
			this.tabs.Add(tab);
			this.tabControl.OnTabAdded(tab);
			return tab;
		}

		public IEnumerator<UltraTab> GetEnumerator()
		{
			return this.tabs.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.tabs.GetEnumerator();
		}
	}

	public class UltraTabControl : UltraControlBase, ISupportInitialize
	{
		private readonly UltraTabsCollection tabs;
		private UltraTab selectedTab;
		private TabControlUIElement uiElement;

		public UltraTabControl()
		{
			this.tabs = new UltraTabsCollection(this);
			this.SetStyle(ControlStyles.ContainerControl | ControlStyles.Selectable, true);
			this.Size = new Size(300, 200);
		}

		public event SelectedTabChangedEventHandler SelectedTabChanged;

		public UltraTabsCollection Tabs
		{
			get { return this.tabs; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraTab SelectedTab
		{
			get { return this.selectedTab; }
			set
			{
				if (this.selectedTab == value)
					return;

				this.selectedTab = value;
				this.PerformLayout();
				this.DirtyAllElements();

				SelectedTabChangedEventHandler handler = this.SelectedTabChanged;
				if (handler != null)
					handler(this, new SelectedTabChangedEventArgs(value));
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TabControlUIElement UIElement
		{
			get { return this.uiElement ?? (this.uiElement = new TabControlUIElement(this)); }
		}

		protected override ControlUIElementBase ControlUIElement
		{
			get { return this.UIElement; }
		}

		public override Rectangle DisplayRectangle
		{
			get
			{
				Rectangle client = this.ClientRectangle;
				int top = this.TabStripHeight;
				return new Rectangle(client.Left + 1, client.Top + top + 1, Math.Max(0, client.Width - 2), Math.Max(0, client.Height - top - 2));
			}
		}

		internal int TabStripHeight
		{
			get { return this.Font.Height + 8; }
		}

		internal void OnTabAdded(UltraTab tab)
		{
			this.Controls.Add(tab.TabPage);

			if (this.selectedTab == null)
				this.SelectedTab = tab;
			else
				this.PerformLayout();

			this.DirtyAllElements();
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);

			foreach (UltraTab tab in this.tabs)
			{
				tab.TabPage.Bounds = this.DisplayRectangle;
				tab.TabPage.Visible = tab == this.selectedTab;
			}
		}

		void ISupportInitialize.BeginInit()
		{
			this.SuspendLayout();
		}

		void ISupportInitialize.EndInit()
		{
			this.ResumeLayout(true);
		}
	}

	public class TabControlUIElement : ControlUIElementBase
	{
		private readonly UltraTabControl tabControl;

		public TabControlUIElement(UltraTabControl tabControl) : base(tabControl, tabControl)
		{
			this.tabControl = tabControl;
		}

		protected override void PositionChildElements()
		{
			this.ChildElements.Clear();

			int x = this.Rect.Left + 2;
			foreach (UltraTab tab in this.tabControl.Tabs)
			{
				int width = TextRenderer.MeasureText(tab.Text ?? string.Empty, this.tabControl.Font).Width + 16;
				TabItemUIElement item = new TabItemUIElement(this, tab);
				item.Rect = new Rectangle(x, this.Rect.Top + 2, width, this.tabControl.TabStripHeight - 2);
				this.ChildElements.Add(item);
				x += width;
			}
		}

		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			Rectangle rect = this.Rect;
			int top = this.tabControl.TabStripHeight;
			drawParams.DrawBorders(UIElementBorderStyle.Solid, Border3DSide.All, SystemColors.ControlDark,
				new Rectangle(rect.Left, rect.Top + top, rect.Width, Math.Max(0, rect.Height - top)), drawParams.InvalidRect);
		}
	}

	public class TabItemUIElement : UIElement
	{
		private readonly UltraTab tab;

		public TabItemUIElement(UIElement parent, UltraTab tab) : base(parent)
		{
			this.tab = tab;
			this.PrimaryContext = tab;
			this.BorderStyle = UIElementBorderStyle.Solid;
			this.BorderSides = Border3DSide.Left | Border3DSide.Top | Border3DSide.Right;
		}

		protected override bool DrawsFocusRect
		{
			get { return this.tab.Selected; }
		}

		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			if (e.Button != MouseButtons.Left || this.tab.TabControl == null)
				return false;

			this.tab.TabControl.SelectedTab = this.tab;
			return true;
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			appearance.BackColor = this.tab.Selected ? SystemColors.Window : SystemColors.Control;
			appearance.TextHAlign = HAlign.Center;
			appearance.FontData.Bold = this.tab.Selected ? DefaultableBoolean.True : DefaultableBoolean.Default;
		}

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			drawParams.DrawString(this.Rect, this.tab.Text, this.Enabled, System.Drawing.Text.HotkeyPrefix.Show, false);
		}
	}
}
