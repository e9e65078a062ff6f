namespace Infragistics.WebUI.WebDataInput
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Globalization;
	using System.Web.UI.WebControls;

	/// <summary>
	/// A WebTextEdit for numbers.
	/// </summary>
	public class WebNumericEdit : WebTextEdit
	{
		internal const string NegativeForeColorID = "DD";

		/// <summary>
		/// The value as a number; NaN when the text is empty or no number.
		/// </summary>
		[Browsable( false )]
		public double ValueDouble
		{
			get
			{
				double value;
				return double.TryParse( Text, NumberStyles.Float, CultureInfo.InvariantCulture, out value ) ? value : double.NaN;
			}
		}

		/// <summary>
		/// The text colour of a negative value.
		/// </summary>
		[DefaultValue( typeof( Color ), "" ), TypeConverter( typeof( WebColorConverter ) )]
		public Color NegativeForeColor
		{
			get
			{
				object val = ViewState[NegativeForeColorID];
				return val is Color ? (Color)val : Color.Empty;
			}
			set { ViewState[NegativeForeColorID] = value; }
		}
	}
}
