// Stand-in for the vendor's calc engine interfaces, written from the callers in src/. Not the vendor's code.
namespace Infragistics.Win.CalcEngine
{
	/// <summary>
	/// A calc manager (the grid's CalcManager). The stand-in has no calc network; it only marks that one is present.
	/// </summary>
	public interface IUltraCalcManager
	{
	}

	/// <summary>
	/// A named reference formulas are compiled against (a grid column).
	/// </summary>
	public interface IUltraCalcReference
	{
		/// <summary>The reference's absolute name, e.g. //Grid/Band/Column.</summary>
		string AbsoluteName { get; }

		/// <summary>The object referred to.</summary>
		object Context { get; }
	}

	/// <summary>
	/// An object holding a formula that the formula builder edits.
	/// </summary>
	public interface IFormulaProvider
	{
		/// <summary>The formula.</summary>
		string Formula { get; set; }

		/// <summary>The calc manager formulas are evaluated with, or null when there is none.</summary>
		IUltraCalcManager CalcManager { get; }

		/// <summary>The reference of the object holding the formula.</summary>
		IUltraCalcReference Reference { get; }
	}
}
