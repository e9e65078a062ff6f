using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Web.UI.WebControls;
using Infragistics.WebUI.UltraWebGrid;
using Infragistics.WebUI.Util.Serialization;
using Xunit;

namespace Tests
{
	public class UltraWebGridTests
	{
		static UltraWebGridTests()
		{
			LicenseGrant.For( typeof( UltraWebGrid ) );
		}

		/// <summary>Customers with their orders, related by CustomerId.</summary>
		internal static DataSet CustomersAndOrders()
		{
			DataSet set = new DataSet();
			DataTable customers = set.Tables.Add( "Customers" );
			customers.Columns.Add( "Id", typeof( int ) );
			customers.Columns.Add( "Name", typeof( string ) );
			// Ann owns orders 10 and 11 and Bob owns 12 and 13. The null Total of order 13 is
			// stored as DBNull.
			customers.Rows.Add( 1, "Ann" );
			customers.Rows.Add( 2, "Bob" );
			DataTable orders = set.Tables.Add( "Orders" );
			orders.Columns.Add( "OrderId", typeof( int ) );
			orders.Columns.Add( "CustomerId", typeof( int ) );
			orders.Columns.Add( "Total", typeof( decimal ) );
			orders.Rows.Add( 10, 1, 5.5m );
			orders.Rows.Add( 11, 1, 7m );
			orders.Rows.Add( 12, 2, 3m );
			orders.Rows.Add( 13, 2, null );
			set.Relations.Add( "CustomerOrders", customers.Columns["Id"], orders.Columns["CustomerId"] );
			return set;
		}

		/// <summary>A page with a grid that binds the source on the first request, as a page author writes it.</summary>
		private static TestPage Page( object source, Action<UltraWebGrid> setUp, List<UltraWebGrid> grids )
		{
			return new TestPage( p =>
			{
				UltraWebGrid grid = new UltraWebGrid();
				grid.ID = "grid";
				grids.Add( grid );
				if ( setUp != null )
					setUp( grid );
				p.Form1.Controls.Add( grid );
				if ( source != null )
					p.Load += ( s, e ) => { if ( !p.IsPostBack ) grid.DataSource = source; };
			} );
		}

		[Fact]
		public void BindsADataSetWithItsRelationIntoBandsRowsAndCells()
		{
			List<string> log = new List<string>();
			List<UltraWebGrid> grids = new List<UltraWebGrid>();
			Page( CustomersAndOrders(), g =>
			{
				g.Bands.Add( new UltraGridBand() );
				// This band is added before binding. Its DataKeyField still supplies the rows'
				// DataKey, and binding names the band Customers.
				g.Bands[0].DataKeyField = "Id";
				g.InitializeBand += ( s, e ) => log.Add( "Band " + e.Band.Key );
				g.InitializeLayout += ( s, e ) =>
				{
					log.Add( "Layout" );
					e.Layout.Bands[0].Columns.FromKey( "Name" ).Header.Caption = "Customer";
				};
				g.InitializeRow += ( s, e ) =>
				{
					if ( e.Row.Band.Index == 0 )
						e.Row.Cells.FromKey( "Name" ).Value = e.Row.Cells.FromKey( "Name" ).Value + "!";
				};
			}, grids ).Run();

			UltraWebGrid grid = grids[0];
			// InitializeBand runs once per band: the root band is named after its table and the
			// child band after its relation. InitializeLayout runs once, after both.
			Assert.Equal( new[] { "Band Customers", "Band CustomerOrders", "Layout" }, log );
			Assert.Equal( 2, grid.Bands.Count );
			Assert.Equal( new[] { "Id", "Name" }, Keys( grid.Bands[0] ) );
			Assert.Equal( new[] { "OrderId", "CustomerId", "Total" }, Keys( grid.Bands[1] ) );
			Assert.Equal( "Customer", grid.Columns.FromKey( "Name" ).Header.Caption );
			Assert.Equal( 2, grid.Rows.Count );
			// A value that InitializeRow writes is what the row keeps.
			Assert.Equal( "Ann!", grid.Rows[0].Cells.FromKey( "Name" ).Value );
			Assert.Equal( 1, grid.Rows[0].DataKey );
			Assert.Equal( 2, grid.Rows[0].Rows.Count );
			Assert.Same( grid.Bands[1], grid.Rows[0].Rows[1].Band );
			Assert.Equal( 7m, grid.Rows[0].Rows[1].Cells.FromKey( "Total" ).Value );
			Assert.Same( grid.Rows[1], grid.Rows[1].Rows[0].ParentRow );
			// Cells[0] is OrderId, so Bob's first order gives 12.
			Assert.Equal( 12, grid.Rows[1].Rows[0].Cells[0].Value );
		}

