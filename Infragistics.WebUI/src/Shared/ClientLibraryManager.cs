using System;
using System.Collections;
using System.IO;
using System.Web.UI;

namespace Infragistics.WebUI.Shared
{
	/// <summary>
	/// Registers the client scripts that the controls carry as embedded resources.
	/// </summary>
	internal class ClientLibraryManager
	{
		private static Hashtable scripts = Hashtable.Synchronized( new Hashtable() );

		/// <summary>
		/// Registers the named embedded script of the type's assembly as a script block, once per page.
		/// </summary>
		public static void RegisterClientScriptBlock( Page page, Type type, string resourceName )
		{
			if ( page == null || page.ClientScript.IsClientScriptBlockRegistered( type, resourceName ) )
				return;

			string script = (string)scripts[resourceName];
			if ( script == null )
			{
				Stream stream = type.Assembly.GetManifestResourceStream( resourceName );
				if ( stream == null )
					throw new ArgumentException( resourceName, "resourceName" );
				using ( StreamReader reader = new StreamReader( stream ) )
					script = reader.ReadToEnd();
				scripts[resourceName] = script;
			}
			page.ClientScript.RegisterClientScriptBlock( type, resourceName, script, true );
		}
	}
}
