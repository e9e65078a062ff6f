using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI.WebControls;
using Infragistics.WebUI.UltraWebGrid;
using Xunit;

namespace Tests
{
	public class UltraWebGridEditTests
	{
		static UltraWebGridEditTests()
		{
			LicenseGrant.For( typeof( UltraWebGrid ) );
		}

		/// <summary>A grid "G" of customers and their orders whose edit events are logged; set up further by the test.</summary>
		private static Action<TestPage> Build( List<string> log, Action<UltraWebGrid, TestPage> setUp = null )
		{
			// A builder is returned so that each request constructs a fresh page, as a real
			// postback does.
			return p =>
			{
				UltraWebGrid grid = new UltraWebGrid();
				grid.ID = "G";
				grid.Browser = BrowserLevel.UpLevel;
				grid.UpdateCellBatch += ( s, e ) => log.Add( "cell " + e.Data + ">" + e.Cell.Value );
				grid.UpdateCell += ( s, e ) => log.Add( "single cell" );
				grid.UpdateRow += ( s, e ) => log.Add( "row " + string.Join( ",", (object[])e.Data ) + ">" + Values( e.Row ) );
				grid.AddRow += ( s, e ) => log.Add( "add " + Values( e.Row ) );
				grid.DeleteRow += ( s, e ) => log.Add( "delete " + Values( e.Row ) );
				grid.UpdateGrid += ( s, e ) => log.Add( "grid" );
				if ( setUp != null )
					setUp( grid, p );
				p.Form1.Controls.Add( grid );
				// The grid is bound only on the first request, so a postback must rebuild its rows
				// from saved state.
				p.Load += ( s, e ) => { if ( !p.IsPostBack ) grid.DataSource = UltraWebGridTests.CustomersAndOrders(); };
			};
		}

		private static string Values( UltraGridRow row )
		{
			List<string> values = new List<string>();
			foreach ( UltraGridCell cell in row.Cells )
				values.Add( Convert.ToString( cell.Value ) );
			return string.Join( ",", values );
		}

		/// <summary>Posts the changes as the script writes the state field: the XML escaped.</summary>
		private static string Post( Action<TestPage> build, string changes )
		{
			// The first run renders the page, and its markup supplies the form fields for the
			// postback.
			string html = new TestPage( build ).Run();
			string xml = "<DisplayLayout><StateChanges>" + changes + "</StateChanges></DisplayLayout>";
			// The escaped XML is posted as the value of field "G", the hidden input that carries
			// the grid's state.
			return new TestPage( build ).Run( TestPage.PostBackOf( html, "G", Uri.EscapeDataString( xml ) ) );
		}

		[Fact]
		public void EditedCellsAndDeletedRowsRaiseTheirEventsAndAHandlerSeesTheNewValues()
		{
			List<string> log = new List<string>();
			DataTable table = new DataTable();
			table.Columns.Add( "Id", typeof( int ) );
			table.Columns.Add( "Name", typeof( string ) );
			// Levels read row_column, or parent_child_column for child rows. The table filled in
			// UpdateRow shows that a row handler sees the new values.
			string html = Post( Build( log, ( g, p ) => g.UpdateRow += ( s, e ) => table.Rows.Add( e.Row.Cells[0].Value, e.Row.Cells[1].Value ) ),
				"<StateChange Type='UpdateCell' Level='0_1' Value='Anna'/><StateChange Type='UpdateCell' Level='0_0' Value='7'/>"
				+ "<StateChange Type='DeleteRow' Level='1'/>" );

			// Each cell event carries the old value in Data and runs in the order posted. Then one
			// row event per edited row gives its old and new values, then the delete, then "grid"
			// last. The single-cell event never fires here.
			Assert.Equal( new[] { "cell Ann>Anna", "cell 1>7", "row 1,Ann>7,Anna", "delete 2,Bob", "grid" }, log );
			Assert.Equal( 7, table.Rows[0][0] );
			Assert.Equal( "Anna", table.Rows[0][1] );
			Assert.Contains( "<td id='G_rc_0_1'>Anna</td>", html );
			Assert.DoesNotContain( "Bob", html );
		}

