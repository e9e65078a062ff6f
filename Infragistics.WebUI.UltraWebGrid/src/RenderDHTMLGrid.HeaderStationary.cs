/*
 * Writes the first band's header as a row of its own above the scrolling rows. A clipped div holds
 * a table whose colgroup sizes the columns and whose thead carries client mouse handlers picked by
 * the ReadOnly setting. The thead has corner cells over the expand and row-selector columns, then
 * the column headers, written either by the band's header layout or column by column. With fixed
 * headers, the non-fixed columns are wrapped in an inner clipped container. The method reads
 * currentBand, which the caller points at the first band. The header helpers below write
 * attributes through the shared sbRender buffer.
 */
namespace Infragistics.WebUI.UltraWebGrid
{
	using System;
	using System.Drawing;
	using System.Text;

	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using System.ComponentModel;
	using Infragistics.WebUI.Shared;

	internal partial class RenderDHTMLGrid : GridRendererBase
	{
		/// <summary>
		/// This buffer is reused by the wrapper methods below. Each one clears it, fills it and
		/// writes it out before returning.
		/// </summary>
		internal StringBuilder sbRender = new StringBuilder();

		internal override void RenderHeaderStationary()
		{
			siw("<tr");
			// When the frame has a height, the header row asks for 1% so that the rows' cell, set
			// to height:100%, takes the rest.
			if ( lo.FrameStyle.Height != Unit.Empty )
				w(" style='height:1%;'");
			int groupByIndent = 0;
			int sortedIndex = 0;
			// This adds one indentation for each leading sorted column that is a group-by column
			// and stops at the first one that is not. For example, sorted columns G1, G2 and S
			// with indentation 20 give 40. The post-increment still runs on the column that ends
			// the loop.
			while ( sortedIndex < lo.Bands[0].SortedColumns.Count && lo.Bands[0].SortedColumns[sortedIndex++].IsGroupByColumn )
				groupByIndent += lo.Bands[0].IndentationResolved;
			// The padding shifts the header right past the group-by indents. It applies only when
			// the first band is grouped and StationaryMarginsOutlookGroupBy is set.
			swl("><td style='overflow:hidden;width:100%;" +
				(lo.IsNetscapeUpLevelBrowser() ? "height:100%;" : "") +
				(lo.Bands[0].IsGrouped() && lo.StationaryMarginsOutlookGroupBy ?  (groupByIndent > 0 ? "padding-left:" + groupByIndent + "px;" : "") : "") + "'><div id='" + lo.Name + "_hdiv' style='overflow:hidden;width:100%;"
				+ ( lo.Grid.IsDesign ? "" : "position:relative;" ) + "'>");
			indent();
			// -1 means no fixed width, and then no width style is written.
			int fixedwidth = TopTableWidth();
			siw("<table border='0' cellpadding='" + currentBand.CellPaddingResolved.ToString() + "' cellspacing='" + currentBand.CellSpacingResolved.ToString() + "'"
				+ (lo.Section508Compliant ? " summary=''" : string.Empty)
				+ " style='position:relative;"+ ( currentBand.CellSpacingResolved > 0 || currentBand.BorderCollapseResolved == BorderCollapse.Separate ? "" : "border-collapse:collapse;" ) + "table-layout:fixed;height:100%;" + ( fixedwidth != -1 ? "width:" + fixedwidth + "px;" : String.Empty ) + "' bandNo='0'");
			// RenderTableEvent is called only when a Top AddNewRow is shown, which is the case
			// where that row goes into this table's tbody further down.
			if ( currentBand.AddNewRow.VisibleResolved == AddNewRowVisible.Yes && currentBand.AddNewRow.ViewResolved == AddNewRowView.Top )
				RenderTableEvent();
			swl(">");
			indent();

			siwl("<colgroup>");
			indent();

			// Same test as the body's expand column. The col is hidden when indentation is 0, so
			// the header stays aligned with the body.
			if ( lo.Bands.Count > 1 && lo.ViewType != ViewType.Flat && !lo.Grid.IsDesign )
				siwl("<col width='" + lo.Rows.Band.GetIndentationString(true) + "'" + (lo.Rows.Band.IndentationResolved == 0 ? " style='display:none'" : String.Empty) + " />");
			if ( lo.Rows.Band.RowSelectorsResolved != RowSelectors.No )
				siwl("<col width='" + lo.Rows.Band.GetRowSelectorWidthString() + "' />");
			// ServerOnly columns get no col at all. Group-by columns are skipped when their band
			// hides them. Visible columns come first and hidden ones after, each hidden one as a
			// 1-wide col with display:none.
			foreach ( UltraGridColumn nextColumn in currentBand.Columns )
				if ( !nextColumn.ServerOnly && !nextColumn.Hidden )
					if ( !nextColumn.IsGroupByColumn || nextColumn.Band.GroupByColumnsHiddenResolved == GroupByColumnsHidden.No )
						siwl("<col width='" + nextColumn.WidthResolved + "'" + " />");
			foreach ( UltraGridColumn nextColumn in currentBand.Columns )
				if ( nextColumn.Hidden && !nextColumn.ServerOnly )
					if ( !nextColumn.IsGroupByColumn || nextColumn.Band.GroupByColumnsHiddenResolved == GroupByColumnsHidden.No )
						siwl("<col width='1' style='display:none;' />");
			outdent();
			siwl("</colgroup>");

			siw("<thead");
			// Only ReadOnly.No gets the full igtbl_ handlers. Every other value gets the igtblro_
			// handlers, plus the "_head" id and the stationary attribute.
			if ( lo.ReadOnly == ReadOnly.No )
			{
				w(" onmousedown='igtbl_headerClickDown(event,\"" + lo.Name + "\");' onmouseup='igtbl_headerClickUp(event,\"" + lo.Name + "\");' onmouseout='igtbl_headerMouseOut(event,\"" + lo.Name + "\");' onmousemove='igtbl_headerMouseMove(event,\"" + lo.Name + "\");' onmouseover='igtbl_headerMouseOver(event,\"" + lo.Name + "\");'");
				w(" oncontextmenu='igtbl_headerContextMenu(event,\"" + lo.Name + "\");'");
				w(" ondblclick='igtbl_cellDblClick(event,\"" + lo.Name + "\");'");
			}
			else
			{
				w(" onmousedown='igtblro_headerClickDown(event);'");
				w(" onmouseup='igtblro_headerClickUp(event,\"" + lo.Grid.UniqueID + "\");'");
				w(" onmousemove='igtblro_headerMouseMove(event);'");
				wf(" id='{0}_head'", lo.Name);
				w(" stationary='true'");
			}
			w("><tr");
			// With fixed headers, the row height is the band's header height, then the layout's
			// header height. It falls back to the band's row height only when no header starts
			// below the first layout row (OriginY > 0); otherwise no height is written.
			if ( lo.UseFixedHeaders )
			{
				bool containsBandedHeaders = false;
				foreach ( HeaderBase nextHeaderBase in currentBand.HeaderLayout )
				{
					if ( nextHeaderBase.RowLayoutColumnInfo.OriginY > 0 )
					{
						containsBandedHeaders = true;
						break;
					}
				}

				Unit headerHeight = Unit.Empty;
				if ( currentBand.HeaderStyleMerged.Height.IsEmpty )
				{
					if ( lo.HeaderStyleMerged.Height.IsEmpty )
					{
						if ( !containsBandedHeaders )
							headerHeight = currentBand.RowHeightResolved;
					}
					else
						headerHeight = lo.HeaderStyleMerged.Height;
				}
				else
					headerHeight = currentBand.HeaderStyleMerged.Height;

				if ( headerHeight != Unit.Empty )
					w(" height='" + headerHeight + "'");
			}
			swl(">");
			indent();
			bool headerLevelCreated = false;
			// The number of layout rows the header uses. Corner cells span that many rows and
			// multiply their height by it.
			int headerHeightMultiplier = currentBand.HeaderLayout.GetHeight();
			if ( lo.Bands.Count > 1 && lo.ViewType != ViewType.Flat && !lo.Grid.IsDesign )
			{
				headerLevelCreated = true;
				siw("<th");
				if ( lo.Bands[ 0 ].HasHeaderStyle ) RenderColumnNonSelHeaderBandStyleClass( lo.Bands[ 0 ] );
				else RenderColumnNonSelHeaderStyleClass();
				// Hidden only for Netscape up-level browsers when indentation is 0.
				if ( currentBand.IndentationResolved == 0 && lo.IsNetscapeUpLevelBrowser() )
					w(" style='display:none'");
				if ( currentBand.HasHeaderLayout && headerHeightMultiplier > 1 )
					w(" rowspan='" + headerHeightMultiplier + "'");
				w(" width='" + currentBand.GetIndentationString(true) + "'");
				// A height over several rows is multiplied. For example, 20px over 2 rows gives
				// 40px. Pixel and point values are cast to int before multiplying, percentages
				// stay fractional, and other unit types are left as they are.
				Unit _height = ( currentBand.HeaderStyleMerged.Height.IsEmpty ? currentBand.RowHeightResolved : currentBand.HeaderStyleMerged.Height );
				if ( headerHeightMultiplier > 1 )
				{
					switch ( _height.Type )
					{
						case UnitType.Percentage: _height = Unit.Percentage( _height.Value * headerHeightMultiplier ); break;
						case UnitType.Pixel: _height = Unit.Pixel( (int)_height.Value * headerHeightMultiplier ); break;
						case UnitType.Point: _height = Unit.Point( (int)_height.Value * headerHeightMultiplier ); break;
					}
				}

				w(" height='" + _height + "'>");

				// A corner image other than ig_tblBlank.gif is shown. If the author set a corner
				// click handler, it is called with the grid name.
				if ( lo.ImageUrls.GridCornerImage != "ig_tblBlank.gif" )
				{
					w("<img src='" + lo.ImageUrls.GridCornerImageResolved + "'" 
						+ ( lo.Section508Compliant ? " alt=''" : String.Empty ) 
						+ " border='0'" + ( lo.ClientSideEvents.GridCornerImageClickHandler.Length == 0 ? "" : " onclick='" + lo.ClientSideEvents.GridCornerImageClickHandler + "(\"" + lo.Name + "\");'" ) + " />" );
				}
				else
				{
					// Only for Netscape up-level browsers, the header's left and right padding and
					// borders are subtracted from the indentation so the blank image plus these
					// fit the cell. Each border uses its detail width, falling back to the overall
					// border width. For example, indentation 22, padding 2+2 and borders 1+1 give
					// 16px, and a result below 0 becomes 0. A sum of 0 writes no width.
					int blankWidth = 0;
					if ( lo.IsNetscapeUpLevelBrowser() )
					{
						if ( currentBand.HeaderStyleMerged.HasPadding && !currentBand.HeaderStyleMerged.Padding.Left.IsEmpty )
							blankWidth += ( int )currentBand.HeaderStyleMerged.Padding.Left.Value;
						if ( currentBand.HeaderStyleMerged.HasPadding && !currentBand.HeaderStyleMerged.Padding.Right.IsEmpty )
							blankWidth += ( int )currentBand.HeaderStyleMerged.Padding.Right.Value;

						if ( currentBand.HeaderStyleMerged.HasBorderDetails && !currentBand.HeaderStyleMerged.BorderDetails.WidthLeft.IsEmpty )
							blankWidth += ( int )currentBand.HeaderStyleMerged.BorderDetails.WidthLeft.Value;
						else
							if ( !currentBand.HeaderStyleMerged.BorderWidth.IsEmpty )
								blankWidth += ( int )currentBand.HeaderStyleMerged.BorderWidth.Value;
						if ( currentBand.HeaderStyleMerged.HasBorderDetails && !currentBand.HeaderStyleMerged.BorderDetails.WidthRight.IsEmpty )
							blankWidth += ( int )currentBand.HeaderStyleMerged.BorderDetails.WidthRight.Value;
						else
							if ( !currentBand.HeaderStyleMerged.BorderWidth.IsEmpty )
								blankWidth += ( int )currentBand.HeaderStyleMerged.BorderWidth.Value;
					}
					w("<img src='" + lo.ImageUrls.BlankImageResolved + "'" 
						+ ( lo.Section508Compliant ? " alt=''" : String.Empty ) 
						+ " border='0'" + ( blankWidth > 0 ? " width='" + (currentBand.IndentationResolved > blankWidth ? currentBand.IndentationResolved - blankWidth : 0) + "px'" : string.Empty ) + " imgType='blank' style='visibility:hidden;' />" );
				}
				swl("</th>");
			}

			if ( lo.Bands[ 0 ].RowSelectorsResolved != RowSelectors.No )
			{
				siw("<th");
				if ( lo.Bands[ 0 ].HasHeaderStyle ) RenderColumnNonSelHeaderBandStyleClass( lo.Bands[ 0 ] );
				else RenderColumnNonSelHeaderStyleClass();
				if ( currentBand.HasHeaderLayout && headerHeightMultiplier > 1 )
					w(" rowspan='" + headerHeightMultiplier + "'");
				w(" width='" + currentBand.GetRowSelectorWidthString() + "'");
				Unit _height = ( currentBand.HeaderStyleMerged.Height.IsEmpty ? currentBand.RowHeightResolved : currentBand.HeaderStyleMerged.Height );
				if ( headerHeightMultiplier > 1 )
				{
					switch ( _height.Type )
					{
						case UnitType.Percentage: _height = Unit.Percentage( _height.Value * headerHeightMultiplier ); break;
						case UnitType.Pixel: _height = Unit.Pixel( (int)_height.Value * headerHeightMultiplier ); break;
						case UnitType.Point: _height = Unit.Point( (int)_height.Value * headerHeightMultiplier ); break;
					}
				}
				w(" height='" + _height + "'>");
				// The row-selector cell shows the corner image only when no expand cell was
				// written before it. Otherwise it gets the blank image.
				if ( !headerLevelCreated && lo.ImageUrls.GridCornerImage != "ig_tblBlank.gif" )
				{
					w("<img src='" + lo.ImageUrls.GridCornerImageResolved + "'" 
						+ ( lo.Section508Compliant ? " alt=''" : String.Empty ) 
						+ " border='0'" + ( lo.ClientSideEvents.GridCornerImageClickHandler.Length == 0 ? "" : " onclick='" + lo.ClientSideEvents.GridCornerImageClickHandler + "(\"" + lo.Name + "\");'" ) + " />" );
				}
				else
				{
					int blankWidth = 0;
					if ( lo.IsNetscapeUpLevelBrowser() )
					{
						if ( currentBand.HeaderStyleMerged.HasPadding && !currentBand.HeaderStyleMerged.Padding.Left.IsEmpty )
							blankWidth += ( int )currentBand.HeaderStyleMerged.Padding.Left.Value;
						if ( currentBand.HeaderStyleMerged.HasPadding && !currentBand.HeaderStyleMerged.Padding.Right.IsEmpty )
							blankWidth += ( int )currentBand.HeaderStyleMerged.Padding.Right.Value;

						if ( currentBand.HeaderStyleMerged.HasBorderDetails && !currentBand.HeaderStyleMerged.BorderDetails.WidthLeft.IsEmpty )
							blankWidth += ( int )currentBand.HeaderStyleMerged.BorderDetails.WidthLeft.Value;
						else
							if ( !currentBand.HeaderStyleMerged.BorderWidth.IsEmpty )
								blankWidth += ( int )currentBand.HeaderStyleMerged.BorderWidth.Value;
						if ( currentBand.HeaderStyleMerged.HasBorderDetails && !currentBand.HeaderStyleMerged.BorderDetails.WidthRight.IsEmpty )
							blankWidth += ( int )currentBand.HeaderStyleMerged.BorderDetails.WidthRight.Value;
						else
							if ( !currentBand.HeaderStyleMerged.BorderWidth.IsEmpty )
								blankWidth += ( int )currentBand.HeaderStyleMerged.BorderWidth.Value;
					}
					// If the row selector has a pixel width greater than the padding and borders,
					// the blank is that width minus them; otherwise it is 22 minus them, floored
					// at 0. For example, 30px with 6 gives 24px, no pixel width with 6 gives 16px,
					// and 25 gives 0.
					w("<img src='" + lo.ImageUrls.BlankImageResolved + "'" 
						+ ( lo.Section508Compliant ? " alt=''" : String.Empty ) 
						+ " border='0'" + ( blankWidth > 0 ? " width='" + ( !currentBand.RowSelectorStyleMerged.Width.IsEmpty && currentBand.RowSelectorStyleMerged.Width.Type == UnitType.Pixel && currentBand.RowSelectorStyleMerged.Width.Value > blankWidth ? ( int )currentBand.RowSelectorStyleMerged.Width.Value - blankWidth : ( blankWidth > 22 ? 0 : 22 - blankWidth ) ) + "px'" : string.Empty ) + " imgType='blank' style='visibility:hidden;' />" );
				}
				swl("</th>");
			}
			// A header layout that is not the default writes all its headers itself. Otherwise
			// each first-band column is written in turn.
			if ( !currentBand.HeaderLayout.IsDefault() )
				currentBand.HeaderLayout.Render( this );
			else
			{
				// Before the first non-fixed column, a container is opened once: a th, a clipped
				// div with id "_drs", and an inner table with its own colgroup and row. Every
				// later column, fixed or not, is written inside it.
				bool renderFixedLevelContainer = lo.UseFixedHeaders;
				foreach ( UltraGridColumn nextColumn in lo.Bands[ 0 ].Columns )
				{
					if ( !nextColumn.Header.IsFixed )
					{
						if ( renderFixedLevelContainer )
						{
							// Spans the rest of the columns from this one. For example, 6 columns
							// with the first non-fixed at index 2 give colspan 4.
							siwl("<th colspan='" + ( nextColumn.Band.Columns.Count - nextColumn.Index ) + "' style='text-align:left;vertical-align:top;" + "width:100%" + "'>");
							indent();
							siwl("<div id='" + lo.Name + "_drs' style='overflow:hidden;height:100%;position:relative;'>"); indent();
							siwl("<table border='0' cellspacing='0' cellpadding='0' style='position:relative;table-layout:fixed;' height='100%'" + ( lo.IsNetscapeUpLevelBrowser() ? " width='1'" : String.Empty ) + ">"); indent();
							siwl("<colgroup>"); indent();
							// Same col rules as the outer colgroup, limited to the columns from
							// here on.
							for ( int i = nextColumn.Index; i < nextColumn.Band.Columns.Count; i++ )
							{
								UltraGridColumn currColumn = nextColumn.Band.Columns[ i ];
								if ( !currColumn.ServerOnly && !currColumn.Hidden )
									if ( !currColumn.IsGroupByColumn || currColumn.Band.GroupByColumnsHiddenResolved == GroupByColumnsHidden.No )
										siwl("<col width='" + currColumn.WidthResolved + "' />");
							}
							for ( int i = nextColumn.Index; i < nextColumn.Band.Columns.Count; i++ )
							{
								UltraGridColumn currColumn = nextColumn.Band.Columns[ i ];
								if ( !currColumn.ServerOnly && currColumn.Hidden )
									if ( !currColumn.IsGroupByColumn || currColumn.Band.GroupByColumnsHiddenResolved == GroupByColumnsHidden.No )
										siwl("<col width='1px' style='display:none;' />");
							}
							outdent();
							siwl("</colgroup>");

							siwl("<tr>");
							indent();
							renderFixedLevelContainer = false;
						}
					}
					RenderColumnHeader( nextColumn );
				}
				// The four elements are closed only if the container was actually opened, meaning
				// at least one column was not fixed.
				if ( lo.UseFixedHeaders && !renderFixedLevelContainer )
				{
					outdent(); siwl("</tr>"); outdent(); siwl("</table>"); outdent(); siwl("</div>"); outdent(); siwl("</th>");
				}
			}
			
			outdent();
			siwl("</tr></thead>");
			outdent();

			if ( currentBand.AddNewRow.VisibleResolved == AddNewRowVisible.Yes && currentBand.AddNewRow.ViewResolved == AddNewRowView.Top )
			{
				siwl("<tbody>");
				indent();

				// When the band is grouped, the tbody is written but left empty.
				if ( !currentBand.IsGrouped() )
					RenderAddNewRowStationary( AddNewRowView.Top );

				outdent();
				siwl("</tbody>");
			}
			
			siwl("</table>");

			outdent();
			siwl("</div></td></tr>");
		}

