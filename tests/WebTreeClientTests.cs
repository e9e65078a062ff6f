using System;
using System.Collections.Generic;
using System.Drawing;
using Infragistics.WebUI.UltraWebNavigator;
using Infragistics.WebUI.WebControls;
using Xunit;

namespace Tests
{
	public class WebTreeClientTests
	{
		static WebTreeClientTests()
		{
			// The static constructor runs before this class first uses the type, so every tree the
			// tests build is created after the grant.
			LicenseGrant.For( typeof( UltraWebTree ) );
		}

		/// <summary>An up-level tree, Fruit (Apple, Pear) expanded and Vegetables (Leek), whose server events are logged; set up further by the caller.</summary>
		private static Action<TestPage> Build( List<string> log, Action<UltraWebTree> setUp )
		{
			// Each request runs this builder again, so the postback holds a new tree whose nodes
			// carry the same ids as the rendered one.
			return p =>
			{
				UltraWebTree tree = new UltraWebTree();
				tree.ID = "tree";
				tree.BrowserTarget = BrowserTarget.UpLevel;
				tree.CheckBoxes = true;
				// Ids are 1-based positions along the path: tree_1 is Fruit, tree_1_2 is Pear and
				// tree_2_1 is Leek.
				Node fruit = new Node( "Fruit", "f" ) { Expanded = true };
				fruit.Nodes.Add( new Node( "Apple", "a" ) );
				fruit.Nodes.Add( new Node( "Pear", "p" ) );
				Node vegetables = new Node( "Vegetables", "v" );
				vegetables.Nodes.Add( new Node( "Leek", "l" ) );
				tree.Nodes.Add( fruit );
				tree.Nodes.Add( vegetables );
				tree.NodeExpanded += ( s, e ) => log.Add( "Expanded " + e.Node.Text );
				tree.NodeCollapsed += ( s, e ) => log.Add( "Collapsed " + e.Node.Text );
				tree.NodeChanged += ( s, e ) => log.Add( "Changed " + e.Node.Text + " was " + e.OldText );
				tree.NodeChecked += ( s, e ) => log.Add( "Checked " + e.Node.Text + " " + e.Node.Checked + " was " + e.OldChecked );
				tree.NodeSelectionChanged += ( s, e ) => log.Add( "Selected " + e.Node.Text );
				tree.NodeDropped += ( s, e ) => log.Add( "Dropped on " + e.Node.Text + " from " + e.SourceName + " " + e.NodeData );
				setUp( tree );
				p.Form1.Controls.Add( tree );
			};
		}

		/// <summary>Renders the page, then posts back the client state (as the script writes it) with the postback argument.</summary>
		private static string Post( List<string> log, Action<UltraWebTree> setUp, string state, string argument = "" )
		{
			Action<TestPage> build = Build( log, setUp );
			string html = new TestPage( build ).Run();
			// The state travels URL-escaped in the hidden field named after the tree, while the
			// postback argument travels in __EVENTARGUMENT.
			return new TestPage( build ).Run( TestPage.PostBackOf( html, "tree", Uri.EscapeDataString( state ), "__EVENTTARGET", "tree", "__EVENTARGUMENT", argument ) );
		}

		[Fact]
		public void RendersEveryNodeWithStylesImagesHiddenFieldAndInitBlock()
		{
			string html = new TestPage( Build( new List<string>(), tree =>
			{
				tree.InitializeDefaultStyles();
				tree.NodeStyle.ForeColor = Color.Red;
				tree.HoverNodeStyle.CssClass = "hover";
				tree.SelectedNode = tree.Nodes[0].Nodes[1];
				tree.ClientSideEvents.NodeClick = "clicked";
			} ) ).Run();
			Assert.Contains( "ig_webtree.js", html );
			// The hidden field is empty on the first render; only the script fills it.
			Assert.Contains( "<input type=\"hidden\" name=\"tree\" id=\"tree_hidden\" value=\"\" />", html );
			// The drag handler reaches the client Drag event while a node is dragged.
			Assert.Contains( " ondrag=\"igtree_event(event)\"", html );
			Assert.Contains( ".treeNode {color:Red;}", html );
			// The 20px padding is the default indentation, applied to each child block.
			Assert.Contains( "<div id=\"tree_1\"><img igt=\"x\" src=\"/ig_common/images/ig_treeMinus.gif\" alt=\"\" /><input type=\"checkbox\" />"
				+ "<span igt=\"t\" class=\"treeNode\">Fruit</span><div igt=\"c\" style=\"padding-left:20px\">", html );
			Assert.Contains( "<span igt=\"t\" class=\"treeNode treeSelected\">Pear</span>", html );
			// A collapsed node's children are written, hidden, for the script to show.
			Assert.Contains( "<img igt=\"x\" src=\"/ig_common/images/ig_treePlus.gif\"", html );
			Assert.Contains( "<div igt=\"c\" style=\"padding-left:20px;display:none\"><div id=\"tree_2_1\">", html );
			Assert.Contains( "igtree_init(\"tree\", {uniqueId: \"tree\", ", html );
			Assert.Contains( "hoverClass: \"hover\", ", html );
			Assert.Contains( "selected: \"tree_1_2\", ", html );
			Assert.Contains( "events: {NodeClick: \"clicked\", }", html );
		}

