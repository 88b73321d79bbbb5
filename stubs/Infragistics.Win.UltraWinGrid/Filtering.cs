// Stand-in for the vendor grid's row filtering, written from the callers in src/. Not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Runtime.Serialization;
using System.Text;
using System.Text.RegularExpressions;

namespace Infragistics.Win.UltraWinGrid
{
	#region Enums

	public enum FilterComparisionOperator
	{
		Equals = 0,
		NotEquals = 1,
		LessThan = 2,
		LessThanOrEqualTo = 3,
		GreaterThan = 4,
		GreaterThanOrEqualTo = 5,
		Like = 6,
		NotLike = 7,
		Match = 8,
		DoesNotMatch = 9,
		StartsWith = 10,
		DoesNotStartWith = 11,
		EndsWith = 12,
		DoesNotEndWith = 13,
		Contains = 14,
		DoesNotContain = 15,
		In = 16,
		NotIn = 17,
		Custom = 18
	}

	public enum FilterLogicalOperator
	{
		And,
		Or
	}

	public enum RowFilterMode
	{
		Default,
		AllRowsInBand,
		SiblingRowsOnly
	}

	public enum OperandListFilterBehavior
	{
		Default,
		NoCascading,
		Cascading
	}

	public enum FilterUIType
	{
		Default,
		HeaderIcons,
		FilterRow
	}

	#endregion // Enums

	#region IFilterUIProvider

	public interface IFilterUIProvider
	{
		void Show(ColumnFilter columnFilter, RowsCollection rows, Rectangle exclusionRect, ValueList values);

		EmbeddableEditorBase GetFilterCellEditor(UltraGridColumn column);

		void Close(bool applyChanges);
	}

	public interface IFilterUIProviderEx
	{
		OperandListFilterBehavior OperandListFilterBehaviorResolved { get; }
	}

	#endregion // IFilterUIProvider

	#region Special values

	public static class BlanksClass
	{
		public static readonly object Value = new SpecialValue("RowFilterDropDownBlanksItem");
	}

	public static class NonBlanksClass
	{
		public static readonly object Value = new SpecialValue("RowFilterDropDownNonBlanksItem");
	}

	public static class ErrorsClass
	{
		public static readonly object Value = new SpecialValue("RowFilterDropDownErrorsItem");
	}

	public static class NonErrorsClass
	{
		public static readonly object Value = new SpecialValue("RowFilterDropDownNonErrorsItem");
	}

	[Serializable]
	internal sealed class SpecialValue
	{
		private readonly string key;

		internal SpecialValue(string key)
		{
			this.key = key;
		}

		public override string ToString()
		{
			return Resources.GetString(this.key);
		}
	}

	public class FilterValueListItem : ValueListItem
	{
		public FilterValueListItem(object dataValue, string displayText) : base(dataValue, displayText)
		{
		}
	}

	[Serializable]
	public class InOperand
	{
		private readonly List<object> values;

		public InOperand(List<object> values)
		{
			this.values = values != null ? new List<object>(values) : new List<object>();
		}

		public List<object> GetValues(FilterCondition condition)
		{
			return new List<object>(this.values);
		}
	}

	public class ListParser
	{
		private readonly char delimiter;

		private ListParser(char delimiter)
		{
			this.delimiter = delimiter;
		}

		public static ListParser CreateDefault(char delimiter)
		{
			return new ListParser(delimiter);
		}

		public string ConstructList(List<string> items, bool quoteIfNeeded)
		{
			StringBuilder sb = new StringBuilder();
			foreach (string item in items)
			{
				if (sb.Length > 0)
					sb.Append(this.delimiter);

				string text = item ?? string.Empty;
				bool quote = quoteIfNeeded && (text.IndexOf(this.delimiter) >= 0 || text.IndexOf('"') >= 0 || text.Trim() != text);
				sb.Append(quote ? "\"" + text.Replace("\"", "\"\"") + "\"" : text);
			}

			return sb.ToString();
		}

