#region Using Directives
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.WebUI.Misc;
using Infragistics.WebUI.Misc.RenderUtils;
using System.IO;
using System.Text;
using Infragistics.WebUI.Shared;
using Style = Infragistics.WebUI.Shared.Style;
#endregion

namespace Infragistics.WebUI.Misc
{
	public abstract class MiscRenderBase : RendererBase
	{
		#region Member vars

		private bool isDesignMode = false;
		/// <summary>
		/// Class text is wrapped in a style element before registration.
		/// </summary>
		protected const String StyleElementFormatString = "\r\n<style type=\"text/css\" >\r\n{0}\r\n</style>";
		protected WebControl owner;

		private CssClassCollection classes = null;		// maintains the style classes used by the control
		#endregion // Member vars

		#region Constructors
		public MiscRenderBase( WebControl owner, bool isDesignMode )
		{
			if ( owner == null )
			{
				throw new ArgumentException( SR.GetString( "LE__Exception_0" ), SR.GetString( "LE__Exception_1" ) );
			}
			this.owner = owner;
			this.isDesignMode = isDesignMode;
			// Region mappings are created before the default mappings; both are virtual, so
			// overrides run before the derived constructor body.
			CreateCssRegionMappings( );
			CreateDefaultCssRegionMappings( );
		}

		public MiscRenderBase( WebControl owner ) : this( owner, false )
		{
		}
		#endregion // Constructors

		#region Public Methods

		// now abstract - each class will need to be SPECIFIC about the properties it needs to output
		protected internal abstract void PrepareStyleDefaults();

		// render the classes out
		protected internal void RegisterAllCssClasses()
		{
			// Without a page there is nowhere to register styles, so nothing is emitted.
			if ( this.owner.Page == null )
			{
				return;
			}
			// The key includes the control's UniqueID, so each instance registers its own block
			// once.
			this.owner.Page.RegisterClientScriptBlock( owner.UniqueID + "css", this.GetAllClassesAndRegisterGenerics( ) );
		}

		protected internal virtual void RegisterGeneralJavaScript( )
		{
			return;
		}

		#endregion // Public Methods

		#region Protected Properties
		protected bool IsDesignMode
		{
			get
			{
				return this.isDesignMode;
			}
		}
		#endregion // Protected Properties

		#region Private and Protected Methods
		protected string GetAllClassesAndRegisterGenerics()
		{
			StringBuilder sb = new StringBuilder(); 
			StringWriter sw = new StringWriter( sb ); 
			WriteCssClassesAndRegisterGenerics( sw ); 
			sw.Flush(); 
			return sb.ToString( ); 
		}

		protected String GetWebSafeUniqueID( )
		{
			// Must match the prefix used when writing per-instance classes, or the resolved names
			// will not match any selector.
			return owner.ClientID.Replace("_", String.Empty);
		}

		// Optimization - Render specific overrideable method
		// Description: Added to allow add-on renderers to generate CSS with better performance
		protected virtual void WriteCssClassesAndRegisterGenerics( TextWriter writer )
		{
			String uniquePrefix = GetWebSafeUniqueID( );
			String emptyString = String.Empty;
			StringBuilder genericCssStringBuilder = new StringBuilder( );
			StringBuilder uniqueCssStringBuilder = new StringBuilder( );

			TextWriter genericCssWriter = new StringWriter( genericCssStringBuilder );
			TextWriter uniqueCssWriter = new StringWriter( uniqueCssStringBuilder );

			foreach ( CssStyleClass categoryClass in this.Classes )
			{
				if ( categoryClass != null )
				{
					// In design mode even shared classes get the instance prefix, so they are
					// written into the instance block.
					if ( ( ! categoryClass.IsGeneric ) || this.IsDesignMode )
					{
						categoryClass.WriteClass( uniquePrefix, uniqueCssWriter, owner );
					}
					else
					{
						categoryClass.WriteClass( emptyString, genericCssWriter, owner );
					}
				}
			}

			uniqueCssWriter.Flush( );
			genericCssWriter.Flush( );
			// Shared classes are registered under a key made from the control type name, so every
			// instance on the page shares one copy.
			this.RegisterGenericClasses( String.Format(StyleElementFormatString, genericCssStringBuilder.ToString() ) );
			// The instance block is written only if it holds non-whitespace text.
			if ( ( uniqueCssStringBuilder.ToString( ) != null ) && ( uniqueCssStringBuilder.ToString().Length > 0 ) && ( uniqueCssStringBuilder.ToString().Trim().Length > 0 ) )
				writer.Write( String.Format( MiscRenderBase.StyleElementFormatString, uniqueCssStringBuilder.ToString() ) );
		}
		
		/// <summary>
		/// Registers the generic CSS with the host page. This CSS is shared
		/// across all instances of the control on the page.
		/// </summary>
		/// <param name="genericCss">
		/// The CSS elements that are shared across all the instances of the 
		/// specific control on our page.
		/// </param>
		private void RegisterGenericClasses( String genericCss )
		{
			// Skips registration at design time, without a page, or when there is nothing to
			// register.
			if ( this.owner == null || 
				 this.owner.Site != null && this.owner.Site.DesignMode ||
				 this.owner.Page == null || 
				 genericCss == null ||
				 genericCss.Length == 0 )
				return;

			this.owner.Page.RegisterClientScriptBlock( this.owner.GetType( ).Name + "css", genericCss );
		}
		
		protected virtual String GetResolvedClassNameString( String regionKey )
		{
			StringBuilder newClassName = new StringBuilder( );
			// The default class supplies the shared name, with the instance prefix in design mode
			// as WriteCssClassesAndRegisterGenerics writes it.
			CssStyleClass cssClass = this.Classes[ "default_" + regionKey ];
			if ( cssClass != null )	// global container
			{
				newClassName.Append( this.IsDesignMode ? this.GetWebSafeUniqueID() : String.Empty ).Append( cssClass.Name );
			}

			cssClass = this.Classes[ regionKey ];
			// The instance class is appended with the ID prefix only when it has something to
			// output, plus any CssClass the user set.
			if ( cssClass != null && ! cssClass.IsEmpty )
			{
				newClassName.Append( " " ).Append( this.GetWebSafeUniqueID() ).Append( cssClass.Name );
				if ( cssClass.Style != null )
				{
					newClassName.Append( " " ).Append( cssClass.Style.CssClass );
				}
			}
			// Trimming removes the leading space left when no default class was found.
			return newClassName.ToString().Trim();
		}

		// creates the class entries for the region so that they correspond to the properties used.
		protected virtual void CreateCssRegionMappings()
		{
			// Base mapping keeps all style properties in one instance class.
			CssStyleClass controlStyle = new CssStyleClass( "ctl", false, this.owner.ControlStyle as Style, null );
			Classes.Add( controlStyle );
		}

		// create the CSS default classes.
		protected virtual void CreateDefaultCssRegionMappings()
		{
			Style ctlStyle = new Style();
			CssStyleClass controlCssStyle = new CssStyleClass( WebGroupBox.DefaultClassName, "default_ctl", true, ctlStyle, null );
			
			Classes.Add( controlCssStyle );
		}

		#endregion // Private Methods

		#region Internal Properties
		internal Infragistics.WebUI.Misc.RenderUtils.CssClassCollection Classes
		{
			get
			{
				if ( this.classes == null )
					this.classes = new Infragistics.WebUI.Misc.RenderUtils.CssClassCollection( );
				return this.classes;
			}
		}
		#endregion // Internal Properties
	}
}
