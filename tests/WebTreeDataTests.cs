using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;
using Infragistics.WebUI.UltraWebNavigator;
using Infragistics.WebUI.Util.Serialization;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Tests in one xUnit collection do not run in parallel; the XSL test writes files into the
	/// application's folder.
	/// </summary>
	[Collection( "Current directory" )]
	public class WebTreeDataTests
	{
		static WebTreeDataTests()
		{
			LicenseGrant.For( typeof( UltraWebTree ) );
		}

		/// <summary>A list item with children, as an object data source holds them.</summary>
		public class Item
		{
			public string Name { get; set; }
			public int Id { get; set; }
			public List<Item> Children { get; set; } = new List<Item>();
		}

		private static List<Item> Items()
		{
			Item fruit = new Item { Name = "Fruit", Id = 1 };
			fruit.Children.Add( new Item { Name = "Apple", Id = 11 } );
			return new List<Item> { fruit, new Item { Name = "Leek", Id = 2 } };
		}

		/// <summary>Kinds (Fruit, Vegetables) and their foods, joined by the relation KindFood.</summary>
		private static DataSet Foods()
		{
			DataSet set = new DataSet();
			DataTable kinds = set.Tables.Add( "Kinds" );
			kinds.Columns.Add( "Id", typeof( int ) );
			kinds.Columns.Add( "Name" );
			kinds.Rows.Add( 1, "Fruit" );
			kinds.Rows.Add( 2, "Vegetables" );
			DataTable foods = set.Tables.Add( "Foods" );
			foods.Columns.Add( "Name" );
			foods.Columns.Add( "KindId", typeof( int ) );
			foods.Rows.Add( "Apple", 1 );
			foods.Rows.Add( "Pear", 1 );
			foods.Rows.Add( "Leek", 2 );
			set.Relations.Add( "KindFood", kinds.Columns["Id"], foods.Columns["KindId"] );
			return set;
		}

		private static string Shape( Nodes nodes )
		{
			return string.Join( ",", nodes.Cast<Node>().Select( n => n.Text + ( n.HasNodes ? "(" + Shape( n.Nodes ) + ")" : "" ) ) );
		}

		[Fact]
		public void BindsADataSetThroughItsRelationAndKeepsTheKeysOverThePostBack()
		{
			List<string> bound = new List<string>();
			UltraWebTree kept = null;
			Action<TestPage> build = p =>
			{
				kept = new UltraWebTree { ID = "tree" };
				kept.NodeBound += ( s, e ) => bound.Add( e.Node.Text );
				p.Form1.Controls.Add( kept );
				// Only the first request binds; the postback rebuilds the nodes from view state.
				if ( !p.IsPostBack )
					p.Load += ( s, e ) =>
					{
						kept.Levels.Add( new Level { LevelNumber = 0, ColumnName = "Name", DataKeyField = "Id" } );
						// The second level keys on KindId, so Pear's key is Fruit's id, 1.
						kept.Levels.Add( new Level { LevelNumber = 1, ColumnName = "Name", DataKeyField = "KindId" } );
						kept.DataSource = Foods();
						kept.DataMember = "Kinds";
						kept.DataBind();
					};
			};
			string html = new TestPage( build ).Run();
			// A node is reported only after its children are bound: Apple and Pear come before
			// Fruit.
			Assert.Equal( new[] { "Apple", "Pear", "Fruit", "Leek", "Vegetables" }, bound );
			new TestPage( build ).Run( TestPage.PostBackOf( html ) );
			Assert.Equal( "Fruit(Apple,Pear),Vegetables(Leek)", Shape( kept.Nodes ) );
			// The keys come back after the postback as the bound ints.
			Assert.Equal( 2, kept.Nodes[1].DataKey );
			Assert.Equal( 1, kept.Nodes[0].Nodes[1].DataKey );
		}

		[Fact]
		public void BindsADataTableAndObjectsUpToTheMaxDepthReplacingTheNodes()
		{
			UltraWebTree tree = new UltraWebTree();
			tree.Nodes.Add( new Node( "Old", null ) );
			// The bind replaces the Old node.
			tree.DataSource = Foods().Tables["Foods"];
			tree.DataBind();
			// Unset, the text is the first column.
			Assert.Equal( "Apple,Pear,Leek", Shape( tree.Nodes ) );

			tree.Levels.Add( new Level { LevelNumber = 0, ColumnName = "Name", RelationName = "Children" } );
			tree.DataSource = Items();
			tree.DataBind();
			Assert.Equal( "Fruit(Apple),Leek", Shape( tree.Nodes ) );
			// A depth of 0 binds the root level only.
			tree.MaxDataBindDepth = 0;
			tree.DataBind();
			Assert.Equal( "Fruit,Leek", Shape( tree.Nodes ) );

			DataSet set = Foods();
			// With -1, children are bound again to full depth.
			tree.MaxDataBindDepth = -1;
			tree.Levels.Clear();
			tree.DataSource = set;
			tree.DataMember = "Kinds";
			tree.DataBind();
			// Unnamed, a row's children come through its table's first relation.
			Assert.Equal( "1(Apple,Pear),2(Leek)", Shape( tree.Nodes ) );
			// A DataSet without a DataMember cannot be bound.
			tree.DataMember = "";
			Assert.Throws<DataException>( () => tree.DataBind() );
		}

		[Fact]
		public void ALoadOnDemandPostBackExpandsTheReboundBranch()
		{
			UltraWebTree kept = null;
			Action<TestPage> build = p =>
			{
				kept = new UltraWebTree { ID = "tree", LoadOnDemand = LoadOnDemand.Automatic };
				kept.Levels.Add( new Level { LevelNumber = 0, ColumnName = "Name" } );
				p.Form1.Controls.Add( kept );
				// Load rebinds on every request, and the posted state then expands the first root
				// of the new nodes.
				p.Load += ( s, e ) => { kept.DataSource = Items(); kept.DataBind(); };
			};
			string html = new TestPage( build ).Run();
			string state = "<WebTree><Nodes><T_1 Expanded=\"true\"/></Nodes></WebTree>";
			new TestPage( build ).Run( TestPage.PostBackOf( html, "tree", Uri.EscapeDataString( state ) ) );
			Assert.Equal( "Fruit(Apple),Leek", Shape( kept.Nodes ) );
			Assert.True( kept.Nodes[0].Expanded );
		}

		[Fact]
		public void ANodeAddedOnTheClientIsAddedOnceAfterTheBind()
		{
			List<string> log = new List<string>();
			UltraWebTree kept = null;
			Action<TestPage> build = p =>
			{
				// With view state off, the nodes come only from the rebind in Load; T_3 is the
				// next root id after Fruit and Leek.
				kept = new UltraWebTree { ID = "tree", EnableViewState = false, LoadOnDemand = LoadOnDemand.Manual };
				kept.Levels.Add( new Level { LevelNumber = 0, ColumnName = "Name" } );
				kept.NodeAdded += ( s, e ) => log.Add( "Added " + e.Node.Text );
				p.Form1.Controls.Add( kept );
				p.Load += ( s, e ) => { kept.DataSource = Items(); kept.DataBind(); };
			};
			string html = new TestPage( build ).Run();
			string state = "<WebTree><Nodes><T_3 Add=\"-1\" Text=\"New\"/></Nodes></WebTree>";
			new TestPage( build ).Run( TestPage.PostBackOf( html, "tree", Uri.EscapeDataString( state ) ) );
			Assert.Equal( "Fruit(Apple),Leek,New", Shape( kept.Nodes ) );
			// The added node is raised once, not again by the rebind.
			Assert.Equal( new[] { "Added New" }, log );
		}

		private static UltraWebTree Written()
		{
			UltraWebTree tree = new UltraWebTree();
			Node fruit = new Node( "Fruit", "f" ) { Expanded = true, TargetUrl = "fruit.aspx" };
			// The int tag reads back as the string "7" (see the Tag assertion below).
			fruit.Nodes.Add( new Node( "Apple & co", 7 ) { Checked = true, Enabled = false } );
			tree.Nodes.Add( fruit );
			tree.Nodes.Add( new Node( "Leek", null ) );
			tree.NodeStyle.ForeColor = System.Drawing.Color.Red;
			tree.HoverNodeStyle.Font.Bold = true;
			return tree;
		}

		[Fact]
		public void WrittenXmlReadsBackTheNodesAndWithTheFlagTheStyles()
		{
			// The first flag writes the nodes, the second the styles.
			string xml = Written().WriteXmlString( true, true );
			UltraWebTree read = new UltraWebTree();
			read.ReadXmlString( xml, true, true );
			Assert.Equal( xml, read.WriteXmlString( true, true ) );
			Node apple = read.Nodes[0].Nodes[0];
			Assert.Equal( "Apple & co", apple.Text );
			Assert.Equal( "7", apple.Tag );
			Assert.True( apple.Checked && !apple.Enabled && read.Nodes[0].Expanded && !read.Nodes[1].Expanded );
			Assert.Equal( "fruit.aspx", read.Nodes[0].TargetUrl );
			Assert.Equal( System.Drawing.Color.Red, read.NodeStyle.ForeColor );
			Assert.True( read.HoverNodeStyle.Font.Bold );

			UltraWebTree itemsOnly = new UltraWebTree();
			// Reading the nodes without the styles leaves the styles at their defaults.
			itemsOnly.ReadXmlString( xml, true, false );
			Assert.Equal( 2, itemsOnly.Nodes.Count );
			Assert.True( itemsOnly.NodeStyle.ForeColor.IsEmpty );
			UltraWebTree stylesOnly = new UltraWebTree();
			// The count is the number of nodes read: 0 here, and 3 (Fruit, Apple, Leek) when nodes
			// are read.
			Assert.Equal( 0, stylesOnly.ReadXmlDoc( Document( xml ), false, true ) );
			Assert.Equal( 0, stylesOnly.Nodes.Count );
			Assert.Equal( System.Drawing.Color.Red, stylesOnly.NodeStyle.ForeColor );
			Assert.DoesNotContain( "<Styles>", Written().WriteXmlString( true, false ) );
			Assert.DoesNotContain( "<Node ", Written().WriteXmlString( false, true ) );
			Assert.Equal( 3, new UltraWebTree().ReadXmlDoc( Document( xml ), true, false ) );
			// Malformed XML throws instead of being ignored.
			Assert.Throws<XmlException>( () => read.ReadXmlString( "<UltraWebTree><Node></UltraWebTree>", true, true ) );
		}

		private static XmlDocument Document( string xml )
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml( xml );
			return doc;
		}

		[Fact]
		public void AnXslFileTurnsAnotherShapeIntoNodesFromTheApplicationsFolder()
		{
			// FileUrl and XslFile are given as bare names, so the files are written into the
			// application's base folder.
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			File.WriteAllText( Path.Combine( dir, "dishes.xml" ), "<menu><dish name=\"Soup\"><part name=\"Leek\"/></dish><dish name=\"Pie\"/></menu>" );
			File.WriteAllText( Path.Combine( dir, "tree.xsl" ), "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\">"
				+ "<xsl:template match=\"/menu\"><UltraWebTree><xsl:apply-templates/></UltraWebTree></xsl:template>"
				+ "<xsl:template match=\"*\"><Node Text=\"{@name}\"><xsl:apply-templates/></Node></xsl:template></xsl:stylesheet>" );
			UltraWebTree kept = null;
			new TestPage( p =>
			{
				kept = new UltraWebTree { ID = "tree", FileUrl = "dishes.xml", XslFile = "tree.xsl" };
				kept.Nodes.Add( new Node( "Old", null ) );
				WebMenuTests.Host( p );
				p.Form1.Controls.Add( kept );
				// The transform turns each named element into a Node; the bind replaces Old.
				kept.DataBind();
			} ).Run();
			Assert.Equal( "Soup(Leek),Pie", Shape( kept.Nodes ) );
		}

		[Fact]
		public void StylePresetsGiveEachLookWithOrWithoutReset()
		{
			UltraWebTree tree = new UltraWebTree();
			tree.NodeStyle.BackColor = System.Drawing.Color.Red;
			// Without reset, the red back colour set beforehand is kept.
			tree.SetStylePresets( WebTreeStylePresets.MSDNTree, false );
			Assert.False( tree.ExpandImagesVisible );
			Assert.Equal( System.Drawing.Color.Red, tree.NodeStyle.BackColor );
			Assert.Equal( System.Drawing.Color.Gainsboro, tree.SelectedNodeStyle.BackColor );
			// With reset, earlier style settings are cleared before the preset applies.
			tree.SetStylePresets( WebTreeStylePresets.ClassicTree, true );
			Assert.True( tree.ExpandImagesVisible );
			Assert.True( tree.NodeStyle.BackColor.IsEmpty );
			Assert.True( tree.RootNodeStyle.Font.Bold );
			// ClassicTree indents by 16, StandardTree by 20.
			Assert.Equal( 16, tree.Indentation );
			tree.SetStylePresets( WebTreeStylePresets.StandardTree, true );
			Assert.False( tree.RootNodeStyle.Font.Bold );
			Assert.Equal( System.Drawing.Color.LightSteelBlue, tree.HoverNodeStyle.BackColor );
			Assert.Equal( 20, tree.Indentation );
		}

		[Fact]
		public void PresetCarriesTheAppearanceButNotTheNodesOrBehaviour()
		{
			UltraWebTree styled = Written();
			styled.ExpandImage = "open.gif";
			styled.Indentation = 30;
			styled.CheckBoxes = true;
			MemoryStream stream = new MemoryStream();
			// A style preset saves the appearance only: neither CheckBoxes nor the nodes.
			styled.SavePreset( stream, "Red", "A red tree", PresetType.Style );
			stream.Position = 0;
			XmlDocument doc = new XmlDocument();
			doc.Load( stream );
			Assert.Null( doc.SelectSingleNode( "/Preset/CheckBoxes" ) );
			Assert.Null( doc.SelectSingleNode( "/Preset/Nodes" ) );
			UltraWebTree tree = new UltraWebTree();
			tree.LeafNodeStyle.BackColor = System.Drawing.Color.Blue;
			stream.Position = 0;
			// Loading with reset clears the blue leaf style even though the preset does not set
			// it.
			tree.LoadPreset( stream, true );
			Assert.Equal( System.Drawing.Color.Red, tree.NodeStyle.ForeColor );
			Assert.True( tree.HoverNodeStyle.Font.Bold );
			Assert.True( tree.LeafNodeStyle.BackColor.IsEmpty );
			// Images and indentation count as appearance and are carried.
			Assert.Equal( "open.gif", tree.ExpandImage );
			Assert.Equal( 30, tree.Indentation );
			Assert.False( tree.CheckBoxes );
			Assert.Equal( 0, tree.Nodes.Count );
		}
	}
}