		public List<object> ParseList(string list, bool trim)
		{
			List<object> result = new List<object>();
			if (list == null)
				return result;

			StringBuilder item = new StringBuilder();
			bool inQuotes = false;
			bool wasQuoted = false;
			for (int i = 0; i < list.Length; i++)
			{
				char c = list[i];
				if (inQuotes)
				{
					if (c == '"' && i + 1 < list.Length && list[i + 1] == '"')
					{
						item.Append('"');
						i++;
					}
					else if (c == '"')
						inQuotes = false;
					else
						item.Append(c);
				}
				else if (c == '"' && item.ToString().Trim().Length == 0)
				{
					item.Length = 0;
					inQuotes = true;
					wasQuoted = true;
				}
				else if (c == this.delimiter)
				{
					result.Add(wasQuoted || !trim ? item.ToString() : item.ToString().Trim());
					item.Length = 0;
					wasQuoted = false;
				}
				else if (!(wasQuoted && char.IsWhiteSpace(c)))
					item.Append(c);
			}

			result.Add(wasQuoted || !trim ? item.ToString() : item.ToString().Trim());
			return result;
		}
	}

	#endregion // Special values

	#region Special operands

	[Serializable]
	public abstract class SpecialFilterOperand
	{
		private readonly string name;
		private readonly string displayText;

		protected SpecialFilterOperand(string name, string displayText)
		{
			this.name = name;
			this.displayText = displayText;
		}

		public string Name
		{
			get { return this.name; }
		}

		public string DisplayText
		{
			get { return this.displayText; }
		}

		public abstract bool Match(FilterComparisionOperator comparisionOperator, object value);

		public virtual bool SupportsDataType(Type dataType)
		{
			return true;
		}

		public override string ToString()
		{
			return this.displayText;
		}
	}

	[Serializable]
	internal sealed class DatePeriodFilterOperand : SpecialFilterOperand
	{
		private readonly Func<DateTime, DateTime[]> period;
		private readonly bool inValueYear;

		internal DatePeriodFilterOperand(string name, bool inValueYear, Func<DateTime, DateTime[]> period) : base(name, Resources.GetString("SpecialFilterOperand_" + name))
		{
			this.inValueYear = inValueYear;
			this.period = period;
		}

		public override bool SupportsDataType(Type dataType)
		{
			return Utilities.GetUnderlyingType(dataType) == typeof(DateTime);
		}

		public override bool Match(FilterComparisionOperator comparisionOperator, object value)
		{
			if (!(value is DateTime))
				return comparisionOperator == FilterComparisionOperator.NotEquals;

			DateTime date = (DateTime)value;
			DateTime[] range = this.period(this.inValueYear ? new DateTime(date.Year, 1, 1) : DateTime.Today);
			switch (comparisionOperator)
			{
				case FilterComparisionOperator.Equals: return date >= range[0] && date < range[1];
				case FilterComparisionOperator.NotEquals: return date < range[0] || date >= range[1];
				case FilterComparisionOperator.LessThan: return date < range[0];
				case FilterComparisionOperator.LessThanOrEqualTo: return date < range[1];
				case FilterComparisionOperator.GreaterThan: return date >= range[1];
				case FilterComparisionOperator.GreaterThanOrEqualTo: return date >= range[0];
				default: return false;
			}
		}
	}

	public static class SpecialFilterOperands
	{
		private static readonly List<SpecialFilterOperand> registered = new List<SpecialFilterOperand>();

		#region Operands

