using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Web;
using System.Web.Hosting;
using System.Web.UI.WebControls;
using System.Xml;
using Infragistics.WebUI.Util.Serialization;
using Infragistics.WebUI.UltraWebNavigator;
using Infragistics.WebUI.WebControls;
using Xunit;

namespace Tests
{
	/// <summary>Shares a collection with the other tests that change the process's current directory, so they do not run at once.</summary>
	[Collection( "Current directory" )]
	public class WebMenuTests
	{
		/// <summary>
		/// The tree is licensed too, since one test puts a tree on the page beside the menu.
		/// </summary>
		static WebMenuTests()
		{
			LicenseGrant.For( typeof( UltraWebMenu ), typeof( UltraWebTree ) );
		}

		/// <summary>A down-level menu: File (New, a separator, Open (Recent)) and Help, which leads to help.aspx.</summary>
		private static UltraWebMenu Menu()
		{
			UltraWebMenu menu = new UltraWebMenu();
			menu.ID = "menu";
			menu.BrowserTarget = BrowserTarget.DownLevel;
			// Items are addressed by one-based position: File is M_1, New M_1_1, the separator
			// M_1_2, Open M_1_3, Recent M_1_3_1 and Help M_2. Rendered IDs put the menu's ID in
			// front, as in "menuM_1_3".
			Item file = new Item( "File", "f" );
			file.Items.Add( new Item( "New", "n" ) { CheckBox = true } );
			// The separator takes a position, which is why Open is third.
			file.Items.Add( new Item { Separator = true } );
			Item open = new Item( "Open", "o" );
			open.Items.Add( new Item( "Recent", "r" ) );
			file.Items.Add( open );
			menu.Items.Add( file );
			menu.Items.Add( new Item( "Help", "h" ) { TargetUrl = "help.aspx" } );
			return menu;
		}

		/// <summary>A host for the harness's request that answers the application's folder (the test's, where the menu writes HM_Arrays.js and reads its files) and maps paths into it.</summary>
		private class HostRequest : SimpleWorkerRequest
		{
			/// <summary>
			/// The virtual root is "/" and the test's folder is the physical one; there is no query
			/// string, and output is discarded.
			/// </summary>
			public HostRequest() : base( "/", AppDomain.CurrentDomain.BaseDirectory, "Default.aspx", "", TextWriter.Null )
			{
			}

			public override string MapPath( string path )
			{
				// The leading slash is trimmed because Path.Combine returns a rooted second path
				// as it stands, which would drop the folder.
				return Path.Combine( AppDomain.CurrentDomain.BaseDirectory, path.TrimStart( '/' ) );
			}
		}

		/// <summary>Gives the page's request the test's folder as the application's.</summary>
		internal static void Host( TestPage page )
		{
			// The field is private, so it is set by reflection; this depends on HttpRequest having
			// a field of exactly this name.
			typeof( HttpRequest ).GetField( "worker_request", BindingFlags.NonPublic | BindingFlags.Instance ).SetValue( page.Request, new HostRequest() );
		}

		/// <summary>Requests the page, then posts it back once per argument, as a click on a link of the menu does. Returns the last page.</summary>
		private static string Run( Action<UltraWebMenu> setUp, params string[] arguments )
		{
			// Each request builds a new menu, as a real postback rebuilds the page. Only what the
			// posted form carries links one round to the next.
			Action<TestPage> build = p =>
			{
				UltraWebMenu menu = Menu();
				setUp( menu );
				Host( p );
				p.Form1.Controls.Add( menu );
			};
			string html = new TestPage( build ).Run();
			foreach ( string argument in arguments )
				html = new TestPage( build ).Run( TestPage.PostBackOf( html, "__EVENTTARGET", "menu", "__EVENTARGUMENT", argument ) );
			return html;
		}

		private static void Log( UltraWebMenu menu, List<string> log )
		{
			menu.MenuItemClicked += ( s, e ) => log.Add( "Clicked " + e.Item.Text );
			// The old value is logged to show that the event reports the state before the change.
			menu.MenuItemChecked += ( s, e ) => log.Add( "Checked " + e.Item.Text + " " + e.Item.Checked + " was " + e.OldChecked );
		}

