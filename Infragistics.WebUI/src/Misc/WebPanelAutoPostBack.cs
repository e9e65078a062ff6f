using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

using Infragistics.WebUI.Shared;

namespace Infragistics.WebUI.Misc
{
	/// AutoPostBack options for ExpandedStateChanging and ExpandedStateChanged events in WebPanel.
	public class WebPanelAutoPostBack : WebComponentBase
	{
        
        /// Constructor for the WebPanelAutoPostBack object
		public WebPanelAutoPostBack() : this(false)
		{
		}
        
        /// Constructor for the WebPanelAutoPostBack object with an option to enable ViewState tracking for the properties in this object
		public WebPanelAutoPostBack(bool trackViewState)
		{
			// Without tracking, values assigned now are treated as initial values and are not
			// saved with the page state.
			if (trackViewState)
				TrackViewState();
		}
        
        /// Enabling partial rendering the WebPanel when expanding or collapsing. If set will postback before or after expanding or collapsing the panel.
		[LocalizedDescription("LD_WebPanelAutoPostBack_P_ExpandedStateChanging")]
		[DefaultValue(true)]
		[NotifyParentProperty(true)]
		public bool ExpandedStateChanging
		{
			get
			{
				object val = ViewState["Expanding"];
				// A missing entry means true, which matches DefaultValue(true). Changing one
				// without the other breaks designer defaults.
				if (val == null)
					return true;
				else
					return (bool)val;
			}
			set
			{
				// Storing true explicitly still counts as set for ShouldSerialize, even though it
				// equals the default.
				ViewState["Expanding"] = value;
			}
		}
        
        /// Enabling partial rendering the WebPanel when expanding or collapsing. If set will postback before or after expanding or collapsing the panel.
		[DefaultValue(true)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_WebPanelAutoPostBack_P_ExpandedStateChanged")]
		public bool ExpandedStateChanged
		{
			get
			{
				object val = ViewState["Expanded"];
				if (val == null)
					return true;
				else
					return (bool)val;
			}
			set
			{
				ViewState["Expanded"] = value;
			}
		}
        
        /// Determines whether the properties in this object have been set
        /// Returns true if any properties of this object have been set.
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public bool ShouldSerialize( )
		{
			// Any stored key counts, including values equal to the default.
			return (base.ViewState != null && base.ViewState.Count > 0);
		}

		/// Override of ToString method.
		public override string ToString( )
		{
			if (!ShouldSerialize())
				return string.Empty;
		
			return SR.GetString("LS_HasData");
		}
	}
}
