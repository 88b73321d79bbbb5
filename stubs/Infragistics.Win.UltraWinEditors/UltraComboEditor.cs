// Stand-in for the vendor's combo editor, written from the callers in src/. Not the vendor's code.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;

namespace Infragistics.Win.UltraWinEditors
{
	public class UltraComboEditor : UltraControlBase, ISupportInitialize
	{
		#region Members

		private readonly ValueList valueList = new ValueList();
		private ValueListItem selectedItem;
		private ComboEditorUIElement uiElement;
		private UltraPopupControlContainer popup;
		private ListBox listBox;

		#endregion // Members

		public UltraComboEditor()
		{
			this.SetStyle(ControlStyles.Selectable, true);
			this.BackColor = SystemColors.Window;
			this.Size = new Size(144, 21);
			this.valueList.ValueListItems.Changed += this.OnItemsChanged;
		}

		public event EventHandler SelectionChanged;

		#region Properties

		public ValueListItemsCollection Items
		{
			get { return this.valueList.ValueListItems; }
		}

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

				if (this.SelectionChanged != null)
					this.SelectionChanged(this, EventArgs.Empty);
			}
		}

		public override string Text
		{
			get { return this.selectedItem != null ? this.selectedItem.DisplayText : string.Empty; }
			set { }
		}

		public DropDownStyle DropDownStyle { get; set; }

		public EmbeddableElementDisplayStyle DisplayStyle { get; set; }

		[Browsable(false)]
		public bool IsDroppedDown
		{
			get { return this.popup != null && this.popup.IsDisplayed; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ComboEditorUIElement UIElement
		{
			get { return this.uiElement ?? (this.uiElement = new ComboEditorUIElement(this)); }
		}

		protected override ControlUIElementBase ControlUIElement
		{
			get { return this.UIElement; }
		}

		#endregion // Properties

		#region Methods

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

				this.popup = new UltraPopupControlContainer();
				this.popup.PopupControl = this.listBox;
			}

			this.listBox.Font = this.Font;
			this.listBox.Items.Clear();
			foreach (ValueListItem item in this.Items)
				this.listBox.Items.Add(item.DisplayText ?? string.Empty);

			this.listBox.SelectedIndex = this.SelectedIndex;
			this.popup.PreferredDropDownSize = new Size(this.Width, Math.Min(this.Items.Count, 8) * this.listBox.ItemHeight + 4);
			this.popup.Open(this, this.RectangleToScreen(this.ClientRectangle));
		}

		public void CloseUp()
		{
			if (this.IsDroppedDown)
				this.popup.Close();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			if (e.Button != MouseButtons.Left)
				return;

			this.Focus();

			if (this.IsDroppedDown)
				this.CloseUp();
			else
				this.DropDown();
		}

		protected override bool IsInputKey(Keys keyData)
		{
			Keys key = keyData & Keys.KeyCode;
			return key == Keys.Up || key == Keys.Down || base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);

			int index = this.SelectedIndex + (e.KeyCode == Keys.Down ? 1 : e.KeyCode == Keys.Up ? -1 : 0);
			if (!e.Handled && index != this.SelectedIndex && index >= 0 && index < this.Items.Count)
			{
				this.SelectedIndex = index;
				e.Handled = true;
			}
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

				if (this.SelectionChanged != null)
					this.SelectionChanged(this, EventArgs.Empty);
			}

			this.DirtyAllElements();
		}

		private void OnListMouseClick(object sender, MouseEventArgs e)
		{
			int index = this.listBox.IndexFromPoint(e.Location);
			this.CloseUp();

			if (index >= 0 && index < this.Items.Count)
				this.SelectedIndex = index;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.popup != null)
			{
				this.popup.Dispose();
				this.listBox.Dispose();
				this.popup = null;
			}

			base.Dispose(disposing);
		}

		#endregion // Methods
	}

	public class ComboEditorUIElement : ControlUIElementBase
	{
		private readonly UltraComboEditor combo;

		public ComboEditorUIElement(UltraComboEditor combo) : base(combo, combo)
		{
			this.combo = combo;
			this.BorderStyle = UIElementBorderStyle.Solid;
		}

		protected override bool DrawsFocusRect
		{
			get { return true; }
		}

		protected override void PositionChildElements()
		{
			this.ChildElements.Clear();

			Rectangle inside = this.RectInsideBorders;
			TextUIElement text = new TextUIElement(this, this.combo.Text);
			text.TextVAlign = VAlign.Middle;
			text.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			text.Rect = new Rectangle(inside.Left + 2, inside.Top, Math.Max(0, inside.Width - 19), inside.Height);
			this.ChildElements.Add(text);
		}

		protected override void DrawImage(ref UIElementDrawParams drawParams)
		{
			Rectangle inside = this.RectInsideBorders;
			if (drawParams.Graphics != null && inside.Width > 17 && inside.Height > 0)
				ControlPaint.DrawComboButton(drawParams.Graphics, new Rectangle(inside.Right - 17, inside.Top, 17, inside.Height), this.Enabled ? ButtonState.Normal : ButtonState.Inactive);
		}

		protected override void DrawFocus(ref UIElementDrawParams drawParams)
		{
			Rectangle inside = this.RectInsideBorders;
			drawParams.DrawFocusRectangle(new Rectangle(inside.Left + 1, inside.Top + 1, Math.Max(0, inside.Width - 19), Math.Max(0, inside.Height - 2)));
		}
	}
}
