// Stand-in for the vendor's licensing types, written from the callers in src/. Not the vendor's code.
// The provider refuses every request: there is no key, no switch and no way around it.
using System;
using System.ComponentModel;

namespace Infragistics.Shared
{
	public class UltraLicense : License
	{
		private readonly string licenseKey;

		public UltraLicense(string licenseKey)
		{
			this.licenseKey = licenseKey;
		}

		public override string LicenseKey
		{
			get { return this.licenseKey; }
		}

		public override void Dispose()
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public sealed class UltraLicenseAttribute : Attribute
	{
		private readonly string productName;

		public UltraLicenseAttribute(string productName)
		{
			this.productName = productName;
		}

		public string ProductName
		{
			get { return this.productName; }
		}
	}

	public interface IUltraLicensedComponent
	{
		UltraLicense License { get; }
	}

	public class UltraLicenseProvider : LicenseProvider
	{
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
