// Stand-in for the vendor's value-based appearance conditions, written from the callers in src/. Not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;
using Infragistics.Win.CalcEngine;
using Infragistics.Win.FormulaUtility;
using Infragistics.Win.UltraWinGrid;

namespace Infragistics.Win
{
	#region Enums

	/// <summary>
	/// The comparison an <see cref="OperatorCondition"/> makes.
	/// </summary>
	public enum ConditionOperator
	{
		Equals,
		NotEquals,
		GreaterThan,
		GreaterThanOrEqualTo,
		LessThan,
		LessThanOrEqualTo,
		Like,
		NotLike,
		Match,
		DoesNotMatch,
		StartsWith,
		DoesNotStartWith,
		EndsWith,
		DoesNotEndWith,
		Contains,
		DoesNotContain,
		IsNullOrEmpty
	}

	/// <summary>
	/// How the conditions of a <see cref="ConditionGroup"/> are combined.
	/// </summary>
	public enum LogicalOperator
	{
		And,
		Or
	}

	#endregion // Enums

	#region Interfaces

	/// <summary>
	/// A condition on a value (and the row it comes from).
	/// </summary>
	public interface ICondition : ICloneable
	{
		/// <summary>
		/// Returns whether the value meets the condition. The context is the grid row, or null.
		/// </summary>
		bool Matches(object value, object context);
	}

	/// <summary>
	/// An appearance that depends on the value of a cell.
	/// </summary>
	public interface IValueAppearance
	{
		/// <summary>
		/// Merges into appData the appearance that applies to the value; context is the grid row, or null.
		/// </summary>
		void ResolveAppearance(ref AppearanceData appData, ref AppearancePropFlags flags, object value, object context);
	}

	#endregion // Interfaces

	#region ConditionValueAppearance

	/// <summary>
	/// An ordered list of conditions, each with the appearance it gives to the values that meet it.
	/// </summary>
	[Serializable]
	public class ConditionValueAppearance : IValueAppearance, ICloneable
	{
		private readonly List<ICondition> conditions = new List<ICondition>();
		private readonly List<Appearance> appearances = new List<Appearance>();
		private bool applyAllMatchingConditions;

		/// <summary>
		/// Whether every matching condition contributes its appearance (the first one wins per property),
		/// or only the first matching condition.
		/// </summary>
		public bool ApplyAllMatchingConditions
		{
			get { return this.applyAllMatchingConditions; }
			set { this.applyAllMatchingConditions = value; }
		}

		/// <summary>
		/// The conditions, in order.
		/// </summary>
		public IEnumerator Conditions
		{
			get { return this.conditions.GetEnumerator(); }
		}

		/// <summary>
		/// The number of conditions.
		/// </summary>
		public int Count
		{
			get { return this.conditions.Count; }
		}

		/// <summary>
		/// The appearance of a condition, or null.
		/// </summary>
		public Appearance this[ICondition condition]
		{
			get
			{
				int index = this.conditions.IndexOf(condition);
				return index < 0 ? null : this.appearances[index];
			}
		}

		/// <summary>
		/// Adds a condition with its appearance.
		/// </summary>
		public void Add(ICondition condition, Appearance appearance)
		{
			if (condition == null)
				throw new ArgumentNullException("condition");

			this.conditions.Add(condition);
			this.appearances.Add(appearance);
		}

		/// <summary>
		/// Removes every condition.
		/// </summary>
		public void Clear()
		{
			this.conditions.Clear();
			this.appearances.Clear();
		}

		/// <summary>
		/// Returns the appearances of the conditions the value meets, in order (only the first unless ApplyAllMatchingConditions).
		/// </summary>
		public List<Appearance> GetMatchingAppearances(object value, object context)
		{
			List<Appearance> result = new List<Appearance>();
			for (int i = 0; i < this.conditions.Count; i++)
			{
				if (!this.conditions[i].Matches(value, context))
					continue;

				if (this.appearances[i] != null)
					result.Add(this.appearances[i]);

				if (!this.applyAllMatchingConditions)
					break;
			}

			return result;
		}