		private static string[] Keys( UltraGridBand band )
		{
			List<string> keys = new List<string>();
			foreach ( UltraGridColumn column in band.Columns )
				keys.Add( column.Key );
			return keys.ToArray();
		}

		private class Item
		{
			public string Name { get; set; }
			public int? Count { get; set; }
		}

		[Fact]
		public void BindsATableAndAListOfObjectsThatInitializeDataSourceSupplies()
		{
			List<UltraWebGrid> grids = new List<UltraWebGrid>();
			DataTable table = CustomersAndOrders().Tables["Orders"];
			// When the Orders table is bound on its own, its relation is not followed. The result
			// is a single band with no child rows.
			Page( table, null, grids ).Run();
			int asked = 0;
			List<Item> items = new List<Item> { new Item { Name = "pen", Count = 3 }, new Item { Name = "ink" } };
			// With no source given, the InitializeDataSource handler supplies the list.
			Page( null, g => g.InitializeDataSource += ( s, e ) => { asked++; g.DataSource = items; }, grids ).Run();

			Assert.Single( grids[0].Bands );
			Assert.Equal( 4, grids[0].Rows.Count );
			Assert.Equal( 0, grids[0].Rows[0].Rows.Count );
			Assert.Equal( "System.Decimal", grids[0].Columns.FromKey( "Total" ).DataType );
			Assert.Equal( new[] { "Name", "Count" }, Keys( grids[1].Bands[0] ) );
			// An int? property is reported as System.Int32, and a null Count stays null.
			Assert.Equal( "System.Int32", grids[1].Columns.FromKey( "Count" ).DataType );
			Assert.Equal( 3, grids[1].Rows[0].Cells[1].Value );
			Assert.Null( grids[1].Rows[1].Cells[1].Value );
			// InitializeDataSource is raised once for the request.
			Assert.Equal( 1, asked );
		}

		[Fact]
		public void AnEmptyTableGivesColumnsAndNoRows()
		{
			List<UltraWebGrid> grids = new List<UltraWebGrid>();
			// Clone copies the schema without the rows.
			DataTable table = CustomersAndOrders().Tables["Customers"].Clone();
			Page( table, null, grids ).Run();
			Assert.Equal( 0, grids[0].Rows.Count );
			Assert.Equal( 2, grids[0].Columns.Count );
		}

		[Fact]
		public void RowsAndSettingsSurviveAPostBackWithoutRebinding()
		{
			int initializedRows = 0;
			List<UltraWebGrid> grids = new List<UltraWebGrid>();
			Action<UltraWebGrid> setUp = g =>
			{
				g.Bands.Add( new UltraGridBand() );
				g.Bands[0].DataKeyField = "Id";
				g.InitializeRow += ( s, e ) =>
				{
					initializedRows++;
					if ( e.Row.Band.Index == 0 )
						e.Row.Cells.FromKey( "Name" ).Text = "many " + e.Row.Cells.FromKey( "Name" ).Value;
				};
				g.InitializeLayout += ( s, e ) =>
				{
					e.Layout.ViewType = ViewType.Flat;
					e.Layout.RowStyleDefault.BackColor = Color.Gold;
					e.Layout.Bands[1].Columns.FromKey( "CustomerId" ).Hidden = true;
				};
			};
			string html = Page( CustomersAndOrders(), setUp, grids ).Run();
			// 6 rows are initialized: 2 customers plus 4 orders.
			Assert.Equal( 6, initializedRows );

			html = Page( CustomersAndOrders(), setUp, grids ).Run( TestPage.PostBackOf( html ) );
			UltraWebGrid grid = grids[1];
			// The count stays at 6 after the postback because InitializeRow is not raised for rows
			// that come back from the view state.
			Assert.Equal( 6, initializedRows );
			Assert.Equal( 2, grid.Bands.Count );
			Assert.Equal( "CustomerOrders", grid.Bands[1].Key );
			Assert.True( grid.Bands[1].Columns.FromKey( "CustomerId" ).Hidden );
			Assert.Equal( ViewType.Flat, grid.DisplayLayout.ViewType );
			Assert.Equal( Color.Gold, grid.DisplayLayout.RowStyleDefault.BackColor );
			Assert.Equal( "Bob", grid.Rows[1].Cells.FromKey( "Name" ).Value );
			// Text and Value survive separately: the shown text is "many Bob" while the value
			// stays "Bob".
			Assert.Equal( "many Bob", grid.Rows[1].Cells.FromKey( "Name" ).Text );
			Assert.Contains( ">many Bob<", html );
			Assert.Equal( "5.5", grid.Rows[0].Rows[0].Cells.FromKey( "Total" ).Text );
			Assert.Equal( 2, grid.Rows[1].DataKey );
			Assert.Equal( 5.5m, grid.Rows[0].Rows[0].Cells.FromKey( "Total" ).Value );
			Assert.Same( grid.Bands[1], grid.Rows[0].Rows[0].Band );
			// The null Total still reads as DBNull after the round trip, not null.
			Assert.Equal( DBNull.Value, grid.Rows[1].Rows[1].Cells.FromKey( "Total" ).Value );
		}

