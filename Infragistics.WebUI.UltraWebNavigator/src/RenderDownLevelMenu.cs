using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI;

namespace Infragistics.WebUI.UltraWebNavigator
{
	/// <summary>The down-level menu: the top items as plain links, the sub-menus as arrays in HM_Arrays.js that HM_Loader.js opens.</summary>
	public class RenderDownLevelMenu : NavRendererBase
	{
		public RenderDownLevelMenu(RenderProps rp) : base(rp)
		{
		}

		/// <summary>Writes this menu's arrays into HM_Arrays.js, keeping other menus' lines, and links it and the loader.</summary>
		public override string RenderGeneralJavaScript()
		{
			string prefix = "HM_Arrays[\"" + rp.Name + "M_";
			List<string> lines = new List<string>();
			lock (typeof(RenderDownLevelMenu))
			{
				if (File.Exists(rp.MenuProps.javaArraysFileName))
				{
					foreach (string line in File.ReadAllLines(rp.MenuProps.javaArraysFileName))
					{
						if (line.Length > 0 && !line.StartsWith(prefix))
						{
							lines.Add(line);
						}
					}
				}
				if (lines.Count == 0)
				{
					lines.Add("var HM_Arrays = {};");
				}
				foreach (Item item in rp.webMenu)
				{
					if (item.HasItems)
					{
						lines.Add(Arrays(item));
					}
				}
				File.WriteAllLines(rp.MenuProps.javaArraysFileName, lines.ToArray());
			}
			string script = rp.MenuProps.JavaScriptFileName;
			return "<script type=\"text/javascript\" src=\"" + VirtualPathUtility.ToAbsolute("~/HM_Arrays.js") + "?" + DateTime.Now.Ticks + "\"></script>\r\n"
				+ "<script type=\"text/javascript\" src=\"" + script.Substring(0, script.LastIndexOf('/') + 1) + "HM_Loader.js\"></script>\r\n";
		}

		/// <summary>The line that gives the item's sub-menu: per item its id, markup, link, target frame, whether it opens a sub-menu, check mark and its link, style and class.</summary>
		private string Arrays(Item parent)
		{
			StringBuilder js = new StringBuilder("HM_Arrays[\"" + DomId(parent) + "\"] = [");
			foreach (Item item in parent.Items)
			{
				js.Append(item.Index > 0 ? ", [" : "[").Append(Js(DomId(item))).Append(",");
				if (item.Separator)
				{
					js.Append("null]");
					continue;
				}
				Infragistics.WebUI.Shared.Style style = ItemStyle(item);
				js.Append(Js(Content(item) + (item.HasItems ? Image(rp.SubMenuImage ?? rp.ExpandImage) : ""))).Append(",")
					.Append(Js(Href(item))).Append(",").Append(Js(item.TargetFrame ?? rp.TargetFrame)).Append(",").Append(item.HasItems ? 1 : 0).Append(",")
					.Append(Js(HasCheck(item) ? Mark(item) : "")).Append(",").Append(Js(HasCheck(item) ? CheckHref(item) : "")).Append(",")
					.Append(Js(writeStyles(style, "", rp.webMenu))).Append(",").Append(Js(item.CssClass ?? style.CssClass)).Append("]");
			}
			return js.Append("];").ToString();
		}

		public override void VisitObjects(HtmlTextWriter writer)
		{
			bool horizontal = rp.ProjectProps.ComponentTarget == ComponentTarget.HorizontalMenu;
			w("<table id=\"M_" + rp.Name + "\" cellspacing=\"" + rp.ItemSpacingTop + "\" cellpadding=\"" + rp.ItemPaddingTop + "\" border=\"0\""
				+ Attribute("class", rp.CssClass) + Attribute("style", writeStyles(rp.Style, "", rp.webMenu)) + ">" + (horizontal ? "<tr>" : "\r\n"));
			foreach (Item item in rp.Items)
			{
				w((horizontal ? "" : "<tr>") + "<td nowrap=\"nowrap\">");
				if (item.Separator)
				{
					w(horizontal ? "|" : "<hr />");
				}
				else
				{
					if (HasCheck(item))
					{
						w("<a id=\"" + DomId(item) + "c\" href=\"" + HttpUtility.HtmlAttributeEncode(CheckHref(item)) + "\">" + Mark(item) + "</a> ");
					}
					Infragistics.WebUI.Shared.Style style = ItemStyle(item);
					string href = Href(item);
					string frame = item.TargetFrame ?? rp.TargetFrame;
					w("<a id=\"" + DomId(item) + "\"" + (href.Length > 0 ? " href=\"" + HttpUtility.HtmlAttributeEncode(href) + "\"" + Attribute("target", frame) : "")
						+ Attribute("class", item.CssClass ?? style.CssClass) + Attribute("style", writeStyles(style, "", rp.webMenu))
						+ (item.HasItems && horizontal ? " data-hm=\"below\"" : "") + ">" + Content(item) + "</a>");
				}
				wl("</td>" + (horizontal ? "" : "</tr>"));
			}
			wl((horizontal ? "</tr>" : "") + "</table>");
			wl("<input type=\"hidden\" name=\"" + rp.UniqueID + "\" id=\"" + rp.UniqueID + "\" value=\"\" />");
		}

