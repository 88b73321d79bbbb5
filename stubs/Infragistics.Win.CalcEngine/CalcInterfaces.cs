// Stand-in for the vendor's calc engine interfaces, written from the callers in src/. Not the vendor's code.
namespace Infragistics.Win.CalcEngine
{
	public interface IUltraCalcManager
	{
	}

	public interface IUltraCalcReference
	{
		object Context { get; }
	}

	public interface IFormulaProvider
	{
		string Formula { get; set; }

		IUltraCalcManager CalcManager { get; }

		IUltraCalcReference Reference { get; }
	}
}
