/*
 * Renders the text editor as HTML: either a lone input element, or a one-row table holding the
 * input plus optional custom and spin button cells, followed by a script block that passes the
 * editor's settings to igedit_init. VisitObjects drives the pass. InitStyles first computes shared
 * state: bufStyle, the per-state button style strings, the buttonStyles and fixFlags bit masks,
 * widths, innerHeight, spacing and defImages. Every later drawing method and RenderScriptMain
 * reads those fields, so InitStyles must run before them in each render. Styles become inline CSS
 * through WriteStyle, or numbered classes in a style block when button states differ.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;
using System.Text;
using System.Resources;
using Infragistics.WebUI.Shared;
using Infragistics.Shared;
using Style = Infragistics.WebUI.Shared.Style;
using Rectangle = Infragistics.WebUI.Shared.Rectangle;

namespace Infragistics.WebUI.WebDataInput
{
	/// <summary>
	/// Holds the owner WebTextEdit, from which every setting is read. The fields below carry the
	/// results of InitStyles to the drawing methods within a single render.
	/// </summary>
	internal class RenderUpLevel : RendererBase
	{
		/// <summary>
		/// Part indices passed to WriteStyle to choose which CSS rules to emit, and to DrawImage
		/// and owner.ImagePath to pick a button's image settings; Button, SpinUp and SpinDown also
		/// key the switch statements in DrawImage.
		/// </summary>
		internal const int Control = 0;
		internal const int Editor = 1;
		internal const int Button = 2;
		internal const int SpinUp = 3;
		internal const int SpinDown = 4;

		/// <summary>
		/// TextID, ButtonID, SpinUpID and SpinDownID are appended to owner.htmlID to form the
		/// element ids of the input and the button cells.
		/// </summary>
		internal const string PostID = "_p";
		internal const string TextID = "_t";
		internal const string EditorID = "igtxt";		
		internal const string ButtonID = "_b0";
		internal const string SpinUpID = "_b1";
		internal const string SpinDownID = "_b2";

		private WebTextEdit owner;
		/// <summary>
		/// True when either the custom button or the spin buttons are displayed; set by InitStyles
		/// and chooses between the bare input and the table layout.
		/// </summary>
		private bool hasButtons = false;
		/// <summary>
		/// Table cellspacing, which InitStyles clamps to 0..5. It is also added once per button and
		/// twice around the input when widths and heights are reduced.
		/// </summary>
		private int spacing = 0;
		/// <summary>
		/// Scratch style reused across renders. InitStyles merges each button state into it in
		/// turn, then copies the owner's own style into it, so afterwards it holds the editor style
		/// used for the table and the input.
		/// </summary>
		private Style bufStyle;
        /// <summary>
        /// HTML color of the button background, filled only when owner.isBadBrowser is set.
        /// DrawImage writes it as the text and background color of triangle tables.
        /// </summary>
        private string buttonColorString = String.Empty;

        /// <summary>
        /// Inline CSS for the normal, hover, pressed and disabled button states, built by
        /// WriteStyle in InitStyles. The hover, pressed and disabled strings become classes only
        /// when the matching buttonStyles bit is set.
        /// </summary>
        private string buttonStyleString;
        private string buttonHoverStyleString;
        private string buttonPressedStyleString;
        private string buttonDisabledStyleString;

        private string buttonCssString;
        private string buttonHoverCssString;
        private string buttonPressedCssString;
        private string buttonDisabledCssString;

        /// <summary>
        /// Ready-made width attributes, leading space included, for the custom button cell and the
        /// spin column; each stays empty when its button is hidden.
        /// </summary>
        private string buttonWidthString;
        private string spinButtonWidthString;

		/// <summary>
		/// Bit mask from InitStyles: 1 when hover differs from normal, 2 when pressed differs from
		/// hover, 4 when disabled differs from normal. A nonzero value triggers the style block,
		/// and the mask is sent to the client, or -1 when there are no buttons.
		/// </summary>
		private int buttonStyles;
		/// <summary>
		/// 1 when ButtonStyle.ForeColor is empty, else 0, and doubled when the WindowsXPBlue preset
		/// is applied. It is passed to owner.ImagePath, and when positive an empty image URL uses
		/// the default image set.
		/// </summary>
		private int defImages = 0;
		/// <summary>
		/// Layout bits sent to the client after the button CSS classes: 1 when the height is empty,
		/// under 2, or not in pixels or points; 2 when the width is a percentage; 4 when the height
		/// is a percentage.
		/// </summary>
		private int fixFlags = 0;
        /// <summary>
        /// Height for the input and the spin column when buttons exist. It is the outer height less
        /// borders and spacing, "100%" for a percentage height, or null when no usable height was
        /// given.
        /// </summary>
        private string innerHeight;
        /// <summary>
        /// Switches WriteStyle and RenderAttributes to alternate width, height and positioning
        /// rules; DrawInput sets it to false at its start.
        /// </summary>
        private bool div = false;

		internal RenderUpLevel(WebTextEdit owner)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Writes two hidden inputs before the visible editor. The first is named by UniqueID and
		/// carries the validator value encoded by ToElementValue; the second is named by
		/// owner.htmlPostID and has no value. Nothing is written in design mode.
		/// </summary>
		private void RenderField()
		{
			if (this.owner.IsDesign)
				return;

			wl();
            w("<input type=\"hidden\" name=\"");
			w(owner.UniqueID);
			w("\" id=\"");
            w(owner.ClientID);
			w("\" value=\"");
			w(WebTextEdit.ToElementValue(owner.GetValidatorValue()));
			wl("\" />");
			
			wl();
            w("<input type=\"hidden\" name=\"");
			string postID = this.owner.htmlPostID;
			w(postID);
			w("\" id=\"");
			w(postID);
			wl("\" />");
        }

		/// <summary>
		/// Emits an inline script that calls igedit_init with htmlID, editType, the quoted settings
		/// string from RenderScriptMain and the property array from owner.RenderProps. An exception
		/// during init only sets window.status. Nothing is written when owner.JSFile is null.
		/// </summary>
		private void RenderSpecificJavaScript()
		{
			if (this.owner.JSFile == null)
				return;

			StringBuilder str = new StringBuilder("<script language=\"javascript\">");
			str.Append("try{igedit_init(\"").Append(this.owner.htmlID).Append("\",");
			str.Append(owner.editType).Append(",\"");
			this.RenderScriptMain(str);
			str.Append("\",[");
			owner.RenderProps(str);
			str.Append("]);}catch(e){window.status=\"Can't init editor\";}</script>");
			
			iwl(str.ToString());
		}

		/// <summary>
		/// Builds the comma-separated settings string that sits between the quotes of igedit_init's
		/// third argument. A boolean flag is written as "1" when set and left empty otherwise, but
		/// its comma is always written, so the slot layout is the same in every configuration. For
		/// example, UniqueID "Ed1" with only a ValueChange handler "f" and Nullable set begins
		/// "Ed1,11 f ,1,,,," and continues with MaxLength.
		/// </summary>
		private void RenderScriptMain(StringBuilder str)
		{
			str.Append(owner.UniqueID ).Append(',');
				
			// client-side events
			string clientEvent = this.owner.ClientSideEvents.Initialize;
			// Each assigned handler is appended as a numeric code, a space, the handler text and a
			// trailing space, all inside one comma-delimited slot. An empty handler adds nothing.
			if (clientEvent.Length > 0)
				str.Append("10 ").Append(clientEvent).Append(' ');
            
			clientEvent = this.owner.ClientSideEvents.ValueChange;
			if (clientEvent.Length > 0)
				str.Append("11 ").Append(clientEvent).Append(' ');
            
			clientEvent = this.owner.ClientSideEvents.TextChanged;
			if (clientEvent.Length > 0)
				str.Append("12 ").Append(clientEvent).Append(' ');
            
			clientEvent = this.owner.ClientSideEvents.InvalidValue;
			if (clientEvent.Length > 0)
                str.Append("13 ").Append(clientEvent).Append(' ');
            
			clientEvent = this.owner.ClientSideEvents.CustomButtonPress;
			if (clientEvent.Length > 0)
				str.Append("14 ").Append(clientEvent).Append(' ');

			clientEvent = this.owner.ClientSideEvents.Spin;
			if (clientEvent.Length > 0)
				str.Append("15 ").Append(clientEvent).Append(' ');

			clientEvent = this.owner.ClientSideEvents.KeyDown;
			if (clientEvent.Length > 0)
				str.Append("0 ").Append(clientEvent).Append(' ');

			clientEvent = this.owner.ClientSideEvents.KeyPress;
			if (clientEvent.Length > 0)
				str.Append("1 ").Append(clientEvent).Append(' ');

			clientEvent = this.owner.ClientSideEvents.MouseDown;
			if (clientEvent.Length > 0)
				str.Append("3 ").Append(clientEvent).Append(' ');

			clientEvent = this.owner.ClientSideEvents.MouseUp;
			if (clientEvent.Length > 0)
				str.Append("4 ").Append(clientEvent).Append(' ');

			clientEvent = this.owner.ClientSideEvents.MouseMove;
			if (clientEvent.Length > 0)
				str.Append("5 ").Append(clientEvent).Append(' ');

			clientEvent = this.owner.ClientSideEvents.MouseOut;
			if (clientEvent.Length > 0)
				str.Append("7 ").Append(clientEvent).Append(' ');

			clientEvent = this.owner.ClientSideEvents.Focus;
			if (clientEvent.Length > 0)
				str.Append("8 ").Append(clientEvent).Append(' ');

			clientEvent = this.owner.ClientSideEvents.Blur;
			if (clientEvent.Length > 0)
				str.Append("9 ").Append(clientEvent).Append(' ');
                		
			// Flag slots follow in this order: Nullable, AutoPostBack, custom-button postback and
			// Enter-key postback, then MaxLength and the spin Delta.
			str.Append(',');

			// properties
			if (this.owner.Nullable)
				str.Append('1');

			str.Append(',');
			if (this.owner.AutoPostBack)
				str.Append('1');
			
			str.Append(',');
			if (this.owner.IsAutoPostCustomButton())
				str.Append('1');
			
			str.Append(',');
			if (this.owner.IsAutoPostEnterKey())
				str.Append('1');
			
			str.Append(',');
			str.Append(owner.MaxLength).Append(',');
            // Delta is formatted with the invariant culture, so the decimal separator is a period
            // whatever the server culture.
            str.Append(owner.SpinButtons.Delta.ToString(System.Globalization.CultureInfo.InvariantCulture)).Append(',');
			if (this.owner.SpinButtons.SpinOnArrowKeys)
				str.Append('1');
			
			str.Append(',');
			if (this.owner.SpinButtons.SpinOnlyOneField)
				str.Append('1');
			
			str.Append(',');
			if (this.owner.HideEnterKey)
				str.Append('1');
			
			str.Append(',');
			// SelectionOnFocus is written as its underlying integer value.
			str.Append((int)this.owner.SelectionOnFocus).Append(',');
			if (this.owner.AllowAltPlusDigits)
				str.Append('1');
			
			str.Append(',');
			if (this.owner.SpinWrap)
				str.Append('1');
			
			str.Append(',');
			// Writes the buttonStyles mask, or -1 when there are no buttons; the image,
			// spin-timing and CSS slots after it are written only when buttons exist.
			str.Append(hasButtons ? buttonStyles : -1).Append(',');
			
			if (hasButtons)
			{
				#region Custom Button images
				// For each of the three buttons (custom, upper spin, lower spin), exactly four
				// comma-terminated fields follow. They are either the normal, hover, pressed and
				// disabled image paths, or the four triangle colors from RenderTriangleColors, or
				// four empty fields.
				bool dif = false;
				string src = null;
				string hoverSrc = null, pressedSrc = null, disabledSrc = null;

				src = owner.ButtonsAppearance.CustomButtonImageUrl;
				// useDefImg means no URL was set but a default image set is available. URLs of 3
				// characters or fewer are treated as not set.
				bool useDefImg = src.Length == 0 && defImages > 0;

				if (src.Length > 3 || useDefImg)
				{
					hoverSrc = owner.ButtonsAppearance.CustomButtonHoverImageUrl;
					if (hoverSrc.Length > 3)
					{
						// A state image equal to the normal one is blanked so only real changes
						// count; a different state image sets dif and is resolved through
						// owner.ImagePath.
						if (src.Equals(hoverSrc))
							hoverSrc = String.Empty;
						else
						{
							dif = true;
							hoverSrc = owner.ImagePath(hoverSrc);
						}
					}

					pressedSrc = owner.ButtonsAppearance.CustomButtonPressedImageUrl;
					if (pressedSrc.Length > 3)
					{
						if (src.Equals(pressedSrc))
							pressedSrc = String.Empty;
						else
						{
							dif = true;
							pressedSrc = owner.ImagePath(pressedSrc);
						}
					}

					disabledSrc = owner.ButtonsAppearance.CustomButtonDisabledImageUrl;
					if (disabledSrc.Length > 3)
					{
						if (src.Equals(disabledSrc))
							disabledSrc = String.Empty;
						else
						{
							dif = true;
							disabledSrc = owner.ImagePath(disabledSrc);
						}
					}
					else if (disabledSrc.Length == 0)
					{
						// With no disabled URL and default images in use, a default disabled image
						// is requested through ImagePath with the button index and false. This
						// alone is enough to set dif.
						if (useDefImg)
						{
							dif = true;
							disabledSrc = owner.ImagePath(disabledSrc, defImages, Button, false);
						}
					}
				}
				// When dif is set, the four image fields are written, with the normal one resolved
				// against the default set. Otherwise triangle colors are written. The four fields
				// are left empty when an image is shown anyway, the button is hidden, or triangles
				// are turned off.
				if (dif)
				{
					str.Append(owner.ImagePath(src, defImages, Button, true)).Append(',');
					str.Append(hoverSrc).Append(',').Append(pressedSrc).Append(',').Append(disabledSrc).Append(',');
				}
				else
					RenderTriangleColors(str, src.Length > 3 || useDefImg || 
						owner.ButtonsAppearance.CustomButtonDisplay == ButtonDisplay.None ||
						owner.ButtonsAppearance.CustomButtonDefaultTriangleImages == DefaultTriangleImages.None);

				#endregion

				#region Spin Upper Button images
				// Same procedure for the upper spin button, keyed with SpinUp.
				dif = false;
				src = owner.SpinButtons.UpperButtonImageUrl;
				useDefImg = src.Length == 0 && defImages > 0;

				if (src.Length > 3 || useDefImg)
				{
					hoverSrc = owner.SpinButtons.UpperButtonHoverImageUrl;
					if (hoverSrc.Length > 3)
					{
						if (src.Equals(hoverSrc))
							hoverSrc = String.Empty;
						else
						{
							dif = true;
							hoverSrc = owner.ImagePath(hoverSrc);
						}
					}

					pressedSrc = owner.SpinButtons.UpperButtonPressedImageUrl;
					if (pressedSrc.Length > 3)
					{
						if (src.Equals(pressedSrc))
							pressedSrc = String.Empty;
						else
						{
							dif = true;
							pressedSrc = owner.ImagePath(pressedSrc);
						}
					}

					disabledSrc = owner.SpinButtons.UpperButtonDisabledImageUrl;
					if (disabledSrc.Length > 3)
					{
						if (src.Equals(disabledSrc))
							disabledSrc = String.Empty;
						else
						{
							dif = true;
							disabledSrc = owner.ImagePath(disabledSrc);
						}
					}
					else if (disabledSrc.Length == 0)
					{
						if (useDefImg)
						{
							dif = true;
							disabledSrc = owner.ImagePath(disabledSrc, defImages, SpinUp, false);
						}
					}
				}
				if (dif)
				{
					str.Append(owner.ImagePath(src, defImages, SpinUp, true)).Append(',');
					str.Append(hoverSrc).Append(',').Append(pressedSrc).Append(',').Append(disabledSrc).Append(',');
				}
				else
					RenderTriangleColors(str, src.Length > 3 || useDefImg ||
                        owner.SpinButtons.Display == ButtonDisplay.None ||
						owner.SpinButtons.DefaultTriangleImages == DefaultTriangleImages.None);
				#endregion

				#region Spin Lower Button images
				// Same procedure for the lower spin button, keyed with SpinDown.
				dif = false;
				src = owner.SpinButtons.LowerButtonImageUrl;
				useDefImg = src.Length == 0 && defImages > 0;

				if (src.Length > 3 || useDefImg)
				{
					hoverSrc = owner.SpinButtons.LowerButtonHoverImageUrl;
					if (hoverSrc.Length > 3)
					{
						if (src.Equals(hoverSrc))
							hoverSrc = String.Empty;
						else
						{
							dif = true;
							hoverSrc = owner.ImagePath(hoverSrc);
						}
					}

					pressedSrc = owner.SpinButtons.LowerButtonPressedImageUrl;
					if (pressedSrc.Length > 3)
					{
						if (src.Equals(pressedSrc))
							pressedSrc = String.Empty;
						else
						{
							dif = true;
							pressedSrc = owner.ImagePath(pressedSrc);
						}
					}

					disabledSrc = owner.SpinButtons.LowerButtonDisabledImageUrl;
					if (disabledSrc.Length > 3)
					{
						if (src.Equals(disabledSrc))
							disabledSrc = String.Empty;
						else
						{
							dif = true;
							disabledSrc = owner.ImagePath(disabledSrc);
						}
					}
					else if (disabledSrc.Length == 0)
					{
						if (useDefImg)
						{
							dif = true;
							disabledSrc = owner.ImagePath(disabledSrc, defImages, SpinDown, false);
						}
					}
				}
				if (dif)
				{
					str.Append(owner.ImagePath(src, defImages, SpinDown, true)).Append(',');
					str.Append(hoverSrc).Append(',').Append(pressedSrc).Append(',').Append(disabledSrc).Append(',');
				}
				else
					RenderTriangleColors(str, src.Length > 3 || useDefImg ||
                        owner.SpinButtons.Display == ButtonDisplay.None ||
						owner.SpinButtons.DefaultTriangleImages == DefaultTriangleImages.None);
				#endregion

				// Spin timing slots: SpeedUpRate offset by 3, the SpinOnReadOnly flag, Delay and
				// the EnsureFocus flag, each in its own slot.
				str.Append(owner.SpinButtons.SpeedUpRate + 3).Append(',');
				if (owner.SpinButtons.SpinOnReadOnly)
					str.Append('1');
				str.Append(',');
				str.Append(owner.SpinButtons.Delay).Append(',');
				if (owner.SpinButtons.EnsureFocus)
					str.Append('1');
				str.Append(',');

				#region Button CSS classes
				// Button CSS classes for the normal, hover, pressed and disabled states. A state
				// with no class of its own repeats the normal class; for example, class "b" with
				// hover class "bh" gives "b,bh,b,b".
				src = owner.ButtonsAppearance.ButtonStyle.CssClass;
				str.Append(src).Append(',');
				hoverSrc = owner.ButtonsAppearance.ButtonHoverStyle.CssClass;
				str.Append(hoverSrc.Length > 0 ? hoverSrc : src).Append(',');
				pressedSrc = owner.ButtonsAppearance.ButtonPressedStyle.CssClass;
				str.Append(pressedSrc.Length > 0 ? pressedSrc : src).Append(',');
				disabledSrc = owner.ButtonsAppearance.ButtonDisabledStyle.CssClass;
				str.Append(disabledSrc.Length > 0 ? disabledSrc : src);
				#endregion
				
				// fixFlags is the last field and is left out entirely when it is zero.
				if (fixFlags > 0)
					str.Append(',').Append(fixFlags);
			}
		}

		/// <summary>
		/// Writes four comma-terminated triangle colors for one button: normal, hover, pressed and
		/// disabled. When none is true, four empty fields keep the slot count equal to the image
		/// branch. Normal falls back to black under IsNetscape and to the system control-text color
		/// otherwise; disabled falls back to gray. Hover and pressed are written as
		/// ColorTranslator.ToHtml returns them, which is empty for an empty color.
		/// </summary>
		private void RenderTriangleColors(StringBuilder str, bool none)
		{
			if (none)
			{
				str.Append(",,,,");
				return;
			}

			Color color = owner.ButtonsAppearance.ButtonStyle.ForeColor;
			if (color.IsEmpty)
				color = owner.Client.IsNetscape ? Color.Black : SystemColors.ControlText;
			str.Append(ColorTranslator.ToHtml(color)).Append(',');

			str.Append(ColorTranslator.ToHtml(owner.ButtonsAppearance.ButtonHoverStyle.ForeColor)).Append(',');
			str.Append(ColorTranslator.ToHtml(owner.ButtonsAppearance.ButtonPressedStyle.ForeColor)).Append(',');

            color = owner.ButtonsAppearance.ButtonDisabledStyle.ForeColor;
			if (color.IsEmpty)
				color = Color.Gray;
			str.Append(ColorTranslator.ToHtml(color)).Append(',');
		}

		/// <summary>
		/// Appends one CSS rule whose class name is htmlID followed by the state digit; for htmlID
		/// "ed" and state 2 it writes ".ed2{...}". DrawCustomButton and DrawSpinButton refer to
		/// these classes with the digits 0 and 3.
		/// </summary>
		private void RenderClass(StringBuilder str, string css, int state)
		{
			str.Append("\r\n\t.").Append(owner.htmlID).Append(state);
			str.Append('{').Append(css).Append('}');
		}

		/// <summary>
		/// Builds the style block. Class 0 (normal) is always written; classes 1, 2 and 3 are
		/// written only when buttonStyles has bits 1, 2 and 4 respectively. For example,
		/// buttonStyles 5 yields classes 0, 1 and 3.
		/// </summary>
		private string RenderStyleClasses()
		{
			StringBuilder str = new StringBuilder("\n\r<style type=\"text/css\">");
			RenderClass(str, buttonStyleString, 0);
			if ((buttonStyles & 1) != 0)
				RenderClass(str, buttonHoverStyleString, 1);
			if ((buttonStyles & 2) != 0)
				RenderClass(str, buttonPressedStyleString, 2);
			if ((buttonStyles & 4) != 0)
				RenderClass(str, buttonDisabledStyleString, 3);
			return str.Append("\r\n</style>\r").ToString();
		}

        /// <summary>
        /// Entry point for rendering. InitStyles must run first because every step below reads the
        /// fields it sets. Without buttons, only the hidden fields, the input and the script are
        /// written; with buttons, the input sits in a one-row table whose cells DrawCells fills.
        /// </summary>
        public override void VisitObjects(HtmlTextWriter o)
		{
			// 1. get styles
			InitStyles();

			// 2. handle styles
			if (buttonStyles > 0 && !owner.IsDesign)
				w(RenderStyleClasses());
			wl();
				
			// 3. draw main field
			RenderField();

			// Style classes are never written in design mode, so DrawCustomButton and
			// DrawSpinButton use inline styles there.
			if (!hasButtons)
			{
				DrawInput();
				if (!owner.IsDesign)
					RenderSpecificJavaScript();
				return;
			}

			// 4. draw table
			iw("<table cellspacing=\"");
			w(spacing.ToString());
			w("\" cellpadding=\"0\" id=\"");
			w(owner.editorID);
			w("\"");
			w(" style=\"");
			// The table carries the Control part: outer background, the owner's inline CSS rules,
			// width only when it is a percentage, height unless it is a percentage, font and
			// border.
			w(WriteStyle(bufStyle, Control));
			w("\"");
			string css = owner.CssClass;
			if (css.Length > 0)
			{
				w(" class=\"");
				w(css);
				w("\"");
			}			
			// write style attributes
			AttributeCollection attrs = this.owner.Attributes;
			if (attrs != null)
			{
				foreach (string key in attrs.Keys)
				{
					if (!key.ToUpper().Equals("STYLE"))
					{
						w(" ");
						w(key);
						w("=\"");
						w(attrs[key]);
						w("\"");
					}
				}
			}
			wl("><tr>");
			indent();

			DrawCells();

			outdent();
			wl("</tr></table>");

			if (!owner.IsDesign)
				RenderSpecificJavaScript();
		}

		// styles

		private void InitStyles()
		{
			// Computes all per-render state. fixFlags and innerHeight are reset first because
			// these fields and bufStyle persist between renders. It then builds the four button
			// state styles, copies the owner's style into bufStyle, and reduces its width and
			// height so the input plus the button cells fit the size set on the control.
			fixFlags = 0;
		    innerHeight = null;

            bool isNS = owner.Client.IsNetscape;
            bool useDefaults = owner.UseBrowserDefaults;

		    Color color = owner.ButtonsAppearance.ButtonStyle.ForeColor;
            // defImages is 1 only when no button fore color is set.
            defImages = color.IsEmpty ? 1 : 0;
            hasButtons = owner.ButtonsAppearance.CustomButtonDisplay != ButtonDisplay.None ||
                owner.SpinButtons.Display != ButtonDisplay.None;

			// With UseBrowserDefaults and IsXP, buttons present and not in design mode, the
			// WindowsXPBlue preset is applied to the owner and defImages doubles (1 becomes 2, 0
			// stays 0).
			if (useDefaults && !owner.IsDesign && owner.Client.IsXP && hasButtons)
			{
				StylePresetFromCode.Preset(owner, StylePreset.WindowsXPBlue, false);
				defImages *= 2;
			}

			if (bufStyle == null)
				bufStyle = new Style(false);

			buttonStyles = 0;
			buttonStyleString = buttonHoverStyleString = buttonPressedStyleString = buttonDisabledStyleString = buttonWidthString = spinButtonWidthString = String.Empty;
			int customSpace = 0, customWidth = -1;

			// Cellspacing is clamped to 0..5; for example, 8 becomes 5 and -1 becomes 0.
			int buf = owner.CellSpacing;
			if (buf < 0) 
				buf = 0;
			if (buf > 5) 
				buf = 5;
			spacing = buf;

			int wborder = 0;

			if (hasButtons)
			{
				// Normal button state. With UseBrowserDefaults and no CSS class, an empty
				// background, border width, border style and border colors get defaults. Under
				// IsNetscape the border is solid; otherwise it is outset with ridge bottom and
				// right sides.
				bufStyle.Merge(owner.ButtonsAppearance.ButtonStyle, true);
                bufStyle.Font.Size = FontUnit.Point(1);
				if (useDefaults && bufStyle.CssClass.Length == 0)
				{
					color = bufStyle.BackColor;
					if (color.IsEmpty) 
						bufStyle.BackColor = SystemColors.Control;
					if (bufStyle.BorderWidth.IsEmpty)
						bufStyle.BorderWidth = Unit.Pixel(2);
					if (bufStyle.BorderStyle == BorderStyle.NotSet)
					{
						bufStyle.BorderStyle = isNS ? BorderStyle.Solid : BorderStyle.Outset;
                        if (!isNS)
						{
							if (bufStyle.BorderDetails.StyleBottom == BorderStyle.NotSet)
								bufStyle.BorderDetails.StyleBottom = BorderStyle.Ridge;
							if (bufStyle.BorderDetails.StyleRight == BorderStyle.NotSet)
								bufStyle.BorderDetails.StyleRight = BorderStyle.Ridge;
						}
						
					}
					color = bufStyle.BorderColor;
					if (color.IsEmpty)
					{
                        bufStyle.BorderColor = isNS ? Color.FromArgb(0xF0F0F0) : Color.White;
						color = bufStyle.BorderDetails.ColorBottom;
						if (color.IsEmpty)
							bufStyle.BorderDetails.ColorBottom = isNS ? Color.FromArgb(0x787878) : Color.FromArgb(0xA0A0A0);
						color = bufStyle.BorderDetails.ColorRight;
						if (color.IsEmpty)
							bufStyle.BorderDetails.ColorRight = isNS ? Color.FromArgb(0x787878) : Color.FromArgb(0xA0A0A0);
					}
				}
                // Under isBadBrowser a concrete button background color is always needed, because
                // DrawImage writes it into the triangle table.
                if (owner.isBadBrowser)
                {
                    color = bufStyle.BackColor;
                    if (color.IsEmpty)
                        bufStyle.BackColor = SystemColors.Control;
                    buttonColorString = ColorTranslator.ToHtml(bufStyle.BackColor);
                }

                // Compute the width of custom button
                Unit tmp = bufStyle.Width;
                // Custom button width is 12px when unset, or the pixel value when given in pixels.
                // Its width attribute adds the horizontal borders only under IsNetscape. Other
                // units keep their own width attribute and count as 14px with no border. Example:
                // unset width, 2px borders on each side and spacing 1 give customSpace 4 + 12 + 1
                // = 17.
                if (owner.ButtonsAppearance.CustomButtonDisplay != ButtonDisplay.None)
                {
                    wborder = 0;
                    if (tmp.IsEmpty)
                    {
                        customWidth = 12;
                    }
                    else if (tmp.Type == UnitType.Pixel)
                    {
                        customWidth = (int)tmp.Value;
                    }

                    if (customWidth >= 0)
                    {
                        wborder = GetWidthOfBorder(bufStyle, true);
                        tmp = Unit.Pixel(customWidth + (isNS ? wborder : 0));
                    }
                    else
                    {
                        customWidth = 14;
                    }

                    customSpace += wborder + customWidth + spacing;
                    buttonWidthString = " width=\"" + tmp.ToString() + "\"";
                }


                // compute the width of spin buttons
                if (owner.SpinButtons.Display != ButtonDisplay.None)
                {
                    // Spin column width is SpinButtons.Width, else the button style width, else
                    // 15px; a non-pixel unit keeps its attribute but counts as 15px. That width
                    // plus one spacing is added to customSpace, with no border term.
                    tmp = owner.SpinButtons.Width;
                    customWidth = -1;
                    if (tmp.IsEmpty)
                        tmp = bufStyle.Width;
                    if (tmp.IsEmpty)
                        customWidth = 15;
                    else if (tmp.Type == UnitType.Pixel)
                        customWidth = (int)tmp.Value;
                    if (customWidth >= 0)
                        tmp = Unit.Pixel(customWidth);
                    else
                        customWidth = 15;
                    customSpace += customWidth + spacing;
                    spinButtonWidthString = " width=\"" + tmp.ToString() + "\"";
                }
                   
				// The normal state string and class are captured now, before bufStyle is reworked
				// for the next state.
				buttonStyleString = WriteStyle(bufStyle, Button);
				buttonCssString = bufStyle.CssClass;

				// Hover state: the normal button style is merged again, and the hover style is
				// layered over it with the same browser defaults. Bit 1 is set only when the
				// result differs from the normal string.
				bufStyle.Merge(owner.ButtonsAppearance.ButtonStyle, true);
				bufStyle.Merge(owner.ButtonsAppearance.ButtonHoverStyle, false);
                bufStyle.Font.Size = FontUnit.Point(1);
				if (useDefaults && bufStyle.CssClass.Length == 0)
				{
					color = bufStyle.BackColor;
					if (color.IsEmpty) 
						bufStyle.BackColor = SystemColors.Control;
					if(bufStyle.BorderWidth.IsEmpty)
						bufStyle.BorderWidth = Unit.Pixel(2);
					if (bufStyle.BorderStyle == BorderStyle.NotSet)
					{
						bufStyle.BorderStyle = isNS ? BorderStyle.Solid : BorderStyle.Outset;
						if (!isNS)
						{
							if (bufStyle.BorderDetails.StyleBottom == BorderStyle.NotSet)
								bufStyle.BorderDetails.StyleBottom = BorderStyle.Ridge;
							if (bufStyle.BorderDetails.StyleRight == BorderStyle.NotSet)
								bufStyle.BorderDetails.StyleRight = BorderStyle.Ridge;
						}
					}
					color = bufStyle.BorderColor;
					if (color.IsEmpty)
					{
						bufStyle.BorderColor = isNS ? Color.FromArgb(0xF0F0F0) : Color.White;
						color = bufStyle.BorderDetails.ColorBottom;
						if (color.IsEmpty)
							bufStyle.BorderDetails.ColorBottom = isNS ? Color.FromArgb(0x787878) : Color.FromArgb(0xA0A0A0);
						color = bufStyle.BorderDetails.ColorRight;
						if (color.IsEmpty)
							bufStyle.BorderDetails.ColorRight = isNS ? Color.FromArgb(0x787878) : Color.FromArgb(0xA0A0A0);
					}
				}
				buttonHoverStyleString = WriteStyle(bufStyle, Button);
				if (!buttonStyleString.Equals(buttonHoverStyleString))
					buttonStyles |= 1;
				buttonHoverCssString = bufStyle.CssClass;

				// Pressed state: the same layering with ButtonPressedStyle. The default border is
				// inset rather than outset, and under IsNetscape the top and left sides get the
				// color used for bottom and right in the other states. Bit 2 is set when the
				// result differs from the hover string.
				bufStyle.Merge(owner.ButtonsAppearance.ButtonStyle, true);
				bufStyle.Merge(owner.ButtonsAppearance.ButtonPressedStyle, false);
                bufStyle.Font.Size = FontUnit.Point(1);
				if (useDefaults && bufStyle.CssClass.Length == 0)
				{
					color = bufStyle.BackColor;
					if (color.IsEmpty) 
						bufStyle.BackColor = SystemColors.Control;
					if (bufStyle.BorderWidth.IsEmpty)
						bufStyle.BorderWidth = Unit.Pixel(2);
					if (bufStyle.BorderStyle == BorderStyle.NotSet)
					{
						bufStyle.BorderStyle = isNS ? BorderStyle.Solid : BorderStyle.Inset;
						if (!isNS)
						{
							if (bufStyle.BorderDetails.StyleBottom == BorderStyle.NotSet)
								bufStyle.BorderDetails.StyleBottom = BorderStyle.Ridge;
							if (bufStyle.BorderDetails.StyleRight == BorderStyle.NotSet)
								bufStyle.BorderDetails.StyleRight = BorderStyle.Ridge;
						}
					}
					color = bufStyle.BorderColor;
					if (color.IsEmpty)
					{
						bufStyle.BorderColor = isNS ? Color.FromArgb(0xF0F0F0) : Color.White;
						if (isNS)
						{
							color = bufStyle.BorderDetails.ColorTop;
							if (color.IsEmpty)
								bufStyle.BorderDetails.ColorTop = Color.FromArgb(0x787878);
							color = bufStyle.BorderDetails.ColorLeft;
							if (color.IsEmpty)
								bufStyle.BorderDetails.ColorLeft = Color.FromArgb(0x787878);
						}
					}
				}
				buttonPressedStyleString = WriteStyle(bufStyle, Button);
				if (!buttonPressedStyleString.Equals(buttonHoverStyleString))
					buttonStyles |= 2;
				buttonPressedCssString = bufStyle.CssClass;

				// Disabled state: ButtonDisabledStyle is layered over the normal style with the
				// normal-state defaults. Bit 4 is set when the result differs from the normal
				// string.
				bufStyle.Merge(owner.ButtonsAppearance.ButtonStyle, true);
				bufStyle.Merge(owner.ButtonsAppearance.ButtonDisabledStyle, false);
                bufStyle.Font.Size = FontUnit.Point(1);
				if (useDefaults && bufStyle.CssClass.Length == 0)
				{
					color = bufStyle.BackColor;
					if (color.IsEmpty) 
						bufStyle.BackColor = SystemColors.Control;
					if (bufStyle.BorderWidth.IsEmpty)
						bufStyle.BorderWidth = Unit.Pixel(2);
					if (bufStyle.BorderStyle == BorderStyle.NotSet)
					{
						bufStyle.BorderStyle = isNS ? BorderStyle.Solid : BorderStyle.Outset;
						if (!isNS)
						{
							if (bufStyle.BorderDetails.StyleBottom == BorderStyle.NotSet)
								bufStyle.BorderDetails.StyleBottom = BorderStyle.Ridge;
							if (bufStyle.BorderDetails.StyleRight == BorderStyle.NotSet)
								bufStyle.BorderDetails.StyleRight = BorderStyle.Ridge;
						}
					}
					color = bufStyle.BorderColor;
					if (color.IsEmpty)
					{
						bufStyle.BorderColor = isNS ? Color.FromArgb(0xF0F0F0) : Color.White;
						color = bufStyle.BorderDetails.ColorBottom;
						if (color.IsEmpty)
							bufStyle.BorderDetails.ColorBottom = isNS ? Color.FromArgb(0x787878) : Color.FromArgb(0xA0A0A0);
						color = bufStyle.BorderDetails.ColorRight;
						if (color.IsEmpty)
							bufStyle.BorderDetails.ColorRight = isNS ? Color.FromArgb(0x787878) : Color.FromArgb(0xA0A0A0);
					}
				}
				buttonDisabledStyleString = WriteStyle(bufStyle, Button);
				if(!buttonStyleString.Equals(buttonDisabledStyleString))
					buttonStyles |= 4;
				buttonDisabledCssString = bufStyle.CssClass;
			}

			// From here bufStyle describes the editor itself. Without buttons nothing more is
			// adjusted, so the input keeps the size set on the owner.
			owner.CopyToStyle(bufStyle);
			if (!hasButtons)
				return;

			// Outer table border defaults apply only with UseBrowserDefaults, no CSS class and no
			// per-side border details. The border is 2px wide: solid under IsNetscape, ridge under
			// IsOpera, otherwise inset, with distinct top and left sides except under IsNetscape.
			if (useDefaults && bufStyle.CssClass.Length == 0 && bufStyle.BorderDetails.IsEmpty())
			{
				if (bufStyle.BorderWidth.IsEmpty)
					bufStyle.BorderWidth = Unit.Pixel(2);
				if (bufStyle.BorderStyle == BorderStyle.NotSet)
				{
					bufStyle.BorderStyle = isNS ? BorderStyle.Solid : 
                        owner.Client.IsOpera ? BorderStyle.Ridge : BorderStyle.Inset;
					if (!isNS)
					{
						bufStyle.BorderDetails.StyleTop = owner.Client.IsOpera ? BorderStyle.Groove : BorderStyle.Ridge;
						bufStyle.BorderDetails.StyleLeft = owner.Client.IsOpera ? BorderStyle.Groove : BorderStyle.Ridge;
					}
				}
				color = bufStyle.BorderColor;
				if (color.IsEmpty)
				{
					if (owner.Client.IsOpera)
						bufStyle.BorderColor = Color.FromArgb( 0xF0F0FE );
					else
					{
						bufStyle.BorderColor = isNS ? Color.FromArgb(0xF0F0F0) : Color.White;
						bufStyle.BorderDetails.ColorTop = isNS ? Color.FromArgb(0x787878) : Color.FromArgb(0xA0A0A0);
						bufStyle.BorderDetails.ColorLeft = isNS ? Color.FromArgb(0x787878) : Color.FromArgb(0xA0A0A0);
					}
				}
			}

			// if width is not set, use a default width of 100 pixels
			Unit unit = bufStyle.Width;
			
			// A missing width without a CSS class becomes 100px, so the subtraction below has a
			// value to start from.
			if (unit.IsEmpty && bufStyle.CssClass.Length == 0)
				bufStyle.Width = unit = Unit.Pixel(100);

			// if width is set and unit type is Pixel, substract custom and spin button widths
			if (!unit.IsEmpty)
			{
				// A pixel width is reduced by customSpace and two spacings, then, if anything
				// remains, by the editor's horizontal borders; it never goes below 0. Example:
				// 100px, customSpace 33, spacing 1 and 2px borders give 100 - 33 - 2 = 65, then 65
				// - 4 = 61px for the input. A percentage width is left alone and sets bit 2 for
				// the client.
				if (unit.Type == UnitType.Pixel)
				{
					int total = (int)unit.Value - customSpace - spacing * 2;
					if (total > 0)
						total -= GetWidthOfBorder(bufStyle, true);
					bufStyle.Width = Unit.Pixel( total < 0 ? 0 : total );
				}
				else if (unit.Type == UnitType.Percentage)
				{
					fixFlags |= 2;
				}
			}

			// Inner height: a percentage gives "100%" and bit 4. An empty height, one under 2, or
			// a unit other than pixels or points sets bit 1 and leaves innerHeight null.
			unit = bufStyle.Height;
			bool inPx = unit.Type == UnitType.Pixel;
			int height = (int)unit.Value;

			if (unit.Type == UnitType.Percentage)
			{
				innerHeight = "100%";
				fixFlags |= 4;
				return;
			}
			
			if (unit.IsEmpty || height < 2 || (!inPx && unit.Type != UnitType.Point))
			{
				fixFlags |= 1;
				return;
			}
		
			// Otherwise the vertical borders and two spacings are subtracted, scaled by 2/3 for
			// points, with a floor of 1. Example: 24px with 2px top and bottom borders and spacing
			// 1 gives 24 - (4 + 2) = 18px. A total of 1 or less leaves the height unchanged.
			int border = GetWidthOfBorder(bufStyle, false) + spacing * 2;
			if (!inPx)
				border = border * 2 / 3;
			if (border > 1)
			{
				height -= border;
				if (height < 1)
					height = 1;
				unit = inPx ? Unit.Pixel(height) : Unit.Point(height);
			}

			innerHeight = unit.ToString();
		}

		/// <summary>
		/// Adds the two border widths on one axis: left and right when horiz is true, top and
		/// bottom otherwise. Each side uses its own detail width, else BorderWidth, else 0, and
		/// only the numeric value is taken, whatever the unit. Example: WidthLeft 3px with
		/// BorderWidth 2px gives 3 + 2 = 5.
		/// </summary>
		private int GetWidthOfBorder(Style s, bool horiz)
		{
            int wborder = 0;
		    Unit borderWidth = s.BorderWidth;
            Unit sideWidth = horiz ? s.BorderDetails.WidthLeft : s.BorderDetails.WidthTop;
            if (sideWidth.IsEmpty)
                sideWidth = borderWidth;
            if (!sideWidth.IsEmpty)
                wborder = (int)sideWidth.Value;
            sideWidth = horiz ? s.BorderDetails.WidthRight : s.BorderDetails.WidthBottom;
            if (sideWidth.IsEmpty)
                sideWidth = borderWidth;
            if (!sideWidth.IsEmpty)
                wborder += (int)sideWidth.Value;

            return wborder; 
		}

		// drawing
		
		private void DrawInput()
		{
            // Writes the visible input, inside a top-aligned table cell when buttons exist and
            // bare otherwise. With buttons its id is htmlID plus TextID; without them it takes
            // owner.editorID, which the table carries in the other layout.
            div = false;
			if (!div)
				iw(hasButtons ? "<td valign=\"top\"><input " : "<input ");

            // input type
            w(this.owner.PasswordMode ? "type=\"password\"" : "type=\"text\"");
			
			w(" style=\"");
			// Editor-part styling comes from bufStyle, which InitStyles has already narrowed to
			// leave room for the buttons.
			w(WriteStyle(bufStyle, Editor));
			w("\"");
			if (bufStyle.CssClass.Length > 0)
			{
				w(" class=\"");
				w(bufStyle.CssClass);
				w("\"");
			}			
			
			// write text value
			string val = WebTextEdit.ToElementValue(this.owner.GetClientText());
			if (val.Length > 0)
			{
				w(" value=\"");
				w(val);
				w("\"");
			}			
			
			// write tooltip
			val = this.owner.ToolTip;
			// Section 508 mode forces a title even without a tooltip. It uses a resource string,
			// or a fixed fallback when the resource is missing, and repeats the text as alt.
			if (val.Length > 0 || this.owner.Section508Compliant)
			{
				if (val.Length == 0)
				{
					try
					{
                        val = SR.GetString("Section508Compliant_Text");
					}
					catch(MissingManifestResourceException)
					{
						val = "Text field";
					}
				}
				val = WebTextEdit.ToElementValue(val);
				w(" title=\"");
				w(val);
				w("\"");

				if (this.owner.Section508Compliant)
				{
					w(" alt=\"");
					w(val);
					w("\"");
				}
			}
						
			w(" id=\"");
			if (hasButtons)
			{
				w(owner.htmlID);
				w(TextID);
			}
			else
				w(owner.editorID);
			w("\"");

			// write max length attribute
			int maxLength = owner.MaxLength;
			// maxlength is written only for a positive MaxLength; zero or less puts no limit on
			// the element.
			if (maxLength > 0)
			{
				w(" maxlength=\"");
				w(maxLength.ToString());
				w("\"");
			}

			if (this.owner.ReadOnly)
				w(" readonly");
			if (!this.owner.Enabled)
				w(" disabled");
            // tabindex is written for any nonzero TabIndex, negative values included.
            if (this.owner.TabIndex != 0)
            {
                w(" tabindex=\"");
                w(this.owner.TabIndex.ToString());
                w("\"");
            }
            val = this.owner.AccessKey;
            if (val.Length > 0)
            {
                w(" accesskey=\"");
                w(val);
                w("\"");
            }
			wl(hasButtons ? " /></td>" : " />");

            if (div)
                wl("</div>");
		}

		/// <summary>
		/// Writes the custom button cell. Without state classes, or in design mode, the style goes
		/// inline, using the disabled string when the control is disabled and that string is not
		/// empty. Otherwise the cell gets class htmlID0, or htmlID3 when disabled and bit 4 marks a
		/// distinct disabled style, followed by any user class.
		/// </summary>
		private void DrawCustomButton()
		{
			string css = owner.Enabled ? 
                owner.ButtonsAppearance.ButtonStyle.CssClass : 
                owner.ButtonsAppearance.ButtonDisabledStyle.CssClass;
			iw("<td align=\"center\" valign=\"middle\"");
			if (buttonStyles == 0 || owner.IsDesign)
			{
				w(" style=\"");
				w(owner.Enabled || buttonDisabledStyleString.Length == 0 ? buttonStyleString : buttonDisabledStyleString);
				w("\"");
				if (css.Length > 0)
				{
					w(" class=\"");
					w(css);
					w("\"");
				}
			}
			else
			{
				w(" class=\"");
				w(owner.htmlID);
				w(owner.Enabled || (buttonStyles & 4) == 0 ? "0" : "3");
				if (css.Length > 0)
				{
					w(" ");
					w(css);
				}
				w("\"");
			}
			w(" id=\"");
			w(owner.htmlID);
			w(ButtonID);
			w("\"");
			// buttonWidthString already includes its leading space and is empty when unset.
			w(buttonWidthString);
			
			// write tooltip
			string tooltip = this.owner.ButtonsAppearance.CustomButtonTooltip;
			// Tooltip handling matches DrawInput: a resource fallback in Section 508 mode, and the
			// same text repeated as alt.
			if (tooltip.Length > 0 || this.owner.Section508Compliant)
			{
				if (tooltip.Length == 0)
				{
					try
					{
						tooltip = SR.GetString("Section508Compliant_CustomButton");
					}
					catch(MissingManifestResourceException)
					{
						tooltip = "Action Button";
					}
				}
				tooltip = WebTextEdit.ToElementValue(tooltip);
				w(" title=\"");
				w(tooltip);
				w("\"");

				if (this.owner.Section508Compliant)
				{
					w(" alt=\"");
					w(tooltip);
					w("\"");
				}
			}
			
			w(">");
			DrawImage(Button);
			iwl("</td>");
		}

		/// <summary>
		/// Writes the spin column: one cell holding a nested borderless table with the upper button
		/// above the lower. Its height is innerHeight, or 100% when InitStyles left it null, and
		/// both the cell and the nested table carry the spin width.
		/// </summary>
		private void DrawSpinButtons()
		{			
			string height = innerHeight;
			if (height == null)
				height = "100%";

			iw("<td");
			if (height != null)
			{
				w(" height=\"");
				w(height);
				w("\"");
			}
			w(spinButtonWidthString);
			w("><table cellspacing=\"0\" cellpadding=\"0\" border=\"0\"");
			if (height != null)
			{
				w(" height=\"");
				w(height);
				w("\"");
			}
			w(spinButtonWidthString);
			w(">");
			indent();
			
			DrawSpinButton(SpinUp);

			outdent();
			iw("<tr>");
			indent();
			
			DrawSpinButton(SpinDown);

			outdent();
			iw("</tr></table></td>");
			wl();
		}

		/// <summary>
		/// Writes one spin button cell. upDown picks the id suffix, the tooltip and the resource
		/// text, and styling follows the same two modes as DrawCustomButton.
		/// </summary>
		private void DrawSpinButton(int upDown)
		{
			string css = owner.Enabled ? 
                owner.ButtonsAppearance.ButtonStyle.CssClass : 
                owner.ButtonsAppearance.ButtonDisabledStyle.CssClass;
			wl();
			iw("<td align=\"center\" valign=\"middle\"");
			if (buttonStyles == 0 || owner.IsDesign)
			{
				w(" style=\"");
				w(owner.Enabled || buttonDisabledStyleString.Length == 0 ? buttonStyleString : buttonDisabledStyleString);
				w("\"");
				if (css.Length > 0)
				{
					w(" class=\"");
					w(css);
					w("\"");
				}
			}
			else
			{
				w(" class=\"");
				w(owner.htmlID);
				w(owner.Enabled || (buttonStyles & 4) == 0 ? "0" : "3");
				if (css.Length > 0)
				{
					w(" ");
					w(css);
				}
				w("\"");
			}
			w(" id=\"");
			w(owner.htmlID);
			w(upDown == SpinUp ? SpinUpID : SpinDownID);
			w("\"");
			
			// write tooltip
			string tooltip = upDown == SpinDown ? this.owner.SpinButtons.LowerButtonTooltip : this.owner.SpinButtons.UpperButtonTooltip;
			if (tooltip.Length > 0 || this.owner.Section508Compliant)
			{
				if (tooltip.Length == 0)
				{
					try
					{
						tooltip = SR.GetString(upDown == SpinDown ? "Section508Compliant_SpinDown" : "Section508Compliant_SpinUp");
					}
					catch(MissingManifestResourceException)
					{
						tooltip = upDown == SpinDown ? "Spin Down" : "Spin Up";
					}
				}
				tooltip = WebTextEdit.ToElementValue(tooltip);
				w(" title=\"");
				w(tooltip);
				w("\"");

				if (this.owner.Section508Compliant)
				{
					w(" alt=\"");
					w(tooltip);
					w("\"");
				}
			}
			
			w(">");
			DrawImage(upDown);
			
			iw("</td>");
			wl();
		}

		/// <summary>
		/// Draws a button's face. A disabled control prefers the button's disabled URL and falls
		/// back to the normal URL. A URL longer than 3 characters, or an empty one with default
		/// images available, becomes an IMG resolved by owner.ImagePath. Otherwise a triangle is
		/// drawn as a table of tiny colored cells, except under IsSafari, where nothing is drawn.
		/// </summary>
		private void DrawImage(int but)
		{
			string src = string.Empty;
			if (!owner.Enabled)
			{
				switch (but)
				{
					case Button:
						src = owner.ButtonsAppearance.CustomButtonDisabledImageUrl;
						break;

					case SpinUp:
						src = owner.SpinButtons.UpperButtonDisabledImageUrl;
						break;

					case SpinDown:
						src = owner.SpinButtons.LowerButtonDisabledImageUrl;
						break;
				}				
			}
			if (src.Length == 0)
			{
				switch (but)
				{
					case Button:
						src = owner.ButtonsAppearance.CustomButtonImageUrl;
						break;

					case SpinUp:
						src = owner.SpinButtons.UpperButtonImageUrl;
						break;

					case SpinDown:
						src = owner.SpinButtons.LowerButtonImageUrl;
						break;
				}				
			}

            if (src.Length > 3 || src.Length == 0 && defImages > 0)
            {
                // draw image based on image set
                w("<IMG src=\"");
                w(owner.ImagePath(src, defImages, but, owner.Enabled));
                w("\" border=\"0\" align=\"middle\"");
                if (owner.ButtonsAppearance.StretchedImages)
                    w(" style=\"width:100%;height:100%;\"");
                if (this.owner.Section508Compliant)
                    w(" alt=\"\"");
                wl(" />");
            }
            else
            {
                if (owner.Client.IsSafari)
                    return;

                // draw image on background based on color
                // or based on triangle of defined images per attribute
                int defimgs = but == Button ? (int)owner.ButtonsAppearance.CustomButtonDefaultTriangleImages : (int)owner.SpinButtons.DefaultTriangleImages;

                // DefaultTriangleImages.None writes only an empty line, leaving the cell blank.
                if (defimgs == (int)DefaultTriangleImages.None)
                {
                    wl(String.Empty);
                    return;
                }

                // Cell color is the enabled or disabled fore color. It falls back to gray when
                // disabled, and otherwise to black under IsNetscape or the system text color.
                Color color = owner.Enabled ? 
                    owner.ButtonsAppearance.ButtonStyle.ForeColor : 
                    owner.ButtonsAppearance.ButtonDisabledStyle.ForeColor;
                if (color.IsEmpty)
                {
                    if (!owner.Enabled)
                        color = Color.Gray;
                    else
                        color = owner.Client.IsNetscape ? Color.Black : SystemColors.ControlText;
                }
                src = ColorTranslator.ToHtml(color);

                wl();
                indent();
                // A 1px font size and zero line height keep each cell tiny. The cursor follows
                // ButtonStyle, with Hand written as pointer outside IsIE.
                iw("<table cellSpacing=\"0\" cellPadding=\"0\" style=\"font-family:arial;font-size:1px;line-height:0;cursor:");
                Cursors cur = owner.ButtonsAppearance.ButtonStyle.Cursor;
                if (cur == Cursors.NotSet)
                    cur = Cursors.Default;
                w(!owner.Client.IsIE && cur == Cursors.Hand ? "pointer" : cur.ToString());
                w(";");
                if (owner.isBadBrowser)
                {
                    w("color:");
                    w(buttonColorString);
                    w(";");
                }
                w("\"");
                if (owner.isBadBrowser)
                {
                    w(" bgcolor=\"");
                    w(buttonColorString);
                    w("\"");
                }
                wl(">");

                StringBuilder buf = new StringBuilder("<td bgcolor=\"");
                buf.Append(src).Append("\"");
                // Under isBadBrowser, cells hold the letter A instead of a non-breaking space,
                // colored the same as the cell background.
                if (owner.isBadBrowser)
                {
                    buf.Append(" style=\"color:").Append(src).Append("\"");
                }
                // Enum values above Largest choose a fixed arrow drawing; the others use the value
                // itself as the triangle's row count.
                if (defimgs > (int)DefaultTriangleImages.Largest)
                {
                    if (defimgs == (int)DefaultTriangleImages.Arrow)
                        this.DrawArrow(buf.ToString(), but == SpinUp, owner.isBadBrowser);
                    else if (defimgs == (int)DefaultTriangleImages.ArrowSmall)
                        this.DrawArrowSmall(buf.ToString(), but == SpinUp, owner.isBadBrowser);
                    else
                        this.DrawArrowSmallest(buf.ToString(), but == SpinUp, owner.isBadBrowser);

                }
                else
                {
                    buf.Append(">").Append(owner.isBadBrowser ? "A" : "&nbsp;").Append("</td>");
                    src = buf.ToString();
                    String blankCell = owner.isBadBrowser ? "<td>A</td>" : "<td>&nbsp;</td>";
                    // With d = value - 1, the grid has d+1 rows and 2d+1 columns. For SpinUp, row
                    // i fills columns d-i through d+i, so row 0 is only the center cell. Other
                    // buttons fill columns i through 2d-i, so the widest row comes first. Example:
                    // value 3 gives d = 2 and SpinUp rows of 1, 3 and 5 filled cells.
                    defimgs--;
                    for (int i = 0; i <= defimgs; i++)
                    {
                        iw("<tr>");
                        for (int j = 0; j <= defimgs * 2; j++)
                            if (j <= defimgs)
                                if (but == SpinUp)
                                    w(j + i < defimgs ? blankCell : src);
                                else
                                    w(j < i ? blankCell : src);
                            else if (but == SpinUp)
                                w(j > i + defimgs ? blankCell : src);
                            else
                                w(j + i > defimgs + defimgs ? blankCell : src);
                        wl("");
                    }
                }
                iwl("</table>");
                outdent();
            }
		}

		/// <summary>
		/// Writes a six-row arrow from cells joined with colspan. j counts rows, reversed when up
		/// is true, so the same row patterns point the other way; bad selects A text instead of
		/// nbsp, as in DrawImage.
		/// </summary>
		private void DrawArrow(string img, bool up, bool bad)
		{
			for (int j = 0; j < 6; j ++)
			{
				switch (up ? 5 - j : j)
				{
					case 0:						
						iw(bad ? "<tr><td>A</td>" : "<tr><td>&nbsp;</td>");
						w(img);
						w(bad ? ">A</td><td>A</td><td>A</td><td>A</td><td>A</td><td>A</td>" : ">&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td>");
						w(img);
						wl(bad ? ">A</td><td>A</td></tr>" : ">&nbsp;</td><td>&nbsp;</td></tr>");
						break;

					case 1:
						iw("<tr>");
						w(img);
						w(bad  ? " colspan=\"3\">Aaa</td><td colspan=\"3\">A</td>" : " colspan=\"3\">&nbsp;</td><td colspan=\"3\">&nbsp;</td>");
						w(img);
						wl(bad ? " colspan=\"3\">Aaa</td></tr>" : " colspan=\"3\">&nbsp;</td></tr>");
						break;

					case 2:
						iw(bad ? "<tr><td>A</td>" : "<tr><td>&nbsp;</td>");
						w(img);
                        w(bad ? " colspan=\"3\">Aaa</td><td>A</td>" : " colspan=\"3\">&nbsp;</td><td>&nbsp;</td>");
						w(img);
						wl(bad ? " colspan=\"3\">Aaa</td><td>A</td></tr>" : " colspan=\"3\">&nbsp;</td><td>&nbsp;</td></tr>");
						break;

					case 3:	
						iw(bad ? "<tr><td colspan=\"2\">Aa</td>" : "<tr><td colspan=\"2\">&nbsp;</td>");
						w(img);
						wl(bad ? " colspan=\"5\">Aaaaa</td><td colspan=\"2\">Aa</td></tr>" : " colspan=\"5\">&nbsp;</td><td colspan=\"2\">&nbsp;</td></tr>");
						break;

					case 4:
						iw(bad ? "<tr><td colspan=\"3\">Aaa</td>" : "<tr><td colspan=\"3\">&nbsp;</td>");
						w(img);
						wl(bad ? " colspan=\"3\">Aaa</td><td colspan=\"3\">Aaa</td></tr>" : " colspan=\"3\">&nbsp;</td><td colspan=\"3\">&nbsp;</td></tr>");
						break;

					case 5:
						iw(bad  ? "<tr><td>A</td><td>A</td><td>A</td><td>A</td>" : "<tr><td>&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td>");
						w(img);
						wl(bad ? ">A</td><td>A</td><td>A</td><td>A</td><td>A</td></tr>" : ">&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td></tr>");
						break;
				}
			}
		}

		/// <summary>
		/// Four-row smaller arrow, built and flipped the same way as DrawArrow.
		/// </summary>
		private void DrawArrowSmall(string img, bool up, bool bad)
		{
			for (int j = 0; j < 4; j ++)
			{
				switch (up ? 3 - j : j)
				{
					case 0:						
						iw("<tr>");
						w(img);
						w(bad ? ">A</td>" : ">&nbsp;</td>");
						w(img);
						w(bad ? ">A</td>" : ">&nbsp;</td>");
						w(img);
						w(bad ? ">A</td>" : ">&nbsp;</td>");
						w(bad ? "<td>A</td>" : "<td>&nbsp;</td>");
						iw(img);
						w(bad ? ">A</td>" : ">&nbsp;</td>");
						w(img);
						w(bad ? ">A</td>" : ">&nbsp;</td>");
						w(img);
						wl(bad ? ">A</td>" : ">&nbsp;</td></tr>");
						break;

					case 1:
						iw("<tr>");
						w(bad ? "<td>A</td>" : "<td>&nbsp;</td>");
						w(img);
						w(bad ? " colspan=\"5\">Aaaaa</td>" : " colspan=\"5\">&nbsp;</td>");
						wl(bad ? "<td>A</td></tr>" : "<td>&nbsp;</td></tr>");
						break;

					case 2:	
						iw(bad ? "<tr><td colspan=\"2\">Aa</td>" : "<tr><td colspan=\"2\">&nbsp;</td>");
						w(img);
						w(bad ? " colspan=\"3\">Aaa</td>" : " colspan=\"3\">&nbsp;</td>");
						wl(bad ? "<td colspan=\"2\">Aa</td></tr>" : "<td colspan=\"2\">&nbsp;</td></tr>");
						break;

					case 3:
						iw(bad  ? "<tr><td>A</td><td>A</td><td>A</td>" : "<tr><td>&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td>");
						w(img);
						wl(bad ? ">A</td><td>A</td><td>A</td><td>A</td></tr>" : ">&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td></tr>");
						break;
				}
			}
		}

		/// <summary>
		/// Three-row smallest arrow, built and flipped the same way as DrawArrow.
		/// </summary>
		private void DrawArrowSmallest(string img, bool up, bool bad)
		{
			for (int j = 0; j < 3; j ++)
			{
				switch (up ? 2 - j : j)
				{
					case 0:						
						iw("<tr>");						
						w(img);
						w(bad ? ">A</td>" : ">&nbsp;</td>");
						w(img);
						w(bad ? ">A</td>" : ">&nbsp;</td>");
						w(bad ? "<td>A</td>" : "<td>&nbsp;</td>");
						w(img);
						w(bad ? ">A</td>" : ">&nbsp;</td>");
						w(img);
						wl(bad ? ">A</td>" : ">&nbsp;</td></tr>");
						break;

					case 1:
						iw("<tr>");
						w(bad ? "<td>A</td>" : "<td>&nbsp;</td>");
						w(img);
						w(bad ? " colspan=\"3\">Aaa</td>" : " colspan=\"3\">&nbsp;</td>");
						wl(bad ? "<td>A</td></tr>" : "<td>&nbsp;</td></tr>");
						break;

					case 2:						
						iw(bad  ? "<tr><td>A</td><td>A</td>" : "<tr><td>&nbsp;</td><td>&nbsp;</td>");
						w(img);
						wl(bad ? ">A</td><td>A</td><td>A</td></tr>" : ">&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td></tr>");
						break;
				}
			}
		}

		/// <summary>
		/// Orders the row as custom button, spin column, input, then spin column and custom button
		/// for the right side, so the custom button is always the outermost cell on its side.
		/// </summary>
		private void DrawCells()
		{
			// component click buttons
            ButtonDisplay spin = owner.SpinButtons.Display;
            if (owner.ButtonsAppearance.CustomButtonDisplay == ButtonDisplay.OnLeft)
				DrawCustomButton();
			if (spin == ButtonDisplay.OnLeft)
				DrawSpinButtons();			
			
			// draw input cell
			DrawInput();			

			// draw button cells
			if (spin == ButtonDisplay.OnRight)
				DrawSpinButtons();
            if (owner.ButtonsAppearance.CustomButtonDisplay == ButtonDisplay.OnRight)
				DrawCustomButton();
		}
		
		/// <summary>
		/// Turns a Style into inline CSS declarations for one part and returns an empty string for
		/// a null style. Control gets background, the owner's inline rules, width, height, border
		/// and font, then returns early. Editor and button parts go on to padding, margin, cursor,
		/// background image and CustomRules.
		/// </summary>
		private string WriteStyle(Style style, int part)
		{
			if (style == null)
				return String.Empty;

			StringBuilder str = new StringBuilder();
			string val;

			// background-color
			Color color = style.BackColor;
			// Without a background color or class, a fallback color is used only when spacing is
			// nonzero, or in design mode when fixFlags bit 1 or 4 is set: white for the table,
			// light gray for button parts.
			if (color.IsEmpty && style.CssClass.Length == 0)
			{
                if (this.spacing > 0 || owner.IsDesign && ( fixFlags & 5 ) != 0)
				{
                    if (part == Control)
						color = Color.White;
					if (part == Button || part == SpinUp || part == SpinDown)
						color = Color.LightGray;
				}
			}
			if (!color.IsEmpty)
				str.Append("background-color:").Append(ColorTranslator.ToHtml(color)).Append(';');

			// The owner's inline CSS goes only on the outer element: the table when there are
			// buttons, the input when there are none.
			if (part == Control || !hasButtons)
				this.RenderAttributes(str);

			// write width
			Unit unit;
			// Width rules: in div mode, pixels are kept as given and anything else becomes 100%;
			// without buttons, the width is kept as given. With buttons, the table gets a width
			// only for percentages, since the pixel width was moved onto the input; the input
			// takes 100% for percentages and the reduced pixel width otherwise.
			if (part == Editor || part == Control)
			{
                unit = style.Width;
				if (!unit.IsEmpty)
				{
                    if (div)
                        val = unit.Type == UnitType.Pixel ? unit.ToString() : "100%";
                    else if (!hasButtons)
                        val = unit.ToString();
                    else if (part == Control)
						val = unit.Type == UnitType.Percentage ? unit.ToString() : null;
					else
						val = unit.Type == UnitType.Percentage ? "100%" : unit.ToString();

					if (val != null)
						str.Append("width:").Append(val).Append(';');
				}

				// write height
                unit = owner.Height;
				// Outer height comes from owner.Height and is skipped for a percentage outside div
				// mode. The input inside the button table uses innerHeight and zeroes its vertical
				// margin and padding so the computed height is not enlarged.
				val = null;
                if (part == Control || !hasButtons)
				{
					if (!unit.IsEmpty && (div || unit.Type != UnitType.Percentage))
						val = unit.ToString();
				}
				else if (part == Editor)
				{
					val = innerHeight;
					if (val != null)
						str.Append("margin:0px;padding-top:0px;padding-bottom:0px;");
				}
				if (val != null)
					str.Append("height:").Append(val).Append(';');
			}
			if (part == Editor)
			{
                // write text alignment
                if (owner.HorizontalAlign != HorizontalAlign.NotSet)
                    str.Append("text-align:").Append(owner.HorizontalAlign.ToString()).Append(';');
                
                // set border-width = 0 for buttons case
                if (hasButtons)
                {
                    // With buttons the table carries the border, so the input's border width is
                    // set to 0. IsIE or IsOpera at major version 6 or later also gets float:left.
                    str.Append("border-width:0px;");

                    if (owner.Client.IsIE || owner.Client.IsOpera)
                    {
                        if (this.owner.Client.MajorVersion >= 6)
                            str.Append("float:left;");
                    }
                }

                // write font color
                color = style.ForeColor;
				double numericValue;
				// For a WebNumericEdit holding a negative value, NegativeForeColor, when set,
				// replaces the fore color; a NaN value counts as not negative.
				if( this.owner is WebNumericEdit )
				{
					numericValue = ((WebNumericEdit)this.owner).ValueDouble;
					if ( !Double.IsNaN( numericValue ) && numericValue < 0 )
					{
						Color tempColor = ((WebNumericEdit)this.owner).NegativeForeColor;
						if ( !tempColor.IsEmpty )
							color = tempColor;
					}
				}
				if (!color.IsEmpty)
					str.Append("color:").Append(ColorTranslator.ToHtml(color)).Append(';');
			}

			// write border-style, width & color if necessary
			if (part != Editor || !hasButtons)
			{
				// Borders are written for every part except the input inside the button table.
				// When WriteBorder returns false for a bare input, an explicit none style or a
				// zero width is still written.
				if (!WriteBorder(str, style, null, false) && part == Editor)
				{
					if (style.BorderStyle == BorderStyle.None)
                        str.Append("border-style:none;");
					if (!style.BorderWidth.IsEmpty)
					{
						if (style.BorderWidth.Value == 0)
							str.Append("border-width:0px;");
					}
				}
			}
        
            // write font attributes
			WriteFont(str, style.Font);

			if (part == Control)
				return str.ToString();

			// write padding
			WriteRect(str, style.Padding, "padding:");

			// write margin
			WriteRect(str, style.Margin, "margin:");

			// write cursor
			Cursors cur = style.Cursor;
			// Hand becomes pointer outside IsIE, as in the triangle table cursor.
			if (cur != Cursors.NotSet)
			{
				val = !this.owner.Client.IsIE && cur == Cursors.Hand ? "pointer" : cur.ToString();				
				str.Append("cursor:").Append(val).Append(';');
			}

			// write background image if any
			val = style.BackgroundImage;
			// Background image strings shorter than 4 characters are ignored; longer ones are
			// resolved with owner.ImagePath.
			if (val.Length > 3)
				str.Append("background-image:url(").Append(this.owner.ImagePath(val)).Append(");");

			// write custom css attributes
			val = style.CustomRules;
            // CustomRules is lowercased and split on semicolons; pieces of 2 characters or fewer
            // are dropped and the rest re-terminated. Example: "Color:Red;;x" yields "color:red;".
            if (val != null && val.Length > 0)
            {
                char[] delim = new char[]{ ';' };
                string[] arr = val.ToLower().Split(delim);
                for (int i = 0; i < arr.Length; i++)
                {
                    val = arr[i];
                    if (val.Length > 2)
                        str.Append(val).Append(';');
                }
            }

			return str.ToString();
		}

		/// <summary>
		/// Writes a four-value shorthand in top, right, bottom, left order, with 0 for empty sides;
		/// an empty rectangle writes nothing. Example: Top 2px and Left 4px give "padding:2px 0 0
		/// 4px;".
		/// </summary>
		private void WriteRect(StringBuilder str, Rectangle r, string name)
		{
			if (r.IsEmpty())
				return;

			str.Append(name);
			Unit val = r.Top;
			str.Append((val.IsEmpty ? "0" : val.ToString()) + " ");
			val = r.Right;
			str.Append((val.IsEmpty ? "0" : val.ToString()) + " ");
			val = r.Bottom;
			str.Append((val.IsEmpty ? "0" : val.ToString()) + " ");
			val = r.Left;
			str.Append((val.IsEmpty ? "0" : val.ToString())).Append(';');
		}

		/// <summary>
		/// Copies the owner's inline CSS rules into the declaration string. In div mode, LEFT, TOP,
		/// WIDTH, HEIGHT and POSITION are skipped, compared case-insensitively. For IsIE with
		/// buttons, display:inline is appended unless the rules already set display; in every other
		/// case hasDisplay starts true and nothing is added.
		/// </summary>
		private void RenderAttributes(StringBuilder str)
		{
            bool hasDisplay = !owner.Client.IsIE || !hasButtons;
			// write style attributes
			AttributeCollection attrs = owner.Attributes;
			if (attrs != null)
			{
				CssStyleCollection styles = attrs.CssStyle;
				if (styles != null && styles.Count > 0)
				{
					string key;
					foreach (string name in styles.Keys)
					{
                        if (div)
                        {
                            key = name.ToUpper();
                            if (key.Equals("LEFT") || key.Equals("TOP") || key.Equals("WIDTH") || 
                                key.Equals("HEIGHT") || key.Equals("POSITION"))
                                continue;
                        }
                        else if (!hasDisplay && "DISPLAY".Equals(name.ToUpper()))
                            hasDisplay = true;
						str.Append(name).Append(':').Append(styles[name]).Append(';');
					}
				}
			}
            if (!hasDisplay)
                str.Append("display:inline;");
		}
	}
}
