using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI.WebControls;
using Infragistics.WebUI.UltraWebGrid;
using Xunit;

namespace Tests
{
	public class UltraWebGridXmlHttpTests
	{
		static UltraWebGridXmlHttpTests()
		{
			LicenseGrant.For( typeof( UltraWebGrid ) );
		}

		/// <summary>Customers 1 to 12 named C1 to C12, each with an order of ten times its id.</summary>
		private static DataSet Customers()
		{
			DataSet set = new DataSet();
			DataTable customers = set.Tables.Add( "Customers" );
			customers.Columns.Add( "Id", typeof( int ) );
			customers.Columns.Add( "Name", typeof( string ) );
			DataTable orders = set.Tables.Add( "Orders" );
			orders.Columns.Add( "CustomerId", typeof( int ) );
			orders.Columns.Add( "Total", typeof( int ) );
			for ( int i = 1; i <= 12; i++ )
			{
				customers.Rows.Add( i, "C" + i );
				// Each customer's single order totals ten times its id, so C8's order is 80.
				orders.Rows.Add( i, i * 10 );
			}
			set.Relations.Add( "CustomerOrders", customers.Columns["Id"], orders.Columns["CustomerId"] );
			return set;
		}

		/// <summary>A page with a load-on-demand grid "G" beside a label, bound by its InitializeDataSource handler; the requests and events are logged.</summary>
		private static Action<TestPage> Build( List<string> log, Action<UltraWebGrid> setUp = null )
		{
			return p =>
			{
				UltraWebGrid grid = new UltraWebGrid();
				grid.ID = "G";
				grid.Browser = BrowserLevel.Xml;
				grid.DisplayLayout.LoadOnDemand = LoadOnDemand.Xml;
				grid.InitializeDataSource += ( s, e ) => grid.DataSource = Customers();
				// When the request names no band, the middle field is empty, which gives the
				// double space in "LoadChildRows  1".
				grid.XmlHTTPRequest += ( s, e ) => log.Add( e.RequestType + " " + ( e.Band == null ? "" : e.Band.Index.ToString() ) + " " + e.RowIndex );
				grid.UpdateCell += ( s, e ) => log.Add( "cell " + e.Data + ">" + e.Cell.Value );
				grid.DeleteRow += ( s, e ) => log.Add( "delete " + e.Row.Cells[1].Value );
				grid.PageIndexChanged += ( s, e ) => log.Add( "page " + e.OldPageIndex + ">" + e.NewPageIndex );
				grid.UpdateGrid += ( s, e ) => log.Add( "grid" );
				if ( setUp != null )
					setUp( grid );
				// The label lets a test check that an XML answer carries the grid alone.
				p.Form1.Controls.Add( new Label { Text = "elsewhere" } );
				p.Form1.Controls.Add( grid );
			};
		}

		/// <summary>Sends the request as the script does from the first page: its fields, the grid's holding the type and its arguments, escaped.</summary>
		private static string Request( Action<TestPage> build, params string[] parts )
		{
			string html = new TestPage( build ).Run();
			// The request parts are joined with \x01 and posted, escaped, in the grid's field,
			// with the grid as the event target.
			return new TestPage( build ).Run( TestPage.PostBackOf( html, "__EVENTTARGET", "G", "__EVENTARGUMENT", "XmlHttpRequest",
				"G", Uri.EscapeDataString( string.Join( "\x01", parts ) ) ) );
		}

		[Fact]
		public void ExpandingARowLoadsItsChildRowsAloneWithTheGrid()
		{
			List<string> log = new List<string>();
			string first = new TestPage( Build( log ) ).Run();
			Assert.Contains( "igtbl_toggleRow(event,\"G\",\"G_r_1\")", first );
			// Row 1's child rows are not sent until they are asked for.
			Assert.DoesNotContain( "G_cr_1", first );
			Assert.Contains( "\"Xml\":\"True\"", first );

			string answer = Request( Build( log ), "LODXml", "1" );
			Assert.Equal( new[] { "LoadChildRows  1" }, log );
			Assert.Contains( "<tr id='G_cr_1'>", answer );
			// Row 1 is C2, whose order totals 20.
			Assert.Contains( "<td id='G_rc_1_0_1'>20</td>", answer );
			Assert.DoesNotContain( "G_cr_2", answer );
			Assert.DoesNotContain( "elsewhere", answer );
			Assert.Contains( "igtbl_initGrid(\"G\"", answer );
		}

