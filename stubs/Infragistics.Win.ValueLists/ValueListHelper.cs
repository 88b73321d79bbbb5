// Stand-in for the vendor's value list namespace, written from the callers in src/ (they import it). Not the vendor's code.
using System;

namespace Infragistics.Win.ValueLists
{
	/// <summary>
	/// Builds value lists.
	/// </summary>
	public static class ValueListHelper
	{
		/// <summary>
		/// A value list with one item per value of the enum, shown by name.
		/// </summary>
		public static ValueList FromEnum(Type enumType)
		{
			ValueList list = new ValueList();

			foreach (object value in Enum.GetValues(enumType))
				list.ValueListItems.Add(value, value.ToString());

			return list;
		}
	}
}
