/*
 * Writes one HTML input element for the WebTextEdit owner, of type password or text per
 * PasswordMode, adding value, title, id, name, readonly, disabled and tabindex attributes only
 * when they apply.
 */
namespace Infragistics.WebUI.WebDataInput
{
	using System.Web.UI;

	internal class RenderDownLevel : Infragistics.WebUI.Shared.RendererBase
	{
		internal WebTextEdit owner;

		internal RenderDownLevel(WebTextEdit owner)
		{
			this.owner = owner;
		}

		public override void VisitObjects( System.Web.UI.HtmlTextWriter o  )
		{	 					
			wl();	
			iw( owner.PasswordMode ? "<input type=\"password\""
				: "<input type=\"text\""							
				);
			
			string value = WebTextEdit.ToElementValue( owner.GetClientText() );
			if ( value.Length > 0 )
			{
				w( " value=\"" );
				w( value );
				w( "\"" );
			}

			value = owner.ToolTip;
			// With Section508Compliant set and no tooltip, the title falls back to the owner's
			// Text, so such controls always carry a title.
			if ( value.Length > 0 || owner.Section508Compliant )
			{
				if ( value.Length == 0 )
					value = owner.Text;
				w( " title=\"" );
				w( WebTextEdit.ToElementValue( value ) );
				w( "\"" );
			}
			w( " id=\"" );
			w( owner.htmlID );
			w( "\" name=\"" );
			w( owner.htmlID );
			w( "\"" );

			if ( owner.ReadOnly )
				w( " readonly" );

			if ( ! owner.Enabled )
				w( " disabled" );

			// A tab index of 0 writes no attribute.
			if ( owner.TabIndex != 0 )
			{
				w( " tabindex=\"" );
				w( owner.TabIndex.ToString() );
				w( "\"" );
			}
				
			wl(">");

		}

	}
}
