// Stand-in for the vendor's tab control, written from the callers in src/. Not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabControl
{
	#region Event arguments

	/// <summary>Arguments of SelectedTabChanged.</summary>
	public class SelectedTabChangedEventArgs : EventArgs
	{
		private readonly UltraTab previousSelectedTab;
		private readonly UltraTab tab;

		/// <summary>Creates the arguments.</summary>
		public SelectedTabChangedEventArgs(UltraTab previousSelectedTab, UltraTab tab)
		{
			this.previousSelectedTab = previousSelectedTab;
			this.tab = tab;
		}

		/// <summary>The tab selected before.</summary>
		public UltraTab PreviousSelectedTab
		{
			get { return this.previousSelectedTab; }
		}

		/// <summary>The tab selected now.</summary>
		public UltraTab Tab
		{
			get { return this.tab; }
		}
	}

	/// <summary>Handler of SelectedTabChanged.</summary>
	public delegate void SelectedTabChangedEventHandler(object sender, SelectedTabChangedEventArgs e);

	#endregion // Event arguments

	#region UltraTab

	/// <summary>A tab of an <see cref="UltraTabControl"/>, with its page.</summary>
	public class UltraTab
	{
		private string key;
		private string text;
		private UltraTabPageControl tabPage;
		internal UltraTabControl tabControl;

		/// <summary>Creates a tab.</summary>
		public UltraTab()
		{
		}

		/// <summary>Creates a tab with a key and text.</summary>
		public UltraTab(string key, string text)
		{
			this.key = key;
			this.text = text;
		}

		/// <summary>The key of the tab.</summary>
		public string Key
		{
			get { return this.key; }
			set { this.key = value; }
		}

		/// <summary>The text on the tab.</summary>
		public string Text
		{
			get { return this.text ?? string.Empty; }
			set { this.text = value; this.Repaint(); }
		}

		/// <summary>The page shown while the tab is selected.</summary>
		public UltraTabPageControl TabPage
		{
			get { return this.tabPage; }
			set
			{
				if (this.tabPage != null)
					this.tabPage.Tab = null;

				this.tabPage = value;

				if (value != null)
				{
					value.Tab = this;

					if (this.tabControl != null)
						this.tabControl.AttachPage(value);
				}
			}
		}

		/// <summary>The tab control, or null.</summary>
		public UltraTabControl TabControl
		{
			get { return this.tabControl; }
		}

		/// <summary>Returns the text.</summary>
		public override string ToString()
		{
			return this.Text;
		}

		private void Repaint()
		{
			if (this.tabControl != null)
				this.tabControl.OnTabsChanged();
		}
	}

	#endregion // UltraTab

	#region UltraTabPageControl

	/// <summary>The page of a tab: the controls shown while the tab is selected.</summary>
	[ToolboxItem(false)]
	public class UltraTabPageControl : Panel
	{
		private UltraTab tab;

		/// <summary>Creates a page.</summary>
		public UltraTabPageControl()
		{
		}

		/// <summary>The tab of the page.</summary>
		[Browsable(false)]
		public UltraTab Tab
		{
			get { return this.tab; }
			internal set { this.tab = value; }
		}
	}

	#endregion // UltraTabPageControl

	#region UltraTabsCollection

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

		/// <summary>The tab with the key.</summary>
		public UltraTab this[string key]
		{
			get
			{
				foreach (UltraTab tab in this.tabs)
				{
					if (string.Equals(tab.Key, key, StringComparison.OrdinalIgnoreCase))
						return tab;
				}

				throw new KeyNotFoundException("No tab has the key '" + key + "'.");
			}
		}

		/// <summary>Whether a tab has the key.</summary>
		public bool Exists(string key)
		{
			foreach (UltraTab tab in this.tabs)
			{
				if (string.Equals(tab.Key, key, StringComparison.OrdinalIgnoreCase))
					return true;
			}

			return false;
		}

		/// <summary>Adds a tab with a new page and returns it.</summary>
		public UltraTab Add(string key, string text)
		{
			UltraTab tab = new UltraTab(key, text);
			tab.TabPage = new UltraTabPageControl();
			this.Add(tab);
			return tab;
		}

		/// <summary>Adds the tab (a page is created when it has none).</summary>
		public void Add(UltraTab tab)
		{
			if (tab == null)
				throw new ArgumentNullException("tab");

			if (tab.Key != null && this.Exists(tab.Key))
				throw new ArgumentException("A tab with the key '" + tab.Key + "' exists already.");

			if (tab.TabPage == null)
				tab.TabPage = new UltraTabPageControl();

			tab.tabControl = this.tabControl;
			this.tabs.Add(tab);
			this.tabControl.AttachPage(tab.TabPage);
			this.tabControl.OnTabAdded(tab);
		}

		/// <summary>The index of the tab, or -1.</summary>
		public int IndexOf(UltraTab tab)
		{
			return this.tabs.IndexOf(tab);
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

	#endregion // UltraTabsCollection

	#region UltraTabControl

	/// <summary>A row of tabs at the top; the selected tab's page fills the rest.</summary>
	public class UltraTabControl : UltraControlBase, ISupportInitialize
	{
		#region Members

		private readonly UltraTabsCollection tabs;
		private UltraTab selectedTab;
		private TabControlUIElement uiElement;

		#endregion // Members

		#region Constructor

		/// <summary>Creates the tab control.</summary>
		public UltraTabControl()
		{
			this.tabs = new UltraTabsCollection(this);
			this.SetStyle(ControlStyles.ContainerControl | ControlStyles.Selectable, true);
			this.Size = new Size(300, 200);
		}

		#endregion // Constructor

		#region Events

		/// <summary>Raised after another tab was selected.</summary>
		public event SelectedTabChangedEventHandler SelectedTabChanged;

		#endregion // Events

		#region Properties

		/// <summary>The tabs.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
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

				if (value != null && value.TabControl != this)
					throw new ArgumentException("The tab does not belong to this control.");

				UltraTab previous = this.selectedTab;
				this.selectedTab = value;
				this.ShowSelectedPage();

				SelectedTabChangedEventHandler changed = this.SelectedTabChanged;
				if (changed != null)
					changed(this, new SelectedTabChangedEventArgs(previous, value));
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

		#endregion // Properties

		#region Methods

		internal void AttachPage(UltraTabPageControl page)
		{
			if (page.Parent != this)
				this.Controls.Add(page);

			page.Bounds = this.DisplayRectangle;
			page.Visible = this.selectedTab != null && this.selectedTab.TabPage == page;
		}

		internal void OnTabAdded(UltraTab tab)
		{
			if (this.selectedTab == null)
				this.SelectedTab = tab;
			else
				this.ShowSelectedPage();
		}

		internal void OnTabsChanged()
		{
			this.DirtyAllElements();
		}

		private void ShowSelectedPage()
		{
			foreach (UltraTab tab in this.tabs)
			{
				UltraTabPageControl page = tab.TabPage;
				if (page == null)
					continue;

				bool show = tab == this.selectedTab;
				if (show)
				{
					page.Bounds = this.DisplayRectangle;
					page.BringToFront();
				}

				page.Visible = show;
			}

			this.DirtyAllElements();
		}

		/// <summary>Keeps the pages over the display area.</summary>
		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);

			Rectangle display = this.DisplayRectangle;
			foreach (UltraTab tab in this.tabs)
			{
				if (tab.TabPage != null && tab.TabPage.Parent == this)
					tab.TabPage.Bounds = display;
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

		/// <summary>Disposes the main element.</summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.uiElement != null)
			{
				this.uiElement.Dispose();
				this.uiElement = null;
			}

			base.Dispose(disposing);
		}

		#endregion // Methods
	}

	#endregion // UltraTabControl

	#region Elements

	/// <summary>The main element of a tab control: the tab items and the border of the page area.</summary>
	public class TabControlUIElement : ControlUIElementBase
	{
		private readonly UltraTabControl tabControl;

		/// <summary>Creates the main element.</summary>
		public TabControlUIElement(UltraTabControl tabControl) : base(tabControl, tabControl)
		{
			this.tabControl = tabControl;
		}

		/// <summary>One element per visible tab, left to right.</summary>
		protected override void PositionChildElements()
		{
			this.ChildElements.Clear();

			int x = this.Rect.Left + 2;
			int height = this.tabControl.TabStripHeight;

			foreach (UltraTab tab in this.tabControl.Tabs)
			{
				int width = TextRenderer.MeasureText(tab.Text, this.tabControl.Font).Width + 16;
				TabItemUIElement item = new TabItemUIElement(this, tab);
				item.Rect = new Rectangle(x, this.Rect.Top + 2, width, height - 2);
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
		}

		/// <summary>The tab.</summary>
		public UltraTab Tab
		{
			get { return this.tab; }
		}

		/// <summary>The selected tab draws a focus rectangle while the control has the focus.</summary>
		protected override bool DrawsFocusRect
		{
			get { return this.tab.TabControl != null && this.tab == this.tab.TabControl.SelectedTab; }
		}

		/// <summary>Selects the tab.</summary>
		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			if (e.Button != MouseButtons.Left || this.tab.TabControl == null)
				return false;

			this.tab.TabControl.SelectedTab = this.tab;
			return true;
		}

		/// <summary>The selected tab is filled with the page colour.</summary>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			AppearanceData appearance = new AppearanceData();
			appearance.BackColor = this.tab == this.tab.TabControl.SelectedTab ? SystemColors.Window : SystemColors.Control;
			drawParams.DrawBackColor(ref appearance, this.Rect, drawParams.InvalidRect, true);
		}

		/// <summary>Left, top and right lines.</summary>
		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			drawParams.DrawBorders(UIElementBorderStyle.Solid, Border3DSide.Left | Border3DSide.Top | Border3DSide.Right, SystemColors.ControlDark, this.Rect, drawParams.InvalidRect);
		}

		/// <summary>Draws the text.</summary>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			AppearanceData appearance = drawParams.AppearanceData;
			appearance.TextHAlign = HAlign.Center;
			appearance.TextVAlign = VAlign.Middle;

			if (this.tab == this.tab.TabControl.SelectedTab)
				appearance.FontData.Bold = DefaultableBoolean.True;

			drawParams.AppearanceData = appearance;
			drawParams.DrawString(this.Rect, this.tab.Text, this.Enabled, System.Drawing.Text.HotkeyPrefix.Show, false);
		}
	}

	#endregion // Elements
}
