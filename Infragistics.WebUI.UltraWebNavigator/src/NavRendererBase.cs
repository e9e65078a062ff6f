using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Web;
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
			return NamedClasses();
		}

		private string NamedClasses()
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

		/// <summary>The named classes, then a class per style of the list (style, suffix, …) that sets anything and names no class of its own.</summary>
		protected string StyleClasses(ArrayList styles)
		{
			StringBuilder css = new StringBuilder();
			for (int i = 0; i < styles.Count; i += 2)
			{
				Infragistics.WebUI.Shared.Style style = (Infragistics.WebUI.Shared.Style)styles[i];
				string rule = writeStyles(style, "", null);
				if (style.CssClass.Length == 0 && rule.Length > 0)
				{
					css.Append(".").Append(rp.Name).Append(styles[i + 1]).Append(" {").Append(rule).Append("}\r\n");
				}
			}
			string named = NamedClasses();
			return css.Length == 0 ? named : named + "<style type=\"text/css\">\r\n" + css + "</style>\r\n";
		}

		/// <summary>The style's class: its own CssClass, else the control's name and the suffix when it sets anything, else none.</summary>
		protected string Class(Infragistics.WebUI.Shared.Style style, string suffix)
		{
			if (style.CssClass.Length > 0)
			{
				return style.CssClass;
			}
			return writeStyles(style, "", null).Length > 0 ? rp.Name + suffix : null;
		}

		protected static string Join(params string[] classes)
		{
			string joined = "";
			foreach (string cssClass in classes)
			{
				if (cssClass != null && cssClass.Length > 0)
				{
					joined += (joined.Length > 0 ? " " : "") + cssClass;
				}
			}
			return joined;
		}

		/// <summary>The client-side events that name a handler, as members of a script object literal.</summary>
		protected static string Events(object clientSideEvents)
		{
			string events = "";
			foreach (PropertyDescriptor handler in TypeDescriptor.GetProperties(clientSideEvents))
			{
				string value = handler.PropertyType == typeof(string) ? (string)handler.GetValue(clientSideEvents) : null;
				if (value != null && value.Length > 0)
				{
					events += P(handler.Name, value);
				}
			}
			return events;
		}

		/// <summary>The attribute with its encoded value; empty when there is no value.</summary>
		protected static string Attribute(string name, string value)
		{
			return value != null && value.Length > 0 ? " " + name + "=\"" + HttpUtility.HtmlAttributeEncode(value) + "\"" : "";
		}

		/// <summary>A file name alone is taken from ImageDirectory.</summary>
		protected string ImageUrl(string image)
		{
			if (image.IndexOf('/') >= 0 || rp.ImageDirectory == null)
			{
				return image;
			}
			return rp.ImageDirectory.TrimEnd('/') + "/" + image;
		}

		/// <summary>One member of a script object literal.</summary>
		protected static string P(string name, object value)
		{
			string literal = value is bool ? ((bool)value ? "true" : "false") : value is int ? value.ToString() : "\"" + HttpUtility.JavaScriptStringEncode((string)value) + "\"";
			return name + ": " + literal + ", ";
		}
	}
}