		public static readonly SpecialFilterOperand Tomorrow = Days("Tomorrow", 1);
		public static readonly SpecialFilterOperand Today = Days("Today", 0);
		public static readonly SpecialFilterOperand Yesterday = Days("Yesterday", -1);
		public static readonly SpecialFilterOperand NextWeek = Weeks("NextWeek", 1);
		public static readonly SpecialFilterOperand ThisWeek = Weeks("ThisWeek", 0);
		public static readonly SpecialFilterOperand LastWeek = Weeks("LastWeek", -1);
		public static readonly SpecialFilterOperand NextMonth = Months("NextMonth", 1, 1);
		public static readonly SpecialFilterOperand ThisMonth = Months("ThisMonth", 0, 1);
		public static readonly SpecialFilterOperand LastMonth = Months("LastMonth", -1, 1);
		public static readonly SpecialFilterOperand NextQuarter = Months("NextQuarter", 3, 3);
		public static readonly SpecialFilterOperand ThisQuarter = Months("ThisQuarter", 0, 3);
		public static readonly SpecialFilterOperand LastQuarter = Months("LastQuarter", -3, 3);
		public static readonly SpecialFilterOperand NextYear = Months("NextYear", 12, 12);
		public static readonly SpecialFilterOperand ThisYear = Months("ThisYear", 0, 12);
		public static readonly SpecialFilterOperand LastYear = Months("LastYear", -12, 12);
		public static readonly SpecialFilterOperand YearToDate = Register(new DatePeriodFilterOperand("YearToDate", false, t => new DateTime[] { new DateTime(t.Year, 1, 1), t.AddDays(1) }));
		public static readonly SpecialFilterOperand Quarter1 = Period("Quarter1", 1, 3);
		public static readonly SpecialFilterOperand Quarter2 = Period("Quarter2", 4, 3);
		public static readonly SpecialFilterOperand Quarter3 = Period("Quarter3", 7, 3);
		public static readonly SpecialFilterOperand Quarter4 = Period("Quarter4", 10, 3);
		public static readonly SpecialFilterOperand January = Period("January", 1, 1);
		public static readonly SpecialFilterOperand February = Period("February", 2, 1);
		public static readonly SpecialFilterOperand March = Period("March", 3, 1);
		public static readonly SpecialFilterOperand April = Period("April", 4, 1);
		public static readonly SpecialFilterOperand May = Period("May", 5, 1);
		public static readonly SpecialFilterOperand June = Period("June", 6, 1);
		public static readonly SpecialFilterOperand July = Period("July", 7, 1);
		public static readonly SpecialFilterOperand August = Period("August", 8, 1);
		public static readonly SpecialFilterOperand September = Period("September", 9, 1);
		public static readonly SpecialFilterOperand October = Period("October", 10, 1);
		public static readonly SpecialFilterOperand November = Period("November", 11, 1);
		public static readonly SpecialFilterOperand December = Period("December", 12, 1);

		#endregion // Operands

		public static SpecialFilterOperand Register(SpecialFilterOperand operand)
		{
			if (operand != null && !registered.Contains(operand))
				registered.Add(operand);

			return operand;
		}

		public static SpecialFilterOperand[] GetRegisteredOperands(Type dataType)
		{
			List<SpecialFilterOperand> result = new List<SpecialFilterOperand>();
			foreach (SpecialFilterOperand operand in registered)
			{
				if (dataType == null || operand.SupportsDataType(dataType))
					result.Add(operand);
			}

			return result.ToArray();
		}

		private static SpecialFilterOperand Days(string name, int offset)
		{
			return Register(new DatePeriodFilterOperand(name, false, t => new DateTime[] { t.AddDays(offset), t.AddDays(offset + 1) }));
		}

		private static SpecialFilterOperand Weeks(string name, int offset)
		{
			return Register(new DatePeriodFilterOperand(name, false, delegate(DateTime t)
			{
				int diff = ((int)t.DayOfWeek - (int)CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek + 7) % 7;
				DateTime start = t.AddDays(-diff + 7 * offset);
				return new DateTime[] { start, start.AddDays(7) };
			}));
		}

		private static SpecialFilterOperand Months(string name, int offset, int length)
		{
			return Register(new DatePeriodFilterOperand(name, false, delegate(DateTime t)
			{
				int firstMonth = length == 12 ? 1 : length == 3 ? ((t.Month - 1) / 3) * 3 + 1 : t.Month;
				DateTime start = new DateTime(t.Year, firstMonth, 1).AddMonths(offset);
				return new DateTime[] { start, start.AddMonths(length) };
			}));
		}

		private static SpecialFilterOperand Period(string name, int firstMonth, int length)
		{
			return Register(new DatePeriodFilterOperand(name, true, y => new DateTime[] { y.AddMonths(firstMonth - 1), y.AddMonths(firstMonth - 1 + length) }));
		}
	}

	#endregion // Special operands

	#region FilterCondition

	[Serializable]
	public class FilterCondition : ISerializable
	{
		private FilterComparisionOperator comparisionOperator;
		private object compareValue;
		private UltraGridColumn column;

		public FilterCondition(FilterComparisionOperator comparisionOperator, object compareValue)
		{
			this.comparisionOperator = comparisionOperator;
			this.compareValue = compareValue;
		}

