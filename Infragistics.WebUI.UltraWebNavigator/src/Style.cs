using Microsoft.Win32;
using System.Drawing.Design;
using System.ComponentModel.Design;
using Infragistics.WebUI.Shared;



namespace Infragistics.WebUI.UltraWebNavigator
{
    /// <summary>
    /// Tree-specific style, which adds only the display text on top of the shared style.
    /// </summary>
    public class Style : Infragistics.WebUI.Shared.Style
    {
        public Style()
        {


        }

        /// <summary>
        /// The property grid shows the CSS class name for this style. It is empty when no class is
        /// set.
        /// </summary>
        public override string ToString()
        {
            return base.CssClass;
        }
    }
}
