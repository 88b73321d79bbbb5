// Stand-in for the toolbars manager's enumerations, written from the callers in src/. Not the vendor's code.
using System;

namespace Infragistics.Win.UltraWinToolbars
{
	#region ToolbarStyle

	public enum ToolbarStyle
	{
		Default,
		Office2000,
		OfficeXP,
		Office2003,
		VisualStudio2005,
		Office2007,
		Vista,
		Office2010,
	}

	#endregion // ToolbarStyle

	#region FileMenuStyle

	public enum FileMenuStyle
	{
		Default,
		DrawImageAndText,
		ApplicationMenu,
		ApplicationMenu2010,
	}

	#endregion // FileMenuStyle

	#region DropDownArrowStyle

	public enum DropDownArrowStyle
	{
		Default,
		Standard,
		None,
		SegmentedArrowDownRight,
		SegmentedArrowDownBottom,
	}

	#endregion // DropDownArrowStyle

	#region LabelMenuDisplayStyle

	public enum LabelMenuDisplayStyle
	{
		Default,
		Normal,
		Header,
	}

	#endregion // LabelMenuDisplayStyle

	#region RibbonCustomizationType

	public enum RibbonCustomizationType
	{
		Ribbon,
		QAT,
	}

	#endregion // RibbonCustomizationType

	#region DockedPosition

	public enum DockedPosition
	{
		Left,
		Right,
		Top,
		Bottom,
	}

	#endregion // DockedPosition

	#region RibbonToolSize

	public enum RibbonToolSize
	{
		Default,
		ImageOnly,
		Normal,
		Large,
	}

	#endregion // RibbonToolSize
}
