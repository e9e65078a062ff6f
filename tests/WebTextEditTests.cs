using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Infragistics.WebUI.Shared;
using Infragistics.WebUI.WebControls;
using Infragistics.WebUI.WebDataInput;
using Xunit;
using Unit = System.Web.UI.WebControls.Unit;

namespace Tests
{
	public class WebTextEditTests
	{
		static WebTextEditTests()
		{
			LicenseGrant.For( typeof( WebTextEdit ) );
		}

		private static WebTextEdit Edit( string id, BrowserTarget target, bool buttons )
		{
			WebTextEdit edit = new WebTextEdit();
			edit.ID = id;
			edit.Text = "5";
			edit.BrowserTarget = target;
			if ( buttons )
			{
				edit.ButtonsAppearance.CustomButtonDisplay = ButtonDisplay.OnLeft;
				edit.SpinButtons.Display = ButtonDisplay.OnRight;
			}
			return edit;
		}

		private static string Init( string html )
		{
			// This returns the third argument of the init call for "edit". With no match it is
			// empty, so a missing call fails the assert rather than throwing.
			return Regex.Match( html, "igedit_init\\(\"edit\",0,\"([^\"]*)\"" ).Groups[1].Value;
		}

		// E1
		[Fact]
		public void RendersUpLevelAsTableWithButtonsStyleClassesAndInitScript()
		{
			string html = new TestPage( p => p.Form1.Controls.Add( Edit( "edit", BrowserTarget.UpLevel, true ) ) ).Run();

			Assert.Contains( "src=\"/ig_common/20061/scripts/ig_edit.js\"", html );
			Assert.Contains( "src=\"/ig_common/20061/scripts/ig_shared.js\"", html );
			Assert.Matches( "\\.edit0\\{[^}]*border-style:outset;", html );
			Assert.Contains( "<input type=\"hidden\" name=\"edit_p\" id=\"edit_p\" />", html );
			// The outer element takes "igtxtedit", not the control's ID.
			Assert.Matches( "<table cellspacing=\"0\" cellpadding=\"0\" id=\"igtxtedit\" style=\"[^\"]*\"><tr>", html );
			// Custom button b0 comes before the input since it is on the left; spin buttons b1 and
			// b2 come after it.
			Assert.Matches( "id=\"edit_b0\"[\\s\\S]*<input type=\"text\"[^>]* value=\"5\" id=\"edit_t\"[\\s\\S]*id=\"edit_b1\"[\\s\\S]*id=\"edit_b2\"[\\s\\S]*</tr></table>", html );
			Assert.Contains( "class=\"edit0\" id=\"edit_b1\"", html );
			Assert.StartsWith( "edit,,1,", Init( html ) );
			Assert.Contains( "[\"5\"]);}", html );
		}

		[Fact]
		public void RendersDownLevelAsPlainInputWithoutScript()
		{
			string html = new TestPage( p => p.Form1.Controls.Add( Edit( "edit", BrowserTarget.DownLevel, true ) ) ).Run();

			Assert.Contains( "<input type=\"text\" value=\"5\" id=\"edit\" name=\"edit\">", html );
			Assert.DoesNotContain( "igedit_init", html );
			Assert.DoesNotContain( "ig_edit.js", html );
		}

		[Fact]
		public void UpLevelWithoutButtonsIsTheInputAloneWithItsPaddingClosed()
		{
			string html = new TestPage( p =>
			{
				WebTextEdit edit = Edit( "edit", BrowserTarget.UpLevel, false );
				edit.Padding.Left = Unit.Pixel( 2 );
				p.Form1.Controls.Add( edit );
			} ).Run();

			// Unset sides are written as 0.
			Assert.Matches( "<input type=\"text\" style=\"[^\"]*padding:0 0 0 2px;\" value=\"5\" id=\"igtxtedit\" />", html );
			Assert.DoesNotContain( "<table", html );
			Assert.EndsWith( ",-1,", Init( html ) );
		}

