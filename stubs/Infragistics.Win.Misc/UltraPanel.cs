// Stand-in for the vendor's panel, written from the callers in src/. Not the vendor's code.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	/// <summary>A panel whose child controls go into its ClientArea, which can scroll.</summary>
	public class UltraPanel : UltraControlBase
	{
		private readonly UltraPanelClientArea clientArea;
		private Appearance appearance;

		/// <summary>Creates the panel.</summary>
		public UltraPanel()
		{
			this.SetStyle(ControlStyles.ContainerControl, true);
			this.clientArea = new UltraPanelClientArea(this);
			this.clientArea.Dock = DockStyle.Fill;
			this.Controls.Add(this.clientArea);
			this.Size = new Size(200, 100);
		}

		/// <summary>The area the child controls are added to.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UltraPanelClientArea ClientArea
		{
			get { return this.clientArea; }
		}

		/// <summary>The appearance (back colour) of the panel.</summary>
		public Appearance Appearance
		{
			get { return this.appearance ?? (this.appearance = new Appearance()); }
			set
			{
				this.appearance = value;
				this.ApplyBackColor();
			}
		}

		/// <summary>Whether the client area shows scroll bars when its content is larger.</summary>
		public bool AutoScroll
		{
			get { return this.clientArea.AutoScroll; }
			set { this.clientArea.AutoScroll = value; }
		}

		/// <summary>The smallest size of the scrolled content.</summary>
		public Size AutoScrollMinSize
		{
			get { return this.clientArea.AutoScrollMinSize; }
			set { this.clientArea.AutoScrollMinSize = value; }
		}

		/// <summary>The back colour also goes to the client area.</summary>
		protected override void OnBackColorChanged(EventArgs e)
		{
			base.OnBackColorChanged(e);
			this.ApplyBackColor();
		}

		private void ApplyBackColor()
		{
			Color color = this.BackColor;

			if (this.appearance != null)
			{
				AppearanceData data = new AppearanceData();
				AppearancePropFlags flags = AppearancePropFlags.BackColor;
				this.appearance.MergeData(ref data, ref flags);

				if (data.HasPropertyBeenSet(AppearancePropFlags.BackColor))
					color = data.BackColor;
			}

			this.clientArea.BackColor = color;
			this.Invalidate();
		}
	}

	/// <summary>The scrollable area of an <see cref="UltraPanel"/> that holds its child controls.</summary>
	[ToolboxItem(false)]
	public class UltraPanelClientArea : Panel
	{
		private readonly UltraPanel panel;

		internal UltraPanelClientArea(UltraPanel panel)
		{
			this.panel = panel;
		}

		/// <summary>The panel the area belongs to.</summary>
		public UltraPanel Panel
		{
			get { return this.panel; }
		}
	}
}