		[Fact]
		public void ScrollingLoadsTheNextRangeOfRows()
		{
			List<string> log = new List<string>();
			// With RowsRange 5, the first page holds rows 0 to 4, which are C1 to C5, and reports
			// RowCount 12.
			Action<TestPage> build = Build( log, g => { g.DisplayLayout.RowsRange = 5; g.DisplayLayout.FrameStyle.Height = Unit.Pixel( 200 ); } );
			string first = new TestPage( build ).Run();
			Assert.Contains( "<td style='height:100%;'><div id='G_div' style='overflow:auto;position:relative;width:100%;height:100%;'>", first );
			Assert.Contains( "G_rc_4_1'>C5<", first );
			Assert.DoesNotContain( "G_rc_5_1", first );
			Assert.Contains( "\"RowCount\":\"12\"", first );

			string answer = Request( build, "NeedMoreRows", "5\x02" + "5" );
			// The answer holds rows 5 to 9, C6 to C10, and nothing on either side of them.
			Assert.Equal( new[] { "LoadMoreRows 0 5" }, log );
			Assert.Contains( "G_rc_5_1'>C6<", answer );
			Assert.Contains( "G_rc_9_1'>C10<", answer );
			Assert.DoesNotContain( "G_rc_4_1", answer );
			Assert.DoesNotContain( "G_rc_10_1", answer );
			// a row past the first range loads its child rows too
			answer = Request( build, "LODXml", "7" );
			// Row 7 is C8, whose order totals 80.
			Assert.Contains( "<td id='G_rc_7_0_1'>80</td>", answer );
		}

		[Fact]
		public void ASortRequestSortsAndGroupsTheBandByTheColumnsItLists()
		{
			List<string> log = new List<string>();
			string answer = Request( Build( log ), "Sort", "-1\x02\x02\x02\x02" + "0|0:false:2" );
			Assert.Equal( new[] { "Sort 0 -1" }, log );
			// Sorting by Id descending puts C12 first.
			Assert.Contains( "G_rc_0_1'>C12<", answer );

			answer = Request( Build( log ), "Sort", "-1\x02\x02\x02\x02" + "0|1:true:1" );
			// With true, the rows come back as group rows by Name.
			Assert.Contains( "<tr id='G_r_1' level='1' groupRow='true'>", answer );
			Assert.Contains( "G_rc_1_0_0'>10<", answer );
		}

		[Fact]
		public void AfterASortTheRequestsFindTheRowsInTheSortOrderTheyCarry()
		{
			// by name descending: C9 … C2, C12, C11, C10, C1
			string sort = "0|1:false:2";
			List<string> log = new List<string>();
			string answer = Request( Build( log, g => g.DisplayLayout.RowsRange = 5 ), "NeedMoreRows", "5\x02" + "5\x02\x02" + sort );
			// In this order, index 5 is C4 and index 9 is C11.
			Assert.Contains( "G_rc_5_1'>C4<", answer );
			Assert.Contains( "G_rc_9_1'>C11<", answer );

			answer = Request( Build( log, g => { g.DisplayLayout.Pager.AllowPaging = true; g.DisplayLayout.Pager.PageSize = 5; } ), "Page", "2", "1", sort );
			Assert.Contains( "G_rc_5_1'>C4<", answer );

			answer = Request( Build( log ), "LODXml", "0\x02\x02" + sort );
			// Row 0 in this order is C9, whose order totals 90.
			Assert.Contains( "G_rc_0_0_1'>90<", answer );

			log.Clear();
			Request( Build( log ), "UpdateRow", "0\x02" + "0\x02" + "0\x02\x02" + "0\x02" + sort + "\x04" + "UpdateCell\x06" + "Name\x02" + "Nine" );
			Request( Build( log ), "DeleteRow", "0\x02" + "1\x02\x02" + "1\x02" + sort );
			// Row 0 is C9 and row 1 is C8, in the sort order carried by each request.
			Assert.Equal( new[] { "UpdateRow 0 -1", "cell C9>Nine", "grid", "DeleteRow 0 1", "delete C8", "grid" }, log );
		}

