// Stand-in for the vendor's design-time editors named in [Editor] attributes, written from the callers in src/. Not the vendor's code.
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Infragistics.Shared
{
	/// <summary>
	/// Edits a [Flags] enum property in a drop-down list of check boxes.
	/// </summary>
	public class FlagsEnumUITypeEditor : UITypeEditor
	{
		/// <summary>
		/// The editor shows a drop-down.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		/// <summary>
		/// Shows a checked list of the enum's flags and returns the combined value.
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (value == null || !value.GetType().IsEnum || provider == null)
				return value;

			System.Windows.Forms.Design.IWindowsFormsEditorService service =
				provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService)) as System.Windows.Forms.Design.IWindowsFormsEditorService;

			if (service == null)
				return value;

			Type enumType = value.GetType();
			long current = Convert.ToInt64(value);

			using (CheckedListBox list = new CheckedListBox())
			{
				list.CheckOnClick = true;

				foreach (object flag in Enum.GetValues(enumType))
				{
					long flagValue = Convert.ToInt64(flag);

					if (flagValue == 0)
						continue;

					list.Items.Add(flag, (current & flagValue) == flagValue);
				}

				service.DropDownControl(list);

				long result = 0;
				foreach (object flag in list.CheckedItems)
					result |= Convert.ToInt64(flag);

				return Enum.ToObject(enumType, result);
			}
		}
	}

	/// <summary>
	/// Shows the about box of a component from its About property.
	/// </summary>
	public class AboutDialogEditor : UITypeEditor
	{
		/// <summary>
		/// The editor shows a modal dialog.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		/// <summary>
		/// Shows the name and version of the component's assembly.
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			object instance = context != null ? context.Instance : null;

			if (instance != null)
			{
				System.Reflection.AssemblyName name = instance.GetType().Assembly.GetName();
				MessageBox.Show(name.Name + " " + name.Version, instance.GetType().Name);
			}

			return value;
		}
	}
}
