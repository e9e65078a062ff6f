/*
 * Static style presets for the navigator's tree and menu, each writing straight into a
 * RenderProps. The Reset methods reset the node or item styles and put the defaults back. The Do
 * methods set only the properties they name, so anything else keeps its earlier value unless a
 * reset ran first. Every menu preset goes through Look with its own layout kind, colours and font.
 */
using System.Drawing;
using System.Web.UI.WebControls;

namespace Infragistics.WebUI.UltraWebNavigator.Design
{
	/// <summary>The tree's and the menu's style presets that SetStylePresets applies.</summary>
	internal class PresetMethods
	{
		/// <summary>Clears the node styles and puts back the default images and indentation.</summary>
		internal static void ResetTreeStyles(RenderProps rp)
		{
			// Resets every style that NodeStyles returns, so no earlier preset's font or colour
			// carries over.
			foreach (Infragistics.WebUI.Shared.Style style in rp.TreeProps.NodeStyles())
			{
				style.Reset();
			}
			rp.ExpandImage = UltraWebTree.TreeExpandImage;
			rp.CollapseImage = UltraWebTree.TreeCollapseImage;
			rp.LeafNodeImageUrl = null;
			rp.ParentNodeImageUrl = null;
			rp.RootNodeImageUrl = null;
			rp.ExpandImagesVisible = true;
			// 20 pixels, the same indentation that DoStandardTree sets.
			rp.Indentation = 20;
		}

		/// <summary>A plain look: Verdana nodes, a light hover and a navy selection.</summary>
		internal static void DoStandardTree(RenderProps rp)
		{
			// Only these styles and the indentation change; the expand images stay as they were.
			rp.TreeProps.NodeStyle.Font.Name = "Verdana";
			rp.TreeProps.NodeStyle.Font.Size = FontUnit.Point(8);
			rp.TreeProps.HoverNodeStyle.BackColor = Color.LightSteelBlue;
			rp.TreeProps.SelectedNodeStyle.BackColor = Color.Navy;
			rp.TreeProps.SelectedNodeStyle.ForeColor = Color.White;
			rp.Indentation = 20;
		}

		/// <summary>The classic explorer look: plus and minus boxes, bold roots, a dark blue selection.</summary>
		internal static void DoClassicTree(RenderProps rp)
		{
			// Sets the tree's default expand and collapse images itself, as the reset does, so
			// this look does not depend on a reset running first.
			rp.ExpandImage = UltraWebTree.TreeExpandImage;
			rp.CollapseImage = UltraWebTree.TreeCollapseImage;
			rp.TreeProps.NodeStyle.Font.Name = "Tahoma";
			rp.TreeProps.NodeStyle.Font.Size = FontUnit.Point(8);
			rp.TreeProps.RootNodeStyle.Font.Bold = true;
			rp.TreeProps.SelectedNodeStyle.BackColor = Color.DarkBlue;
			rp.TreeProps.SelectedNodeStyle.ForeColor = Color.White;
			// Narrower than the standard look's 20.
			rp.Indentation = 16;
		}

		/// <summary>The help-library look: underlined hover links, a grey selection box, no expand images.</summary>
		internal static void DoMSDNTree(RenderProps rp)
		{
			// Hides the expand images; of these methods, only ResetTreeStyles turns them back on.
			rp.ExpandImagesVisible = false;
			rp.TreeProps.NodeStyle.Font.Name = "Verdana";
			rp.TreeProps.NodeStyle.Font.Size = FontUnit.Point(8);
			rp.TreeProps.NodeStyle.ForeColor = Color.Black;
			rp.TreeProps.HoverNodeStyle.ForeColor = Color.Blue;
			rp.TreeProps.HoverNodeStyle.Font.Underline = true;
			rp.TreeProps.SelectedNodeStyle.BackColor = Color.Gainsboro;
			rp.TreeProps.SelectedNodeStyle.BorderStyle = BorderStyle.Solid;
			rp.TreeProps.SelectedNodeStyle.BorderWidth = Unit.Pixel(1);
			rp.TreeProps.SelectedNodeStyle.BorderColor = Color.Gray;
			rp.Indentation = 12;
		}

		/// <summary>Clears the menu's item styles and its look.</summary>
		internal static void ResetMenuStyles(RenderProps rp)
		{
			MenuProps m = rp.MenuProps;
			// Resets all ten styles that ItemStyles lists.
			foreach (Infragistics.WebUI.Shared.Style style in m.ItemStyles())
			{
				style.Reset();
			}
			m.WebMenuStyle = WebMenuStyle.WebStandard;
		}

