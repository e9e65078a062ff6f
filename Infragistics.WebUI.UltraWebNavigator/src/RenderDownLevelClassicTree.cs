/*
 * Renders the tree for down-level browsers as one table with a row for each visible node in
 * depth-first order, each row padded by its level, and descends only into expanded nodes that have
 * children.
 */
using System.Web.UI;

namespace Infragistics.WebUI.UltraWebNavigator
{
	/// <summary>The down-level classic tree: a table with a row per shown node, indented per level.</summary>
	public class RenderDownLevelClassicTree : RenderDownLevelTree
	{
		public RenderDownLevelClassicTree(RenderProps rp) : base(rp)
		{
		}

		public override void VisitObjects(HtmlTextWriter writer)
		{
			w("<table id=\"T_" + rp.Name + "\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\"" + Attribute("class", rp.CssClass) + StyleAttribute(rp.Style) + ">");
			RenderNodes(rp.Nodes);
			wl("</table>");
		}

		protected override void RenderNodes(Nodes nodes)
		{
			foreach (Node node in nodes)
			{
				// Example: a node at Level 2 with Indentation 16 gets padding-left:32px, and each
				// deeper level adds another 16px.
				w("<tr><td style=\"padding-left:" + node.Level * rp.Indentation + "px\" nowrap=\"nowrap\">");
				RenderNode(node);
				wl("</td></tr>");
				if (node.Expanded && node.HasNodes)
				{
					RenderNodes(node.Nodes);
				}
			}
		}
	}
}
