using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

using Infragistics.WebUI.Shared;
using Infragistics.WebUI.Design;
using System.Drawing.Design;

namespace Infragistics.WebUI.Misc
{
	/// Class that holds the client-side event names for the WebPanel
	public class WebPanelClientSideEvents : WebComponentBase
	{
		private const string ClientSideEventEditor = 
			"Infragistics.WebUI.Design.ClientSideEventEditor, " +
			"Infragistics.WebUI.Design.v6.1, Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";

		/// <summary>
		/// Does not track changes by default, so values set before tracking starts are not written
		/// to saved state.
		/// </summary>
		public WebPanelClientSideEvents() : this(false)
		{
		}

		public WebPanelClientSideEvents(bool trackViewState)
		{
			if (trackViewState)
				TrackViewState();
		}

        
        /// Event occurring before expanding or collapsing the panel
		[LocalizedDescription("LD_WebPanelClientSideEvents_P_ExpandedStateChanging")]
		[DefaultValue(typeof(string), null)]
		[NotifyParentProperty(true)]
		[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
		[ClientSideEventArgumentsAttribute("oWebPanel, oEvent")]
		public string ExpandedStateChanging
		{
			get
			{
				// An unset handler reads back as an empty string, never null, so callers can emit
				// it without a null check.
				object val = ViewState["Expanding"];
				if (val == null)
					return string.Empty;
				else
					return (string)val;
			}
			set
			{
				// Shares the "Expanding" key with the post-back settings class. Keys are per
				// instance, but the two key names are kept the same across both classes.
				ViewState["Expanding"] = value;
			}
		}
        
        /// Event occurring after expanding or collapsing the panel
		[DefaultValue(typeof(string), null)]
		[NotifyParentProperty(true)]
		[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
		[LocalizedDescription("LD_WebPanelClientSideEvents_P_ExpandedStateChanged")]
		[ClientSideEventArgumentsAttribute("oWebPanel, oEvent")]
		public string ExpandedStateChanged
		{
			get
			{
				object val = ViewState["Expanded"];
				if (val == null)
					return string.Empty;
				else
					return (string)val;
			}
			set
			{
				// Stored under "Expanded", which differs from the property name. Renaming the key
				// would drop handlers already saved under the old name.
				ViewState["Expanded"] = value;
			}
		}
        
        /// Determines whether the properties in this object have been set
        /// Returns true if any properties of this object have been set.
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public bool ShouldSerialize( )
		{
			// True once any key has been written, even if the value written equals the default, so
			// assigning the default still marks this object as set.
			return (ViewState != null && ViewState.Count > 0);
		}

		/// Override of ToString method.
		public override string ToString( )
		{
			// Returns an empty string when nothing is set, and a marker text otherwise, never the
			// handler values themselves.
			if (!ShouldSerialize())
				return string.Empty;
		
			return SR.GetString("LS_HasData");
		}
	}
}
