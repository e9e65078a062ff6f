using System.Web.UI;

namespace Infragistics.WebUI.Shared.Util
{
	/// <summary>
	/// Resolves the URLs of the client files and registers the script includes with the page.
	/// </summary>
	public sealed class ClientScript
	{
		private const string CommonScriptKey = "IGCommonScript";

		private ClientScript()
		{
		}

		/// <summary>
		/// Registers the control's script once per page under key: url, or, when url is the
		/// default and a script directory is given, the file name in that directory.
		/// </summary>
		public static void ResolveAndRegisterClientScriptInclude( string defaultUrl, string directory, string url, string fileName, Control control, string key )
		{
			if ( url == defaultUrl && directory != null && directory.Length > 0 )
				url = ResolveImageDirectory( directory, control ) + fileName;
			else
				url = ResolveUrl( url, control );
			ClientScriptManager scripts = control.Page.ClientScript;
			if ( !scripts.IsClientScriptIncludeRegistered( typeof( ClientScript ), key ) )
				scripts.RegisterClientScriptInclude( typeof( ClientScript ), key, url );
		}

		/// <summary>
		/// Registers the common script once per page, whichever control comes first.
		/// </summary>
		public static void RegisterCommonScriptResource( Page page, string url )
		{
			ClientScriptManager scripts = page.ClientScript;
			if ( !scripts.IsClientScriptIncludeRegistered( typeof( ClientScript ), CommonScriptKey ) )
				scripts.RegisterClientScriptInclude( typeof( ClientScript ), CommonScriptKey, ResolveUrl( url, page ) );
		}

		/// <summary>
		/// The directory as a URL for the page, ending with '/'.
		/// </summary>
		public static string ResolveImageDirectory( string directory, Control control )
		{
			directory = ResolveUrl( directory, control );
			return directory.EndsWith( "/" ) ? directory : directory + "/";
		}

		/// <summary>
		/// An application-relative ("~/") or page-relative URL made usable from the page; rooted and
		/// absolute URLs stay as they are.
		/// </summary>
		public static string ResolveUrl( string url, Control control )
		{
			if ( url.Length == 0 || url[0] == '/' || url.IndexOf( ':' ) > 0 || control == null )
				return url;
			return control.ResolveUrl( url );
		}
	}
}