		public FilterCondition(UltraGridColumn column, FilterComparisionOperator comparisionOperator, object compareValue) : this(comparisionOperator, compareValue)
		{
			this.column = column;
		}

		protected FilterCondition(SerializationInfo info, StreamingContext context)
		{
			this.comparisionOperator = (FilterComparisionOperator)info.GetInt32("Operator");
			this.compareValue = info.GetValue("CompareValue", typeof(object));
		}

		public FilterComparisionOperator ComparisionOperator
		{
			get { return this.comparisionOperator; }
			set { this.comparisionOperator = value; }
		}

		public object CompareValue
		{
			get { return this.compareValue; }
			set { this.compareValue = value; }
		}

		public UltraGridColumn Column
		{
			get { return this.column; }
		}

		internal void InitializeColumn(UltraGridColumn column)
		{
			if (this.column == null)
				this.column = column;
		}

		public virtual bool MeetsCriteria(UltraGridRow row)
		{
			UltraGridColumn resolvedColumn = this.column;
			if (row == null || resolvedColumn == null)
				return true;

			return this.MeetsCriteria(row.GetCellValue(resolvedColumn), row.GetCellText(resolvedColumn));
		}

		public bool MeetsCriteria(object value, string text)
		{
			return ValueComparison.Matches(this.comparisionOperator, value, this.compareValue, false, text);
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Operator", (int)this.comparisionOperator);
			info.AddValue("CompareValue", this.compareValue);
		}

		public virtual FilterCondition Clone()
		{
			FilterCondition clone = (FilterCondition)this.MemberwiseClone();
			return clone;
		}

		public override string ToString()
		{
			return Resources.GetString("FilterOperator_" + this.comparisionOperator) + " " + ValueComparison.ToText(this.compareValue);
		}
	}

	[Serializable]
	public class DataErrorFilterCondition : FilterCondition
	{
		private readonly bool shouldMatchError;

		public DataErrorFilterCondition(bool shouldMatchError) : base(FilterComparisionOperator.Equals, shouldMatchError ? ErrorsClass.Value : NonErrorsClass.Value)
		{
			this.shouldMatchError = shouldMatchError;
		}

		protected DataErrorFilterCondition(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			this.shouldMatchError = info.GetBoolean("ShouldMatchError");
		}

		public bool ShouldMatchError
		{
			get { return this.shouldMatchError; }
		}

		public override bool MeetsCriteria(UltraGridRow row)
		{
			if (row == null || this.Column == null)
				return true;

			return row.HasDataError(this.Column) == this.shouldMatchError;
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("ShouldMatchError", this.shouldMatchError);
		}
	}

	public class FilterConditionsCollection : IEnumerable<FilterCondition>, IEnumerable
	{
		private readonly ColumnFilter owner;
		private readonly List<FilterCondition> list = new List<FilterCondition>();

		internal FilterConditionsCollection(ColumnFilter owner)
		{
			this.owner = owner;
		}

		public int Count
		{
			get { return this.list.Count; }
		}

		public FilterCondition this[int index]
		{
			get { return this.list[index]; }
		}

		public int Add(FilterCondition condition)
		{
			if (condition == null)
				throw new ArgumentNullException("condition");

			condition.InitializeColumn(this.owner.Column);
			this.list.Add(condition);
			return this.list.Count - 1;
		}

		public FilterCondition Add(FilterComparisionOperator comparisionOperator, object compareValue)
		{
			FilterCondition condition = new FilterCondition(this.owner.Column, comparisionOperator, compareValue);
			this.Add(condition);
			return condition;
		}

		public FilterCondition Add(FilterComparisionOperator comparisionOperator, SpecialFilterOperand operand)
		{
			return this.Add(comparisionOperator, (object)operand);
		}

		public void Clear()
		{
			this.list.Clear();
		}

		public IEnumerator<FilterCondition> GetEnumerator()
		{
			return this.list.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.list.GetEnumerator();
		}
	}

	#endregion // FilterCondition

	#region ColumnFilter

	public class ColumnFilter
	{
		private readonly UltraGridColumn column;
		private readonly FilterConditionsCollection filterConditions;
		private FilterLogicalOperator logicalOperator;
		private object owner;