		[Fact]
		public void AHandlersOwnExceptionReachesThePageUnwrapped()
		{
			// ThrowsAny is used because the page may wrap the exception, so the test checks the
			// text for the handler's own exception.
			Exception error = Assert.ThrowsAny<Exception>( () => Post( Build( new List<string>(), ( g, p ) => g.UpdateRow += ( s, e ) => { throw new InvalidOperationException( "refused" ); } ),
				"<StateChange Type='UpdateCell' Level='0_1' Value='Anna'/>" ) );
			Assert.Contains( "InvalidOperationException: refused", error.ToString() );
			Assert.DoesNotContain( "TargetInvocationException", error.ToString() );
		}

		[Fact]
		public void RowsAddedAtTheTopAndUnderARowRaiseAddRowWithTheTypedValues()
		{
			List<string> log = new List<string>();
			// An empty Level adds a top row, which becomes row 2 after the two customers. Band 1
			// at Level 1 adds an order under customer 1, which becomes its third order.
			string html = Post( Build( log ), "<StateChange Type='AddNewRow' Band='0' Level=''/><StateChange Type='UpdateCell' Level='2_1' Value='Cy'/>"
				+ "<StateChange Type='AddNewRow' Band='1' Level='1'/><StateChange Type='UpdateCell' Level='1_2_2' Value='9.5'/>" );

			// The added rows have empty cells apart from the values set, so the Id shows as empty.
			Assert.Equal( new[] { "add ,Cy", "add ,,9.5", "grid" }, log );
			Assert.Contains( "<td id='G_rc_2_1'>Cy</td>", html );
			Assert.Contains( "<td id='G_rc_1_2_2'>9.5</td>", html );
			// The child rows of the customer that received a new order are rendered without
			// display:none.
			Assert.Contains( "<tr id='G_cr_1'><td>", html );
		}

		[Fact]
		public void RefusedValuesAndCancellingHandlersKeepTheOldValuesWhileTheOtherChangesHold()
		{
			List<string> log = new List<string>();
			CompareValidator validator = null;
			string html = Post( Build( log, ( g, p ) =>
			{
				// The validator is attached only on postback, to the Total column of the orders
				// band.
				p.Load += ( s, e ) => { if ( p.IsPostBack ) g.Bands[1].Columns.FromKey( "Total" ).Validators.Add( new ValidatorItem { Value = "V" } ); };
				g.UpdateCellBatch += ( s, e ) => e.Cancel = e.Cell.Column.Key == "Name";
				g.DeleteRow += ( s, e ) => e.Cancel = true;
				validator = new CompareValidator { ID = "V", ControlToValidate = "G", Operator = ValidationCompareOperator.GreaterThanEqual,
					ValueToCompare = "0", Type = ValidationDataType.Double, EnableClientScript = false };
				p.Form1.Controls.Add( validator );
			} ), "<StateChange Type='UpdateCell' Level='0_0_2' Value='-1'/><StateChange Type='UpdateCell' Level='0_1_2' Value='8'/>"
				+ "<StateChange Type='UpdateCell' Level='1_0' Value='abc'/><StateChange Type='UpdateCell' Level='0_1' Value='X'/>"
				+ "<StateChange Type='DeleteRow' Level='1_1'/>" );

			// The value -1 fails the validator and 'abc' does not convert to the int Id, so
			// neither raises a cell event. The cancelled Name change is still logged, and only the
			// order with the accepted 8 raises a row event.
			Assert.Equal( new[] { "cell 7>8", "cell Ann>X", "row 11,1,7>11,1,8", "delete 13,2,", "grid" }, log );
			Assert.False( validator.IsValid );
			// The refused values and the cancelled change keep their old values, and the cancelled
			// delete keeps row G_r_1_1.
			Assert.Contains( "<td id='G_rc_0_0_2'>5.5</td>", html );
			Assert.Contains( "<td id='G_rc_0_1_2'>8</td>", html );
			Assert.Contains( "<td id='G_rc_1_0'>2</td>", html );
			Assert.Contains( "<td id='G_rc_0_1'>Ann</td>", html );
			Assert.Contains( "G_r_1_1", html );
		}

