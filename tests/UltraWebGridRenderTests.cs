using System;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using Infragistics.WebUI.UltraWebGrid;
using Xunit;

namespace Tests
{
	public class UltraWebGridRenderTests
	{
		static UltraWebGridRenderTests()
		{
			LicenseGrant.For( typeof( UltraWebGrid ) );
		}

		/// <summary>The page's markup with a grid named "G" bound to the source.</summary>
		private static string Render( object source, BrowserLevel browser, Action<UltraWebGrid> setUp = null )
		{
			return new TestPage( p =>
			{
				UltraWebGrid grid = new UltraWebGrid();
				grid.ID = "G";
				grid.Browser = browser;
				if ( setUp != null )
					setUp( grid );
				p.Form1.Controls.Add( grid );
				// The grid is bound on every request, so no test here depends on postback state.
				p.Load += ( s, e ) => grid.DataSource = source;
			} ).Run();
		}

		[Fact]
		public void UpLevelWritesHeadersRowsCellsChildRowsStylesStateFieldAndInitBlock()
		{
			string html = Render( UltraWebGridTests.CustomersAndOrders(), BrowserLevel.UpLevel, g =>
			{
				g.DisplayLayout.HeaderStyleDefault.BackColor = Color.Navy;
				g.DisplayLayout.ColFootersVisibleDefault = ShowMarginInfo.Yes;
				g.DisplayLayout.ImageUrls.ExpandImage = "open.gif";
				g.DisplayLayout.ClientSideEvents.AfterRowExpandedHandler = "expanded";
			} );

			// Up-level references the grid and shared scripts under /ig_common.
			Assert.Contains( "src=\"/ig_common/20061/scripts/ig_webgrid.js\"", html );
			Assert.Contains( "src=\"/ig_common/20061/scripts/ig_shared.js\"", html );
			Assert.Contains( "<input type=\"hidden\" name=\"G\" id=\"G\" value=\"\" />", html );
			// Style classes are named grid-band-kind, so "hc" in band 0 gives G-0-hc.
			Assert.Contains( ".G-0-hc{background-color:Navy;}", html );
			// Header ids are G_c_band_column, footer ids G_f_band_column, and cell ids
			// G_rc_row_column.
			Assert.Matches( "<th id='G_c_0_1' [^>]*class='G-0-hc'[^>]*>Name</th>", html );
			Assert.Contains( "<th id='G_f_1_0'", html );
			Assert.Contains( "<td id='G_rc_1_1'>Bob</td>", html );
			Assert.Contains( "<td id='G_l_1'", html );
			Assert.Contains( "<img src='/ig_common/Images/open.gif' border='0' imgType='expand' onclick='igtbl_toggleRow(event,\"G\",\"G_r_0\");' />", html );
			// Child rows render hidden until a row is expanded.
			Assert.Matches( "<tr id='G_cr_1' style='display:none;'>[^\\n]*\\s*<table id='G_t_1' bandNo='1'", html );
			// The null Total of an order renders as &nbsp;.
			Assert.Contains( "<td id='G_rc_1_1_2'>&nbsp;</td>", html );
			Assert.Contains( "onmouseup='igtbl_headerClickUp(event,\"G\");'", html );
			Assert.DoesNotContain( "onclick='(", html );
			Match init = Regex.Match( html, "igtbl_initGrid\\(\"G\",(.*)\\);</script>" );
			Assert.True( init.Success );
			Assert.Contains( "\"Expand\":\"/ig_common/Images/open.gif\"", init.Value );
			Assert.Contains( "\"AfterRowExpandedHandler\":\"expanded\"", init.Value );
			// Every client handler name is written to the init block, including those left unset.
			Assert.All( new[] { "BeforeSortColumnHandler", "AfterSortColumnHandler", "CellClickHandler", "RowSelectorClickHandler", "BeforeCellChangeHandler",
				"CellChangeHandler", "XmlVirtualScrollHandler", "KeyDownHandler", "KeyUpHandler", "EditKeyDownHandler", "EditKeyUpHandler", "MouseDownHandler",
				"MouseUpHandler", "MouseOverHandler", "MouseOutHandler", "ColumnDragHandler", "InitializeRowHandler", "BeforeRowUpdateHandler", "AfterRowUpdateHandler" },
				name => Assert.Contains( "\"" + name + "\":", init.Value ) );
			Assert.Contains( "\"UniqueID\":\"G\"", init.Value );
		}

		[Fact]
		public void FlatViewAndDownLevelRenderTheSameTopRows()
		{
			string flat = Render( UltraWebGridTests.CustomersAndOrders(), BrowserLevel.UpLevel, g => g.DisplayLayout.ViewType = ViewType.Flat );
			Assert.Contains( "<td id='G_rc_0_1'>Ann</td>", flat );
			Assert.DoesNotContain( "igtbl_toggleRow", flat );
			Assert.DoesNotContain( "G_cr_", flat );

			// Auto renders down-level here: no script, a bordered table and plain rows without
			// ids.
			string down = Render( UltraWebGridTests.CustomersAndOrders(), BrowserLevel.Auto );
			Assert.DoesNotContain( "ig_webgrid.js", down );
			Assert.DoesNotContain( "igtbl_", down );
			Assert.Contains( "<table id='G_main' border='1'", down );
			Assert.Contains( "<tr><th>Id</th><th>Name</th></tr>", down );
			Assert.Contains( "<tr><td>1</td><td>Ann</td></tr>", down );
			Assert.Contains( "<tr><td>10</td><td>1</td><td>5.5</td></tr>", down );
		}

		[Fact]
		public void AnEmptySourceRendersAnEmptyGrid()
		{
			DataTable empty = new DataTable();
			empty.Columns.Add( "Id", typeof( int ) );
			// An empty source still writes a tbody, headers and footers, but no rows.
			string html = Render( empty, BrowserLevel.UpLevel, g => g.DisplayLayout.ColFootersVisibleDefault = ShowMarginInfo.Yes );
			Assert.Contains( "<tbody>", html );
			Assert.DoesNotContain( "G_r_", html );
			Assert.Contains( "id='G_f_0_0'", html );
			Assert.Contains( "id='G_c_0_0'", Render( empty, BrowserLevel.UpLevel, g => g.DisplayLayout.ViewType = ViewType.OutlookGroupBy ) );
			Assert.Contains( "<tr><th>Id</th></tr>", Render( empty, BrowserLevel.DownLevel ) );
		}

		[Fact]
		public void StationaryHeaderAndFooterIndentOnlyTheHierarchicalView()
		{
			Func<ViewType, string> footer = view =>
			{
				string html = Render( UltraWebGridTests.CustomersAndOrders(), BrowserLevel.UpLevel, g =>
				{
					g.DisplayLayout.StationaryMargins = StationaryMargins.HeaderAndFooter;
					g.DisplayLayout.ViewType = view;
				} );
				Assert.Contains( "<div id='G_hdiv'", html );
				return Regex.Match( html, "G_fdiv(.|\\n)*?</colgroup>" ).Value;
			};
			// The hierarchical view adds a 22px indent column to the stationary footer, so it has
			// two where the flat view has one.
			Assert.Equal( 2, Regex.Matches( footer( ViewType.Hierarchical ), "<col width='22px' />" ).Count );
			Assert.Single( Regex.Matches( footer( ViewType.Flat ), "<col width='22px' />" ) );
		}
	}
}
