using System;
using System.Globalization;
using Infragistics.Win.UltraWinGrid;

namespace Infragistics.Win.SupportDialogs.FilterUIProvider
{
	/// <summary>
	/// A special filter operand for a node of the date tree of the filter menu: a date 'equals' it when it lies
	/// in the same year, month, day, hour, minute or second as <see cref="Value"/>, down to <see cref="Level"/>.
	/// </summary>
	public class DateHierarchyFilterOperand : SpecialFilterOperand
	{
		#region Private Members

		private DateTime value;
		private DateHierarchyLevel level;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Creates the operand for the period of the given level that holds the given date.
		/// </summary>
		/// <param name="value">A date in the period.</param>
		/// <param name="level">The size of the period (Year, Month, Day, Hour, Minute, Second; Flat: the exact date).</param>
		public DateHierarchyFilterOperand(DateTime value, DateHierarchyLevel level)
			: base(GetName(value, level), GetDisplayText(value, level))
		{
			this.value = value;
			this.level = level;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// Returns a date in the period.
		/// </summary>
		public DateTime Value
		{
			get { return this.value; }
		}

		/// <summary>
		/// Returns the size of the period.
		/// </summary>
		public DateHierarchyLevel Level
		{
			get { return this.level; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Returns whether the given cell value lies in the period ('equals') or not ('not equals').
		/// </summary>
		public override bool Match(FilterComparisionOperator comparisionOperator, object value)
		{
			bool inPeriod = this.Contains(value);

			switch (comparisionOperator)
			{
				case FilterComparisionOperator.Equals:
					return inPeriod;
				case FilterComparisionOperator.NotEquals:
					return !inPeriod;
				default:
					return false;
			}
		}

		/// <summary>
		/// Returns whether the given value is a date in the period.
		/// </summary>
		public bool Contains(object value)
		{
			if (!(value is DateTime))
				return false;

			DateHierarchyLevel keyLevel = DateHierarchyLevel.Default == this.level ? DateHierarchyLevel.Day : this.level;

			return UltraGridFilterUIProvider.GetTreeFilterKey((DateTime)value, keyLevel) ==
				UltraGridFilterUIProvider.GetTreeFilterKey(this.value, keyLevel);
		}

		private static string GetName(DateTime value, DateHierarchyLevel level)
		{
			return "DateHierarchy_" + UltraGridFilterUIProvider.GetTreeFilterKey(value, DateHierarchyLevel.Default == level ? DateHierarchyLevel.Day : level);
		}

		private static string GetDisplayText(DateTime value, DateHierarchyLevel level)
		{
			CultureInfo culture = CultureInfo.CurrentCulture;

			switch (level)
			{
				case DateHierarchyLevel.Year:
					return value.ToString("yyyy", culture);
				case DateHierarchyLevel.Month:
					return value.ToString("Y", culture);
				case DateHierarchyLevel.Hour:
					return value.ToString("d", culture) + " " + value.ToString("HH", culture);
				case DateHierarchyLevel.Minute:
					return value.ToString("g", culture);
				case DateHierarchyLevel.Second:
				case DateHierarchyLevel.Flat:
					return value.ToString("G", culture);
				default:
					return value.ToString("d", culture);
			}
		}

		#endregion // Methods
	}
}
