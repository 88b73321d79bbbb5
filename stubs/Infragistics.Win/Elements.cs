// Stand-in for the vendor's button, image and text elements, written from the callers in src/. Not the vendor's code.
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// An element that acts as a button: it tracks the mouse, draws pressed and hot states and raises ElementClick.
	/// </summary>
	public abstract class ButtonUIElementBase : UIElement
	{
		#region Private Members

		private UIElementButtonState buttonState;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Creates the button under the parent.
		/// </summary>
		protected ButtonUIElementBase(UIElement parent) : base(parent)
		{
		}

		#endregion // Constructor

		#region Events

		/// <summary>
		/// Raised when the button is clicked.
		/// </summary>
		public event UIElementEventHandler ElementClick;

		#endregion // Events

		#region Properties

		/// <summary>The mouse state of the button (MouseOver, MouseDown).</summary>
		public virtual UIElementButtonState ButtonState
		{
			get
			{
				UIElementButtonState state = this.buttonState;

				if (!this.Enabled)
					state |= UIElementButtonState.Disabled;

				return state;
			}
		}

		/// <summary>How the button is drawn.</summary>
		public virtual UIElementButtonStyle ButtonStyle
		{
			get { return UIElementButtonStyle.Button3D; }
		}

		/// <summary>Whether the button is pressed.</summary>
		public bool IsPressed
		{
			get { return (this.buttonState & UIElementButtonState.MouseDown) != 0 && (this.buttonState & UIElementButtonState.MouseOver) != 0; }
		}

		/// <summary>The border style follows the button style.</summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				switch (this.ButtonStyle)
				{
					case UIElementButtonStyle.Borderless:
					case UIElementButtonStyle.PopupBorderless:
						return UIElementBorderStyle.None;
					case UIElementButtonStyle.Flat:
					case UIElementButtonStyle.Office2007RibbonButton:
					case UIElementButtonStyle.Office2003ToolbarButton:
					case UIElementButtonStyle.WindowsVistaButton:
						return UIElementBorderStyle.Solid;
					default:
						return UIElementBorderStyle.Raised;
				}
			}
			set { base.BorderStyle = value; }
		}

		#endregion // Properties

		#region Mouse

		/// <summary>Presses the button and captures the mouse.</summary>
		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			if (e.Button != MouseButtons.Left || !this.Enabled)
				return false;

			this.buttonState |= UIElementButtonState.MouseDown | UIElementButtonState.MouseOver;
			captureMouseForElement = this;
			this.Invalidate();
			return true;
		}

		/// <summary>Releases the button.</summary>
		protected override bool OnMouseUp(MouseEventArgs e)
		{
			bool wasDown = (this.buttonState & UIElementButtonState.MouseDown) != 0;
			this.buttonState &= ~UIElementButtonState.MouseDown;
			this.Invalidate();
			return wasDown;
		}

		/// <summary>Tracks whether the pointer is over the pressed button.</summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			UIElementButtonState old = this.buttonState;

			if (this.Rect.Contains(e.Location))
				this.buttonState |= UIElementButtonState.MouseOver;
			else
				this.buttonState &= ~UIElementButtonState.MouseOver;

			if (old != this.buttonState)
				this.Invalidate();
		}

		/// <summary>Hot-tracks the button.</summary>
		protected override void OnMouseEnter()
		{
			this.buttonState |= UIElementButtonState.MouseOver;
			this.Invalidate();
		}

		/// <summary>Ends hot-tracking.</summary>
		protected override void OnMouseLeave()
		{
			this.buttonState &= ~UIElementButtonState.MouseOver;
			this.Invalidate();
		}

		/// <summary>Raises ElementClick.</summary>
		protected override void OnClick()
		{
			UIElementEventHandler handler = this.ElementClick;

			if (handler != null)
				handler(this, new UIElementEventArgs(this));
		}

		#endregion // Mouse

		#region Drawing

		/// <summary>Fills the button; without a back colour, with the system button colour.</summary>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			AppearanceData appearance = drawParams.AppearanceData;

			if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
			{
				UIElementButtonStyle style = this.ButtonStyle;

				if (style == UIElementButtonStyle.Office2007RibbonButton || style == UIElementButtonStyle.Flat || style == UIElementButtonStyle.Borderless)
				{
					if ((this.buttonState & UIElementButtonState.MouseOver) == 0)
						return;

					appearance.BackColor = this.IsPressed ? SystemColors.ControlDark : SystemColors.ControlLight;
				}
				else
				{
					appearance.BackColor = SystemColors.Control;
				}
			}

			drawParams.DrawBackColor(ref appearance, this.Rect, drawParams.InvalidRect, this.Enabled);
		}

		/// <summary>Draws a raised or sunken border (flat styles: a line while hot).</summary>
		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			UIElementBorderStyle style = this.BorderStyle;

			if (style == UIElementBorderStyle.Raised)
			{
				if (drawParams.Graphics != null)
					ControlPaint.DrawBorder3D(drawParams.Graphics, this.Rect, this.IsPressed ? Border3DStyle.Sunken : Border3DStyle.Raised, this.BorderSides);

				return;
			}

			if (style == UIElementBorderStyle.Solid && this.ButtonStyle != UIElementButtonStyle.Flat && (this.buttonState & UIElementButtonState.MouseOver) == 0)
				return;

			base.DrawBorders(ref drawParams);
		}

		#endregion // Drawing
	}

	/// <summary>
	/// A button showing an image and text through its ImageAndTextElement.
	/// </summary>
	public class ImageAndTextButtonExUIElement : ButtonUIElementBase
	{
		private readonly ImageAndTextUIElementEx imageAndTextElement;

		/// <summary>
		/// Creates the button under the parent.
		/// </summary>
		public ImageAndTextButtonExUIElement(UIElement parent) : base(parent)
		{
			this.imageAndTextElement = new ImageAndTextUIElementEx(this);
		}

		/// <summary>The element that draws the image and the text.</summary>
		public ImageAndTextUIElementEx ImageAndTextElement
		{
			get { return this.imageAndTextElement; }
		}

		/// <summary>The text.</summary>
		public string Text
		{
			get { return this.imageAndTextElement.Text; }
			set { this.imageAndTextElement.Text = value; }
		}

		/// <summary>Puts the image and text element inside the borders.</summary>
		protected override void PositionChildElements()
		{
			this.ChildElements.Clear();
			this.imageAndTextElement.Rect = Rectangle.Inflate(this.RectInsideBorders, -1, -1);
			this.ChildElements.Add(this.imageAndTextElement);
		}
	}

	/// <summary>
	/// An element that draws an image and text side by side with its parent's appearance.
	/// </summary>
	public class ImageAndTextUIElementEx : UIElement
	{
		#region Private Members

		private string text;
		private Image image;
		private Size imagePadding;
		private HAlign textHAlign;
		private VAlign textVAlign;
		private HotkeyPrefix hotkeyPrefix = HotkeyPrefix.Show;

		#endregion // Private Members

		/// <summary>
		/// Creates the element under the parent.
		/// </summary>
		public ImageAndTextUIElementEx(UIElement parent) : base(parent)
		{
		}

		#region Properties

		/// <summary>The text.</summary>
		public string Text
		{
			get { return this.text; }
			set { this.text = value; this.Invalidate(); }
		}

		/// <summary>The image, or null.</summary>
		public Image Image
		{
			get { return this.image; }
			set { this.image = value; this.Invalidate(); }
		}

		/// <summary>Space around the image.</summary>
		public Size ImagePadding
		{
			get { return this.imagePadding; }
			set { this.imagePadding = value; }
		}

		/// <summary>Horizontal alignment of the text (Default: from the appearance).</summary>
		public HAlign TextHAlign
		{
			get { return this.textHAlign; }
			set { this.textHAlign = value; }
		}

		/// <summary>Vertical alignment of the text (Default: from the appearance).</summary>
		public VAlign TextVAlign
		{
			get { return this.textVAlign; }
			set { this.textVAlign = value; }
		}

		/// <summary>How mnemonics are shown.</summary>
		public HotkeyPrefix HotkeyPrefix
		{
			get { return this.hotkeyPrefix; }
			set { this.hotkeyPrefix = value; }
		}

		/// <summary>The size the image is drawn at (scaled down to the element's height).</summary>
		public Size ScaledImageSize
		{
			get
			{
				if (this.image == null)
					return Size.Empty;

				Size size = this.image.Size;
				int height = this.Rect.Height - 2 * this.imagePadding.Height;

				if (height > 0 && size.Height > height)
					size = new Size(Math.Max(1, size.Width * height / size.Height), height);

				return size;
			}
		}

		#endregion // Properties

		#region Drawing

		/// <summary>Takes the parent's appearance.</summary>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.InitAppearanceFromParent(ref appearance, ref requestedProps);
		}

		/// <summary>The parent draws the background.</summary>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
		}

		/// <summary>No borders.</summary>
		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
		}

		/// <summary>Draws the image at the left and the text in the rest.</summary>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			Rectangle rect = this.Rect;
			Size imageSize = this.ScaledImageSize;
			bool hasText = !string.IsNullOrEmpty(this.text);

			if (this.image != null)
			{
				int width = imageSize.Width + 2 * this.imagePadding.Width;
				Rectangle imageRect = hasText ? new Rectangle(rect.X, rect.Y, width, rect.Height) : rect;
				drawParams.DrawImage(this.image, Rectangle.Inflate(imageRect, -this.imagePadding.Width, -this.imagePadding.Height), true);

				if (hasText)
				{
					rect.X += width;
					rect.Width -= width;
				}
			}

			if (hasText)
			{
				AppearanceData appearance = drawParams.AppearanceData;

				if (this.textHAlign != HAlign.Default)
					appearance.TextHAlign = this.textHAlign;

				if (this.textVAlign != VAlign.Default)
					appearance.TextVAlign = this.textVAlign;

				drawParams.AppearanceData = appearance;
				drawParams.DrawString(rect, this.text, this.Enabled, this.hotkeyPrefix, false);
			}
		}

		#endregion // Drawing
	}

	/// <summary>
	/// An element that draws an image.
	/// </summary>
	public class ImageUIElement : UIElement
	{
		private Image image;
		private bool scaled;

		/// <summary>
		/// Creates the element under the parent with the image.
		/// </summary>
		public ImageUIElement(UIElement parent, Image image) : base(parent)
		{
			this.image = image;
		}

		/// <summary>The image.</summary>
		public Image Image
		{
			get { return this.image; }
			set { this.image = value; this.Invalidate(); }
		}

		/// <summary>Whether the image is scaled down to fit.</summary>
		public bool Scaled
		{
			get { return this.scaled; }
			set { this.scaled = value; }
		}

		/// <summary>Draws the image centred.</summary>
		protected override void DrawImage(ref UIElementDrawParams drawParams)
		{
			drawParams.DrawImage(this.image, this.RectInsideBorders, this.scaled);
		}
	}

	/// <summary>
	/// An element that draws text with its parent's appearance.
	/// </summary>
	public class TextUIElement : UIElement
	{
		#region Private Members

		private string text;
		private HAlign textHAlign;
		private VAlign textVAlign;
		private HotkeyPrefix hotkeyPrefix = HotkeyPrefix.Show;
		private bool wrapText;

		#endregion // Private Members

		/// <summary>
		/// Creates the element under the parent with the text.
		/// </summary>
		public TextUIElement(UIElement parent, string text) : base(parent)
		{
			this.text = text;
		}

		#region Properties

		/// <summary>The text.</summary>
		public string Text
		{
			get { return this.text; }
			set { this.text = value; this.Invalidate(); }
		}

		/// <summary>Horizontal alignment (Default: from the appearance).</summary>
		public HAlign TextHAlign
		{
			get { return this.textHAlign; }
			set { this.textHAlign = value; }
		}

		/// <summary>Vertical alignment (Default: from the appearance).</summary>
		public VAlign TextVAlign
		{
			get { return this.textVAlign; }
			set { this.textVAlign = value; }
		}

		/// <summary>How mnemonics are shown.</summary>
		public HotkeyPrefix HotkeyPrefix
		{
			get { return this.hotkeyPrefix; }
			set { this.hotkeyPrefix = value; }
		}

		/// <summary>Whether the text wraps.</summary>
		public bool WrapText
		{
			get { return this.wrapText; }
			set { this.wrapText = value; }
		}

		#endregion // Properties

		#region Drawing

		/// <summary>Takes the parent's appearance.</summary>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.InitAppearanceFromParent(ref appearance, ref requestedProps);
		}

		/// <summary>The parent draws the background.</summary>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
		}

		/// <summary>No borders.</summary>
		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
		}

		/// <summary>Draws the text.</summary>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			AppearanceData appearance = drawParams.AppearanceData;

			if (this.textHAlign != HAlign.Default)
				appearance.TextHAlign = this.textHAlign;

			if (this.textVAlign != VAlign.Default)
				appearance.TextVAlign = this.textVAlign;

			drawParams.AppearanceData = appearance;
			drawParams.DrawString(this.Rect, this.text, this.Enabled, this.hotkeyPrefix, this.wrapText);
		}

		#endregion // Drawing
	}

	/// <summary>
	/// A check box glyph element.
	/// </summary>
	public class CheckIndicatorUIElement : UIElement
	{
		private CheckState checkState;

		/// <summary>
		/// Creates the element under the parent.
		/// </summary>
		public CheckIndicatorUIElement(UIElement parent) : base(parent)
		{
		}

		/// <summary>The check state shown.</summary>
		public CheckState CheckState
		{
			get { return this.checkState; }
			set { this.checkState = value; this.Invalidate(); }
		}

		/// <summary>Draws the check box.</summary>
		protected override void DrawImage(ref UIElementDrawParams drawParams)
		{
			Rectangle r = this.Rect;
			int size = Math.Min(13, Math.Min(r.Width, r.Height));

			if (size <= 0 || drawParams.Graphics == null)
				return;

			Rectangle box = new Rectangle(r.X + (r.Width - size) / 2, r.Y + (r.Height - size) / 2, size, size);
			ButtonState state = this.checkState == CheckState.Checked ? ButtonState.Checked
				: this.checkState == CheckState.Indeterminate ? ButtonState.Checked | ButtonState.Inactive : ButtonState.Normal;

			if (!this.Enabled)
				state |= ButtonState.Inactive;

			ControlPaint.DrawCheckBox(drawParams.Graphics, box, state);
		}
	}
}
