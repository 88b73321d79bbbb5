// Stand-in for the vendor's buttons (UltraButton, UltraDropDownButton), written from the callers in src/. Not the vendor's code.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	/// <summary>How a drop-down button shows its drop-down part.</summary>
	public enum SplitButtonDisplayStyle
	{
		/// <summary>A button part (raising Click) and an arrow part (opening the drop-down).</summary>
		Default = 0,
		/// <summary>The whole button opens the drop-down.</summary>
		DropDownButtonOnly
	}

	/// <summary>The base of the buttons: appearance with an image from the image list, button style, auto size.</summary>
	public abstract class UltraButtonBase : UltraControlBase
	{
		#region Members

		private Appearance appearance;
		private UIElementButtonStyle buttonStyle = UIElementButtonStyle.Default;
		private ImageList imageList;
		private ButtonControlUIElement uiElement;

		#endregion // Members

		/// <summary>Creates the button.</summary>
		protected UltraButtonBase()
		{
			this.SetStyle(ControlStyles.Selectable | ControlStyles.StandardClick, true);
			this.SetStyle(ControlStyles.StandardDoubleClick, false);
			this.Size = new Size(75, 23);
		}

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
				this.appearance = value;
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
		public bool ShowOutline { get; set; } = true;

		/// <summary>Whether the button sizes itself to its text and image.</summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override bool AutoSize
		{
			get { return base.AutoSize; }
			set { base.AutoSize = value; this.OnLookChanged(); }
		}

		/// <summary>The text of the button.</summary>
		public override string Text
		{
			get { return base.Text; }
			set { base.Text = value; this.OnLookChanged(); }
		}

		/// <summary>The main element of the button.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ButtonControlUIElement UIElement
		{
			get { return this.uiElement ?? (this.uiElement = new ButtonControlUIElement(this)); }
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

		/// <summary>Resolves the button's appearance: its Appearance, then the control's fore colour and a centred text.</summary>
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

		/// <summary>The image of the appearance (from the image list when given by key or index), or null.</summary>
		internal Image ResolveImage()
		{
			AppearanceData data = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.Image;

			if (this.appearance != null)
				this.appearance.MergeData(ref data, ref flags);

			return data.GetImage(this.imageList);
		}

		/// <summary>The size that shows the text and image.</summary>
		public override Size GetPreferredSize(Size proposedSize)
		{
			Size text = TextRenderer.MeasureText(string.IsNullOrEmpty(this.Text) ? " " : this.Text, this.Font);
			Image image = this.ResolveImage();
			int width = text.Width + 16 + this.DropDownArrowWidth + (image != null ? image.Width + 4 : 0);
			int height = Math.Max(text.Height + 8, image != null ? image.Height + 6 : 0);

			return new Size(Math.Max(width, this.MinimumSize.Width), Math.Max(height, this.MinimumSize.Height));
		}

		/// <summary>Repaints and (with AutoSize) resizes after a change of the look.</summary>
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

		/// <summary>Space clicks the button.</summary>
		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);

			if (e.KeyCode == Keys.Space && !e.Handled && this.Enabled)
				this.OnClick(EventArgs.Empty);
		}

		#endregion // Methods
	}

	/// <summary>A push button.</summary>
	public class UltraButton : UltraButtonBase
	{
	}

	/// <summary>A button that opens a popup (a popup menu tool, a popup control container) below itself.</summary>
	public class UltraDropDownButton : UltraButtonBase
	{
		private const int ArrowWidth = 14;

		/// <summary>The popup shown by the button.</summary>
		[DefaultValue(null)]
		public IPopupItem PopupItem { get; set; }

		/// <summary>Whether the arrow is a separate part.</summary>
		public SplitButtonDisplayStyle Style { get; set; }

		/// <summary>Whether the popup is showing.</summary>
		[Browsable(false)]
		public bool IsDroppedDown
		{
			get { return this.PopupItem != null && this.PopupItem.IsDisplayed; }
		}

		internal override int DropDownArrowWidth
		{
			get { return ArrowWidth; }
		}

		/// <summary>Opens the popup below the button.</summary>
		public void DropDown()
		{
			if (this.PopupItem != null && !this.PopupItem.IsDisplayed)
				this.PopupItem.Open(this, this.RectangleToScreen(this.ClientRectangle));

			this.Invalidate();
		}

		/// <summary>Closes the popup.</summary>
		public void CloseUp()
		{
			if (this.IsDroppedDown)
				this.PopupItem.Close();

			this.Invalidate();
		}

		/// <summary>A press on the arrow part (or anywhere with DropDownButtonOnly) opens the popup.</summary>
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

		/// <summary>A click on the button part raises Click.</summary>
		protected override void OnClick(EventArgs e)
		{
			Point point = this.PointToClient(Control.MousePosition);

			if (this.Style != SplitButtonDisplayStyle.DropDownButtonOnly && (point.X < this.Width - ArrowWidth || !this.ClientRectangle.Contains(point)))
				base.OnClick(e);
		}
	}

	/// <summary>The main element of a button control: the button part over the client area.</summary>
	public class ButtonControlUIElement : ControlUIElementBase
	{
		private readonly UltraButtonBase button;

		/// <summary>Creates the main element of the button.</summary>
		public ButtonControlUIElement(UltraButtonBase button) : base(button, button)
		{
			this.button = button;
		}

		/// <summary>The button element over the client area.</summary>
		protected override void PositionChildElements()
		{
			this.ChildElements.Clear();

			ButtonPartUIElement part = new ButtonPartUIElement(this, this.button);
			part.Rect = this.Rect;
			this.ChildElements.Add(part);
		}

		/// <summary>The parent's colour shows around the button.</summary>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if (this.button.Parent != null)
				appearance.BackColor = this.button.Parent.BackColor;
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

		/// <summary>A focus rectangle while the control has the focus.</summary>
		protected override bool DrawsFocusRect
		{
			get { return true; }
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
				drawParams.DrawBorders(UIElementBorderStyle.Solid, this.BorderSides);
			else
				base.DrawBorders(ref drawParams);
		}

		/// <summary>The arrow of a drop-down button.</summary>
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

		/// <summary>Image and text, left of the arrow of a drop-down button.</summary>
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
