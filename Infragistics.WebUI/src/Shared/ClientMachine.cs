using System;
using System.Web;
using System.Web.UI;

namespace Infragistics.Shared
{
	/// <summary>
	/// What the controls need to know of the requesting browser, read from the user agent of the request.
	/// </summary>
	public class ClientMachine
	{
		private bool isReady;
		private bool isIE;
		private bool isNetscape;
		private bool isMac;
		private bool isXP;
		private bool isOpera;
		private bool isSafari;
		private bool isMozilla5;
		private int majorVersion;

		public ClientMachine()
		{
		}

		public ClientMachine( Control control )
		{
			FillValues( control );
		}

		/// <summary>
		/// Reads the browser of the current request. Without a request nothing is known and
		/// IsReady stays false.
		/// </summary>
		public void FillValues( Control control )
		{
			HttpContext context = HttpContext.Current;
			if ( context == null )
				return;
			string agent = context.Request.UserAgent;
			if ( agent == null )
				agent = string.Empty;

			this.isOpera = agent.IndexOf( "Opera" ) >= 0 || agent.IndexOf( "OPR/" ) >= 0;
			this.isIE = !this.isOpera && ( agent.IndexOf( "MSIE" ) >= 0 || agent.IndexOf( "Trident/" ) >= 0 );
			// Mozilla-family browsers (Gecko and WebKit) take the Netscape branches.
			this.isNetscape = !this.isOpera && !this.isIE && agent.StartsWith( "Mozilla/" );
			this.isSafari = agent.IndexOf( "Safari" ) >= 0 && agent.IndexOf( "Chrome" ) < 0 && agent.IndexOf( "Chromium" ) < 0;
			this.isMac = agent.IndexOf( "Mac" ) >= 0 && agent.IndexOf( "iPhone" ) < 0 && agent.IndexOf( "iPad" ) < 0;
			this.isXP = agent.IndexOf( "Windows NT 5.1" ) >= 0;
			this.isMozilla5 = agent.StartsWith( "Mozilla/5" );
			this.majorVersion = AgentVersion( agent );
			this.isReady = true;
		}

		// The first number after the browser's name token, e.g. "MSIE 6.0" gives 6.
		private int AgentVersion( string agent )
		{
			string[] tokens = this.isIE ? new string[] { "MSIE ", "rv:" } :
				this.isOpera ? new string[] { "Version/", "OPR/", "Opera/", "Opera " } :
				new string[] { "Firefox/", "Chrome/", "Version/", "Mozilla/" };
			foreach ( string token in tokens )
			{
				int start = agent.IndexOf( token );
				if ( start < 0 )
					continue;
				start += token.Length;
				int end = start;
				while ( end < agent.Length && char.IsDigit( agent[end] ) )
					end++;
				if ( end > start )
					return int.Parse( agent.Substring( start, end - start ) );
			}
			return 0;
		}

		/// <summary>
		/// True once the browser data has been read.
		/// </summary>
		public bool IsReady { get { return this.isReady; } }

		public bool IsIE { get { return this.isIE; } }

		public bool IsNetscape { get { return this.isNetscape; } }

		public bool IsMac { get { return this.isMac; } }

		/// <summary>
		/// Windows XP.
		/// </summary>
		public bool IsXP { get { return this.isXP; } }

		public bool IsOpera { get { return this.isOpera; } }

		public bool IsSafari { get { return this.isSafari; } }

		public int MajorVersion { get { return this.majorVersion; } }

		/// <summary>
		/// A browser with a DOM and script: IE 5 or later, Opera 7 or later, a Mozilla/5 browser.
		/// </summary>
		public bool IsUpLevel
		{
			get
			{
				return this.isIE && this.majorVersion >= 5 || this.isOpera && this.majorVersion >= 7
					|| this.isNetscape && this.isMozilla5;
			}
		}
	}
}
