/*
 * Renders the grid's stationary footer as HTML. The outer row and cell wrap a div and a
 * fixed-layout table. That table holds a colgroup mirroring the band's columns, an optional bottom
 * add-new row, and a tfoot. The tfoot holds the indentation cell, the row-selector cell, and
 * either the custom footer layout or one footer per column of band 0. The shared currentRows field
 * is set just before each footer Render call and reset to null afterward, so footers see their
 * rows only during that call. GetNGRowsCount and GetNGRow count and index data rows nested under
 * group-by rows.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;
using System.Resources;
using System.Xml;
using System.Text;
using Infragistics.WebUI.Shared;

namespace Infragistics.WebUI.UltraWebGrid {
	/// <summary>
	/// Rendering Engine
	/// </summary>
	internal partial class RenderDHTMLGrid : GridRendererBase {
		#region Declarations

		/// <summary>
		/// Rows whose footers are being rendered; non-null only while a footer or footer layout
		/// Render call is running.
		/// </summary>
		internal RowsCollection currentRows;

		#endregion declarations

		#region GridRendererBase overriden methods

		/// <summary>
		/// Renders summaries area
		/// </summary>
		internal override void RenderFooterStationary() {
			siw("<tr");

			// An explicit frame height makes this footer row ask for height 1%.
			if (lo.FrameStyle.Height != Unit.Empty)
				w(" style='height:1%;'");

			//get the indentation of the leading group-by columns
			int groupByIndent = 0;
			// Adds band 0's indentation once for each leading group-by column in sort order and
			// stops at the first other column. For example, sorted [GroupBy A, GroupBy B, C] with
			// indentation 22 gives 44.
			int cs_index = 0;
			while (cs_index < lo.Bands[0].SortedColumns.Count)
				if (lo.Bands[0].SortedColumns[cs_index++].IsGroupByColumn)
					groupByIndent += lo.Bands[0].IndentationResolved;
				else
					break;

			// Padding-left is applied only when band 0 is grouped, the outlook group-by margin
			// option is on and the indent is positive. The div is position:relative only outside
			// design mode.
			swl("><td style='overflow:hidden;width:100%;",
				lo.Bands[0].IsGrouped() && lo.StationaryMarginsOutlookGroupBy && groupByIndent > 0
					? concat("padding-left:", groupByIndent.ToString(), "px;")
					: string.Empty,
				"'><div id='", lo.Name, "_fdiv' style='overflow:hidden;width:100%;",
				lo.Grid.IsDesign ? string.Empty : "position:relative;",
				"'>");
			indent();

			// A result of -1 means no pixel width is written for the table.
			int tableWidth = TopTableWidth();

			// border-collapse:collapse is emitted only when cell spacing is zero and borders do
			// not resolve to Separate.
			siw("<table border='0' cellpadding='", currentBand.CellPaddingResolved.ToString(),
				"' cellspacing='", currentBand.CellSpacingResolved.ToString(), "'",
				lo.Section508Compliant ? " summary=''" : "",
				" style='position:relative;",
				currentBand.CellSpacingResolved > 0 || currentBand.BorderCollapseResolved == BorderCollapse.Separate
				? "" : "border-collapse:collapse;",
				"table-layout:fixed;height:100%;",
				tableWidth != -1 ? concat("width:", tableWidth.ToString(), "px;") : string.Empty,
				"' bandNo='0'");

			// Table event attributes are added whenever the add-new row is visible at the bottom,
			// even if the band is grouped.
			if (currentBand.AddNewRow.VisibleResolved == AddNewRowVisible.Yes &&
				currentBand.AddNewRow.ViewResolved == AddNewRowView.Bottom)
				RenderTableEvent();
			
			swl(">");
			indent();
			
			siwl("<colgroup>");
			indent();
			// Footer layout height in rows; used below as the rowspan and height multiplier of the
			// indentation and row-selector cells.
			int footerRows = currentBand.FooterLayout.GetHeight();
			
			// band indentation
			if (lo.Bands.Count > 1 && lo.ViewType != ViewType.Flat && !lo.Grid.IsDesign)
				siwl("<col width='", lo.Rows.Band.GetIndentationString(true), "'",
					lo.Rows.Band.IndentationResolved == 0 ? " style='display:none'" : string.Empty,
					" />");
			
			// row selector
			if (lo.Rows.Band.RowSelectorsResolved != RowSelectors.No)
				siwl("<col width='", lo.Rows.Band.GetRowSelectorWidthString(), "' />");

			// band's columns
			foreach (UltraGridColumn column in currentBand.Columns) {
				// Visible, non-server-only columns get their resolved width. Group-by columns are
				// included only when the band does not hide them.
				if (!column.ServerOnly && !column.Hidden)
					if (!column.IsGroupByColumn || column.Band.GroupByColumnsHiddenResolved == GroupByColumnsHidden.No)
						siwl("<col width='", column.WidthResolved.ToString(), "'",
							" />");
			}
			
			// Hidden columns are appended after all visible ones with width 1, so col order
			// differs from band order when a hidden column sits between visible ones.
			foreach (UltraGridColumn column in currentBand.Columns) {
				if (column.Hidden && !column.ServerOnly)
					if (!column.IsGroupByColumn || column.Band.GroupByColumnsHiddenResolved == GroupByColumnsHidden.No)
						siwl("<col width='1' style='display:none;' />");
			}

			outdent();
			siwl("</colgroup>");
			
			// The bottom add-new row goes into a tbody ahead of the tfoot, but only for an
			// ungrouped band.
			if (currentBand.AddNewRow.VisibleResolved == AddNewRowVisible.Yes &&
				currentBand.AddNewRow.ViewResolved == AddNewRowView.Bottom &&
				!currentBand.IsGrouped() ) {
				siwl("<tbody>");
				indent();
				RenderAddNewRowStationary(AddNewRowView.Bottom);
				outdent();
				siwl("</tbody>");
			}
			siw("<tfoot");
			// At ReadOnly.LevelTwo the tfoot gets the grid name plus "_foot" as its id and a
			// stationary marker.
			if (lo.ReadOnly == ReadOnly.LevelTwo) {
				wf(" id='{0}_foot'", lo.Name);
				w(" stationary='true'");
			}

			// A header with OriginY above 0 means the row layout stacks headers; the scan stops at
			// the first such header.
			bool stacked_headers = false;
			foreach (HeaderBase header in currentBand.HeaderLayout)
				if (header.RowLayoutColumnInfo.OriginY > 0) {
					stacked_headers = true;
					break;
				}

			// The height is taken from the band footer style, then from the layout footer style.
			// The band row height is used only when headers are not stacked. With stacked headers
			// and both footer heights empty, the height stays empty and no height style is
			// written.
			Unit rowHeight = Unit.Empty;
			if (currentBand.FooterStyleMerged.Height.IsEmpty) {
				if (lo.FooterStyleMerged.Height.IsEmpty)
					if (!stacked_headers)
						rowHeight = currentBand.RowHeightResolved;
					else
						rowHeight = lo.FooterStyleMerged.Height;
				else
					rowHeight = lo.FooterStyleMerged.Height;
			} else
				rowHeight = currentBand.FooterStyleMerged.Height;

			swl("><tr");
			if (rowHeight != Unit.Empty)
				w(concat(" style=\"height:", rowHeight.ToString(), "\""));
			w(">");
			indent();
			
			// band's row indendatation column
			if (lo.Bands.Count > 1 && lo.ViewType != ViewType.Flat && !lo.Grid.IsDesign) {
				// Same condition as the indentation col above, so the cell and the col appear
				// together.
				siw("<th");
				if (lo.Bands[0].HasHeaderStyle)
					RenderColumnNonSelFooterBandStyleClass(lo.Bands[0]);
				else
					RenderColumnNonSelFooterStyleClass();

				// On the uplevel Netscape check, a zero-indentation cell is hidden.
				if (currentBand.IndentationResolved == 0 && lo.IsNetscapeUpLevelBrowser())
					w(" style='display:none'");

				// Rowspan is written only when a footer layout exists and spans more than one row.
				if (currentBand.HasFooterLayout && footerRows > 1)
					w(concat(" rowspan='", footerRows.ToString(), "'"));

				w(concat(" width='", currentBand.GetIndentationString(true), "'"));

				// The height is the footer style height, or the row height if that is empty.
				Unit height = currentBand.FooterStyleMerged.Height.IsEmpty
								? currentBand.RowHeightResolved
								: currentBand.FooterStyleMerged.Height;
				// Pixel and point values are truncated before multiplying: 20.5px over 3 footer
				// rows gives 60px. Other unit types keep the single-row height.
				if (footerRows > 1) {
					switch (height.Type) {
						case UnitType.Pixel:
							height = Unit.Pixel((int)height.Value * footerRows);
							break;
						
						case UnitType.Point:
							height = Unit.Point((int)height.Value * footerRows);
							break;
						
						case UnitType.Percentage:
							height = Unit.Percentage(height.Value * footerRows);
							break;
					}
				}

				w(concat(" height='", height.ToString(), "'"));
				
				// On the Netscape check, adds left and right header padding and border widths. For
				// each side, a side-specific border width wins over the general width. Padding 2+2
				// and BorderWidth 1 gives 6.
				int indentPaddings = 0;
				if (lo.IsNetscapeUpLevelBrowser()) {
					if (currentBand.HeaderStyleMerged.HasPadding && !currentBand.HeaderStyleMerged.Padding.Left.IsEmpty)
						indentPaddings += (int)currentBand.HeaderStyleMerged.Padding.Left.Value;
					if (currentBand.HeaderStyleMerged.HasPadding && !currentBand.HeaderStyleMerged.Padding.Right.IsEmpty)
						indentPaddings += (int)currentBand.HeaderStyleMerged.Padding.Right.Value;
					if (currentBand.HeaderStyleMerged.HasBorderDetails &&
						!currentBand.HeaderStyleMerged.BorderDetails.WidthLeft.IsEmpty)
						indentPaddings += (int)currentBand.HeaderStyleMerged.BorderDetails.WidthLeft.Value;
					else if (!currentBand.HeaderStyleMerged.BorderWidth.IsEmpty)
						indentPaddings += (int)currentBand.HeaderStyleMerged.BorderWidth.Value;
					
					if (currentBand.HeaderStyleMerged.HasBorderDetails &&
						!currentBand.HeaderStyleMerged.BorderDetails.WidthRight.IsEmpty)
						indentPaddings += (int)currentBand.HeaderStyleMerged.BorderDetails.WidthRight.Value;
					else if (!currentBand.HeaderStyleMerged.BorderWidth.IsEmpty)
						indentPaddings += (int)currentBand.HeaderStyleMerged.BorderWidth.Value;
				}

				// The blank image width is the indentation minus the paddings, floored at 0:
				// indentation 22 with paddings 6 gives 16px. When the paddings are zero, no width
				// attribute is written.
				swl("><img src='", lo.ImageUrls.BlankImageResolved, "' border='0'",
					lo.Section508Compliant ? " alt=''" : "",
					" imgType='blank'",
					indentPaddings > 0 ? concat(" width='", (currentBand.IndentationResolved > indentPaddings
								? currentBand.IndentationResolved - indentPaddings
								: 0).ToString(), "px'") : string.Empty,
					" style='visibility:hidden;' /></th>");
			}

			// band's row-selector header
			if (lo.Bands[0].RowSelectorsResolved != RowSelectors.No) {
				// Shown when band 0 has row selectors; the rowspan, width and height come from
				// currentBand.
				siw("<th");
				if (lo.Bands[0].HasHeaderStyle)
					RenderColumnNonSelFooterBandStyleClass(lo.Bands[0]);
				else
					RenderColumnNonSelFooterStyleClass();

				if (currentBand.HasFooterLayout && footerRows > 1)
					w(concat(" rowspan='", footerRows.ToString(), "'"));

				w(concat(" width='", currentBand.GetRowSelectorWidthString(), "'"));

				// The height is resolved and multiplied the same way as for the indentation cell.
				Unit height = currentBand.FooterStyleMerged.Height.IsEmpty
								? currentBand.RowHeightResolved
								: currentBand.FooterStyleMerged.Height;
				if (footerRows > 1) {
					switch (height.Type) {
						case UnitType.Pixel:
							height = Unit.Pixel((int)height.Value * footerRows);
							break;
						
						case UnitType.Point:
							height = Unit.Point((int)height.Value * footerRows);
							break;
						
						case UnitType.Percentage:
							height = Unit.Percentage(height.Value * footerRows);
							break;
					}
				}

				w(concat(" height='", height.ToString(), "'"));

				// Same padding and border sum as for the indentation cell.
				int rowSelectorPaddings = 0;
				if (lo.IsNetscapeUpLevelBrowser()) {
					if (currentBand.HeaderStyleMerged.HasPadding && !currentBand.HeaderStyleMerged.Padding.Left.IsEmpty)
						rowSelectorPaddings += (int)currentBand.HeaderStyleMerged.Padding.Left.Value;
					if (currentBand.HeaderStyleMerged.HasPadding && !currentBand.HeaderStyleMerged.Padding.Right.IsEmpty)
						rowSelectorPaddings += (int)currentBand.HeaderStyleMerged.Padding.Right.Value;
					if (currentBand.HeaderStyleMerged.HasBorderDetails &&
						!currentBand.HeaderStyleMerged.BorderDetails.WidthLeft.IsEmpty)
						rowSelectorPaddings += (int)currentBand.HeaderStyleMerged.BorderDetails.WidthLeft.Value;
					else if (!currentBand.HeaderStyleMerged.BorderWidth.IsEmpty)
						rowSelectorPaddings += (int)currentBand.HeaderStyleMerged.BorderWidth.Value;
					
					if (currentBand.HeaderStyleMerged.HasBorderDetails &&
						!currentBand.HeaderStyleMerged.BorderDetails.WidthRight.IsEmpty)
						rowSelectorPaddings += (int)currentBand.HeaderStyleMerged.BorderDetails.WidthRight.Value;
					else if (!currentBand.HeaderStyleMerged.BorderWidth.IsEmpty)
						rowSelectorPaddings += (int)currentBand.HeaderStyleMerged.BorderWidth.Value;
				}

				// If the row-selector style width is in pixels and larger than the paddings, the
				// image width is that width minus the paddings (30px and 6 gives 24px). Otherwise
				// it is 22 minus the paddings (6 gives 16px), or 22 when the paddings exceed 22
				// (25 gives 22px).
				swl("><img src='", lo.ImageUrls.BlankImageResolved, "' border='0'",
					lo.Section508Compliant ? " alt=''" : "",
					" imgType='blank'",
					rowSelectorPaddings > 0 ? concat(" width='", (!currentBand.RowSelectorStyleMerged.Width.IsEmpty &&
								currentBand.RowSelectorStyleMerged.Width.Type == UnitType.Pixel &&
								currentBand.RowSelectorStyleMerged.Width.Value > rowSelectorPaddings
								? (int)currentBand.RowSelectorStyleMerged.Width.Value - rowSelectorPaddings
								: (rowSelectorPaddings > 22 ? 22 : 22 - rowSelectorPaddings)).ToString(), "px'") : string.Empty,
					" style='visibility:hidden;' /></th>");
			}
			
			// A non-default footer layout renders every footer cell itself, with currentRows
			// pointing at the top-level rows.
			if (!currentBand.FooterLayout.IsDefault()) {
				currentRows = lo.Rows;
				currentBand.FooterLayout.Render(this);
				currentRows = null;
			}
			else {
				// One-shot flag: at the first non-fixed column it opens a wrapper. The flag is
				// then cleared, so later columns render straight into the wrapper's inner row.
				bool useFixedHeaders = lo.UseFixedHeaders;
				foreach (UltraGridColumn column in lo.Bands[0].Columns) {
					if (!column.Header.IsFixed)
						if (useFixedHeaders) {
							// The colspan covers this column and all later ones: 8 columns with
							// the first non-fixed at index 3 gives 5.
							siwl("<th colspan='", (column.Band.Columns.Count - column.Index).ToString(), "' style='text-align:left;vertical-align:top;",
								"width:100%",
								"'>");
							indent();
							siwl("<div id='", lo.Name, "_drs' style='overflow:hidden;height:100%;position:relative;'>");
							indent();
							siwl("<table border='0' cellspacing='0' cellpadding='0' style='position:relative;table-layout:fixed;' height='100%'",
								lo.IsNetscapeUpLevelBrowser() ? " width='1'" : string.Empty, ">");
							indent();

							// band's columns
							siwl("<colgroup>");
							indent();

							// The inner colgroup repeats the visible-then-hidden col order, from
							// this column to the end of the band.
							for (int c = column.Index; c < column.Band.Columns.Count; c++) {
								UltraGridColumn col = column.Band.Columns[c];
								if (!col.ServerOnly && !col.Hidden)
									if (!col.IsGroupByColumn || col.Band.GroupByColumnsHiddenResolved == GroupByColumnsHidden.No)
										siwl("<col width='", col.WidthResolved.ToString(), "'",
											" />");
							}

							// Hidden inner cols use width '1px', where the outer colgroup uses
							// '1'.
							for (int c = column.Index; c < column.Band.Columns.Count; c++) {
								UltraGridColumn col = column.Band.Columns[c];
								if (!col.ServerOnly && col.Hidden)
									if (!col.IsGroupByColumn || col.Band.GroupByColumnsHiddenResolved == GroupByColumnsHidden.No)
										siwl("<col width='1px' style='display:none;' />");
							}

							outdent();
							siwl("</colgroup>");
							siwl("<tr>");
							indent();
							// Cleared here so the wrapper opens only once and the closing block
							// below knows it was opened.
							useFixedHeaders = false;
						}

					// Columns before the first non-fixed one render in the outer row; the rest
					// render inside the wrapper.
					RenderColumnFooter(lo.Rows, column);
				}
				// Closes the wrapper only if it was opened. If every column is fixed, the flag
				// stays true and nothing is closed.
				if (lo.UseFixedHeaders && !useFixedHeaders) {
					outdent();
					siwl("</tr>");
					outdent();
					siwl("</table>");
					outdent();
					siwl("</div>");
					outdent();
					siwl("</th>");
				}
			}
			
			// Closes tr, tfoot, table, div, td and tr in the reverse order they were opened.
			outdent();
			siwl("</tr></tfoot>");
			outdent();
			siwl("</table>");
			outdent();
			siwl("</div></td></tr>");
		}

		/// <summary>
		/// Renders a footer.
		/// </summary>
		/// <param name="rows"></param>
		/// <param name="column"></param>
		internal override void RenderColumnFooter(RowsCollection rows, UltraGridColumn column) {
			// Exposes the rows to the footer's Render call and resets the field afterward.
			currentRows = rows;
			column.Footer.Render(this);
			currentRows = null;
		}
		
		internal override void RenderColumnFooter(StringBuilder res, UltraGridColumn column) {
			// The indent string has one inchar per current level. It stays empty on Netscape or
			// with compact rendering.
			string indentSt = "";
			if (!lo.IsNetscape() && !lo.CompactRendering)
				for (int i = 0; i < level; i++)
					indentSt += inchar;
				
			column.Footer.Render(res, this, indentSt);
		}

		/// <summary>
		/// Render [D]HTML for the footer area
		/// </summary>
		/// <param name="rows"></param>
		/// <param name="column"></param>
		internal override void RenderColumnFooterPreArea(RowsCollection rows, UltraGridColumn column) {
			// Clears the shared sbRender buffer, fills it through the StringBuilder overload, then
			// writes it out.
			sbRender.Remove(0, sbRender.Length);
			RenderColumnFooterPreArea(sbRender, column);
			w(sbRender.ToString());
		}
		internal override void RenderColumnFooterPreArea(StringBuilder res, UltraGridColumn column) {
			// The id joins the grid name, "_f_", currentBand's index, "_" and the column index;
			// band 0, column 4 gives name_f_0_4.
			res.Append(concat(" id='", lo.Name, "_f_", currentBand.Index.ToString(),
				"_", column.Index.ToString(), "'"));

			res.Append(ResolveColumnFooterStyleString(column));

			if (column.Hidden)
				res.Append(" style='display:none;'");
			
			// A width is written only when the stationary margins include the footer.
			if (lo.StationaryMargins == StationaryMargins.Footer ||
				lo.StationaryMargins == StationaryMargins.HeaderAndFooter)
				if (column.WidthResolved != Unit.Empty)
					res.Append(concat(" width='", column.WidthResolved.ToString(), "'"));
			// The height is the band footer style height, or the band row height if that is empty.
			Unit height = column.Band.FooterStyleMerged.Height.IsEmpty
				? column.Band.RowHeightResolved
				: column.Band.FooterStyleMerged.Height;

			// Multiplies by the footer's SpanY only when the band has a header layout and the
			// header's SpanY exceeds 1. Truncation works as in the cells above.
			if (column.Band.HasHeaderLayout && column.Header.RowLayoutColumnInfo.SpanY > 1)
				switch (height.Type) {
					case UnitType.Pixel:
						height = Unit.Pixel((int)height.Value * column.Footer.RowLayoutColumnInfo.SpanY);
						break;

					case UnitType.Point:
						height = Unit.Point((int)height.Value * column.Footer.RowLayoutColumnInfo.SpanY);
						break;

					case UnitType.Percentage:
						height = Unit.Percentage(height.Value * column.Footer.RowLayoutColumnInfo.SpanY);
						break;
				}

			res.Append(concat(" height='", height.ToString(), "'"));
		}

		/// <summary>
		/// When the first row is a GroupByRow, sums the counts of every group's child rows
		/// recursively. Otherwise returns the row count, except for band 0 with XML load on demand,
		/// which uses serverRowsLength.
		/// </summary>
		private static int GetNGRowsCount(RowsCollection rows) {
			if (rows.Count > 0 && rows[0] is GroupByRow) {
				int res = 0;
				for (int i = 0; i < rows.Count; i++)
					res += GetNGRowsCount(rows[i].Rows);
				return res;
			}
			else {
				UltraGridLayout l = rows.Band.Layout;
				return (rows.Band.Index == 0 && l.LoadOnDemand == LoadOnDemand.Xml)
					? l.Grid.serverRowsLength : rows.Count;
			}
		}

		/// <summary>
		/// Maps a flat index to a data row by subtracting each group's count until the index falls
		/// inside a group, then recursing. With groups of 3 and 5 rows, index 4 becomes 1 in the
		/// second group.
		/// </summary>
		private static UltraGridRow GetNGRow(RowsCollection rows, int rowNo) {
			if (rows.Count > 0 && rows[0] is GroupByRow)
				for (int i = 0; i < rows.Count; i++) {
					int cnt = GetNGRowsCount(rows[i].Rows);

					if (rowNo < cnt)
						return GetNGRow(rows[i].Rows, rowNo);
					else
						rowNo -= cnt;
				}

			// Reached for a plain collection, or when the index exceeds every group; the reduced
			// index is then applied to the group-by rows themselves.
			return rows[rowNo];
		}
		#endregion GridRendererBase overriden methods
	} // RenderDHTMLGrid class
}
