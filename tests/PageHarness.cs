using System;
using System.Collections.Specialized;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace Tests
{
	/// <summary>
	/// Runs a page through its whole life cycle, as the host does: a first request, then
	/// postbacks that carry the rendered view state and the posted fields.
	/// </summary>
	internal class TestPage : Page
	{
		private readonly Action<TestPage> build;

		static TestPage()
		{
			// The test process stands in for the host's application domain: an application at "/".
			AppDomain.CurrentDomain.SetData( ".appVPath", "/" );
			AppDomain.CurrentDomain.SetData( ".appPath", AppDomain.CurrentDomain.BaseDirectory );
			AppDomain.CurrentDomain.SetData( ".appId", "tests" );
		}

		public TestPage( Action<TestPage> build )
		{
			this.build = build;
			this.ID = "page";
		}

		public HtmlForm Form1 { get; private set; }

		protected override void OnInit( EventArgs e )
		{
			this.Form1 = new HtmlForm();
			this.Form1.ID = "form1";
			this.Controls.Add( this.Form1 );
			this.build( this );
			base.OnInit( e );
		}

		/// <summary>
		/// Processes a request; with post data, a postback. Returns the rendered page.
		/// </summary>
		/// <remarks>
		/// The post data goes in the query string, so that the page's own DeterminePostBackMode
		/// takes the request for a postback and loads the view state.
		/// </remarks>
		public string Run( NameValueCollection post = null )
		{
			string query = "";
			if ( post != null )
				foreach ( string name in post.AllKeys )
					query += ( query.Length > 0 ? "&" : "" ) + HttpUtility.UrlEncode( name ) + "=" + HttpUtility.UrlEncode( post[name] );
			StringWriter output = new StringWriter();
			HttpContext context = new HttpContext( new HttpRequest( "Default.aspx", "http://localhost/Default.aspx", query ), new HttpResponse( output ) );
			HttpContext.Current = context;
			try
			{
				this.ProcessRequest( context );
			}
			finally
			{
				HttpContext.Current = null;
			}
			return output.ToString();
		}

		/// <summary>
		/// The fields that a browser posts back from the rendered page: the hidden ones, plus the given ones.
		/// </summary>
		public static NameValueCollection PostBackOf( string html, params string[] nameValuePairs )
		{
			NameValueCollection post = new NameValueCollection();
			foreach ( Match m in Regex.Matches( html, "<input type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\"" ) )
				post[m.Groups[1].Value] = HttpUtility.HtmlDecode( m.Groups[2].Value );
			for ( int i = 0; i + 1 < nameValuePairs.Length; i += 2 )
				post[nameValuePairs[i]] = nameValuePairs[i + 1];
			return post;
		}
	}
}
