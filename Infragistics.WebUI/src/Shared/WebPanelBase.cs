using System.ComponentModel;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;
using Infragistics.WebUI.Util.Serialization;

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
	public abstract class WebPanelBase : WebControl, IProvideImageDirectoryResolution, ISupportPresetSerialization
	{
		internal const string DefaultImageDirectory = "/ig_common/images/";

		private XmlDocument filterDoc = null;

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
		/// The preset mask, read once from the embedded resource; null when there is none.
		/// </summary>
		XmlDocument ISupportPresetSerialization.FilterDocument
		{
			get
			{
				if ( this.filterDoc == null && this.PresetMaskResourcePath != null )
				{
					using ( Stream stream = typeof( WebPanelBase ).Assembly.GetManifestResourceStream( this.PresetMaskResourcePath ) )
					{
						if ( stream != null )
						{
							XmlDocument doc = new XmlDocument();
							doc.Load( stream );
							this.filterDoc = doc;
						}
					}
				}
				return this.filterDoc;
			}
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