		[Fact]
		public void RendersTopItemsAsLinksAndSubMenusAsArraysForTheLoader()
		{
			string html = Run( menu => { } );
			// File has children, so it gets data-hm="below" and no href; Help's TargetUrl becomes
			// its href.
			Assert.Contains( "<table id=\"M_menu\" cellspacing=\"1\" cellpadding=\"2\" border=\"0\" style=\"cursor:default;\"><tr><td nowrap=\"nowrap\"><a id=\"menuM_1\" data-hm=\"below\">File</a></td>", html );
			Assert.Contains( "<td nowrap=\"nowrap\"><a id=\"menuM_2\" href=\"help.aspx\">Help</a></td>", html );
			Assert.Contains( "<script type=\"text/javascript\" src=\"/ig_common/20061/scripts/HM_Loader.js\"></script>", html );
			// \d+ accepts any number after the file name, so the test does not depend on its
			// value.
			Assert.Matches( "<script type=\"text/javascript\" src=\"/HM_Arrays.js\\?\\d+\"></script>", html );
			// The arrays are written to the application's folder that HostRequest gives.
			string arrays = File.ReadAllText( Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "HM_Arrays.js" ) );
			Assert.Contains( "HM_Arrays[\"menuM_1\"] = [[\"menuM_1_1\",\"New\",\"\",\"\",0,\"[ ]\",\"javascript:HM_Check(\\u0027menu\\u0027,\\u0027M_1_1\\u0027,\\u0027menuM_1_1c\\u0027)\",\"\",\"\"],"
				+ " [\"menuM_1_2\",null], [\"menuM_1_3\",\"Open\\u003cimg src=\\\"/ig_common/images/ig_menuTri.gif\\\" alt=\\\"\\\" border=\\\"0\\\" /\\u003e\",\"\",\"\",1,", arrays );
			// A sub-menu's array is keyed by its parent's rendered ID.
			Assert.Contains( "HM_Arrays[\"menuM_1_3\"] = [[\"menuM_1_3_1\",\"Recent\",", arrays );
			// A vertical menu puts each top item in its own row; its sub-menus open beside them.
			string vertical = Run( menu => menu.WebMenuTarget = WebMenuTarget.VerticalMenu );
			// In a vertical menu File carries no data-hm="below".
			Assert.Contains( "<tr><td nowrap=\"nowrap\"><a id=\"menuM_1\">File</a></td></tr>", vertical );
		}

		[Fact]
		public void ClickAndCheckPostBackAndRaiseTheirEventsWithTheOldValue()
		{
			List<string> log = new List<string>();
			// Each argument is "address:action" and its postback raises one event, so the log
			// follows the argument order. Help has no check box and still raises Checked.
			Run( menu => Log( menu, log ), "M_1_3_1:MenuClick", "M_1_1:Check", "M_1_1:Uncheck", "M_2:Check" );
			Assert.Equal( new[] { "Clicked Recent", "Checked New True was False", "Checked New False was True", "Checked Help True was False" }, log );
		}

		[Fact]
		public void UnknownAddressesAndActionsAreIgnored()
		{
			List<string> log = new List<string>();
			// M_3 lies just past the end of its level, M_0 before the start.
			Run( menu => Log( menu, log ), "M_3:MenuClick", "M_0:MenuClick", "M_1:Open", "M_1" );
			Assert.Empty( log );
		}

		[Fact]
		public void HiddenFieldRecordsSetCheckedWithoutEventsAndSurviveThePostBack()
		{
			List<string> log = new List<string>();
			// kept always holds the menu of the latest request, so the asserts read the
			// posted-back state.
			UltraWebMenu kept = null;
			Action<TestPage> build = p =>
			{
				kept = Menu();
				// Help starts checked, so the posted M_2:Chck=0 has something to clear.
				kept.Items[1].Checked = true;
				Log( kept, log );
				Host( p );
				p.Form1.Controls.Add( kept );
			};
			string html = new TestPage( build ).Run();
			// Each record is "address:Chck=value" ending in "<%;". A later record for the same
			// item wins, so M_1_3_1 ends unchecked.
			html = new TestPage( build ).Run( TestPage.PostBackOf( html, "menu", "M_1_1:Chck=1<%;M_2:Chck=0<%;M_1_3_1:Chck=1<%;M_1_3_1:Chck=0<%;" ) );
			Assert.True( kept.Items[0].Items[0].Checked );
			Assert.False( kept.Items[1].Checked );
			Assert.False( kept.Items[0].Items[2].Items[0].Checked );
			// A plain postback with no records leaves New checked.
			new TestPage( build ).Run( TestPage.PostBackOf( html ) );
			Assert.True( kept.Items[0].Items[0].Checked );
			// Setting Checked through the hidden field never raises MenuItemChecked.
			Assert.Empty( log );
		}

