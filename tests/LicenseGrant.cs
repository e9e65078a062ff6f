using System;
using System.ComponentModel;
using System.Reflection;

namespace Tests
{
	/// <summary>
	/// Test-only: puts a granting licence provider for the control types into LicenseManager's
	/// provider cache, so that tests begin behind the licence check. Nothing outside tests/ does this.
	/// </summary>
	internal static class LicenseGrant
	{
		private class GrantingProvider : LicenseProvider
		{
			public override License GetLicense( LicenseContext context, Type type, object instance, bool allowExceptions )
			{
				return new TestLicense();
			}
		}

		private class TestLicense : License
		{
			public override string LicenseKey { get { return "test"; } }
			public override void Dispose() { }
		}

		public static void For( params Type[] types )
		{
			MethodInfo cache = typeof( LicenseManager ).GetMethod( "CacheProvider", BindingFlags.NonPublic | BindingFlags.Static );
			foreach ( Type type in types )
				cache.Invoke( null, new object[] { type, new GrantingProvider() } );
		}
	}
}
