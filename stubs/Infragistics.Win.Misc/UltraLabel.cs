// Stand-in for the vendor's label, written from the callers in src/. Not the vendor's code.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	/// <summary>A label showing an image and text with an appearance.</summary>
	public class UltraLabel : UltraControlBase
	{
		private Appearance appearance;
		private Size imageSize = Size.Empty;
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
				this.appearance = value;
				this.OnAppearanceChanged(null);
			}
		}

		/// <summary>The size the image is drawn at (empty: its own size).</summary>
		public Size ImageSize
		{
			get { return this.imageSize; }
			set { this.imageSize = value; this.OnAppearanceChanged(null); }
		}

		/// <summary>Whether the label sizes itself to its text and image.</summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override bool AutoSize
		{
			get { return base.AutoSize; }
			set { base.AutoSize = value; this.OnAppearanceChanged(null); }
		}

		/// <summary>The text.</summary>
		public override string Text
		{
			get { return base.Text; }
			set { base.Text = value; this.OnAppearanceChanged(null); }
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

		/// <summary>The label's appearance over the parent's back colour and the control's fore colour.</summary>
		internal AppearanceData ResolveAppearance(AppearancePropFlags flags)
		{
			AppearanceData data = new AppearanceData();

			if (this.appearance != null)
				this.appearance.MergeData(ref data, ref flags);

			if ((flags & AppearancePropFlags.ForeColor) != 0)
				data.ForeColor = this.ForeColor;

			if ((flags & AppearancePropFlags.BackColor) != 0 && this.Parent != null)
				data.BackColor = this.Parent.BackColor;

			return data;
		}

		/// <summary>The image of the appearance, or null.</summary>
		internal Image ResolveImage()
		{
			return this.ResolveAppearance(AppearancePropFlags.Image).GetImage(null);
		}

		/// <summary>The size the image is drawn at.</summary>
		internal Size ImageDrawSize
		{
			get
			{
				Image image = this.ResolveImage();
				return image == null ? Size.Empty : this.imageSize.IsEmpty ? image.Size : this.imageSize;
			}
		}

		/// <summary>The size that shows the image and the text on one line.</summary>
		public override Size GetPreferredSize(Size proposedSize)
		{
			Size text = Size.Empty;
			if (!string.IsNullOrEmpty(this.Text))
			{
				using (Font font = this.ResolveAppearance(AppearancePropFlags.FontData).CreateFont(this.Font))
					text = TextRenderer.MeasureText(this.Text, font);
			}

			Size image = this.ImageDrawSize;
			return new Size(Math.Max(text.Width + (image.Width > 0 ? image.Width + 4 : 0), this.MinimumSize.Width),
				Math.Max(Math.Max(text.Height, image.Height), this.MinimumSize.Height));
		}

		private void OnAppearanceChanged(Infragistics.Shared.PropChangeInfo propChange)
		{
			this.DirtyAllElements();

			if (!this.AutoSize)
				return;

			Size preferred = this.GetPreferredSize(Size.Empty);
			if (this.Dock == DockStyle.Top || this.Dock == DockStyle.Bottom)
				this.Height = preferred.Height;
			else if (this.Dock == DockStyle.None)
				this.Size = preferred;
		}
	}

	/// <summary>The main element of a label: it draws the image at the left and the text.</summary>
	public class LabelControlUIElement : ControlUIElementBase
	{
		private readonly UltraLabel label;

		/// <summary>Creates the main element.</summary>
		public LabelControlUIElement(UltraLabel label) : base(label, label)
		{
			this.label = label;
		}

		/// <summary>The label's appearance.</summary>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			appearance = this.label.ResolveAppearance(requestedProps);
		}

		/// <summary>Draws the image and the text.</summary>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			Rectangle rect = this.RectInsideBorders;
			Image image = this.label.ResolveImage();

			if (image != null)
			{
				Size size = this.label.ImageDrawSize;
				drawParams.DrawImage(image, new Rectangle(rect.Left, rect.Top + (rect.Height - size.Height) / 2, size.Width, size.Height), true);
				rect = new Rectangle(rect.Left + size.Width + 4, rect.Top, Math.Max(0, rect.Width - size.Width - 4), rect.Height);
			}

			drawParams.DrawString(rect, this.label.Text, this.Enabled, System.Drawing.Text.HotkeyPrefix.Show, true);
		}
	}
}
