// Stand-in for the vendor's common enums, written from the callers in src/. Not the vendor's code.
using System;

namespace Infragistics.Win
{
	/// <summary>
	/// A boolean that can also mean "use the default".
	/// </summary>
	public enum DefaultableBoolean
	{
		/// <summary>Use the default.</summary>
		Default = 0,
		/// <summary>True.</summary>
		True = 1,
		/// <summary>False.</summary>
		False = 2
	}

	/// <summary>
	/// Horizontal alignment.
	/// </summary>
	public enum HAlign
	{
		Default = 0,
		Left,
		Center,
		Right
	}

	/// <summary>
	/// Vertical alignment.
	/// </summary>
	public enum VAlign
	{
		Default = 0,
		Top,
		Middle,
		Bottom
	}

	/// <summary>
	/// How a back colour blends into the second back colour.
	/// </summary>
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

	/// <summary>
	/// Transparency of a part of an element.
	/// </summary>
	public enum Alpha
	{
		Default = 0,
		UseAlphaLevel,
		Opaque,
		Transparent
	}

	/// <summary>
	/// How text that does not fit is trimmed.
	/// </summary>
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

	/// <summary>
	/// How text is rendered.
	/// </summary>
	public enum TextRenderingMode
	{
		Default = 0,
		GDI,
		GDIPlus
	}

	/// <summary>
	/// The border style of an element.
	/// </summary>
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

	/// <summary>
	/// The state of a button element. Names the callers use for one state share one value
	/// (MouseOver / HotTracking; MouseDown / StateButtonDown / Pressed).
	/// </summary>
	[Flags]
	public enum UIElementButtonState
	{
		/// <summary>No state.</summary>
		Normal = 0,
		/// <summary>The mouse is over the element.</summary>
		MouseOver = 0x1,
		/// <summary>The mouse is over the element (same as MouseOver).</summary>
		HotTracking = MouseOver,
		/// <summary>The element is pressed.</summary>
		MouseDown = 0x2,
		/// <summary>The element is in its down state (same as MouseDown).</summary>
		StateButtonDown = MouseDown,
		/// <summary>The element is pressed (same as MouseDown).</summary>
		Pressed = MouseDown,
		/// <summary>Selected (pressed) or hot-tracked.</summary>
		SelectedOrHot = MouseOver | MouseDown,
		/// <summary>The element is checked.</summary>
		Checked = 0x4,
		/// <summary>The element is disabled.</summary>
		Disabled = 0x8,
		/// <summary>The element has the focus.</summary>
		Focused = 0x10
	}

	/// <summary>
	/// How a button element looks.
	/// </summary>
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

	/// <summary>
	/// The phases in which an element draws; a draw filter can take over any of them.
	/// </summary>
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

	/// <summary>
	/// Where a drop indicator sits relative to the drop rectangle.
	/// </summary>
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

	/// <summary>
	/// Where an item goes relative to another.
	/// </summary>
	public enum RelativePosition
	{
		BeforeItem = 0,
		AfterItem = 1
	}

	/// <summary>
	/// Where a drop-down opens relative to the rectangle it is shown for.
	/// </summary>
	public enum DropDownPosition
	{
		Default = 0,
		BelowExcludedRectangleLeftAligned,
		BelowExcludedRectangleRightAligned,
		AboveExcludedRectangleLeftAligned,
		AboveExcludedRectangleRightAligned
	}

	/// <summary>
	/// The look of embeddable elements.
	/// </summary>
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

	/// <summary>
	/// Whether a combo lets the user type.
	/// </summary>
	public enum DropDownStyle
	{
		Default = 0,
		DropDown,
		DropDownList
	}

	/// <summary>
	/// What the items of a value list show.
	/// </summary>
	public enum ValueListDisplayStyle
	{
		Default = 0,
		DisplayText,
		DataValue,
		Picture,
		DisplayTextAndPicture,
		DataValueAndPicture
	}

	/// <summary>
	/// The image shown in a tool tip.
	/// </summary>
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

	/// <summary>
	/// How a tool tip is drawn.
	/// </summary>
	public enum ToolTipDisplayStyle
	{
		Default = 0,
		Standard,
		BalloonTip,
		Office2007,
		WindowsForms
	}

	/// <summary>
	/// Whether tool tip text is plain or formatted markup.
	/// </summary>
	public enum ToolTipTextStyle
	{
		Default = 0,
		Raw,
		Formatted
	}

	/// <summary>
	/// The property ids the controls and components raise in PropertyChanged.
	/// </summary>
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
