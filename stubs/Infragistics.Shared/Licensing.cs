// Stand-in for the vendor's licensing types, written from the callers in src/. Not the vendor's code.
// The provider refuses every request: there is no key, no switch and no way around it.
using System;
using System.ComponentModel;

namespace Infragistics.Shared
{
	/// <summary>
	/// A licence granted to a component.
	/// </summary>
	public class UltraLicense : License
	{
		private readonly string licenseKey;

		/// <summary>
		/// Creates a licence with the given key.
		/// </summary>
		public UltraLicense(string licenseKey)
		{
			this.licenseKey = licenseKey;
		}

		/// <summary>
		/// The key of the licence.
		/// </summary>
		public override string LicenseKey
		{
			get { return this.licenseKey; }
		}

		/// <summary>
		/// Releases the licence.
		/// </summary>
		public override void Dispose()
		{
		}
	}

	/// <summary>
	/// Names the product a licensed component belongs to.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public sealed class UltraLicenseAttribute : Attribute
	{
		private readonly string productName;

		/// <summary>
		/// Creates the attribute for the given product.
		/// </summary>
		public UltraLicenseAttribute(string productName)
		{
			this.productName = productName;
		}

		/// <summary>
		/// The product name.
		/// </summary>
		public string ProductName
		{
			get { return this.productName; }
		}
	}

	/// <summary>
	/// A component that holds a licence.
	/// </summary>
	public interface IUltraLicensedComponent
	{
		/// <summary>
		/// The licence the component was granted.
		/// </summary>
		UltraLicense License { get; }
	}

	/// <summary>
	/// The licence provider of the licensed components. The stand-in grants no licence at all:
	/// <see cref="LicenseManager.Validate(Type, object)"/> with it always throws a <see cref="LicenseException"/>.
	/// </summary>
	public class UltraLicenseProvider : LicenseProvider
	{
		/// <summary>
		/// Refuses the licence.
		/// </summary>
		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			if (allowExceptions)
			{
				throw new LicenseException(type, instance,
					string.Format("No valid licence was found for {0}. This build contains no licence key.", type != null ? type.Name : "the component"));
			}

			return null;
		}
	}
}
