/*
 * Writes the grid's DHTML markup. RenderGrid writes a hidden field named after the grid, then an
 * outer table that holds, in order, the group-by box, the top pager, the top add-new box, a
 * stationary header, a scrolling div with the band tables, a stationary footer, the bottom add-new
 * box and the bottom pager. After that comes a script call that starts the grid on the client with
 * the options from InitOptions. RenderBand calls itself for each row's child rows, so child tables
 * nest inside their parent's rows, and each element id carries the row's level path. Style classes
 * are collected in styleClasses while the markup is written, and the style block is put at the
 * very front only after everything else, so every class lookup must happen before that step.
 */
using System;
using System.Collections.Specialized;
using System.Text;
using System.Web.UI.WebControls;
using Infragistics.WebUI.Shared;

namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// The grid's frame, its bands' tables of rows, the style block, the state field and the init block.
	/// </summary>
	internal partial class RenderDHTMLGrid : GridRendererBase
	{
		/// <summary>
		/// Class-name suffixes. ClassAttribute joins each one to the grid name and band index with
		/// DASH, so all rows, all row selectors and the frame of one band share one class each.
		/// </summary>
		internal const string rowClassStr = "rc";
		internal const string rowSelectorClassStr = "rs";
		internal const string frameClassStr = "fs";

		/// <summary>The classes that the markup uses, with their CSS, for the style block.</summary>
		private readonly ListDictionary styleClasses = new ListDictionary();

		internal RenderDHTMLGrid( UltraGridLayout layout )
		{
			this.lo = layout;
		}

		/// <summary>The page author's class, then the named class that the style block defines from the style's settings.</summary>
		internal override string GetStyleName( GridItemStyle style, string name )
		{
			// An empty result means the style sets nothing that writeStyles emits. In that case
			// only the author's CssClass is returned and no class is registered.
			string css = writeStyles( style, "" );
			if ( css.Length == 0 )
				return style.CssClass;
			// The indexer overwrites any earlier entry, so the same name keeps the CSS from its
			// last call.
			this.styleClasses[name] = css;
			// Trim drops the leading space when CssClass is empty. For example, "" with name
			// "G-0-rc" gives "G-0-rc", not " G-0-rc".
			return ( style.CssClass + " " + name ).Trim();
		}

		internal override string ResolveStyleString( UltraGridColumn column )
		{
			// The class name is built from the band index and a suffix, not from the column, so
			// every header in a band gets the same class.
			return ClassAttribute( column.Band.HeaderStyleMerged, column.Band, headerClassStr );
		}

		internal override string ResolveColumnFooterStyleString( UltraGridColumn column )
		{
			return ClassAttribute( column.Band.FooterStyleMerged, column.Band, footerClassStr );
		}

		private string ClassAttribute( GridItemStyle style, UltraGridBand band, string suffix )
		{
			string name = GetStyleName( style, lo.Name + DASH + band.Index + DASH + suffix );
			// Returns "" rather than class='' when neither the author nor the style gives a class,
			// so the tag gets no attribute at all.
			return name.Length > 0 ? " class='" + name + "'" : "";
		}

		internal override void RenderGrid()
		{
			bool paging = lo.Pager.AllowPaging;
			wl( "<input type=\"hidden\" name=\"" + lo.Name + "\" id=\"" + lo.Name + "\" value=\"\" />" );
			w( "<table id='" + lo.Name + "_main' border='0' cellpadding='0' cellspacing='0'" + ClassAttribute( lo.FrameStyle, lo.Bands[0], frameClassStr ) );
			// The empty summary attribute is written only for Section 508 output.
			wl( lo.Section508Compliant ? " summary=''>" : ">" );
			indent();
			if ( lo.ViewType == ViewType.OutlookGroupBy )
				RenderGroupByBox();
			if ( paging && lo.Pager.PagerAppearance != PagerAppearance.Bottom )
				lo.Pager.RenderPager( this, lo, true );
			if ( ShowsAddNewBox( BoxLocation.Top ) )
				siwl( "<tr><td>" + AddNewBoxMarkup( true ) + "</td></tr>" );
			// RenderHeaderStationary reads currentBand, so it must point at the first band first.
			this.currentBand = lo.Bands[0];
			if ( this.currentBand.HasStationaryHeader )
				RenderHeaderStationary();
			// with the frame's height, the rows' cell takes what the pager and boxes leave, and the rows scroll in it
			string height = lo.FrameStyle.Height.IsEmpty ? "" : "height:100%;";
			siwl( "<tr><td style='" + height + "'><div id='" + lo.Name + "_div' style='overflow:auto;position:relative;width:100%;" + height + "'>" );
			indent();
			RenderBand( lo.Rows, "" );
			outdent();
			siwl( "</div></td></tr>" );
			// RenderBand leaves currentBand at the last band it rendered, which may be a child
			// band. It is reset here so the stationary footer is for the first band.
			this.currentBand = lo.Bands[0];
			if ( this.currentBand.HasStationaryFooter )
				RenderFooterStationary();
			if ( ShowsAddNewBox( BoxLocation.Bottom ) )
				siwl( "<tr><td>" + AddNewBoxMarkup( true ) + "</td></tr>" );
			if ( paging && lo.Pager.PagerAppearance != PagerAppearance.Top )
				lo.Pager.RenderPager( this, lo, false );
			outdent();
			wl( "</table>" );
			// The script comes after the closing table tag, so the elements it looks up by id are
			// already parsed when igtbl_initGrid runs.
			wl( "<script type='text/javascript'>igtbl_initGrid(\"" + lo.Name + "\"," + InitOptions().ToJavaScript() + ");</script>" );

			// This is built last because the GetStyleName calls made while writing the markup
			// above are what fill styleClasses.
			StringBuilder styles = new StringBuilder( "<style type='text/css'>" );
			foreach ( System.Collections.DictionaryEntry entry in this.styleClasses )
				styles.Append( "." ).Append( entry.Key ).Append( "{" ).Append( entry.Value ).Append( "}" );
			// Inserted at position 0, so the style block comes before the hidden field and the
			// table written earlier.
			output.Insert( 0, styles.Append( "</style>" ).Append( newLine ).ToString() );
		}

		/// <summary>The grid's settings, its images and the page author's client handlers, for the init block.</summary>
		private OptionSet InitOptions()
		{
			OptionSet options = new OptionSet();
			// Xml is true only under XmlHTTP load on demand. RowCount counts only the first band's
			// rows collection, not child rows.
			options.SetOptions( "grid", new { UniqueID = lo.Grid.UniqueID, Xml = lo.LoadOnDemand == LoadOnDemand.Xml, RowCount = lo.Rows.Count,
				Page = lo.Pager.CurrentPageIndex }, "UniqueID", "Xml", "RowCount", "Page" );
			ImageUrls images = lo.ImageUrls;
			options.SetOptions( "images", new { Expand = images.ExpandImageResolved, Collapse = images.CollapseImageResolved,
				Blank = images.BlankImageResolved, CurrentRow = images.CurrentRowImageResolved,
				SortAscending = images.SortAscendingResolved, SortDescending = images.SortDescendingResolved },
				"Expand", "Collapse", "Blank", "CurrentRow", "SortAscending", "SortDescending" );
			// Each SetOptions call names a group, a source object and the property names it lists.
			// Here the source is the layout's ClientSideEvents.
			options.SetOptions( "events", lo.ClientSideEvents, "InitializeLayoutHandler", "ColumnHeaderClickHandler", "DblClickHandler",
				"BeforeRowExpandedHandler", "AfterRowExpandedHandler", "BeforeRowCollapsedHandler", "AfterRowCollapsedHandler",
				"BeforeSelectChangeHandler", "AfterSelectChangeHandler", "BeforeRowActivateHandler", "AfterRowActivateHandler",
				"BeforeColumnSizeChangeHandler", "AfterColumnSizeChangeHandler", "BeforeColumnMoveHandler", "AfterColumnMoveHandler",
				"BeforeXmlHttpRequest", "AfterXmlHttpResponseProcessed", "BeforeSortColumnHandler", "AfterSortColumnHandler", "CellClickHandler",
				"RowSelectorClickHandler", "BeforeCellChangeHandler", "CellChangeHandler", "XmlVirtualScrollHandler", "KeyDownHandler", "KeyUpHandler",
				"MouseDownHandler", "MouseUpHandler", "MouseOverHandler", "MouseOutHandler", "ColumnDragHandler", "InitializeRowHandler" );
			// Editable is true only when ReadOnly is NotSet. Any other ReadOnly value turns
			// editing off on the client.
			options.SetOptions( "edits", new { Editable = lo.ReadOnly == ReadOnly.NotSet, Keys = ColumnKeys() }, "Editable", "Keys" );
			options.SetOptions( "editEvents", lo.ClientSideEvents, "BeforeEnterEditModeHandler", "AfterEnterEditModeHandler", "BeforeExitEditModeHandler",
				"AfterExitEditModeHandler", "BeforeCellUpdateHandler", "AfterCellUpdateHandler", "BeforeRowInsertHandler", "AfterRowInsertHandler",
				"BeforeRowDeletedHandler", "AfterRowDeletedHandler", "EditKeyDownHandler", "EditKeyUpHandler", "BeforeRowUpdateHandler", "AfterRowUpdateHandler" );
			// Entries 0 to 4 are read below as selected rows, selected cells, selected columns,
			// active row and active cell, so SaveClientState must return at least five entries.
			string[] state = lo.Grid.SaveClientState();
			// For Movable and MovableOnServer the AllowSizing argument is not used, because
			// ClientColumns only compares sizing when moving is null.
			options.SetOptions( "state", new { SelectedRows = state[0], SelectedCells = state[1], SelectedColumns = state[2], ActiveRow = state[3], ActiveCell = state[4],
				Sizable = ClientColumns( AllowSizing.Free, null ), Movable = ClientColumns( AllowSizing.NotSet, AllowColumnMoving.OnClient ),
				MovableOnServer = ClientColumns( AllowSizing.NotSet, AllowColumnMoving.OnServer ), PostBack = lo.Grid.HandledClicks(), Sortable = SortableColumns() },
				"SelectedRows", "SelectedCells", "SelectedColumns", "ActiveRow", "ActiveCell", "Sizable", "Movable", "MovableOnServer", "PostBack", "Sortable" );
			return options;
		}

		/// <summary>Each band's column keys in column order, '\x02' between columns and '\x01' between bands: the UpdateRow request names a row's cells by key.</summary>
		private string ColumnKeys()
		{
			// A separator goes before every band and column except those with index 0. For
			// example, band 0 with keys A and B and band 1 with key C give "A\x02B\x01C". This
			// relies on bands and columns being enumerated in index order starting at 0.
			StringBuilder keys = new StringBuilder();
			foreach ( UltraGridBand band in lo.Bands )
			{
				keys.Append( band.Index > 0 ? "\x01" : "" );
				foreach ( UltraGridColumn column in band.Columns )
					keys.Append( column.Index > 0 ? "\x02" : "" ).Append( column.Key );
			}
			return keys.ToString();
		}

		/// <summary>The header ids ("band_column") of the columns that may be sized freely, or moved as the setting says.</summary>
		private string ClientColumns( AllowSizing sizing, AllowColumnMoving? moving )
		{
			// When moving is null, each column's own resize setting is tested. Otherwise the
			// band's moving setting is tested, so either every column of a band is listed or none
			// is. Each id ends with ';', for example "0_1;1_2;".
			StringBuilder ids = new StringBuilder();
			foreach ( UltraGridBand band in lo.Bands )
				foreach ( UltraGridColumn column in band.Columns )
					if ( moving == null ? column.AllowResizeResolved == sizing : lo.Grid.MovingResolved( band ) == moving )
						ids.Append( band.Index + "_" + column.Index + ";" );
			return ids.ToString();
		}

		/// <summary>True when the band's AddNewRow shows at the place among its rows; the first band's goes into a stationary header or footer where there is one.</summary>
		private static bool ShowsAddNewRow( UltraGridBand band, AddNewRowView view )
		{
			// A band with a stationary header never shows a Top AddNewRow among its rows, and one
			// with a stationary footer never shows a Bottom one. RenderHeaderStationary places the
			// Top case instead.
			return band.AddNewRow.VisibleResolved == AddNewRowVisible.Yes && band.AddNewRow.ViewResolved == view
				&& !( view == AddNewRowView.Top ? band.HasStationaryHeader : band.HasStationaryFooter );
		}

		internal override void RenderAddNewRowStationary( AddNewRowView view )
		{
			// The view argument is not used: the row is always the first band's, with no level, so
			// its id is the grid name plus "_anr".
			siwl( AddNewRowMarkup( lo.Bands[0], "" ) );
		}

		/// <summary>The band's AddNewRow under the parent level ("" or "_&lt;level&gt;"): an empty cell a column, in its style, that the script edits.</summary>
		private string AddNewRowMarkup( UltraGridBand band, string parentLevel )
		{
			// The same inline CSS from the AddNewRow style is repeated on every cell.
			string id = lo.Name + "_anr" + parentLevel, style = writeStyles( band.AddNewRow.StyleMerged, "" );
			StringBuilder sb = new StringBuilder( "<tr id='" + id + "' bandNo='" + band.Index + "'>" );
			// This is the same test as expansionArea in RenderBand. The spacer cell lines up with
			// the expand column of the band's rows.
			if ( lo.Bands.Count > 1 && lo.ViewType != ViewType.Flat && !lo.Grid.IsDesign )
				sb.Append( "<td>" + nbsp + "</td>" );
			if ( band.RowSelectorsResolved != RowSelectors.No )
				sb.Append( "<td>" + nbsp + "</td>" );
			foreach ( UltraGridColumn column in band.Columns )
				if ( HasCell( column ) )
					sb.Append( "<td id='" + lo.Name + "_anc" + parentLevel + "_" + column.Index + "' style='" + style + ( column.Hidden ? "display:none;" : "" ) + "'>" + nbsp + "</td>" );
			return sb.Append( "</tr>" ).ToString();
		}

		/// <summary>Under XmlHTTP load on demand with a range, the first band shows only the range's rows from the row asked for.</summary>
		private bool InRowsRange( UltraGridRow row )
		{
			int start = lo.Grid.rowToStart;
			// && binds tighter than ||, so the range test applies only to first-band rows under
			// Xml loading with a positive RowsRange. For example, start 20 and RowsRange 10 keep
			// rows 20 to 29. A RowsRange of 0 or less keeps every row.
			return lo.LoadOnDemand != LoadOnDemand.Xml || lo.RowsRange <= 0 || row.Band.Index > 0 || row.Index >= start && row.Index < start + lo.RowsRange;
		}

		/// <summary>The band's table: headers, the rows with their child rows, footers.</summary>
		private void RenderBand( RowsCollection rows, string parentLevel )
		{
			UltraGridBand band = rows.Band;
			// Expand cells exist only when there is more than one band, the view is not Flat and
			// the grid is not in design mode. The same test sizes the spacer cells in
			// AddNewRowMarkup.
			bool expansionArea = lo.Bands.Count > 1 && lo.ViewType != ViewType.Flat && !lo.Grid.IsDesign;
			this.currentBand = band;
			// These shared fields are read by the header and footer helpers called below. A nested
			// RenderBand call overwrites them.
			this.currentRows = rows;
			// The table id is "<name>_t" plus the parent level, for example "G_t" for the root and
			// "G_t_3" under row 3. border-collapse:collapse is added only when cell spacing is 0
			// and the band's setting is not Separate.
			siwl( "<table id='" + lo.Name + "_t" + parentLevel + "' bandNo='" + band.Index + "' border='0' cellpadding='" + band.CellPaddingResolved
				+ "' cellspacing='" + band.CellSpacingResolved + "'" + ( lo.Section508Compliant ? " summary=''" : "" ) + " style='table-layout:fixed;"
				+ ( band.CellSpacingResolved > 0 || band.BorderCollapseResolved == BorderCollapse.Separate ? "" : "border-collapse:collapse;" )
				+ "' ondblclick='igtbl_cellDblClick(event,\"" + lo.Name + "\");'>" );
			indent();
			StringBuilder res = new StringBuilder();
			RenderColumnsHeaders( res, band, "" );
			w( res.ToString() );
			siwl( "<tbody>" );
			indent();
			// Both class attributes are worked out once per band table and reused for every row in
			// it.
			string rowClass = ClassAttribute( band.RowStyleMerged, band, rowClassStr );
			string selectorClass = ClassAttribute( band.RowSelectorStyleMerged, band, rowSelectorClassStr );
			if ( ShowsAddNewRow( band, AddNewRowView.Top ) )
				siwl( AddNewRowMarkup( band, parentLevel ) );
			foreach ( UltraGridRow row in rows )
			{
				// Skipped rows keep their index, so ids always use the row's real index and never
				// its position on the page.
				if ( !OnCurrentPage( row ) || !InRowsRange( row ) )
					continue;
				// Substring(1) drops the parent level's leading underscore. For example, parent
				// "_2_5" and row 1 give "2_5_1", while the root row 5 gives "5".
				string level = ( parentLevel.Length > 0 ? parentLevel.Substring( 1 ) + "_" : "" ) + row.Index;
				if ( row is GroupByRow )
				{
					// Group-by rows are handed to RenderGroupByRow with their level and get no
					// data cells or child table here.
					RenderGroupByRow( (GroupByRow)row, level );
					continue;
				}
				string id = lo.Name + "_r_" + level;
				bool children = expansionArea && row.HasRows, open = children && row.Expanded;
				// Expanded rows always render their children. Collapsed rows render them hidden,
				// except under Xml load on demand, where collapsed children are left out.
				bool rendersChildren = open || children && lo.LoadOnDemand != LoadOnDemand.Xml;
				siw( "<tr id='" + id + "' level='" + level + "'>" );
				if ( expansionArea )
					w( "<td id='" + id + "_e'>" + ( children ? "<img src='" + ( open ? lo.ImageUrls.CollapseImageResolved : lo.ImageUrls.ExpandImageResolved ) + "' border='0' imgType='expand'"
						+ ( lo.Section508Compliant ? " alt=''" : "" ) + " onclick='igtbl_toggleRow(event,\"" + lo.Name + "\",\"" + id + "\");' />" : nbsp ) + "</td>" );
				if ( band.RowSelectorsResolved != RowSelectors.No )
					w( "<td id='" + lo.Name + "_l_" + level + "'" + selectorClass + "><img src='" + lo.ImageUrls.BlankImageResolved
						+ "' border='0' imgType='blank' style='visibility:hidden;'" + ( lo.Section508Compliant ? " alt=''" : "" ) + " /></td>" );
				foreach ( UltraGridColumn column in band.Columns )
					if ( HasCell( column ) )
						w( "<td id='" + lo.Name + "_rc_" + level + "_" + column.Index + "'" + rowClass
							+ ( column.Hidden ? " style='display:none;'" : "" ) + ">" + CellText( row, column ) + "</td>" );
				wl( "</tr>" );
				if ( rendersChildren )
				{
					// The child row's first cell sits under the expand column and the second spans
					// CellCount(band) columns. It is hidden when the parent is collapsed.
					siwl( "<tr id='" + lo.Name + "_cr_" + level + "'" + ( open ? "" : " style='display:none;'" ) + "><td>" + nbsp + "</td><td colspan='" + CellCount( band ) + "'>" );
					indent();
					// Passing "_" plus the level makes the child rows' levels extend this row's,
					// for example "3" then "3_0".
					RenderBand( row.Rows, "_" + level );
					outdent();
					siwl( "</td></tr>" );
				}
			}
			if ( ShowsAddNewRow( band, AddNewRowView.Bottom ) )
				siwl( AddNewRowMarkup( band, parentLevel ) );
			outdent();
			siwl( "</tbody>" );
			// The recursion above left currentBand at a child band, so it is set back before this
			// band's footers are written.
			this.currentBand = band;
			RenderColumnsFooters( rows );
			outdent();
			siwl( "</table>" );
		}
	}
}
