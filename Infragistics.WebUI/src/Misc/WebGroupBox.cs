/*
 * Server control that draws a titled box around its child content. A renderer is picked from
 * BrowserTarget and built on first use: the down-level one uses a table layout and the up-level
 * one uses a fieldset with a legend. During pre-render the renderer first adjusts its default
 * styles and then registers the CSS. At render time it writes the markup and calls back into this
 * control for the begin tag, the contents and the end tag. Text and TitleAlignment live in view
 * state and are read by both renderers.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.WebUI.Misc.RenderUtils;

using Infragistics.WebUI.Shared;
using Infragistics.WebUI.WebControls;
using Style = Infragistics.WebUI.Shared.Style;
#endregion //Using directives

namespace Infragistics.WebUI.Misc
{
	#region Design Time Attributes

	[ UltraLicense( "WebGroupBox" ) ]
	[ LicenseProvider( typeof( UltraLicenseProvider ) ) ]
	[ ToolboxBitmap( typeof( WebGroupBox ), "WebGroupBox.WebGroupBox.bmp" ) ]
	[ DefaultProperty("Text"),
    DefaultEvent("Init"),
	Designer( "Infragistics.WebUI.Misc.Design.PanelDesigner, Infragistics.WebUI.Misc.v6.1.Design, Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb" )]
	[ Infragistics.WebUI.Design.IntellisenseTargetNamespace( "http://schemas.vendor.example/ASPNET/WebControls/WebMisc" ) ]
	#endregion //Design Time Attributes
	public class WebGroupBox : WebPanelBase, IUltraLicensedComponent
	{
		#region Constants
		/// <summary>
		/// Shared class names used for CSS written once per page. The up-level renderer also adds
		/// the border name to the outer element's class.
		/// </summary>
		internal const String DefaultClassName = "iggrpbxctl";
		internal const String DefaultClassName_Borders = "iggrpbxbrdr";
		#endregion //Constants

		#region Member Variables

		private UltraLicense license;
		private Style controlStyle;		// stores the output style of the control
		private Infragistics.WebUI.Misc.MiscRenderBase renderer = null;
		#endregion //Member variables

		#region Constructor
		public WebGroupBox()
		{
			// LicenseManager.Validate throws a LicenseException when no valid license is found, so
			// construction fails in that case.
			this.license = LicenseManager.Validate( typeof( WebGroupBox ), this ) as UltraLicense;
		}
		#endregion // Constructor

		#region Private Properties
		UltraLicense IUltraLicensedComponent.License
		{
			get{return this.license;}
		}
		#endregion // Private Properties

		#region Protected Methods

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
		}

		protected override System.Web.UI.WebControls.Style CreateControlStyle()
		{
			if ( controlStyle == null )
			{
				// Returns the library's own Style subclass, which the renderers rely on when they
				// cast ControlStyle to that type. The new style tracks view state only when the
				// control is already tracking it.
				controlStyle = new Style(((IStateManager)ViewState).IsTrackingViewState);
			}
			return controlStyle;
		}

		#endregion //Protected Methods


		#region Public Properties

		/// <summary>
		/// Gets or sets the text to display in the groupbox
		/// </summary>
		[
		LocalizedDescription( "LD_WebGroupBox_P_Text" ),
		LocalizedCategory("LC_Appearance")
		]
		public String Text
		{
			get
			{
				String textToReturn = (String) this.ViewState[ "Text" ];
				// An unset or empty value comes back as String.Empty, so callers never get null.
				if ( textToReturn == null || textToReturn.Length <= 0 )
				{
					return String.Empty;
				}

				return textToReturn;
			}
			set
			{
				this.ViewState[ "Text" ] = value;
			}
		}

		/// <summary>
		/// Gets or sets the alignment of the title string in the groupbox
		/// </summary>
		[
		LocalizedDescription( "LD_WebGroupBox_P_TitleAlignment" ),
		LocalizedCategory("LC_Appearance")
		]
		public TextAlignment TitleAlignment
		{
			get
			{
				object titleAlign = this.ViewState[ "TitleAlignment" ];
				if ( titleAlign != null )
				{
					return (TextAlignment) titleAlign;
				}
				// Left is the default when the value has never been set.
				return TextAlignment.Left;
			}
			set
			{
				this.ViewState[ "TitleAlignment" ] = value;
			}
		}
		#endregion //Public Properties
		#region Internal renderering properties and methods
		private MiscRenderBase Renderer 
		{ 
			get
			{
				// Built once and cached, so changing BrowserTarget after the first access does not
				// swap the renderer. The renderer's constructor also builds its CSS classes from
				// ControlStyle at that moment.
				if ( this.renderer == null )
				{
					switch ( this.BrowserTarget )
					{
						// Only DownLevel gets the table layout; Auto, UpLevel and any other value
						// get the fieldset renderer.
						case BrowserTarget.DownLevel:
							this.renderer = new RenderDownLevelGroupBox( this, this.IsDesignMode );
							break;
						case BrowserTarget.Auto:
						case BrowserTarget.UpLevel:
						default:
							this.renderer = new RenderUpLevelGroupBox( this, this.IsDesignMode );
							break;
					}
				}
				return this.renderer;
			}
		}

		protected override void Render(System.Web.UI.HtmlTextWriter writer)
		{
			this.Renderer.VisitObjects( writer );
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender (e);
			// The order matters: the up-level renderer drops its "brdr" class and clears the
			// default border before the CSS is generated, and reversing the two calls would emit
			// those rules.
			this.Renderer.PrepareStyleDefaults( );
			this.Renderer.RegisterAllCssClasses( );
		}

		/// <summary>
		/// This method simply calls the base class' RenderContents method. This internal
		/// method is lets us to still override RenderContents. 
		/// </summary>
		internal void RenderContentsInternal( HtmlTextWriter writer )
		{
			// Lets the renderers, which are separate classes, reach the protected RenderContents.
			this.RenderContents( writer );
		}

		/// <summary>
		/// Since we need to render browser specific markup that is outside the control, we've moved the
		/// RenderBeginTag to internal, so we can consistently control the entire output to the target
		/// browsers.
		/// </summary>
		/// <param name="writer"></param>
		internal virtual void RenderBeginTag( HtmlTextWriter writer, String tagname )
		{
			// The group box renderer resets ControlStyle to just the resolved class name around
			// this call, so in normal mode the inline attributes carry the class and not the
			// individual style values.
			this.AddAttributesToRender(writer);
			writer.RenderBeginTag( tagname );
		}

		//helper internal property that removes underscores from ClientID's and returns it as the UniqueIDWebSafe
		internal String UniqueIDWebSafe 
		{ 
			get 
			{
				// For example, "ctl00_Box1" becomes "ctl00Box1", the same form as the prefix the
				// renderers put on unique CSS classes.
				return this.ClientID.Replace("_", string.Empty);
			}
		}
		#endregion // Internal renderering properties and methods

		#region ViewEditor Ignored Methods and Properties

		[ EditorBrowsable( EditorBrowsableState.Never ),
		Browsable(false)]
		public bool ShouldSerializeBrowserTarget()
		{
			// Designer serialization pattern: the value is persisted only when it differs from
			// Auto.
			return ( this.BrowserTarget != BrowserTarget.Auto );
		}

		[ EditorBrowsable( EditorBrowsableState.Never ),
		Browsable(false)]
		public void ResetBrowserTarget()
		{
			this.BrowserTarget = BrowserTarget.Auto;
		}

		[ EditorBrowsable( EditorBrowsableState.Never ),
		Browsable(false) ]
		public override BrowserTarget BrowserTarget
		{
			// Simply forwards to the base; the override exists to carry the attributes that hide
			// the property from the editor and property browser.
			get
			{
				return base.BrowserTarget;
			}
			set
			{
				base.BrowserTarget = value;
			}
		}
		#endregion // ViewEditor Ignored Methods and Properties
		#region UW 4.2 Move to WebControlBase

		protected override String PresetMaskResourcePath
		{
			get
			{
				return "Infragistics.WebUI.Misc.WebGroupBox.WebGroupBoxPresetMask.xml";
			}
		}
		#endregion // UW 4.2 Move to WebControlBase
	}
}
