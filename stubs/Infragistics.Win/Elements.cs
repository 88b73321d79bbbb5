// Stand-in for the vendor's button, image and text elements, written from the callers in src/. Not the vendor's code.
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Infragistics.Win
{
	public abstract class ButtonUIElementBase : UIElement
	{
		private UIElementButtonState buttonState;

		protected ButtonUIElementBase(UIElement parent) : base(parent)
		{
		}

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

		public virtual UIElementButtonStyle ButtonStyle
		{
			get { return UIElementButtonStyle.Button3D; }
		}

		public bool IsPressed
		{
			get { return (this.buttonState & UIElementButtonState.MouseDown) != 0 && (this.buttonState & UIElementButtonState.MouseOver) != 0; }
		}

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

		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			if (e.Button != MouseButtons.Left || !this.Enabled)
				return false;

			this.buttonState |= UIElementButtonState.MouseDown | UIElementButtonState.MouseOver;
			captureMouseForElement = this;
			this.Invalidate();
			return true;
		}

		protected override bool OnMouseUp(MouseEventArgs e)
		{
			bool wasDown = (this.buttonState & UIElementButtonState.MouseDown) != 0;
			this.buttonState &= ~UIElementButtonState.MouseDown;
			this.Invalidate();
			return wasDown;
		}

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

		protected override void OnMouseEnter()
		{
			this.buttonState |= UIElementButtonState.MouseOver;
			this.Invalidate();
		}

		protected override void OnMouseLeave()
		{
			this.buttonState &= ~UIElementButtonState.MouseOver;
			this.Invalidate();
		}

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
	}

	public class ImageAndTextButtonExUIElement : ButtonUIElementBase
	{
		private readonly ImageAndTextUIElementEx imageAndTextElement;

		public ImageAndTextButtonExUIElement(UIElement parent) : base(parent)
		{
			this.imageAndTextElement = new ImageAndTextUIElementEx(this);
		}

		public ImageAndTextUIElementEx ImageAndTextElement
		{
			get { return this.imageAndTextElement; }
		}

		protected override void PositionChildElements()
		{
			this.ChildElements.Clear();
			this.imageAndTextElement.Rect = Rectangle.Inflate(this.RectInsideBorders, -1, -1);
			this.ChildElements.Add(this.imageAndTextElement);
		}
	}

	public class ImageAndTextUIElementEx : UIElement
	{
		private string text;
		private Image image;
		private Size imagePadding;
		private HAlign textHAlign;
		private VAlign textVAlign;
		private HotkeyPrefix hotkeyPrefix = HotkeyPrefix.Show;

		public ImageAndTextUIElementEx(UIElement parent) : base(parent)
		{
		}

		public string Text
		{
			get { return this.text; }
			set { this.text = value; this.Invalidate(); }
		}

		public Image Image
		{
			get { return this.image; }
			set { this.image = value; this.Invalidate(); }
		}

		public Size ImagePadding
		{
			get { return this.imagePadding; }
			set { this.imagePadding = value; }
		}

		public HAlign TextHAlign
		{
			get { return this.textHAlign; }
			set { this.textHAlign = value; }
		}

		public VAlign TextVAlign
		{
			get { return this.textVAlign; }
			set { this.textVAlign = value; }
		}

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

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.InitAppearanceFromParent(ref appearance, ref requestedProps);
		}

		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
		}

		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
		}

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
	}

	public class ImageUIElement : UIElement
	{
		private Image image;
		private bool scaled;

		public ImageUIElement(UIElement parent, Image image) : base(parent)
		{
			this.image = image;
		}

		public Image Image
		{
			get { return this.image; }
			set { this.image = value; this.Invalidate(); }
		}

		public bool Scaled
		{
			get { return this.scaled; }
			set { this.scaled = value; }
		}

		protected override void DrawImage(ref UIElementDrawParams drawParams)
		{
			drawParams.DrawImage(this.image, this.RectInsideBorders, this.scaled);
		}
	}

	public class TextUIElement : UIElement
	{
		private string text;
		private HAlign textHAlign;
		private VAlign textVAlign;
		private HotkeyPrefix hotkeyPrefix = HotkeyPrefix.Show;

		public TextUIElement(UIElement parent, string text) : base(parent)
		{
			this.text = text;
		}

		public string Text
		{
			get { return this.text; }
			set { this.text = value; this.Invalidate(); }
		}

		public VAlign TextVAlign
		{
			get { return this.textVAlign; }
			set { this.textVAlign = value; }
		}

		public HotkeyPrefix HotkeyPrefix
		{
			get { return this.hotkeyPrefix; }
			set { this.hotkeyPrefix = value; }
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.InitAppearanceFromParent(ref appearance, ref requestedProps);
		}

		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
		}

		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
		}

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			AppearanceData appearance = drawParams.AppearanceData;

			if (this.textHAlign != HAlign.Default)
				appearance.TextHAlign = this.textHAlign;

			if (this.textVAlign != VAlign.Default)
				appearance.TextVAlign = this.textVAlign;

			drawParams.AppearanceData = appearance;
			drawParams.DrawString(this.Rect, this.text, this.Enabled, this.hotkeyPrefix, false);
		}
	}

	public class CheckIndicatorUIElement : UIElement
	{
		private CheckState checkState;

		public CheckIndicatorUIElement(UIElement parent) : base(parent)
		{
		}

		public CheckState CheckState
		{
			get { return this.checkState; }
			set { this.checkState = value; this.Invalidate(); }
		}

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
