using System;
using Infragistics.Win;
using Infragistics.Win.CalcEngine;

namespace Infragistics.Win.SupportDialogs.ConditionalFormatting
{
	/// <summary>
	/// The formula provider the formula builder edits for a formula condition: it holds the formula being edited
	/// and takes the calc manager and the reference from the column the condition was made for, so that the
	/// column itself is not touched.
	/// </summary>
	internal class FormulaConditionProxy : IFormulaProvider
	{
		#region Private Variables

		private FormulaCondition condition;
		private string formula;

		#endregion // Private Variables

		#region Constructor

		/// <summary>
		/// Creates the proxy of the given condition, starting with its formula.
		/// </summary>
		internal FormulaConditionProxy( FormulaCondition condition )
		{
			if ( condition == null )
				throw new ArgumentNullException( "condition" );

			this.condition = condition;
			this.formula = condition.Formula;
		}

		#endregion // Constructor

		#region IFormulaProvider

		/// <summary>
		/// The formula being edited.
		/// </summary>
		public string Formula
		{
			get { return this.formula; }
			set { this.formula = value; }
		}

		/// <summary>
		/// The calc manager of the condition's column, or null when its grid has none.
		/// </summary>
		public IUltraCalcManager CalcManager
		{
			get { return this.condition.FormulaProvider != null ? this.condition.FormulaProvider.CalcManager : null; }
		}

		/// <summary>
		/// The reference formulas of the condition are compiled against.
		/// </summary>
		public IUltraCalcReference Reference
		{
			get { return this.condition.ReferenceProvider; }
		}

		#endregion // IFormulaProvider
	}
}
