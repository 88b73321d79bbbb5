using System;
using System.Collections;
using System.ComponentModel;
using Infragistics.Win;

namespace Infragistics.Win.SupportDialogs.ConditionalFormatting
{
	/// <summary>
	/// The editable form of one condition of the dialog: an operator condition, a formula condition, a group
	/// of conditions or the always-true condition, possibly negated, with the appearance of a root condition.
	/// The dialog's grid is bound to a list of these, and to the <see cref="ChildConditions"/> of the groups.
	/// </summary>
	internal class SuperCondition
	{
		#region Private Variables

		private ConditionType conditionType = ConditionType.Operator;
		private ConditionOperator conditionOperator = ConditionOperator.Equals;
		private object compareValue;
		private bool isCompareValueValid = true;
		private bool isCaseSensitive;
		private string formula;
		private LogicalOperator combineOperator = LogicalOperator.And;
		private BindingList<SuperCondition> childConditions;
		private bool isComplement;
		private Appearance appearance;
		private bool expanded = true;
		private bool isRootCondition;

		#endregion // Private Variables

		#region Constructors

		/// <summary>
		/// Creates a new condition of the given kind, as the Add buttons of the dialog do.
		/// </summary>
		/// <param name="conditionType">The kind of condition.</param>
		/// <param name="isRootCondition">True for a condition of the column itself, false for one inside a group.</param>
		/// <param name="appearance">The appearance applied when a root condition matches.</param>
		internal SuperCondition( ConditionType conditionType, bool isRootCondition, Appearance appearance )
		{
			this.isRootCondition = isRootCondition;
			this.appearance = appearance;
			this.ConditionType = conditionType;
		}

		/// <summary>
		/// Creates the editable form of an existing condition.
		/// </summary>
		/// <param name="condition">The condition of the column's <see cref="ConditionValueAppearance"/> or of a group.</param>
		/// <param name="isRootCondition">True for a condition of the column itself, false for one inside a group.</param>
		/// <param name="appearance">The appearance of a root condition, null for the conditions of a group.</param>
		internal SuperCondition( ICondition condition, bool isRootCondition, Appearance appearance )
		{
			this.isRootCondition = isRootCondition;
			this.appearance = appearance;

			ComplementCondition complementCondition = condition as ComplementCondition;
			if ( complementCondition != null )
			{
				this.isComplement = true;
				condition = complementCondition.Condition;
			}

			OperatorCondition operatorCondition = condition as OperatorCondition;
			FormulaCondition formulaCondition = condition as FormulaCondition;
			ConditionGroup conditionGroup = condition as ConditionGroup;

			if ( operatorCondition != null )
			{
				this.conditionType = ConditionType.Operator;
				this.conditionOperator = operatorCondition.ConditionOperator;
				this.compareValue = operatorCondition.CompareValue;
				this.isCaseSensitive = operatorCondition.IsCaseSensitive;
			}
			else if ( formulaCondition != null )
			{
				this.conditionType = ConditionType.Formula;
				this.formula = formulaCondition.Formula;
			}
			else if ( conditionGroup != null )
			{
				this.conditionType = ConditionType.ConditionGroup;
				this.combineOperator = conditionGroup.CombineOperator;
				this.childConditions = ConditionManager.CreateConditionWrapperList( conditionGroup );
			}
			else
				this.conditionType = ConditionType.True;
		}

		#endregion // Constructors

		#region Properties

		/// <summary>
		/// The appearance applied to the cells that match this condition (root conditions only).
		/// </summary>
		public Appearance Appearance
		{
			get { return this.appearance; }
			set { this.appearance = value; }
		}

		/// <summary>
		/// The conditions of a group; null for the other kinds until the condition becomes a group.
		/// </summary>
		public BindingList<SuperCondition> ChildConditions
		{
			get { return this.childConditions; }
		}

		/// <summary>
		/// The operator that combines the conditions of a group.
		/// </summary>
		public LogicalOperator CombineOperator
		{
			get { return this.combineOperator; }
			set { this.combineOperator = value; }
		}

		/// <summary>
		/// The value an operator condition compares the cell value with.
		/// </summary>
		public object CompareValue
		{
			get { return this.compareValue; }
			set
			{
				this.compareValue = value;
				this.isCompareValueValid = true;
			}
		}

		/// <summary>
		/// The operator of an operator condition.
		/// </summary>
		public ConditionOperator ConditionOperator
		{
			get { return this.conditionOperator; }
			set { this.conditionOperator = value; }
		}

		/// <summary>
		/// The kind of condition. Making it a group gives it a list of child conditions; making it another kind drops them.
		/// </summary>
		public ConditionType ConditionType
		{
			get { return this.conditionType; }
			set
			{
				this.conditionType = value;

				if ( value != ConditionType.ConditionGroup )
					this.childConditions = null;
				else if ( this.childConditions == null )
					this.childConditions = new BindingList<SuperCondition>();
			}
		}

		/// <summary>
		/// Whether the conditions of a group are shown.
		/// </summary>
		public bool Expanded
		{
			get { return this.expanded; }
			set { this.expanded = value; }
		}

		/// <summary>
		/// The formula of a formula condition.
		/// </summary>
		public string Formula
		{
			get { return this.formula; }
			set { this.formula = value; }
		}

		/// <summary>
		/// Whether an operator condition compares strings case-sensitively.
		/// </summary>
		public bool IsCaseSensitive
		{
			get { return this.isCaseSensitive; }
			set { this.isCaseSensitive = value; }
		}

		/// <summary>
		/// Whether the condition is negated (NOT).
		/// </summary>
		public bool IsComplement
		{
			get { return this.isComplement; }
			set { this.isComplement = value; }
		}

		/// <summary>
		/// Whether the condition was created as a condition of the column itself rather than of a group.
		/// </summary>
		public bool IsRootCondition
		{
			get { return this.isRootCondition; }
			set { this.isRootCondition = value; }
		}

		/// <summary>
		/// Whether the condition is complete: an operator condition's value is a value of the column's type,
		/// a formula condition has a formula, and every condition of a group is valid.
		/// </summary>
		public bool IsValid
		{
			get
			{
				switch ( this.conditionType )
				{
					case ConditionType.Operator:
						return this.isCompareValueValid || this.conditionOperator == ConditionOperator.IsNullOrEmpty;
					case ConditionType.Formula:
						return !string.IsNullOrEmpty( this.formula );
					case ConditionType.ConditionGroup:
						foreach ( SuperCondition child in this.childConditions )
						{
							if ( !child.IsValid )
								return false;
						}

						return true;
					default:
						return true;
				}
			}
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Marks the compare value as text that is not a value of the column's type: the condition is not valid until
		/// a value is set again.
		/// </summary>
		internal void SetInvalidCompareValue()
		{
			this.compareValue = null;
			this.isCompareValueValid = false;
		}

		/// <summary>
		/// Returns the number of conditions of a group, 0 for the other kinds.
		/// </summary>
		internal int ChildCount
		{
			get { return this.childConditions != null ? this.childConditions.Count : 0; }
		}

		#endregion // Methods
	}
}
