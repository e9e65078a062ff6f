using System;
using System.Collections.Generic;
using System.Data;
using Infragistics.WebUI.UltraWebGrid;
using Xunit;

namespace Tests
{
	public class UltraWebGridSortGroupTests
	{
		static UltraWebGridSortGroupTests()
		{
			LicenseGrant.For( typeof( UltraWebGrid ) );
		}

		private static DataTable People()
		{
			DataTable table = new DataTable( "People" );
			table.Columns.Add( "Name", typeof( string ) );
			table.Columns.Add( "City", typeof( string ) );
			table.Columns.Add( "Country", typeof( string ) );
			// The rows start out of order (Dan, Cid, Bob, Ann), and every Country is NO, so that
			// column yields a single group.
			table.Rows.Add( "Dan", "Rome", "NO" );
			table.Rows.Add( "Cid", "Oslo", "NO" );
			table.Rows.Add( "Bob", "Rome", "NO" );
			table.Rows.Add( "Ann", "Oslo", "NO" );
			return table;
		}

		/// <summary>A grid "G" of people whose headers sort several columns and whose columns may be grouped, logging the events; bound on the first request, or on each through InitializeDataSource.</summary>
		private static TestPage Page( List<string> log, bool cancel, bool rebind = false, BrowserLevel browser = BrowserLevel.UpLevel )
		{
			return new TestPage( p =>
			{
				UltraWebGrid grid = new UltraWebGrid();
				grid.ID = "G";
				grid.Browser = browser;
				grid.DisplayLayout.ViewType = ViewType.OutlookGroupBy;
				grid.DisplayLayout.HeaderClickActionDefault = HeaderClickAction.SortMulti;
				grid.DisplayLayout.ReadOnly = ReadOnly.LevelOne;
				grid.InitializeLayout += ( s, e ) => { foreach ( UltraGridColumn c in e.Layout.Bands[0].Columns ) c.AllowGroupBy = AllowGroupBy.Yes; };
				// The indicator is read inside the event, so the log shows the sort direction
				// being applied.
				grid.SortColumn += ( s, e ) => { log.Add( "sort " + grid.Bands[e.BandNo].Columns[e.ColumnNo].Key + " " + grid.Bands[e.BandNo].Columns[e.ColumnNo].SortIndicator ); e.Cancel = cancel; };
				grid.GroupColumn += ( s, e ) => { log.Add( "group " + e.Column.Key ); e.Cancel = cancel; };
				grid.UnGroupColumn += ( s, e ) => log.Add( "ungroup " + e.Column.Key );
				grid.InitializeGroupByRow += ( s, e ) => log.Add( ( (GroupByRow)e.Row ).Text );
				if ( rebind )
					grid.InitializeDataSource += ( s, e ) => grid.DataSource = People();
				p.Form1.Controls.Add( grid );
				// With rebind, the data comes from InitializeDataSource on every request instead
				// of only the first.
				p.Load += ( s, e ) => { if ( !p.IsPostBack && !rebind ) grid.DataSource = People(); };
			} );
		}

		/// <summary>Posts a header click as the script records it, with Ctrl or not.</summary>
		private static string Click( string html, List<string> log, int column, bool ctrl, bool cancel = false, bool rebind = false )
		{
			// Value 'ctrl' marks a Ctrl+click, which adds a column to the sort rather than
			// replacing it.
			string xml = "<DisplayLayout><StateChanges><StateChange Type='SortedColumns' Band='0' Column='" + column + "' Value='" + ( ctrl ? "ctrl" : "" )
				+ "'/></StateChanges></DisplayLayout>";
			return Page( log, cancel, rebind ).Run( TestPage.PostBackOf( html, "G", Uri.EscapeDataString( xml ) ) );
		}

		private static string Names( string html )
		{
			string names = "";
			// Column 0 of every data row is read in document order, including rows inside groups.
			foreach ( System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches( html, "<td id='G_rc_[\\d_]+_0'>(\\w+)</td>" ) )
				names += m.Groups[1].Value + " ";
			return names.Trim();
		}

		[Fact]
		public void AHeaderClickSortsAscendingThenDescendingAndCtrlAddsASecondColumn()
		{
			List<string> log = new List<string>();
			string html = Page( log, false ).Run();
			Assert.Contains( "sortable='0_0'", html );
			Assert.Contains( "\"Sortable\":\"0_0;0_1;0_2;\"", html );

			html = Click( html, log, 0, false );
			Assert.Equal( "Ann Bob Cid Dan", Names( html ) );
			Assert.Matches( "<th id='G_c_0_0'[^>]*>Name<img src='[^']*ig_tblSortAsc.gif' border='0' imgType='sort' /></th>", html );
			html = Click( html, log, 0, false );
			// A second plain click on the same column turns ascending into descending.
			Assert.Equal( "Dan Cid Bob Ann", Names( html ) );

			// City alone, then Ctrl+Name: City ascending, Name descending within it; a plain postback keeps it
			html = Click( html, log, 1, false );
			// Ties keep their previous order: Oslo gives Cid, Ann and Rome gives Dan, Bob.
			Assert.Equal( "Cid Ann Dan Bob", Names( html ) );
			html = Click( html, log, 0, true );
			// Ctrl+Name makes Name a second key, starting ascending, so Ann comes before Cid
			// within Oslo.
			Assert.Equal( "Ann Cid Bob Dan", Names( html ) );
			html = Page( log, false ).Run( TestPage.PostBackOf( html ) );
			Assert.Equal( "Ann Cid Bob Dan", Names( html ) );
			Assert.Equal( new[] { "sort Name Ascending", "sort Name Descending", "sort City Ascending", "sort Name Ascending" }, log );

			// without Ctrl the other sorted column drops out
			html = Click( html, log, 0, false );
			// A plain click on Name turns it descending and drops City from the sort.
			Assert.Equal( "Dan Cid Bob Ann", Names( html ) );
			Assert.DoesNotContain( "Asc.gif' border='0' imgType='sort'", html );
		}

