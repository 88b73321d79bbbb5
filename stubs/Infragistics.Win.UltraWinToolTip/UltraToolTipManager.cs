// Stand-in for the vendor's tooltip manager, written from the callers in src/. Not the vendor's code.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolTip
{
	/// <summary>
	/// The tooltip of a control: text, image, title and whether it shows on hover.
	/// </summary>
	public class UltraToolTipInfo
	{
		private string toolTipText;
		private ToolTipImage toolTipImage;
		private string toolTipTitle;
		private DefaultableBoolean enabled;

		/// <summary>Creates an empty tooltip info.</summary>
		public UltraToolTipInfo() : this(string.Empty, ToolTipImage.Default, string.Empty, DefaultableBoolean.Default)
		{
		}

		/// <summary>Creates the tooltip info.</summary>
		public UltraToolTipInfo(string toolTipText, ToolTipImage toolTipImage, string toolTipTitle, DefaultableBoolean enabled)
		{
			this.toolTipText = toolTipText;
			this.toolTipImage = toolTipImage;
			this.toolTipTitle = toolTipTitle;
			this.enabled = enabled;
		}

		/// <summary>The text.</summary>
		public string ToolTipText
		{
			get { return this.toolTipText; }
			set { this.toolTipText = value; }
		}

		/// <summary>The image.</summary>
		public ToolTipImage ToolTipImage
		{
			get { return this.toolTipImage; }
			set { this.toolTipImage = value; }
		}

		/// <summary>The title.</summary>
		public string ToolTipTitle
		{
			get { return this.toolTipTitle; }
			set { this.toolTipTitle = value; }
		}

		/// <summary>Whether the tooltip is enabled (ShowToolTip shows it anyway).</summary>
		public DefaultableBoolean Enabled
		{
			get { return this.enabled; }
			set { this.enabled = value; }
		}
	}

	/// <summary>
	/// Gives controls tooltips and shows them on demand, through a plain Windows Forms tooltip.
	/// </summary>
	public class UltraToolTipManager : Component
	{
		private readonly Dictionary<Control, UltraToolTipInfo> infos = new Dictionary<Control, UltraToolTipInfo>();
		private ToolTip toolTip;
		private Control shownOn;
		private int autoPopDelay = 5000;
		private ToolTipDisplayStyle displayStyle;

		/// <summary>Creates the manager.</summary>
		public UltraToolTipManager()
		{
		}

		/// <summary>How long a tooltip stays, in milliseconds; 0 keeps it until hidden.</summary>
		public int AutoPopDelay
		{
			get { return this.autoPopDelay; }
			set { this.autoPopDelay = value; }
		}

		/// <summary>The look (the stand-in draws every style the same way).</summary>
		public ToolTipDisplayStyle DisplayStyle
		{
			get { return this.displayStyle; }
			set { this.displayStyle = value; }
		}

		/// <summary>Whether a tooltip is shown through ShowToolTip now.</summary>
		public bool IsToolTipVisible
		{
			get { return this.shownOn != null; }
		}

		/// <summary>The text shown by the last ShowToolTip (title and text on two lines), or null.</summary>
		public string ShownText
		{
			get; private set;
		}

		/// <summary>Gives a control its tooltip (null removes it); the stand-in shows it through ShowToolTip only.</summary>
		public void SetUltraToolTip(Control control, UltraToolTipInfo info)
		{
			if (control == null)
				return;

			if (info == null)
				this.infos.Remove(control);
			else
				this.infos[control] = info;
		}

		/// <summary>Shows the control's tooltip at a point in screen coordinates, whether it is enabled or not.</summary>
		public void ShowToolTip(Control control, Point targetPoint)
		{
			UltraToolTipInfo info;
			if (control == null || !this.infos.TryGetValue(control, out info))
				return;

			this.HideToolTip();
			string title = info.ToolTipTitle ?? string.Empty;
			string text = info.ToolTipText ?? string.Empty;
			string shown = text.Length == 0 ? title : title.Length == 0 ? text : title + Environment.NewLine + text;
			if (shown.Length == 0)
				return;

			ToolTip tip = this.EnsureToolTip();
			tip.ToolTipIcon = info.ToolTipImage == ToolTipImage.Error ? ToolTipIcon.Error : info.ToolTipImage == ToolTipImage.Warning ? ToolTipIcon.Warning : info.ToolTipImage == ToolTipImage.Info ? ToolTipIcon.Info : ToolTipIcon.None;
			Point clientPoint = control.PointToClient(targetPoint);
			if (this.autoPopDelay > 0)
				tip.Show(shown, control, clientPoint, this.autoPopDelay);
			else
				tip.Show(shown, control, clientPoint);

			this.shownOn = control;
			this.ShownText = shown;
		}

		/// <summary>Hides a tooltip shown by ShowToolTip.</summary>
		public void HideToolTip()
		{
			if (this.shownOn != null && this.toolTip != null && !this.shownOn.IsDisposed)
				this.toolTip.Hide(this.shownOn);

			this.shownOn = null;
			this.ShownText = null;
		}

		/// <summary>Disposes the tooltip.</summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.toolTip != null)
			{
				this.toolTip.Dispose();
				this.toolTip = null;
			}

			base.Dispose(disposing);
		}

		private ToolTip EnsureToolTip()
		{
			if (this.toolTip == null)
				this.toolTip = new ToolTip();

			return this.toolTip;
		}
	}
}
