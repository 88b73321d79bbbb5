// Stand-in for the vendor's group box and its dialog header draw filter, written from the callers in src/. Not the vendor's code.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	#region GroupBoxBorderStyle

	/// <summary>How a group box draws its header and border.</summary>
	public enum GroupBoxBorderStyle
	{
		/// <summary>A rectangle with the caption in its top line.</summary>
		Default = 0,
		/// <summary>No border.</summary>
		None,
		/// <summary>A rectangle with the caption in its top line.</summary>
		Rectangular,
		/// <summary>A solid rectangle with the caption in its top line.</summary>
		RectangularSolid,
		/// <summary>A filled header band with the caption, and a solid border.</summary>
		HeaderSolid
	}

	#endregion // GroupBoxBorderStyle

	#region UltraGroupBox

	/// <summary>A container with a caption header.</summary>
	public class UltraGroupBox : UltraControlBase, ISupportInitialize
	{
		private Appearance appearance;
		private Appearance headerAppearance;
		private GroupBoxBorderStyle borderStyle = GroupBoxBorderStyle.Default;
		private UltraGroupBoxUIElement uiElement;

		/// <summary>Creates the group box.</summary>
		public UltraGroupBox()
		{
			this.SetStyle(ControlStyles.ContainerControl, true);
			this.Size = new Size(200, 100);
		}

		/// <summary>The appearance of the box.</summary>
		public Appearance Appearance
		{
			get { return this.appearance ?? (this.appearance = new Appearance()); }
			set { this.appearance = value; this.DirtyAllElements(); }
		}

		/// <summary>The appearance of the header.</summary>
		public Appearance HeaderAppearance
		{
			get { return this.headerAppearance ?? (this.headerAppearance = new Appearance()); }
			set { this.headerAppearance = value; this.DirtyAllElements(); }
		}

		/// <summary>How the header and border are drawn.</summary>
		public GroupBoxBorderStyle BorderStyle
		{
			get { return this.borderStyle; }
			set { this.borderStyle = value; this.DirtyAllElements(); this.PerformLayout(); }
		}

		/// <summary>The caption.</summary>
		public override string Text
		{
			get { return base.Text; }
			set { base.Text = value; this.DirtyAllElements(); }
		}

		/// <summary>The main element.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraGroupBoxUIElement UIElement
		{
			get { return this.uiElement ?? (this.uiElement = new UltraGroupBoxUIElement(this)); }
		}

		/// <summary>The main element.</summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get { return this.UIElement; }
		}

		/// <summary>The area below the header, where child controls go.</summary>
		public override Rectangle DisplayRectangle
		{
			get
			{
				Rectangle client = this.ClientRectangle;
				int top = this.borderStyle == GroupBoxBorderStyle.None ? 0 : this.HeaderHeight;
				int border = this.borderStyle == GroupBoxBorderStyle.None ? 0 : 2;

				return new Rectangle(client.Left + border, client.Top + top, Math.Max(0, client.Width - 2 * border), Math.Max(0, client.Height - top - border));
			}
		}

		/// <summary>The height of the header band.</summary>
		internal int HeaderHeight
		{
			get
			{
				using (Font font = this.CreateHeaderFont())
					return font.Height + 4;
			}
		}

		internal Font CreateHeaderFont()
		{
			AppearanceData data = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.FontData;

			if (this.headerAppearance != null)
				this.headerAppearance.MergeData(ref data, ref flags);

			return data.CreateFont(this.Font);
		}

		/// <summary>Lays out again for the new font.</summary>
		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			this.DirtyAllElements();
			this.PerformLayout();
		}

		void ISupportInitialize.BeginInit()
		{
			this.SuspendLayout();
		}

		void ISupportInitialize.EndInit()
		{
			this.ResumeLayout(false);
		}

		/// <summary>Disposes the main element.</summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.uiElement != null)
			{
				this.uiElement.Dispose();
				this.uiElement = null;
			}

			base.Dispose(disposing);
		}
	}

	#endregion // UltraGroupBox

	#region Elements

	/// <summary>The main element of a group box: the header and the content area.</summary>
	public class UltraGroupBoxUIElement : ControlUIElementBase
	{
		private readonly UltraGroupBox groupBox;

		/// <summary>Creates the main element.</summary>
		public UltraGroupBoxUIElement(UltraGroupBox groupBox) : base(groupBox, groupBox)
		{
			this.groupBox = groupBox;
		}

		/// <summary>The group box.</summary>
		public UltraGroupBox GroupBox
		{
			get { return this.groupBox; }
		}

		/// <summary>The header band at the top.</summary>
		protected override void PositionChildElements()
		{
			this.ChildElements.Clear();

			if (this.groupBox.BorderStyle == GroupBoxBorderStyle.None)
				return;

			Rectangle rect = this.Rect;
			GroupBoxHeaderUIElement header = new GroupBoxHeaderUIElement(this, this.groupBox);
			header.Rect = new Rectangle(rect.Left, rect.Top, rect.Width, Math.Min(rect.Height, this.groupBox.HeaderHeight));
			this.ChildElements.Add(header);
		}

		/// <summary>A border below the header (etched, or solid for the solid styles).</summary>
		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			GroupBoxBorderStyle style = this.groupBox.BorderStyle;
			if (style == GroupBoxBorderStyle.None)
				return;

			Rectangle rect = this.Rect;
			int top = style == GroupBoxBorderStyle.HeaderSolid ? this.groupBox.HeaderHeight : this.groupBox.HeaderHeight / 2;
			rect = new Rectangle(rect.Left, rect.Top + top, rect.Width, Math.Max(0, rect.Height - top));
			drawParams.DrawBorders(style == GroupBoxBorderStyle.Default || style == GroupBoxBorderStyle.Rectangular ? UIElementBorderStyle.Etched : UIElementBorderStyle.Solid,
				Border3DSide.All, SystemColors.ControlDark, rect, drawParams.InvalidRect);
		}

		/// <summary>The box's appearance, then the parent's colour.</summary>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.groupBox.Appearance.MergeData(ref appearance, ref requestedProps);
			base.InitAppearance(ref appearance, ref requestedProps);
		}
	}

	/// <summary>The header of a group box: its caption.</summary>
	public class GroupBoxHeaderUIElement : UIElement
	{
		private readonly UltraGroupBox groupBox;

		/// <summary>Creates the header.</summary>
		public GroupBoxHeaderUIElement(UIElement parent, UltraGroupBox groupBox) : base(parent)
		{
			this.groupBox = groupBox;
		}

		/// <summary>The group box.</summary>
		public UltraGroupBox GroupBox
		{
			get { return this.groupBox; }
		}

		/// <summary>The width the caption takes.</summary>
		public int TextWidth
		{
			get
			{
				using (Font font = this.groupBox.CreateHeaderFont())
					return TextRenderer.MeasureText(this.groupBox.Text ?? string.Empty, font).Width;
			}
		}

		/// <summary>A solid border under a HeaderSolid header.</summary>
		public override UIElementBorderStyle BorderStyle
		{
			get { return this.groupBox.BorderStyle == GroupBoxBorderStyle.HeaderSolid ? UIElementBorderStyle.Solid : UIElementBorderStyle.None; }
			set { base.BorderStyle = value; }
		}

		/// <summary>The header appearance (a light band for HeaderSolid), then the box's.</summary>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.groupBox.HeaderAppearance.MergeData(ref appearance, ref requestedProps);

			if (this.groupBox.BorderStyle == GroupBoxBorderStyle.HeaderSolid && (requestedProps & AppearancePropFlags.BackColor) != 0)
			{
				appearance.BackColor = SystemColors.ControlLight;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			this.InitAppearanceFromParent(ref appearance, ref requestedProps);
		}

		/// <summary>Only a HeaderSolid header fills its band.</summary>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			if (this.groupBox.BorderStyle == GroupBoxBorderStyle.HeaderSolid)
				base.DrawBackColor(ref drawParams);
			else
			{
				AppearanceData appearance = drawParams.AppearanceData;
				Rectangle textRect = new Rectangle(this.Rect.Left + 6, this.Rect.Top, this.TextWidth + 4, this.Rect.Height);
				drawParams.DrawBackColor(ref appearance, textRect, drawParams.InvalidRect, true);
			}
		}

		/// <summary>Draws the caption.</summary>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			Rectangle rect = this.RectInsideBorders;
			rect = new Rectangle(rect.Left + (this.groupBox.BorderStyle == GroupBoxBorderStyle.HeaderSolid ? 3 : 8), rect.Top, Math.Max(0, rect.Width - 6), rect.Height);

			AppearanceData appearance = drawParams.AppearanceData;
			if (!appearance.HasPropertyBeenSet(AppearancePropFlags.TextVAlign))
				appearance.TextVAlign = VAlign.Middle;

			drawParams.AppearanceData = appearance;
			drawParams.DrawString(rect, this.groupBox.Text, this.Enabled, System.Drawing.Text.HotkeyPrefix.Show, false);
		}
	}

	#endregion // Elements
}

