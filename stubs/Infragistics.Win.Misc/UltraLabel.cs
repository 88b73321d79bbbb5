// Stand-in for the vendor's label, written from the callers in src/. Not the vendor's code.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	/// <summary>A label showing an image and text with an appearance.</summary>
	public class UltraLabel : UltraControlBase, IImageListProvider
	{
		private Appearance appearance;
		private ImageList imageList;
		private Size imageSize = Size.Empty;
		private bool wrapText = true;
		private LabelControlUIElement uiElement;

		/// <summary>Creates the label.</summary>
		public UltraLabel()
		{
			this.SetStyle(ControlStyles.Selectable, false);
			this.TabStop = false;
			this.Size = new Size(100, 23);
		}

		/// <summary>The appearance (colours, font, image, alignments).</summary>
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

		/// <summary>The image list that string or index images of the appearance come from.</summary>
		public ImageList ImageList
		{
			get { return this.imageList; }
			set { this.imageList = value; this.OnLookChanged(); }
		}

		/// <summary>The size the image is drawn at (empty: its own size).</summary>
		public Size ImageSize
		{
			get { return this.imageSize; }
			set { this.imageSize = value; this.OnLookChanged(); }
		}

		/// <summary>Whether the text wraps.</summary>
		public bool WrapText
		{
			get { return this.wrapText; }
			set { this.wrapText = value; this.Invalidate(); }
		}

		/// <summary>Whether the label sizes itself to its text and image.</summary>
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

		/// <summary>The text.</summary>
		public override string Text
		{
			get { return base.Text; }
			set
			{
				base.Text = value;
				this.OnLookChanged();
			}
		}

		/// <summary>The main element.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public LabelControlUIElement UIElement
		{
			get { return this.uiElement ?? (this.uiElement = new LabelControlUIElement(this)); }
		}

		/// <summary>The main element.</summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get { return this.UIElement; }
		}

		/// <summary>Resolves the label's appearance: its Appearance, then the control's fore colour.</summary>
		public void ResolveAppearance(ref AppearanceData appData, ref AppearancePropFlags flags)
		{
			if (this.appearance != null)
				this.appearance.MergeData(ref appData, ref flags);

			if ((flags & AppearancePropFlags.ForeColor) != 0)
			{
				appData.ForeColor = this.ForeColor;
				flags &= ~AppearancePropFlags.ForeColor;
			}
		}

		/// <summary>The image of the appearance, or null.</summary>
		internal Image ResolveImage()
		{
			if (this.appearance == null)
				return null;

			AppearanceData data = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.Image;
			this.appearance.MergeData(ref data, ref flags);

			return data.GetImage(this.imageList);
		}

		/// <summary>The size the image is drawn at.</summary>
		internal Size GetImageDrawSize(Image image)
		{
			if (image == null)
				return Size.Empty;

			return this.imageSize.IsEmpty ? image.Size : this.imageSize;
		}

		/// <summary>The font of the appearance (caller disposes).</summary>
		internal Font CreateFont()
		{
			AppearanceData data = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.FontData;

			if (this.appearance != null)
				this.appearance.MergeData(ref data, ref flags);

			return data.CreateFont(this.Font);
		}

		/// <summary>The size that shows the image and the text on one line.</summary>
		public override Size GetPreferredSize(Size proposedSize)
		{
			Size text;
			using (Font font = this.CreateFont())
				text = string.IsNullOrEmpty(this.Text) ? Size.Empty : TextRenderer.MeasureText(this.Text, font);

			Size image = this.GetImageDrawSize(this.ResolveImage());
			int width = text.Width + (image.Width > 0 ? image.Width + 4 : 0) + this.Padding.Horizontal;
			int height = Math.Max(text.Height, image.Height) + this.Padding.Vertical;

			return new Size(Math.Max(width, this.MinimumSize.Width), Math.Max(height, this.MinimumSize.Height));
		}

		private void OnLookChanged()
		{
			this.DirtyAllElements();
			this.AdjustAutoSize();
		}

		private void AdjustAutoSize()
		{
			if (!this.AutoSize)
				return;

			Size preferred = this.GetPreferredSize(Size.Empty);

			if (this.Dock == DockStyle.Top || this.Dock == DockStyle.Bottom)
				this.Height = preferred.Height;
			else if (this.Dock == DockStyle.None)
				this.Size = preferred;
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
	}

	/// <summary>The main element of a label: it draws the image and the text.</summary>
	public class LabelControlUIElement : ControlUIElementBase
	{
		private readonly UltraLabel label;

		/// <summary>Creates the main element.</summary>
		public LabelControlUIElement(UltraLabel label) : base(label, label)
		{
			this.label = label;
		}

		/// <summary>The label.</summary>
		public UltraLabel Label
		{
			get { return this.label; }
		}

		/// <summary>The label's appearance; the parent's back colour shows through.</summary>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.label.ResolveAppearance(ref appearance, ref requestedProps);

			if ((requestedProps & AppearancePropFlags.BackColor) != 0 && this.label.Parent != null)
			{
				appearance.BackColor = this.label.Parent.BackColor;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			base.InitAppearance(ref appearance, ref requestedProps);
		}

		/// <summary>Draws the image at its alignment.</summary>
		protected override void DrawImage(ref UIElementDrawParams drawParams)
		{
			Image image = this.label.ResolveImage();
			if (image == null)
				return;

			Rectangle rect = this.ImageRect(image, drawParams.AppearanceData);
			drawParams.DrawImage(image, rect, true);
		}

		/// <summary>Draws the text next to the image.</summary>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			Rectangle rect = Rectangle.Inflate(this.RectInsideBorders, -this.label.Padding.Horizontal / 2, -this.label.Padding.Vertical / 2);
			Image image = this.label.ResolveImage();
			AppearanceData appearance = drawParams.AppearanceData;

			if (image != null && !string.IsNullOrEmpty(this.label.Text))
			{
				Rectangle imageRect = this.ImageRect(image, appearance);

				if (appearance.ImageHAlign == HAlign.Right)
					rect.Width = Math.Max(0, imageRect.Left - rect.Left - 4);
				else
				{
					int right = rect.Right;
					rect.X = imageRect.Right + 4;
					rect.Width = Math.Max(0, right - rect.X);
				}
			}

			if (!appearance.HasPropertyBeenSet(AppearancePropFlags.TextVAlign))
				appearance.TextVAlign = VAlign.Top;

			drawParams.AppearanceData = appearance;
			drawParams.DrawString(rect, this.label.Text, this.Enabled, System.Drawing.Text.HotkeyPrefix.Show, this.label.WrapText);
		}

		private Rectangle ImageRect(Image image, AppearanceData appearance)
		{
			Rectangle inside = this.RectInsideBorders;
			Size size = this.label.GetImageDrawSize(image);
			int x = appearance.ImageHAlign == HAlign.Right ? inside.Right - size.Width
				: appearance.ImageHAlign == HAlign.Center && string.IsNullOrEmpty(this.label.Text) ? inside.Left + (inside.Width - size.Width) / 2 : inside.Left;
			int y = appearance.ImageVAlign == VAlign.Top ? inside.Top
				: appearance.ImageVAlign == VAlign.Bottom ? inside.Bottom - size.Height : inside.Top + (inside.Height - size.Height) / 2;

			return new Rectangle(x, y, size.Width, size.Height);
		}
	}
}
