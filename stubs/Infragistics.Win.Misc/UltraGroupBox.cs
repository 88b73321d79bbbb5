// Stand-in for the vendor's group box and its dialog header draw filter, written from the callers in src/. Not the vendor's code.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	/// <summary>How a group box draws its header and border.</summary>
	public enum GroupBoxBorderStyle
	{
		/// <summary>A rectangle below the caption.</summary>
		Default = 0,
		/// <summary>No border.</summary>
		None,
		/// <summary>A filled header band with the caption, and a solid border.</summary>
		HeaderSolid
	}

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
				return new Rectangle(client.Left + 2, client.Top + top, Math.Max(0, client.Width - 4), Math.Max(0, client.Height - top - 2));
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

		void ISupportInitialize.BeginInit()
		{
			this.SuspendLayout();
		}

		void ISupportInitialize.EndInit()
		{
			this.ResumeLayout(false);
		}
	}

	/// <summary>The main element of a group box: the header and the border below it.</summary>
	public class UltraGroupBoxUIElement : ControlUIElementBase
	{
		private readonly UltraGroupBox groupBox;

		/// <summary>Creates the main element.</summary>
		public UltraGroupBoxUIElement(UltraGroupBox groupBox) : base(groupBox, groupBox)
		{
			this.groupBox = groupBox;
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

		/// <summary>The box's appearance, then the parent's colour.</summary>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.groupBox.Appearance.MergeData(ref appearance, ref requestedProps);
			base.InitAppearance(ref appearance, ref requestedProps);
		}

		/// <summary>A solid border below the header.</summary>
		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			if (this.groupBox.BorderStyle == GroupBoxBorderStyle.None)
				return;

			Rectangle rect = this.Rect;
			int top = this.groupBox.HeaderHeight;
			drawParams.DrawBorders(UIElementBorderStyle.Solid, Border3DSide.All, SystemColors.ControlDark,
				new Rectangle(rect.Left, rect.Top + top, rect.Width, Math.Max(0, rect.Height - top)), drawParams.InvalidRect);
		}
	}

	/// <summary>The header of a group box: its caption on a light band.</summary>
	public class GroupBoxHeaderUIElement : UIElement
	{
		private readonly UltraGroupBox groupBox;

		/// <summary>Creates the header.</summary>
		public GroupBoxHeaderUIElement(UIElement parent, UltraGroupBox groupBox) : base(parent)
		{
			this.groupBox = groupBox;
			this.BorderStyle = UIElementBorderStyle.Solid;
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

		/// <summary>The header appearance on a light band, then the box's.</summary>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.groupBox.HeaderAppearance.MergeData(ref appearance, ref requestedProps);

			if ((requestedProps & AppearancePropFlags.BackColor) != 0)
			{
				appearance.BackColor = SystemColors.ControlLight;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			this.InitAppearanceFromParent(ref appearance, ref requestedProps);
		}

		/// <summary>Draws the caption.</summary>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			Rectangle rect = this.RectInsideBorders;
			drawParams.DrawString(new Rectangle(rect.Left + 3, rect.Top, Math.Max(0, rect.Width - 6), rect.Height), this.groupBox.Text, this.Enabled, System.Drawing.Text.HotkeyPrefix.Show, false);
		}
	}
}

namespace Infragistics.Win.Misc.GroupBox
{
	/// <summary>
	/// The draw filter dialogs put on their group boxes: the header is drawn as a caption followed by a
	/// separator line, without a band or border.
	/// </summary>
	public class InternalDialogGroupboxHeaderUIElementDrawfilter : IUIElementDrawFilter
	{
		/// <summary>Takes over the background and borders of group box headers and the box border.</summary>
		public DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams)
		{
			if (drawParams.Element is GroupBoxHeaderUIElement)
				return DrawPhase.BeforeDrawBackColor | DrawPhase.BeforeDrawBorders;

			return drawParams.Element is UltraGroupBoxUIElement ? DrawPhase.BeforeDrawBorders : DrawPhase.None;
		}

		/// <summary>Skips the band and borders; draws a line after the caption.</summary>
		public bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
		{
			GroupBoxHeaderUIElement header = drawParams.Element as GroupBoxHeaderUIElement;

			if (drawPhase == DrawPhase.BeforeDrawBorders && header != null && drawParams.Graphics != null)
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