		[Fact]
		public void ClientStateRaisesEachEventWithTheNewStateInTheNodes()
		{
			List<string> log = new List<string>();
			UltraWebTree kept = null;
			// Values are UTF-7, then URL-encoded: "Pear & plum é".
			string state = "<WebTree SelectedNode=\"tree_2_1\"><Nodes><tree_1 Expanded=\"false\"/><tree_1_1 Text=\"Pear%20%26%20plum%20%2BAOk-\"/>"
				+ "<tree_1_2 Checked=\"true\"/><tree_2 Drop=\"tree\" nodeData=\"tree_1_1\" Expanded=\"true\"/></Nodes></WebTree>";
			Post( log, tree => kept = tree, state );
			// The events read the new state: tree_1_1 was Apple. A drop whose source is this same
			// tree reports an empty SourceName, hence the two spaces.
			Assert.Equal( new[] { "Collapsed Fruit", "Changed Pear & plum \u00e9 was Apple", "Checked Pear True was False", "Dropped on Vegetables from  tree_1_1",
				"Expanded Vegetables", "Selected Leek" }, log );
			// kept holds the tree of the postback, because setUp runs on every build.
			Assert.False( kept.Nodes[0].Expanded );
			Assert.True( kept.Nodes[1].Expanded );
			Assert.Equal( "Leek", kept.SelectedNode.Text );
		}

		[Fact]
		public void PostedDropAndEditRaiseTheirEventsOnce()
		{
			List<string> log = new List<string>();
			// The argument has the form target:Dropped:source:data.
			Post( log, tree => { }, "<WebTree><Nodes></Nodes></WebTree>", "tree_2:Dropped:other:tree_1_1" );
			// An edit posted at once keeps its text in the client state: the argument only names it.
			Post( log, tree => { }, "<WebTree><Nodes><tree_2_1 Text=\"Onion\"/></Nodes></WebTree>", "tree_2_1:Edit" );
			Assert.Equal( new[] { "Dropped on Vegetables from other tree_1_1", "Changed Onion was Leek" }, log );
		}

		[Fact]
		public void InitBlockCarriesTheFireFlagsOfHandlersAndAutoPostBackFlags()
		{
			string html = new TestPage( Build( new List<string>(), tree => { tree.AutoPostBackFlags.NodeExpanded = false; tree.AutoPostBackFlags.NodeChecked = true; } ) ).Run();
			// Expand is false even though Build attaches a NodeExpanded handler, so the flag wins
			// over the handler; Checked is turned on by its flag.
			Assert.Contains( "fire: {Expand: false, Collapse: true, Clicked: false, Selection: true, Checked: true, Unchecked: true, Edit: false, Dropped: true, ", html );
		}

		[Fact]
		public void ResetAndCopiesTakeTheDragHandlers()
		{
			TreeClientSideEvents events = new TreeClientSideEvents { DragStart = "start", Drop = "drop" };
			TreeClientSideEvents copy = new TreeClientSideEvents();
			copy.CopyFrom( events );
			Assert.Equal( "start", copy.DragStart );
			copy.Reset();
			// Reset leaves the empty string, not null.
			Assert.Equal( "", copy.Drop );
			copy.CopyFromSerializable( events );
			Assert.Equal( "drop", copy.Drop );
		}

		[Fact]
		public void UnknownIdsAndBrokenStateAreIgnored()
		{
			List<string> log = new List<string>();
			// Fruit has only two children and there are only two roots, so none of these ids names
			// a node.
			Post( log, tree => { }, "<WebTree SelectedNode=\"tree_1_7\"><Nodes><tree_9 Expanded=\"true\"/><tree_1_5 Drop=\"tree\" nodeData=\"x\"/></Nodes></WebTree>" );
			// Unterminated state and an unknown target raise nothing and throw nothing.
			Post( log, tree => { }, "<WebTree><Nodes>", "tree_9:Dropped:other:x" );
			Assert.Empty( log );
		}
	}
}
