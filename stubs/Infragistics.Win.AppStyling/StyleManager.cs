// Stand-in for the vendor's application styling manager, written from the callers in src/. Not the vendor's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Infragistics.Win.AppStyling
{
	public static class StyleManager
	{
		private static readonly Dictionary<string, XmlDocument> libraries = new Dictionary<string, XmlDocument>();

		public static void Load(Stream stream, bool validate, string styleLibraryName)
		{
			if (stream == null)
				throw new ArgumentNullException("stream");

			XmlDocument document = new XmlDocument();
			document.Load(stream);

			if (validate && document.DocumentElement.Name != "styleLibrary")
				throw new InvalidDataException("The stream does not hold a style library.");

			StyleManager.libraries[styleLibraryName] = document;
		}

		public static bool IsLibraryLoaded(string styleLibraryName)
		{
			return StyleManager.libraries.ContainsKey(styleLibraryName);
		}
	}
}
