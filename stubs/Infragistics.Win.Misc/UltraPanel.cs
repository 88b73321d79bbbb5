// Stand-in for the vendor's panel, written from the callers in src/. Not the vendor's code.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	public class UltraPanel : UltraControlBase
	{
		private readonly UltraPanelClientArea clientArea;
		private Appearance appearance;

		public UltraPanel()
		{
			this.SetStyle(ControlStyles.ContainerControl, true);
			this.clientArea = new UltraPanelClientArea(this);
			this.clientArea.Dock = DockStyle.Fill;
			this.Controls.Add(this.clientArea);
			this.Size = new Size(200, 100);
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UltraPanelClientArea ClientArea
		{
			get { return this.clientArea; }
		}

		public Appearance Appearance
		{
			get { return this.appearance ?? (this.appearance = new Appearance()); }
			set
			{
				this.appearance = value;
				this.ApplyBackColor();
			}
		}

		public bool AutoScroll
		{
			get { return this.clientArea.AutoScroll; }
			set { this.clientArea.AutoScroll = value; }
		}

		public Size AutoScrollMinSize
		{
			get { return this.clientArea.AutoScrollMinSize; }
			set { this.clientArea.AutoScrollMinSize = value; }
		}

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

	[ToolboxItem(false)]
	public class UltraPanelClientArea : Panel
	{
		private readonly UltraPanel panel;

		internal UltraPanelClientArea(UltraPanel panel)
		{
			this.panel = panel;
		}

		public UltraPanel Panel
		{
			get { return this.panel; }
		}
	}
}
