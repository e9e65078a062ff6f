using System.Collections;
using System.Web;
using System.Web.UI;

namespace Infragistics.WebUI.UltraWebNavigator
{
	/// <summary>The up-level tree: every node, children hidden while collapsed, which ig_webtree.js expands, selects, checks, edits and drags in the browser.</summary>
	public class RenderDhtmlTree : RenderDownLevelTree
	{
		private Nodes onlyNodes;
		private string onlyParentId;
		private int onlyLevel;

		public RenderDhtmlTree(RenderProps rp) : base(rp)
		{
		}

		/// <summary>A renderer of the given children alone, as a smart callback returns them.</summary>
		internal RenderDhtmlTree(RenderProps rp, Nodes nodes, string parentId, int level) : base(rp)
		{
			onlyNodes = nodes;
			onlyParentId = parentId;
			onlyLevel = level;
		}

		public override void VisitObjects(HtmlTextWriter writer)
		{
			if (onlyNodes != null)
			{
				WriteNodes(onlyNodes, onlyParentId, onlyLevel);
				return;
			}
			w("<input type=\"hidden\" name=\"" + rp.UniqueID + "\" id=\"" + rp.Name + "_hidden\" value=\"\" />");
			string handlers = "";
			if (rp.Enabled)
			{
				handlers = " tabindex=\"0\"";
				foreach (string name in new string[] { "click", "dblclick", "mouseover", "mouseout", "keydown", "keyup", "scroll", "dragstart", "drag", "dragend", "dragenter", "dragover", "dragleave", "drop" })
				{
					handlers += " on" + name + "=\"igtree_event(event)\"";
				}
			}
			w("<div id=\"T_" + rp.Name + "\"" + Attribute("class", Join(rp.CssClass, rp.DefaultIslandClass, Class(rp.TreeProps.IslandStyle, "Island")))
				+ StyleAttribute(rp.Style) + handlers + ">");
			WriteNodes(rp.Nodes, rp.Name, 0);
			wl("</div>");
		}

		/// <summary>Writes the nodes of one level under the parent's id, as GetNodeFromId reads it, each with its children's block (igt="c").</summary>
		protected void WriteNodes(Nodes nodes, string parentId, int level)
		{
			TreeProps t = rp.TreeProps;
			// Under load on demand every node has a children's block, empty until the script loads it.
			bool onDemand = rp.LoadOnDemand != LoadOnDemand.NotSet;
			for (int i = 0; i < nodes.Count; i++)
			{
				Node node = nodes[i];
				string id = parentId + "_" + (i + 1);
				bool enabled = node.Enabled && rp.Enabled;
				w("<div id=\"" + id + "\"" + (enabled ? "" : " igd=\"1\"") + Attribute("igp", node.DataPath) + ">");
				if (rp.Expandable && rp.ExpandImagesVisible)
				{
					w("<img igt=\"x\" src=\"" + ImageUrl(node.Expanded ? rp.CollapseImage : rp.ExpandImage) + "\" alt=\"\"" + (node.HasNodes || onDemand ? "" : " style=\"visibility:hidden\"") + " />");
				}
				if (rp.CheckBoxes)
				{
					w("<input type=\"checkbox\"" + (node.Checked ? " checked=\"checked\"" : "") + (enabled ? "" : " disabled=\"disabled\"") + " />");
				}
				string image = NodeImage(node);
				if (image != null)
				{
					w("<img src=\"" + ImageUrl(image) + "\" alt=\"\" />");
				}
				Level levelProps = rp.Levels.Find(level);
				string cssClass = Join(rp.DefaultItemClass, Class(t.NodeStyle, "Node"),
					level == 0 ? Class(t.RootNodeStyle, "Root") : node.HasNodes ? Class(t.ParentNodeStyle, "Parent") : Class(t.LeafNodeStyle, "Leaf"),
					levelProps != null ? Class(levelProps.LevelStyle, "Level" + level) : null, node.CssClass,
					node == rp.SelectedNode ? SelectedClass : null, enabled ? null : Join(rp.DisabledClass, Class(t.DisabledStyle, "Disabled")));
				string attributes = " igt=\"t\"" + Attribute("class", cssClass) + StyleAttribute(node.Style)
					+ (t.AllowDrag && enabled ? " draggable=\"true\"" : "");
				string text = HttpUtility.HtmlEncode(node.Text);
				if (enabled && node.TargetUrl != null && node.TargetUrl.Length > 0)
				{
					w(UrlLink(node, attributes, text));
				}
				else
				{
					w("<span" + attributes + ">" + text + "</span>");
				}
				if (node.HasNodes || onDemand)
				{
					w("<div igt=\"c\" style=\"padding-left:" + rp.Indentation + "px" + (node.Expanded ? "" : ";display:none") + "\">");
					WriteNodes(node.Nodes, id, level + 1);
					w("</div>");
				}
				wl("</div>");
			}
		}

