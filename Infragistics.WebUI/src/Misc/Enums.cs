/*
 * Enums for the panel's expand animation and for text alignment.
 */
namespace Infragistics.WebUI.Misc
{
	public enum ExpandEffect
	{
		None = 0,
		Slide = 1,
	}

	public enum TextAlignment
	{
		Left = 0,
		Center = 1,
		Right = 2,
	}
}
