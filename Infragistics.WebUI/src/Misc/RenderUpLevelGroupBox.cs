#region Using directives
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.WebUI.Misc.RenderUtils;
#endregion // Using directives

namespace Infragistics.WebUI.Misc
{
	public class RenderUpLevelGroupBox : GroupBoxRenderBase
	{
		#region Constructor / Init
		internal RenderUpLevelGroupBox( WebGroupBox owner, bool isDesignMode )
			: base( owner, isDesignMode ) { }

		internal RenderUpLevelGroupBox( WebGroupBox owner ) : this( owner, false ) { }
		#endregion // Constructor / Init

		#region Public Methods

		public override void VisitObjects( HtmlTextWriter writer )
		{
			this.RenderBeginTag( writer );
			// only render the <legend> tag if a title is needed
			if ( this.OwnerGroupBox.Text != null && this.OwnerGroupBox.Text.Trim( ).Length > 0 )
			{
				this.RenderLegendTag( writer );
			}
			this.RenderContents( writer );
			this.RenderEndTag( writer );
		}

		#endregion // Public Methods

		#region Abstract Class Member Implementations
		protected internal override void PrepareStyleDefaults()
		{
			// The fieldset draws its own border, so the default border style and width are
			// cleared.
			CssStyleClass defaultBorder = this.Classes[ "default_brdr" ];
			if ( defaultBorder != null && defaultBorder.Style != null )
			{
				defaultBorder.Style.BorderStyle = BorderStyle.NotSet;
				defaultBorder.Style.BorderWidth = Unit.Empty;
			}
			CssStyleClass controlStyleClass = this.Classes[ "ctl" ];
			if ( controlStyleClass != null )
			{
				// With no list, the instance control class keeps all properties, including the
				// border ones.
				controlStyleClass.AttributeList = null;
			}
			// The fieldset has no inner cells, so the separate instance border class is not used.
			this.Classes.RemoveAt( "brdr" );
		}

		/// <summary>
		/// Overridden so that the border class names show up in the fieldset for the web site outputs
		/// </summary>
		/// <param name="regionKey">The class name key to look up in the resulting names</param>
		/// <returns>The fully resolved class name</returns>
		protected override String GetResolvedClassNameString( String regionKey )
		{
			if ( regionKey == "ctl" )
			{
				// account for the necessary space character
				string classOut = WebGroupBox.DefaultClassName_Borders + " " + base.GetResolvedClassNameString( regionKey ) ;
				return classOut.Trim();
			}
			return base.GetResolvedClassNameString( regionKey );
		}
		#endregion // Abstract Class Member Implementations

		#region Private and Internal Methods
		private void RenderLegendTag( HtmlTextWriter writer )
		{
			// Render the legend based on the set title alignment for the control
			writer.AddAttribute( "align", this.OwnerGroupBox.TitleAlignment.ToString() );

			// If a forecolor is set for the control, set it to the legend tag too
			if ( ! this.OwnerGroupBox.ForeColor.IsEmpty )
			{
				// Applied to the legend too, so the title matches the control's text color.
				writer.AddStyleAttribute( HtmlTextWriterStyle.Color, System.Drawing.ColorTranslator.ToHtml( this.OwnerGroupBox.ForeColor ) );
			}
			// Write the begin tag
			writer.RenderBeginTag( HtmlTextWriterTag.Legend );

			// and write the bare text. No styles are applied to the legend's text
			// Note, we assume that you want the same color as the groupbox, and not
			// some arbitrary property that was set in the page for our control.
			// This is by design.
			writer.Write( this.OwnerGroupBox.Text );
			
			// Write the end tag
			writer.RenderEndTag( );
		}

		private void RenderBeginTag( HtmlTextWriter writer )
		{
			base.RenderBeginTag( writer, "fieldset" );
		}

		private void RenderContents( HtmlTextWriter writer )
		{
			this.OwnerGroupBox.RenderContentsInternal( writer );
			
		}

		private void RenderEndTag( HtmlTextWriter writer )
		{
			this.owner.RenderEndTag( writer );
		}
		#endregion //Private and Internal Methods
	}
}
