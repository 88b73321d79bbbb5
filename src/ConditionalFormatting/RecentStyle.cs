namespace Infragistics.Win.SupportDialogs.ConditionalFormatting
{
	/// <summary>
	/// The slots of the recently used styles, most recent first. The names are part of the names of the
	/// isolated storage files that keep the styles between dialogs.
	/// </summary>
	internal enum RecentStyle
	{
		/// <summary>The most recently used style.</summary>
		RecentStyle1 = 0,
		/// <summary>The 2nd most recently used style.</summary>
		RecentStyle2,
		/// <summary>The 3rd most recently used style.</summary>
		RecentStyle3,
		/// <summary>The 4th most recently used style.</summary>
		RecentStyle4,
		/// <summary>The 5th most recently used style.</summary>
		RecentStyle5,
		/// <summary>The 6th most recently used style.</summary>
		RecentStyle6,
	}
}
