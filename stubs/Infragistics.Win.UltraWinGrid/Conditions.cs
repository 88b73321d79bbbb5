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

	public enum LogicalOperator
	{
		And,
		Or
	}

	#endregion // Enums

	#region Interfaces

	public interface ICondition : ICloneable
	{
		bool Matches(object value, object context);
	}

	public interface IValueAppearance
	{
		void ResolveAppearance(ref AppearanceData appData, ref AppearancePropFlags flags, object value, object context);
	}

	#endregion // Interfaces

	#region ConditionValueAppearance

	[Serializable]
	public class ConditionValueAppearance : IValueAppearance, ICloneable
	{
		private readonly List<ICondition> conditions = new List<ICondition>();
		private readonly List<Appearance> appearances = new List<Appearance>();
		private bool applyAllMatchingConditions;

		public bool ApplyAllMatchingConditions
		{
			get { return this.applyAllMatchingConditions; }
			set { this.applyAllMatchingConditions = value; }
		}

		public IEnumerator Conditions
		{
			get { return this.conditions.GetEnumerator(); }
		}

		public Appearance this[ICondition condition]
		{
			get
			{
				int index = this.conditions.IndexOf(condition);
				return index < 0 ? null : this.appearances[index];
			}
		}

		public void Add(ICondition condition, Appearance appearance)
		{
			if (condition == null)
				throw new ArgumentNullException("condition");

			this.conditions.Add(condition);
			this.appearances.Add(appearance);
		}

		public void Clear()
		{
			this.conditions.Clear();
			this.appearances.Clear();
		}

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

		public void ResolveAppearance(ref AppearanceData appData, ref AppearancePropFlags flags, object value, object context)
		{
			foreach (Appearance appearance in this.GetMatchingAppearances(value, context))
				appearance.MergeData(ref appData, ref flags);
		}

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

	[Serializable]
	public class OperatorCondition : ICondition
	{
		private readonly ConditionOperator conditionOperator;
		private readonly object compareValue;
		private readonly bool isCaseSensitive;

		public OperatorCondition(ConditionOperator op, object compareValue, bool caseSensitive)
		{
			this.conditionOperator = op;
			this.compareValue = compareValue;
			this.isCaseSensitive = caseSensitive;
		}

		public OperatorCondition(ConditionOperator op, object compareValue) : this(op, compareValue, false)
		{
		}

		public ConditionOperator ConditionOperator
		{
			get { return this.conditionOperator; }
		}

		public object CompareValue
		{
			get { return this.compareValue; }
		}

		public bool IsCaseSensitive
		{
			get { return this.isCaseSensitive; }
		}

		public bool Matches(object value, object context)
		{
			if (this.conditionOperator == ConditionOperator.IsNullOrEmpty)
				return ValueComparison.IsBlank(value);

			return ValueComparison.Matches(ValueComparison.ToFilterOperator(this.conditionOperator), value, this.compareValue, this.isCaseSensitive, null);
		}

		public object Clone()
		{
			return new OperatorCondition(this.conditionOperator, this.compareValue, this.isCaseSensitive);
		}
	}

	[Serializable]
	public class FormulaCondition : ICondition
	{
		private readonly IFormulaProvider provider;
		private readonly string formula;

		public FormulaCondition(IFormulaProvider provider, string formula)
		{
			this.provider = provider;
			this.formula = formula;
		}

		public string Formula
		{
			get { return this.formula; }
		}

		public IFormulaProvider FormulaProvider
		{
			get { return this.provider; }
		}

		public IUltraCalcReference ReferenceProvider
		{
			get { return this.provider != null ? this.provider.Reference : null; }
		}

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

		public object Clone()
		{
			return new FormulaCondition(this.provider, this.formula);
		}
	}

	[Serializable]
	public class ConditionGroup : ICondition, IEnumerable
	{
		private readonly List<ICondition> conditions = new List<ICondition>();
		private LogicalOperator combineOperator = LogicalOperator.And;

		public LogicalOperator CombineOperator
		{
			get { return this.combineOperator; }
			set { this.combineOperator = value; }
		}

		public int Count
		{
			get { return this.conditions.Count; }
		}

		public ICondition this[int index]
		{
			get { return this.conditions[index]; }
		}

		public void Add(ICondition condition)
		{
			if (condition == null)
				throw new ArgumentNullException("condition");

			this.conditions.Add(condition);
		}

		public IEnumerator GetEnumerator()
		{
			return this.conditions.GetEnumerator();
		}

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

		public object Clone()
		{
			ConditionGroup clone = new ConditionGroup();
			clone.combineOperator = this.combineOperator;
			foreach (ICondition condition in this.conditions)
				clone.Add((ICondition)condition.Clone());

			return clone;
		}
	}

	[Serializable]
	public class ComplementCondition : ICondition
	{
		private readonly ICondition condition;

		public ComplementCondition(ICondition condition)
		{
			if (condition == null)
				throw new ArgumentNullException("condition");

			this.condition = condition;
		}

		public ICondition Condition
		{
			get { return this.condition; }
		}

		public bool Matches(object value, object context)
		{
			return !this.condition.Matches(value, context);
		}

		public object Clone()
		{
			return new ComplementCondition((ICondition)this.condition.Clone());
		}
	}

	[Serializable]
	public class TrueCondition : ICondition
	{
		public bool Matches(object value, object context)
		{
			return true;
		}

		public object Clone()
		{
			return new TrueCondition();
		}
	}

	#endregion // Conditions
}