		public ColumnFilter(UltraGridColumn column, FilterLogicalOperator logicalOperator)
		{
			this.column = column;
			this.logicalOperator = logicalOperator;
			this.filterConditions = new FilterConditionsCollection(this);
		}

		public ColumnFilter(UltraGridColumn column) : this(column, FilterLogicalOperator.And)
		{
		}

		public UltraGridColumn Column
		{
			get { return this.column; }
		}

		public FilterConditionsCollection FilterConditions
		{
			get { return this.filterConditions; }
		}

		public FilterLogicalOperator LogicalOperator
		{
			get { return this.logicalOperator; }
			set { this.logicalOperator = value; }
		}

		internal object Owner
		{
			get { return this.owner; }
			set { this.owner = value; }
		}

		public void ClearFilterConditions()
		{
			this.filterConditions.Clear();
		}

		public ColumnFilter Clone()
		{
			ColumnFilter clone = new ColumnFilter(this.column, this.logicalOperator);
			foreach (FilterCondition condition in this.filterConditions)
				clone.FilterConditions.Add(condition.Clone());

			return clone;
		}

		public bool MeetsCriteria(UltraGridRow row)
		{
			if (this.filterConditions.Count == 0)
				return true;

			foreach (FilterCondition condition in this.filterConditions)
			{
				bool match = condition.MeetsCriteria(row);
				if (match && this.logicalOperator == FilterLogicalOperator.Or)
					return true;

				if (!match && this.logicalOperator == FilterLogicalOperator.And)
					return false;
			}

			return this.logicalOperator == FilterLogicalOperator.And;
		}

		internal void CopyFrom(ColumnFilter source)
		{
			this.filterConditions.Clear();
			this.logicalOperator = source.LogicalOperator;
			foreach (FilterCondition condition in source.FilterConditions)
				this.filterConditions.Add(condition);
		}
	}

	public class ColumnFiltersCollection : IEnumerable<ColumnFilter>
	{
		private readonly object owner;
		private readonly Dictionary<UltraGridColumn, ColumnFilter> filters = new Dictionary<UltraGridColumn, ColumnFilter>();

		internal ColumnFiltersCollection(object owner)
		{
			this.owner = owner;
		}

		public ColumnFilter this[UltraGridColumn column]
		{
			get
			{
				ColumnFilter filter;
				if (!this.filters.TryGetValue(column, out filter))
				{
					filter = new ColumnFilter(column, FilterLogicalOperator.And);
					filter.Owner = this.owner;
					this.filters[column] = filter;
				}

				return filter;
			}
		}

		internal bool MeetsCriteria(UltraGridRow row)
		{
			foreach (ColumnFilter filter in this.filters.Values)
			{
				if (!filter.MeetsCriteria(row))
					return false;
			}

			return true;
		}

		public IEnumerator<ColumnFilter> GetEnumerator()
		{
			return this.filters.Values.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}

	#endregion // ColumnFilter

	#region ValueComparison

	internal static class ValueComparison
	{
		internal static bool IsBlank(object value)
		{
			return value == null || value is DBNull || (value is string && ((string)value).Length == 0) || value == BlanksClass.Value;
		}

		internal static string ToText(object value)
		{
			if (value == null || value is DBNull)
				return string.Empty;

			IFormattable formattable = value as IFormattable;
			return formattable != null ? formattable.ToString(null, CultureInfo.CurrentCulture) : value.ToString();
		}

		internal static FilterComparisionOperator ToFilterOperator(ConditionOperator op)
		{
			return (FilterComparisionOperator)Enum.Parse(typeof(FilterComparisionOperator), op.ToString());
		}

		private static object Coerce(object compareValue, object value)
		{
			if (compareValue == null || value == null || compareValue.GetType() == value.GetType())
				return compareValue;

			try
			{
				if (value is string)
					return ToText(compareValue);

				if (value is IConvertible && compareValue is IConvertible)
					return Convert.ChangeType(compareValue, value.GetType(), CultureInfo.CurrentCulture);
			}
			catch (FormatException)
			{
			}
			catch (InvalidCastException)
			{
			}
			catch (OverflowException)
			{
			}

			return null;
		}