		[Fact]
		public void TreeAndMenuSettingsMadeOnTheFirstRequestSurviveThePostBacks()
		{
			UltraWebTree tree = null;
			UltraWebMenu menu = null;
			Action<TestPage> build = p =>
			{
				tree = WebTreeTests.Tree();
				tree.Nodes[0].Expanded = true;
				menu = Menu();
				Host( p );
				p.Form1.Controls.Add( tree );
				p.Form1.Controls.Add( menu );
				p.Load += ( s, e ) =>
				{
					// Settings are made on the first request only, so every later assert depends
					// on them being restored from state.
					if ( p.IsPostBack )
						return;
					tree.SetStylePresets( WebTreeStylePresets.ClassicTree, true );
					tree.CheckBoxes = true;
					tree.AllowDrag = true;
					tree.AutoPostBackFlags.NodeChanged = true;
					tree.NodeStyle.BackColor = Color.Red;
					tree.BackColor = Color.Yellow;
					tree.Levels.Add( new Level { LevelNumber = 1 } );
					// Levels[0] is the level just added, whose LevelNumber is 1, so the green
					// reaches the second tier (Apple) rather than the roots.
					tree.Levels[0].LevelStyle.ForeColor = Color.Green;
					menu.SetStylePresets( WebMenuStylePresets.WinXPBlue, true );
					menu.WebMenuTarget = WebMenuTarget.VerticalMenu;
					menu.ItemPaddingTop = 5;
					menu.ExpandEffects.Delay = 300;
					menu.BackColor = Color.Yellow;
					menu.Levels.Add( new Level() );
					menu.Levels[0].LevelStyle.ForeColor = Color.Green;
					tree.Nodes[1].Style.ForeColor = Color.Blue;
					menu.Items[1].Style.ForeColor = Color.Blue;
					// Both controls get a style with the same class name. Each writes its own .Hot
					// rule, so two such blocks are counted at the end.
					foreach ( Styles styles in new[] { tree.Styles, menu.Styles } )
					{
						Infragistics.WebUI.UltraWebNavigator.Style hot = new Infragistics.WebUI.UltraWebNavigator.Style { CssClass = "Hot" };
						hot.Font.Italic = true;
						styles.Add( hot );
					}
				};
			};
			string html = new TestPage( build ).Run();
			// The second postback finds them too: what the first loaded is saved again.
			html = new TestPage( build ).Run( TestPage.PostBackOf( html ) );
			html = new TestPage( build ).Run( TestPage.PostBackOf( html ) );
			Assert.Contains( "<div id=\"T_tree\" style=\"background-color:Yellow;cursor:default;\">", html );
			// The node style gives the red background and the level style the green.
			Assert.Contains( "<div style=\"padding-left:16px\"><div><input type=\"checkbox\" onclick=\"javascript:__doPostBack('tree','T_1_1:Checked')\" />"
				+ "<a href=\"javascript:__doPostBack('tree','T_1_1:Clicked')\" style=\"background-color:Red;color:Green;font-family:Tahoma;font-size:8pt;\">Apple</a></div>", html );
			Assert.True( tree.AllowDrag );
			Assert.True( tree.AutoPostBackFlags.NodeChanged );
			// ItemPaddingTop of 5 shows as cellpadding="5".
			Assert.Contains( "<table id=\"M_menu\" cellspacing=\"1\" cellpadding=\"5\" border=\"0\" style=\"background-color:Yellow;cursor:default;\">\r\n"
				+ "<tr><td nowrap=\"nowrap\"><a id=\"menuM_1\" style=\"background-color:White;color:Green;font-family:Tahoma;font-size:8pt;\">File</a></td></tr>", html );
			// The WinXPBlue preset sets the XPClient menu style.
			Assert.Equal( WebMenuStyle.XPClient, menu.WebMenuStyle );
			Assert.Equal( 300, menu.ExpandEffects.Delay );
			Assert.Contains( "style=\"background-color:Red;color:Blue;font-weight:bold;font-size:8pt;\">Vegetables</a>", html );
			Assert.Contains( "href=\"help.aspx\" style=\"background-color:White;color:Blue;font-family:Tahoma;font-size:8pt;\">Help</a>", html );
			Assert.Equal( 2, html.Split( new[] { "<style type=\"text/css\">\r\n.Hot {font-style:italic;}\r\n</style>" }, StringSplitOptions.None ).Length - 1 );
		}