		[Fact]
		public void DeltaIsWrittenInTheInvariantCulture()
		{
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			// de-DE writes 0.5 as "0,5", which would split into two fields and shift every later
			// one.
			Thread.CurrentThread.CurrentCulture = new CultureInfo( "de-DE" );
			try
			{
				string html = new TestPage( p =>
				{
					WebTextEdit edit = Edit( "edit", BrowserTarget.UpLevel, true );
					edit.SpinButtons.Delta = 0.5;
					p.Form1.Controls.Add( edit );
				} ).Run();

				// Field 7 of the comma-separated arguments holds Delta.
				Assert.Equal( "0.5", Init( html ).Split( ',' )[7] );
			}
			finally
			{
				// The culture is restored in finally, because the thread is used by other tests.
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}
	
		/// <summary>
		/// The first page has no handlers; build applies them only to the posted-back page. post
		/// lists field names and values in pairs.
		/// </summary>
		private static string PostBack( Action<WebTextEdit> build, BrowserTarget target, params string[] post )
		{
			string html = new TestPage( p => p.Form1.Controls.Add( Edit( "edit", target, true ) ) ).Run();
			return new TestPage( p =>
			{
				WebTextEdit edit = Edit( "edit", target, true );
				build( edit );
				p.Form1.Controls.Add( edit );
			} ).Run( TestPage.PostBackOf( html, post ) );
		}

		// E2
		[Fact]
		public void PostingANewValueRaisesValueChange()
		{
			ValueChangeEventArgs args = null;
			string html = PostBack( e => e.ValueChange += ( s, a ) => args = a, BrowserTarget.UpLevel, "edit_p", "7" );

			Assert.Equal( "7", args.NewValue );
			Assert.Equal( "5", args.OldValue );
			Assert.Contains( "id=\"edit\" value=\"7\"", html );
			Assert.Contains( "[\"7\"]);}", html );
		}

		[Fact]
		public void ACancelledValueChangeKeepsTheOldValue()
		{
			string html = PostBack( e => e.ValueChange += ( s, a ) => a.Cancel = true, BrowserTarget.UpLevel, "edit_p", "7" );

			Assert.Contains( "value=\"5\" id=\"edit_t\"", html );
		}

		[Fact]
		public void TheUnchangedMarkerKeepsTheValueAndRaisesNothing()
		{
			bool raised = false;
			// \x1e posted in edit_p means unchanged. The Text set on this request stays, and
			// ValueChange is not raised.
			string html = PostBack( e => { e.Text = "6"; e.ValueChange += ( s, a ) => raised = true; }, BrowserTarget.UpLevel, "edit_p", "\x1e" );

			Assert.False( raised );
			Assert.Contains( "value=\"6\" id=\"edit_t\"", html );
		}

		[Fact]
		public void ButtonAndEnterKeyPostBacksRaiseTheirEvents()
		{
			string raised = "";
			Action<WebTextEdit> build = e =>
			{
				e.CustomButtonPress += ( s, a ) => raised += "button ";
				e.EnterKeyPress += ( s, a ) => raised += "enter ";
			};
			// edit_p keeps the value, so only the event argument decides: "1" raises
			// CustomButtonPress and "2" raises EnterKeyPress.
			PostBack( build, BrowserTarget.UpLevel, "edit_p", "\x1e", "__EVENTTARGET", "edit", "__EVENTARGUMENT", "1" );
			PostBack( build, BrowserTarget.UpLevel, "edit_p", "\x1e", "__EVENTTARGET", "edit", "__EVENTARGUMENT", "2" );

			Assert.Equal( "button enter ", raised );
		}

		[Fact]
		public void AttachedServerHandlersAskTheScriptToPostBack()
		{
			string html = new TestPage( p =>
			{
				WebTextEdit edit = Edit( "edit", BrowserTarget.UpLevel, true );
				edit.CustomButtonPress += ( s, a ) => { };
				p.Form1.Controls.Add( edit );
			} ).Run();

			// Compare with "edit,,1," when no handler is attached.
			Assert.StartsWith( "edit,,1,,1,,", Init( html ) );
		}

		[Fact]
		public void DownLevelPostsTheValueUnderTheElementId()
		{
			// Down-level has no edit_p field, so the value posts under the control's own name.
			string html = PostBack( e => { }, BrowserTarget.DownLevel, "edit", "8" );

			Assert.Contains( "value=\"8\" id=\"edit\" name=\"edit\"", html );
		}

		// E3
		[Fact]
		public void AsEmbeddableEditorItRendersValuesAndNamesItsClientObject()
		{
			WebTextEdit up = Edit( "edit", BrowserTarget.UpLevel, false );
			WebTextEdit down = Edit( "down", BrowserTarget.DownLevel, false );
			new TestPage( p => { p.Form1.Controls.Add( up ); p.Form1.Controls.Add( down ); } ).Run();
			IProvidesEmbeddableEditor editor = up;

			// Up-level names its client object "igtxtedit", while down-level uses the control's
			// ID.
			Assert.Equal( "igtxtedit", editor.EditorClientID );
			Assert.Equal( "down", ( (IProvidesEmbeddableEditor)down ).EditorClientID );
			Assert.Equal( "12", editor.RenderValue( 12 ) );
			// null renders as the empty string.
			Assert.Equal( "", editor.RenderValue( null ) );
		}

		[Fact]
		public void WindowsXPBluePresetStylesTheButtons()
		{
			string html = new TestPage( p =>
			{
				WebTextEdit edit = Edit( "edit", BrowserTarget.UpLevel, true );
				edit.StylePreset = StylePreset.WindowsXPBlue;
				p.Form1.Controls.Add( edit );
			} ).Run();

			Assert.Matches( "\\.edit0\\{background-color:#C3D3FD;border-style:solid;border-width:1px;border-color:#B9CBF7;", html );
			Assert.Matches( "\\.edit1\\{background-color:#E1EAFE;", html );
			Assert.Contains( "<td bgcolor=\"#4D6185\"", html );
		}
	
		// E4. The editors build a WinForms ListBox, which under Mono needs an X display (xvfb-run).
		private class Picker : ITypeDescriptorContext, IWindowsFormsEditorService
		{
			private readonly int pick;
			public string[] Items;
			public int Preselected;

			public Picker( int pick )
			{
				this.pick = pick;
			}

			/// <summary>
			/// This records what the editor listed and preselected. A negative pick returns without
			/// a click, so the value is kept.
			/// </summary>
			public void DropDownControl( Control control )
			{
				ListBox list = (ListBox)control;
				Items = new string[list.Items.Count];
				list.Items.CopyTo( Items, 0 );
				Preselected = list.SelectedIndex;
				if ( pick < 0 )
					return;
				list.SelectedIndex = pick;
				// OnClick is protected, so it is invoked by reflection. The click is what makes
				// the editor take the selection.
				typeof( Control ).GetMethod( "OnClick", BindingFlags.NonPublic | BindingFlags.Instance ).Invoke( list, new object[] { EventArgs.Empty } );
			}

			public void CloseDropDown() { }
			public DialogResult ShowDialog( Form dialog ) { return DialogResult.None; }
			/// <summary>
			/// It answers only as the editor service; any other request gets null.
			/// </summary>
			public object GetService( Type type ) { return type == typeof( IWindowsFormsEditorService ) ? this : null; }
			public object Instance { get { return this; } }
			public IContainer Container { get { return null; } }
			public PropertyDescriptor PropertyDescriptor { get { return null; } }
			public bool OnComponentChanging() { return true; }
			public void OnComponentChanged() { }
		}

		[Fact]
		public void DateFormatEditorListsTheFormatsAndReturnsThePickedOne()
		{
			Picker picker = new Picker( 13 );
			object result = new DateFormatUITypeEditor().EditValue( picker, picker, "D" );

			Assert.Equal( 18, picker.Items.Length );
			Assert.Equal( "Long Date and Short Time", picker.Items[2] );
			Assert.Equal( "H:mm:ss fff", picker.Items[17] );
			// "D" preselects the entry at index 1.
			Assert.Equal( 1, picker.Preselected );
			Assert.Equal( "y", result );
		}

		[Fact]
		public void MaskEditorListsTheMasksAndKeepsTheValueWithoutAClick()
		{
			Picker picker = new Picker( -1 );
			Assert.Equal( "#####", new MaskUITypeEditor().EditValue( picker, picker, "#####" ) );
			// "#####" preselects index 3, the Zip Code entry.
			Assert.Equal( 3, picker.Preselected );

			picker = new Picker( 1 );
			object result = new MaskUITypeEditor().EditValue( picker, picker, "" );

			Assert.Equal( new[] { "Telephone number", "Telephone number with extension", "Social Security", "Zip Code", "State" }, picker.Items );
			// Picking index 1, "Telephone number with extension", returns its mask.
			Assert.Equal( "(###) ###-#### Ext. 99999", result );
		}
	}
}
