using System.Drawing.Design;

namespace Infragistics.WebUI.UltraWebGrid.Design
{
	/// <summary>The property grid's editor of a band's columns.</summary>
	public class ColumnsEditor : UITypeEditor
	{
	}

	/// <summary>The property grid's editor of the grid's bands.</summary>
	public class BandsEditor : UITypeEditor
	{
	}
}
