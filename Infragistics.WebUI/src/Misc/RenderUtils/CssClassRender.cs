#region Using Directives
using System.Web.UI.WebControls;
using System.Web.UI;
using Infragistics.WebUI.Shared;
using Style = Infragistics.WebUI.Shared.Style;
#endregion

namespace Infragistics.WebUI.Misc.RenderUtils
{
	/// <summary>
	/// Used only to turn a style into an attribute string for a class body; it never writes markup
	/// itself.
	/// </summary>
	internal class CssClassRender : Infragistics.WebUI.Shared.RendererBase
	{
		/// <summary>
		/// Doesn't actually do anything since we don't use this for output generation.
		/// </summary>
		/// <param name="writer"></param>
		public override void VisitObjects( HtmlTextWriter writer )
		{
			// Intentionally left blank.  
			// This renderer is only used for outputting attribute strings.
		}

		internal CssClassRender() : base()
		{
		}
		// needed to get around accessiblity issues, can't use control renderer method since it spits out a 'style' tag
		public string GetClassAttributesString(Style style, string newLine, WebControl control)
		{
			// Produces the declarations without a surrounding style element, so they can be placed
			// inside a class selector.
			return writeStyles(style, newLine, control);
		}
	}
}