		[Fact]
		public void PresetRoundTripsTheLayoutsAppearance()
		{
			UltraWebGrid styled = new UltraWebGrid();
			styled.BackColor = Color.Navy;
			styled.DisplayLayout.HeaderStyleDefault.Font.Bold = true;
			styled.DisplayLayout.RowStyleDefault.Padding.Left = Unit.Pixel( 3 );
			styled.DisplayLayout.CellPaddingDefault = 2;
			styled.DisplayLayout.Pager.ComboStyle.ForeColor = Color.Red;
			styled.DisplayLayout.ViewType = ViewType.OutlookGroupBy;
			MemoryStream stream = new MemoryStream();
			styled.SavePreset( stream, "Navy", "A navy grid", PresetType.Style );

			UltraWebGrid grid = new UltraWebGrid();
			grid.DisplayLayout.FrameStyle.ForeColor = Color.Blue;
			stream.Position = 0;
			// Loading with true replaces the whole appearance, so the Blue set just before the
			// load is cleared to Color.Empty.
			grid.LoadPreset( stream, true );

			Assert.Equal( Color.Navy, grid.BackColor );
			Assert.True( grid.DisplayLayout.HeaderStyleDefault.Font.Bold );
			Assert.Equal( Unit.Pixel( 3 ), grid.DisplayLayout.RowStyleDefault.Padding.Left );
			Assert.Equal( 2, grid.DisplayLayout.CellPaddingDefault );
			Assert.Equal( Color.Red, grid.DisplayLayout.Pager.ComboStyle.ForeColor );
			Assert.Equal( Color.Empty, grid.DisplayLayout.FrameStyle.ForeColor );
			// The view type does not come back from the style preset, so the grid stays at
			// Hierarchical.
			Assert.Equal( ViewType.Hierarchical, grid.DisplayLayout.ViewType );
		}
	
		[Fact]
		public void SettingsMadeBeforeTheGridStartsReachItsLayout()
		{
			// As a page's markup sets them: on the new control, before it joins the page.
			UltraWebGrid grid = new UltraWebGrid();
			grid.ID = "grid";
			grid.BackColor = Color.Red;
			grid.Width = Unit.Pixel( 300 );
			grid.Font.Bold = true;
			grid.DisplayLayout.ImageUrls.BlankImage = "~/img/blank.gif";
			string blank = null;
			new TestPage( p =>
			{
				// The page needs an app-relative path so that "~/img/blank.gif" can resolve to
				// "/img/blank.gif".
				p.AppRelativeVirtualPath = "~/Default.aspx";
				p.Form1.Controls.Add( grid );
				// The resolved URL is read at PreRender, while the grid is still on the page.
				p.PreRender += ( s, e ) => blank = grid.DisplayLayout.ImageUrls.BlankImageResolved;
			} ).Run();

			// Control-level appearance set before the grid starts lands on the layout's
			// FrameStyle.
			Assert.Equal( Color.Red, grid.DisplayLayout.FrameStyle.BackColor );
			Assert.Equal( Unit.Pixel( 300 ), grid.DisplayLayout.FrameStyle.Width );
			Assert.True( grid.DisplayLayout.FrameStyle.Font.Bold );
			Assert.Equal( "/img/blank.gif", blank );
		}

