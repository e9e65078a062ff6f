using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using Infragistics.WebUI.UltraWebGrid;
using Xunit;

namespace Tests
{
	public class UltraWebGridPagingTests
	{
		static UltraWebGridPagingTests()
		{
			LicenseGrant.For( typeof( UltraWebGrid ) );
		}

		/// <summary>Rows numbered from the first to the last.</summary>
		private static DataTable Numbers( int first, int last )
		{
			DataTable table = new DataTable( "Numbers" );
			table.Columns.Add( "N", typeof( int ) );
			for ( int n = first; n <= last; n++ )
				table.Rows.Add( n );
			return table;
		}

		/// <summary>A page with a paging grid "G" that binds the source on the first request and logs PageIndexChanged.</summary>
		private static TestPage Page( object source, List<string> log, Action<UltraWebGrid> setUp = null )
		{
			return new TestPage( p =>
			{
				UltraWebGrid grid = new UltraWebGrid();
				grid.ID = "G";
				grid.Browser = BrowserLevel.UpLevel;
				grid.DisplayLayout.Pager.AllowPaging = true;
				grid.DisplayLayout.Pager.PageSize = 10;
				// The log records old>new page numbers, which count from 1.
				grid.PageIndexChanged += ( s, e ) => log.Add( e.OldPageIndex + ">" + e.NewPageIndex );
				if ( setUp != null )
					setUp( grid );
				p.Form1.Controls.Add( grid );
				// Postbacks pass a null source, so the rows on them come from saved state.
				p.Load += ( s, e ) => { if ( !p.IsPostBack ) grid.DataSource = source; };
			} );
		}

		/// <summary>Posts the page back as the pager's script does.</summary>
		private static string PageTo( string html, int page, object source, List<string> log, Action<UltraWebGrid> setUp = null )
		{
			return Page( source, log, setUp ).Run( TestPage.PostBackOf( html, "__EVENTTARGET", "G", "__EVENTARGUMENT", "Page:" + page ) );
		}

		[Fact]
		public void ShowsTheCurrentPagesRowsAndTurnsPagesOnPostBack()
		{
			List<string> log = new List<string>();
			// With 45 rows and a page size of 10 there are 5 pages, and the last page holds rows
			// 41 to 45.
			string html = Page( Numbers( 1, 45 ), log ).Run();
			Assert.Contains( "<td id=\"G_pager\" align=Right", html );
			Assert.Contains( "id=\"__EVENTTARGET\"", html );
			// The current page renders as plain text, and the other pages render as links.
			Assert.Contains( ">1 <a href=\"javascript:igtbl_pageGrid('G',2)\">2</a> ", html );
			Assert.Matches( "<a href=\"javascript:igtbl_pageGrid\\('G',5\\)\">5</a>\\s*</td></tr>", html );
			Assert.DoesNotContain( "igtbl_pageGrid('G',6)", html );
			// Cell ids keep the row's absolute index, so page 3 shows ids 20 to 29 holding the
			// values 21 to 30.
			Assert.Contains( "<td id='G_rc_9_0'>10</td>", html );
			Assert.DoesNotContain( "G_rc_10_", html );

			html = PageTo( html, 3, null, log );
			Assert.Equal( new[] { "1>3" }, log );
			Assert.Contains( "<td id='G_rc_20_0'>21</td>", html );
			Assert.Contains( "<td id='G_rc_29_0'>30</td>", html );
			Assert.DoesNotContain( "G_rc_19_", html );
			Assert.DoesNotContain( "G_rc_30_", html );
			Assert.Contains( "igtbl_pageGrid('G',1)", html );
			Assert.DoesNotContain( "igtbl_pageGrid('G',3)", html );
		}

		[Fact]
		public void TheLastPageHoldsTheRemainingRowsAndLinksNoNextPage()
		{
			List<string> log = new List<string>();
			Action<UltraWebGrid> prevNext = g => g.DisplayLayout.Pager.StyleMode = PagerStyleMode.PrevNext;
			// On the last page in PrevNext mode, Prev links to page 4 and Next is not linked.
			string html = PageTo( Page( Numbers( 1, 45 ), log, prevNext ).Run(), 5, null, log, prevNext );
			Assert.Contains( "<td id='G_rc_44_0'>45</td>", html );
			Assert.DoesNotContain( "G_rc_39_", html );
			Assert.Contains( "5 of 5", html );
			Assert.Contains( "<a href=\"javascript:igtbl_pageGrid('G',4)\">Prev</a> Next ", html );
		}

