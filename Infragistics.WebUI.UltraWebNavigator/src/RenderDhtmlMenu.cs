using System.Collections;
using System.Web.UI;

namespace Infragistics.WebUI.UltraWebNavigator
{
	/// <summary>The up-level menu: the top items (a bar, or a hidden island for a popup menu) and each sub-menu as a hidden island, which ig_webmenu.js opens, clicks and checks.</summary>
	public class RenderDhtmlMenu : RenderDownLevelMenu
	{
		public RenderDhtmlMenu(RenderProps rp) : base(rp)
		{
		}

		/// <summary>No loader and no arrays: the sub-menus are in the markup.</summary>
		public override string RenderGeneralJavaScript()
		{
			return "";
		}

		public override void VisitObjects(HtmlTextWriter writer)
		{
			wl("<input type=\"hidden\" name=\"" + rp.UniqueID + "\" id=\"" + rp.UniqueID + "\" value=\"\" />");
			bool popup = rp.ProjectProps.ComponentTarget == ComponentTarget.PopupMenu;
			bool horizontal = rp.ProjectProps.ComponentTarget == ComponentTarget.HorizontalMenu;
			w(popup ? "<div id=\"M_" + rp.Name + "\"" + IslandAttributes + "><table" : "<table id=\"M_" + rp.Name + "\"");
			w(" cellspacing=\"" + rp.ItemSpacingTop + "\" cellpadding=\"" + rp.ItemPaddingTop + "\" border=\"0\"" + Attribute("class", rp.CssClass)
				+ Attribute("style", writeStyles(rp.Style, "", rp.webMenu)) + ">" + (horizontal ? "<tr>" : "\r\n"));
			WriteItems(rp.Items, horizontal);
			wl((horizontal ? "</tr>" : "") + "</table>" + (popup ? "</div>" : ""));
			w("<div id=\"M_" + rp.Name + "_islands\">");
			WriteIslands(rp.Items);
			wl("</div>");
		}

		/// <summary>The island of each item's sub-menu, below the given level, hidden until the script opens it.</summary>
		private void WriteIslands(Items items)
		{
			foreach (Item item in items)
			{
				if (item.HasItems)
				{
					w("<div id=\"" + DomId(item) + "_s\"" + IslandAttributes + "><table cellspacing=\"" + rp.ItemSpacingSubMenus + "\" cellpadding=\"" + rp.ItemPaddingSubMenus
						+ "\" border=\"0\"" + (rp.MenuProps.borderCollapse ? " style=\"border-collapse:collapse\"" : "") + ">\r\n");
					WriteItems(item.Items, false);
					wl("</table></div>");
					WriteIslands(item.Items);
				}
			}
		}

		private string IslandAttributes
		{
			get { return Attribute("class", Join(rp.DefaultIslandClass, Class(rp.MenuProps.IslandStyle, "Island"))) + " style=\"position:absolute;display:none;z-index:1000\""; }
		}

		/// <summary>The items of one level as cells (igt="i", igd when disabled, igu and igf its URL and frame): check mark, image, text and sub-menu image.</summary>
		private void WriteItems(Items items, bool horizontal)
		{
			foreach (Item item in items)
			{
				w(horizontal ? "" : "<tr>");
				if (item.Separator)
				{
					w("<td" + Attribute("class", Join(rp.SeparatorClass, Class(rp.MenuProps.SeparatorStyle, "Separator"))) + ">" + (horizontal ? "|" : "<hr />") + "</td>");
				}
				else
				{
					bool enabled = item.Enabled && rp.Enabled;
					string url = item.TargetUrl != null && item.TargetUrl.Length > 0 ? item.TargetUrl : rp.TargetUrl;
					w("<td id=\"" + DomId(item) + "\" igt=\"i\" nowrap=\"nowrap\"" + (enabled ? "" : " igd=\"1\"") + Attribute("igu", url) + Attribute("igf", item.TargetFrame ?? rp.TargetFrame)
						+ (item.Level == 0 && rp.TopAlignment != Infragistics.WebUI.Misc.TextAlignment.Left ? Attribute("align", rp.TopAlignment.ToString().ToLower()) : "")
						+ Attribute("class", ItemClass(item, enabled)) + Attribute("style", writeStyles(item.Style, "", rp.webMenu)) + ">");
					if (HasCheck(item))
					{
						w("<span igt=\"k\" igc=\"" + (item.Checked ? 1 : 0) + "\">" + CheckMark(item.Checked) + "</span>");
					}
					w(Content(item) + (item.HasItems && !horizontal ? Image(rp.SubMenuImage ?? rp.ExpandImage) : "") + "</td>");
				}
				w(horizontal ? "" : "</tr>\r\n");
			}
		}