		[Fact]
		public void HandlersAndAutoPostBackDecideWhatPostsBack()
		{
			string arrays = Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "HM_Arrays.js" );
			// A click handler makes leaf items post MenuClick, but checks stay on the client
			// through HM_Check.
			Run( menu => menu.MenuItemClicked += ( s, e ) => { } );
			// The file is read again after each Run, since every request rewrites it.
			Assert.Contains( "[\"menuM_1_3_1\",\"Recent\",\"javascript:__doPostBack(\\u0027menu\\u0027,\\u0027M_1_3_1:MenuClick\\u0027)\",", File.ReadAllText( arrays ) );
			Assert.Contains( "HM_Check(", File.ReadAllText( arrays ) );
			// AutoPostBack makes checks post back too, and top items get a postback href.
			string html = Run( menu => menu.AutoPostBack = true );
			Assert.Contains( "\\u0027M_1_1:Check\\u0027", File.ReadAllText( arrays ) );
			Assert.DoesNotContain( "HM_Check(", File.ReadAllText( arrays ) );
			Assert.Contains( "<a id=\"menuM_1\" href=\"javascript:__doPostBack(&#39;menu&#39;,&#39;M_1:MenuClick&#39;)\" data-hm=\"below\">File</a>", html );
		}

		[Fact]
		public void UpLevelRendersTheBarHiddenIslandsClassesHiddenFieldAndInitBlock()
		{
			string html = Run( menu =>
			{
				menu.BrowserTarget = BrowserTarget.UpLevel;
				menu.HoverItemStyle.BackColor = Color.Navy;
				menu.ItemStyle.CssClass = "item";
				menu.CheckedImage = "on.gif";
				menu.Items[0].Items[0].Checked = true;
				menu.MenuClientSideEvents.ItemClick = "clicked";
				menu.ExpandEffects.Delay = 200;
				menu.MenuItemClicked += ( s, e ) => { };
			} );
			Assert.DoesNotContain( "HM_Loader.js", html );
			Assert.Contains( "<input type=\"hidden\" name=\"menu\" id=\"menu\" value=\"\" />", html );
			// Up-level items are cells marked igt="i"; Help's URL moves to igu instead of a link.
			Assert.Contains( "<table id=\"M_menu\" cellspacing=\"1\" cellpadding=\"2\" border=\"0\" style=\"cursor:default;\"><tr><td id=\"menuM_1\" igt=\"i\" nowrap=\"nowrap\" class=\"item\">File</td>"
				+ "<td id=\"menuM_2\" igt=\"i\" nowrap=\"nowrap\" igu=\"help.aspx\" class=\"item\">Help</td></tr></table>", html );
			// Sub-menus render as hidden absolute divs named with the parent's ID plus "_s".
			// CheckedImage is looked up under /ig_common/images/.
			Assert.Contains( "<div id=\"menuM_1_s\" style=\"position:absolute;display:none;z-index:1000\"><table cellspacing=\"0\" cellpadding=\"2\" border=\"0\">\r\n<tr><td id=\"menuM_1_1\" igt=\"i\" nowrap=\"nowrap\" class=\"item\">"
				+ "<span igt=\"k\" igc=\"1\"><img src=\"/ig_common/images/on.gif\" alt=\"\" border=\"0\" /></span>New</td></tr>\r\n<tr><td><hr /></td></tr>", html );
			Assert.Contains( ">Open<img src=\"/ig_common/images/ig_menuTri.gif\" alt=\"\" border=\"0\" /></td>", html );
			Assert.Contains( "<div id=\"menuM_1_3_s\"", html );
			// The hover class name is the menu's ID plus "Hover".
			Assert.Contains( ".menuHover {background-color:Navy;}", html );
			Assert.Contains( "igmenu_init(\"menu\", {uniqueId: \"menu\", target: 0, hoverClass: \"menuHover\", topSelectedClass: \"\", ", html );
			// Click is true because a MenuItemClicked handler is attached; there is no check
			// handler, so Check is false.
			Assert.Contains( "leftHand: false, delay: 200, fire: {Click: true, Check: false, }, events: {ItemClick: \"clicked\", }});", html );
			// A vertical menu puts each top item in its row; a popup menu puts them in a hidden island that a page script opens.
			Assert.Contains( "<tr><td id=\"menuM_1\" igt=\"i\"", Run( menu => { menu.BrowserTarget = BrowserTarget.UpLevel; menu.WebMenuTarget = WebMenuTarget.VerticalMenu; } ) );
			string popup = Run( menu => { menu.BrowserTarget = BrowserTarget.UpLevel; menu.WebMenuTarget = WebMenuTarget.PopupMenu; } );
			Assert.Contains( "<div id=\"M_menu\" style=\"position:absolute;display:none;z-index:1000\"><table cellspacing=\"1\"", popup );
			Assert.Contains( "target: 2, ", popup );
		}

		[Fact]
		public void AutoGivesAnUnknownBrowserTheDownLevelMenu()
		{
			// The harness's request names no browser that the menu knows: it gets the down-level menu.
			string auto = Run( menu => menu.BrowserTarget = BrowserTarget.Auto );
			Assert.Contains( "HM_Loader.js", auto );
			Assert.DoesNotContain( "igmenu_init", auto );
		}

		[Fact]
		public void FindFindNextAndGetItemFromId()
		{
			UltraWebMenu menu = Menu();
			// New gets the same tag as Open, so Find returns the first match in order and FindNext
			// the one after it.
			menu.Items[0].Items[0].Tag = "o";
			// With false, Find ignores case; with true, "OPEN" no longer matches "Open".
			Assert.Same( menu.Items[0].Items[2], menu.Find( "OPEN", false ) );
			Assert.Null( menu.Find( "OPEN", true ) );
			Assert.Same( menu.Items[0].Items[0], menu.Find( "o" ) );
			Assert.Same( menu.Items[0].Items[2], menu.FindNext( menu.Items[0].Items[0], "o" ) );
			// Nothing after Open carries the tag, so FindNext returns null.
			Assert.Null( menu.FindNext( menu.Items[0].Items[2], "o" ) );
			Assert.Same( menu.Items[1], menu.FindNext( menu.Items[0], "Help", true ) );
			Assert.Same( menu.Items[0].Items[2].Items[0], menu.GetItemFromId( menu.Items[0].Items[2].Items[0].GetIdString() ) );
			// Open has only one child, so M_1_3_2 is no item.
			Assert.Null( menu.GetItemFromId( "M_1_3_2" ) );
		}

		private static string Shape( Items items )
		{
			// This gives e.g. "File(New,Open),Help". A separator's empty text leaves an empty
			// entry, as in "File(New,)".
			return string.Join( ",", items.Cast<Item>().Select( i => i.Text + ( i.HasItems ? "(" + Shape( i.Items ) + ")" : "" ) ) );
		}

		[Fact]
		public void BindsADataSetWithARelationADataTableAndAList()
		{
			DataSet set = new DataSet();
			DataTable menus = set.Tables.Add( "Menus" );
			menus.Columns.Add( "Id", typeof( int ) );
			menus.Columns.Add( "Name" );
			DataTable entries = set.Tables.Add( "Entries" );
			entries.Columns.Add( "Name" );
			entries.Columns.Add( "MenuId", typeof( int ) );
			menus.Rows.Add( 1, "File" );
			menus.Rows.Add( 2, "Help" );
			entries.Rows.Add( "New", 1 );
			entries.Rows.Add( "Open", 1 );
			entries.Rows.Add( "About", 2 );
			// Level 0 follows this relation from a Menus row to its Entries rows by Id and MenuId.
			set.Relations.Add( "Entries", menus.Columns["Id"], entries.Columns["MenuId"] );
			List<string> bound = new List<string>();
			UltraWebMenu menu = new UltraWebMenu();
			menu.MenuItemBound += ( s, e ) => bound.Add( e.Item.Text );
			menu.Levels.Add( new Level { LevelNumber = 0, ColumnName = "Name", DataKeyField = "Id", RelationName = "Entries" } );
			menu.Levels.Add( new Level { LevelNumber = 1, ColumnName = "Name" } );
			menu.DataSource = set;
			menu.DataMember = "Menus";
			menu.DataBind();
			Assert.Equal( "File(New,Open),Help(About)", Shape( menu.Items ) );
			// MenuItemBound fires for the children before their parent.
			Assert.Equal( new[] { "New", "Open", "File", "About", "Help" }, bound );
			// DataKey comes from DataKeyField, so Help's is its Id of 2.
			Assert.Equal( 2, menu.Items[1].DataKey );
			// A DataTable is not IEnumerable: its rows are bound all the same.
			UltraWebMenu table = new UltraWebMenu();
			table.DataSource = entries;
			table.DataBind();
			Assert.Equal( "New,Open,About", Shape( table.Items ) );
			UltraWebMenu list = new UltraWebMenu();
			list.DataSource = new[] { "Cut", "Copy" };
			list.DataBind();
			Assert.Equal( "Cut,Copy", Shape( list.Items ) );
			menu.DataMember = null;
			// A DataSet with no DataMember cannot be bound and throws DataException.
			Assert.Throws<DataException>( () => menu.DataBind() );
		}

		private const string Xml = "<UltraWebMenu BrowserTarget=\"DownLevel\"><Styles><HoverItemStyle><ForeColor>Red</ForeColor></HoverItemStyle></Styles>"
			+ "<Item Text=\"File\"><Item Text=\"New\" CheckBox=\"True\" Checked=\"True\" /><Item Separator=\"True\" /></Item>"
			+ "<Item Text=\"Help\" TargetUrl=\"help.aspx\" Tag=\"h\" Enabled=\"False\" /></UltraWebMenu>";

		[Fact]
		public void ReadXmlBuildsItemsAndWithTheFlagTheStyles()
		{
			UltraWebMenu menu = new UltraWebMenu();
			// 4 equals the Item elements in Xml, the separator included. The last true also reads
			// the styles and the menu's own attributes.
			Assert.Equal( 4, menu.ReadXmlText( new XmlTextReader( new StringReader( Xml ) ), true, true ) );
			Assert.Equal( "File(New,),Help", Shape( menu.Items ) );
			Assert.True( menu.Items[0].Items[0].Checked && menu.Items[0].Items[0].CheckBox && menu.Items[0].Items[1].Separator );
			Assert.False( menu.Items[1].Enabled );
			Assert.Equal( "help.aspx", menu.Items[1].TargetUrl );
			Assert.Same( menu.Items[1], menu.Find( "h" ) );
			Assert.Equal( Color.Red, menu.HoverItemStyle.ForeColor );
			Assert.Equal( BrowserTarget.DownLevel, menu.BrowserTarget );
			UltraWebMenu itemsOnly = new UltraWebMenu();
			// Without that flag only the items are read, so HoverItemStyle stays empty.
			itemsOnly.ReadXmlText( new XmlTextReader( new StringReader( Xml ) ), true, false );
			Assert.Equal( 2, itemsOnly.Items.Count );
			Assert.True( itemsOnly.HoverItemStyle.ForeColor.IsEmpty );
		}

		[Fact]
		public void AnXslFileTurnsAnotherShapeIntoItemsFromTheApplicationsFolder()
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			// Relative FileUrl and XSLFile resolve against the application's folder, so the files
			// go there.
			File.WriteAllText( Path.Combine( dir, "dishes.xml" ), "<menu><dish name=\"Soup\"><part name=\"Leek\"/></dish><dish name=\"Pie\"/></menu>" );
			File.WriteAllText( Path.Combine( dir, "dishes.xsl" ), "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\">"
				+ "<xsl:template match=\"/menu\"><UltraWebMenu><xsl:apply-templates/></UltraWebMenu></xsl:template>"
				+ "<xsl:template match=\"*\"><Item Text=\"{@name}\"><xsl:apply-templates/></Item></xsl:template></xsl:stylesheet>" );
			UltraWebMenu kept = null;
			string html = new TestPage( p =>
			{
				kept = new UltraWebMenu { ID = "menu", BrowserTarget = BrowserTarget.DownLevel, FileUrl = "dishes.xml", XSLFile = "dishes.xsl" };
				// The item added beforehand is replaced by the bound ones, not kept beside them.
				kept.Items.Add( new Item( "Old", null ) );
				Host( p );
				p.Form1.Controls.Add( kept );
				kept.DataBind();
			} ).Run();
			Assert.Equal( "Soup(Leek),Pie", Shape( kept.Items ) );
			Assert.Contains( ">Soup</a>", html );
		}

		[Fact]
		public void AFileThatFailsToLoadThrowsAndLeavesTheCurrentDirectoryAndTheFileFreeForTheMenuAndTheTree()
		{
			string broken = Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "broken.xml" );
			File.WriteAllText( broken, "<UltraWebMenu><Item Text=\"A\">" );
			string before = Directory.GetCurrentDirectory();
			// GetTempPath ends with a separator that GetCurrentDirectory does not return, so it is
			// trimmed for the comparison.
			string elsewhere = Path.GetFullPath( Path.GetTempPath() ).TrimEnd( '/' );
			Directory.SetCurrentDirectory( elsewhere );
			try
			{
				// This covers four cases: no stylesheet and a missing one, each for the menu and
				// the tree.
				foreach ( string xsl in new[] { null, "missing.xsl" } )
					foreach ( bool tree in new[] { false, true } )
					{
						Assert.ThrowsAny<Exception>( () => new TestPage( p =>
						{
							System.Web.UI.Control control = tree
								? (System.Web.UI.Control)new UltraWebTree { ID = "tree", FileUrl = "broken.xml", XslFile = xsl }
								: new UltraWebMenu { ID = "menu", FileUrl = "broken.xml", XSLFile = xsl };
							Host( p );
							p.Form1.Controls.Add( control );
							control.DataBind();
						} ).Run() );
						// The directory is checked after each failure, so a change left by any
						// case shows at once.
						Assert.Equal( elsewhere, Directory.GetCurrentDirectory() );
					}
				// Writing the file again checks that no failed load still holds it open.
				File.WriteAllText( broken, "<UltraWebMenu />" );
			}
			finally
			{
				// It is restored even on failure, since the current directory belongs to the whole
				// process.
				Directory.SetCurrentDirectory( before );
			}
		}

		[Fact]
		public void StylePresetsGiveEachLookAndRoundTripThroughThePresetMask()
		{
			UltraWebMenu menu = new UltraWebMenu();
			HashSet<Color> hovers = new HashSet<Color>();
			// Every preset gives items a background. The hover colours are collected to show that
			// the presets differ.
			foreach ( WebMenuStylePresets preset in Enum.GetValues( typeof( WebMenuStylePresets ) ) )
			{
				menu.SetStylePresets( preset, true );
				Assert.False( menu.ItemStyle.BackColor.IsEmpty );
				hovers.Add( menu.HoverItemStyle.BackColor );
			}
			// The last preset applied decides the style.
			Assert.Equal( WebMenuStyle.MSDN, menu.WebMenuStyle );
			Assert.Equal( 7, hovers.Count );
			menu.SetStylePresets( WebMenuStylePresets.WinXPBlue, false );
			Assert.Equal( WebMenuStyle.XPClient, menu.WebMenuStyle );
			Assert.Equal( ColorTranslator.FromHtml( "#C1D2EE" ), menu.HoverItemStyle.BackColor );
			menu.IslandStyle.BorderWidth = Unit.Pixel( 3 );
			menu.ItemSpacingSubMenus = 4;
			menu.Items.Add( new Item( "File", null ) );

			MemoryStream stream = new MemoryStream();
			menu.SavePreset( stream, "Blue", "", PresetType.Style );
			// Saving leaves the stream at its end, so it is rewound before loading.
			stream.Position = 0;
			UltraWebMenu loaded = new UltraWebMenu();
			loaded.LoadPreset( stream, true );
			Assert.Equal( WebMenuStyle.XPClient, loaded.WebMenuStyle );
			Assert.Equal( menu.HoverItemStyle.BackColor, loaded.HoverItemStyle.BackColor );
			Assert.Equal( "Tahoma", loaded.ItemStyle.Font.Name );
			Assert.Equal( Unit.Pixel( 3 ), loaded.IslandStyle.BorderWidth );
			Assert.Equal( 4, loaded.ItemSpacingSubMenus );
			// A style preset carries no items.
			Assert.Empty( loaded.Items );
			// The sub-menu image was never set, so the preset leaves it unset and the default shows.
			stream.Position = 0;
			string html = Run( m => { m.LoadPreset( stream, true ); m.BrowserTarget = BrowserTarget.UpLevel; } );
			Assert.Contains( "<img src=\"/ig_common/images/ig_menuTri.gif\"", html );
		}
	}
}
