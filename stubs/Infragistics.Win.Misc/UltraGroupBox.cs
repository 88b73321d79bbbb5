// Stand-in for the vendor's group box and its dialog header draw filter, written from the callers in src/. Not the vendor's code.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	public enum GroupBoxBorderStyle
	{
		Default = 0,
		None,
		HeaderSolid
	}

	public class UltraGroupBox : UltraControlBase, ISupportInitialize
	{
		private Appearance appearance;
		private Appearance headerAppearance;
		private GroupBoxBorderStyle borderStyle = GroupBoxBorderStyle.Default;
		private UltraGroupBoxUIElement uiElement;

		public UltraGroupBox()
		{
			this.SetStyle(ControlStyles.ContainerControl, true);
			this.Size = new Size(200, 100);
		}

		public Appearance Appearance
		{
			get { return this.appearance ?? (this.appearance = new Appearance()); }
			set { this.appearance = value; this.DirtyAllElements(); }
		}

		public Appearance HeaderAppearance
		{
			get { return this.headerAppearance ?? (this.headerAppearance = new Appearance()); }
			set { this.headerAppearance = value; this.DirtyAllElements(); }
		}

		public GroupBoxBorderStyle BorderStyle
		{
			get { return this.borderStyle; }
			set { this.borderStyle = value; this.DirtyAllElements(); this.PerformLayout(); }
		}

		public override string Text
		{
			get { return base.Text; }
			set { base.Text = value; this.DirtyAllElements(); }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraGroupBoxUIElement UIElement
		{
			get { return this.uiElement ?? (this.uiElement = new UltraGroupBoxUIElement(this)); }
		}

		protected override ControlUIElementBase ControlUIElement
		{
			get { return this.UIElement; }
		}

		public override Rectangle DisplayRectangle
		{
			get
			{
				Rectangle client = this.ClientRectangle;
				int top = this.borderStyle == GroupBoxBorderStyle.None ? 0 : this.HeaderHeight;
				return new Rectangle(client.Left + 2, client.Top + top, Math.Max(0, client.Width - 4), Math.Max(0, client.Height - top - 2));
			}
		}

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

	public class UltraGroupBoxUIElement : ControlUIElementBase
	{
		private readonly UltraGroupBox groupBox;

		public UltraGroupBoxUIElement(UltraGroupBox groupBox) : base(groupBox, groupBox)
		{
			this.groupBox = groupBox;
		}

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

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.groupBox.Appearance.MergeData(ref appearance, ref requestedProps);
			base.InitAppearance(ref appearance, ref requestedProps);
		}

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

	public class GroupBoxHeaderUIElement : UIElement
	{
		private readonly UltraGroupBox groupBox;

		public GroupBoxHeaderUIElement(UIElement parent, UltraGroupBox groupBox) : base(parent)
		{
			this.groupBox = groupBox;
			this.BorderStyle = UIElementBorderStyle.Solid;
		}

		public int TextWidth
		{
			get
			{
				using (Font font = this.groupBox.CreateHeaderFont())
					return TextRenderer.MeasureText(this.groupBox.Text ?? string.Empty, font).Width;
			}
		}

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

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			Rectangle rect = this.RectInsideBorders;
			drawParams.DrawString(new Rectangle(rect.Left + 3, rect.Top, Math.Max(0, rect.Width - 6), rect.Height), this.groupBox.Text, this.Enabled, System.Drawing.Text.HotkeyPrefix.Show, false);
		}
	}
}

namespace Infragistics.Win.Misc.GroupBox
{
	public class InternalDialogGroupboxHeaderUIElementDrawfilter : IUIElementDrawFilter
	{
		public DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams)
		{
			if (drawParams.Element is GroupBoxHeaderUIElement)
				return DrawPhase.BeforeDrawBackColor | DrawPhase.BeforeDrawBorders;

			return drawParams.Element is UltraGroupBoxUIElement ? DrawPhase.BeforeDrawBorders : DrawPhase.None;
		}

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