		[Fact]
		public void APageRequestTurnsToThePageAndOnePastTheLastShowsTheLast()
		{
			List<string> log = new List<string>();
			Action<TestPage> build = Build( log, g => { g.DisplayLayout.Pager.AllowPaging = true; g.DisplayLayout.Pager.PageSize = 5; } );
			string answer = Request( build, "Page", "2", "1" );
			Assert.Equal( new[] { "Page  -1", "page 1>2" }, log );
			Assert.Contains( "G_rc_5_1'>C6<", answer );
			Assert.DoesNotContain( "G_rc_4_1", answer );

			// 12 rows at 5 per page make 3 pages, so asking for page 9 shows the last page, which
			// ends with C12 at index 11.
			answer = Request( build, "Page", "9", "1" );
			Assert.Contains( "G_rc_11_1'>C12<", answer );
			// a row of a later page loads its child rows too
			answer = Request( build, "LODXml", "7" );
			Assert.Contains( "<td id='G_rc_7_0_1'>80</td>", answer );
		}

		[Fact]
		public void AnEditedCellRaisesUpdateCellWithTheNewValue()
		{
			List<string> log = new List<string>();
			string answer = Request( Build( log ), "UpdateCell", "0\x02" + "1\x02" + "3\x02\x02" + "Dee\x02" + "3_1\x02" + "Dee" );
			// Row 3 is C4. UpdateGrid follows the cell update.
			Assert.Equal( new[] { "UpdateCell 0 3", "cell C4>Dee", "grid" }, log );
			Assert.Contains( "G_rc_3_1'>Dee<", answer );
		}

		[Fact]
		public void AnUpdateRowRequestRaisesAddRowAloneForAnAddedRowAndUpdateCellAndUpdateRowForAnEditedOne()
		{
			List<string> log = new List<string>();
			Action<TestPage> build = Build( log, g =>
			{
				g.DisplayLayout.RowsRange = 5;
				g.AddRow += ( s, e ) => log.Add( "add " + e.Row.Index + " " + e.Row.Cells[1].Value );
				g.UpdateRow += ( s, e ) => log.Add( "row " + ( (UltraGridRow)e.Data ).Cells[1].Value + ">" + e.Row.Cells[1].Value );
			} );
			Assert.Contains( "\"Keys\":\"Id\\u0002Name\\u0001CustomerId\\u0002Total\"", new TestPage( build ).Run() );

			Request( build, "UpdateRow", "1\x02" + "0\x02" + "12\x02\x02" + "0\x04" + "AddNewRow\x06\x02\x04" + "CellValues\x06" + "Id\x05" + "0\x05\x03" + "Name\x05" + "1\x05" + "Neo" );
			// The new row takes index 12, after the 12 bound rows, and raises AddRow without
			// UpdateCell or UpdateRow.
			Assert.Equal( new[] { "UpdateRow 0 -1", "add 12 Neo", "grid" }, log );

			log.Clear();
			Request( build, "UpdateRow", "0\x02" + "0\x02" + "3\x02\x02" + "0\x04" + "UpdateCell\x06" + "Name\x02" + "Dee" );
			// In UpdateRow, e.Data holds the row as it was (C4) and e.Row holds it as edited
			// (Dee).
			Assert.Equal( new[] { "UpdateRow 0 -1", "cell C4>Dee", "row C4>Dee", "grid" }, log );
		}

		[Fact]
		public void AnUpdatedRowThatDoesNotShowCarriesItsKeyTyped()
		{
			List<UltraGridRow> rows = new List<UltraGridRow>();
			Action<TestPage> build = Build( new List<string>(), g =>
			{
				g.InitializeLayout += ( s, e ) => e.Layout.Bands[0].DataKeyField = "Id";
				g.XmlHTTPRequest += ( s, e ) => rows.Add( (UltraGridRow)e.Row );
			} );
			// Row 40 is past the 12 rows, so its key comes only from the request, and it is still
			// typed as an int from the Id column.
			Request( build, "UpdateRow", "0\x02" + "0\x02" + "40\x02" + "7\x02" + "0" );
			Assert.Equal( 7, rows[0].DataKey );
		}

		[Fact]
		public void AddDeleteAndCustomRequestsReachTheServer()
		{
			List<string> log = new List<string>();
			Request( Build( log ), "AddNewRow", "0\x02" + "4" );
			Request( Build( log ), "Custom", "anything" );
			Assert.Equal( new[] { "AddNewRow 0 4", "Custom  -1" }, log );

			log.Clear();
			string answer = Request( Build( log, g => g.DisplayLayout.RowsRange = 5 ), "DeleteRow", "0\x02" + "2\x02\x02" + "2\x04\x04" + "x\x03" + "0" );
			// Row 2 is C3. The answer still starts from C1 at index 0.
			Assert.Equal( new[] { "DeleteRow 0 2", "delete C3", "grid" }, log );
			Assert.Contains( "G_rc_0_1'>C1<", answer );
		}
	}
}
