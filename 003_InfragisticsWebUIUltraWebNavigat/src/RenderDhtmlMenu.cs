namespace Infragistics.WebUI.UltraWebNavigator
{
	/// <summary>Placeholder for the DHTML menu (its own issue replaces it): until then it writes the down-level menu.</summary>
	public class RenderDhtmlMenu : RenderDownLevelMenu
	{
		public RenderDhtmlMenu(RenderProps rp) : base(rp)
		{
		}
	}
}