		internal static int? Compare(object value, object compareValue, bool caseSensitive)
		{
			if (IsBlank(value) || IsBlank(compareValue))
				return null;

			if (value is string || compareValue is string && !(value is IComparable))
				return string.Compare(ToText(value), ToText(compareValue), caseSensitive ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase);

			object coerced = Coerce(compareValue, value);
			IComparable comparable = value as IComparable;
			if (coerced == null || comparable == null)
				return null;

			return comparable.CompareTo(coerced);
		}

		internal static bool AreEqual(object value, object compareValue, bool caseSensitive, string text)
		{
			if (IsBlank(compareValue))
				return IsBlank(value);

			if (compareValue == NonBlanksClass.Value)
				return !IsBlank(value);

			if (IsBlank(value))
				return false;

			int? result = Compare(value, compareValue, caseSensitive);
			if (result == 0)
				return true;

			return text != null && string.Equals(text, ToText(compareValue), caseSensitive ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase);
		}

		internal static bool Matches(FilterComparisionOperator op, object value, object compareValue, bool caseSensitive, string text)
		{
			SpecialFilterOperand operand = compareValue as SpecialFilterOperand;
			if (operand != null)
				return operand.Match(op, value);

			StringComparison comparison = caseSensitive ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase;
			string valueText = text ?? ToText(value);
			string compareText = ToText(compareValue);
			int? result;
			switch (op)
			{
				case FilterComparisionOperator.Equals:
					return AreEqual(value, compareValue, caseSensitive, text);
				case FilterComparisionOperator.NotEquals:
					return !AreEqual(value, compareValue, caseSensitive, text);
				case FilterComparisionOperator.LessThan:
					result = Compare(value, compareValue, caseSensitive);
					return result.HasValue && result < 0;
				case FilterComparisionOperator.LessThanOrEqualTo:
					result = Compare(value, compareValue, caseSensitive);
					return result.HasValue && result <= 0;
				case FilterComparisionOperator.GreaterThan:
					result = Compare(value, compareValue, caseSensitive);
					return result.HasValue && result > 0;
				case FilterComparisionOperator.GreaterThanOrEqualTo:
					result = Compare(value, compareValue, caseSensitive);
					return result.HasValue && result >= 0;
				case FilterComparisionOperator.Like:
				case FilterComparisionOperator.NotLike:
					bool like = Regex.IsMatch(valueText, "^" + Regex.Escape(compareText).Replace("\\*", ".*").Replace("\\?", ".").Replace("\\#", "[0-9]") + "$", caseSensitive ? RegexOptions.None : RegexOptions.IgnoreCase);
					return like == (op == FilterComparisionOperator.Like);
				case FilterComparisionOperator.Match:
				case FilterComparisionOperator.DoesNotMatch:
					bool match;
					try
					{
						match = Regex.IsMatch(valueText, compareText, caseSensitive ? RegexOptions.None : RegexOptions.IgnoreCase);
					}
					catch (ArgumentException)
					{
						match = false;
					}

					return match == (op == FilterComparisionOperator.Match);
				case FilterComparisionOperator.StartsWith: return valueText.StartsWith(compareText, comparison);
				case FilterComparisionOperator.DoesNotStartWith: return !valueText.StartsWith(compareText, comparison);
				case FilterComparisionOperator.EndsWith: return valueText.EndsWith(compareText, comparison);
				case FilterComparisionOperator.DoesNotEndWith: return !valueText.EndsWith(compareText, comparison);
				case FilterComparisionOperator.Contains: return valueText.IndexOf(compareText, comparison) >= 0;
				case FilterComparisionOperator.DoesNotContain: return valueText.IndexOf(compareText, comparison) < 0;
				case FilterComparisionOperator.In:
				case FilterComparisionOperator.NotIn:
					IEnumerable<object> values = compareValue is InOperand ? ((InOperand)compareValue).GetValues(null) : ListParser.CreateDefault(',').ParseList(compareText, true);
					bool found = false;
					foreach (object item in values)
					{
						if (AreEqual(value, item, caseSensitive, valueText))
						{
							found = true;
							break;
						}
					}

					return found == (op == FilterComparisionOperator.In);
				default:
					return true;
			}
		}
	}

	#endregion // ValueComparison
}
