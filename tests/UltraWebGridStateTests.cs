using System;
using System.Collections.Generic;
using Infragistics.WebUI.UltraWebGrid;
using Xunit;

namespace Tests
{
	public class UltraWebGridStateTests
	{
		static UltraWebGridStateTests()
		{
			LicenseGrant.For( typeof( UltraWebGrid ) );
		}

		/// <summary>A grid "G" of customers and their orders whose events are logged; columns move on the server.</summary>
		private static Action<TestPage> Build( List<string> log, bool cancel )
		{
			return p =>
			{
				UltraWebGrid grid = new UltraWebGrid();
				grid.ID = "G";
				grid.Browser = BrowserLevel.UpLevel;
				grid.DisplayLayout.AllowColumnMovingDefault = AllowColumnMoving.OnServer;
				// The handler reads the second selected row, so every post that changes the
				// selection here must select at least two rows.
				grid.SelectedRowsChange += ( s, e ) => { log.Add( "rows " + e.SelectedRows.Count + " " + e.SelectedRows[1].Cells.FromKey( "Name" ).Value ); e.Cancel = cancel; };
				grid.ActiveCellChange += ( s, e ) => { log.Add( "cell " + e.Cell.Value ); e.Cancel = cancel; };
				grid.ExpandRow += ( s, e ) => { log.Add( "expand " + e.Row.Cells[1].Value ); e.Cancel = cancel; };
				grid.ColumnSizeChange += ( s, e ) => { log.Add( "size " + e.Column.Key + " " + e.Column.Width ); e.Cancel = cancel; };
				grid.ColumnMove += ( s, e ) => { log.Add( "move " + e.Column.Key + " " + e.Column.Index ); e.Cancel = cancel; };
				grid.ClickHeader += ( s, e ) => log.Add( "header " + e.Column.Key );
				p.Form1.Controls.Add( grid );
				// Binding happens only on the first request, so whatever a postback shows has come
				// back through the view state.
				p.Load += ( s, e ) => { if ( !p.IsPostBack ) grid.DataSource = UltraWebGridTests.CustomersAndOrders(); };
			};
		}

		/// <summary>Posts the changes as the script writes the state field: the XML escaped.</summary>
		private static string Post( Action<TestPage> build, string changes )
		{
			string html = new TestPage( build ).Run();
			string xml = "<DisplayLayout><StateChanges>" + changes + "</StateChanges></DisplayLayout>";
			// The state travels in the grid's own field, "G", which the grid reads from the
			// rendered page of the first run.
			return new TestPage( build ).Run( TestPage.PostBackOf( html, "G", Uri.EscapeDataString( xml ) ) );
		}

		/// <summary>The client names cells as rendered, so the active cell after the move is still Bob's name.</summary>
		private const string Changes = "<StateChange Type='SelectedRows' Level='0'/><StateChange Type='SelectedRows' Level='1'/>"
			+ "<StateChange Type='ExpandRow' Level='0'/><StateChange Type='ColumnSize' Band='0' Column='1' Value='150px'/>"
			+ "<StateChange Type='ColumnMove' Band='0' Column='1' Value='0'/><StateChange Type='ActiveCell' Level='1_1'/>";

		[Fact]
		public void PostedSelectionActivationExpansionSizeAndMoveRaiseTheirEventsAndRenderTheNewState()
		{
			List<string> log = new List<string>();
			string html = Post( Build( log, false ), Changes );

			// The handlers run in this order, not in the order the changes were posted. "rows 2
			// Bob" means two rows are selected and the second of them is Bob.
			Assert.Equal( new[] { "expand Ann", "size Name 150px", "move Name 0", "cell Bob", "rows 2 Bob" }, log );
			Assert.Contains( "\"SelectedRows\":\"0;1\"", html );
			// After Name moves to index 0, the cell posted as 1_1 renders as 1_0.
			Assert.Contains( "\"ActiveCell\":\"1_0\"", html );
			Assert.Contains( "<tr id='G_cr_0'><td>", html );
			Assert.Contains( "<col width='150px' />", html );
			Assert.Matches( "<th id='G_c_0_0'[^>]*>Name</th>", html );
			Assert.Contains( "<td id='G_rc_1_0'>Bob</td>", html );

			// an empty state field keeps the state through the view state, raising nothing
			log.Clear();
			// This post carries no state field.
			html = new TestPage( Build( log, false ) ).Run( TestPage.PostBackOf( html ) );
			Assert.Empty( log );
			Assert.Contains( "\"SelectedRows\":\"0;1\"", html );
			Assert.Contains( "<tr id='G_cr_0'><td>", html );
			Assert.Contains( "<td id='G_rc_1_0'>Bob</td>", html );
		}

		[Fact]
		public void HandlersThatCancelKeepTheOldState()
		{
			List<string> log = new List<string>();
			string html = Post( Build( log, true ), Changes );

			// All five cancellable handlers still run when they cancel, yet none of their changes
			// are kept: nothing is selected, Ann's child row stays hidden and Name keeps index 1.
			Assert.Equal( 5, log.Count );
			Assert.Contains( "\"SelectedRows\":\"\"", html );
			Assert.Contains( "\"ActiveCell\":\"\"", html );
			Assert.Contains( "<tr id='G_cr_0' style='display:none;'>", html );
			Assert.DoesNotContain( "<col width='150px'", html );
			Assert.Matches( "<th id='G_c_0_1'[^>]*>Name</th>", html );
			Assert.Contains( "<td id='G_rc_1_1'>Bob</td>", html );
		}

		[Fact]
		public void UnknownRowsCellsAndColumnsRaiseNothingWhileAHeaderClickDoes()
		{
			List<string> log = new List<string>();
			// Row 9, cell 7 of row 0 and band 3 do not exist, so those changes are dropped without
			// an event.
			string html = Post( Build( log, false ), "<StateChange Type='ExpandRow' Level='9'/><StateChange Type='ActiveCell' Level='0_7'/>"
				+ "<StateChange Type='ColumnMove' Band='3' Column='0' Value='1'/><StateChange Type='ClickHeader' Band='0' Column='0'/>" );

			Assert.Equal( new[] { "header Id" }, log );
			Assert.Contains( "\"PostBack\":\"ClickHeader;\"", html );
			// Every column in both bands is listed as movable on the server: two in band 0 and
			// three in band 1.
			Assert.Contains( "\"MovableOnServer\":\"0_0;0_1;1_0;1_1;1_2;\"", html );
		}
	}
}
