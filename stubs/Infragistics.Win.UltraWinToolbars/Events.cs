// Stand-in for the toolbars manager's event arguments and delegates, written from the callers in src/. Not the vendor's code.
using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	public class ToolEventArgs : EventArgs
	{
		private ToolBase tool;

		public ToolEventArgs(ToolBase tool)
		{
			this.tool = tool;
		}

		public ToolBase Tool
		{
			get { return this.tool; }
		}
	}

	public class CancelableToolEventArgs : ToolEventArgs
	{
		public CancelableToolEventArgs(ToolBase tool) : base(tool)
		{
		}

		public bool Cancel { get; set; }
	}

	public class ToolDropdownEventArgs : ToolEventArgs
	{
		public ToolDropdownEventArgs(ToolBase tool) : base(tool)
		{
		}
	}

	public class BeforeToolDropdownEventArgs : CancelableToolEventArgs
	{
		private Control sourceControl;

		public BeforeToolDropdownEventArgs(ToolBase tool, Control sourceControl) : base(tool)
		{
			this.sourceControl = sourceControl;
		}

		public Control SourceControl
		{
			get { return this.sourceControl; }
		}
	}

	public class ToolClickEventArgs : ToolEventArgs
	{
		public ToolClickEventArgs(ToolBase tool) : base(tool)
		{
		}
	}

	public delegate void BeforeToolDropdownEventHandler(object sender, BeforeToolDropdownEventArgs e);

	public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);
}
