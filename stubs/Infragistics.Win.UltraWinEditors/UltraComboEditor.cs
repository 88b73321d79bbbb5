// Stand-in for the vendor's combo editor, written from the callers in src/. Not the vendor's code.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// A drop-down list of value list items. Setting SelectedIndex (or the user picking an item) raises
	/// SelectionChanged.
	/// </summary>
	public class UltraComboEditor : UltraControlBase, ISupportInitialize
	{
		#region Constants

		private const int ButtonWidth = 17;

		#endregion // Constants

		#region Members

		private readonly ValueList valueList = new ValueList();
		private ValueListItem selectedItem;
		private DropDownStyle dropDownStyle = DropDownStyle.Default;
		private EmbeddableElementDisplayStyle displayStyle = EmbeddableElementDisplayStyle.Default;
		private Appearance appearance;
		private ComboEditorUIElement uiElement;
		private UltraPopupControlContainer popup;
		private ListBox listBox;

		#endregion // Members

		#region Constructor

		/// <summary>Creates the combo editor.</summary>
		public UltraComboEditor()
		{
			this.SetStyle(ControlStyles.Selectable, true);
			this.BackColor = SystemColors.Window;
			this.Size = new Size(144, 21);
			this.valueList.ValueListItems.Changed += this.OnItemsChanged;
		}

		#endregion // Constructor

		#region Events

		/// <summary>Raised after the selected item changed.</summary>
		public event EventHandler SelectionChanged;

		#endregion // Events

		#region Properties

		/// <summary>The items of the list.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ValueListItemsCollection Items
		{
			get { return this.valueList.ValueListItems; }
		}

		/// <summary>The index of the selected item, or -1.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectedIndex
		{
			get { return this.selectedItem != null ? this.Items.IndexOf(this.selectedItem) : -1; }
			set
			{
				if (value < -1 || value >= this.Items.Count)
					throw new ArgumentOutOfRangeException("value");

				this.SelectedItem = value >= 0 ? this.Items[value] : null;
			}
		}

		/// <summary>The selected item, or null.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ValueListItem SelectedItem
		{
			get { return this.selectedItem; }
			set
			{
				if (value != null && !this.Items.Contains(value))
					throw new ArgumentException("The item is not in the list.");

				if (this.selectedItem == value)
					return;

				this.selectedItem = value;
				this.DirtyAllElements();
				this.OnSelectionChanged(EventArgs.Empty);
			}
		}

		/// <summary>The display text of the selected item.</summary>
		public override string Text
		{
			get { return this.selectedItem != null ? this.selectedItem.DisplayText : string.Empty; }
			set { }
		}

		/// <summary>Whether the user can type (the list only, here).</summary>
		public DropDownStyle DropDownStyle
		{
			get { return this.dropDownStyle; }
			set { this.dropDownStyle = value; }
		}

		/// <summary>The look of the editor (plain here).</summary>
		public EmbeddableElementDisplayStyle DisplayStyle
		{
			get { return this.displayStyle; }
			set { this.displayStyle = value; this.Invalidate(); }
		}

		/// <summary>The appearance (colours, font).</summary>
		public Appearance Appearance
		{
			get { return this.appearance ?? (this.appearance = new Appearance()); }
			set { this.appearance = value; this.DirtyAllElements(); }
		}

		/// <summary>Whether the list is open.</summary>
		[Browsable(false)]
		public bool IsDroppedDown
		{
			get { return this.popup != null && this.popup.IsDisplayed; }
		}

		/// <summary>The main element.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ComboEditorUIElement UIElement
		{
			get { return this.uiElement ?? (this.uiElement = new ComboEditorUIElement(this)); }
		}

		/// <summary>The main element.</summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get { return this.UIElement; }
		}

		internal int DropDownButtonWidth
		{
			get { return ButtonWidth; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>Resolves the editor's appearance: its Appearance, then the control's colours.</summary>
		public void ResolveAppearance(ref AppearanceData appData, ref AppearancePropFlags flags)
		{
			if (this.appearance != null)
				this.appearance.MergeData(ref appData, ref flags);

			if ((flags & AppearancePropFlags.ForeColor) != 0)
			{
				appData.ForeColor = this.ForeColor;
				flags &= ~AppearancePropFlags.ForeColor;
			}

			if ((flags & AppearancePropFlags.BackColor) != 0)
			{
				appData.BackColor = this.BackColor;
				flags &= ~AppearancePropFlags.BackColor;
			}
		}

		/// <summary>Opens the list below the editor.</summary>
		public void DropDown()
		{
			if (this.IsDroppedDown || this.Items.Count == 0 || !this.Enabled)
				return;

			if (this.popup == null)
			{
				this.listBox = new ListBox();
				this.listBox.IntegralHeight = false;
				this.listBox.BorderStyle = BorderStyle.None;
				this.listBox.MouseClick += this.OnListMouseClick;
				this.listBox.KeyDown += this.OnListKeyDown;

				this.popup = new UltraPopupControlContainer();
				this.popup.PopupControl = this.listBox;
			}

			this.listBox.Font = this.Font;
			this.listBox.BeginUpdate();
			this.listBox.Items.Clear();
			foreach (ValueListItem item in this.Items)
				this.listBox.Items.Add(item.DisplayText ?? string.Empty);
			this.listBox.EndUpdate();
			this.listBox.SelectedIndex = this.SelectedIndex;

			int height = Math.Min(this.Items.Count, 8) * this.listBox.ItemHeight + 4;
			this.popup.PreferredDropDownSize = new Size(this.Width, height);
			this.popup.Open(this, this.RectangleToScreen(this.ClientRectangle));
		}

		/// <summary>Closes the list.</summary>
		public void CloseUp()
		{
			if (this.popup != null && this.popup.IsDisplayed)
				this.popup.Close();
		}

		/// <summary>Raises SelectionChanged.</summary>
		protected virtual void OnSelectionChanged(EventArgs e)
		{
			EventHandler handler = this.SelectionChanged;
			if (handler != null)
				handler(this, e);
		}

		/// <summary>A click opens or closes the list.</summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			if (e.Button != MouseButtons.Left)
				return;

			if (this.CanFocus)
				this.Focus();

			if (this.IsDroppedDown)
				this.CloseUp();
			else
				this.DropDown();
		}

		/// <summary>Up / Down move the selection.</summary>
		protected override bool IsInputKey(Keys keyData)
		{
			Keys key = keyData & Keys.KeyCode;
			return key == Keys.Up || key == Keys.Down || base.IsInputKey(keyData);
		}

		/// <summary>Up / Down move the selection; F4 or Alt+Down opens the list.</summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);

			if (e.Handled)
				return;

			if (e.KeyCode == Keys.F4 || (e.Alt && e.KeyCode == Keys.Down))
			{
				this.DropDown();
				e.Handled = true;
			}
			else if (e.KeyCode == Keys.Down && this.SelectedIndex < this.Items.Count - 1)
			{
				this.SelectedIndex++;
				e.Handled = true;
			}
			else if (e.KeyCode == Keys.Up && this.SelectedIndex > 0)
			{
				this.SelectedIndex--;
				e.Handled = true;
			}
		}

		/// <summary>Repaints the focus.</summary>
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			this.DirtyAllElements();
		}

		/// <summary>Repaints the focus.</summary>
		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			this.DirtyAllElements();
		}

		void ISupportInitialize.BeginInit()
		{
		}

		void ISupportInitialize.EndInit()
		{
		}

		private void OnItemsChanged(object sender, EventArgs e)
		{
			if (this.selectedItem != null && !this.Items.Contains(this.selectedItem))
			{
				this.selectedItem = null;
				this.OnSelectionChanged(EventArgs.Empty);
			}

			this.DirtyAllElements();
		}

		private void OnListMouseClick(object sender, MouseEventArgs e)
		{
			int index = this.listBox.IndexFromPoint(e.Location);
			if (index >= 0 && index < this.Items.Count)
			{
				this.CloseUp();
				this.SelectedIndex = index;
			}
		}

		private void OnListKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				int index = this.listBox.SelectedIndex;
				this.CloseUp();

				if (index >= 0 && index < this.Items.Count)
					this.SelectedIndex = index;

				e.Handled = true;
			}
		}

		/// <summary>Disposes the list and the main element.</summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.valueList.ValueListItems.Changed -= this.OnItemsChanged;

				if (this.popup != null)
				{
					this.popup.Dispose();
					this.popup = null;
				}

				if (this.listBox != null)
				{
					this.listBox.Dispose();
					this.listBox = null;
				}

				if (this.uiElement != null)
				{
					this.uiElement.Dispose();
					this.uiElement = null;
				}
			}

			base.Dispose(disposing);
		}

		#endregion // Methods
	}

	/// <summary>The main element of a combo editor: the text of the selected item and the drop-down button.</summary>
	public class ComboEditorUIElement : ControlUIElementBase
	{
		private readonly UltraComboEditor combo;

		/// <summary>Creates the main element.</summary>
		public ComboEditorUIElement(UltraComboEditor combo) : base(combo, combo)
		{
			this.combo = combo;
		}

		/// <summary>A solid border.</summary>
		public override UIElementBorderStyle BorderStyle
		{
			get { return UIElementBorderStyle.Solid; }
			set { base.BorderStyle = value; }
		}

		/// <summary>A focus rectangle around the text while focused.</summary>
		protected override bool DrawsFocusRect
		{
			get { return true; }
		}

		/// <summary>The text and the drop-down button.</summary>
		protected override void PositionChildElements()
		{
			this.ChildElements.Clear();

			Rectangle inside = this.RectInsideBorders;
			int buttonWidth = Math.Min(this.combo.DropDownButtonWidth, inside.Width);

			TextUIElement text = new TextUIElement(this, this.combo.Text);
			text.TextVAlign = VAlign.Middle;
			text.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			text.Rect = new Rectangle(inside.Left + 2, inside.Top, Math.Max(0, inside.Width - buttonWidth - 2), inside.Height);
			this.ChildElements.Add(text);

			ComboDropDownButtonUIElement button = new ComboDropDownButtonUIElement(this);
			button.Rect = new Rectangle(inside.Right - buttonWidth, inside.Top, buttonWidth, inside.Height);
			this.ChildElements.Add(button);
		}

		/// <summary>The combo's appearance.</summary>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.combo.ResolveAppearance(ref appearance, ref requestedProps);
			base.InitAppearance(ref appearance, ref requestedProps);
		}

		/// <summary>Focus rectangle around the text.</summary>
		protected override void DrawFocus(ref UIElementDrawParams drawParams)
		{
			Rectangle inside = this.RectInsideBorders;
			drawParams.DrawFocusRectangle(new Rectangle(inside.Left + 1, inside.Top + 1, Math.Max(0, inside.Width - this.combo.DropDownButtonWidth - 2), Math.Max(0, inside.Height - 2)));
		}
	}

	/// <summary>The drop-down button of a combo editor.</summary>
	public class ComboDropDownButtonUIElement : UIElement
	{
		/// <summary>Creates the button.</summary>
		public ComboDropDownButtonUIElement(UIElement parent) : base(parent)
		{
		}

		/// <summary>Draws a combo button.</summary>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			if (drawParams.Graphics != null && this.Rect.Width > 0 && this.Rect.Height > 0)
				ControlPaint.DrawComboButton(drawParams.Graphics, this.Rect, this.Enabled ? ButtonState.Normal : ButtonState.Inactive);
		}
	}
}
