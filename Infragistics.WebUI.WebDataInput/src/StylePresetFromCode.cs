namespace Infragistics.WebUI.WebDataInput
{
	using System.Drawing;
	using System.Web.UI.WebControls;
	using Style = Infragistics.WebUI.Shared.Style;

	/// <summary>
	/// Applies the button styles of a StylePreset.
	/// </summary>
	internal sealed class StylePresetFromCode
	{
		private StylePresetFromCode()
		{
		}

		/// <summary>
		/// With reset the preset replaces the button styles; without, it fills only what they leave
		/// unset. NoChange changes nothing.
		/// </summary>
		internal static void Preset( WebTextEdit edit, StylePreset preset, bool reset )
		{
			if ( preset != StylePreset.WindowsXPBlue )
				return;
			ButtonsAppearance buttons = edit.ButtonsAppearance;
			Apply( buttons.ButtonStyle, reset, Color.FromArgb( 0xC3, 0xD3, 0xFD ), Color.FromArgb( 0x4D, 0x61, 0x85 ), Color.FromArgb( 0xB9, 0xCB, 0xF7 ) );
			Apply( buttons.ButtonHoverStyle, reset, Color.FromArgb( 0xE1, 0xEA, 0xFE ), Color.Empty, Color.FromArgb( 0x98, 0xB1, 0xEA ) );
			Apply( buttons.ButtonPressedStyle, reset, Color.FromArgb( 0x98, 0xB1, 0xEA ), Color.Empty, Color.FromArgb( 0x7F, 0x9D, 0xB9 ) );
			Apply( buttons.ButtonDisabledStyle, reset, Color.FromArgb( 0xF4, 0xF3, 0xEE ), Color.FromArgb( 0xC9, 0xC7, 0xBA ), Color.FromArgb( 0xE2, 0xE1, 0xD9 ) );
		}

		private static void Apply( Style style, bool reset, Color back, Color fore, Color border )
		{
			Style preset = new Style();
			preset.BackColor = back;
			if ( !fore.IsEmpty )
				preset.ForeColor = fore;
			preset.BorderColor = border;
			preset.BorderStyle = BorderStyle.Solid;
			preset.BorderWidth = Unit.Pixel( 1 );
			if ( reset )
				style.Reset();
			style.MergeWith( preset );
		}
	}
}