		internal override void RenderColumnHeader(UltraGridColumn column)
		{
			column.Header.Render( this );
		}

		internal override void RenderColumnHeader(StringBuilder res, UltraGridColumn column)
		{
			// The indent is inchar repeated once per nesting level. It is empty for Netscape or
			// compact rendering.
			string indent = "";
			if ( !lo.IsNetscape() && !lo.CompactRendering )
				for ( int i = 0; i < level; i++ )
					indent += inchar;
			column.Header.Render( res, this, indent );
		}

		internal override void RenderColumnHeaderPreArea(UltraGridColumn column)
		{
			sbRender.Remove(0, sbRender.Length);
			RenderColumnHeaderPreArea( sbRender, column );
			w(sbRender.ToString());
		}
		
		
		internal override void RenderColumnHeaderPreArea( StringBuilder res, UltraGridColumn column )
		{
			// The header id is "<name>_c_<band>_<column>". The title is written only when it is
			// non-empty, after ConvertToBrowserFriendly.
			res.Append(" id='" + lo.Name + "_c_" + column.Band.Index + "_" + column.Index + "'");
			if ( column.Header.Title != null && column.Header.Title.Length > 0 )
				res.Append(" title=\"" + column.ConvertToBrowserFriendly( column.Header.Title, true ) + "\"");

			res.Append(" columnNo='" + column.Index + "'");
			// The width is written only when stationary margins include the header.
			if ( lo.StationaryMargins == StationaryMargins.Header || lo.StationaryMargins == StationaryMargins.HeaderAndFooter )
				if ( column.WidthResolved != Unit.Empty )
					res.Append(" width='" + column.WidthResolved + "'");

			Unit _height = ( column.Band.HeaderStyleMerged.Height.IsEmpty ? column.Band.RowHeightResolved : column.Band.HeaderStyleMerged.Height );
			// A header spanning several layout rows gets its height multiplied by SpanY, in the
			// same way as the corner cells.
			if ( column.Band.HasHeaderLayout && column.Header.RowLayoutColumnInfo.SpanY > 1 )
			{
				switch ( _height.Type )
				{
					case UnitType.Percentage: _height = Unit.Percentage( _height.Value * column.Header.RowLayoutColumnInfo.SpanY ); break;
					case UnitType.Pixel: _height = Unit.Pixel( (int)_height.Value * column.Header.RowLayoutColumnInfo.SpanY ); break;
					case UnitType.Point: _height = Unit.Point( (int)_height.Value * column.Header.RowLayoutColumnInfo.SpanY ); break;
				}
			}

			res.Append(" height='" + _height	+ "'");

			res.Append(ResolveStyleString(column));
			if ( column.Hidden )
				res.Append(" style='display:none;'");

			// The resizable and sortable attributes are written only under ReadOnly LevelOne or
			// LevelTwo. The sortable value uses the same "band_column" form as the ids in the init
			// options.
			if ( lo.ReadOnly == ReadOnly.LevelOne || lo.ReadOnly == ReadOnly.LevelTwo )
				if ( column.AllowResizeResolved == AllowSizing.Free )
					res.Append(" resizable='true'");

			if ( lo.ReadOnly == ReadOnly.LevelOne || lo.ReadOnly == ReadOnly.LevelTwo )
				if ( column.HeaderClickActionResolved == HeaderClickAction.SortMulti || column.HeaderClickActionResolved == HeaderClickAction.SortSingle )
					res.Append(" sortable='" + column.Band.Index + "_" + column.Index + "'");
		}

		internal override void RenderColumnHeaderBeforeText(UltraGridColumn column)
		{
			sbRender.Remove(0, sbRender.Length);
			RenderColumnHeaderBeforeText( sbRender, column );
			w(sbRender.ToString());
		}

	}
}
