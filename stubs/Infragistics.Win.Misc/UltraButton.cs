// Stand-in for the vendor's buttons (UltraButton, UltraDropDownButton), written from the callers in src/. Not the vendor's code.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	#region SplitButtonDisplayStyle

	/// <summary>How a drop-down button shows its drop-down part.</summary>
	public enum SplitButtonDisplayStyle
	{
		/// <summary>A button part (raising Click) and an arrow part (opening the drop-down).</summary>
		Default = 0,
		/// <summary>The same as Default.</summary>
		SplitButton,
		/// <summary>The whole button opens the drop-down.</summary>
		DropDownButtonOnly
	}

	#endregion // SplitButtonDisplayStyle

	#region UltraButtonBase

	/// <summary>The base of the buttons: appearance with an image from the image list, button style, auto size.</summary>
	public abstract class UltraButtonBase : UltraControlBase, IImageListProvider
	{
		#region Members

		private Appearance appearance;
		private UIElementButtonStyle buttonStyle = UIElementButtonStyle.Default;
		private ImageList imageList;
		private bool showOutline = true;
		private bool showFocusRect = true;
		private ButtonControlUIElement uiElement;

		#endregion // Members

		#region Constructor

		/// <summary>Creates the button.</summary>
		protected UltraButtonBase()
		{
			this.SetStyle(ControlStyles.Selectable | ControlStyles.StandardClick, true);
			this.SetStyle(ControlStyles.StandardDoubleClick, false);
			this.Size = new Size(75, 23);
		}

		#endregion // Constructor

		#region Properties

		/// <summary>The appearance (colours, font, image and alignments).</summary>
		public Appearance Appearance
		{
			get
			{
				if (this.appearance == null)
				{
					this.appearance = new Appearance();
					this.appearance.SubObjectPropChanged += this.OnAppearanceChanged;
				}

				return this.appearance;
			}
			set
			{
				if (this.appearance != null)
					this.appearance.SubObjectPropChanged -= this.OnAppearanceChanged;

				this.appearance = value;

				if (this.appearance != null)
					this.appearance.SubObjectPropChanged += this.OnAppearanceChanged;

				this.OnLookChanged();
			}
		}

		/// <summary>How the button is drawn.</summary>
		public UIElementButtonStyle ButtonStyle
		{
			get { return this.buttonStyle; }
			set { this.buttonStyle = value; this.OnLookChanged(); }
		}

		/// <summary>The image list that string or index images of the appearance come from.</summary>
		public ImageList ImageList
		{
			get { return this.imageList; }
			set { this.imageList = value; this.OnLookChanged(); }
		}

		/// <summary>Whether the button's border shows when the mouse is not over it.</summary>
		public bool ShowOutline
		{
			get { return this.showOutline; }
			set { this.showOutline = value; this.Invalidate(); }
		}

		/// <summary>Whether the button draws a focus rectangle.</summary>
		public bool ShowFocusRect
		{
			get { return this.showFocusRect; }
			set { this.showFocusRect = value; this.Invalidate(); }
		}

		/// <summary>Whether the button sizes itself to its text and image.</summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override bool AutoSize
		{
			get { return base.AutoSize; }
			set
			{
				base.AutoSize = value;
				this.AdjustAutoSize();
			}
		}

		/// <summary>The text of the button.</summary>
		public override string Text
		{
			get { return base.Text; }
			set
			{
				base.Text = value;
				this.OnLookChanged();
			}
		}

		/// <summary>The main element of the button.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ButtonControlUIElement UIElement
		{
			get
			{
				if (this.uiElement == null)
					this.uiElement = new ButtonControlUIElement(this);

				return this.uiElement;
			}
		}

		/// <summary>The main element.</summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get { return this.UIElement; }
		}

		/// <summary>The width of the drop-down arrow part (0 for a plain button).</summary>
		internal virtual int DropDownArrowWidth
		{
			get { return 0; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>Resolves the button's appearance: its Appearance, then the control's colours and a centred text.</summary>
		public void ResolveAppearance(ref AppearanceData appData, ref AppearancePropFlags flags)
		{
			if (this.appearance != null)
				this.appearance.MergeData(ref appData, ref flags);

			if ((flags & AppearancePropFlags.ForeColor) != 0)
			{
				appData.ForeColor = this.ForeColor;
				flags &= ~AppearancePropFlags.ForeColor;
			}

			if ((flags & AppearancePropFlags.TextHAlign) != 0)
			{
				appData.TextHAlign = HAlign.Center;
				flags &= ~AppearancePropFlags.TextHAlign;
			}

			if ((flags & AppearancePropFlags.TextVAlign) != 0)
			{
				appData.TextVAlign = VAlign.Middle;
				flags &= ~AppearancePropFlags.TextVAlign;
			}
		}

		/// <summary>The image of the appearance (from the image list when given by key or index), or null.</summary>
		internal Image ResolveImage()
		{
			if (this.appearance == null)
				return null;

			AppearanceData data = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.Image;
			this.appearance.MergeData(ref data, ref flags);

			return data.GetImage(this.imageList);
		}

		/// <summary>The size that shows the text and image.</summary>
		public override Size GetPreferredSize(Size proposedSize)
		{
			Size text = TextRenderer.MeasureText(string.IsNullOrEmpty(this.Text) ? " " : this.Text, this.Font);
			Image image = this.ResolveImage();
			int width = text.Width + 16 + this.DropDownArrowWidth;
			int height = text.Height + 8;

			if (image != null)
			{
				width += image.Width + 4;
				height = Math.Max(height, image.Height + 6);
			}

			return new Size(Math.Max(width, this.MinimumSize.Width), Math.Max(height, this.MinimumSize.Height));
		}

		/// <summary>Repaints and (with AutoSize) resizes after a change of the look.</summary>
		protected void OnLookChanged()
		{
			this.DirtyAllElements();
			this.AdjustAutoSize();
		}

		private void AdjustAutoSize()
		{
			if (this.AutoSize)
				this.Size = this.GetPreferredSize(Size.Empty);
		}

		private void OnAppearanceChanged(Infragistics.Shared.PropChangeInfo propChange)
		{
			this.OnLookChanged();
		}

		/// <summary>Resizes for the new font.</summary>
		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			this.OnLookChanged();
		}

		/// <summary>Space clicks the button.</summary>
		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);

			if (e.KeyCode == Keys.Space && !e.Handled && this.Enabled)
				this.OnClick(EventArgs.Empty);
		}

		/// <summary>The mnemonic of the text clicks the button.</summary>
		protected override bool ProcessMnemonic(char charCode)
		{
			if (this.CanSelect && Control.IsMnemonic(charCode, this.Text))
			{
				this.Select();
				this.OnClick(EventArgs.Empty);
				return true;
			}

			return base.ProcessMnemonic(charCode);
		}

		/// <summary>Unhooks the appearance.</summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.appearance != null)
					this.appearance.SubObjectPropChanged -= this.OnAppearanceChanged;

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

	#endregion // UltraButtonBase

	#region UltraButton

	/// <summary>A push button.</summary>
	public class UltraButton : UltraButtonBase
	{
		/// <summary>Creates the button.</summary>
		public UltraButton()
		{
		}
	}

	#endregion // UltraButton

	#region UltraDropDownButton

	/// <summary>A button that opens a popup (a popup menu tool, a popup control container) below itself.</summary>
	public class UltraDropDownButton : UltraButtonBase
	{
		private const int ArrowWidth = 14;
		private IPopupItem popupItem;
		private SplitButtonDisplayStyle style = SplitButtonDisplayStyle.Default;

		/// <summary>Creates the button.</summary>
		public UltraDropDownButton()
		{
		}

		/// <summary>The popup shown by the button.</summary>
		[DefaultValue(null)]
		public IPopupItem PopupItem
		{
			get { return this.popupItem; }
			set { this.popupItem = value; }
		}

		/// <summary>Whether the arrow is a separate part.</summary>
		public SplitButtonDisplayStyle Style
		{
			get { return this.style; }
			set { this.style = value; this.OnLookChanged(); }
		}

		/// <summary>Whether the popup is showing.</summary>
		[Browsable(false)]
		public bool IsDroppedDown
		{
			get { return this.popupItem != null && this.popupItem.IsDisplayed; }
		}

		internal override int DropDownArrowWidth
		{
			get { return ArrowWidth; }
		}

		/// <summary>Opens the popup below the button.</summary>
		public void DropDown()
		{
			if (this.popupItem == null || this.popupItem.IsDisplayed)
				return;

			this.popupItem.Open(this, this.RectangleToScreen(this.ClientRectangle));
			this.Invalidate();
		}

		/// <summary>Closes the popup.</summary>
		public void CloseUp()
		{
			if (this.popupItem != null && this.popupItem.IsDisplayed)
				this.popupItem.Close();

			this.Invalidate();
		}

		/// <summary>A click on the button part raises Click; with DropDownButtonOnly (or on the arrow) it opens the popup.</summary>
		protected override void OnClick(EventArgs e)
		{
			if (this.style == SplitButtonDisplayStyle.DropDownButtonOnly)
			{
				this.DropDown();
				return;
			}

			base.OnClick(e);
		}

		/// <summary>Down arrow or F4 opens the popup.</summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);

			if (!e.Handled && (e.KeyCode == Keys.F4 || (e.KeyCode == Keys.Down && e.Alt)))
			{
				this.DropDown();
				e.Handled = true;
			}
		}

		internal void OnArrowMouseDown()
		{
			if (this.IsDroppedDown)
				this.CloseUp();
			else
				this.DropDown();
		}
	}

	#endregion // UltraDropDownButton

	#region Elements

	/// <summary>The main element of a button control: the button element (and the arrow of a drop-down button).</summary>
	public class ButtonControlUIElement : ControlUIElementBase
	{
		private readonly UltraButtonBase button;

		/// <summary>Creates the main element of the button.</summary>
		public ButtonControlUIElement(UltraButtonBase button) : base(button, button)
		{
			this.button = button;
		}

		/// <summary>The button control.</summary>
		public UltraButtonBase Button
		{
			get { return this.button; }
		}

		/// <summary>The button element over the client area.</summary>
		protected override void PositionChildElements()
		{
			ButtonPartUIElement part = UIElement.ExtractExistingElement(this.ChildElements, typeof(ButtonPartUIElement), true) as ButtonPartUIElement;
			this.ChildElements.Clear();

			if (part == null)
				part = new ButtonPartUIElement(this, this.button);

			part.Rect = this.Rect;
			part.DirtyChildElements(false);
			this.ChildElements.Add(part);
		}

		/// <summary>No background of its own: the parent's colour shows around the button.</summary>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			if (this.button.Parent != null)
			{
				AppearanceData appearance = new AppearanceData();
				appearance.BackColor = this.button.Parent.BackColor;
				drawParams.DrawBackColor(ref appearance, this.Rect, drawParams.InvalidRect, true);
			}
		}
	}

	/// <summary>The button part of a button control: image and text, with the arrow of a drop-down button.</summary>
	public class ButtonPartUIElement : ImageAndTextButtonExUIElement
	{
		private readonly UltraButtonBase button;

		/// <summary>Creates the button part.</summary>
		public ButtonPartUIElement(UIElement parent, UltraButtonBase button) : base(parent)
		{
			this.button = button;
			this.ImageAndTextElement.ImagePadding = new Size(2, 2);
		}

		/// <summary>The control's button style (Default: 3D).</summary>
		public override UIElementButtonStyle ButtonStyle
		{
			get { return this.button.ButtonStyle == UIElementButtonStyle.Default ? UIElementButtonStyle.Button3D : this.button.ButtonStyle; }
		}

		/// <summary>The drop-down button shows pressed while its popup is open.</summary>
		public override UIElementButtonState ButtonState
		{
			get
			{
				UIElementButtonState state = base.ButtonState;
				UltraDropDownButton dropDown = this.button as UltraDropDownButton;

				if (dropDown != null && dropDown.IsDroppedDown)
					state |= UIElementButtonState.MouseDown | UIElementButtonState.MouseOver;

				return state;
			}
		}

		/// <summary>A focus rectangle while the control has the focus.</summary>
		protected override bool DrawsFocusRect
		{
			get { return this.button.ShowFocusRect; }
		}

		/// <summary>The control's appearance.</summary>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.button.ResolveAppearance(ref appearance, ref requestedProps);
		}

		/// <summary>With an outline, the border always shows.</summary>
		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			if (this.button.ShowOutline && this.BorderStyle == UIElementBorderStyle.Solid)
			{
				drawParams.DrawBorders(UIElementBorderStyle.Solid, this.BorderSides);
				return;
			}

			base.DrawBorders(ref drawParams);
		}

		/// <summary>Image and text, and the arrow part of a drop-down button.</summary>
		protected override void PositionChildElements()
		{
			base.PositionChildElements();

			this.ImageAndTextElement.Text = this.button.Text;
			this.ImageAndTextElement.Image = this.button.ResolveImage();

			AppearanceData appearance = this.ResolveAppearance(AppearancePropFlags.TextHAlign | AppearancePropFlags.TextVAlign);
			this.ImageAndTextElement.TextHAlign = appearance.TextHAlign;
			this.ImageAndTextElement.TextVAlign = appearance.TextVAlign;

			int arrowWidth = this.button.DropDownArrowWidth;
			if (arrowWidth > 0)
			{
				Rectangle inside = this.RectInsideBorders;
				Rectangle textRect = this.ImageAndTextElement.Rect;
				textRect.Width = Math.Max(0, textRect.Width - arrowWidth);
				this.ImageAndTextElement.Rect = textRect;

				DropDownArrowUIElement arrow = new DropDownArrowUIElement(this, (UltraDropDownButton)this.button);
				arrow.Rect = new Rectangle(inside.Right - arrowWidth, inside.Top, arrowWidth, inside.Height);
				this.ChildElements.Add(arrow);
			}
		}
	}

	/// <summary>The arrow part of a drop-down button.</summary>
	public class DropDownArrowUIElement : UIElement
	{
		private readonly UltraDropDownButton button;

		/// <summary>Creates the arrow part.</summary>
		public DropDownArrowUIElement(UIElement parent, UltraDropDownButton button) : base(parent)
		{
			this.button = button;
		}

		/// <summary>Opens (or closes) the popup, unless the whole button is the drop-down part.</summary>
		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			if (e.Button != MouseButtons.Left || this.button.Style == SplitButtonDisplayStyle.DropDownButtonOnly)
				return false;

			this.button.OnArrowMouseDown();
			return true;
		}

		/// <summary>The button draws the background.</summary>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
		}

		/// <summary>A separator line for a split button.</summary>
		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			if (this.button.Style != SplitButtonDisplayStyle.DropDownButtonOnly && drawParams.Graphics != null)
			{
				Rectangle r = this.Rect;
				drawParams.Graphics.DrawLine(drawParams.GetPen(DrawCache.PenType.Solid, SystemColors.ControlDark), r.Left, r.Top + 3, r.Left, r.Bottom - 4);
			}
		}

		/// <summary>Draws the arrow.</summary>
		protected override void DrawImage(ref UIElementDrawParams drawParams)
		{
			Graphics graphics = drawParams.Graphics;
			if (graphics == null)
				return;

			Rectangle r = this.Rect;
			int x = r.Left + r.Width / 2;
			int y = r.Top + r.Height / 2 - 1;
			Color color = this.Enabled ? SystemColors.ControlText : SystemColors.GrayText;
			Point[] arrow = new Point[] { new Point(x - 3, y - 1), new Point(x + 4, y - 1), new Point(x, y + 3) };

			graphics.FillPolygon(drawParams.DrawCache.GetSolidBrush(color), arrow);
		}
	}

	#endregion // Elements
}