namespace Infragistics.Win.Misc.GroupBox
{
	/// <summary>
	/// The draw filter dialogs put on their group boxes: the header is drawn as a caption followed by a
	/// separator line, without a band or border.
	/// </summary>
	public class InternalDialogGroupboxHeaderUIElementDrawfilter : IUIElementDrawFilter
	{
		/// <summary>Creates the filter.</summary>
		public InternalDialogGroupboxHeaderUIElementDrawfilter()
		{
		}

		/// <summary>Takes over the background and borders of group box headers and the box border.</summary>
		public DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams)
		{
			if (drawParams.Element is GroupBoxHeaderUIElement)
				return DrawPhase.BeforeDrawBackColor | DrawPhase.BeforeDrawBorders;

			if (drawParams.Element is UltraGroupBoxUIElement)
				return DrawPhase.BeforeDrawBorders;

			return DrawPhase.None;
		}

		/// <summary>Skips the band; draws a line after the caption instead of the borders.</summary>
		public bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
		{
			if (drawPhase == DrawPhase.BeforeDrawBackColor)
				return true;

			if (drawPhase != DrawPhase.BeforeDrawBorders)
				return false;

			GroupBoxHeaderUIElement header = drawParams.Element as GroupBoxHeaderUIElement;

			if (header != null && drawParams.Graphics != null)
			{
				Rectangle rect = header.Rect;
				int left = rect.Left + header.TextWidth + 8;
				int y = rect.Top + rect.Height / 2;

				if (left < rect.Right - 2)
					drawParams.Graphics.DrawLine(drawParams.GetPen(DrawCache.PenType.Solid, SystemColors.ControlDark), left, y, rect.Right - 2, y);
			}

			return true;
		}
	}
}
