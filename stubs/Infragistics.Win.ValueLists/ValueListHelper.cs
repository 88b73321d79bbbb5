// Stand-in for the vendor's value list namespace, written from the callers in src/ (they import it). Not the vendor's code.
namespace Infragistics.Win.ValueLists
{
	public static class ValueListHelper
	{
	}
}
