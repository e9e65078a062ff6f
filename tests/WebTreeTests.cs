using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.WebUI.UltraWebNavigator;
using Infragistics.WebUI.WebControls;
using Xunit;

namespace Tests
{
	public class WebTreeTests
	{
		static WebTreeTests()
		{
			LicenseGrant.For( typeof( UltraWebTree ) );
		}

		/// <summary>A down-level tree: Fruit (Apple, Pear) and Vegetables (Leek).</summary>
		internal static UltraWebTree Tree()
		{
			UltraWebTree tree = new UltraWebTree();
			tree.ID = "tree";
			// Down-level nodes post back through __doPostBack links with arguments of the form
			// id:Action.
			tree.BrowserTarget = BrowserTarget.DownLevel;
			Node fruit = new Node( "Fruit", "f" );
			fruit.Nodes.Add( new Node( "Apple", "a" ) );
			fruit.Nodes.Add( new Node( "Pear", "p" ) { TargetUrl = "pear.aspx" } );
			Node vegetables = new Node( "Vegetables", "v" );
			vegetables.Nodes.Add( new Node( "Leek", "l" ) );
			tree.Nodes.Add( fruit );
			tree.Nodes.Add( vegetables );
			return tree;
		}

		/// <summary>Requests the page, then posts it back once per argument, as a click on a down-level link does; each handler logs its event. Returns the last page.</summary>
		private static string Run( Action<UltraWebTree> setUp, List<string> log, params string[] arguments )
		{
			Action<TestPage> build = p =>
			{
				UltraWebTree tree = Tree();
				tree.CheckBoxes = true;
				setUp( tree );
				tree.NodeExpanded += ( s, e ) => log.Add( "Expanded " + e.Node.Text );
				tree.NodeCollapsed += ( s, e ) => log.Add( "Collapsed " + e.Node.Text );
				tree.NodeClicked += ( s, e ) => log.Add( "Clicked " + e.Node.Text + " " + ( tree.SelectedNode == e.Node ) );
				tree.NodeChecked += ( s, e ) => log.Add( "Checked " + e.Node.Text + " " + e.Node.Checked + " was " + e.OldChecked );
				tree.NodeSelectionChanged += ( s, e ) => log.Add( "Selected " + e.Node.Text );
				p.Form1.Controls.Add( tree );
			};
			string html = new TestPage( build ).Run();
			foreach ( string argument in arguments )
				html = new TestPage( build ).Run( TestPage.PostBackOf( html, "__EVENTTARGET", "tree", "__EVENTARGUMENT", argument ) );
			return html;
		}

		[Fact]
		public void RendersNodesDownLevelHierarchical()
		{
			string html = Run( tree => tree.Nodes[0].Expanded = true, new List<string>() );
			Assert.Contains( "<div id=\"T_tree\"", html );
			Assert.Contains( "<a href=\"javascript:__doPostBack('tree','T_1:Collapse')\"><img src=\"/ig_common/images/ig_treeMinus.gif\"", html );
			Assert.Contains( "<a href=\"javascript:__doPostBack('tree','T_2:Expand')\"><img src=\"/ig_common/images/ig_treePlus.gif\"", html );
			Assert.Contains( "<div style=\"padding-left:20px\"><div><input type=\"checkbox\" onclick=\"javascript:__doPostBack('tree','T_1_1:Checked')\" />"
				+ "<a href=\"javascript:__doPostBack('tree','T_1_1:Clicked')\">Apple</a></div>", html );
			// A node with a TargetUrl renders a plain link instead of a postback.
			Assert.Contains( "<a href=\"pear.aspx\">Pear</a>", html );
			// A collapsed branch does not render its children.
			Assert.DoesNotContain( "Leek", html );
		}

		[Fact]
		public void ClassicTargetRendersATableAndHierarchicalNestedBlocks()
		{
			string classic = Run( tree => { tree.WebTreeTarget = WebTreeTarget.ClassicTree; tree.Nodes[0].Expanded = true; }, new List<string>() );
			Assert.Contains( "<table id=\"T_tree\"", classic );
			Assert.Contains( "<tr><td style=\"padding-left:20px\" nowrap=\"nowrap\">", classic );
			Assert.DoesNotContain( "<div id=\"T_tree\"", classic );
			// An unknown browser under Auto gets the down-level tree of the WebTreeTarget.
			string auto = Run( tree => tree.BrowserTarget = BrowserTarget.Auto, new List<string>() );
			Assert.Contains( "<div id=\"T_tree\"", auto );
		}

		[Fact]
		public void ExpandCollapseClickAndCheckPostBackAndRaiseTheirEvents()
		{
			List<string> log = new List<string>();
			string html = Run( tree => { }, log, "T_1:Expand", "T_1_2:Clicked", "T_1_1:Checked", "T_1_1:Unchecked", "T_1:Collapse" );
			// Collapsing Fruit while its child Pear is selected logs a click on Fruit, with Fruit
			// already selected, before the collapse. Clicks here never log a Selected entry.
			Assert.Equal( new[] { "Expanded Fruit", "Clicked Pear True", "Checked Apple True was False", "Checked Apple False was True",
				"Clicked Fruit True", "Collapsed Fruit" }, log );
			// The collapse hides Fruit's children again.
			Assert.Contains( ">Fruit<", html );
			Assert.DoesNotContain( "Apple", html );
		}

