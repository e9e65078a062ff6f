using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Web;
using System.Web.Hosting;
using Infragistics.WebUI.UltraWebNavigator;
using Infragistics.WebUI.WebControls;
using Xunit;

namespace Tests
{
	public class WebMenuTests
	{
		static WebMenuTests()
		{
			LicenseGrant.For( typeof( UltraWebMenu ) );
		}

		/// <summary>A down-level menu: File (New, a separator, Open (Recent)) and Help, which leads to help.aspx.</summary>
		private static UltraWebMenu Menu()
		{
			UltraWebMenu menu = new UltraWebMenu();
			menu.ID = "menu";
			menu.BrowserTarget = BrowserTarget.DownLevel;
			Item file = new Item( "File", "f" );
			file.Items.Add( new Item( "New", "n" ) { CheckBox = true } );
			file.Items.Add( new Item { Separator = true } );
			Item open = new Item( "Open", "o" );
			open.Items.Add( new Item( "Recent", "r" ) );
			file.Items.Add( open );
			menu.Items.Add( file );
			menu.Items.Add( new Item( "Help", "h" ) { TargetUrl = "help.aspx" } );
			return menu;
		}

		/// <summary>
		/// Around the menus added between two of them, gives the request a host that answers the
		/// application's physical path (the test's folder, where the menu writes HM_Arrays.js) for
		/// their prerendering only, as the rest of the harness's request runs without one.
		/// </summary>
		private class Host : System.Web.UI.Control
		{
			private readonly bool on;

			public Host( bool on )
			{
				this.on = on;
			}

			protected override void OnPreRender( EventArgs e )
			{
				typeof( HttpRequest ).GetField( "worker_request", BindingFlags.NonPublic | BindingFlags.Instance ).SetValue( Page.Request,
					on ? new SimpleWorkerRequest( "/", AppDomain.CurrentDomain.BaseDirectory, "Default.aspx", "", TextWriter.Null ) : null );
				base.OnPreRender( e );
			}
		}

		/// <summary>Requests the page, then posts it back once per argument; each handler logs its event. Returns the last page.</summary>
		private static string Run( Action<UltraWebMenu> setUp, List<string> log, params string[] arguments )
		{
			Action<TestPage> build = p =>
			{
				UltraWebMenu menu = Menu();
				setUp( menu );
				p.Form1.Controls.Add( new Host( true ) );
				p.Form1.Controls.Add( menu );
				p.Form1.Controls.Add( new Host( false ) );
			};
			string html = new TestPage( build ).Run();
			foreach ( string argument in arguments )
				html = new TestPage( build ).Run( TestPage.PostBackOf( html, "__EVENTTARGET", "menu", "__EVENTARGUMENT", argument ) );
			return html;
		}

		private static void Log( UltraWebMenu menu, List<string> log )
		{
			menu.MenuItemClicked += ( s, e ) => log.Add( "Clicked " + e.Item.Text );
			menu.MenuItemChecked += ( s, e ) => log.Add( "Checked " + e.Item.Text + " " + e.Item.Checked + " was " + e.OldChecked );
		}

		[Fact]
		public void RendersTopItemsAsLinksAndSubMenusAsArraysForTheLoader()
		{
			string html = Run( menu => { }, new List<string>() );
			Assert.Contains( "<table id=\"M_menu\" cellspacing=\"1\" cellpadding=\"2\" border=\"0\" style=\"cursor:default;\"><tr><td nowrap=\"nowrap\"><a id=\"menuM_1\" data-hm=\"below\">File</a></td>", html );
			Assert.Contains( "<td nowrap=\"nowrap\"><a id=\"menuM_2\" href=\"help.aspx\">Help</a></td>", html );
			Assert.Contains( "<script type=\"text/javascript\" src=\"/ig_common/20061/scripts/HM_Loader.js\"></script>", html );
			Assert.Matches( "<script type=\"text/javascript\" src=\"/HM_Arrays.js\\?\\d+\"></script>", html );
			string arrays = File.ReadAllText( Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "HM_Arrays.js" ) );
			Assert.Contains( "HM_Arrays[\"menuM_1\"] = [[\"menuM_1_1\",\"New\",\"\",\"\",0,\"[ ]\",\"javascript:HM_Check(\\u0027menu\\u0027,\\u0027M_1_1\\u0027,\\u0027menuM_1_1c\\u0027)\",\"\",\"\"],"
				+ " [\"menuM_1_2\",null], [\"menuM_1_3\",\"Open\\u003cimg src=\\\"/ig_common/images/ig_menuTri.gif\\\" alt=\\\"\\\" border=\\\"0\\\" /\\u003e\",\"\",\"\",1,", arrays );
			Assert.Contains( "HM_Arrays[\"menuM_1_3\"] = [[\"menuM_1_3_1\",\"Recent\",", arrays );
			// A vertical menu puts each top item in its own row; its sub-menus open beside them.
			string vertical = Run( menu => menu.WebMenuTarget = WebMenuTarget.VerticalMenu, new List<string>() );
			Assert.Contains( "<tr><td nowrap=\"nowrap\"><a id=\"menuM_1\">File</a></td></tr>", vertical );
		}

