// Stand-in for the vendor's common enums, written from the callers in src/. Not the vendor's code.
using System;

namespace Infragistics.Win
{
	public enum DefaultableBoolean
	{
		Default = 0,
		True = 1,
		False = 2
	}

	public enum HAlign
	{
		Default = 0,
		Left,
		Center,
		Right
	}

	public enum VAlign
	{
		Default = 0,
		Top,
		Middle,
		Bottom
	}

	public enum GradientStyle
	{
		Default = 0,
		None,
		Vertical,
		Horizontal,
		ForwardDiagonal,
		BackwardDiagonal,
		Elliptical,
		Rectangular,
		Circular,
		VerticalBump,
		HorizontalBump,
		GlassTop20,
		GlassTop37,
		GlassTop50
	}

	public enum Alpha
	{
		Default = 0,
		UseAlphaLevel,
		Opaque,
		Transparent
	}

	public enum TextTrimming
	{
		Default = 0,
		None,
		Character,
		Word,
		EllipsisCharacter,
		EllipsisWord,
		EllipsisPath
	}

	public enum TextRenderingMode
	{
		Default = 0,
		GDI,
		GDIPlus
	}

	public enum UIElementBorderStyle
	{
		Default = 0,
		None,
		Solid,
		Dashed,
		Dotted,
		Inset,
		InsetSoft,
		Raised,
		RaisedSoft,
		Etched,
		TwoColor,
		Rounded1,
		Rounded4,
		Rounded4Thick,
		WindowsVista
	}

	[Flags]
	public enum UIElementButtonState
	{
		Normal = 0,
		MouseOver = 0x1,
		HotTracking = MouseOver,
		MouseDown = 0x2,
		StateButtonDown = MouseDown,
		Pressed = MouseDown,
		SelectedOrHot = MouseOver | MouseDown,
		Checked = 0x4,
		Disabled = 0x8,
		Focused = 0x10
	}

	public enum UIElementButtonStyle
	{
		Default = 0,
		Flat,
		Button3D,
		Button3DOldStyle,
		Borderless,
		ButtonSoft,
		PopupBorderless,
		PopupSoft,
		Office2003ToolbarButton,
		Office2007RibbonButton,
		WindowsVistaButton
	}

	[Flags]
	public enum DrawPhase
	{
		None = 0,
		BeforeDrawElement = 0x1,
		BeforeDrawBackColor = 0x2,
		AfterDrawBackColor = 0x4,
		BeforeDrawImageBackground = 0x8,
		AfterDrawImageBackground = 0x10,
		BeforeDrawBorders = 0x20,
		AfterDrawBorders = 0x40,
		BeforeDrawImage = 0x80,
		AfterDrawImage = 0x100,
		BeforeDrawForeground = 0x200,
		AfterDrawForeground = 0x400,
		BeforeDrawChildElements = 0x800,
		AfterDrawChildElements = 0x1000,
		BeforeDrawFocus = 0x2000,
		AfterDrawFocus = 0x4000,
		AfterDrawElement = 0x8000,
		BeforeDrawTheme = 0x10000,
		AfterDrawTheme = 0x20000
	}

	public enum IndicatorAlignment
	{
		Default = 0,
		BeforeElement,
		AfterElement,
		Top = BeforeElement,
		Bottom = AfterElement,
		Left = BeforeElement,
		Right = AfterElement
	}

	public enum RelativePosition
	{
		BeforeItem = 0,
		AfterItem = 1
	}

	public enum DropDownPosition
	{
		Default = 0,
		BelowExcludedRectangleLeftAligned,
		BelowExcludedRectangleRightAligned,
		AboveExcludedRectangleLeftAligned,
		AboveExcludedRectangleRightAligned
	}

	public enum EmbeddableElementDisplayStyle
	{
		Default = 0,
		Standard,
		Office2000,
		OfficeXP,
		Office2003,
		Office2007,
		VisualStudio2005,
		WindowsVista
	}

	public enum DropDownStyle
	{
		Default = 0,
		DropDown,
		DropDownList
	}

	public enum ValueListDisplayStyle
	{
		Default = 0,
		DisplayText,
		DataValue,
		Picture,
		DisplayTextAndPicture,
		DataValueAndPicture
	}

	public enum ToolTipImage
	{
		Default = 0,
		None,
		Application,
		Error,
		Info,
		Warning,
		Custom
	}

	public enum ToolTipDisplayStyle
	{
		Default = 0,
		Standard,
		BalloonTip,
		Office2007,
		WindowsForms
	}

	public enum ToolTipTextStyle
	{
		Default = 0,
		Raw,
		Formatted
	}

	public enum UltraControlPropIds
	{
		Appearance,
		CreationFilter,
		CursorFilter,
		DrawFilter,
		Enabled,
		StyleLibraryName,
		StyleSetName,
		TextRenderingMode,
		UseAppStyling,
		UseFlatMode,
		UseOsThemes,
		Visible
	}
}
