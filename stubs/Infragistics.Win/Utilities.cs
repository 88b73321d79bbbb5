// Stand-in for the vendor's general helpers, written from the callers in src/. Not the vendor's code.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Windows.Forms;

namespace Infragistics.Win
{
	public static class Utilities
	{
		public static Type GetUnderlyingType(Type type)
		{
			if (type == null)
				return null;

			return Nullable.GetUnderlyingType(type) ?? type;
		}

		public static bool IsNumericType(Type type)
		{
			type = Utilities.GetUnderlyingType(type);

			if (type == null || type.IsEnum)
				return false;

			switch (Type.GetTypeCode(type))
			{
				case TypeCode.Byte:
				case TypeCode.SByte:
				case TypeCode.Int16:
				case TypeCode.UInt16:
				case TypeCode.Int32:
				case TypeCode.UInt32:
				case TypeCode.Int64:
				case TypeCode.UInt64:
				case TypeCode.Single:
				case TypeCode.Double:
				case TypeCode.Decimal:
					return true;
				default:
					return false;
			}
		}

		public static string StripMnemonics(string text)
		{
			if (string.IsNullOrEmpty(text) || text.IndexOf('&') < 0)
				return text;

			StringBuilder builder = new StringBuilder(text.Length);

			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] == '&')
				{
					if (i + 1 < text.Length && text[i + 1] == '&')
					{
						builder.Append('&');
						i++;
					}

					continue;
				}

				builder.Append(text[i]);
			}

			return builder.ToString();
		}

		public static void DrawControlToBitmap(Control control, Bitmap bitmap, Rectangle targetBounds)
		{
			if (control == null || bitmap == null)
				return;

			try
			{
				control.DrawToBitmap(bitmap, targetBounds);
			}
			catch (Exception)
			{
				using (Graphics graphics = Graphics.FromImage(bitmap))
				using (SolidBrush brush = new SolidBrush(control.BackColor))
					graphics.FillRectangle(brush, targetBounds);
			}
		}

		public static Timer CreateTimer()
		{
			return new Timer();
		}
	}

	public static class DrawUtility
	{
		private static Control synchronizingObject;

		public static ISynchronizeInvoke SynchronizingObject
		{
			get
			{
				if (DrawUtility.synchronizingObject == null)
					DrawUtility.synchronizingObject = new Control();

				return DrawUtility.synchronizingObject;
			}
		}

		public static SizeF MeasureString(Graphics graphics, string text, Font font)
		{
			if (string.IsNullOrEmpty(text))
				return SizeF.Empty;

			if (graphics == null)
			{
				using (Bitmap bitmap = new Bitmap(1, 1))
				using (Graphics temporary = Graphics.FromImage(bitmap))
					return temporary.MeasureString(text, font ?? Control.DefaultFont);
			}

			return graphics.MeasureString(text, font ?? Control.DefaultFont);
		}
	}
}

namespace Infragistics.Win.Design
{
	public static class DesignerUtilities
	{
		public static Image ColorizeBitmap(Bitmap bitmap, Color color)
		{
			if (bitmap == null)
				return null;

			Bitmap result = new Bitmap(bitmap.Width, bitmap.Height, PixelFormat.Format32bppArgb);

			for (int y = 0; y < bitmap.Height; y++)
			{
				for (int x = 0; x < bitmap.Width; x++)
				{
					Color pixel = bitmap.GetPixel(x, y);
					result.SetPixel(x, y, Color.FromArgb(pixel.A * color.A / 255, color.R, color.G, color.B));
				}
			}

			return result;
		}
	}
}

namespace Infragistics.Win.Serialization
{
	public class Binder : SerializationBinder
	{
		public override Type BindToType(string assemblyName, string typeName)
		{
			Type type = Type.GetType(typeName + ", " + assemblyName, false);

			if (type != null)
				return type;

			string simpleName = new AssemblyName(assemblyName).Name;

			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (assembly.GetName().Name != simpleName)
					continue;

				type = assembly.GetType(typeName, false);

				if (type != null)
					return type;
			}

			return Type.GetType(typeName, false);
		}
	}
}
