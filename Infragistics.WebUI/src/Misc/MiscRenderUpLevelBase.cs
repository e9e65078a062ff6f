using System.Collections;
using System.IO;
using System.Security;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;
using System.Resources;

using Infragistics.WebUI.Shared;

namespace Infragistics.WebUI.Misc	
{
	/// <summary>
	/// Base class for the panel render engines.
	/// </summary>
	internal abstract class MiscRenderUpLevelBase
	{
		#region Private Variables

		protected WebPanel					holder;

		protected HtmlTextWriter			writer;
		
		internal NonDesignCharXmlStrings	responseXmlStrings;

		Stack							visitorStack = new Stack();

		#endregion

		#region Constructor
		public MiscRenderUpLevelBase(WebPanel panel, bool designMode)
		{
			this.responseXmlStrings = new NonDesignCharXmlStrings();
			this.holder		= panel;
		}
		#endregion

		#region Properties

		protected Control				parent		= null;
		protected OptionSet				optionSet	= null;
		
		protected string				htmlTag		= "";

		#endregion

		#region Render APIs

		public string TagName { get { return this.htmlTag; } }

		public void PrepareStyleDefaults()
		{
		}

		public string ToHtmlString()
		{
			StringWriter   stringWriter = new StringWriter();
			HtmlTextWriter dummyWriter  = new HtmlTextWriter(stringWriter);

			VisitObjects(dummyWriter);

			return stringWriter.ToString();
		}
		#endregion

		#region Private Methods

		public void VisitObjects(HtmlTextWriter writer)
		{
			Push(writer);

			CreateOptionSet();

			this.holder.Header.PrepareStyleDefaults();
			this.PrepareStyleDefaults();

			RenderBeginTag();
			RenderHeader();
			RenderContent();
			RenderEndTag();
			RenderInitScript();

			Pop();
		}

		protected void Push(HtmlTextWriter childwriter)
		{
			// Store copies of stacked variables in local variables
			// and replace the global with the passed in value.
			//
			this.visitorStack.Push(this.writer);
			this.visitorStack.Push(this.optionSet);
			this.visitorStack.Push(this.parent);
						
			this.writer		= childwriter;
		}

		/// <summary>
		/// Pops the stack.
		/// </summary>
		protected void Pop()
		{
			this.parent		= (Control)       this.visitorStack.Pop();
			this.optionSet	= (OptionSet)     this.visitorStack.Pop();
			this.writer		= (HtmlTextWriter)this.visitorStack.Pop();
		}

		#region html render helpers

		#region RenderBeginTag (void)
		
		/// <summary>
		/// Emits the begin tag for the object.
		/// </summary>
		protected virtual void RenderBeginTag()
		{
			holder.RenderBeginTag(this.writer, htmlTag);
		}
		#endregion
		
		#region RenderHeader / RenderContent

		/// <summary>
		/// Emits the header: its text and the expansion indicator.
		/// </summary>
		protected abstract void RenderHeader();

		/// <summary>
		/// Emits the content: the child controls in the panel style.
		/// </summary>
		protected abstract void RenderContent();
		#endregion

		#region RenderEndTag(void)
		
		/// <summary>
		/// Emits the end tag for the object.
		/// </summary>
		protected virtual void RenderEndTag()
		{
			this.writer.RenderEndTag();
		}
		#endregion

		#region RenderNamedValue

		/// <summary>
		/// Emits a name value pair as an attribute when the value is not empty.
		/// </summary>
		protected void RenderNamedValue( string name, string value )
		{
			if ( value != "" )
				this.writer.AddAttribute( name, value );
		}
		#endregion // RenderNamedValue


	
		#region RenderXmlTagNonDesign
		/// <summary>
		/// Helper method to render out Xml tags and elements.                
		/// </summary>
		protected void RenderXmlTagNonDesign( HtmlTextWriter writer, string propertyNodeValue, string format, string tagNodeValue )
		{
			writer.Write( responseXmlStrings.beginPropertyXml, propertyNodeValue, format);
			writer.Write( tagNodeValue );
			writer.Write( responseXmlStrings.endXml, propertyNodeValue );
		}
		#endregion // RenderXmlTagNonDesign