		[Fact]
		public void ClickAndCheckPostBackAndRaiseTheirEventsWithTheOldValue()
		{
			List<string> log = new List<string>();
			Run( menu => Log( menu, log ), log, "M_1_3_1:MenuClick", "M_1_1:Check", "M_1_1:Uncheck", "M_2:Check" );
			Assert.Equal( new[] { "Clicked Recent", "Checked New True was False", "Checked New False was True", "Checked Help True was False" }, log );
		}

		[Fact]
		public void UnknownAddressesAndActionsAreIgnored()
		{
			List<string> log = new List<string>();
			// M_3 and M_1_4 lie just past the end of their levels, M_0 before the start.
			Run( menu => Log( menu, log ), log, "M_3:MenuClick", "M_1_4:Check", "M_0:MenuClick", "M_1:Open", "M_1", "M_1:MenuClick:x" );
			Assert.Empty( log );
		}

		[Fact]
		public void HiddenFieldRecordsSetCheckedWithoutEventsAndSurviveThePostBack()
		{
			List<string> log = new List<string>();
			UltraWebMenu kept = null;
			Action<TestPage> build = p =>
			{
				kept = Menu();
				kept.Items[1].Checked = true;
				Log( kept, log );
				p.Form1.Controls.Add( new Host( true ) );
				p.Form1.Controls.Add( kept );
				p.Form1.Controls.Add( new Host( false ) );
			};
			string html = new TestPage( build ).Run();
			html = new TestPage( build ).Run( TestPage.PostBackOf( html, "menu", "M_1_1:Chck=1<%;M_2:Chck=0<%;M_1_3_1:Chck=1<%;M_1_3_1:Chck=0<%;" ) );
			Assert.True( kept.Items[0].Items[0].Checked );
			Assert.False( kept.Items[1].Checked );
			Assert.False( kept.Items[0].Items[2].Items[0].Checked );
			new TestPage( build ).Run( TestPage.PostBackOf( html ) );
			Assert.True( kept.Items[0].Items[0].Checked );
			Assert.Empty( log );
		}

		[Fact]
		public void HandlersAndAutoPostBackDecideWhatPostsBack()
		{
			string arrays = Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "HM_Arrays.js" );
			Run( menu => { }, new List<string>() );
			Assert.Contains( "[\"menuM_1_3_1\",\"Recent\",\"\",", File.ReadAllText( arrays ) );
			Assert.Contains( "HM_Check(", File.ReadAllText( arrays ) );
			Run( menu => menu.MenuItemClicked += ( s, e ) => { }, new List<string>() );
			Assert.Contains( "[\"menuM_1_3_1\",\"Recent\",\"javascript:__doPostBack(\\u0027menu\\u0027,\\u0027M_1_3_1:MenuClick\\u0027)\",", File.ReadAllText( arrays ) );
			Assert.Contains( "HM_Check(", File.ReadAllText( arrays ) );
			string html = Run( menu => menu.AutoPostBack = true, new List<string>() );
			Assert.Contains( "\\u0027M_1_1:Check\\u0027", File.ReadAllText( arrays ) );
			Assert.DoesNotContain( "HM_Check(", File.ReadAllText( arrays ) );
			Assert.Contains( "<a id=\"menuM_1\" href=\"javascript:__doPostBack(&#39;menu&#39;,&#39;M_1:MenuClick&#39;)\" data-hm=\"below\">File</a>", html );
		}

		[Fact]
		public void FindFindNextAndGetItemFromId()
		{
			UltraWebMenu menu = Menu();
			menu.Items[0].Items[0].Tag = "o";
			Assert.Same( menu.Items[0].Items[2], menu.Find( "OPEN", false ) );
			Assert.Null( menu.Find( "OPEN", true ) );
			Assert.Same( menu.Items[0].Items[0], menu.Find( "o" ) );
			Assert.Same( menu.Items[0].Items[2], menu.FindNext( menu.Items[0].Items[0], "o" ) );
			Assert.Null( menu.FindNext( menu.Items[0].Items[2], "o" ) );
			Assert.Same( menu.Items[1], menu.FindNext( menu.Items[0], "Help", true ) );
			Assert.Same( menu.Items[0].Items[2].Items[0], menu.GetItemFromId( menu.Items[0].Items[2].Items[0].GetIdString() ) );
			Assert.Null( menu.GetItemFromId( "M_3" ) );
			Assert.Null( menu.GetItemFromId( "M_1_3_2" ) );
		}
	}
}