		/// <summary>
		/// Merges the appearances of the matching conditions into appData.
		/// </summary>
		public void ResolveAppearance(ref AppearanceData appData, ref AppearancePropFlags flags, object value, object context)
		{
			foreach (Appearance appearance in this.GetMatchingAppearances(value, context))
				appearance.MergeData(ref appData, ref flags);
		}

		/// <summary>
		/// Returns a copy with cloned conditions and appearances.
		/// </summary>
		public object Clone()
		{
			ConditionValueAppearance clone = new ConditionValueAppearance();
			clone.applyAllMatchingConditions = this.applyAllMatchingConditions;
			for (int i = 0; i < this.conditions.Count; i++)
			{
				Appearance appearance = this.appearances[i];
				clone.Add((ICondition)this.conditions[i].Clone(), appearance != null ? appearance.Clone() as Appearance ?? appearance : null);
			}

			return clone;
		}
	}

	#endregion // ConditionValueAppearance

	#region Conditions

	/// <summary>
	/// Compares the value with a compare value by an operator.
	/// </summary>
	[Serializable]
	public class OperatorCondition : ICondition
	{
		private readonly ConditionOperator conditionOperator;
		private readonly object compareValue;
		private readonly bool isCaseSensitive;

		/// <summary>
		/// Creates the condition.
		/// </summary>
		public OperatorCondition(ConditionOperator op, object compareValue, bool caseSensitive)
		{
			this.conditionOperator = op;
			this.compareValue = compareValue;
			this.isCaseSensitive = caseSensitive;
		}

		public OperatorCondition(ConditionOperator op, object compareValue) : this(op, compareValue, false)
		{
		}

		/// <summary>The operator.</summary>
		public ConditionOperator ConditionOperator
		{
			get { return this.conditionOperator; }
		}

		/// <summary>The value compared with.</summary>
		public object CompareValue
		{
			get { return this.compareValue; }
		}

		/// <summary>Whether text comparisons are case sensitive.</summary>
		public bool IsCaseSensitive
		{
			get { return this.isCaseSensitive; }
		}

		/// <summary>
		/// Returns whether the value meets the condition.
		/// </summary>
		public bool Matches(object value, object context)
		{
			if (this.conditionOperator == ConditionOperator.IsNullOrEmpty)
				return ValueComparison.IsBlank(value);

			return ValueComparison.Matches(ValueComparison.ToFilterOperator(this.conditionOperator), value, this.compareValue, this.isCaseSensitive, null);
		}

		/// <summary>Returns a copy.</summary>
		public object Clone()
		{
			return new OperatorCondition(this.conditionOperator, this.compareValue, this.isCaseSensitive);
		}
	}

	/// <summary>
	/// A condition given by a formula on the row (for example <c>[Amount] &gt; 100</c>), evaluated by the stand-in's small formula evaluator.
	/// </summary>
	[Serializable]
	public class FormulaCondition : ICondition
	{
		private readonly IFormulaProvider provider;
		private readonly string formula;

		/// <summary>
		/// Creates the condition for a formula provider (a grid column).
		/// </summary>
		public FormulaCondition(IFormulaProvider provider, string formula)
		{
			this.provider = provider;
			this.formula = formula;
		}

		/// <summary>The formula.</summary>
		public string Formula
		{
			get { return this.formula; }
		}

		/// <summary>The formula provider the condition was made for.</summary>
		public IFormulaProvider FormulaProvider
		{
			get { return this.provider; }
		}

		/// <summary>The calc reference formulas of this condition are compiled against.</summary>
		public IUltraCalcReference ReferenceProvider
		{
			get { return this.provider != null ? this.provider.Reference : null; }
		}

