// Stand-in for the vendor's drop-down editor button, written from the callers in src/. Not the vendor's code.
namespace Infragistics.Win.UltraWinEditors
{
	public abstract class DropDownEditorButtonBase : EditorButtonBase
	{
		protected DropDownEditorButtonBase()
		{
		}

		public virtual bool IsDroppedDown
		{
			get { return false; }
		}

		public virtual void DropDown()
		{
		}

		public virtual void CloseUp()
		{
		}
	}
}
