// Stand-in for the vendor's tab control, written from the callers in src/. Not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>Arguments of SelectedTabChanged.</summary>
	public class SelectedTabChangedEventArgs : EventArgs
	{
		/// <summary>Creates the arguments.</summary>
		public SelectedTabChangedEventArgs(UltraTab tab)
		{
			this.Tab = tab;
		}

		/// <summary>The tab selected now.</summary>
		public UltraTab Tab { get; private set; }
	}

	/// <summary>Handler of SelectedTabChanged.</summary>
	public delegate void SelectedTabChangedEventHandler(object sender, SelectedTabChangedEventArgs e);

	/// <summary>A tab of an <see cref="UltraTabControl"/>, with its page.</summary>
	public class UltraTab
	{
		/// <summary>Creates a tab with a key and text.</summary>
		public UltraTab(string key, string text)
		{
			this.Key = key;
			this.Text = text;
			this.TabPage = new UltraTabPageControl();
		}

		/// <summary>The key of the tab.</summary>
		public string Key { get; set; }

		/// <summary>The text on the tab.</summary>
		public string Text { get; set; }

		/// <summary>The page shown while the tab is selected.</summary>
		public UltraTabPageControl TabPage { get; private set; }

		/// <summary>The tab control, or null.</summary>
		public UltraTabControl TabControl { get; internal set; }

		/// <summary>Whether the tab is the selected one.</summary>
		public bool Selected
		{
			get { return this.TabControl != null && this.TabControl.SelectedTab == this; }
		}
	}

	/// <summary>The page of a tab: the controls shown while the tab is selected.</summary>
	[ToolboxItem(false)]
	public class UltraTabPageControl : Panel
	{
	}

	/// <summary>The tabs of a tab control, found by index or key.</summary>
	public class UltraTabsCollection : IEnumerable<UltraTab>
	{
		private readonly List<UltraTab> tabs = new List<UltraTab>();
		private readonly UltraTabControl tabControl;

		internal UltraTabsCollection(UltraTabControl tabControl)
		{
			this.tabControl = tabControl;
		}

		/// <summary>The number of tabs.</summary>
		public int Count
		{
			get { return this.tabs.Count; }
		}

		/// <summary>The tab at the index.</summary>
		public UltraTab this[int index]
		{
			get { return this.tabs[index]; }
		}

		/// <summary>The tab with the key (ignoring case).</summary>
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

		/// <summary>Whether a tab has the key.</summary>
		public bool Exists(string key)
		{
			return this.tabs.Exists(t => string.Equals(t.Key, key, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>Adds a tab with a new page and returns it; the first tab gets selected.</summary>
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

		/// <summary>Enumerates the tabs.</summary>
		public IEnumerator<UltraTab> GetEnumerator()
		{
			return this.tabs.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.tabs.GetEnumerator();
		}
	}

	/// <summary>A row of tabs at the top; the selected tab's page fills the rest.</summary>
	public class UltraTabControl : UltraControlBase, ISupportInitialize
	{
		private readonly UltraTabsCollection tabs;
		private UltraTab selectedTab;
		private TabControlUIElement uiElement;

		/// <summary>Creates the tab control.</summary>
		public UltraTabControl()
		{
			this.tabs = new UltraTabsCollection(this);
			this.SetStyle(ControlStyles.ContainerControl | ControlStyles.Selectable, true);
			this.Size = new Size(300, 200);
		}

		/// <summary>Raised after another tab was selected.</summary>
		public event SelectedTabChangedEventHandler SelectedTabChanged;

		/// <summary>The tabs.</summary>
		public UltraTabsCollection Tabs
		{
			get { return this.tabs; }
		}

		/// <summary>The selected tab, whose page shows.</summary>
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

		/// <summary>The main element.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TabControlUIElement UIElement
		{
			get { return this.uiElement ?? (this.uiElement = new TabControlUIElement(this)); }
		}

		/// <summary>The main element.</summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get { return this.UIElement; }
		}

		/// <summary>The area the pages fill.</summary>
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

		/// <summary>Shows the selected tab's page over the display area and hides the others.</summary>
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

	/// <summary>The main element of a tab control: the tab items and the border of the page area.</summary>
	public class TabControlUIElement : ControlUIElementBase
	{
		private readonly UltraTabControl tabControl;

		/// <summary>Creates the main element.</summary>
		public TabControlUIElement(UltraTabControl tabControl) : base(tabControl, tabControl)
		{
			this.tabControl = tabControl;
		}

		/// <summary>One element per tab, left to right.</summary>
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

		/// <summary>The border of the page area.</summary>
		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			Rectangle rect = this.Rect;
			int top = this.tabControl.TabStripHeight;
			drawParams.DrawBorders(UIElementBorderStyle.Solid, Border3DSide.All, SystemColors.ControlDark,
				new Rectangle(rect.Left, rect.Top + top, rect.Width, Math.Max(0, rect.Height - top)), drawParams.InvalidRect);
		}
	}

	/// <summary>The element of one tab: a click selects the tab.</summary>
	public class TabItemUIElement : UIElement
	{
		private readonly UltraTab tab;

		/// <summary>Creates the element of the tab.</summary>
		public TabItemUIElement(UIElement parent, UltraTab tab) : base(parent)
		{
			this.tab = tab;
			this.PrimaryContext = tab;
			this.BorderStyle = UIElementBorderStyle.Solid;
			this.BorderSides = Border3DSide.Left | Border3DSide.Top | Border3DSide.Right;
		}

		/// <summary>The selected tab draws a focus rectangle while the control has the focus.</summary>
		protected override bool DrawsFocusRect
		{
			get { return this.tab.Selected; }
		}

		/// <summary>Selects the tab.</summary>
		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			if (e.Button != MouseButtons.Left || this.tab.TabControl == null)
				return false;

			this.tab.TabControl.SelectedTab = this.tab;
			return true;
		}

		/// <summary>The selected tab is white, the others grey; bold text on the selected one.</summary>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			appearance.BackColor = this.tab.Selected ? SystemColors.Window : SystemColors.Control;
			appearance.TextHAlign = HAlign.Center;
			appearance.FontData.Bold = this.tab.Selected ? DefaultableBoolean.True : DefaultableBoolean.Default;
		}

		/// <summary>Draws the text.</summary>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			drawParams.DrawString(this.Rect, this.tab.Text, this.Enabled, System.Drawing.Text.HotkeyPrefix.Show, false);
		}
	}
}
