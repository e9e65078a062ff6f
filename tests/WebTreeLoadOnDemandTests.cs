using System;
using System.Collections.Generic;
using Infragistics.WebUI.UltraWebNavigator;
using Infragistics.WebUI.WebControls;
using Xunit;

namespace Tests
{
	public class WebTreeLoadOnDemandTests
	{
		static WebTreeLoadOnDemandTests()
		{
			LicenseGrant.For( typeof( UltraWebTree ) );
		}

		/// <summary>An up-level tree of two root nodes without children, Fruit and Empty, whose DemandLoad handler logs the node and gives it two children, unless it is Empty or two levels deep.</summary>
		private static Action<TestPage> Build( LoadOnDemand mode, List<string> log )
		{
			return p =>
			{
				UltraWebTree tree = new UltraWebTree { ID = "tree", BrowserTarget = BrowserTarget.UpLevel, LoadOnDemand = mode };
				tree.Nodes.Add( new Node( "Fruit", null ) );
				tree.Nodes.Add( new Node( "Empty", null ) );
				tree.DemandLoad += ( s, e ) =>
				{
					log.Add( e.Node.Text + " " + e.Node.DataPath );
					if ( e.Node.Text != "Empty" && e.Node.Level < 2 )
					{
						e.Node.Nodes.Add( new Node( e.Node.Text + "/a", null ) );
						e.Node.Nodes.Add( new Node( e.Node.Text + "/b", null ) );
					}
				};
				p.Form1.Controls.Add( tree );
			};
		}

		/// <summary>Renders the page, posts back the client state with the fields given, then, when asked, posts back the result once more.</summary>
		private static string Post( Action<TestPage> build, string state, bool again, params string[] fields )
		{
			List<string> pairs = new List<string> { "tree", Uri.EscapeDataString( "<WebTree><Nodes>" + state + "</Nodes></WebTree>" ) };
			pairs.AddRange( fields );
			string html = new TestPage( build ).Run( TestPage.PostBackOf( new TestPage( build ).Run(), pairs.ToArray() ) );
			return again ? new TestPage( build ).Run( TestPage.PostBackOf( html ) ) : html;
		}

		[Fact]
		public void ManualLoadsTheNodeOnItsPostBackAndViewStateKeepsItsChildren()
		{
			List<string> log = new List<string>();
			string html = Post( Build( LoadOnDemand.Manual, log ), "<tree_1 Expanded=\"true\"/>", true, "__EVENTTARGET", "tree", "__EVENTARGUMENT", "tree_1:DemandLoad" );
			Assert.Equal( new[] { "Fruit " }, log );
			// A node without children shows its plus and an empty children's block, for the script to load it.
			Assert.Contains( "<div id=\"tree_2\"><img igt=\"x\" src=\"/ig_common/images/ig_treePlus.gif\" alt=\"\" /><span", html );
			Assert.Contains( ">Empty</span><div igt=\"c\" style=\"padding-left:20px;display:none\"></div></div>", html );
			Assert.Contains( "<div igt=\"c\" style=\"padding-left:20px\"><div id=\"tree_1_1\">", html );
			Assert.Contains( ">Fruit/b</span>", html );
		}

		[Fact]
		public void AutomaticLoadsEachExpandedNodeWithoutChildrenParentsFirst()
		{
			List<string> log = new List<string>();
			string html = Post( Build( LoadOnDemand.Automatic, log ), "<tree_1 Expanded=\"true\"/><tree_1_2 Expanded=\"true\"/><tree_2 Expanded=\"true\"/>", false,
				"__EVENTTARGET", "tree", "__EVENTARGUMENT", "tree_1_2:DemandLoad" );
			Assert.Equal( new[] { "Fruit ", "Fruit/b ", "Empty " }, log );
			Assert.Contains( "<div id=\"tree_1_2_1\">", html );
			Assert.Contains( ">Fruit/b/a</span>", html );
			Assert.DoesNotContain( "tree_2_1", html );
		}

		[Fact]
		public void ManualSmartCallbackAnswersWithTheChildrenAlone()
		{
			List<string> log = new List<string>();
			string answer = Post( Build( LoadOnDemand.ManualSmartCallbacks, log ), "", false, "__CALLBACKID", "tree", "__CALLBACKPARAM", "nodeId~tree_1|dataPath~fruit|displayChain~|level~1" );
			Assert.Equal( new[] { "Fruit fruit" }, log );
			Assert.Contains( "111 _ig_start[[[\"tree\"],[\"<div id=^tree_1_1^><img igt=^x^", answer );
			Assert.Contains( ">Fruit/b</span><div igt=^c^ style=^padding-left:20px;display:none^></div></div>\"]]]_ig_end", answer );
			Assert.DoesNotContain( "<html", answer );
		}

		[Fact]
		public void AutomaticSmartCallbackLoadsTheExpandedParentsBeforeTheNode()
		{
			List<string> log = new List<string>();
			Action<TestPage> build = Build( LoadOnDemand.AutomaticSmartCallbacks, log );
			string answer = Post( build, "<tree_1 Expanded=\"true\"/>", false, "__CALLBACKID", "tree", "__CALLBACKPARAM", "nodeId~tree_1_1|dataPath~|displayChain~|level~2" );
			Assert.Equal( new[] { "Fruit ", "Fruit/a " }, log );
			Assert.Contains( "111 _ig_start[[[\"tree\"],[\"<div id=^tree_1_1_1^>", answer );
			// A later postback loads them again.
			string html = Post( build, "<tree_1 Expanded=\"true\"/><tree_1_1 Expanded=\"true\"/>", false );
			Assert.Contains( ">Fruit/a/b</span>", html );
		}

		[Fact]
		public void ACallbackForAnUnknownOrEmptyNodeAnswersWithoutAnError()
		{
			List<string> log = new List<string>();
			Action<TestPage> build = Build( LoadOnDemand.ManualSmartCallbacks, log );
			// An id that the tree does not hold loads a new node that carries only the data path.
			string answer = Post( build, "", false, "__CALLBACKID", "tree", "__CALLBACKPARAM", "nodeId~tree_9|dataPath~pears|displayChain~|level~1" );
			Assert.Equal( new[] { " pears" }, log );
			Assert.Contains( "111 _ig_start[[[\"tree\"],[\"<div id=^tree_9_1^>", answer );
			Assert.Contains( ">/a</span>", answer );
			Assert.EndsWith( "|111 _ig_start[[[\"tree\"],[\"\"]]]_ig_end", Post( build, "", false, "__CALLBACKID", "tree", "__CALLBACKPARAM", "nodeId~tree_2|dataPath~|displayChain~|level~1" ) );
		}
	}
}
