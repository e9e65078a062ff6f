using System;
using System.Collections.Generic;
using System.Drawing;
using System.Web.UI.WebControls;
using Infragistics.WebUI.Misc;
using Xunit;

namespace Tests
{
	public class WebPanelTests
	{
		static WebPanelTests()
		{
			LicenseGrant.For( typeof( WebPanel ) );
		}

		/// <summary>
		/// This is escaped as the client writes it into the hidden field: a fragment that sets
		/// Expanded to false.
		/// </summary>
		private static readonly string Collapse = Uri.EscapeDataString( "<WebPanel Expanded=\"false\"/>" );

		private static WebPanel Panel()
		{
			WebPanel panel = new WebPanel();
			panel.ID = "panel";
			panel.Text = "Details";
			panel.Controls.Add( new Label { ID = "inside", Text = "content" } );
			return panel;
		}

		/// <summary>
		/// A panel whose server events are logged, on a page that is first requested and then
		/// posted back with the given value of the panel's hidden field.
		/// </summary>
		private static string PostBack( string hidden, List<string> log, bool cancel )
		{
			Action<TestPage> build = p =>
			{
				WebPanel panel = Panel();
				panel.ExpandedStateChanging += ( s, e ) => { log.Add( "Changing " + e.Expanded ); e.Cancel = cancel; };
				panel.ExpandedStateChanged += ( s, e ) => log.Add( "Changed " + e.Expanded );
				p.Form1.Controls.Add( panel );
			};
			string html = new TestPage( build ).Run();
			// With both handlers attached, both postback flags are true. Compare [false,false]
			// with no handlers and [false,true] when the Changing postback is off.
			Assert.Contains( "[true,true]", html );
			// The hidden field is named after the panel's ID plus "_hidden".
			return new TestPage( build ).Run( TestPage.PostBackOf( html, "panel_hidden", hidden ) );
		}

		[Fact]
		public void RendersHeaderAndContentAndRegistersItsScript()
		{
			string html = new TestPage( p =>
			{
				WebPanel panel = Panel();
				panel.Header.TextAlignment = TextAlignment.Left;
				panel.Header.ExpandedAppearance.Style.BackColor = Color.Navy;
				panel.PanelStyle.BackColor = Color.White;
				p.Form1.Controls.Add( panel );
			} ).Run();
			Assert.Contains( "<table id=\"panel\" class=\"igpnlctl\" cellspacing=\"0\" cellpadding=\"0\">", html );
			Assert.Matches( "<td id=\"panel_header\" class=\"igpnlhdr\" align=\"left\" style=\"background-color:Navy;\">"
				+ "<img id=\"panel_img\" src=\"/ig_common/images/igpnl_up.gif\"[^>]*>Details</td>", html );
			Assert.Matches( "<tr id=\"panel_content\">\\s*<td style=\"background-color:White;\"><span id=\"inside\">content</span></td>", html );
			Assert.Contains( ".igpnlhdr {", html );
			Assert.Contains( "function igpnl_init(", html );
			Assert.Contains( "<input type=\"hidden\" name=\"panel_hidden\"", html );
			// No server handler, so no change posts back.
			Assert.Contains( "igpnl_init(\"panel\",\"panel\",{\"ClientSideEvents\":{\"ExpandedStateChanging\":\"\",\"ExpandedStateChanged\":\"\"}},[false,false],", html );
		}

		[Fact]
		public void CollapsedPanelHidesOnlyItsContentAndDrawsTheCollapsedHeader()
		{
			string html = new TestPage( p =>
			{
				WebPanel panel = Panel();
				panel.Expanded = false;
				panel.Header.ExpandedAppearance.Style.BackColor = Color.Navy;
				panel.Header.CollapsedAppearance.Style.ForeColor = Color.Red;
				p.Form1.Controls.Add( panel );
			} ).Run();

			Assert.Contains( "<table id=\"panel\" class=\"igpnlctl\" cellspacing=\"0\" cellpadding=\"0\">", html );
			// The collapsed appearance takes what it leaves unset from the expanded one.
			Assert.Contains( "<td id=\"panel_header\" class=\"igpnlhdr\" align=\"center\" style=\"background-color:Navy;color:Red;\"><img id=\"panel_img\" src=\"/ig_common/images/igpnl_dwn.gif\"", html );
			Assert.Contains( "<tr id=\"panel_content\" style=\"display:none;\">", html );
		}

		[Fact]
		public void PostedCollapseRaisesChangingThenChanged()
		{
			List<string> log = new List<string>();
			string html = PostBack( Collapse, log, false );

			// Changing comes first, and both events report the new state.
			Assert.Equal( new[] { "Changing False", "Changed False" }, log );
			Assert.Contains( "<tr id=\"panel_content\" style=\"display:none;\">", html );
		}

		[Fact]
		public void CancelledChangeKeepsThePanelExpanded()
		{
			List<string> log = new List<string>();
			string html = PostBack( Collapse, log, true );

			// A cancelled change raises no Changed and leaves the content row visible.
			Assert.Equal( new[] { "Changing False" }, log );
			Assert.Contains( "<tr id=\"panel_content\">", html );
		}

		[Fact]
		public void EmptyHiddenFieldRaisesNoEvent()
		{
			List<string> log = new List<string>();
			PostBack( "", log, false );

			// An empty field carries no state, so nothing changes.
			Assert.Empty( log );
		}

		[Fact]
		public void PostbackKeepsTheSettings()
		{
			Action<TestPage> build = p =>
			{
				WebPanel panel = new WebPanel();
				panel.ID = "panel";
				panel.ExpandedStateChanging += delegate { };
				panel.ExpandedStateChanged += delegate { };
				p.Form1.Controls.Add( panel );
				p.Load += ( s, e ) =>
				{
					// The settings are made on the first request only, so the postback shows them
					// only if they are kept in state.
					if ( p.IsPostBack )
						return;
					panel.Expanded = false;
					panel.Text = "Kept";
					panel.Header.TextAlignment = TextAlignment.Right;
					panel.Header.CollapsedAppearance.Style.ForeColor = Color.Red;
					panel.PanelStyle.BackColor = Color.White;
					panel.AutoPostBack.ExpandedStateChanging = false;
					panel.ClientSideEvents.ExpandedStateChanged = "onChanged";
					panel.BackColor = Color.Yellow;
				};
			};
			string html = new TestPage( build ).Run( TestPage.PostBackOf( new TestPage( build ).Run() ) );

			Assert.Contains( "id=\"panel\" class=\"igpnlctl\" cellspacing=\"0\" cellpadding=\"0\" style=\"background-color:Yellow;\">", html );
			// Right alignment puts the image on the right too.
			Assert.Contains( "align=\"right\" style=\"color:Red;\"><img id=\"panel_img\" src=\"/ig_common/images/igpnl_dwn.gif\" align=\"right\" />Kept</td>", html );
			Assert.Contains( "<tr id=\"panel_content\" style=\"display:none;\">", html );
			Assert.Contains( "<td style=\"background-color:White;\">", html );
			// Turning off the Changing postback leaves only Changed's flag true.
			Assert.Contains( "\"ExpandedStateChanged\":\"onChanged\"}},[false,true],", html );
		}
	}
}
