#region Using Directives
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.WebUI.Misc.RenderUtils;
using Infragistics.WebUI.Shared;
using Style = Infragistics.WebUI.Shared.Style;
#endregion

namespace Infragistics.WebUI.Misc
{
	public abstract class GroupBoxRenderBase : MiscRenderBase
	{
		#region Member Variables
		/// <summary>
		/// Properties copied into the instance class for the outer element.
		/// </summary>
		private String [ ] controlStylePropertyList = new String[]{ 
																	   "BackColor",
																	   "BackgroundImage",
																	   "CssClass",
																	   "Cursor",
																	   "CustomRules",
																	   "Font",
																	   "ForeColor",
																	   "Height",
																	   "Margin",
																	   "Padding",
																	   "Width" };
		/// <summary>
		/// Border properties are split into their own class so they can be placed on the inner
		/// cells of the downlevel table.
		/// </summary>
		private String [ ] borderStylePropertyList = new String[]{
																	  "BorderColor",
																	  "BorderDetails",
																	  "BorderStyle",
																	  "BorderWidth" };
		#endregion Member Variables
		#region Constructors
		public GroupBoxRenderBase( WebGroupBox owner, bool isDesignMode )
			: base( owner, isDesignMode )
		{
			
		}

		public GroupBoxRenderBase( WebGroupBox owner )
			: this( owner, false ) { }

		#endregion // Constructor

		#region Private and Protected Methods

		protected WebGroupBox OwnerGroupBox
		{
			get
			{
				return this.owner as WebGroupBox;
			}
		}

		/// <summary>
		/// Utilizes the WebGroupBox's RenderBeginTag method to output the outer element
		/// with the resolved css class.
		/// </summary>
		protected virtual void RenderBeginTag( HtmlTextWriter writer, String tagName )
		{
			// since a couple of methods are out of my 'scope', I need to create this bridge method to make
			// it all work out
			
			// In design mode a width is output directly so that the element will be visible.
			Style controlStyle = this.owner.ControlStyle as Style;
			// A snapshot so the user's style can be put back after the tag is written.
			Style restoreStyle = new Style( );
			restoreStyle.CopyFrom( controlStyle );

			if ( ! this.IsDesignMode )
			{
				String cssClass = this.GetResolvedClassNameString( "ctl" );
				// Outside design mode the inline style is cleared and replaced by the class name,
				// so the appearance comes only from the registered classes.
				controlStyle.Reset( );
				controlStyle.CssClass = cssClass;
			}
			else if ( IsDesignMode && this.owner.ControlStyle.Width == Unit.Empty )
			{
				// An element with no width is given 250px at design time so it stays visible.
				writer.AddStyleAttribute( "width", "250px" );
			}

			
			this.OwnerGroupBox.RenderBeginTag( writer, tagName );

			if ( ! this.IsDesignMode )
			{
				// Restores the user's settings so later requests and view state keep them.
				controlStyle.Reset( );
				controlStyle.CopyFrom( restoreStyle );
			}
		}

		// instead of using the default, what we have to do is override the generation of this method so that
		// the non-generic css classes have all the styles needed, else the css doesn't work correctly.
		// create the CSS classes for this control's region mapping.
		protected override void CreateCssRegionMappings()
		{
			// Both instance classes wrap the same control style but expose different property
			// lists.
			CssStyleClass controlStyle = new CssStyleClass( "ctl", false, this.owner.ControlStyle as Style, controlStylePropertyList );
			CssStyleClass borderStyle = new CssStyleClass( "brdr", false, this.owner.ControlStyle as Style, borderStylePropertyList );
			Classes.Add( controlStyle );
			Classes.Add( borderStyle );
		}

		// need this so it also matches the above generation scheme. Create the global css classes.
		protected override void CreateDefaultCssRegionMappings()
		{
			// One default style feeds both shared classes; each filters it by its own property
			// list.
			Style defaultStyle = new Style();
			defaultStyle.Padding.Top = Unit.Pixel( DefaultConstants.DefaultPadding );
			defaultStyle.Padding.Left = Unit.Pixel( DefaultConstants.DefaultPadding );
			defaultStyle.Padding.Bottom = Unit.Pixel( DefaultConstants.DefaultPadding );
			defaultStyle.Padding.Right = Unit.Pixel( DefaultConstants.DefaultPadding );
			defaultStyle.BorderStyle = DefaultConstants.DefaultBorderStyle;
			defaultStyle.BorderWidth = Unit.Pixel( 2 );
			
			// The shared control class takes the padding; the shared border class takes the groove
			// border of width 2px.
			CssStyleClass controlCssStyle = new CssStyleClass( WebGroupBox.DefaultClassName, "default_ctl", true, defaultStyle, controlStylePropertyList );
			CssStyleClass borderCssStyle = new CssStyleClass( WebGroupBox.DefaultClassName_Borders, "default_brdr", true, defaultStyle, borderStylePropertyList );
			Classes.Add( controlCssStyle );
			Classes.Add( borderCssStyle );
		}
		#endregion // Private and Protected Methods
	}
}
