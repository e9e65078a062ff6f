using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Web;

namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>Sorting the rows by a band's sorted columns and grouping them under group rows by its group-by columns.</summary>
	public partial class UltraWebGrid
	{
		/// <summary>Sorts by the column as a header click asks: ascending, again descending; without multi the band's other sorted columns drop out; SortColumn may cancel.</summary>
		internal void SortByHeader( UltraGridColumn column, bool multi )
		{
			UltraGridBand band = column.Band;
			ArrayList old = SortState( band );
			if ( !multi )
				foreach ( UltraGridColumn other in band.Columns )
					if ( other != column && !other.IsGroupByColumn && band.SortedColumns.Contains( other ) )
					{
						band.SortedColumns.Remove( other );
						other.SortIndicator = SortIndicator.None;
					}
			column.SortIndicator = column.SortIndicator == SortIndicator.Ascending ? SortIndicator.Descending : SortIndicator.Ascending;
			if ( !band.SortedColumns.Contains( column ) )
				band.SortedColumns.Add( column );
			ChangeSort( band, old, SortColumnHandler, new SortColumnEventArgs( band.Index, column.Index ) );
		}

		/// <summary>Groups the band's rows by the column after its other group-by columns, or ungroups them; GroupColumn or UnGroupColumn may cancel.</summary>
		internal void GroupBy( UltraGridColumn column, bool group )
		{
			UltraGridBand band = column.Band;
			if ( column.IsGroupByColumn == group || group && column.AllowGroupBy == AllowGroupBy.No )
				return;
			ArrayList old = SortState( band );
			band.SortedColumns.Remove( column );
			column.IsGroupByColumn = group;
			if ( group )
			{
				int at = 0;
				while ( at < band.SortedColumns.Count && band.SortedColumns[at].IsGroupByColumn )
					at++;
				band.SortedColumns.Insert( at, column );
				if ( column.SortIndicator != SortIndicator.Descending )
					column.SortIndicator = SortIndicator.Ascending;
			}
			else
				column.SortIndicator = SortIndicator.None;
			ChangeSort( band, old, group ? (Delegate)GroupColumnHandler : UnGroupColumnHandler, new ColumnEventArgs( column ) );
		}

		/// <summary>The band's sorted columns, then each column's group-by flag and sort indicator.</summary>
		private static ArrayList SortState( UltraGridBand band )
		{
			ArrayList state = new ArrayList();
			state.Add( new ArrayList( band.SortedColumns ) );
			foreach ( UltraGridColumn column in band.Columns )
				state.Add( new object[] { column, column.IsGroupByColumn, column.SortIndicator } );
			return state;
		}

		/// <summary>Raises the event; a handler that cancels gets the old sort back, else the rows take the new order.</summary>
		private void ChangeSort( UltraGridBand band, ArrayList old, Delegate handler, CancelableEventArgs e )
		{
			if ( Raise( handler, e ) )
			{
				band.SortedColumns.Clear();
				foreach ( UltraGridColumn column in (ArrayList)old[0] )
					band.SortedColumns.Add( column );
				for ( int i = 1; i < old.Count; i++ )
				{
					object[] column = (object[])old[i];
					((UltraGridColumn)column[0]).IsGroupByColumn = (bool)column[1];
					((UltraGridColumn)column[0]).SortIndicator = (SortIndicator)column[2];
				}
			}
			else if ( lo.Rows.Count == 0 )
				this.needDataBind = true;
			else
				SortRows( lo.Rows );
		}

		/// <summary>Puts the rows, and each level of child rows, in the order of their band's sorted columns, under group rows for its group-by columns.</summary>
		internal void SortRows( RowsCollection rows )
		{
			UltraGridBand band = rows.Band;
			List<UltraGridRow> data = new List<UltraGridRow>();
			DataRows( rows, data );
			if ( band != null && band.SortedColumns.Count > 0 )
			{
				Dictionary<UltraGridRow, int> order = new Dictionary<UltraGridRow, int>();
				for ( int i = 0; i < data.Count; i++ )
					order[data[i]] = i;
				data.Sort( ( a, b ) => { int c = Compare( band, a, b ); return c != 0 ? c : order[a] - order[b]; } );
			}
			ArrayList old = new ArrayList();
			foreach ( UltraGridRow row in rows )
				old.Add( row );
			rows.Clear();
			Group( rows, data, band, 0, old );
			foreach ( UltraGridRow row in data )
				if ( row.HasRows )
					SortRows( row.Rows );
		}

		private static void DataRows( RowsCollection rows, List<UltraGridRow> data )
		{
			foreach ( UltraGridRow row in rows )
				if ( row is GroupByRow )
					DataRows( row.Rows, data );
				else
					data.Add( row );
		}

		private static int Compare( UltraGridBand band, UltraGridRow a, UltraGridRow b )
		{
			foreach ( UltraGridColumn column in band.SortedColumns )
			{
				int c = Comparer.Default.Compare( Value( a, column ), Value( b, column ) );
				if ( c != 0 )
					return column.SortIndicator == SortIndicator.Descending ? -c : c;
			}
			return 0;
		}

		private static object Value( UltraGridRow row, UltraGridColumn column )
		{
			object value = column.Index < row.Cells.Count ? row.Cells[column.Index].Value : null;
			return value is DBNull ? null : value;
		}

		/// <summary>Adds the sorted rows, under a group row for each run of one value of the band's group-by column at the depth, raising InitializeGroupByRow; a group keeps the expansion of the old one of its value.</summary>
		private void Group( RowsCollection rows, List<UltraGridRow> data, UltraGridBand band, int depth, ArrayList old )
		{
			if ( band == null || depth >= band.SortedColumns.Count || !band.SortedColumns[depth].IsGroupByColumn )
			{
				foreach ( UltraGridRow row in data )
					rows.Add( row );
				return;
			}
			UltraGridColumn column = band.SortedColumns[depth];
			for ( int start = 0, end; start < data.Count; start = end )
			{
				object value = Value( data[start], column );
				for ( end = start + 1; end < data.Count && Comparer.Default.Compare( Value( data[end], column ), value ) == 0; end++ )
				{
				}
				GroupByRow group = new GroupByRow();
				group.Band = band;
				group.Column = column;
				group.Value = value;
				group.Rows.Band = band;
				rows.Add( group );
				ArrayList oldRows = new ArrayList();
				foreach ( object row in old )
					if ( row is GroupByRow && ((GroupByRow)row).Column == column && Comparer.Default.Compare( ((GroupByRow)row).Value, value ) == 0 )
					{
						group.Expanded = ((GroupByRow)row).Expanded;
						foreach ( UltraGridRow child in ((GroupByRow)row).Rows )
							oldRows.Add( child );
					}
				Group( group.Rows, data.GetRange( start, end - start ), band, depth + 1, oldRows );
				group.Text = ( column.Header.Caption.Length > 0 ? column.Header.Caption : column.Key ) + ": "
					+ data[start].Cells[column.Index].Text + " (" + ( end - start ) + ( end - start == 1 ? " item)" : " items)" );
				Raise( InitializeGroupByRowHandler, new RowEventArgs( group, null ) );
			}
		}
	}

	internal partial class RenderDHTMLGrid
	{
		/// <summary>The header ids ("band_column") of the columns whose header click sorts.</summary>
		private string SortableColumns()
		{
			StringBuilder ids = new StringBuilder();
			foreach ( UltraGridBand band in lo.Bands )
				foreach ( UltraGridColumn column in band.Columns )
					if ( column.HeaderClickActionResolved == HeaderClickAction.SortSingle || column.HeaderClickActionResolved == HeaderClickAction.SortMulti )
						ids.Append( band.Index + "_" + column.Index + ";" );
			return ids.ToString();
		}

		/// <summary>The box above the grid where headers are dropped to group by their columns: a button for each group-by column, else its prompt.</summary>
		private void RenderGroupByBox()
		{
			StringBuilder buttons = new StringBuilder();
			foreach ( UltraGridBand band in lo.Bands )
				foreach ( UltraGridColumn column in band.SortedColumns )
					if ( column.IsGroupByColumn )
						buttons.Append( "<span id='" + lo.Name + "_gb_" + band.Index + "_" + column.Index + "' style='border:1px solid;padding:2px;margin:2px;'"
							+ " onmousedown='igtbl_groupButtonDown(event,\"" + lo.Name + "\");'>"
							+ column.ConvertToBrowserFriendly( column.Header.Caption.Length > 0 ? column.Header.Caption : column.Key ?? "", false ) + "</span>" );
			string name = GetStyleName( lo.GroupByBox.Style, lo.Name + DASH + "gbb" );
			siwl( "<tr><td id='" + lo.Name + "_groupBox'" + ( name.Length > 0 ? " class='" + name + "'" : "" ) + ">"
				+ ( buttons.Length > 0 ? buttons.ToString() : HttpUtility.HtmlEncode( lo.GroupByBox.Prompt ) ) + "</td></tr>" );
		}

		/// <summary>A group row: its expansion image and text across the row, then its rows, hidden while it is collapsed.</summary>
		private void RenderGroupByRow( GroupByRow row, string level )
		{
			UltraGridBand band = row.Band;
			string id = lo.Name + "_r_" + level;
			int span = CellCount( band ) + ( lo.Bands.Count > 1 && lo.ViewType != ViewType.Flat ? 1 : 0 );
			siwl( "<tr id='" + id + "' level='" + level + "' groupRow='true'><td colspan='" + span + "'><img src='"
				+ ( row.Expanded ? lo.ImageUrls.CollapseImageResolved : lo.ImageUrls.ExpandImageResolved ) + "' border='0' imgType='expand'"
				+ ( lo.Section508Compliant ? " alt=''" : "" ) + " onclick='igtbl_toggleRow(event,\"" + lo.Name + "\",\"" + id + "\");' /> "
				+ HttpUtility.HtmlEncode( row.Text ) + "</td></tr>" );
			siwl( "<tr id='" + lo.Name + "_cr_" + level + "'" + ( row.Expanded ? "" : " style='display:none;'" ) + "><td colspan='" + span + "'>" );
			indent();
			RenderBand( row.Rows, "_" + level );
			outdent();
			siwl( "</td></tr>" );
		}
	}
}
