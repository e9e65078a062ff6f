using System.ComponentModel;
using System.Web.UI;
using Infragistics.WebUI.Shared;

namespace Infragistics.WebUI.WebControls
{
	/// <summary>
	/// An image button with one image for the expanded state and one for the collapsed state.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class TwoStateImageButton : WebComponentBase
	{
		private IProvideImageDirectoryResolution owner;

		public TwoStateImageButton( IProvideImageDirectoryResolution owner, bool isTrackingViewState )
		{
			this.owner = owner;
			if ( isTrackingViewState )
				TrackViewState();
		}

		/// <summary>
		/// The image shown while expanded; empty for the control's default.
		/// </summary>
		[NotifyParentProperty(true), DefaultValue("")]
		public string ExpandedImageUrl
		{
			get
			{
				object o = ViewState["ExpandedImageUrl"];
				return o == null ? string.Empty : (string)o;
			}
			set { ViewState["ExpandedImageUrl"] = value; }
		}

		/// <summary>
		/// The image shown while collapsed; empty for the control's default.
		/// </summary>
		[NotifyParentProperty(true), DefaultValue("")]
		public string CollapsedImageUrl
		{
			get
			{
				object o = ViewState["CollapsedImageUrl"];
				return o == null ? string.Empty : (string)o;
			}
			set { ViewState["CollapsedImageUrl"] = value; }
		}

		/// <summary>
		/// The URL of an image, resolved by the owning control when it can.
		/// </summary>
		internal string ResolveImageUrl( string imageName )
		{
			return this.owner == null ? imageName : this.owner.ResolveImageUrl( imageName );
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public bool ShouldSerialize()
		{
			return ViewState.Count > 0;
		}

		public override string ToString()
		{
			return ShouldSerialize() ? SR.GetString( "LS_HasData" ) : string.Empty;
		}
	}
}
