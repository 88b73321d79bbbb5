// Stand-in for the vendor's validator component, written from the callers in src/. Not the vendor's code.
using System.ComponentModel;

namespace Infragistics.Win.Misc
{
	/// <summary>A validator component. The callers only hold and pass it around.</summary>
	public class UltraValidator : Component
	{
		/// <summary>Creates the validator.</summary>
		public UltraValidator()
		{
		}

		/// <summary>Creates the validator and adds it to the container.</summary>
		public UltraValidator(IContainer container) : this()
		{
			if (container != null)
				container.Add(this);
		}
	}
}
