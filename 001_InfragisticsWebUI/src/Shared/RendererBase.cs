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