		internal static void DoWebStandardMenu(RenderProps rp)
		{
			// Arguments in order: layout kind, item back and fore colours, hover back and fore
			// colours, border colour, font name.
			Look(rp, WebMenuStyle.WebStandard, "#FFFFFF", "#000000", "#316AC5", "#FFFFFF", "#808080", "Arial");
		}

		internal static void DoJetBlackMenu(RenderProps rp)
		{
			Look(rp, WebMenuStyle.WebStandard, "#000000", "#FFFFFF", "#404040", "#FFFFFF", "#404040", "Arial");
		}

		internal static void DoOffice2003Silver(RenderProps rp)
		{
			Look(rp, WebMenuStyle.XPClient, "#EEEEF4", "#000000", "#FFEEC2", "#000000", "#7C7C94", "Tahoma");
		}

		internal static void DoOffice2003Blue(RenderProps rp)
		{
			Look(rp, WebMenuStyle.XPClient, "#C3DAF9", "#000000", "#FFEEC2", "#000000", "#002D96", "Tahoma");
		}

		internal static void DoOffice2003Olive(RenderProps rp)
		{
			Look(rp, WebMenuStyle.XPClient, "#F4F7DE", "#000000", "#FFEEC2", "#000000", "#758D5E", "Tahoma");
		}

		internal static void DoWinClientMenu(RenderProps rp)
		{
			Look(rp, WebMenuStyle.WebStandard, "#D4D0C8", "#000000", "#0A246A", "#FFFFFF", "#808080", "Tahoma");
		}

		internal static void DoXPClientMenuSilver(RenderProps rp)
		{
			Look(rp, WebMenuStyle.XPClient, "#FFFFFF", "#000000", "#B6BDD2", "#000000", "#ACA899", "Tahoma");
		}

		internal static void DoXPClientMenuBlue(RenderProps rp)
		{
			Look(rp, WebMenuStyle.XPClient, "#FFFFFF", "#000000", "#C1D2EE", "#000000", "#316AC5", "Tahoma");
		}

		internal static void DoXPClientMenuOlive(RenderProps rp)
		{
			Look(rp, WebMenuStyle.XPClient, "#FFFFFF", "#000000", "#C2D1A7", "#000000", "#8CA062", "Tahoma");
		}

		internal static void DoMSDNMenu(RenderProps rp)
		{
			Look(rp, WebMenuStyle.MSDN, "#F1F1F1", "#000000", "#FFEEC2", "#000000", "#999999", "Verdana");
		}

		/// <summary>Items in the colours and font, a hover and selected colour, and islands and separators in the border colour.</summary>
		private static void Look(RenderProps rp, WebMenuStyle kind, string back, string fore, string hoverBack, string hoverFore, string border, string font)
		{
			MenuProps m = rp.MenuProps;
			m.WebMenuStyle = kind;
			// Colours arrive as HTML colour strings and are parsed by ColorTranslator.FromHtml.
			m.ItemStyle.BackColor = ColorTranslator.FromHtml(back);
			m.ItemStyle.ForeColor = ColorTranslator.FromHtml(fore);
			m.ItemStyle.Font.Name = font;
			// Every menu preset uses 8-point item text.
			m.ItemStyle.Font.Size = FontUnit.Point(8);
			m.HoverItemStyle.BackColor = ColorTranslator.FromHtml(hoverBack);
			m.HoverItemStyle.ForeColor = ColorTranslator.FromHtml(hoverFore);
			// Copied after the hover colours are set, so the selected top item looks like a
			// hovered item.
			m.TopSelectedStyle.CopyFrom(m.HoverItemStyle);
			// Islands share the item background.
			m.IslandStyle.BackColor = m.ItemStyle.BackColor;
			m.IslandStyle.BorderColor = ColorTranslator.FromHtml(border);
			m.IslandStyle.BorderStyle = BorderStyle.Solid;
			m.IslandStyle.BorderWidth = Unit.Pixel(1);
			// Read back from the island border just set, so separators take the border colour.
			m.SeparatorStyle.ForeColor = m.IslandStyle.BorderColor;
			// Disabled items are grey in every menu preset.
			m.DisabledStyle.ForeColor = Color.Gray;
		}
	}
}
