using System.Text;
using System.Web.UI;
using Infragistics.WebUI.Shared;

namespace Infragistics.WebUI.UltraWebNavigator
{
	/// <summary>The base of the tree's and the menu's renderers.</summary>
	public abstract class NavRendererBase : RendererBase
	{
		protected RenderProps rp;

		protected NavRendererBase(RenderProps rp)
		{
			this.rp = rp;
		}

		/// <summary>The script that every instance on the page shares.</summary>
		public virtual string RenderGeneralJavaScript()
		{
			return "";
		}

		/// <summary>The style block with the named classes of rp.styles.</summary>
		public virtual string RenderStyleClasses()
		{
			if (rp.styles.Count == 0)
			{
				return "";
			}
			StringBuilder css = new StringBuilder("<style type=\"text/css\">\r\n");
			foreach (Style style in rp.styles)
			{
				css.Append(".").Append(style.CssClass).Append(" {").Append(writeStyles(style, "", null)).Append("}\r\n");
			}
			return css.Append("</style>\r\n").ToString();
		}

		/// <summary>The script of this instance.</summary>
		public virtual string RenderSpecificJavaScript()
		{
			return "";
		}
	}
}
