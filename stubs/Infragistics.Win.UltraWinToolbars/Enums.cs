// Stand-in for the toolbars manager's enumerations, written from the callers in src/. Not the vendor's code.
using System;

namespace Infragistics.Win.UltraWinToolbars
{
	#region ToolbarStyle

	/// <summary>The look of the toolbars and menus.</summary>
	public enum ToolbarStyle
	{
		/// <summary>The default style.</summary>
		Default,
		/// <summary>Office 2000 look.</summary>
		Office2000,
		/// <summary>Office XP look.</summary>
		OfficeXP,
		/// <summary>Office 2003 look.</summary>
		Office2003,
		/// <summary>Visual Studio 2005 look.</summary>
		VisualStudio2005,
		/// <summary>Office 2007 look.</summary>
		Office2007,
		/// <summary>Windows Vista look.</summary>
		Vista,
		/// <summary>Office 2010 look.</summary>
		Office2010,
	}

	#endregion // ToolbarStyle

	#region FileMenuStyle

	/// <summary>How the ribbon shows its file menu.</summary>
	public enum FileMenuStyle
	{
		/// <summary>No file menu of its own.</summary>
		Default,
		/// <summary>A plain button with image and text.</summary>
		DrawImageAndText,
		/// <summary>The Office 2007 application menu.</summary>
		ApplicationMenu,
		/// <summary>The Office 2010 application menu (backstage).</summary>
		ApplicationMenu2010,
	}

	#endregion // FileMenuStyle

	#region DropDownArrowStyle

	/// <summary>How a popup tool shows its drop-down arrow.</summary>
	public enum DropDownArrowStyle
	{
		/// <summary>The default arrow.</summary>
		Default,
		/// <summary>A plain arrow.</summary>
		Standard,
		/// <summary>No arrow.</summary>
		None,
		/// <summary>A separate arrow button at the right.</summary>
		SegmentedArrowDownRight,
		/// <summary>A separate arrow button at the bottom.</summary>
		SegmentedArrowDownBottom,
	}

	#endregion // DropDownArrowStyle

	#region LabelMenuDisplayStyle

	/// <summary>How label tools appear on menus.</summary>
	public enum LabelMenuDisplayStyle
	{
		/// <summary>The default display.</summary>
		Default,
		/// <summary>As a normal menu item.</summary>
		Normal,
		/// <summary>As a header bar across the menu.</summary>
		Header,
	}

	#endregion // LabelMenuDisplayStyle

	#region RibbonCustomizationType

	/// <summary>Which part of the ribbon the customization dialog edits.</summary>
	public enum RibbonCustomizationType
	{
		/// <summary>The ribbon tabs and groups.</summary>
		Ribbon,
		/// <summary>The quick access toolbar.</summary>
		QAT,
	}

	#endregion // RibbonCustomizationType

	#region DockedPosition

	/// <summary>The edge of the container a dock area sits on.</summary>
	public enum DockedPosition
	{
		/// <summary>Left edge.</summary>
		Left,
		/// <summary>Right edge.</summary>
		Right,
		/// <summary>Top edge.</summary>
		Top,
		/// <summary>Bottom edge.</summary>
		Bottom,
	}

	#endregion // DockedPosition

	#region RibbonToolSize

	/// <summary>The size of a tool in a ribbon group.</summary>
	public enum RibbonToolSize
	{
		/// <summary>Resolved from the group and the tool.</summary>
		Default,
		/// <summary>Only the small image.</summary>
		ImageOnly,
		/// <summary>Small image and caption.</summary>
		Normal,
		/// <summary>Large image with the caption below.</summary>
		Large,
	}

	#endregion // RibbonToolSize
}
