using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Infragistics.WebUI.WebControls
{
	/// <summary>
	/// The markup that a control renders for the browser.
	/// </summary>
	public enum BrowserTarget
	{
		/// <summary>Chosen from the requesting browser.</summary>
		Auto,
		UpLevel,
		DownLevel,
	}

	/// <summary>
	/// A control that turns image names into URLs under its image directory.
	/// </summary>
	public interface IProvideImageDirectoryResolution
	{
		string ResolveImageUrl( string imageName );
	}

	/// <summary>
	/// The base class of the panel controls. Their markup holds their child controls.
	/// </summary>
	[ParseChildren(false), PersistChildren(true)]
	public abstract class WebPanelBase : WebControl, IProvideImageDirectoryResolution
	{
		internal const string DefaultImageDirectory = "/ig_common/images/";

		protected WebPanelBase()
		{
		}

		protected WebPanelBase( HtmlTextWriterTag tag ) : base( tag )
		{
		}

		/// <summary>
		/// True on a designer's surface.
		/// </summary>
		protected internal bool IsDesignMode
		{
			get { return this.Site != null && this.Site.DesignMode; }
		}

		[DefaultValue(BrowserTarget.Auto)]
		public virtual BrowserTarget BrowserTarget
		{
			get
			{
				object o = ViewState["BrowserTarget"];
				return o == null ? BrowserTarget.Auto : (BrowserTarget)o;
			}
			set { ViewState["BrowserTarget"] = value; }
		}

		/// <summary>
		/// The name of the embedded preset mask of the control.
		/// </summary>
		protected virtual string PresetMaskResourcePath
		{
			get { return null; }
		}

		/// <summary>
		/// A bare image name is looked for in the default image directory; a path is kept.
		/// </summary>
		string IProvideImageDirectoryResolution.ResolveImageUrl( string imageName )
		{
			if ( imageName.IndexOf( '/' ) < 0 )
				imageName = DefaultImageDirectory + imageName;
			return ResolveUrl( imageName );
		}
	}
}
