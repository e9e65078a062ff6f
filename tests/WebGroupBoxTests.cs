using System.Drawing;
using System.Text.RegularExpressions;
using System.Web.UI.WebControls;
using Infragistics.WebUI.Misc;
using Infragistics.WebUI.WebControls;
using Xunit;

namespace Tests
{
	public class WebGroupBoxTests
	{
		/// <summary>
		/// Runs once, before the first test of the class builds a box.
		/// </summary>
		static WebGroupBoxTests()
		{
			LicenseGrant.For( typeof( WebGroupBox ) );
		}

		/// <summary>
		/// The label's ID is built from the box's, so two boxes on one page get distinct children,
		/// e.g. "first" gives "firstInside".
		/// </summary>
		private static WebGroupBox Box( string id, BrowserTarget target )
		{
			WebGroupBox box = new WebGroupBox();
			box.ID = id;
			box.Text = "Options";
			box.BrowserTarget = target;
			box.Controls.Add( new Label { ID = id + "Inside", Text = "content" } );
			return box;
		}

		[Fact]
		public void RendersUpLevelAsFieldsetWithLegendAndClasses()
		{
			string html = new TestPage( p =>
			{
				WebGroupBox box = Box( "box", BrowserTarget.Auto );
				box.ForeColor = Color.FromArgb( 0x33, 0x66, 0x99 );
				p.Form1.Controls.Add( box );
			} ).Run();

			// The instance class is the ID plus "ctl", e.g. "box" gives "boxctl". It follows the
			// shared border and control classes.
			Assert.Contains( "<fieldset id=\"box\" class=\"iggrpbxbrdr iggrpbxctl boxctl\">", html );
			Assert.Matches( "<legend align=\"Left\" style=\"color:#336699;\">\\s*Options\\s*</legend>", html );
			Assert.Contains( "content", html );
			// 0x33, 0x66, 0x99 is written as #336699. The shared class keeps the padding and the
			// instance class only the colour set here.
			Assert.Contains( ".iggrpbxctl {padding:5px 5px 5px 5px; }", html );
			Assert.Contains( ".boxctl {color:#336699; }", html );
		}

		[Fact]
		public void RendersDownLevelAsTableWithBorderClassOnTheFrameCells()
		{
			string html = new TestPage( p =>
			{
				WebGroupBox box = Box( "box", BrowserTarget.DownLevel );
				box.BackColor = Color.White;
				box.BorderColor = Color.Red;
				p.Form1.Controls.Add( box );
			} ).Run();

			Assert.Contains( "<span id=\"box\" class=\"iggrpbxctl boxctl\">", html );
			// Exactly three frame cells name both the shared border class and the instance one,
			// "box" plus "brdr".
			Assert.Equal( 3, Regex.Matches( html, "<td class=\"iggrpbxbrdr boxbrdr\"" ).Count );
			Assert.Matches( "\\.iggrpbxbrdr \\{[^}]*border-style:Groove", html );
			Assert.Matches( "\\.iggrpbxbrdr \\{[^}]*border-width:2px", html );
			// Each instance class keeps only the properties of its list.
			Assert.Contains( ".boxctl {background-color:White; }", html );
			Assert.Contains( ".boxbrdr {border-color:Red; }", html );
		}

		/// <summary>A designer's surface.</summary>
		private class DesignSite : System.ComponentModel.ISite
		{
			/// <summary>
			/// Only DesignMode matters here; Component, Container and every service come back null.
			/// </summary>
			public System.ComponentModel.IComponent Component { get { return null; } }
			public System.ComponentModel.IContainer Container { get { return null; } }
			public bool DesignMode { get { return true; } }
			public string Name { get; set; }
			public object GetService( System.Type serviceType ) { return null; }
		}

		[Fact]
		public void InDesignModeTheFrameCellsNameTheSharedClassAsItIsWrittenWithThePrefix()
		{
			string html = new TestPage( p =>
			{
				WebGroupBox box = Box( "box", BrowserTarget.DownLevel );
				box.Site = new DesignSite();
				p.Form1.Controls.Add( box );
			} ).Run();

			// In design mode the shared class is written with the ID in front, "box" +
			// "iggrpbxbrdr". The cells name that same prefixed class, so they still match the
			// rule.
			Assert.Matches( "\\.boxiggrpbxbrdr \\{[^}]*border-style:Groove", html );
			Assert.Equal( 3, Regex.Matches( html, "<td class=\"boxiggrpbxbrdr\"" ).Count );
		}

		[Fact]
		public void SharedClassesAreRegisteredOncePerPageAndUnstyledBoxesGetNoInstanceClass()
		{
			string html = new TestPage( p =>
			{
				p.Form1.Controls.Add( Box( "first", BrowserTarget.UpLevel ) );
				p.Form1.Controls.Add( Box( "second", BrowserTarget.UpLevel ) );
			} ).Run();

			// Two boxes still give one rule, because the shared classes are written once per page.
			Assert.Single( Regex.Matches( html, "\\.iggrpbxctl \\{" ) );
			Assert.Contains( "<fieldset id=\"second\" class=\"iggrpbxbrdr iggrpbxctl\">", html );
			// The second box sets no colour, so it gets no instance class.
			Assert.DoesNotContain( "secondctl", html );
		}
	}
}
