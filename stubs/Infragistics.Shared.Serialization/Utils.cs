// Stand-in for the vendor's serialization helpers, written from the callers in src/. Not the vendor's code.
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace Infragistics.Shared.Serialization
{
	public static class Utils
	{
		public static void SerializeProperty(SerializationInfo info, string name, object value)
		{
			if (info == null)
				throw new ArgumentNullException("info");

			info.AddValue(name, value);
		}

		public static object DeserializeProperty(SerializationEntry entry, Type type, object defaultValue)
		{
			object value = entry.Value;

			if (value == null || type == null)
				return defaultValue;

			if (type.IsInstanceOfType(value))
				return value;

			try
			{
				if (type.IsEnum)
				{
					if (value is string)
						return Enum.Parse(type, (string)value);

					return Enum.ToObject(type, Convert.ToInt64(value, CultureInfo.InvariantCulture));
				}

				return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
			}
			catch (Exception)
			{
				return defaultValue;
			}
		}
	}
}
