/*
 * Compile-time defaults for the panel: auto-postback on for both expanded-state events, the
 * expansion indicator image names, and the Slide expand effect.
 */
using System.Resources;
using System.Web.UI.WebControls;


namespace Infragistics.WebUI.Misc
{
	/// <summary>
	/// Class that has the defaults for the WebPanel
	/// </summary>
	public class WebPanelDefaultConstants
	{
        internal const bool AutoPostBack_ExpandedStateChanged		= true;
        internal const bool AutoPostBack_ExpandedStateChanging		= true;


		internal const string ExpansionIndicator_Image_Down			= "igpnl_dwn.gif"; 
		internal const string ExpansionIndicator_Image_Up			= "igpnl_up.gif";
		/// <summary>
		/// The same two images named as embedded resources in the assembly.
		/// </summary>
		internal const string RES_ExpansionIndicator_Image_Down		= "Infragistics.WebUI.Misc.WebPanel.img.igpnl_dwn.gif"; 
		internal const string RES_ExpansionIndicator_Image_Up		= "Infragistics.WebUI.Misc.WebPanel.img.igpnl_up.gif";

		internal const ExpandEffect ExpandEffectDefault = ExpandEffect.Slide;
	}
}
