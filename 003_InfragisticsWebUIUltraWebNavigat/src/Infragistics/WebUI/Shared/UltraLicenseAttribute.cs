using System;

namespace Infragistics.WebUI.Shared
{
	/// <summary>
	/// Summary description for UltraLicense.
	/// </summary>
	[
		AttributeUsage( AttributeTargets.Class )
	]
	internal sealed class UltraLicenseAttribute : UltraLicenseAttributeBase
	{
		internal UltraLicenseAttribute( string componentName ) : base( componentName )
		{
		}

		/// <summary>
		/// Product list that this license attribute accepts. The same static array is returned on
		/// every call, so changes made by a caller affect all later callers.
		/// </summary>
		private static UltraProductInfoBase[] products = new UltraProductInfoBase[]
			{
				new UltraProductInfo(
					 "NetAdvantage 2006 Vol. 1",
					 "Infragistics.NET.Advantage",
					 "8415",
					 new Guid( "2353EDA0-6995-4113-807F-9EB2D7E31649" ),
					 true,
					 ProductType.WebUI,
					 6,		// Major Version
					 1		// Minor Version
					)
			};

		/// <summary>
		/// The array itself is returned, not a copy.
		/// </summary>
		public override UltraProductInfoBase[] LicensedWithProducts { get { return products; } }
	}
}
