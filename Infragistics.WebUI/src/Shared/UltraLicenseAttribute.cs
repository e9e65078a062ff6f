/*
 * License attribute that names a component and reports one shared array of products it is licensed
 * with.
 */
using System;

namespace Infragistics.WebUI.Shared
{
	[AttributeUsage(AttributeTargets.Class)]
	internal sealed class UltraLicenseAttribute : UltraLicenseAttributeBase
	{
		private static UltraProductInfoBase[] products;

		internal UltraLicenseAttribute(string componentName) : base(componentName)
		{
		}

		public override UltraProductInfoBase[] LicensedWithProducts
		{
			get { return products; }
		}

		static UltraLicenseAttribute()
		{
			// Built once by the static constructor; every instance returns this same array.
			products = new UltraProductInfoBase[]
			{
				new UltraProductInfo("NetAdvantage 2006 Vol. 1", "Infragistics.NET.Advantage", "8415",
					new Guid("{2353EDA0-6995-4113-807F-9EB2D7E31649}"), true, ProductType.AspNet, 6, 1)
			};
		}
	}
}
