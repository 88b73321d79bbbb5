using System;
using Infragistics.Win.UltraWinGrid;

namespace Infragistics.Win.SupportDialogs.FilterUIProvider
{
	#region FilterUIProviderViewStyle

	/// <summary>
	/// Determines how the filter menu of the <see cref="UltraGridFilterUIProvider"/> looks and behaves.
	/// </summary>
	public enum FilterUIProviderViewStyle
	{
		/// <summary>The default look, taken from the toolbars manager.</summary>
		Default,

		/// <summary>The look of Office 2000 menus.</summary>
		Office2000,

		/// <summary>The look of Office XP menus.</summary>
		OfficeXP,

		/// <summary>The look of Office 2003 menus.</summary>
		Office2003,

		/// <summary>The look of Visual Studio 2005 menus.</summary>
		VisualStudio2005,

		/// <summary>The look of Office 2007 menus.</summary>
		Office2007,

		/// <summary>The look of Windows Vista menus; the tree is drawn in the Vista style as well.</summary>
		Vista
	}

	#endregion // FilterUIProviderViewStyle

	#region CustomFilterButtonType

	/// <summary>
	/// The action of a <see cref="FilterCustomButtonTool"/>. The operator values equal the matching
	/// <see cref="FilterComparisionOperator"/> values, so that the two can be cast to each other.
	/// </summary>
	public enum CustomFilterButtonType
	{
		/// <summary>No button.</summary>
		None = -1,

		/// <summary>Removes every condition of the column filter.</summary>
		ClearFilters = -2,

		/// <summary>Opens the custom filter dialog with a range (greater than or equal to and less than or equal to).</summary>
		Between = -3,

		/// <summary>Opens the custom filter dialog with the current filter.</summary>
		Custom = -4,

		/// <summary>Opens the custom filter dialog with an 'equals' condition.</summary>
		Equals = (int)FilterComparisionOperator.Equals,

		/// <summary>Opens the custom filter dialog with a 'does not equal' condition.</summary>
		DoesNotEqual = (int)FilterComparisionOperator.NotEquals,

		/// <summary>Opens the custom filter dialog with a 'less than' condition.</summary>
		Before = (int)FilterComparisionOperator.LessThan,

		/// <summary>Opens the custom filter dialog with a 'less than or equal to' condition.</summary>
		LessThanOrEqualTo = (int)FilterComparisionOperator.LessThanOrEqualTo,

		/// <summary>Opens the custom filter dialog with a 'greater than' condition.</summary>
		After = (int)FilterComparisionOperator.GreaterThan,

		/// <summary>Opens the custom filter dialog with a 'greater than or equal to' condition.</summary>
		GreaterThanOrEqualTo = (int)FilterComparisionOperator.GreaterThanOrEqualTo,

		/// <summary>Opens the custom filter dialog with a 'starts with' condition.</summary>
		BeginsWith = (int)FilterComparisionOperator.StartsWith,

		/// <summary>Opens the custom filter dialog with an 'ends with' condition.</summary>
		EndsWith = (int)FilterComparisionOperator.EndsWith,

		/// <summary>Opens the custom filter dialog with a 'contains' condition.</summary>
		Contains = (int)FilterComparisionOperator.Contains,

		/// <summary>Opens the custom filter dialog with a 'does not contain' condition.</summary>
		DoesNotContain = (int)FilterComparisionOperator.DoesNotContain
	}

	#endregion // CustomFilterButtonType

	#region ActionButtonType

	/// <summary>
	/// The buttons of the button area at the bottom of the filter menu.
	/// </summary>
	public enum ActionButtonType
	{
		/// <summary>The 'OK' button, which applies the ticked values.</summary>
		Ok,

		/// <summary>The 'Cancel' button, which closes the menu without a change.</summary>
		Cancel
	}

	#endregion // ActionButtonType

	#region DateHierarchyLevel

	/// <summary>
	/// The deepest level down to which the dates of a DateTime column are shown in the tree of the filter menu.
	/// </summary>
	public enum DateHierarchyLevel
	{
		/// <summary>The level is taken from the next setting (the tree settings, then Day).</summary>
		Default,

		/// <summary>The dates are listed as they are, without a hierarchy.</summary>
		Flat,

		/// <summary>Years only.</summary>
		Year,