		/// <summary>The item's classes: the item style's, its kind's and its level's (with MergeStyles), its own, then disabled.</summary>
		private string ItemClass(Item item, bool enabled)
		{
			MenuProps m = rp.MenuProps;
			Level level = rp.Levels.Find(item.Level);
			string kind = item.Level == 0 ? (item.HasItems ? Class(m.TopLevelParentItemStyle, "TopParent") : Class(m.TopLevelLeafItemStyle, "TopLeaf"))
				: item.HasItems ? Class(m.ParentItemStyle, "Parent") : Class(m.LeafItemStyle, "Leaf");
			return Join(rp.DefaultItemClass, rp.MergeStyles ? Join(Class(m.ItemStyle, "Item"), kind, level != null ? Class(level.LevelStyle, "Level" + item.Level) : null) : null,
				item.CssClass, enabled ? null : Join(rp.DisabledClass, Class(m.DisabledStyle, "Disabled")));
		}

		/// <summary>The check mark: CheckedImage or UncheckedImage, else a ballot box.</summary>
		private string CheckMark(bool check)
		{
			string image = check ? rp.CheckedImage : rp.UncheckedImage;
			return image != null && image.Length > 0 ? Image(image) : check ? "&#9745;" : "&#9744;";
		}

		/// <summary>A class per menu style that sets anything and names no class of its own, from general to particular.</summary>
		public override string RenderStyleClasses()
		{
			MenuProps m = rp.MenuProps;
			ArrayList styles = new ArrayList { m.ItemStyle, "Item", m.TopLevelParentItemStyle, "TopParent", m.TopLevelLeafItemStyle, "TopLeaf", m.ParentItemStyle, "Parent", m.LeafItemStyle, "Leaf" };
			foreach (Level level in rp.Levels)
			{
				styles.Add(level.LevelStyle);
				styles.Add("Level" + level.LevelNumber);
			}
			styles.AddRange(new object[] { m.SeparatorStyle, "Separator", m.IslandStyle, "Island", m.TopSelectedStyle, "TopSelected", m.HoverItemStyle, "Hover", m.DisabledStyle, "Disabled" });
			return StyleClasses(styles);
		}

		/// <summary>The init block: the kind of menu, the hover and top-selected classes, the check marks, the settings, Fire flags and client event handlers that ig_webmenu.js reads.</summary>
		public override string RenderSpecificJavaScript()
		{
			MenuProps m = rp.MenuProps;
			return "<script type=\"text/javascript\">igmenu_init(\"" + rp.Name + "\", {" + P("uniqueId", rp.UniqueID) + P("target", (int)rp.ProjectProps.ComponentTarget)
				+ P("hoverClass", Join(rp.HoverClass, Class(m.HoverItemStyle, "Hover"))) + P("topSelectedClass", Join(m.topSelectedClass, Class(m.TopSelectedStyle, "TopSelected")))
				+ P("checkedMark", CheckMark(true)) + P("uncheckedMark", CheckMark(false)) + P("leftHand", m.leftHandDisplay) + P("delay", rp.ExpandEffects.Delay)
				+ "fire: {" + P("Click", rp.FireMenuItemClickedEvent) + P("Check", rp.FireMenuItemCheckedEvent) + "}, events: {" + Events(rp.MenuClientSideEvents) + "}});</script>\r\n";
		}
	}
}