		#endregion // html render helpers

		#region Registration of Client Side Libraries

		private void CreateOptionSet()
		{
			this.optionSet = new OptionSet();

			this.optionSet.SetOptions("ClientSideEvents", this.holder.ClientSideEvents, 
									  "ExpandedStateChanging", 
									  "ExpandedStateChanged");
		}


		/// <summary>
		/// Emits the call that hands the panel to its script: ids, client events, whether a change
		/// posts back (only to a server handler), the header styles and the indicator images.
		/// </summary>
		private void RenderInitScript()
		{
			PanelHeader header = this.holder.Header;

			this.writer.Write( "<script type=\"text/javascript\">igpnl_init({0},{1},{2},[{3},{4}],[{5},{6},{7}],[{8},{9}]);</script>",
				Quote( this.holder.ClientID ),
				Quote( this.holder.UniqueID ),
				this.optionSet.ToJavaScript(),
				this.holder.AutoPostBack.ExpandedStateChanging && this.holder.HasExpandedStateChangingHandler ? "true" : "false",
				this.holder.AutoPostBack.ExpandedStateChanged && this.holder.HasExpandedStateChangedHandler ? "true" : "false",
				Quote( StyleText( header.ExpandedAppearance.Style ) ),
				Quote( StyleText( header.collapsedStyle ) ),
				Quote( StyleText( header.HoverAppearance.Style ) ),
				Quote( IndicatorUrl( true ) ),
				Quote( IndicatorUrl( false ) ) );
		}

		/// <summary>
		/// The resolved URL of the expansion indicator's image for the state; an empty image
		/// setting means the default image.
		/// </summary>
		protected string IndicatorUrl( bool expanded )
		{
			Infragistics.WebUI.WebControls.TwoStateImageButton indicator = this.holder.Header.ExpansionIndicator;
			string image = expanded ? indicator.ExpandedImageUrl : indicator.CollapsedImageUrl;
			if ( image.Length == 0 )
				image = expanded ? WebPanelDefaultConstants.ExpansionIndicator_Image_Up : WebPanelDefaultConstants.ExpansionIndicator_Image_Down;
			return indicator.ResolveImageUrl( image );
		}

		private static string Quote( string value )
		{
			return HttpUtility.JavaScriptStringEncode( value, true );
		}

		/// <summary>
		/// The style's declarations as inline CSS text.
		/// </summary>
		protected string StyleText( Infragistics.WebUI.Shared.Style style )
		{
			return style.GetStyleAttributes( this.holder ).Value;
		}

		public void RegisterGeneralJavaScript()
		{
			string javascriptFile	= "Infragistics.WebUI.Misc.Web_Panel.js";
			#region register js file

			ClientLibraryManager.RegisterClientScriptBlock(
				this.holder.Page,
				typeof( WebPanel ), 
				javascriptFile);
			
			#endregion register js file
		}
		#endregion

		#endregion

		#region Default Values



		#region cssDefault

		/// <summary>
		/// The default class to use for the whole panel.
		/// </summary>
		public virtual string CssDefault { get { return WebPanel.DefaultClassName; } }

		/// <summary>
		/// The default class to use for the header.
		/// </summary>
		public virtual string CssDefault_Header { get { return WebPanel.DefaultClassName_Header; } }

		/// <summary>
		/// Builds the disabled class name.
		/// </summary>
		/// <param name="className">default or custom class name</param>
		/// <param name="isDisabled">check to see if potentially on a disabled object.</param>
		public string BuildCssClassName(string className, bool isDisabled)
		{
			return className + this.optionSet.GetStateClassSubName( isDisabled, CSSClassSubNames.State.Disabled );
		}

		#endregion //cssDefault

		#region cssLibrary 

		public virtual string CssLibrary { get { return "default/"; } }

		#endregion //cssLibrary
		#endregion Default Values


		public abstract void RegisterAllCssClasses();


		public virtual string DefaultJavascriptPath { get { return this.holder.JavaScriptFileName; } }
		
	}
}
