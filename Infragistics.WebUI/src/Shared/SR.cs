/*
 * Builds, once and on first use, one loader holding a ResourceManager for each non-empty base name
 * in a semicolon-separated list, all read from this assembly. Every public GetString overload
 * passes to the culture-and-arguments form, which asks the managers in list order and formats the
 * result.
 */
using System;
using System.Resources;
using System.Threading;
using System.Reflection;

namespace Infragistics.WebUI.Shared
{
	/// <summary>
	/// A helper class to create a SR whose resources are built per assembly instead of built
	/// from all the assemblies. This obviously makes Intellisense easier since it doesn't
	/// have to enumerate thousands of constants.
	/// </summary>
	internal sealed class SR
	{
		private ResourceManager[] resources = null;

		static SR loader = null;

		// Semicolon-separated list of the resource base names.
		private const string AssemblySRs = "Infragistics.WebUI.Misc.Strings";

		private SR()
		{
            string[] resourceNames = AssemblySRs.Split(';');

			// Only non-empty names are counted, so the array has no empty slots: "A;;B" splits
			// into three parts but gives two managers.
			int resourceCount = 0;
			foreach (string s in resourceNames)
			{
				if (null != s && 0 < s.Length)
					resourceCount += 1;
			}

			resources = new ResourceManager[ resourceCount ];

			Assembly assembly = typeof(SR).Assembly;

			{
				int index = 0;
				foreach (string fileName in resourceNames)
				{
					if (null != fileName && 0 < fileName.Length)
						this.resources[index++] = new ResourceManager(fileName, assembly);
				}
			}
		}
	
		private static SR GetLoader()
		{
			// The null check is repeated inside the lock on typeof(SR), so two threads arriving
			// together build only one loader.
			if (null == loader)
			{
				Type type = typeof(SR);
				Monitor.Enter(type);

				try
				{
					if (null == loader)
					{
						loader = new SR();
					}
				}
				finally
				{
					Monitor.Exit(type);
				}
			}
		
			return loader;
		}


		public static string GetString(string name)
		{
			return GetString(null, name);
		}


		public static string GetString(string name, params object[] args)
		{
			return GetString(null, name, args);
		}


		public static string GetString(System.Globalization.CultureInfo culture, string name)
		{
			return GetString(culture, name, null);
		}


		public static string GetString(System.Globalization.CultureInfo culture, string name, params object[] args)
        {
            SR sys = GetLoader();

            if (sys == null)
                return string.Empty;

            // A name that no manager has yields an empty string rather than null.
            string res = sys.GetString(name, culture);

            if (res == null)
                res = string.Empty;

            // Without arguments, or for text of two characters or fewer, nothing is formatted; a
            // format error keeps the unformatted text.
            if ( args != null && args.Length > 0 && res.Length > 2 )
            {
				try
				{
					res = string.Format( null, res, args );
				}
				catch
				{}
			}

			return res;
		}

		/// <summary>
		/// The first manager that has the name wins; a null culture means the current UI culture.
		/// </summary>
		private string GetString(string name, System.Globalization.CultureInfo culture)
		{
			foreach (ResourceManager resourceManager in this.resources)
			{
				string s = resourceManager.GetString(name, culture);
				if (null != s)
					return s;
			}

			return null;
		}
	}
}