		/// <summary>
		/// Returns whether the formula, evaluated on the row given as context, is true (or a non-zero number).
		/// </summary>
		public bool Matches(object value, object context)
		{
			if (string.IsNullOrEmpty(this.formula))
				return false;

			UltraGridRow row = context as UltraGridRow;
			try
			{
				object result = FormulaEvaluator.Evaluate(this.formula, delegate(string name)
				{
					if (row != null && row.Band != null && row.Band.Columns.Exists(name))
						return row.Cells[name].Value;

					return value;
				});

				return FormulaEvaluator.ToBoolean(result);
			}
			catch (FormulaException)
			{
				return false;
			}
		}

		/// <summary>Returns a copy.</summary>
		public object Clone()
		{
			return new FormulaCondition(this.provider, this.formula);
		}
	}

	/// <summary>
	/// Combines conditions with And or Or.
	/// </summary>
	[Serializable]
	public class ConditionGroup : ICondition, IEnumerable
	{
		private readonly List<ICondition> conditions = new List<ICondition>();
		private LogicalOperator combineOperator = LogicalOperator.And;

		/// <summary>How the conditions are combined.</summary>
		public LogicalOperator CombineOperator
		{
			get { return this.combineOperator; }
			set { this.combineOperator = value; }
		}

		/// <summary>The number of conditions.</summary>
		public int Count
		{
			get { return this.conditions.Count; }
		}

		/// <summary>The condition at an index.</summary>
		public ICondition this[int index]
		{
			get { return this.conditions[index]; }
		}

		/// <summary>Adds a condition.</summary>
		public void Add(ICondition condition)
		{
			if (condition == null)
				throw new ArgumentNullException("condition");

			this.conditions.Add(condition);
		}

		/// <summary>Enumerates the conditions.</summary>
		public IEnumerator GetEnumerator()
		{
			return this.conditions.GetEnumerator();
		}

		/// <summary>
		/// And: every condition matches (true when empty); Or: at least one matches.
		/// </summary>
		public bool Matches(object value, object context)
		{
			foreach (ICondition condition in this.conditions)
			{
				bool match = condition.Matches(value, context);
				if (this.combineOperator == LogicalOperator.Or && match)
					return true;

				if (this.combineOperator == LogicalOperator.And && !match)
					return false;
			}

			return this.combineOperator == LogicalOperator.And;
		}

		/// <summary>Returns a deep copy.</summary>
		public object Clone()
		{
			ConditionGroup clone = new ConditionGroup();
			clone.combineOperator = this.combineOperator;
			foreach (ICondition condition in this.conditions)
				clone.Add((ICondition)condition.Clone());

			return clone;
		}
	}

	/// <summary>
	/// Matches when the wrapped condition does not.
	/// </summary>
	[Serializable]
	public class ComplementCondition : ICondition
	{
		private readonly ICondition condition;

		/// <summary>Creates the complement of a condition.</summary>
		public ComplementCondition(ICondition condition)
		{
			if (condition == null)
				throw new ArgumentNullException("condition");

			this.condition = condition;
		}

		/// <summary>The wrapped condition.</summary>
		public ICondition Condition
		{
			get { return this.condition; }
		}

		/// <summary>Returns the opposite of the wrapped condition.</summary>
		public bool Matches(object value, object context)
		{
			return !this.condition.Matches(value, context);
		}

		/// <summary>Returns a deep copy.</summary>
		public object Clone()
		{
			return new ComplementCondition((ICondition)this.condition.Clone());
		}
	}

	/// <summary>
	/// Always matches.
	/// </summary>
	[Serializable]
	public class TrueCondition : ICondition
	{
		/// <summary>Returns true.</summary>
		public bool Matches(object value, object context)
		{
			return true;
		}

		/// <summary>Returns a new TrueCondition.</summary>
		public object Clone()
		{
			return new TrueCondition();
		}
	}

	#endregion // Conditions
}