		[Fact]
		public void APageOutOfRangeOrACancelledChangeKeepsThePage()
		{
			List<string> log = new List<string>();
			string html = Page( Numbers( 1, 45 ), log ).Run();
			// Page 6 is past the 5 pages, so no event is raised and page 1 stays.
			string after = PageTo( html, 6, null, log );
			Assert.Empty( log );
			Assert.Contains( "<td id='G_rc_0_0'>1</td>", after );

			// A cancelled change still raises the event, but the grid stays on page 1.
			after = PageTo( html, 2, null, log, g => g.PageIndexChanged += ( s, e ) => e.Cancel = true );
			Assert.Equal( new[] { "1>2" }, log );
			Assert.Contains( "<td id='G_rc_0_0'>1</td>", after );
			Assert.DoesNotContain( "G_rc_10_", after );
		}

		[Fact]
		public void CustomPagingShowsTheGivenCountAndTheRowsThatTheHandlerBinds()
		{
			List<string> log = new List<string>();
			Action<UltraWebGrid> custom = g =>
			{
				g.DisplayLayout.Pager.AllowCustomPaging = true;
				// Custom paging takes PageCount as given, and the handler binds only the current
				// page's rows.
				g.DisplayLayout.Pager.PageCount = 7;
				g.InitializeDataSource += ( s, e ) =>
				{
					int page = g.DisplayLayout.Pager.CurrentPageIndex;
					// The page index counts from 1, so the first page holds 101 to 110 and page 7
					// holds 701 to 710. The row ids restart at 0 on every page.
					g.DataSource = Numbers( page * 100 + 1, page * 100 + 10 );
				};
			};
			string html = Page( null, log, custom ).Run();
			Assert.Contains( "<td id='G_rc_0_0'>101</td>", html );
			Assert.Contains( "igtbl_pageGrid('G',7)", html );
			html = PageTo( html, 7, null, log, custom );
			Assert.Equal( new[] { "1>7" }, log );
			Assert.Contains( "<td id='G_rc_0_0'>701</td>", html );
			Assert.Contains( "<td id='G_rc_9_0'>710</td>", html );
			Assert.Contains( "igtbl_pageGrid('G',6)", html );
		}

		[Fact]
		public void APatternThatNamesOnePageLinkTwiceShowsItTwiceUpAndDownLevel()
		{
			foreach ( BrowserLevel level in new[] { BrowserLevel.UpLevel, BrowserLevel.DownLevel } )
			{
				string html = Page( Numbers( 1, 45 ), new List<string>(), g =>
				{
					g.Browser = level;
					// Each token is rendered, so the same link appears twice.
					g.DisplayLayout.Pager.Pattern = "[page:last:Last] [page:last:Last]";
				} ).Run();
				Assert.Equal( 2, Regex.Matches( html, ">Last</a>" ).Count );
			}
		}

		[Fact]
		public void DownLevelPagesThroughPostBackLinksAndItsNextLink()
		{
			List<string> log = new List<string>();
			Action<UltraWebGrid> down = g =>
			{
				g.Browser = BrowserLevel.DownLevel;
				g.DisplayLayout.Pager.Pattern = "[default] [next]";
			};
			// Down-level pages through __doPostBack with "Page:n" in place of the script function.
			string html = Page( Numbers( 1, 45 ), log, down ).Run();
			Assert.Contains( "<a href=\"javascript:__doPostBack('G','Page:2')\">2</a>", html );
			html = PageTo( html, 2, null, log, down );
			Assert.Equal( new[] { "1>2" }, log );
			// Down-level rows carry no ids, so the test matches them by content.
			Assert.Contains( "<tr><td>11</td></tr>", html );
			Assert.DoesNotContain( "<tr><td>10</td></tr>", html );
			Assert.Contains( "<a href=\"javascript:__doPostBack('G','Page:3')\">Next</a>", html );
		}
	}
}