		/// <summary>The named classes, then a class per tree style that sets anything and names no class of its own.</summary>
		public override string RenderStyleClasses()
		{
			return StyleClasses(TreeStyles());
		}

		/// <summary>The tree's styles with their class suffixes, from general to particular, as the cascade takes them.</summary>
		private ArrayList TreeStyles()
		{
			TreeProps t = rp.TreeProps;
			ArrayList styles = new ArrayList { t.NodeStyle, "Node", t.RootNodeStyle, "Root", t.ParentNodeStyle, "Parent", t.LeafNodeStyle, "Leaf" };
			foreach (Level level in rp.Levels)
			{
				styles.Add(level.LevelStyle);
				styles.Add("Level" + level.LevelNumber);
			}
			styles.AddRange(new object[] { t.SelectedNodeStyle, "Selected", t.HoverNodeStyle, "Hover", t.DisabledStyle, "Disabled", t.IslandStyle, "Island", t.NodeEditStyle, "Edit" });
			return styles;
		}

		private string SelectedClass
		{
			get { return Join(rp.HiliteClass, Class(rp.TreeProps.SelectedNodeStyle, "Selected")); }
		}

		/// <summary>The init block: the settings, Fire flags and client event handlers that ig_webtree.js reads.</summary>
		public override string RenderSpecificJavaScript()
		{
			TreeProps t = rp.TreeProps;
			string fire = P("Expand", rp.FireNodeExpandedEvent) + P("Collapse", rp.FireNodeCollapsedEvent) + P("Clicked", rp.FireNodeClickedEvent)
				+ P("Selection", rp.FireNodeSelectionChangedEvent) + P("Checked", rp.FireNodeCheckedEvent) + P("Unchecked", rp.FireNodeCheckedEvent)
				+ P("Edit", rp.FireNodeChangedEvent) + P("Dropped", rp.FireNodeDroppedEvent) + P("DemandLoad", rp.FireDemandLoadEvent);
			return "<script type=\"text/javascript\">igtree_init(\"" + rp.Name + "\", {" + P("uniqueId", rp.UniqueID)
				+ P("expandImage", ImageUrl(rp.ExpandImage)) + P("collapseImage", ImageUrl(rp.CollapseImage))
				+ P("selectedClass", SelectedClass) + P("hoverClass", Join(rp.HoverClass, Class(t.HoverNodeStyle, "Hover")))
				+ P("editClass", Join(rp.NodeEditClass, Class(t.NodeEditStyle, "Edit")))
				+ P("selected", ClientId(rp.SelectedNode)) + P("scrollNode", ClientId(rp.scrollNode)) + P("singleBranchExpand", rp.SingleBranchExpand)
				+ P("selectable", rp.Selectable) + P("editable", rp.Editable) + P("checkBoxes", rp.CheckBoxes) + P("allowDrag", t.AllowDrag) + P("allowDrop", t.AllowDrop)
				+ P("loadOnDemand", (int)rp.LoadOnDemand) + P("loadOnDemandPrompt", rp.LoadOnDemandPrompt) + "fire: {" + fire + "}, events: {" + Events(rp.TreeClientSideEvents) + "}});</script>\r\n";
		}

		/// <summary>The node's element id: the tree's name, then its positions.</summary>
		private string ClientId(Node node)
		{
			return node == null ? "" : rp.Name + node.GetIdString().Substring(1);
		}

	}
}