		[Fact]
		public void TheTagsAttributesBandsAndRowsHoldWhenADisplayLayoutBlockFollowsThem()
		{
			// As the page parser builds the grid: the tag's attributes, then the inner tags in order, <DisplayLayout> as a new layout.
			Action<UltraWebGrid> block = g =>
			{
				UltraGridLayout layout = new UltraGridLayout();
				layout.FrameStyle.BorderStyle = BorderStyle.Solid;
				// Assigning a new layout must not drop the width, padding, bands or rows set
				// before it, and the new layout's border reaches grid.BorderStyle.
				g.DisplayLayout = layout;
			};
			List<UltraWebGrid> grids = new List<UltraWebGrid>();
			Page( CustomersAndOrders(), g =>
			{
				g.Width = Unit.Pixel( 420 );
				g.CellPadding = 2;
				g.Bands.Add( new UltraGridBand() );
				g.Bands[0].Key = "People";
				g.Bands[0].DataKeyField = "Id";
				block( g );
			}, grids ).Run();
			UltraGridRow row = new UltraGridRow();
			row.Cells.Add().Value = "pen";
			Page( null, g =>
			{
				g.Rows.Add( row );
				block( g );
			}, grids ).Run();

			UltraWebGrid grid = grids[0];
			Assert.Equal( Unit.Pixel( 420 ), grid.Width );
			Assert.Equal( BorderStyle.Solid, grid.BorderStyle );
			Assert.Equal( 2, grid.CellPadding );
			Assert.Equal( "People", grid.Bands[0].Key );
			Assert.Equal( 1, grid.Rows[0].DataKey );
			// A hand-added row is kept as the same instance, not as a copy.
			Assert.Same( row, grids[1].Rows[0] );
		}

		[Fact]
		public void PagerComboStyleIsCopiedAndSurvivesAPostBack()
		{
			List<UltraWebGrid> grids = new List<UltraWebGrid>();
			Action<UltraWebGrid> setUp = g => g.InitializeLayout += ( s, e ) => e.Layout.Pager.ComboStyle.BackColor = Color.Teal;
			string html = Page( CustomersAndOrders(), setUp, grids ).Run();
			// With no source, the Teal combo colour can only come from the view state.
			Page( null, setUp, grids ).Run( TestPage.PostBackOf( html ) );
			Assert.Equal( Color.Teal, grids[1].DisplayLayout.Pager.ComboStyle.BackColor );

			Pager copy = grids[1].DisplayLayout.Pager.Clone();
			Assert.Equal( Color.Teal, copy.ComboStyle.BackColor );
			Pager left = new Pager();
			left.Alignment = PagerAlignment.Left;
			// CopyFromSerializable returns the pager it copied into.
			Assert.Equal( PagerAlignment.Left, new Pager().CopyFromSerializable( left ).Alignment );
		}

		[Fact]
		public void CopiesTakeEveryImageAndClientHandler()
		{
			ImageUrls images = new ImageUrls();
			images.CurrentEditRowImage = "edit.gif";
			Assert.Equal( "edit.gif", images.Clone().CurrentEditRowImage );

			ClientSideEvents events = new ClientSideEvents();
			events.BeforeRowUpdateHandler = "before";
			events.AfterSortColumnHandler = "sorted";
			events.XmlVirtualScrollHandler = "scroll";
			ClientSideEvents copy = new ClientSideEvents().CopyFrom( events );
			Assert.Equal( "before", copy.BeforeRowUpdateHandler );
			Assert.Equal( "sorted", copy.AfterSortColumnHandler );
			Assert.Equal( "scroll", copy.XmlVirtualScrollHandler );
		}
	
		[Fact]
		public void LoadingRowsOnDemandWithoutADataSourceHandlerFails()
		{
			Exception error = Assert.ThrowsAny<Exception>( () => new TestPage( p =>
			{
				UltraWebGrid grid = new UltraWebGrid();
				grid.DisplayLayout.LoadOnDemand = LoadOnDemand.Xml;
				p.Form1.Controls.Add( grid );
			} ).Run() );
			// The failure surfaces when the page runs, and its message names the missing handler.
			Assert.Contains( "needs an InitializeDataSource handler", error.ToString() );
		}
	}
}
