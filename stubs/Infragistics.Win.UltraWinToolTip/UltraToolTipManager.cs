// Stand-in for the vendor's tooltip manager, written from the callers in src/. Not the vendor's code.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolTip
{
	public class UltraToolTipInfo
	{
		private string toolTipText;
		private ToolTipImage toolTipImage;
		private string toolTipTitle;

		public UltraToolTipInfo(string toolTipText, ToolTipImage toolTipImage, string toolTipTitle, DefaultableBoolean enabled)
		{
			this.toolTipText = toolTipText;
			this.toolTipImage = toolTipImage;
			this.toolTipTitle = toolTipTitle;
		}

		public string ToolTipText
		{
			get { return this.toolTipText; }
		}

		public ToolTipImage ToolTipImage
		{
			get { return this.toolTipImage; }
		}

		public string ToolTipTitle
		{
			get { return this.toolTipTitle; }
		}
	}

	public class UltraToolTipManager : Component
	{
		private readonly Dictionary<Control, UltraToolTipInfo> infos = new Dictionary<Control, UltraToolTipInfo>();
		private ToolTip toolTip;
		private Control shownOn;
		private int autoPopDelay = 5000;
		private ToolTipDisplayStyle displayStyle;

		public int AutoPopDelay
		{
			get { return this.autoPopDelay; }
			set { this.autoPopDelay = value; }
		}

		public ToolTipDisplayStyle DisplayStyle
		{
			get { return this.displayStyle; }
			set { this.displayStyle = value; }
		}

		public bool IsToolTipVisible
		{
			get { return this.shownOn != null; }
		}

		public string ShownText
		{
			get; private set;
		}

		public void SetUltraToolTip(Control control, UltraToolTipInfo info)
		{
			if (control == null)
				return;

			if (info == null)
				this.infos.Remove(control);
			else
				this.infos[control] = info;
		}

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

		public void HideToolTip()
		{
			if (this.shownOn != null && this.toolTip != null && !this.shownOn.IsDisposed)
				this.toolTip.Hide(this.shownOn);

			this.shownOn = null;
			this.ShownText = null;
		}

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
