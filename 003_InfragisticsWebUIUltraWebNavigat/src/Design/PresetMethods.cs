using System.Drawing;
using System.Web.UI.WebControls;

namespace Infragistics.WebUI.UltraWebNavigator.Design
{
	/// <summary>The tree's style presets that SetStylePresets applies.</summary>
	internal class PresetMethods
	{
		/// <summary>Clears the node styles and puts back the default images and indentation.</summary>
		internal static void ResetTreeStyles(RenderProps rp)
		{
			TreeProps props = rp.TreeProps;
			foreach (Infragistics.WebUI.Shared.Style style in new[] { props.NodeEditStyle, props.DisabledStyle, props.IslandStyle, props.NodeStyle,
				props.RootNodeStyle, props.ParentNodeStyle, props.LeafNodeStyle, props.HoverNodeStyle, props.SelectedNodeStyle })
			{
				style.Reset();
			}
			rp.ExpandImage = UltraWebTree.TreeExpandImage;
			rp.CollapseImage = UltraWebTree.TreeCollapseImage;
			rp.LeafNodeImageUrl = null;
			rp.ParentNodeImageUrl = null;
			rp.RootNodeImageUrl = null;
			rp.ExpandImagesVisible = true;
			rp.Indentation = 20;
		}

		/// <summary>A plain look: Verdana nodes, a light hover and a navy selection.</summary>
		internal static void DoStandardTree(RenderProps rp)
		{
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
			rp.ExpandImage = UltraWebTree.TreeExpandImage;
			rp.CollapseImage = UltraWebTree.TreeCollapseImage;
			rp.TreeProps.NodeStyle.Font.Name = "Tahoma";
			rp.TreeProps.NodeStyle.Font.Size = FontUnit.Point(8);
			rp.TreeProps.RootNodeStyle.Font.Bold = true;
			rp.TreeProps.SelectedNodeStyle.BackColor = Color.DarkBlue;
			rp.TreeProps.SelectedNodeStyle.ForeColor = Color.White;
			rp.Indentation = 16;
		}

		/// <summary>The help-library look: underlined hover links, a grey selection box, no expand images.</summary>
		internal static void DoMSDNTree(RenderProps rp)
		{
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
	}
}