		[Fact]
		public void ACancelledSortKeepsTheOrderAndARebindingGridKeepsItsSort()
		{
			List<string> log = new List<string>();
			// A cancelled sort leaves the source order and shows no sort image.
			string html = Click( Page( log, true ).Run(), log, 0, false, true );
			Assert.Equal( "Dan Cid Bob Ann", Names( html ) );
			Assert.DoesNotContain( "imgType='sort'", html );

			// A grid that rebinds on every request still applies the saved sort to the new rows.
			html = Click( Page( log, false, true ).Run(), log, 0, false, false, true );
			html = Page( log, false, true ).Run( TestPage.PostBackOf( html ) );
			Assert.Equal( "Ann Bob Cid Dan", Names( html ) );
		}

		[Fact]
		public void DroppingAColumnOnTheBoxGroupsTheRowsAndDraggingItOutUngroups()
		{
			List<string> log = new List<string>();
			string html = Page( log, false ).Run();
			Assert.Contains( "<td id='G_groupBox'>Drag a column header here to group by that column</td>", html );

			// The drop puts column 1 of band 0, City, in the group box.
			html = Page( log, false ).Run( TestPage.PostBackOf( html, "__EVENTTARGET", "G", "__EVENTARGUMENT", "GroupByDrop:group:0:1:true:band:0" ) );
			// One group row is initialized per distinct City value, in ascending order, with its
			// item count.
			Assert.Equal( new[] { "group City", "City: Oslo (2 items)", "City: Rome (2 items)" }, log );
			Assert.Contains( "<span id='G_gb_0_1'", html );
			Assert.Contains( "<tr id='G_r_0' level='0' groupRow='true'><td colspan='3'><img src='/ig_common/Images/ig_tblPlus.gif'", html );
			Assert.Contains( " /> City: Oslo (2 items)</td></tr>", html );
			// Groups render collapsed, and their rows use ids G_rc_group_row_column.
			Assert.Contains( "<tr id='G_cr_1' style='display:none;'>", html );
			Assert.Contains( "<td id='G_rc_1_0_0'>Dan</td>", html );

			// the group survives a postback that expands it, and the expanded group shows its rows
			string xml = "<DisplayLayout><StateChanges><StateChange Type='ExpandRow' Level='0'/></StateChanges></DisplayLayout>";
			// ExpandRow at Level 0 opens the Oslo group.
			html = Page( log, false ).Run( TestPage.PostBackOf( html, "G", Uri.EscapeDataString( xml ) ) );
			Assert.Contains( "<tr id='G_cr_0'><td colspan='3'>", html );
			Assert.Equal( "Cid Ann Dan Bob", Names( html ) );

			// sorting within the groups keeps the open group open
			html = Click( html, log, 0, false );
			// Sorting by Name orders the rows within each group and keeps Oslo open.
			Assert.Equal( "Ann Cid Bob Dan", Names( html ) );
			Assert.Contains( "<tr id='G_cr_0'><td colspan='3'>", html );
			Assert.Contains( "<tr id='G_cr_1' style='display:none;'>", html );

			log.Clear();
			// Value 'false' on ColumnGroup removes City from the group box.
			xml = "<DisplayLayout><StateChanges><StateChange Type='ColumnGroup' Band='0' Column='1' Value='false'/></StateChanges></DisplayLayout>";
			html = Page( log, false ).Run( TestPage.PostBackOf( html, "G", Uri.EscapeDataString( xml ) ) );
			Assert.Equal( new[] { "ungroup City" }, log );
			Assert.DoesNotContain( "groupRow", html );
			// After ungrouping, the earlier Name sort still holds.
			Assert.Equal( "Ann Bob Cid Dan", Names( html ) );
		}

		[Fact]
		public void GroupingByAColumnWithOneValueGivesOneGroupAndACancelledGroupNone()
		{
			List<string> log = new List<string>();
			string html = Page( log, false ).Run();
			string grouped = Page( log, false ).Run( TestPage.PostBackOf( html, "__EVENTTARGET", "G", "__EVENTARGUMENT", "GroupByDrop:group:0:2:true:band:0" ) );
			Assert.Equal( new[] { "group Country", "Country: NO (4 items)" }, log );
			Assert.Single( System.Text.RegularExpressions.Regex.Matches( grouped, "groupRow='true'" ) );
			// Down-level renders the group row as a plain text row.
			Assert.Contains( "<tr><td colspan='2'>Country: NO (4 items)</td></tr>", Page( log, false, false, BrowserLevel.DownLevel ).Run( TestPage.PostBackOf( grouped ) ) );

			// A cancelled group leaves no group rows, and the box shows its prompt again.
			html = Page( log, true ).Run( TestPage.PostBackOf( html, "__EVENTTARGET", "G", "__EVENTARGUMENT", "GroupByDrop:group:0:2:true:band:0" ) );
			Assert.DoesNotContain( "groupRow", html );
			Assert.Contains( ">Drag a column header here", html );
		}
	}
}