		[Fact]
		public void ExpandedCheckedAndSelectedSurviveThePostBack()
		{
			UltraWebTree kept = null;
			Action<TestPage> build = p => { kept = Tree(); p.Form1.Controls.Add( kept ); };
			string html = new TestPage( build ).Run();
			html = new TestPage( build ).Run( TestPage.PostBackOf( html, "__EVENTTARGET", "tree", "__EVENTARGUMENT", "T_2:Expand" ) );
			html = new TestPage( build ).Run( TestPage.PostBackOf( html, "__EVENTTARGET", "tree", "__EVENTARGUMENT", "T_2_1:Checked" ) );
			html = new TestPage( build ).Run( TestPage.PostBackOf( html, "__EVENTTARGET", "tree", "__EVENTARGUMENT", "T_1_1:Clicked" ) );
			// The last postback has no argument, so the state is only read back.
			html = new TestPage( build ).Run( TestPage.PostBackOf( html ) );
			Assert.True( kept.Nodes[1].Expanded );
			Assert.True( kept.Nodes[1].Nodes[0].Checked );
			Assert.Equal( "Apple", kept.SelectedNode.Text );
			// The selected node's branch is opened so that it shows.
			Assert.True( kept.Nodes[0].Expanded );
		}

		[Fact]
		public void UnknownNodeIdsAreIgnored()
		{
			List<string> log = new List<string>();
			// An id without an action is ignored as well.
			Run( tree => { }, log, "T_9:Clicked", "T_1" );
			Assert.Empty( log );
		}

		[Fact]
		public void AutoPostBackPostsEveryEventBackSelectionIncluded()
		{
			UltraWebTree kept = null;
			new TestPage( p => { kept = Tree(); kept.AutoPostBack = true; p.Form1.Controls.Add( kept ); } ).Run();
			// No handler is attached, so AutoPostBack alone sets both flags.
			Assert.True( kept.rp.FireNodeSelectionChangedEvent );
			Assert.True( kept.rp.FireNodeCheckedEvent );
		}

		/// <summary>All nodes, as the tree's enumeration gives them.</summary>
		private static List<Node> All( UltraWebTree tree )
		{
			List<Node> nodes = new List<Node>();
			foreach ( Node node in tree )
				nodes.Add( node );
			return nodes;
		}

		[Fact]
		public void FindsWalksExpandsAndCollapsesTheNodes()
		{
			UltraWebTree tree = Tree();
			tree.Nodes[1].Nodes.Add( new Node( "apple", "a2" ) { Checked = true } );
			tree.Nodes[0].Checked = true;
			// The enumeration is depth-first and includes the children of collapsed nodes.
			Assert.Equal( new[] { "Fruit", "Apple", "Pear", "Vegetables", "Leek", "apple" }, All( tree ).Select( n => n.Text ) );
			Assert.Same( tree.Nodes[0].Nodes[0], tree.Find( "Apple", true ) );
			// FindNext starts after the given node; false makes the match case-insensitive.
			Assert.Same( tree.Nodes[1].Nodes[1], tree.FindNext( tree.Find( "Apple", true ), "APPLE", false ) );
			// The search stops at the last node and does not wrap.
			Assert.Null( tree.FindNext( tree.Nodes[1].Nodes[1], "apple", false ) );
			// The object overloads match the node's tag.
			Assert.Same( tree.Nodes[1], tree.Find( (object)"v" ) );
			Assert.Same( tree.Nodes[1].Nodes[1], tree.FindNext( tree.Nodes[0], (object)"a2" ) );
			// The flag makes the URL match case-sensitive.
			Assert.Same( tree.Nodes[0].Nodes[1], tree.FindByTargetURL( "PEAR.aspx", false ) );
			Assert.Null( tree.FindByTargetURL( "PEAR.aspx", true ) );
			// Checked nodes come in tree order.
			Assert.Equal( new[] { "Fruit", "apple" }, tree.CheckedNodes.Cast<Node>().Select( n => n.Text ) );
			Node leek = tree.GetNodeFromId( "T_2_1" );
			Assert.Equal( "Leek", leek.Text );
			// Vegetables has one child, so T_2_3 names no node.
			Assert.Null( tree.GetNodeFromId( "T_2_3" ) );
			tree.ExpandAll();
			// ExpandAll marks leaves as expanded too.
			Assert.All( All( tree ), n => Assert.True( n.Expanded ) );
			tree.CollapseAll();
			Assert.All( All( tree ), n => Assert.False( n.Expanded ) );
		}
	}
}
