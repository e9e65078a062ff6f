using System;

namespace Infragistics.WebUI.UltraWebNavigator.Design
{
	/// <summary>Placeholder for the tree's style presets, which their own issue writes.</summary>
	internal partial class PresetMethods
	{
		internal static void ResetTreeStyles(RenderProps rp)
		{
			throw new NotImplementedException();
		}

		internal static void DoStandardTree(RenderProps rp)
		{
			throw new NotImplementedException();
		}

		internal static void DoClassicTree(RenderProps rp)
		{
			throw new NotImplementedException();
		}

		internal static void DoMSDNTree(RenderProps rp)
		{
			throw new NotImplementedException();
		}
	}
}
