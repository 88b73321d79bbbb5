// Stand-in for the vendor grid's string resources, written from the callers in src/. Not the vendor's code.
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinGrid
{
	public static class Resources
	{
		private static readonly Dictionary<string, string> strings = new Dictionary<string, string>
		{
			{ "RowFilterDropDownAllItem", "(Select All)" },
			{ "RowFilterDropDownBlanksItem", "(Blanks)" },
			{ "RowFilterDropDownNonBlanksItem", "(NonBlanks)" },
			{ "RowFilterDropDownErrorsItem", "(Errors)" },
			{ "RowFilterDropDownNonErrorsItem", "(NonErrors)" },
			{ "SpecialFilterOperand_Tomorrow", "Tomorrow" },
			{ "SpecialFilterOperand_Today", "Today" },
			{ "SpecialFilterOperand_Yesterday", "Yesterday" },
			{ "SpecialFilterOperand_NextWeek", "Next Week" },
			{ "SpecialFilterOperand_ThisWeek", "This Week" },
			{ "SpecialFilterOperand_LastWeek", "Last Week" },
			{ "SpecialFilterOperand_NextMonth", "Next Month" },
			{ "SpecialFilterOperand_ThisMonth", "This Month" },
			{ "SpecialFilterOperand_LastMonth", "Last Month" },
			{ "SpecialFilterOperand_NextQuarter", "Next Quarter" },
			{ "SpecialFilterOperand_ThisQuarter", "This Quarter" },
			{ "SpecialFilterOperand_LastQuarter", "Last Quarter" },
			{ "SpecialFilterOperand_NextYear", "Next Year" },
			{ "SpecialFilterOperand_ThisYear", "This Year" },
			{ "SpecialFilterOperand_LastYear", "Last Year" },
			{ "SpecialFilterOperand_YearToDate", "Year to Date" },
			{ "SpecialFilterOperand_Quarter1", "Quarter 1" },
			{ "SpecialFilterOperand_Quarter2", "Quarter 2" },
			{ "SpecialFilterOperand_Quarter3", "Quarter 3" },
			{ "SpecialFilterOperand_Quarter4", "Quarter 4" },
			{ "SpecialFilterOperand_January", "January" },
			{ "SpecialFilterOperand_February", "February" },
			{ "SpecialFilterOperand_March", "March" },
			{ "SpecialFilterOperand_April", "April" },
			{ "SpecialFilterOperand_May", "May" },
			{ "SpecialFilterOperand_June", "June" },
			{ "SpecialFilterOperand_July", "July" },
			{ "SpecialFilterOperand_August", "August" },
			{ "SpecialFilterOperand_September", "September" },
			{ "SpecialFilterOperand_October", "October" },
			{ "SpecialFilterOperand_November", "November" },
			{ "SpecialFilterOperand_December", "December" },
			{ "CustomRowFiltersDialog_Caption", "Custom Filter - {0}" },
			{ "CustomRowFiltersDialog_Prompt", "Show rows where {0}:" },
			{ "CustomRowFiltersDialog_And", "And" },
			{ "CustomRowFiltersDialog_Or", "Or" },
			{ "CustomRowFiltersDialog_Ok", "OK" },
			{ "CustomRowFiltersDialog_Cancel", "Cancel" },
			{ "FilterOperator_Equals", "equals" },
			{ "FilterOperator_NotEquals", "does not equal" },
			{ "FilterOperator_LessThan", "is less than" },
			{ "FilterOperator_LessThanOrEqualTo", "is less than or equal to" },
			{ "FilterOperator_GreaterThan", "is greater than" },
			{ "FilterOperator_GreaterThanOrEqualTo", "is greater than or equal to" },
			{ "FilterOperator_Like", "is like" },
			{ "FilterOperator_NotLike", "is not like" },
			{ "FilterOperator_Match", "matches" },
			{ "FilterOperator_DoesNotMatch", "does not match" },
			{ "FilterOperator_StartsWith", "begins with" },
			{ "FilterOperator_DoesNotStartWith", "does not begin with" },
			{ "FilterOperator_EndsWith", "ends with" },
			{ "FilterOperator_DoesNotEndWith", "does not end with" },
			{ "FilterOperator_Contains", "contains" },
			{ "FilterOperator_DoesNotContain", "does not contain" },
			{ "FilterOperator_In", "is one of" },
			{ "FilterOperator_NotIn", "is not one of" },
			{ "FilterOperator_Custom", "custom" }
		};

		public static string GetString(string name)
		{
			string value;
			return name != null && strings.TryGetValue(name, out value) ? value : name;
		}

		public static string GetString(string name, params object[] args)
		{
			return string.Format(GetString(name), args);
		}
	}
}
