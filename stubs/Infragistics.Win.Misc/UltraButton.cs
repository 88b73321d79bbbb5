// Stand-in for the vendor's buttons (UltraButton, UltraDropDownButton), written from the callers in src/. Not the vendor's code.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	public enum SplitButtonDisplayStyle
	{
		Default = 0,
		DropDownButtonOnly
	}

	public abstract class UltraButtonBase : UltraControlBase
	{
		#region Members

		private Appearance appearance;
		private UIElementButtonStyle buttonStyle = UIElementButtonStyle.Default;
		private ImageList imageList;
		private ButtonControlUIElement uiElement;

		#endregion // Members

		protected UltraButtonBase()
		{
			this.SetStyle(ControlStyles.Selectable | ControlStyles.StandardClick, true);
			this.SetStyle(ControlStyles.StandardDoubleClick, false);
			this.Size = new Size(75, 23);
		}

		#region Properties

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
				this.OnLookChanged();
			}
		}

		public UIElementButtonStyle ButtonStyle
		{
			get { return this.buttonStyle; }
			set { this.buttonStyle = value; this.OnLookChanged(); }
		}

		public ImageList ImageList
		{
			get { return this.imageList; }
			set { this.imageList = value; this.OnLookChanged(); }
		}

		public bool ShowOutline { get; set; } = true;

		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override bool AutoSize
		{
			get { return base.AutoSize; }
			set { base.AutoSize = value; this.OnLookChanged(); }
		}

		public override string Text
		{
			get { return base.Text; }
			set { base.Text = value; this.OnLookChanged(); }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ButtonControlUIElement UIElement
		{
			get { return this.uiElement ?? (this.uiElement = new ButtonControlUIElement(this)); }
		}

		protected override ControlUIElementBase ControlUIElement
		{
			get { return this.UIElement; }
		}

		internal virtual int DropDownArrowWidth
		{
			get { return 0; }
		}

		#endregion // Properties

		#region Methods

		public void ResolveAppearance(ref AppearanceData appData, ref AppearancePropFlags flags)
		{
			if (this.appearance != null)
				this.appearance.MergeData(ref appData, ref flags);

			if ((flags & AppearancePropFlags.ForeColor) != 0)
				appData.ForeColor = this.ForeColor;

			if ((flags & AppearancePropFlags.TextHAlign) != 0)
				appData.TextHAlign = HAlign.Center;

			if ((flags & AppearancePropFlags.TextVAlign) != 0)
				appData.TextVAlign = VAlign.Middle;

			flags &= ~(AppearancePropFlags.ForeColor | AppearancePropFlags.TextHAlign | AppearancePropFlags.TextVAlign);
		}

		internal Image ResolveImage()
		{
			AppearanceData data = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.Image;

			if (this.appearance != null)
				this.appearance.MergeData(ref data, ref flags);

			return data.GetImage(this.imageList);
		}

		public override Size GetPreferredSize(Size proposedSize)
		{
			Size text = TextRenderer.MeasureText(string.IsNullOrEmpty(this.Text) ? " " : this.Text, this.Font);
			Image image = this.ResolveImage();
			int width = text.Width + 16 + this.DropDownArrowWidth + (image != null ? image.Width + 4 : 0);
			int height = Math.Max(text.Height + 8, image != null ? image.Height + 6 : 0);

			return new Size(Math.Max(width, this.MinimumSize.Width), Math.Max(height, this.MinimumSize.Height));
		}

		protected void OnLookChanged()
		{
			this.DirtyAllElements();

			if (this.AutoSize)
				this.Size = this.GetPreferredSize(Size.Empty);
		}

		private void OnAppearanceChanged(Infragistics.Shared.PropChangeInfo propChange)
		{
			this.OnLookChanged();
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);

			if (e.KeyCode == Keys.Space && !e.Handled && this.Enabled)
				this.OnClick(EventArgs.Empty);
		}

		#endregion // Methods
	}

	public class UltraButton : UltraButtonBase
	{
	}

	public class UltraDropDownButton : UltraButtonBase
	{
		private const int ArrowWidth = 14;

		[DefaultValue(null)]
		public IPopupItem PopupItem { get; set; }

		public SplitButtonDisplayStyle Style { get; set; }

		[Browsable(false)]
		public bool IsDroppedDown
		{
			get { return this.PopupItem != null && this.PopupItem.IsDisplayed; }
		}

		internal override int DropDownArrowWidth
		{
			get { return ArrowWidth; }
		}

		public void DropDown()
		{
			if (this.PopupItem != null && !this.PopupItem.IsDisplayed)
				this.PopupItem.Open(this, this.RectangleToScreen(this.ClientRectangle));

			this.Invalidate();
		}

		public void CloseUp()
		{
			if (this.IsDroppedDown)
				this.PopupItem.Close();

			this.Invalidate();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			if (e.Button == MouseButtons.Left && (this.Style == SplitButtonDisplayStyle.DropDownButtonOnly || e.X >= this.Width - ArrowWidth))
			{
				if (this.IsDroppedDown)
					this.CloseUp();
				else
					this.DropDown();
			}
		}

		protected override void OnClick(EventArgs e)
		{
			Point point = this.PointToClient(Control.MousePosition);

			if (this.Style != SplitButtonDisplayStyle.DropDownButtonOnly && (point.X < this.Width - ArrowWidth || !this.ClientRectangle.Contains(point)))
				base.OnClick(e);
		}
	}

	public class ButtonControlUIElement : ControlUIElementBase
	{
		private readonly UltraButtonBase button;

		public ButtonControlUIElement(UltraButtonBase button) : base(button, button)
		{
			this.button = button;
		}

		protected override void PositionChildElements()
		{
			this.ChildElements.Clear();

			ButtonPartUIElement part = new ButtonPartUIElement(this, this.button);
			part.Rect = this.Rect;
			this.ChildElements.Add(part);
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if (this.button.Parent != null)
				appearance.BackColor = this.button.Parent.BackColor;
		}
	}

	public class ButtonPartUIElement : ImageAndTextButtonExUIElement
	{
		private readonly UltraButtonBase button;

		public ButtonPartUIElement(UIElement parent, UltraButtonBase button) : base(parent)
		{
			this.button = button;
			this.ImageAndTextElement.ImagePadding = new Size(2, 2);
		}

		public override UIElementButtonStyle ButtonStyle
		{
			get { return this.button.ButtonStyle == UIElementButtonStyle.Default ? UIElementButtonStyle.Button3D : this.button.ButtonStyle; }
		}

		protected override bool DrawsFocusRect
		{
			get { return true; }
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.button.ResolveAppearance(ref appearance, ref requestedProps);
		}

		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			if (this.button.ShowOutline && this.BorderStyle == UIElementBorderStyle.Solid)
				drawParams.DrawBorders(UIElementBorderStyle.Solid, this.BorderSides);
			else
				base.DrawBorders(ref drawParams);
		}

		protected override void DrawImage(ref UIElementDrawParams drawParams)
		{
			int arrowWidth = this.button.DropDownArrowWidth;
			if (arrowWidth == 0 || drawParams.Graphics == null)
				return;

			Rectangle r = this.Rect;
			int x = r.Right - arrowWidth / 2 - 2;
			int y = r.Top + r.Height / 2 - 1;
			Point[] arrow = new Point[] { new Point(x - 3, y - 1), new Point(x + 4, y - 1), new Point(x, y + 3) };
			drawParams.Graphics.FillPolygon(drawParams.DrawCache.GetSolidBrush(this.Enabled ? SystemColors.ControlText : SystemColors.GrayText), arrow);
		}

		protected override void PositionChildElements()
		{
			base.PositionChildElements();

			AppearanceData appearance = this.ResolveAppearance(AppearancePropFlags.TextHAlign | AppearancePropFlags.TextVAlign);
			ImageAndTextUIElementEx content = this.ImageAndTextElement;
			content.Text = this.button.Text;
			content.Image = this.button.ResolveImage();
			content.TextHAlign = appearance.TextHAlign;
			content.TextVAlign = appearance.TextVAlign;

			Rectangle rect = content.Rect;
			rect.Width = Math.Max(0, rect.Width - this.button.DropDownArrowWidth);
			content.Rect = rect;
		}
	}
}
