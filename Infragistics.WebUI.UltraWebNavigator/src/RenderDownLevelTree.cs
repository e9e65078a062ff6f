using System.Web;
using System.Web.UI;

namespace Infragistics.WebUI.UltraWebNavigator
{
	/// <summary>The down-level hierarchical tree: nested blocks, indented per level, whose expand, collapse, click and check post back.</summary>
	public class RenderDownLevelTree : NavRendererBase
	{
		public RenderDownLevelTree(RenderProps rp) : base(rp)
		{
		}

		public override void VisitObjects(HtmlTextWriter writer)
		{
			w("<div id=\"T_" + rp.Name + "\"" + Attribute("class", rp.CssClass) + StyleAttribute(rp.Style) + ">");
			RenderNodes(rp.Nodes);
			wl("</div>");
		}

		/// <summary>Writes the nodes of one level, each followed by its children when expanded.</summary>
		protected virtual void RenderNodes(Nodes nodes)
		{
			foreach (Node node in nodes)
			{
				w("<div style=\"padding-left:" + (node.Level == 0 ? 0 : rp.Indentation) + "px\">");
				w("<div>");
				RenderNode(node);
				w("</div>");
				if (node.Expanded && node.HasNodes)
				{
					RenderNodes(node.Nodes);
				}
				wl("</div>");
			}
		}

		/// <summary>Writes the node's expand link, check box, image and text.</summary>
		protected void RenderNode(Node node)
		{
			if (node.HasNodes && rp.Expandable && rp.ExpandImagesVisible)
			{
				string action = node.Expanded ? "Collapse" : "Expand";
				string image = node.Expanded ? rp.CollapseImage : rp.ExpandImage;
				w("<a href=\"" + PostBackLink(node, action) + "\"><img src=\"" + ImageUrl(image) + "\" alt=\"" + (node.Expanded ? "-" : "+") + "\" border=\"0\" /></a>");
			}
			if (rp.CheckBoxes)
			{
				w("<input type=\"checkbox\"" + (node.Checked ? " checked=\"checked\"" : "") + (node.Enabled ? "" : " disabled=\"disabled\"")
					+ " onclick=\"" + PostBackLink(node, node.Checked ? "Unchecked" : "Checked") + "\" />");
			}
			string nodeImage = NodeImage(node);
			if (nodeImage != null)
			{
				w("<img src=\"" + ImageUrl(nodeImage) + "\" alt=\"\" border=\"0\" />");
			}
			Infragistics.WebUI.Shared.Style style = NodeStyle(node);
			string cssClass = node.CssClass != null ? node.CssClass : style.CssClass;
			string attributes = Attribute("class", cssClass != null && cssClass.Length > 0 ? cssClass : rp.DefaultItemClass)
				+ StyleAttribute(style);
			string text = HttpUtility.HtmlEncode(node.Text);
			if (!node.Enabled || !rp.Enabled)
			{
				w("<span" + attributes + ">" + text + "</span>");
			}
			else if (node.TargetUrl != null && node.TargetUrl.Length > 0)
			{
				w(UrlLink(node, attributes, text));
			}
			else
			{
				w("<a href=\"" + PostBackLink(node, "Clicked") + "\"" + attributes + ">" + text + "</a>");
			}
		}

		/// <summary>A link to the node's TargetUrl, in its TargetFrame or else the tree's.</summary>
		protected string UrlLink(Node node, string attributes, string text)
		{
			return "<a href=\"" + HttpUtility.HtmlAttributeEncode(node.TargetUrl) + "\"" + Attribute("target", node.TargetFrame ?? rp.TargetFrame) + attributes + ">" + text + "</a>";
		}

		/// <summary>The script URL that posts back "nodeId:action" as RaisePostBackEvent reads it.</summary>
		protected string PostBackLink(Node node, string action)
		{
			return rp.webTree.Page.ClientScript.GetPostBackClientHyperlink(rp.webTree, node.GetIdString() + ":" + action);
		}

		/// <summary>The node's style: the tree's node styles from general to particular, the node's own, then selected or disabled.</summary>
		protected Infragistics.WebUI.Shared.Style NodeStyle(Node node)
		{
			Infragistics.WebUI.Shared.Style style = new Infragistics.WebUI.Shared.Style();
			style.CopyFrom(rp.TreeProps.NodeStyle);
			style.CopyFrom(node.Level == 0 ? rp.TreeProps.RootNodeStyle : node.HasNodes ? rp.TreeProps.ParentNodeStyle : rp.TreeProps.LeafNodeStyle);
			Level level = rp.Levels.Find(node.Level);
			if (level != null)
			{
				style.CopyFrom(level.LevelStyle);
			}
			style.CopyFrom(node.Style);
			if (node == rp.SelectedNode)
			{
				style.CopyFrom(rp.TreeProps.SelectedNodeStyle);
			}
			if (!node.Enabled)
			{
				style.CopyFrom(rp.TreeProps.DisabledStyle);
			}
			return style;
		}

		/// <summary>The node's image: its own, the selected one, then the tree's for its kind; null for none.</summary>
		protected string NodeImage(Node node)
		{
			string image = node == rp.SelectedNode ? First(node.SelectedImageUrl, rp.TreeProps.DefaultSelectedImage) : null;
			return First(image, node.ImageUrl, node.Level == 0 ? rp.RootNodeImageUrl : null, node.HasNodes ? rp.ParentNodeImageUrl : rp.LeafNodeImageUrl, rp.DefaultImage);
		}

		private static string First(params string[] values)
		{
			foreach (string value in values)
			{
				if (value != null && value.Length > 0)
				{
					return value;
				}
			}
			return null;
		}

		/// <summary>The style attribute with the style's declarations; empty when it has none.</summary>
		protected string StyleAttribute(Infragistics.WebUI.Shared.Style style)
		{
			string css = writeStyles(style, "", rp.webTree);
			return css.Length > 0 ? " style=\"" + css + "\"" : "";
		}
	}
}
