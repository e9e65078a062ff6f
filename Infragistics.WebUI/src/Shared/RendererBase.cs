using System.Drawing;
using System.Globalization;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Infragistics.WebUI.Shared
{
	/// <summary>
	/// The base class of the render engines.
	/// </summary>
	public abstract class RendererBase
	{
		protected RendererBase()
		{
		}

		/// <summary>
		/// Writes the markup of the object.
		/// </summary>
		public abstract void VisitObjects( HtmlTextWriter writer );

		private HtmlTextWriter writer;
		private int level;

		/// <summary>
		/// Keeps the writer for w, wl, iw and iwl, then writes the markup of the object.
		/// </summary>
		public void Render( HtmlTextWriter writer )
		{
			this.writer = writer;
			VisitObjects( writer );
		}

		protected void w( string text )
		{
			this.writer.Write( text );
		}

		protected void wl()
		{
			this.writer.WriteLine();
		}

		protected void wl( string text )
		{
			this.writer.WriteLine( text );
		}

		/// <summary>
		/// Writes the text after one tab per indent level.
		/// </summary>
		protected void iw( string text )
		{
			this.writer.Write( new string( '\t', this.level ) );
			this.writer.Write( text );
		}

		protected void iwl( string text )
		{
			iw( text );
			this.writer.WriteLine();
		}

		protected void indent()
		{
			this.level++;
		}

		protected void outdent()
		{
			if ( this.level > 0 )
				this.level--;
		}

		/// <summary>
		/// Appends the style's border declarations, the values it leaves unset taken from defaults
		/// when given, then the per-side BorderDetails. A hidden border (style None or width 0) is
		/// written only with writeHidden. True when anything was written.
		/// </summary>
		protected bool WriteBorder( StringBuilder str, Style style, Style defaults, bool writeHidden )
		{
			BorderStyle borderStyle = style.BorderStyle;
			Unit width = style.BorderWidth;
			Color color = style.BorderColor;
			if ( defaults != null )
			{
				if ( borderStyle == BorderStyle.NotSet ) borderStyle = defaults.BorderStyle;
				if ( width.IsEmpty ) width = defaults.BorderWidth;
				if ( color.IsEmpty ) color = defaults.BorderColor;
			}
			if ( !writeHidden && ( borderStyle == BorderStyle.None || !width.IsEmpty && width.Value == 0 ) )
				return false;
			int length = str.Length;
			AppendBorder( str, "border", borderStyle, color, width );
			BorderDetails details = style.BorderDetails;
			AppendBorder( str, "border-top", details.StyleTop, details.ColorTop, details.WidthTop );
			AppendBorder( str, "border-right", details.StyleRight, details.ColorRight, details.WidthRight );
			AppendBorder( str, "border-bottom", details.StyleBottom, details.ColorBottom, details.WidthBottom );
			AppendBorder( str, "border-left", details.StyleLeft, details.ColorLeft, details.WidthLeft );
			return str.Length > length;
		}

		private static void AppendBorder( StringBuilder str, string name, BorderStyle style, Color color, Unit width )
		{
			if ( style != BorderStyle.NotSet )
				str.Append( name ).Append( "-style:" ).Append( style.ToString().ToLowerInvariant() ).Append( ';' );
			if ( !width.IsEmpty )
				str.Append( name ).Append( "-width:" ).Append( width.ToString( CultureInfo.InvariantCulture ) ).Append( ';' );
			if ( !color.IsEmpty )
				str.Append( name ).Append( "-color:" ).Append( ColorTranslator.ToHtml( color ) ).Append( ';' );
		}

		/// <summary>
		/// Appends the font declarations that the font sets.
		/// </summary>
		protected void WriteFont( StringBuilder str, FontInfo font )
		{
			if ( font.Names.Length > 0 )
				str.Append( "font-family:" ).Append( string.Join( ",", font.Names ) ).Append( ';' );
			if ( !font.Size.IsEmpty )
				str.Append( "font-size:" ).Append( font.Size.ToString( CultureInfo.InvariantCulture ) ).Append( ';' );
			if ( font.Bold )
				str.Append( "font-weight:bold;" );
			if ( font.Italic )
				str.Append( "font-style:italic;" );
			if ( font.Underline || font.Overline || font.Strikeout )
			{
				str.Append( "text-decoration:" );
				if ( font.Underline ) str.Append( "underline " );
				if ( font.Overline ) str.Append( "overline " );
				if ( font.Strikeout ) str.Append( "line-through " );
				str.Length--;
				str.Append( ';' );
			}
		}

		/// <summary>
		/// The style's CSS declarations, each followed by newLine.
		/// </summary>
		protected string writeStyles( Style style, string newLine, WebControl control )
		{
			StringBuilder css = new StringBuilder();
			CssStyleCollection attributes = style.GetStyleAttributes( control );
			foreach ( string name in attributes.Keys )
				css.Append( name ).Append( ':' ).Append( attributes[name] ).Append( ';' ).Append( newLine );
			return css.ToString();
		}
	}
}
