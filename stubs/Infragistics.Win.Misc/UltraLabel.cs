// Stand-in for the vendor's label, written from the callers in src/. Not the vendor's code.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	public class UltraLabel : UltraControlBase
	{
		private Appearance appearance;
		private Size imageSize = Size.Empty;
		private LabelControlUIElement uiElement;

		public UltraLabel()
		{
			this.SetStyle(ControlStyles.Selectable, false);
			this.TabStop = false;
			this.Size = new Size(100, 23);
		}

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

		public Size ImageSize
		{
			get { return this.imageSize; }
			set { this.imageSize = value; this.OnAppearanceChanged(null); }
		}

		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override bool AutoSize
		{
			get { return base.AutoSize; }
			set { base.AutoSize = value; this.OnAppearanceChanged(null); }
		}

		public override string Text
		{
			get { return base.Text; }
			set { base.Text = value; this.OnAppearanceChanged(null); }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public LabelControlUIElement UIElement
		{
			get { return this.uiElement ?? (this.uiElement = new LabelControlUIElement(this)); }
		}

		protected override ControlUIElementBase ControlUIElement
		{
			get { return this.UIElement; }
		}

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

		internal Image ResolveImage()
		{
			return this.ResolveAppearance(AppearancePropFlags.Image).GetImage(null);
		}

		internal Size ImageDrawSize
		{
			get
			{
				Image image = this.ResolveImage();
				return image == null ? Size.Empty : this.imageSize.IsEmpty ? image.Size : this.imageSize;
			}
		}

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

	public class LabelControlUIElement : ControlUIElementBase
	{
		private readonly UltraLabel label;

		public LabelControlUIElement(UltraLabel label) : base(label, label)
		{
			this.label = label;
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			appearance = this.label.ResolveAppearance(requestedProps);
		}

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
