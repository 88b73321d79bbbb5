// Stand-in for the vendor's validator component, written from the callers in src/. Not the vendor's code.
using System.ComponentModel;

namespace Infragistics.Win.Misc
{
	public class UltraValidator : Component
	{
		public UltraValidator()
		{
		}

		public UltraValidator(IContainer container) : this()
		{
			if (container != null)
				container.Add(this);
		}
	}
}
