namespace Infragistics.Win.SupportDialogs
{
	/// <summary>
	/// Anchors the assembly's resources: the toolbox bitmaps are embedded under this class's namespace.
	/// </summary>
	public sealed class SupportDialogsAssemblyStyleInfo
	{
		private SupportDialogsAssemblyStyleInfo()
		{
		}
	}
}
