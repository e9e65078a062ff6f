/*
 * Writes the grid as plain HTML tables with inline styles and no style classes or script.
 * RenderGrid places the pager and add-new boxes above and below the root band table, which gets
 * the id "<name>_main" and the frame's inline CSS. RenderBand calls itself for every row that has
 * child rows, unless the view is Flat. Each child table goes into a cell spanning the parent's
 * visible columns, padded by the band's indentation. RenderAddNewRow and RenderHeaders fill the
 * rows around the data rows.
 */
using System;

namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// The down-level renderer: plain HTML tables for a browser without DHTML, child rows shown under their parent rows, the pager's links posting back.
	/// </summary>
	internal class RenderDnLvlHTML : GridRendererBase
	{
		internal RenderDnLvlHTML( UltraGridLayout layout )
		{
			this.lo = layout;
		}

		internal override void RenderGrid()
		{
			bool paging = lo.Pager.AllowPaging;
			// Any appearance that is neither Top nor Bottom gets a pager in both places.
			if ( paging && lo.Pager.PagerAppearance != PagerAppearance.Bottom )
				lo.Pager.RenderPagerDnLvl( this, lo );
			if ( ShowsAddNewBox( BoxLocation.Top ) )
				wl( AddNewBoxMarkup( false ) );
			RenderBand( lo.Rows, lo.Name + "_main", writeStyles( lo.FrameStyle, "" ) );
			if ( ShowsAddNewBox( BoxLocation.Bottom ) )
				wl( AddNewBoxMarkup( false ) );
			if ( paging && lo.Pager.PagerAppearance != PagerAppearance.Top )
				lo.Pager.RenderPagerDnLvl( this, lo );
		}

		/// <summary>The band's table: a header row, the rows with their child rows, a footer row.</summary>
		private void RenderBand( RowsCollection rows, string id, string css )
		{
			UltraGridBand band = rows.Band;
			bool children = lo.ViewType != ViewType.Flat;
			// The count of visible client columns. It is the colspan for group-by rows, child
			// tables and the AddNewRow.
			int count = 0;
			siwl( "<table" + ( id == null ? "" : " id='" + id + "'" ) + " border='1' cellspacing='" + band.CellSpacingResolved + "' cellpadding='" + band.CellPaddingResolved + "'"
				+ ( lo.Section508Compliant ? " summary=''" : "" ) + ( css.Length > 0 ? " style='" + css + "'" : "" ) + ">" );
			indent();
			if ( band.ColHeadersVisibleResolved != ShowMarginInfo.No )
				RenderHeaders( band, true );
			foreach ( UltraGridColumn column in band.Columns )
				if ( HasCell( column ) && !column.Hidden )
					count++;
			string rowStyle = writeStyles( band.RowStyleMerged, "" );
			RenderAddNewRow( rows, count, AddNewRowView.Top );
			foreach ( UltraGridRow row in rows )
			{
				// Only the paging test applies here. There is no XmlHTTP row range in this
				// renderer.
				if ( !OnCurrentPage( row ) )
					continue;
				siw( "<tr" + ( rowStyle.Length > 0 ? " style='" + rowStyle + "'" : "" ) + ">" );
				if ( row is GroupByRow )
					w( "<td colspan='" + count + "'>" + System.Web.HttpUtility.HtmlEncode( ((GroupByRow)row).Text ) + "</td>" );
				else
					foreach ( UltraGridColumn column in band.Columns )
						if ( HasCell( column ) && !column.Hidden )
							w( "<td>" + CellText( row, column ) + "</td>" );
				wl( "</tr>" );
				// Children are written for every row that has rows, whether it is expanded or not.
				// A null id writes the child table without an id attribute.
				if ( children && row.HasRows )
				{
					siwl( "<tr><td colspan='" + count + "' style='padding-left:" + band.GetIndentationString( true ) + ";'>" );
					indent();
					RenderBand( row.Rows, null, "" );
					outdent();
					siwl( "</td></tr>" );
				}
			}
			RenderAddNewRow( rows, count, AddNewRowView.Bottom );
			if ( band.ColFootersVisibleResolved == ShowMarginInfo.Yes )
				RenderHeaders( band, false );
			outdent();
			siwl( "</table>" );
		}

		/// <summary>The band's AddNewRow at the place: a row whose link posts back "AddNewRow:&lt;band&gt;" with the parent row's level below the first band.</summary>
		private void RenderAddNewRow( RowsCollection rows, int count, AddNewRowView view )
		{
			AddNewRow addNewRow = rows.Band.AddNewRow;
			if ( addNewRow.VisibleResolved != AddNewRowVisible.Yes || addNewRow.ViewResolved != view )
				return;
			// For the first band, Owner is null, so there is no parent part. For example, band 1
			// under the row at level "3" posts "AddNewRow:1:3" and its row id ends in "_anr_3".
			string parent = rows.Owner == null ? "" : rows.Owner.Level, style = writeStyles( addNewRow.StyleMerged, "" );
			string link = lo.Grid.Page.ClientScript.GetPostBackClientHyperlink( lo.Grid, "AddNewRow:" + rows.Band.Index + ( parent.Length > 0 ? ":" + parent : "" ) );
			siwl( "<tr id='" + lo.Name + "_anr" + ( parent.Length > 0 ? "_" + parent : "" ) + "'" + ( style.Length > 0 ? " style='" + style + "'" : "" ) + "><td colspan='" + count
				+ "'><a href=\"" + link + "\">" + System.Web.HttpUtility.HtmlEncode( SR.GetString( "IV_AddNewBox_P_Prompt" ) ) + "</a></td></tr>" );
		}

		/// <summary>The row of the band's column captions, or of its footers.</summary>
		private void RenderHeaders( UltraGridBand band, bool headers )
		{
			string style = writeStyles( headers ? band.HeaderStyleMerged : band.FooterStyleMerged, "" );
			siw( "<tr" + ( style.Length > 0 ? " style='" + style + "'" : "" ) + ">" );
			foreach ( UltraGridColumn column in band.Columns )
			{
				if ( !HasCell( column ) || column.Hidden )
					continue;
				string caption = headers ? column.Header.Caption : column.Footer.Caption;
				// An empty header caption falls back to the column key, or "" if the key is null.
				// Footers have no fallback. An empty caption is written as a non-breaking space.
				if ( headers && caption.Length == 0 )
					caption = column.Key ?? "";
				w( "<th>" + ( caption.Length > 0 ? column.ConvertToBrowserFriendly( caption, false ) : nbsp ) + "</th>" );
			}
			wl( "</tr>" );
		}
	}
}