		/// <summary>The item's id in the page: the menu's name, then the id that GetItemFromId resolves.</summary>
		protected string DomId(Item item)
		{
			return rp.Name + item.GetIdString();
		}

		/// <summary>The item's image and text.</summary>
		protected string Content(Item item)
		{
			string image = item.ImageUrl;
			if (image == null || image.Length == 0)
			{
				image = item.Level == 0 ? rp.RootNodeImageUrl : item.HasItems ? rp.ParentNodeImageUrl : rp.LeafNodeImageUrl;
			}
			return (image != null && image.Length > 0 ? Image(image) : "") + HttpUtility.HtmlEncode(item.Text);
		}

		protected string Image(string image)
		{
			return "<img src=\"" + ImageUrl(image) + "\" alt=\"\" border=\"0\" />";
		}

		/// <summary>Where the item leads: its URL, the menu's, a postback of its click when that is handled, or nowhere.</summary>
		private string Href(Item item)
		{
			if (!item.Enabled || !rp.Enabled)
			{
				return "";
			}
			string url = item.TargetUrl;
			if (url == null || url.Length == 0)
			{
				url = rp.TargetUrl;
			}
			if (url != null && url.Length > 0)
			{
				return url;
			}
			return rp.FireMenuItemClickedEvent ? PostBack(item.GetIdString() + ":MenuClick") : "";
		}

		protected bool HasCheck(Item item)
		{
			return (item.CheckBox || rp.CheckBoxes) && item.Enabled && rp.Enabled;
		}

		private static string Mark(Item item)
		{
			return item.Checked ? "[x]" : "[ ]";
		}

		/// <summary>A check posts back when that is handled; otherwise the loader records it in the hidden field for the next postback.</summary>
		private string CheckHref(Item item)
		{
			if (rp.FireMenuItemCheckedEvent)
			{
				return PostBack(item.GetIdString() + (item.Checked ? ":Uncheck" : ":Check"));
			}
			return "javascript:HM_Check('" + rp.UniqueID + "','" + item.GetIdString() + "','" + DomId(item) + "c')";
		}

		private string PostBack(string argument)
		{
			return rp.webMenu.Page.ClientScript.GetPostBackClientHyperlink(rp.webMenu, argument);
		}

		/// <summary>The item's style: the item style, its kind's, its level's, its own, then disabled; only its own without MergeStyles.</summary>
		private Infragistics.WebUI.Shared.Style ItemStyle(Item item)
		{
			Infragistics.WebUI.Shared.Style style = new Infragistics.WebUI.Shared.Style();
			if (rp.MergeStyles)
			{
				MenuProps m = rp.MenuProps;
				style.CopyFrom(m.ItemStyle);
				style.CopyFrom(item.Level == 0 ? (item.HasItems ? m.TopLevelParentItemStyle : m.TopLevelLeafItemStyle) : item.HasItems ? m.ParentItemStyle : m.LeafItemStyle);
				Level level = rp.Levels.Find(item.Level);
				if (level != null)
				{
					style.CopyFrom(level.LevelStyle);
				}
			}
			style.CopyFrom(item.Style);
			if (!item.Enabled)
			{
				style.CopyFrom(rp.MenuProps.DisabledStyle);
			}
			return style;
		}

		private static string Js(string value)
		{
			return HttpUtility.JavaScriptStringEncode(value ?? "", true);
		}
	}

}
