namespace Infragistics.WebUI.UltraWebNavigator
{
	/// <summary>Placeholder for the DHTML tree (its own issue replaces it): until then it writes the hierarchical down-level markup.</summary>
	public class RenderDhtmlTree : RenderDownLevelTree
	{
		public RenderDhtmlTree(RenderProps rp) : base(rp)
		{
		}
	}
}
