// Stand-in for the licensing, which is not part of this code and can't be had.
// UltraLicenseProvider always refuses: LicenseManager.Validate then throws a LicenseException,
// so every control's licence check stays in force. Only the members that the code uses are here.
using System;
using System.ComponentModel;

namespace Infragistics.WebUI.Shared
{
	/// <summary>
	/// The kinds of product that a licence attribute names.
	/// </summary>
	public enum ProductType
	{
		AspNet,
		WebUI,
	}

	/// <summary>
	/// A licence granted to a control. The stand-in never grants one.
	/// </summary>
	public abstract class UltraLicense : License
	{
	}

	/// <summary>
	/// A control that holds the licence it was granted.
	/// </summary>
	public interface IUltraLicensedComponent
	{
		UltraLicense License { get; }
	}

	/// <summary>
	/// Describes a product that a control is licensed with.
	/// </summary>
	public abstract class UltraProductInfoBase
	{
	}

	/// <summary>
	/// A product that a control is licensed with.
	/// </summary>
	public class UltraProductInfo : UltraProductInfoBase
	{
		public UltraProductInfo( string name, string productKey, string productCode, Guid productId, bool isSuite, ProductType productType, int majorVersion, int minorVersion )
		{
		}
	}

	/// <summary>
	/// Names the component that a licence is checked for and the products it is licensed with.
	/// </summary>
	public abstract class UltraLicenseAttributeBase : Attribute
	{
		protected UltraLicenseAttributeBase( string componentName )
		{
		}

		public abstract UltraProductInfoBase[] LicensedWithProducts { get; }
	}

	/// <summary>
	/// The licence provider of the controls. The stand-in always refuses.
	/// </summary>
	public class UltraLicenseProvider : LicenseProvider
	{
		public override License GetLicense( LicenseContext context, Type type, object instance, bool allowExceptions )
		{
			if ( allowExceptions )
				throw new LicenseException( type, instance, "No licence can be granted: the licensing is not part of this code." );
			return null;
		}
	}
}
