// Stand-in for the toolbars manager's event arguments and delegates, written from the callers in src/. Not the vendor's code.
using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>Arguments of the events that concern one tool.</summary>
	public class ToolEventArgs : EventArgs
	{
		private ToolBase tool;

		/// <summary>Creates the arguments for the given tool.</summary>
		public ToolEventArgs(ToolBase tool)
		{
			this.tool = tool;
		}

		/// <summary>The tool the event concerns.</summary>
		public ToolBase Tool
		{
			get { return this.tool; }
		}
	}

	/// <summary>Arguments of the cancelable tool events.</summary>
	public class CancelableToolEventArgs : ToolEventArgs
	{
		/// <summary>Creates the arguments for the given tool.</summary>
		public CancelableToolEventArgs(ToolBase tool) : base(tool)
		{
		}

		/// <summary>Set to true to cancel the action.</summary>
		public bool Cancel { get; set; }
	}

	/// <summary>Arguments of the drop-down and close-up events of popup tools.</summary>
	public class ToolDropdownEventArgs : ToolEventArgs
	{
		/// <summary>Creates the arguments for the given tool.</summary>
		public ToolDropdownEventArgs(ToolBase tool) : base(tool)
		{
		}
	}

	/// <summary>Arguments of the BeforeToolDropdown event.</summary>
	public class BeforeToolDropdownEventArgs : CancelableToolEventArgs
	{
		private Control sourceControl;

		/// <summary>Creates the arguments for the given tool and the control the menu opens for.</summary>
		public BeforeToolDropdownEventArgs(ToolBase tool, Control sourceControl) : base(tool)
		{
			this.sourceControl = sourceControl;
		}

		/// <summary>The control the popup was opened for (the context menu's control), or null.</summary>
		public Control SourceControl
		{
			get { return this.sourceControl; }
		}
	}

	/// <summary>Arguments of the ToolClick event.</summary>
	public class ToolClickEventArgs : ToolEventArgs
	{
		/// <summary>Creates the arguments for the clicked tool.</summary>
		public ToolClickEventArgs(ToolBase tool) : base(tool)
		{
		}
	}

	/// <summary>Handles events concerning one tool.</summary>
	public delegate void ToolEventHandler(object sender, ToolEventArgs e);

	/// <summary>Handles cancelable tool events.</summary>
	public delegate void CancelableToolEventHandler(object sender, CancelableToolEventArgs e);

	/// <summary>Handles the drop-down and close-up events.</summary>
	public delegate void ToolDropdownEventHandler(object sender, ToolDropdownEventArgs e);

	/// <summary>Handles the BeforeToolDropdown event.</summary>
	public delegate void BeforeToolDropdownEventHandler(object sender, BeforeToolDropdownEventArgs e);

	/// <summary>Handles the ToolClick event.</summary>
	public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);
}
