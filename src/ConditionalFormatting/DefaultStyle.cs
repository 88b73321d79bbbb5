namespace Infragistics.Win.SupportDialogs.ConditionalFormatting
{
	/// <summary>
	/// The 24 built-in styles offered for a condition. The values are the indexes of the styles' colors
	/// in the palettes of the <see cref="StyleAppearancesManager"/>.
	/// </summary>
	internal enum DefaultStyle
	{
		/// <summary>The first built-in style.</summary>
		Style01 = 0,
		/// <summary>The 2nd built-in style.</summary>
		Style02,
		/// <summary>The 3rd built-in style.</summary>
		Style03,
		/// <summary>The 4th built-in style.</summary>
		Style04,
		/// <summary>The 5th built-in style.</summary>
		Style05,
		/// <summary>The 6th built-in style.</summary>
		Style06,
		/// <summary>The 7th built-in style.</summary>
		Style07,
		/// <summary>The 8th built-in style.</summary>
		Style08,
		/// <summary>The 9th built-in style.</summary>
		Style09,
		/// <summary>The 10th built-in style.</summary>
		Style10,
		/// <summary>The 11th built-in style.</summary>
		Style11,
		/// <summary>The 12th built-in style.</summary>
		Style12,
		/// <summary>The 13th built-in style.</summary>
		Style13,
		/// <summary>The 14th built-in style.</summary>
		Style14,
		/// <summary>The 15th built-in style.</summary>
		Style15,
		/// <summary>The 16th built-in style.</summary>
		Style16,
		/// <summary>The 17th built-in style.</summary>
		Style17,
		/// <summary>The 18th built-in style.</summary>
		Style18,
		/// <summary>The 19th built-in style.</summary>
		Style19,
		/// <summary>The 20th built-in style.</summary>
		Style20,
		/// <summary>The 21st built-in style.</summary>
		Style21,
		/// <summary>The 22nd built-in style.</summary>
		Style22,
		/// <summary>The 23rd built-in style.</summary>
		Style23,
		/// <summary>The 24th built-in style.</summary>
		Style24,
	}
}
