#region Using directives
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.WebUI.Misc.RenderUtils;
#endregion // Using directives

namespace Infragistics.WebUI.Misc
{
	public class RenderDownLevelGroupBox : GroupBoxRenderBase
	{
		#region Constructor / Init
		internal RenderDownLevelGroupBox( WebGroupBox owner, bool isDesignMode )
			: base( owner, isDesignMode ) { }

		internal RenderDownLevelGroupBox( WebGroupBox owner ) : this( owner, false ) { }
		#endregion // Constructor / Init

		#region Public Methods

		public override void VisitObjects( HtmlTextWriter writer )
		{
			// The outer element is a span, with a table inside drawing the frame.
			this.RenderBeginTag( writer );
			this.RenderContents( writer );
			this.RenderEndTag( writer );
		}

		#endregion // Public Methods

		#region Abstract Class Member Implementations
		protected internal override void PrepareStyleDefaults()
		{
			// nothing needs to be done since all styles should be resolved into the css by this point
		}
		#endregion // Abstract Class Member Implementations

		#region Private and Internal Methods
		private void RenderBeginTag( HtmlTextWriter writer )
		{
			base.RenderBeginTag( writer, "span" );
		}

		private void RenderEndTag( HtmlTextWriter writer )
		{
			this.owner.RenderEndTag( writer );
		}

		internal void RenderContents( HtmlTextWriter writer )
		{
			// Resolves to the shared border class followed by any prefixed instance border class.
			String cssClass = this.GetResolvedClassNameString( "brdr" );
			Style borderStyle = null;

			if ( this.IsDesignMode )
			{
				// At design time the registered classes are not applied, so the border styles are
				// merged with the defaults and written inline instead.
				borderStyle = this.Classes[ "brdr" ].GetFilteredStyle( );
				Style defaults = this.Classes[ "default_brdr" ].GetFilteredStyle( );
				if ( borderStyle != null && defaults != null )
				{
					borderStyle.MergeWith( defaults );
				}
			}

			// open the begin tag
			writer.AddStyleAttribute( "border-collapse", "collapse" );
			writer.AddStyleAttribute( "height", "100%");
			writer.AddStyleAttribute( "width", "100%" );
			writer.AddAttribute( "cellSpacing", "0" );
			writer.AddAttribute( "cellPadding", "0" );
			writer.AddAttribute( "border", "0" );
			writer.RenderBeginTag( HtmlTextWriterTag.Table );
			
			// Output the proper <col> tags
			this.RenderTableCols( writer );
			
			// render first row
			writer.RenderBeginTag( HtmlTextWriterTag.Tr );

			// Font size 0 keeps the spacer cells from adding height to the title row.
			writer.AddStyleAttribute( "font-size", "0" );
			writer.RenderBeginTag( HtmlTextWriterTag.Td );
			writer.Write( "&nbsp;" );
			writer.RenderEndTag( );

			// render the title in the td with the rowspan attribute
			writer.AddAttribute( "rowspan", "2" );
			writer.AddStyleAttribute( "padding", "0 3" );
			writer.RenderBeginTag( HtmlTextWriterTag.Td );
			writer.Write( this.OwnerGroupBox.Text );
			writer.RenderEndTag( );

			writer.AddStyleAttribute( "font-size", "0" );
			writer.RenderBeginTag( HtmlTextWriterTag.Td );
			writer.Write( "&nbsp;" );
			writer.RenderEndTag( );

			writer.RenderEndTag( ); // end tr

			// render second row
			writer.AddStyleAttribute( "font-size", "0" );
			writer.RenderBeginTag( HtmlTextWriterTag.Tr );

			// render left top
			writer.AddAttribute( HtmlTextWriterAttribute.Class, cssClass );
			if ( this.IsDesignMode && borderStyle != null )
			{
				borderStyle.AddAttributesToRender( writer, null );
			}

			// The top-left cell shows only its top and left border, forming the upper corner.
			writer.AddStyleAttribute( "border-bottom", BorderStyle.None.ToString() );
			writer.AddStyleAttribute( "border-right", BorderStyle.None.ToString() );
			writer.RenderBeginTag( HtmlTextWriterTag.Td );
			writer.Write( "&nbsp;" );
			writer.RenderEndTag( );

			// render top right
			if ( this.IsDesignMode && borderStyle != null )
			{
				borderStyle.AddAttributesToRender( writer, null );
			}

			writer.AddAttribute( HtmlTextWriterAttribute.Class, cssClass );
			// The top-right cell shows only its top and right border.
			writer.AddStyleAttribute( "border-left", "none" );
			writer.AddStyleAttribute( "border-bottom", "none" );
			writer.RenderBeginTag( HtmlTextWriterTag.Td );
			writer.Write( "&nbsp;" );
			writer.RenderEndTag( );
			writer.RenderEndTag( ); // end tr

			// render third row
			writer.RenderBeginTag( HtmlTextWriterTag.Tr );

			writer.AddStyleAttribute( "height", "100%" );
			if ( this.IsDesignMode && borderStyle != null )
			{
				borderStyle.AddAttributesToRender( writer, null );
			}

			writer.AddAttribute( HtmlTextWriterAttribute.Class, cssClass );
			// The bottom cell draws the sides and bottom, with no top, closing the frame under the
			// title row.
			writer.AddStyleAttribute( "border-top", "none" );
			writer.AddStyleAttribute( "padding", "0 5 5 5" );
			// these colspans and styles are needed since we don't have any control over the underlying html tags that will be used
			writer.AddAttribute( "colspan", "3" );
			writer.RenderBeginTag( HtmlTextWriterTag.Td );
			this.OwnerGroupBox.RenderContentsInternal( writer );
			writer.RenderEndTag( );
			writer.RenderEndTag( ); // end tr
			writer.RenderEndTag( ); // end table
		}

		/// <summary>
		/// Outputs the contents of the column tags in the <table> tag.
		/// </summary>
		/// <param name="writer">The HtmlTextWriter that will 'write' this output</param>
		private void RenderTableCols( HtmlTextWriter writer )
		{
			// Our default value for the empty column towards the outer edge of the box (supplies the space before the texxt starts)
			string colDefaultWidth = "5px";

			// border column width string values
			String[] colWidths;
			// Three columns: the widths set where the title sits. For Left, 5px, auto, then 100%
			// pushes the title to the left edge.
			switch ( this.OwnerGroupBox.TitleAlignment )
			{
				case TextAlignment.Center:
					// Center splits the remaining width evenly on both sides of the title.
					colWidths = new String[] { "50%", String.Empty, "50%"};
					break;
				case TextAlignment.Right:
					colWidths = new String[] { "100%", "*", colDefaultWidth };
					break;
				case TextAlignment.Left:
				default:
					colWidths = new String[] { colDefaultWidth, String.Empty, "100%" };
					break;
			}
			foreach ( String colWidth in colWidths )
			{
				this.RenderTableCol( writer, colWidth );
			}
		}

		/// <summary>
		/// Formats and renders a <col> tag in the output.
		/// </summary>
		/// <param name="writer">The HtmlTextWriter with which the output is written</param>
		/// <param name="colWidth">The desired width value of the <col> tag in the HTML output</param>
		private void RenderTableCol( HtmlTextWriter writer, String colWidth )
		{
			writer.AddAttribute( HtmlTextWriterAttribute.Width, colWidth );
			writer.RenderBeginTag( HtmlTextWriterTag.Col );
			writer.RenderEndTag( );
		}
		#endregion  // Private and Internal Methods
	}
}
