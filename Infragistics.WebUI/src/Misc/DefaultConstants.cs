using System.Web.UI.WebControls; 

namespace Infragistics.WebUI.Misc
{

    // Holds default constants for Miscellaneous controls. Most of these constants will mimic the 
    // properties of controls of the same type.
    internal class DefaultConstants
    {
        // Border
        internal const BorderStyle DefaultBorderStyle = BorderStyle.Groove;


        // WebGroupBox
        internal const int DefaultPadding = 5;
    }
}
