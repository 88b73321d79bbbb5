using System;
using System.ComponentModel;

namespace Infragistics.Shared
{
	/// <summary>
	/// A description whose text is read from the library's string resources under the given key.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	internal sealed class LocalizedDescriptionAttribute : DescriptionAttribute
	{
		#region Private Members

		private readonly string resourceKey;
		private bool loaded;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Creates the attribute for the resource key.
		/// </summary>
		public LocalizedDescriptionAttribute(string resourceKey) : base(resourceKey)
		{
			this.resourceKey = resourceKey;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The resource key.
		/// </summary>
		public string ResourceKey
		{
			get { return this.resourceKey; }
		}

		/// <summary>
		/// The localized description.
		/// </summary>
		public override string Description
		{
			get
			{
				if (!this.loaded)
				{
					this.loaded = true;
					this.DescriptionValue = SR.GetString(this.resourceKey);
				}

				return base.Description;
			}
		}

		#endregion // Properties
	}

	/// <summary>
	/// A category whose name is read from the library's string resources under the given key.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	internal sealed class LocalizedCategoryAttribute : CategoryAttribute
	{
		/// <summary>
		/// Creates the attribute for the resource key.
		/// </summary>
		public LocalizedCategoryAttribute(string resourceKey) : base(resourceKey)
		{
		}

		/// <summary>
		/// The localized category name.
		/// </summary>
		protected override string GetLocalizedString(string value)
		{
			return SR.GetString(value);
		}
	}
}