		/// <summary>Years and months.</summary>
		Month,

		/// <summary>Years, months and days.</summary>
		Day,

		/// <summary>Down to the hours.</summary>
		Hour,

		/// <summary>Down to the minutes.</summary>
		Minute,

		/// <summary>Down to the seconds.</summary>
		Second
	}

	#endregion // DateHierarchyLevel

	#region PropertyIds

	/// <summary>
	/// Identifies the properties of the <see cref="UltraGridFilterUIProvider"/> and its settings objects in change notifications.
	/// </summary>
	public enum PropertyIds
	{
		/// <summary>FilterUIProviderMenuSettings.CheckedAppearance</summary>
		CheckedAppearance,
		/// <summary>The CreationFilter property.</summary>
		CreationFilter,
		/// <summary>The DrawFilter property.</summary>
		DrawFilter,
		/// <summary>FilterUIProviderTreeSettings.DrawsFocusRect</summary>
		DrawsFocusRect,
		/// <summary>FilterUIProviderTreeSettings.ExpansionIndicatorColor</summary>
		ExpansionIndicatorColor,
		/// <summary>FilterUIProviderTreeSettings.ExpansionIndicatorImageCollapsed</summary>
		ExpansionIndicatorImageCollapsed,
		/// <summary>FilterUIProviderTreeSettings.ExpansionIndicatorImageCollapsedHotTracked</summary>
		ExpansionIndicatorImageCollapsedHotTracked,
		/// <summary>FilterUIProviderTreeSettings.ExpansionIndicatorImageExpanded</summary>
		ExpansionIndicatorImageExpanded,
		/// <summary>FilterUIProviderTreeSettings.ExpansionIndicatorImageExpandedHotTracked</summary>
		ExpansionIndicatorImageExpandedHotTracked,
		/// <summary>FilterUIProviderTreeSettings.ExpansionIndicatorPadding</summary>
		ExpansionIndicatorPadding,
		/// <summary>FilterUIProviderTreeSettings.ExpansionIndicatorSize</summary>
		ExpansionIndicatorSize,
		/// <summary>FilterUIProviderTreeSettings.HideExpansionIndicators</summary>
		HideExpansionIndicators,
		/// <summary>FilterUIProviderTreeSettings.HideSelection</summary>
		HideSelection,
		/// <summary>FilterUIProviderMenuSettings.HotTrackAppearance</summary>
		HotTrackAppearance,
		/// <summary>FilterUIProviderMenuSettings.IconAreaAppearance</summary>
		IconAreaAppearance,
		/// <summary>FilterUIProviderMenuSettings.ImageList</summary>
		ImageList,
		/// <summary>FilterUIProviderMenuSettings.ImageSize</summary>
		ImageSize,
		/// <summary>FilterUIProviderTreeSettings.Indent</summary>
		Indent,
		/// <summary>FilterUIProviderMenuSettings.Appearance</summary>
		MenuAppearance,
		/// <summary>FilterUIProviderTreeSettings.NodeConnectorColor</summary>
		NodeConnectorColor,
		/// <summary>The OperandListFilterBehavior property.</summary>
		OperandListFilterBehavior,
		/// <summary>FilterUIProviderMenuSettings.RightAlignedMenus</summary>
		RightAlignedMenus,
		/// <summary>FilterUIProviderTreeSettings.ShowLines</summary>
		ShowLines,
		/// <summary>FilterUIProviderButtonSettings.ShowOkCancel</summary>
		ShowOkCancel,
		/// <summary>FilterUIProviderTreeSettings.ShowRootLines</summary>
		ShowRootLines,
		/// <summary>FilterUIProviderMenuSettings.ToolAppearance</summary>
		ToolAppearance,
		/// <summary>FilterUIProviderTreeSettings.Appearance</summary>
		TreeAppearance,
		/// <summary>FilterUIProviderTreeSettings.DateHierarchyLevel</summary>
		DateHierarchyLevel,
		/// <summary>An appearance of FilterUIProviderButtonSettings.</summary>
		ButtonAppearance,
		/// <summary>The UseOsThemes property.</summary>
		UseOsThemes,
		/// <summary>The ViewStyle property.</summary>
		ViewStyle
	}

	#endregion // PropertyIds
}
