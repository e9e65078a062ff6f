/*
 * Builds the HTML for a grid band's column footers, plus the group-by link that precedes a column
 * header's text. The overloads without a StringBuilder fill either the shared sbRender buffer or a
 * new builder, call the StringBuilder overload, and send the text out through w. The footer is one
 * tfoot row: an optional expansion-area cell, an optional row-selector cell, and then either the
 * band's footer layout or one cell per column. When fixed headers are on, the non-fixed columns
 * are wrapped in a scrolling div and an inner table. The group-by check reads currentRows, which
 * the RowsCollection overload sets for the length of its call.
 */
using System;
using System.Text;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Infragistics.WebUI.UltraWebGrid
{
	internal partial class RenderDHTMLGrid : GridRendererBase
	{
		#region RenderColumnHeaderBeforeText

		internal override void RenderColumnHeaderBeforeText (StringBuilder res, UltraGridColumn column)
		{
			// The group-by link is written only for columns that allow grouping, in an
			// OutlookGroupBy view, on a middle-level browser.
			if ( column.AllowGroupBy == AllowGroupBy.Yes && (lo.ViewType == ViewType.OutlookGroupBy && lo.IsMiddleLevelBrowser()))
			{
				//GroupBy dropdown
				int groupByCols = 0;
				int i = 0;
				// Counts only the leading run of grouped columns in the sorted list, stopping at
				// the first ungrouped one; for example, sorted [grouped, grouped, sorted, grouped]
				// gives 2.
				while (i < column.Band.SortedColumns.Count)
				{
					UltraGridColumn c = column.Band.SortedColumns[i++];
					if (!c.IsGroupByColumn)
						break;
					groupByCols ++;
				}
				// The link appears only while at least two columns stay ungrouped. With 5 columns,
				// 3 grouped gives 3 < 4 and the link is shown; 4 grouped gives 4 < 4 and it is
				// not.
				if (groupByCols < column.Band.Columns.Count - 1)
					res.Append( 
						"<a href=\"javascript:igtbl_doPostBack('" + lo.Grid.UniqueID + "','GroupByDrop:group:" + column.Band.Index.ToString()
						+ ":" + column.Index.ToString() + ":true:band:" + this.currentBand.Index.ToString() + "');\">" + 
						"<img src=\"" + lo.ImageUrls.GroupByImageResolved + "\" border='0'" + (lo.Section508Compliant ? " alt='" + SR.GetString("S508Group") + "'" : "" ) + " onmouseup=\"return igtbl_cancelEvent(event);\" imgType='group' /></a>" );
			}
		}

		#endregion RenderColumnHeaderBeforeText

		//
		// .RenderColumnNonSelFooterStyleClass methods
		//

			#region RenderColumnNonSelFooterStyleClass() [0]

		internal override void RenderColumnNonSelFooterStyleClass ()
		{
			// sbRender is shared, so it is cleared first to keep text from an earlier call out of
			// this output. If no class is produced, nothing is written.
			sbRender.Remove(0, sbRender.Length);
			RenderColumnNonSelFooterStyleClass(sbRender);
			if (sbRender.Length > 0)
				w(sbRender.ToString());
		}

			#endregion RenderColumnNonSelFooterStyleClass() [0]

			#region RenderColumnNonSelFooterStyleClass (StringBuilder) [0]

		internal override void RenderColumnNonSelFooterStyleClass (StringBuilder res)
		{
			// An empty merged footer style produces no class attribute at all.
			if (lo.FooterStyleMerged.IsEmpty())
				return;

			// If GetStyleName returns an empty name, nothing is appended.
			string className = GetStyleName(lo.FooterStyleMerged, lo.Name + GridRendererBase.DASH + GridRendererBase.footerClassStr);
			if (className.Length > 0)
				res.Append(" class='" + className + "'");
		}

			#endregion RenderColumnNonSelFooterStyleClass (StringBuilder) [0]

			#region RenderColumnNonSelFooterBandStyleClass(UltraGridBand band) [0]

		internal override void RenderColumnNonSelFooterBandStyleClass (UltraGridBand band)
		{
			sbRender.Remove(0, sbRender.Length);
			RenderColumnNonSelFooterBandStyleClass(sbRender, band);
			if (sbRender.Length > 0)
				w(sbRender.ToString());
		}

			#endregion RenderColumnNonSelFooterBandStyleClass(UltraGridBand band) [0]

			#region RenderColumnNonSelFooterBandStyleClass(StringBuilder, UltraGridBand) [0]

		internal override void RenderColumnNonSelFooterBandStyleClass (StringBuilder res, UltraGridBand band)
		{
			if (band.FooterStyleMerged.IsEmpty())
				return;

			// The band index goes into the name, so band 2 gets the grid name, a dash, 2, a dash
			// and the footer suffix. Each band's footer style therefore gets its own class.
			string className = GetStyleName(band.FooterStyleMerged, lo.Name + GridRendererBase.DASH + band.Index.ToString() + GridRendererBase.DASH + GridRendererBase.footerClassStr);
			if (className.Length > 0)
				res.Append(" class='" + className + "'");
		}

			#endregion RenderColumnNonSelFooterBandStyleClass(StringBuilder, UltraGridBand) [0]

		//
		//  .Footers methods
		//

			#region RenderColumnsFooters (RowsCollection rows) [0]

		internal override void RenderColumnsFooters (RowsCollection rows)
		{
			StringBuilder res = new StringBuilder();
			string indent = "";

			// Indentation is added only for readable output, meaning a non-Netscape browser
			// without compact rendering. It uses one inchar per nesting level.
			if (!lo.IsNetscape() && !lo.CompactRendering)
			{
				for (int i = 0; i < level; i++)
					indent += inchar;
			}

			// currentRows is set only for this call, so the builder overload can tell group-by
			// rows apart, and is cleared afterwards.
			currentRows = rows;
			RenderColumnsFooters(res, rows.Band, indent);
			currentRows = null;

			w(res.ToString());
		}

			#endregion RenderColumnsFooters (RowsCollection rows) [0]

		internal override void RenderColumnsFooters (StringBuilder res, UltraGridBand band, string indent)
		{
			// hasIndent controls both the newlines and the growth of the indent. A null or empty
			// indent keeps the footer on one line.
			bool hasIndent = (indent != null && indent.Length > 0);

			// not showing footers in grouped data, runtime or design
			if (lo.ViewType==ViewType.OutlookGroupBy && currentRows!=null && currentRows.Count > 0 && currentRows[0] is GroupByRow)
				return;

			// Footers are written only when the band resolves them as visible, and either the band
			// has no stationary footer or the grid is read-only at some level other than LevelTwo.
			if (band.ColFootersVisibleResolved == ShowMarginInfo.Yes &&
				(!band.HasStationaryFooter || lo.ReadOnly != ReadOnly.NotSet && lo.ReadOnly != ReadOnly.LevelTwo)
			)
			{
				ws (res, "<tfoot", indent);

				if (band.FooterStyleMerged.Height != Unit.Empty)
					res.Append( " style='height:" + band.FooterStyleMerged.Height.ToString() + ";'" );

				// Fully interactive grids get the full set of header handlers, keyed by grid name.
				// Read-only levels one and two get the smaller igtblro set, keyed by UniqueID.
				if ( lo.ReadOnly == ReadOnly.NotSet )
				{
					res.Append( " onmousedown='igtbl_headerClickDown(event,\"" + lo.Name + "\");'" );
					res.Append( " onmouseup='igtbl_headerClickUp(event,\"" + lo.Name + "\");'" );
					res.Append( " onmouseout='igtbl_headerMouseOut(event,\"" + lo.Name + "\");'" );
					res.Append( " onmousemove='igtbl_headerMouseMove(event,\"" + lo.Name + "\");'" );
					res.Append( " onmouseover='igtbl_headerMouseOver(event,\"" + lo.Name + "\");'" );
					res.Append( " oncontextmenu='igtbl_headerContextMenu(event,\"" + lo.Name + "\");'" );				} else if ( lo.ReadOnly == ReadOnly.LevelOne || lo.ReadOnly == ReadOnly.LevelTwo ) {
					res.Append( " onmousedown='igtblro_headerClickDown(event);'" );
					res.Append( " onmouseup='igtblro_headerClickUp(event,\"" + lo.Grid.UniqueID + "\");'" );
					res.Append( " onmousemove='igtblro_headerMouseMove(event);'" );
				}

				res.Append("><tr>");
				if (hasIndent) res.Append(newLine);
				if (hasIndent) indent += inchar;
				// footerRows is the footer layout's row count. The leading cells use it for
				// rowspan and to multiply their height.
				int footerRows = band.FooterLayout.GetHeight();

				// The expansion-area placeholder cell appears only with more than one band, in a
				// non-flat view, outside design mode.
				if (lo.Bands.Count > 1 && lo.ViewType != ViewType.Flat && !lo.Grid.IsDesign)
				{
					ws (res, "<th", indent);

					if (band.HasHeaderStyle)
						RenderRowExpAreaBandStyleClass (res, band);
					else
						RenderRowExpAreaStyleClass (res);

					if (band.IndentationResolved == 0 && lo.IsNetscapeUpLevelBrowser())
						res.Append(" style='display:none'");

					if (band.HasFooterLayout && footerRows > 1)
						res.Append(" rowspan='" + footerRows + "'");

					// Height falls back to the band's row height when the footer style has none,
					// and is then multiplied by footerRows. For example, 20px over 3 rows gives
					// 60px. Pixel and point values are cut to whole numbers before multiplying, so
					// 10.5pt over 2 rows gives 20pt. Other unit types are left as they are.
					Unit footerHeight = band.FooterStyleMerged.Height.IsEmpty ? band.RowHeightResolved : band.FooterStyleMerged.Height;
					if (footerRows > 1)
					{
						switch (footerHeight.Type)
						{
							case UnitType.Pixel:
								footerHeight = Unit.Pixel((int) footerHeight.Value * footerRows);
								break;
							case UnitType.Point:
								footerHeight = Unit.Point((int) footerHeight.Value * footerRows);
								break;
							case UnitType.Percentage:
								footerHeight = Unit.Percentage(footerHeight.Value * footerRows);
								break;
						}
					}

					res.Append(" height='" + footerHeight + "'");
					res.Append(">&nbsp;</th>");
					if (hasIndent) res.Append(newLine);
				}

				// The row-selector cell holds only a hidden blank image, which gives it content.
				if (band.RowSelectorsResolved != RowSelectors.No)
				{
					ws (res, "<th", indent);

					if (band.HasHeaderStyle)
						RenderColumnNonSelFooterBandStyleClass (res, band);
					else
						RenderColumnNonSelFooterStyleClass (res);

					if (band.HasFooterLayout && footerRows > 1)
						res.Append(" rowspan='" + footerRows + "'");

					Unit footerHeight = band.FooterStyleMerged.Height.IsEmpty ? band.RowHeightResolved : band.FooterStyleMerged.Height;
					if (footerRows > 1)
					{
						switch (footerHeight.Type)
						{
							case UnitType.Pixel:
								footerHeight = Unit.Pixel((int) footerHeight.Value * footerRows);
								break;
							case UnitType.Point:
								footerHeight = Unit.Point((int) footerHeight.Value * footerRows);
								break;
							case UnitType.Percentage:
								footerHeight = Unit.Percentage(footerHeight.Value * footerRows);
								break;
						}
					}
					res.Append(" height='" + footerHeight + "'");

					res.Append(">");
					res.Append("<img src='" + lo.ImageUrls.BlankImageResolved + "' border='0'" + (lo.Section508Compliant ? " alt=''" : "") + " imgType='blank' style='visibility:hidden;' />");
					res.Append("</th>");
					if (hasIndent) res.Append(newLine);
				}

				// Stationary footer margins turn off template rendering while the footer cells are
				// written; the flag is reset after the row.
				if (lo.StationaryMargins == StationaryMargins.Footer ||
					lo.StationaryMargins == StationaryMargins.HeaderAndFooter)
					noTemplateRendering = true;

				// A non-default footer layout writes its own cells; otherwise each column writes
				// one cell.
				if (!band.FooterLayout.IsDefault())
				{
					band.FooterLayout.Render(res, this, indent);
				}
				else
				{
					// blockFixedOpen is true while the scrolling wrapper has not yet been opened.
					// The wrapper opens at the first non-fixed column, so every later column lands
					// inside it.
					bool blockFixedOpen = lo.UseFixedHeaders;
					foreach (UltraGridColumn column in band.Columns)
					{
						//start fixed header div & table
						if (blockFixedOpen && !column.Header.IsFixed)
						{
							// The colspan covers this column through the band's last one, so index
							// 2 of 6 columns gives 4.
							wsl(res, "<th colspan='" + (column.Band.Columns.Count - column.Index).ToString() + "' style='text-align:left;vertical-align:top;" + "width:100%" + "'>", indent);
							if (hasIndent) indent += inchar;
							// Each nesting step grows the local indent string and also calls
							// this.indent(), keeping both levels in step. The matching outdent
							// calls below undo them.
							this.indent();
							wsl(res, "<div id='" + lo.Name + "_drs' style='overflow:hidden;height:100%;" + "width:100%;" + "position:relative;'>", indent);
							if (hasIndent) indent += inchar;
							this.indent();
							wsl(res, "<table border='0' cellspacing='0' cellpadding='0' style='position:relative;table-layout:fixed;' height='100%'" + (lo.IsNetscapeUpLevelBrowser() ? " width='1'" : string.Empty) + ">", indent);
							
							if (hasIndent) indent += inchar;
							this.indent();
							wsl(res, "<colgroup>", indent);
							if (hasIndent) indent += inchar;
							this.indent();
							// Visible columns get their width cols first, then hidden columns get
							// cols with display none. Grouped columns hidden by the band's setting
							// are skipped in both loops.
							for (int i = column.Index;i < column.Band.Columns.Count; i++)
							{
								UltraGridColumn c = column.Band.Columns[i];
								if (!c.ServerOnly && !c.Hidden)
								{
									if(c.IsGroupByColumn && c.Band.GroupByColumnsHiddenResolved != GroupByColumnsHidden.No)
										continue;
									wsl(res, "<col width='" + c.WidthResolved.ToString() + "' />", indent);
								}
							}
							for (int i = column.Index;i < column.Band.Columns.Count; i++)
							{
								UltraGridColumn c = column.Band.Columns[i];
								if (!c.ServerOnly && c.Hidden)
								{
									if (c.IsGroupByColumn && c.Band.GroupByColumnsHiddenResolved != GroupByColumnsHidden.No)
										continue;
									wsl(res, "<col width='1px' style='display:none;' />", indent);
								}
							}
							if (hasIndent) indent = indent.Substring(0, indent.Length - 1);
							outdent();
							wsl(res, "</colgroup>", indent);
							wsl(res, "<tr>", indent);
							if (hasIndent) indent += inchar;
							this.indent();
							blockFixedOpen = false;
						}
						// render footer cell
						RenderColumnFooter (res, column);
					}
					// The four wrapper elements are closed in reverse order only if they were
					// opened. If every column is fixed, blockFixedOpen stays true and nothing is
					// written.
					if (lo.UseFixedHeaders && !blockFixedOpen)
					{
						//close fixed header div & table
						if (hasIndent) indent = indent.Substring(0, indent.Length - 1);
						outdent();
						wsl(res, "</tr>", indent);
						if (hasIndent) indent = indent.Substring(0, indent.Length - 1);
						outdent();
						wsl(res, "</table>", indent);
						if (hasIndent) indent = indent.Substring(0, indent.Length - 1);
						outdent();
						wsl(res, "</div>", indent);
						if (hasIndent) indent = indent.Substring(0, indent.Length - 1);
						outdent();
						wsl(res, "</th>", indent);
					}
				}
				// Cleared here so the suppression does not carry over to later rendering.
				noTemplateRendering = false;
				if (hasIndent) indent = indent.Substring(0, indent.Length - 1);
				wsl(res, "</tr></tfoot>", indent);
			}
		}
	}
}
