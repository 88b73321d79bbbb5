using System;

namespace Infragistics.Win.SupportDialogs.ConditionalFormatting
{
	/// <summary>
	/// The kinds of condition a row of the conditional formatting dialog can hold. The values are flags so that
	/// a set of kinds can be offered in a row's type drop-down.
	/// </summary>
	[Flags]
	internal enum ConditionType
	{
		/// <summary>
		/// Compares the cell value with a value by an operator.
		/// </summary>
		Operator = 1,

		/// <summary>
		/// Evaluates a formula.
		/// </summary>
		Formula = 2,

		/// <summary>
		/// Combines its child conditions with AND or OR.
		/// </summary>
		ConditionGroup = 4,

		/// <summary>
		/// Always matches.
		/// </summary>
		True = 8,

		/// <summary>
		/// Every kind of condition.
		/// </summary>
		All = Operator | Formula | ConditionGroup | True,
	}
}
