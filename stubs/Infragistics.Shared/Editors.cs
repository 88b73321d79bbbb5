// Stand-in for the vendor's design-time editors named in [Editor] attributes, written from the callers in src/. Not the vendor's code.
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Infragistics.Shared
{
	public class FlagsEnumUITypeEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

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

	public class AboutDialogEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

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
