// Stand-in for the vendor's drop-down editor button, written from the callers in src/. Not the vendor's code.
namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// An editor button that opens a drop-down. Derived buttons show their own drop-down in DropDown
	/// and close it in CloseUp.
	/// </summary>
	public abstract class DropDownEditorButtonBase : EditorButtonBase
	{
		/// <summary>Creates the button.</summary>
		protected DropDownEditorButtonBase()
		{
		}

		/// <summary>Whether the drop-down is open.</summary>
		public virtual bool IsDroppedDown
		{
			get { return false; }
		}

		/// <summary>Opens the drop-down.</summary>
		public virtual void DropDown()
		{
		}

		/// <summary>Closes the drop-down.</summary>
		public virtual void CloseUp()
		{
		}
	}
}
