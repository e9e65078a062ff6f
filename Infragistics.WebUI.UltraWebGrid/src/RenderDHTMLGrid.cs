/*
 * Builds the client-side HTML head of one grid band's table: a colgroup that sizes the expansion,
 * row-selector and data columns, then a thead whose style and mouse handlers depend on header
 * visibility, stationary headers and the read-only level. The thead holds one header row with an
 * optional corner cell, a row-selector cell, and either a custom header layout or one header cell
 * per column. When fixed headers are on, the cells are wrapped in a clipped div and nested table.
 * All markup is appended to the caller's StringBuilder. The indent string and the renderer's
 * indent()/outdent() state are raised and lowered in matching pairs. The class attribute for
 * header cells comes from the layout-level or band-level header style.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Text;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;

namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// Client side render for a grid.
	/// </summary>
	internal partial class RenderDHTMLGrid : GridRendererBase
	{
		/// <summary>
		/// Render columns headers.
		/// </summary>
		internal override void RenderColumnsHeaders( StringBuilder res, UltraGridBand band, string indent )
		{
			// The indent string is only grown or trimmed when a non-empty indent is passed; with a
			// null or empty indent it stays as given and the explicit newline appends after cells
			// are skipped.
			bool generateLines = indent != null && indent.Length > 0;
			
			// Only the first current row is checked: in OutlookGroupBy view, when the rows start
			// with a GroupByRow, the else branch writes a hidden placeholder head instead of real
			// headers.
			if ( lo.ViewType != ViewType.OutlookGroupBy
				|| null == currentRows
				|| currentRows.Count == 0
				|| !( currentRows[0] is GroupByRow) )
			{
				#region Render headers columns structure

				// newLine is a shared field; setting it here makes the later appends after each
				// header cell use CRLF.
				newLine = "\r\n";
				wsl( res, "<colgroup>", indent );

				if ( generateLines ) indent += inchar;
				this.indent();

				// expansion column
				if ( lo.Bands.Count > 1
					&& lo.ViewType != ViewType.FlatView
					&& ! lo.Grid.IsDesign
					)
				{
					// This col is written under the same condition as the corner header cell
					// below, so the two stay matched; with zero indentation it is still emitted
					// but hidden rather than dropped.
					wsl( res, "<col width='" + band.GetIndentationString( ! band.HasStationaryHeader ) + "'"
						+ ( 0 == band.IndentationResolved ? " style='display:none'" : string.Empty )
						+ " />", indent );
				}

				// row selectors
				if ( band.RowSelectorsResolved != Infragistics.WebUI.UltraWebGrid.RowSelectors.No )
				{
					wsl( res, "<col width='" + band.GetRowSelectorWidthString() + "' />", indent );
				}

				// columns
				foreach ( UltraGridColumn c in band.Columns )
				{
					// Visible columns get their cols first, in band order; hidden client-side
					// columns follow in a second pass as 1-wide hidden cols, and server-only
					// columns get none.
					if ( 
						!c.ServerOnly && !c.Hidden
						)
					{
						// Group-by columns are left out unless the band shows group-by columns.
						if (
							!c.IsGroupByColumn
							|| band.GroupByColumnsHiddenResolved == GroupByColumnsHidden.No
							)
						{
							wsl( res, "<col width='" + c.WidthResolved + "'" + " />", indent );
						}
					}
				}

				// client only columns
				foreach ( UltraGridColumn c in band.Columns )
				{
					if ( c.Hidden && !c.ServerOnly )
					{
						if (
							!c.IsGroupByColumn
							|| band.GroupByColumnsHiddenResolved == GroupByColumnsHidden.No
							)
						{
							wsl( res, "<col width='1' style='display:none;' />", indent );
						}
					}
				}

				// Removing one trailing character undoes the earlier indent += inchar, which holds
				// only while inchar is a single character.
				if ( generateLines ) indent = indent.Substring( 0, indent.Length - 1 );
				outdent();
				wsl( res, "</colgroup>", indent );


				ws( res, "<thead", indent );
				// A style attribute is written when headers are hidden, when the band has a
				// stationary header with ReadOnly No or LevelTwo, or when the layout header style
				// sets a height. For example, a visible, non-stationary header with a 30px height
				// gives style='height:30px;'.
				if ( 
					band.ColHeadersVisibleResolved == ShowMarginInfo.No 
					|| (
					// we should hide header when LTR band is stationary header level
					( band.HasStationaryHeader && (
					lo.ReadOnly == ReadOnly.No
					|| lo.ReadOnly == ReadOnly.LevelTwo ) )
					// or user specified explicit height in header style (which mst apply as header section height)
					|| lo.HeaderStyleDefault.Height != System.Web.UI.WebControls.Unit.Empty
					) 
					)
				{
					res.Append( " style='" );
					// code when user specified explicit height in header style (which mst apply as header section height)
					if ( lo.HeaderStyleDefault.Height != System.Web.UI.WebControls.Unit.Empty )
					{
						res.Append( string.Format( "height:{0};", lo.HeaderStyleDefault.Height ) );
					}
					if ( 
						// header is invisible
						band.ColHeadersVisibleResolved == ShowMarginInfo.No
						||
						// we should hide header when LTR band is stationary header level
						( band.HasStationaryHeader && (
							lo.ReadOnly == ReadOnly.No
							|| lo.ReadOnly == ReadOnly.LevelTwo ) )
						)
						res.Append( "display:none;" );
					res.Append( "'" );
				}


				// ReadOnly.No wires the full igtbl_ handler set, each given the grid name.
				// LevelOne and LevelTwo get the igtblro_ handlers, where only mouseup receives the
				// grid's UniqueID. Any other value wires no handlers.
				if ( lo.ReadOnly == ReadOnly.No )
				{
					res.Append( " onmousedown='igtbl_headerClickDown(event,\"" + lo.Name + "\");'" );
					res.Append( " onmouseup='igtbl_headerClickUp(event,\"" + lo.Name + "\");'" );
					res.Append( " onmouseout='igtbl_headerMouseOut(event,\"" + lo.Name + "\");'" );
					res.Append( " onmousemove='igtbl_headerMouseMove(event,\"" + lo.Name + "\");'" );
					res.Append( " onmouseover='igtbl_headerMouseOver(event,\"" + lo.Name + "\");'" );
					res.Append( " oncontextmenu='igtbl_headerContextMenu(event,\"" + lo.Name + "\");'" );
				}
				else if ( lo.ReadOnly == Infragistics.WebUI.UltraWebGrid.ReadOnly.LevelOne
					|| lo.ReadOnly == Infragistics.WebUI.UltraWebGrid.ReadOnly.LevelTwo
					)
				{
					res.Append( " onmousedown='igtblro_headerClickDown(event);'" );
					res.Append( " onmouseup='igtblro_headerClickUp(event,\"" + lo.Grid.UniqueID + "\");'" );
					res.Append( " onmousemove='igtblro_headerMouseMove(event);'" );
				}

				res.Append( ">" );

				// render one row for column names
				res.Append( "<tr>" );
				if ( generateLines )
					res.Append( newLine );

				if ( generateLines ) indent += inchar;
				this.indent();

				bool stationaryAreaCreated = false;				// if stationary header area was rendered, then mark it here
				// The header layout height is the number of header rows; the corner and
				// row-selector cells use it for rowspan and to scale their height.
				int headerRowCount = band.HeaderLayout.GetHeight();

				// !!! RENDER FOR COLHEADERSBESE -----
				#region Render header fixed area cell rows, row selectors and header column headers

				#region THE HEADER FIXED AREA CELL and ROW SELECTORS

				if ( lo.Bands.Count > 1  
					&& !lo.Grid.IsDesign
					&& lo.ViewType != ViewType.FlatView
					)
				{
					// Marking the corner cell as written stops the row-selector cell from drawing
					// the corner image a second time.
					stationaryAreaCreated = true;
								
					ws( res, "<th", indent );
					// draw it like another headers
					if ( band.IndentationTypeResolved == IndentationType.Flat && band.Index > 0 )
					{
						// Child bands with flat indentation style the corner cell like the row
						// expansion area; otherwise it takes the header class, using the
						// band-level class when the band has its own header style.
						if ( band.HasHeaderStyle )
						{
							RenderRowExpAreaBandStyleClass( res, band );
						}
						else
						{
							RenderRowExpAreaStyleClass( res );						
						}		
					}
					else
					{
						if ( band.HasHeaderStyle )
						{
							RenderColumnNonSelHeaderBandStyleClass( res, band );
						}
						else
						{
							RenderColumnNonSelHeaderStyleClass( res );
						}					
					}

					// With zero indentation the corner cell is hidden only for Netscape up-level
					// browsers; other browsers keep it visible.
					if ( band.IndentationResolved == 0 && lo.IsNetscapeUpLevelBrowser() ) 
						res.Append( " style='display:none'" );
					if ( band.HasHeaderLayout && headerRowCount > 1 )
					{
						res.Append( " rowspan='" + headerRowCount + "'" );
					}
					
					UnitType oldUnit;
					// The cell height comes from the band
					// header style height, falling back to the row height.
					Unit height = band.HeaderStyleMerged.Height.IsEmpty ? 
						band.RowHeightResolved : band.HeaderStyleMerged.Height; 
					// A cell spanning several header rows gets its single-row height multiplied by
					// the row count, so 20px with 3 rows becomes 60px. Pixel and point values are
					// cut to whole numbers before multiplying, so 12.5pt with 2 rows gives 24pt,
					// while percentages keep fractions. Other unit types are left unchanged.
					if ( headerRowCount > 1 )
					{
						oldUnit = height.Type;
						switch ( oldUnit )
						{
							case System.Web.UI.WebControls.UnitType.Percentage:
								height = System.Web.UI.WebControls.Unit.Percentage( height.Value * headerRowCount );
								break;

							case System.Web.UI.WebControls.UnitType.Pixel:
								height = System.Web.UI.WebControls.Unit.Pixel( (int)height.Value * headerRowCount );
								break;

							case System.Web.UI.WebControls.UnitType.Point:
								height = System.Web.UI.WebControls.Unit.Point( (int)height.Value * headerRowCount );
								break;
						}
					}

					res.Append( " height='" + height + "'" );
					// if its first band, then try to render big image
					if ( band.Index == 0 &&  lo.ClientSideEvents.GridCornerImageClickHandler.Length > 0 )
					{
						// The client corner click handler is attached to the corner cell only for
						// the first band and receives the grid name.
						res.Append( " onclick='" + lo.ClientSideEvents.GridCornerImageClickHandler + "(\"" + lo.Name + "\");'" );
					}
					res.Append( ">");
					// A non-default corner image is shown only in the first band; every other case
					// gets a hidden blank image tagged imgType='blank'. Section 508 mode adds an
					// empty alt.
					if ( band.Index == 0 && lo.ImageUrls.GridCornerImage != "ig_tblBlank.gif" )
					{
						res.Append( "<img src='"
							+ lo.ImageUrls.GridCornerImageResolved
							+ "' border='0'" + ( lo.Section508Compliant? " alt=''": "" ) + " />");
					}
					else
					{
						res.Append( "<img src='" + lo.ImageUrls.BlankImageResolved
							+ "' border='0' imgType='blank' style='visibility:hidden;'"
							 + ( lo.Section508Compliant? " alt=''": "" )
							+ " />");
					}
					res.Append( "</th>" );
					if ( generateLines )
						res.Append( newLine );
				}
				
				#endregion

				#region ROW SELECTORS TABLE CELL

				// The row-selector header cell uses the same styling, rowspan and height scaling
				// as the corner cell, but it has no flat-indent variant.
				if ( band.RowSelectorsResolved != Infragistics.WebUI.UltraWebGrid.RowSelectors.No )
				{
					ws( res, "<th", indent );
					// draw it like another headers
					if ( band.HasHeaderStyle )
					{
						RenderColumnNonSelHeaderBandStyleClass( res, band );
					}
					else
					{
						RenderColumnNonSelHeaderStyleClass( res );
					}					

					if ( band.HasHeaderLayout && headerRowCount > 1 )
					{
						res.Append( " rowspan='" + headerRowCount + "'" );
					}

					UnitType oldUnit;
					Unit height = band.HeaderStyleMerged.Height.IsEmpty ? 
						band.RowHeightResolved : band.HeaderStyleMerged.Height; 
					if ( headerRowCount > 1 )
					{
						oldUnit = height.Type;
						switch ( oldUnit )
						{
							case System.Web.UI.WebControls.UnitType.Percentage:
								height = System.Web.UI.WebControls.Unit.Percentage( height.Value* headerRowCount );
								break;

							case System.Web.UI.WebControls.UnitType.Pixel:
								height = System.Web.UI.WebControls.Unit.Pixel( (int)height.Value * headerRowCount );
								break;

							case System.Web.UI.WebControls.UnitType.Point:
								height = System.Web.UI.WebControls.Unit.Point( (int)height.Value* headerRowCount );
								break;
						}
					}
					
					res.Append( " height='" + height + "'" 
							+ ">" );
					// if its first band, then try to render big image
					if ( band.Index == 0 && !stationaryAreaCreated
						&& lo.ImageUrls.GridCornerImage != "ig_tblBlank.gif" )
					{
						// The corner image lands here only for the first band when no corner cell
						// was written; the click handler then goes on the img instead of on the
						// cell.
						res.Append( "<img src='" + lo.ImageUrls.GridCornerImageResolved + "'"
							+ ( lo.Section508Compliant? " alt=''": "" )
							+ " border='0'"
							+ ( lo.ClientSideEvents.GridCornerImageClickHandler.Length == 0 ? ""
							: " onclick='" + lo.ClientSideEvents.GridCornerImageClickHandler + "(\"" + lo.Name + "\");'" )
							+ " />" );
					}
					else
					{
						res.Append( "<img src='" + lo.ImageUrls.BlankImageResolved + "'"
							+ ( lo.Section508Compliant? " alt=''": "" )
							+ " border='0' imgType='blank' style='visibility:hidden;' />" );
					}
					res.Append( "</th>" );
					if ( generateLines )
						res.Append( newLine );
				}
				#endregion

				#region RENDER STATIONARY HEADER COLUMQN HEADERS
				if ( lo.StationaryMargins == StationaryMargins.Header 
					|| lo.StationaryMargins == StationaryMargins.HeaderAndFooter )		// column header is static
				{
					// don't render cells if templates exists
					noTemplateRendering = true;
				}
				
				// *** TEMPLATES 

				if ( !band.HeaderLayout.IsDefault() )
				{
					// noTemplateRendering, set above for stationary header margins, stays true
					// while the header cells are written and is reset to false once they are done.
					band.HeaderLayout.Render( res, this, indent );
				}
				else
				{
					// With fixed headers, the first non-fixed column opens a cell that spans the
					// rest of the band, so a 6-column band whose first scrolling column has index
					// 2 gets colspan 4. The cell holds a div with overflow hidden and a nested
					// fixed-layout table.
					bool useFixed = lo.UseFixedHeaders;

					// render columns
					foreach ( UltraGridColumn c in band.Columns )
					{
						if ( !c.Header.IsFixed )
						{
							if ( useFixed )
							{
								wsl( res, "<th colspan='" + ( c.Band.Columns.Count - c.Index ) + "' style='"
									+ "text-align:left;vertical-align:top;"
									+ "width:100%"
									+ "'>", indent );

								if ( generateLines ) indent += inchar;
								this.indent();

								wsl( res, "<div id='" + lo.Name + "_drs" + "' style='overflow:hidden;height:100%;"
									+ "width:100%;"
									+ "position:relative;"
									+ "'>", indent );

								if ( generateLines ) indent += inchar;
								this.indent();

								wsl( res, "<table border='0' cellspacing='0' cellpadding='0' style='"
									+ "position:relative;table-layout:fixed;' height='100%'"
									+ ( lo.IsNetscapeUpLevelBrowser() ? " width='1'": string.Empty )
									+ ">", indent );

								if ( generateLines ) indent += inchar;
								this.indent();
								wsl( res, "<colgroup>", indent );

								if ( generateLines ) indent += inchar;
								this.indent();

								// The nested table's colgroup applies the same visible-then-hidden
								// filter as the outer one, but only from this column onward.
								for ( int n = c.Index; n < c.Band.Columns.Count; n++ )
								{
									UltraGridColumn col = c.Band.Columns[n];
									if ( !col.ServerOnly && !col.Hidden )
									{
										if ( !col.IsGroupByColumn
											|| col.Band.GroupByColumnsHiddenResolved == GroupByColumnsHidden.No
											)
										{
											wsl( res, "<col width='" + col.WidthResolved + "'"
												+ " />", indent );
										}
									}
								}
								for ( int n = c.Index; n < c.Band.Columns.Count; n++ )
								{
									UltraGridColumn col = c.Band.Columns[n];
									if ( !col.ServerOnly && col.Hidden )
									{
										if ( !col.IsGroupByColumn
											|| col.Band.GroupByColumnsHiddenResolved == GroupByColumnsHidden.No
											)
										{
											wsl( res, "<col width='1px' style='display:none;' />", indent );
										}
									}
								}
								if ( generateLines ) indent = indent.Substring( 0, indent.Length - 1 );
								outdent();
								wsl( res, "</colgroup>", indent );
						
								wsl( res, "<tr>", indent );

								if ( generateLines ) indent += inchar;
								this.indent();

								// Clearing useFixed makes the wrapper open only once, so every
								// later column header is written into the nested row.
								useFixed = false;
							}
						}
						RenderColumnHeader( res, c );
					}
					// The four wrapper levels are closed in reverse order only if one was opened;
					// when every column header is fixed, useFixed stays true and there is nothing
					// to close.
					if ( lo.UseFixedHeaders && !useFixed )
					{
						if ( generateLines ) indent = indent.Substring( 0, indent.Length - 1 );
						outdent();
						wsl( res, "</tr>", indent );

						if ( generateLines ) indent = indent.Substring( 0, indent.Length - 1 );
						outdent();
						wsl( res, "</table>", indent );

						if ( generateLines ) indent = indent.Substring( 0, indent.Length - 1 );
						outdent();
						wsl( res, "</div>", indent );

						if ( generateLines ) indent = indent.Substring( 0, indent.Length - 1 );
						outdent();
						wsl( res, "</th>", indent );
					}

				}
				// Reset runs on both the layout and the per-column path, so later rendering is no
				// longer blocked by the stationary-header setting.
				noTemplateRendering = false;
				#endregion
				// END RENDER COLHEADERS ---

				if ( generateLines ) indent = indent.Substring( 0, indent.Length - 1 );
				outdent();
				wsl( res, "</tr></thead>", indent );


				#endregion
				#endregion
			}
			else
			{
				// The placeholder keeps the table's head section present with a single hidden cell
				// when group-by rows replace the normal headers.
				ws( res, "<thead style='display:none'><tr>", indent );
				res.Append( "<th>&nbsp;</th>");
				res.Append( "</tr></thead>");
				if ( generateLines )
					res.Append( newLine );
			}

		}
		
		#region RenderColumnNonSelHeaderStyleClass

		/// <summary>
		/// Generate style class of the column header by header styles of the
		/// layout in which column is exist.
		/// </summary>
		internal override void RenderColumnNonSelHeaderStyleClass()
		{
			// The shared sbRender buffer is cleared, filled by the StringBuilder overload, and
			// written out only when a class attribute was produced.
			sbRender.Remove( 0, sbRender.Length );
			this.RenderColumnNonSelHeaderStyleClass( sbRender );
			if ( sbRender.Length > 0 )
				w( sbRender.ToString() );
		}

		internal override void RenderColumnNonSelHeaderStyleClass(StringBuilder res)
		{
			// An empty merged header style yields no class attribute at all.
			if ( lo.HeaderStyleMerged.IsEmpty( ) )
				return;

			GridItemStyle s = lo.HeaderStyleMerged;
			// The style key combines the grid name and the header class suffix; if GetStyleName
			// returns an empty name, nothing is appended.
			string c = GetStyleName(s, lo.Name + GridRendererBase.DASH + headerClassStr );

			if (c.Length>0)
			{
				res.Append(" class='"+c+"'");
			}
		}
		#endregion

		#region RenderColumnNonSelHeaderBandStyleClass

		/// <summary>
		/// Generate style class of the column header by header styles of the
		/// columns layout band.
		/// </summary>
		internal override void RenderColumnNonSelHeaderBandStyleClass(UltraGridBand band)
		{
			sbRender.Remove( 0, sbRender.Length );
			RenderColumnNonSelHeaderBandStyleClass( sbRender, band );
			if ( sbRender.Length > 0 )
				w( sbRender.ToString( ) );
		}


		internal override void RenderColumnNonSelHeaderBandStyleClass(StringBuilder res, UltraGridBand band)
		{
			if ( band.HeaderStyleMerged.IsEmpty( ) )
				return;

			GridItemStyle s=band.HeaderStyleMerged;
			// The band index is part of the key, so each band's header style gets its own class
			// name, separate from the layout-level one.
			string c = GetStyleName(s, lo.Name + GridRendererBase.DASH + band.Index + GridRendererBase.DASH + headerClassStr );
			if (c.Length>0)
			{
				res.Append(" class='"+c+"'");
			}		
		}
		#endregion
	}
}
