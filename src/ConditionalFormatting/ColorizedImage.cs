namespace Infragistics.Win.SupportDialogs.ConditionalFormatting
{
	/// <summary>
	/// The glyphs of the conditional formatting dialog, drawn in the fore color of the control that shows them.
	/// </summary>
	internal enum ColorizedImage
	{
		/// <summary>A plus sign: add a condition.</summary>
		AddCondition,

		/// <summary>Two stacked bars with a plus sign: add a condition group.</summary>
		AddConditionGroup,

		/// <summary>A cross: remove the selected condition.</summary>
		RemoveCondition,

		/// <summary>An arrow up: move the selected condition up.</summary>
		MoveUp,

		/// <summary>An arrow down: move the selected condition down.</summary>
		MoveDown,

		/// <summary>"fx": open the formula builder.</summary>
		FormulaBuilder,

		/// <summary>A column of dots: the handle that drags a condition row.</summary>
		DragHandle,

		/// <summary>A triangle pointing right: show the conditions of a group.</summary>
		ShowConditions,

		/// <summary>A triangle pointing down: hide the conditions of a group.</summary>
		HideConditions,
	}
}
