using System;
using System.Drawing;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// The base of the grid's renderers: the markup written so far, its indentation, and the parts that each renderer writes in its own way.
	/// </summary>
	internal abstract class GridRendererBase
	{
		internal const string DASH = "-";
		internal const string QUOTE = "\"";
		internal const string nbsp = "&nbsp;";
		internal const string headerClassStr = "hc";
		internal const string footerClassStr = "fc";

		internal readonly StringBuilder output = new StringBuilder();
		internal UltraGridLayout lo;
		internal UltraGridBand currentBand;
		internal int level;
		internal string inchar = "\t";
		internal string newLine = "\r\n";
		internal bool noTemplateRendering;

		/// <summary>
		/// Decodes what the client script sends: URL-decoded, then UTF-7, in which the script writes a '+' as "+-" (so the caller first turns "%2b" into "%2b-").
		/// </summary>
		internal static string UrlDecode( string text )
		{
			string decoded = HttpUtility.UrlDecode( text );
			return Encoding.UTF7.GetString( Encoding.ASCII.GetBytes( decoded ) );
		}

		#region Writing
		internal void w( string text ) { this.output.Append( text ); }
		internal void wf( string format, params object[] args ) { this.output.AppendFormat( format, args ); }
		internal void wl( string text ) { this.output.Append( text ).Append( this.newLine ); }
		internal void iw( string text ) { WriteIndent(); this.output.Append( text ); }
		internal void siw( params string[] parts ) { WriteIndent(); this.output.Append( concat( parts ) ); }
		internal void siwl( params string[] parts ) { siw( parts ); this.output.Append( this.newLine ); }
		internal void swl( params string[] parts ) { this.output.Append( concat( parts ) ).Append( this.newLine ); }
		internal void indent() { this.level++; }
		internal void outdent() { if ( this.level > 0 ) this.level--; }

		private void WriteIndent()
		{
			if ( !this.lo.CompactRendering )
				for ( int i = 0; i < this.level; i++ )
					this.output.Append( this.inchar );
		}

		/// <summary>Appends the text to res after the indent.</summary>
		internal void ws( StringBuilder res, string text, string indent ) { res.Append( indent ).Append( text ); }

		/// <summary>Appends the text and a line break (when indenting) to res after the indent.</summary>
		internal void wsl( StringBuilder res, string text, string indent )
		{
			ws( res, text, indent );
			if ( indent != null && indent.Length > 0 )
				res.Append( this.newLine );
		}

		internal string concat( params string[] parts ) { return string.Concat( parts ); }

		internal static string concat( StringBuilder sb, string[] parts )
		{
			foreach ( string part in parts )
				sb.Append( part );
			return sb.ToString();
		}

		/// <summary>The colour's RGB as six hex digits.</summary>
		internal string tohex( int argb ) { return tohex( argb, null ); }

		internal static string tohex( int argb, StringBuilder sb )
		{
			string hex = ( argb & 0xFFFFFF ).ToString( "x6" );
			return sb == null ? hex : sb.Append( hex ).ToString();
		}

		internal string writeColor( Color color ) { return ColorTranslator.ToHtml( color ); }

		/// <summary>The CSS of the font's settings, then the suffix.</summary>
		internal string WriteFont( FontInfo font, string suffix )
		{
			Style style = new Style();
			style.Font.CopyFrom( font );
			return style.GetStyleAttributes( null ).Value + suffix;
		}

		/// <summary>The CSS of the style's settings, then the suffix.</summary>
		internal string writeStyles( Style style, string suffix )
		{
			return ( style == null ? "" : style.GetStyleAttributes( null ).Value ?? "" ) + suffix;
		}

		/// <summary>Writes the CSS of the named setting of the style.</summary>
		internal void writeStyle( Style style, string name )
		{
			string value = style.GetStyleAttributes( null )[name];
			if ( value != null )
				w( name + ":" + value + ";" );
		}
		#endregion Writing

		#region Rows and cells
		/// <summary>True for a column that has a cell in the markup (hidden ones included, hidden group-by ones not).</summary>
		internal static bool HasCell( UltraGridColumn column )
		{
			return !column.ServerOnly && ( !column.IsGroupByColumn || column.Band.GroupByColumnsHiddenResolved == GroupByColumnsHidden.No );
		}

		/// <summary>True when the grid does not page, or the row's top row is on the current page.</summary>
		internal bool OnCurrentPage( UltraGridRow row )
		{
			return !lo.Pager.AllowPaging || lo.Pager.PageOfRow( row, true ) == lo.Pager.CurrentPageIndex;
		}

		/// <summary>The cell's text for the markup; a space for an empty one.</summary>
		internal static string CellText( UltraGridRow row, UltraGridColumn column )
		{
			string text = column.Index < row.Cells.Count ? row.Cells[column.Index].Text : "";
			return text.Length == 0 ? nbsp : column.ConvertToBrowserFriendly( text, false );
		}

		/// <summary>The number of cells in a row of the band after its expansion area: row selector and columns.</summary>
		internal static int CellCount( UltraGridBand band )
		{
			int count = band.RowSelectorsResolved != RowSelectors.No ? 1 : 0;
			foreach ( UltraGridColumn column in band.Columns )
				if ( HasCell( column ) )
					count++;
			return count;
		}

		/// <summary>True when the grid shows its AddNewBox at the location.</summary>
		internal bool ShowsAddNewBox( BoxLocation location )
		{
			return lo.HasAddNewBox && !lo.AddNewBox.Hidden && lo.AddNewBox.Location == location;
		}

		/// <summary>The AddNewBox: its prompt and a button a band, on its own line in the full view; up-level a button calls the script, down-level a link posts back.</summary>
		internal string AddNewBoxMarkup( bool upLevel )
		{
			AddNewBox box = lo.AddNewBox;
			string buttonStyle = writeStyles( box.ButtonStyleMerged, "" );
			StringBuilder sb = new StringBuilder( "<table id='" + lo.Name + "_addBox' border='0' cellspacing='0' cellpadding='2' style='" + writeStyles( box.Style, "" )
				+ "'><tr><td>" + HttpUtility.HtmlEncode( box.Prompt ) + "</td><td>" );
			foreach ( UltraGridBand band in lo.Bands )
			{
				string caption = HttpUtility.HtmlAttributeEncode( band.Key ?? "Band " + band.Index );
				if ( band.Index > 0 )
					sb.Append( box.View == AddNewBoxView.Full ? "<br />" : " " );
				if ( upLevel )
					sb.Append( "<input type='button' value=\"" + caption + "\" style='" + buttonStyle + "' onclick='igtbl_addNew(\"" + lo.Name + "\"," + band.Index + ");' />" );
				else
					sb.Append( "<a href=\"" + lo.Grid.Page.ClientScript.GetPostBackClientHyperlink( lo.Grid, "AddNewRow:" + band.Index ) + "\" style='" + buttonStyle + "'>" + caption + "</a>" );
			}
			return sb.Append( "</td></tr></table>" ).ToString();
		}
		#endregion Rows and cells

		/// <summary>Writes the whole grid into output.</summary>
		internal abstract void RenderGrid();

		#region Written by each renderer
		/// <summary>The CSS class for the style; name is the class that a style sheet would define.</summary>
		internal virtual string GetStyleName( GridItemStyle style, string name ) { return style.CssClass; }
		internal virtual string ResolveStyleString( UltraGridColumn column ) { return string.Empty; }
		internal virtual string ResolveColumnFooterStyleString( UltraGridColumn column ) { return string.Empty; }
		internal virtual int TopTableWidth() { return -1; }
		internal virtual void RenderTableEvent() { }
		internal virtual void RenderAddNewRowStationary( AddNewRowView view ) { }
		internal virtual void RenderRowExpAreaStyleClass( StringBuilder res ) { }
		internal virtual void RenderRowExpAreaBandStyleClass( StringBuilder res, UltraGridBand band ) { }
		internal virtual void RenderHeaderStationary() { }
		internal virtual void RenderFooterStationary() { }
		internal virtual void RenderColumnsHeaders( StringBuilder res, UltraGridBand band, string indent ) { }
		internal virtual void RenderColumnHeader( UltraGridColumn column ) { }
		internal virtual void RenderColumnHeader( StringBuilder res, UltraGridColumn column ) { }
		internal virtual void RenderColumnHeaderPreArea( UltraGridColumn column ) { }
		internal virtual void RenderColumnHeaderPreArea( StringBuilder res, UltraGridColumn column ) { }
		internal virtual void RenderColumnHeaderBeforeText( UltraGridColumn column ) { }
		internal virtual void RenderColumnHeaderBeforeText( StringBuilder res, UltraGridColumn column ) { }
		internal virtual void RenderColumnNonSelHeaderStyleClass() { }
		internal virtual void RenderColumnNonSelHeaderStyleClass( StringBuilder res ) { }
		internal virtual void RenderColumnNonSelHeaderBandStyleClass( UltraGridBand band ) { }
		internal virtual void RenderColumnNonSelHeaderBandStyleClass( StringBuilder res, UltraGridBand band ) { }
		internal virtual void RenderColumnsFooters( RowsCollection rows ) { }
		internal virtual void RenderColumnsFooters( StringBuilder res, UltraGridBand band, string indent ) { }
		internal virtual void RenderColumnFooter( RowsCollection rows, UltraGridColumn column ) { }
		internal virtual void RenderColumnFooter( StringBuilder res, UltraGridColumn column ) { }
		internal virtual void RenderColumnFooterPreArea( RowsCollection rows, UltraGridColumn column ) { }
		internal virtual void RenderColumnFooterPreArea( StringBuilder res, UltraGridColumn column ) { }
		internal virtual void RenderColumnNonSelFooterStyleClass() { }
		internal virtual void RenderColumnNonSelFooterStyleClass( StringBuilder res ) { }
		internal virtual void RenderColumnNonSelFooterBandStyleClass( UltraGridBand band ) { }
		internal virtual void RenderColumnNonSelFooterBandStyleClass( StringBuilder res, UltraGridBand band ) { }
		#endregion Written by each renderer
	}
}
