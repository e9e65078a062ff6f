using System.Drawing;
using System.IO;
using System.Web.UI.WebControls;
using System.Xml;
using Infragistics.WebUI.Misc;
using Infragistics.WebUI.Util.Serialization;
using Infragistics.WebUI.WebDataInput;
using Xunit;

namespace Tests
{
	public class PresetTests
	{
		/// <summary>
		/// The static constructor grants the licences once, before any test in the class runs.
		/// </summary>
		static PresetTests()
		{
			LicenseGrant.For( typeof( WebPanel ), typeof( WebTextEdit ) );
		}

		private static MemoryStream Preset( WebPanel panel )
		{
			MemoryStream stream = new MemoryStream();
			Serializer.SavePreset( panel, stream, "Blue", "A blue panel", PresetType.Style );
			// The stream is rewound so the caller reads the preset from its start.
			stream.Position = 0;
			return stream;
		}

		[Fact]
		public void PanelPresetCarriesTheAppearanceButNotTheTextOrState()
		{
			WebPanel styled = new WebPanel();
			styled.BackColor = Color.Navy;
			styled.Font.Names = new[] { "Verdana", "Arial" };
			styled.PanelStyle.BorderWidth = Unit.Pixel( 2 );
			styled.PanelStyle.Padding.Left = Unit.Pixel( 4 );
			styled.Header.TextAlignment = TextAlignment.Left;
			styled.Header.HoverAppearance.Style.ForeColor = Color.FromArgb( 0x33, 0x66, 0x99 );
			styled.Header.ExpansionIndicator.CollapsedImageUrl = "plus.gif";
			styled.Header.Text = "Title";
			styled.Expanded = false;

			MemoryStream stream = Preset( styled );
			XmlDocument doc = new XmlDocument();
			doc.Load( stream );
			Assert.Equal( "Blue", doc.DocumentElement.GetAttribute( "Name" ) );
			Assert.Equal( "Style", doc.DocumentElement.GetAttribute( "Type" ) );
			// Only the settings that hold a value are written.
			Assert.Null( doc.SelectSingleNode( "/Preset/ControlStyle/Padding" ) );

			WebPanel panel = new WebPanel();
			// The XmlDocument read the stream to its end, so it is rewound before loading.
			stream.Position = 0;
			Serializer.LoadPreset( panel, stream, true );

			Assert.Equal( Color.Navy, panel.BackColor );
			Assert.Equal( new[] { "Verdana", "Arial" }, panel.Font.Names );
			Assert.Equal( Unit.Pixel( 2 ), panel.PanelStyle.BorderWidth );
			Assert.Equal( Unit.Pixel( 4 ), panel.PanelStyle.Padding.Left );
			Assert.Equal( TextAlignment.Left, panel.Header.TextAlignment );
			Assert.Equal( Color.FromArgb( 0x33, 0x66, 0x99 ), panel.Header.HoverAppearance.Style.ForeColor );
			Assert.Equal( "plus.gif", panel.Header.ExpansionIndicator.CollapsedImageUrl );
			// Header text and the expanded state are not part of a style preset, so the fresh
			// panel keeps its defaults.
			Assert.Equal( "", panel.Header.Text );
			Assert.True( panel.Expanded );
		}

		[Fact]
		public void ResetClearsOnlyTheMaskedSettingsThatThePresetDoesNotSet()
		{
			WebPanel styled = new WebPanel();
			styled.PanelStyle.BackColor = Color.Red;

			WebPanel kept = new WebPanel();
			kept.PanelStyle.ForeColor = Color.Blue;
			// Loading with false merges: the preset's BackColor is applied and the existing
			// ForeColor stays.
			Serializer.LoadPreset( kept, Preset( styled ), false );
			Assert.Equal( Color.Red, kept.PanelStyle.BackColor );
			Assert.Equal( Color.Blue, kept.PanelStyle.ForeColor );

			WebPanel reset = new WebPanel();
			reset.PanelStyle.ForeColor = Color.Blue;
			reset.ForeColor = Color.Blue;
			reset.Font.Names = new[] { "Arial" };
			reset.Header.ExpandedAppearance.Style.Font.Bold = true;
			reset.Header.Text = "Title";
			// Loading with true clears the masked settings that the preset does not set.
			// Header.Text is outside the mask, so it survives.
			Serializer.LoadPreset( reset, Preset( styled ), true );
			Assert.Equal( Color.Red, reset.PanelStyle.BackColor );
			Assert.True( reset.PanelStyle.ForeColor.IsEmpty );
			Assert.True( reset.ForeColor.IsEmpty );
			Assert.Empty( reset.Font.Names );
			Assert.False( reset.Header.ExpandedAppearance.Style.Font.Bold );
			Assert.Equal( "Title", reset.Header.Text );
		}

		[Fact]
		public void LoadingAWrittenPresetSkipsWhatTheMaskDoesNotAdmit()
		{
			WebPanel panel = new WebPanel();
			// This hand-written preset names Expanded and Header.Text, which the mask does not
			// admit and loading skips. TextAlignment and the font are applied.
			Serializer.LoadPreset( panel, new StringReader(
				"<Preset><Expanded>false</Expanded><Header><Text>x</Text><TextAlignment>Right</TextAlignment></Header>"
				+ "<PanelStyle><Font><Bold>true</Bold></Font></PanelStyle></Preset>" ), false );

			Assert.True( panel.Expanded );
			Assert.Equal( "", panel.Header.Text );
			Assert.Equal( TextAlignment.Right, panel.Header.TextAlignment );
			Assert.True( panel.PanelStyle.Font.Bold );
		}
	
		[Fact]
		public void TextEditPresetCarriesItsStylesAndButtonsButNotItsText()
		{
			WebTextEdit styled = new WebTextEdit();
			styled.BackColor = Color.Navy;
			styled.Padding.Left = Unit.Pixel( 3 );
			styled.SpinButtons.UpperButtonImageUrl = "up.gif";
			styled.ButtonsAppearance.ButtonStyle.BackColor = Color.Red;
			styled.Text = "x";
			MemoryStream stream = new MemoryStream();
			styled.SavePreset( stream, "Blue", "A blue editor", PresetType.Style );
			stream.Position = 0;

			WebTextEdit edit = new WebTextEdit();
			edit.ButtonsAppearance.ButtonHoverStyle.BackColor = Color.Green;
			// The hover style set just above is cleared by the reset because the preset does not
			// set it.
			edit.LoadPreset( stream, true );

			Assert.Equal( Color.Navy, edit.BackColor );
			Assert.Equal( Unit.Pixel( 3 ), edit.Padding.Left );
			Assert.Equal( "up.gif", edit.SpinButtons.UpperButtonImageUrl );
			Assert.Equal( Color.Red, edit.ButtonsAppearance.ButtonStyle.BackColor );
			Assert.True( edit.ButtonsAppearance.ButtonHoverStyle.BackColor.IsEmpty );
			Assert.Equal( "", edit.Text );
		}
	}
}