		[Fact]
		public void TheAddNewBoxAndAddNewRowRenderFromTheirSettingsAndTheDownLevelButtonAddsARow()
		{
			List<string> log = new List<string>();
			Action<UltraWebGrid, TestPage> box = ( g, p ) =>
			{
				g.DisplayLayout.AddNewBox.Hidden = false;
				g.DisplayLayout.AddNewBox.Prompt = "New:";
				g.DisplayLayout.AddNewRowDefault.Visible = AddNewRowVisible.Yes;
				g.AddRowBatch += ( s, e ) => log.Add( "batch add" );
			};
			string html = new TestPage( Build( log, box ) ).Run();
			// The up-level box has one button per band, and it renders after the rows.
			Assert.Matches( "<tr><td><table id='G_addBox'[^>]*><tr><td>New:</td><td><input type='button' value=\"Customers\"[^>]*onclick='igtbl_addNew\\(\"G\",0\\);' /><br /><input type='button' value=\"CustomerOrders\"", html );
			Assert.True( html.IndexOf( "G_addBox" ) > html.IndexOf( "G_r_1" ) );
			Assert.Matches( "<tr id='G_anr' bandNo='0'><td>&nbsp;</td><td>&nbsp;</td><td id='G_anc_0'[^>]*>&nbsp;</td>", html );
			Assert.True( html.IndexOf( "<tr id='G_anr_0' bandNo='1'>" ) > html.IndexOf( "G_r_0_1" ) );

			Action<UltraWebGrid, TestPage> downLevel = ( g, p ) =>
			{
				box( g, p );
				g.Browser = BrowserLevel.DownLevel;
				g.DisplayLayout.AddNewBox.Location = BoxLocation.Top;
				g.DisplayLayout.AddNewBox.View = AddNewBoxView.Compact;
			};
			html = new TestPage( Build( log, downLevel ) ).Run();
			// Down-level with Location Top and the compact view renders links that post
			// AddNewRow:band.
			Assert.Contains( "<td>New:</td><td><a href=\"javascript:__doPostBack('G','AddNewRow:0')\" style=''>Customers</a> <a", html );
			Assert.True( html.IndexOf( "G_addBox" ) < html.IndexOf( "Ann" ) );
			Assert.Contains( "<tr id='G_anr_0'><td colspan='3'><a href=\"javascript:__doPostBack('G','AddNewRow:1:0')\">Add...</a></td></tr>", html );

			// AddNewRow:0 adds a top row. AddRowBatch fires before AddRow, and "grid" fires last.
			html = new TestPage( Build( log, downLevel ) ).Run( TestPage.PostBackOf( html, "__EVENTTARGET", "G", "__EVENTARGUMENT", "AddNewRow:0" ) );
			Assert.Equal( new[] { "batch add", "add ,", "grid" }, log );
			// The two customers plus the added row give three top rows.
			Assert.Equal( 3, System.Text.RegularExpressions.Regex.Matches( html, "<tr><td>[^<]*</td><td>[^<]*</td></tr>" ).Count );

			log.Clear();
			// AddNewRow:1:0 adds an order under customer 0, so its three cells are empty.
			new TestPage( Build( log, downLevel ) ).Run( TestPage.PostBackOf( html, "__EVENTTARGET", "G", "__EVENTARGUMENT", "AddNewRow:1:0" ) );
			Assert.Equal( new[] { "batch add", "add ,,", "grid" }, log );
		}
	}
}
