using System;
using System.ComponentModel;
using System.Text;
using System.Web.UI;

namespace Infragistics.WebUI.WebDataInput
{
	#region ClientSideEvents

	/// <summary>
	/// Collection of client-side events for a control
	/// </summary>
	public class ClientSideEvents : IStateManager
	{
		/// <summary>
		/// Constructs new ClientSideEvents object
		/// </summary>
		public ClientSideEvents()
		{
		}

		/// <summary>
		/// Used internally
		/// </summary>
		internal ClientSideEvents( bool isTrack )
		{
			// Starts tracking immediately, so every value set after construction is saved with the
			// page state.
			if ( isTrack )
				( ( IStateManager ) this ).TrackViewState();
		}

		/// <summary>
		/// Gets or sets name of client-side event procedure that is executed when editor is loaded.
		/// </summary>
		/// <remarks>
		/// <table width="100%"><tr class="tableheaderstyle"><td><p class="heading2">Event Arguments</p></td></tr></table>
		/// <dl>
		/// <dt>oEdit</dt><dd>Reference to a web document object - <b>Object</b></dd>
		/// <dt>text</dt><dd>Text of the text box when the client-side procedure is called - <b>String</b></dd>
		/// </dl>
		/// </remarks>
		[NotifyParentProperty( true )]
		[Infragistics.WebUI.Design.ClientSideEventArguments("oEdit, text")]
		[DefaultValue( "" )]
		[LocalizedDescription("LD_ClientSideEvents_Initialize")]
		[Editor("Infragistics.WebUI.Design.ClientSideEventEditor, Infragistics.WebUI.Design.v6.1, Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		public string Initialize
		{
			get
			{
				object val = ViewState[ InitializeID ];
				// A missing key or a null entry both yield an empty string, so callers never
				// receive null.
				return val is string ? ( string )val : string.Empty;
			}
			set
			{
				SetVal( InitializeID, value );
			}
		}

		/// <summary>
		/// Gets or sets name of client-side event procedure that is executed after the value of text box has changed.
		/// </summary>
		/// <remarks>
		/// <table width="100%"><tr class="tableheaderstyle"><td><p class="heading2">Event Arguments</p></td></tr></table>
		/// <dl>
		/// <dt>oEdit</dt><dd>Reference to web text editor objeft - <b>Object</b></dd>
		/// <dt><b>oldValue</b></dt><dd>Gets query string value - <b>String</b></dd>
		/// <dt><b>oEvent</b></dt><dd>Gets query string value - <b>Object</b></dd>
		/// </dl>
		/// </remarks>
		[NotifyParentProperty( true )]
		[Infragistics.WebUI.Design.ClientSideEventArguments("oEdit, oldValue, oEvent")]
		[DefaultValue( "" )]
		[LocalizedDescriptionAttribute("LD_ClientSideEvents_ValueChange")]
		[Editor("Infragistics.WebUI.Design.ClientSideEventEditor, Infragistics.WebUI.Design.v6.1, Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		public string ValueChange
		{
			get
			{
				object val = ViewState[ ValueChangeID ];
				return val is string ? ( string )val : string.Empty;
			}
			set
			{
				SetVal( ValueChangeID, value );
			}
		}

		/// <summary>
		/// Gets or sets name of client-side event procedure that is executed immediately after any change in the text box.
		/// </summary>
		/// <remarks>
		/// <table width="100%"><tr class="tableheaderstyle"><td><p class="heading2">Event Arguments</p></td></tr></table>
		/// <dl>
		/// <dt>oEdit</dt><dd>Reference to web text editor objeft - <b>Object</b></dd>
		/// <dt>newText</dt><dd></dd>
		/// <dt><b>oEvent</b></dt><dd>Gets query string value - <b>Object</b></dd>
		/// </dl>
		/// </remarks>
		[NotifyParentProperty( true )]
		[Infragistics.WebUI.Design.ClientSideEventArguments("oEdit, newText, oEvent")]
		[DefaultValue( "" )]
		[LocalizedDescriptionAttribute("LD_ClientSideEvents_TextChanged")]
		[Editor("Infragistics.WebUI.Design.ClientSideEventEditor, Infragistics.WebUI.Design.v6.1, Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		public string TextChanged
		{
			get
			{
				object val = ViewState[ TextChangedID ];
				return val is string ? ( string )val : string.Empty;
			}
			set
			{
				SetVal( TextChangedID, value );
			}
		}

		/// <summary>
		/// Gets or sets name of client-side event procedure that is executed when value of text box violatesluethe validation rules.
		/// </summary>
		/// <remarks>
		/// <table width="100%"><tr class="tableheaderstyle"><td><p class="heading2">Event Arguments</p></td></tr></table>
		/// <dl>
		/// <dt>oEdit</dt><dd>Reference to web text editor objeft - <b>Object</b></dd>
		/// <dt><b>fields</b></dt><dd></dd>
		/// <dt><b>oEvent</b></dt><dd>Gets query string value - <b>Object</b></dd>
		/// </dl>
		/// </remarks>
		[DefaultValue( "" )]
		[NotifyParentProperty( true )]
		[Infragistics.WebUI.Design.ClientSideEventArguments("oEdit, fields, oEvent")]
		[LocalizedDescriptionAttribute("LD_ClientSideEvents_InvalidValue")]
		[Editor("Infragistics.WebUI.Design.ClientSideEventEditor, Infragistics.WebUI.Design.v6.1, Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		public string InvalidValue
		{
			get
			{
				object val = ViewState[ InvalidValueID ];
				return val is string ? ( string )val : string.Empty;
			}
			set
			{
				SetVal( InvalidValueID, value );
			}
		}

		/// <summary>
		/// Gets or sets name of client-side event procedure that is executed when the custom button is clicked.
		/// </summary>
		/// <remarks>
		/// <table width="100%"><tr class="tableheaderstyle"><td><p class="heading2">Event Arguments</p></td></tr></table>
		/// <dl>
		/// <dt>oEdit</dt><dd>Reference to web text editor objeft - <b>Object</b></dd>
		/// <dt><b>text</b></dt><dd><b>String</b></dd>
		/// <dt><b>oEvent</b></dt><dd>Gets query string value - <b>Object</b></dd>
		/// </dl>
		/// </remarks>
		[DefaultValue( "" )]
		[NotifyParentProperty( true )]
		[Infragistics.WebUI.Design.ClientSideEventArguments("oEdit, text, oEvent")]
		[LocalizedDescriptionAttribute("LD_ClientSideEvents_CustomButtonPress")]
		[Editor("Infragistics.WebUI.Design.ClientSideEventEditor, Infragistics.WebUI.Design.v6.1, Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		public string CustomButtonPress
		{
			get
			{
				object val = ViewState[ CustomButtonPressID ];
				return val is string ? ( string )val : string.Empty;
			}
			set
			{
				SetVal( CustomButtonPressID, value );
			}
		}

		/// <summary>
		/// Gets or sets name of client-side event procedure that is executed when the user presses any key while focus is in text box.
		/// </summary>
		/// <remarks>
		/// <table width=100%><tr class="tableheaderstyle"><td><p class="heading2">Event Arguments</p></td></tr></table>
		/// <dl>
		/// <dt><b>oEdit</b></dt><dd>Reference to web text editor objeft - <b>Object</b></dd>
		/// <dt><b>keyCode</b></dt><dd>ANSI code of currently pressed key - <b>Integer</b></dd>
		/// <dt><b>oEvent</b></dt><dd>Gets query string value - <b>Object</b></dd>
		/// </dl>
		/// </remarks>
		[DefaultValue( "" )]
		[NotifyParentProperty( true )]
		[Infragistics.WebUI.Design.ClientSideEventArguments("oEdit, keyCode, oEvent")]
		[LocalizedDescriptionAttribute("LD_ClientSideEvents_KeyDown")]
		[Editor("Infragistics.WebUI.Design.ClientSideEventEditor, Infragistics.WebUI.Design.v6.1, Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		public string KeyDown
		{
			get
			{
				object val = ViewState[ KeyDownID ];
				return val is string ? ( string )val : string.Empty;
			}
			set
			{
				SetVal( KeyDownID, value );
			}
		}

		/// <summary>
		/// Gets or sets name of client-side event procedure that is executed when the user presses and releases an alphanumeric key.
		/// </summary>
		/// <remarks>
		/// <table width="100%"><tr class="tableheaderstyle"><td><p class="heading2">Event Arguments</p></td></tr></table>
		/// <dl>
		/// <dt><b>oEdit</b></dt><dd></dd>
		/// <dt><b>keyCode</b></dt><dd></dd>
		/// <dt><b>oEvent</b></dt><dd></dd>
		/// </dl>
		/// </remarks>
		[DefaultValue( "" )]
		[NotifyParentProperty( true )]
		[Infragistics.WebUI.Design.ClientSideEventArguments("oEdit, keyCode, oEvent")]
		[LocalizedDescriptionAttribute("LD_ClientSideEvents_KeyPress")]
		[Editor("Infragistics.WebUI.Design.ClientSideEventEditor, Infragistics.WebUI.Design.v6.1, Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		public string KeyPress
		{
			get
			{
				object val = ViewState[ KeyPressID ];
				return val is string ? ( string )val : string.Empty;
			}
			set
			{
				SetVal( KeyPressID, value );
			}
		}

		/// <summary>
		/// Gets or sets name of client-side event procedure that is executed when the text box receives focus as a result of user action or program code.
		/// </summary>
		/// <remarks>
		/// <table width="100%"><tr class="tableheaderstyle"><td><p class="heading2">Event Arguments</p></td></tr></table>
		/// <dl>
		/// <dt><b>oEdit</b></dt><dd></dd>
		/// <dt><b>text</b></dt><dd>Current text in the text box. - <b>String</b></dd>
		/// <dt><b>oEvent</b></dt><dd></dd>
		/// </dl>
		/// </remarks>
		[DefaultValue( "" )]
		[NotifyParentProperty( true )]
		[Infragistics.WebUI.Design.ClientSideEventArguments("oEdit, text, oEvent")]
		[LocalizedDescriptionAttribute("LD_ClientSideEvents_Focus")]
		[Editor("Infragistics.WebUI.Design.ClientSideEventEditor, Infragistics.WebUI.Design.v6.1, Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		public string Focus
		{
			get
			{
				object val = ViewState[ FocusID ];
				return val is string ? ( string )val : string.Empty;
			}
			set
			{
				SetVal( FocusID, value );
			}
		}

		/// <summary>
		/// Gets or sets name of client-side event procedure that is executed when the text box loses focus.
		/// </summary>
		/// <remarks>
		/// <table width="100%"><tr class="tableheaderstyle"><td><p class="heading2">Event Arguments</p></td></tr></table>
		/// <dl>
		/// <dt><b>oEdit</b></dt><dd></dd>
		/// <dt><b>text</b></dt><dd></dd>
		/// <dt><b>oEvent</b></dt><dd></dd>
		/// </dl>
		/// </remarks>
		[DefaultValue( "" )]
		[NotifyParentProperty( true )]
		[Infragistics.WebUI.Design.ClientSideEventArguments("oEdit, text, oEvent")]
		[LocalizedDescriptionAttribute("LD_ClientSideEvents_Blur")]
		[Editor("Infragistics.WebUI.Design.ClientSideEventEditor, Infragistics.WebUI.Design.v6.1, Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		public string Blur
		{
			get
			{
				object val = ViewState[ BlurID ];
				return val is string ? ( string )val : string.Empty;
			}
			set
			{
				SetVal( BlurID, value );
			}
		}

		/// <summary>
		/// Gets or sets name of client-side event procedure that is executed when the spin buttons are clicked.
		/// </summary>
		/// <remarks>
		/// <table width="100%"><tr class="tableheaderstyle"><td><p class="heading2">Event Arguments</p></td></tr></table>
		/// <dl>
		/// <dt><b>oEdit</b></dt><dd></dd>
		/// <dt><b>delta</b></dt><dd></dd>
		/// <dt><b>oEvent</b></dt><dd></dd>
		/// </dl>
		/// </remarks>
		[DefaultValue( "" )]
		[NotifyParentProperty( true )]
		[Infragistics.WebUI.Design.ClientSideEventArguments("oEdit, delta, oEvent")]
		[LocalizedDescriptionAttribute("LD_ClientSideEvents_Spin")]
		[Editor("Infragistics.WebUI.Design.ClientSideEventEditor, Infragistics.WebUI.Design.v6.1, Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		public string Spin
		{
			get
			{
				object val = ViewState[ SpinID ];
				return val is string ? ( string )val : string.Empty;
			}
			set
			{
				SetVal( SpinID, value );
			}
		}

		/// <summary>
		/// Gets or sets name of client-side event procedure that is executed when the user presses the web text editor button mouse while the pointer is over it.
		/// </summary>
		/// <remarks>
		/// <table width="100%"><tr class="tableheaderstyle"><td><p class="heading2">Event Arguments</p></td></tr></table>
		/// <dl>
		/// <dt><b>oEdit</b></dt><dd></dd>
		/// <dt><b>text</b></dt><dd></dd>
		/// <dt><b>oEvent</b></dt><dd></dd>
		/// </dl>
		/// </remarks>
		[DefaultValue( "" )]
		[NotifyParentProperty( true )]
		[Infragistics.WebUI.Design.ClientSideEventArguments("oEdit, text, oEvent")]
		[LocalizedDescriptionAttribute("LD_ClientSideEvents_MouseDown")]
		[Editor("Infragistics.WebUI.Design.ClientSideEventEditor, Infragistics.WebUI.Design.v6.1, Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		public string MouseDown
		{
			get
			{
				object val = ViewState[ MouseDownID ];
				return val is string ? ( string )val : string.Empty;
			}
			set
			{
				SetVal( MouseDownID, value );
			}
		}

		/// <summary>
		/// Gets or sets name of client-side event procedure that is executed when the user releases a mouse button while the pointer is over a web text editor button.
		/// </summary>
		/// <remarks>
		/// <table width="100%"><tr class="tableheaderstyle"><td><p class="heading2">Event Arguments</p></td></tr></table>
		/// <dl>
		/// <dt><b>oEdit</b></dt><dd></dd>
		/// <dt><b>text</b></dt><dd></dd>
		/// <dt><b>oEvent</b></dt><dd></dd>
		/// </dl>
		/// </remarks>
		[DefaultValue( "" )]
		[NotifyParentProperty( true )]
		[Infragistics.WebUI.Design.ClientSideEventArguments("oEdit, text, oEvent")]
		[LocalizedDescriptionAttribute("LD_ClientSideEvents_MouseUp")]
		[Editor("Infragistics.WebUI.Design.ClientSideEventEditor, Infragistics.WebUI.Design.v6.1, Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		public string MouseUp
		{
			get
			{
				object val = ViewState[ MouseUpID ];
				return val is string ? ( string )val : string.Empty;
			}
			set
			{
				SetVal( MouseUpID, value );
			}
		}

		/// <summary>
		/// Gets or sets name of client-side event procedure that is executed when the user moves the mouse over a web text editor element.
		/// </summary>
		/// <remarks>
		/// <table width="100%"><tr class="tableheaderstyle"><td><p class="heading2">Event Arguments</p></td></tr></table>
		/// <dl>
		/// <dt><b>oEdit</b></dt><dd></dd>
		/// <dt><b>text</b></dt><dd></dd>
		/// <dt><b>oEvent</b></dt><dd></dd>
		/// </dl>
		/// </remarks>
		[NotifyParentProperty( true )]
		[DefaultValue( "" )]
		[LocalizedDescriptionAttribute("LD_ClientSideEvents_MouseMove")]
		[Infragistics.WebUI.Design.ClientSideEventArguments("oEdit, text, oEvent")]
		[Editor("Infragistics.WebUI.Design.ClientSideEventEditor, Infragistics.WebUI.Design.v6.1, Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		public string MouseMove
		{
			get
			{
				object val = ViewState[ MouseMoveID ];
				return val is string ? ( string )val : string.Empty;
			}
			set
			{
				SetVal( MouseMoveID, value );
			}
		}

		/// <summary>
		/// Gets or sets name of client-side event procedure that is executed when the mouse pointer leaves a web text editor control.
		/// </summary>
		/// <remarks>
		/// <table width="100%"><tr class="tableheaderstyle"><td><p class="heading2">Event Arguments</p></td></tr></table>
		/// <dl>
		/// <dt><b>oEdit</b></dt><dd></dd>
		/// <dt><b>text</b></dt><dd></dd>
		/// <dt><b>oEvent</b></dt><dd></dd>
		/// </dl>
		/// </remarks>
		[DefaultValue( "" )]
		[NotifyParentProperty( true )]
		[Infragistics.WebUI.Design.ClientSideEventArguments("oEdit, text, oEvent")]
		[LocalizedDescriptionAttribute("LD_ClientSideEvents_MouseOut")]
		[Editor("Infragistics.WebUI.Design.ClientSideEventEditor, Infragistics.WebUI.Design.v6.1, Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		public string MouseOut
		{
			get
			{
				object val = ViewState[ MouseOutID ];
				return val is string ? ( string )val : string.Empty;
			}
			set
			{
				SetVal( MouseOutID, value );
			}
		}

		#region Private helpers

		/// <summary>
		/// Stores a trimmed handler value under the given key; a null value is stored as null, and
		/// the getters report it as an empty string.
		/// </summary>
		private void SetVal( string id, string val )
		{
			if ( val != null )
			{
				val = val.Trim();

				// Scans from the second-to-last character down to index 1, cutting at each comma
				// or space, so only the first name is kept. For example, "f1, f2" (length 6) is
				// cut at index 3 to "f1 ", then at index 2 to "f1". The first and last characters
				// are never checked, so "a," stays as it is.
				int n = val.Length - 1;
				while ( (n = n-1) > 0 )
					if ( val[n] == ',' || val[n] == ' ')
						val = val.Substring(0, n);
			}

			ViewState[ id ] = val;
		}


		/// <summary>
		/// Overriden. Returns string representation of the object.
		/// </summary>
		/// <returns>Returns string representation of the object.</returns>
		public override string ToString()
		{
			// Returns an empty string when no handler is set, and also when the resource text
			// cannot be found.
			string str = string.Empty;
			if ( HasData() )
			{
				try
				{
					str = SR.GetString( "ToString_HasData" );
				}
				catch ( System.Resources.MissingManifestResourceException )
				{
				}
			}
			return str;
		}

		/// <summary>
		/// Reset to default value
		/// </summary>
		public void Reset()
		{
			// Removes all handlers; the tracking state is unchanged.
			if ( this.viewState != null )
				this.viewState.Clear();
		}

		/// <summary>
		/// A bag can hold entries that are all empty strings; those do not count as data.
		/// </summary>
		internal bool HasData()
		{
			if ( ! IsDataPossible(this) )
				return false;

			return 	this.Initialize.Length > 0 ||
				this.InvalidValue.Length > 0 ||
				this.TextChanged.Length > 0 ||
				this.ValueChange.Length > 0 ||
				this.CustomButtonPress.Length > 0 ||
				this.KeyDown.Length > 0 ||
				this.Blur.Length > 0 ||
				this.Focus.Length > 0 ||
				this.KeyPress.Length > 0 ||
				this.Spin.Length > 0 ||
				this.MouseDown.Length > 0 ||
				this.MouseMove.Length > 0 ||
				this.MouseOut.Length > 0 ||
				this.MouseUp.Length > 0;
		}

		/// <summary>
		/// Copies data from source object to this ClientSideEvents.
		/// </summary>
		/// <param name="evts">Source object to copy</param>
		public void Copy( ClientSideEvents evts )
		{
			// When the source has no stored values, this object is left as it is, not cleared.
			// Each value passes through SetVal again.
			if ( ! IsDataPossible(evts) )
				return;

			this.Initialize = evts.Initialize;
			this.InvalidValue = evts.InvalidValue;
			this.TextChanged = evts.TextChanged;
			this.ValueChange = evts.ValueChange;
			this.CustomButtonPress = evts.CustomButtonPress;
			this.KeyPress = evts.KeyPress;
			this.KeyDown = evts.KeyDown;
			this.Blur = evts.Blur;
			this.Focus = evts.Focus;
			this.Spin = evts.Spin;
			this.MouseDown = evts.MouseDown;
			this.MouseMove = evts.MouseMove;
			this.MouseOut = evts.MouseOut;
			this.MouseUp = evts.MouseUp;
		}

		/// <summary>
		/// False for a null object, a bag never created, or an empty bag; the checks short-circuit
		/// in that order.
		/// </summary>
		internal static bool IsDataPossible(ClientSideEvents evts)
		{
			return evts != null && evts.viewState != null && evts.viewState.Count > 0;
		}

		#endregion

		#region Private Variables

		private StateBag viewState;
		private bool isTrackingViewState = false;

		/// <summary>
		/// Saved view state is read back by these keys, so each must stay unique and keep the same
		/// letter across requests.
		/// </summary>
		private const string InitializeID = "A";
		private const string CustomButtonPressID = "B";
		private const string CustomButtonClickID = "C";
		private const string BeforeValueChangeID = "D";
		private const string ValueChangeID = "E";
		private const string TextChangedID = "F";
		private const string KeyDownID = "G";
		private const string KeyPressID = "H";
		private const string BlurID = "K";
		private const string FocusID = "L";
		private const string SpinID = "M";
		private const string InvalidValueID = "O";
		private const string MouseDownID = "P";
		private const string MouseUpID = "R";
		private const string MouseMoveID = "S";
		private const string MouseOutID = "T";

		private const string ClientSideEventEditor = "Infragistics.WebUI.Design.ClientSideEventEditor, Infragistics.WebUI.Design.v6.1, Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";

		#endregion

		#region IStateManager Members

		internal StateBag ViewState
		{
			get
			{
				// The bag is created on first access. If tracking has already started, the new bag
				// begins tracking at once, so values set afterwards are marked as changed and
				// saved.
				if ( this.viewState == null )
				{
					// false makes key lookups case-sensitive, so the single-letter keys must match
					// exactly.
					this.viewState = new StateBag( false );
					if ( this.isTrackingViewState )
						( (IStateManager)this.viewState ).TrackViewState();
				}
				return this.viewState;
			}
		}

		bool IStateManager.IsTrackingViewState
		{
			get
			{
				return this.isTrackingViewState;
			}
		}

		/// <summary>
		/// Creates the bag if needed, so that saved values can load into an object that has not
		/// been touched yet.
		/// </summary>
		void IStateManager.LoadViewState( object savedState )
		{
			( (IStateManager)this.ViewState ).LoadViewState( savedState );
		}

		object IStateManager.SaveViewState()
		{
			// With no bag created, nothing is saved and null is returned.
			return this.viewState != null ? ( (IStateManager)this.viewState ).SaveViewState() : null;
		}

		void IStateManager.TrackViewState()
		{
			// Repeated calls are ignored; tracking, once turned on, is never turned off here.
			if ( this.isTrackingViewState )
				return;
			this.isTrackingViewState = true;

			if ( this.viewState != null )
				( (IStateManager)this.viewState ).TrackViewState();
		}

		#endregion
	}

	#endregion // ClientSideEvents

	#region DateFormatUIEditor

	[System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public class DateFormatUITypeEditor : System.Drawing.Design.UITypeEditor
	{
		/// <summary>
		/// Display names in the same order as formatValues. An entry added to one array must be
		/// added at the same index in the other.
		/// </summary>
		private static string[] formatNames = new string[]{
			"Short Date",
			"Long Date",
			"Long Date and Short Time",
			"Long Date and Long Time",
			"General Short Date and Short Time",
			"General Short Date and Long Time",
			"Short Time",
			"Long Time",
			"RFC 1123",
			"Sortable ISO 8601",
			"Universal Sortable",
			"Full Date and Time",
			"Month Day",
			"Year Month",
			"MM/dd/yyyy",
			"MM/dd/yyyy h:mm:ss tt",
			"MMM-dd-yyyy ddd",
			"H:mm:ss fff"
		};

		private static string[] formatValues = new string[]{
			"d",
			"D",
			"f",
			"F",
			"g",
			"G",
			"t",
			"T",
			"r",
			"s",
			"u",
			"U",
			"m",
			"y",
			"MM/dd/yyyy",
			"MM/dd/yyyy h:mm:ss tt",
			"MMM-dd-yyyy ddd",
			"H:mm:ss fff"
		};

		public override System.Object EditValue( System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider, System.Object value )
		{
			if ( context != null && context.Instance != null && provider != null )
			{
				this.service =
					( System.Windows.Forms.Design.IWindowsFormsEditorService )provider.GetService
					( typeof( System.Windows.Forms.Design.IWindowsFormsEditorService ) );

				if ( this.service != null )
				{
					System.Windows.Forms.ListBox listBox = new System.Windows.Forms.ListBox();
					listBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
					int i = -1;
					while ( ++i < formatNames.Length )
						listBox.Items.Add( GetLocalizedName(i) );

					// In .NET, "R", "M" and "Y" are equivalent to "r", "m" and "y". They are
					// lowered so that a value in either case selects its entry.
					if ( "R".Equals( value ) )
						value = "r";
					if ( "M".Equals( value ) )
						value = "m";
					if ( "Y".Equals( value ) )
						value = "y";


					// Finds the current value's index so it can be preselected. This relies on
					// formatNames and formatValues having the same length and order. A value not
					// in the list leaves nothing selected.
					i = formatValues.Length;
					while ( i-- > 0 )
					{
						if ( formatValues[i].Equals( value ) )
						{
							listBox.SelectedIndex = i;
							break;
						}
					}

					listBox.Click += new System.EventHandler(this.OnListClick );

					// Shrinks the list to its content height plus one pixel, so the drop-down
					// carries no empty space below the last item.
					if ( listBox.Height >= listBox.PreferredHeight )
						listBox.Height = listBox.PreferredHeight + 1;

					this.service.DropDownControl( listBox );

					// Only a click sets clicked. Closing the drop-down any other way, such as with
					// Escape or by clicking outside, returns the original value unchanged. The
					// flag is reset so that the next edit starts clear.
					if ( listBox.SelectedItem != null && this.clicked )
					{
						this.clicked = false;
						i = listBox.SelectedIndex;
						if ( i >= 0 )
							return formatValues[i];
					}
				}
			}
			return value;
		}

		/// <summary>
		/// Builds a resource key by removing spaces at indexes 2 through Length-3. For example,
		/// "Short Date" (length 10) loses the space at index 5 and becomes
		/// "LD_DateFormatEditor_ShortDate". If the key is missing or its value is empty, the
		/// English name is returned.
		/// </summary>
		private string GetLocalizedName( int id )
		{
			string name = formatNames[id];

			// Only the first 14 entries (indexes 0-13, the named standard formats) are localized;
			// the custom patterns after them are shown as they are.
			if ( id < 14 )
			{
				StringBuilder strBuilder = new StringBuilder( name );
				id = strBuilder.Length - 2;
				while ( id-- > 2 )
					if ( strBuilder[id] == ' ' )
						strBuilder.Remove(id, 1);
				strBuilder.Insert( 0, "LD_DateFormatEditor_");

				try
				{
					string str = SR.GetString( strBuilder.ToString() );
					if ( str != null && str.Length > 0 )
						return str;
				}
				catch ( System.Resources.MissingManifestResourceException )
				{
				}
			}
			return name;
		}


		public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle( System.ComponentModel.ITypeDescriptorContext context )
		{
			return System.Drawing.Design.UITypeEditorEditStyle.DropDown;
		}

		public override bool GetPaintValueSupported( System.ComponentModel.ITypeDescriptorContext context )
		{
			return false;
		}

		private bool clicked = false;

		/// <summary>
		/// Marks that the user picked an item and closes the drop-down, which makes DropDownControl
		/// return to EditValue.
		/// </summary>
		private void OnListClick( System.Object sender, System.EventArgs e )
		{
			this.clicked = true;
			if ( this.service != null )
				this.service.CloseDropDown();
		}

		private System.Windows.Forms.Design.IWindowsFormsEditorService service;
	}

	#endregion  // DateFormatUIEditor

	#region MaskUITypeEditor

	[System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public class MaskUITypeEditor : System.Drawing.Design.UITypeEditor
	{
		/// <summary>
		/// Built-in mask names, kept in the same order as maskValues and used when no mask file
		/// supplies entries.
		/// </summary>
		private static string[] maskNames = new string[]{
			"Telephone Number1",
			"Telephone Number2",
			"Social Security",
			"Zip Code",
			"State"
		};

		private static string[] maskValues = new string[]{
			"(###) ###-####",
			"(###) ###-#### Ext. 99999",
			"###-##-####",
			"#####",
			">LL"
		};

		public override System.Object EditValue( System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider, System.Object value )
		{
			if ( context != null && context.Instance != null && provider != null )
			{
				this.service =
					(System.Windows.Forms.Design.IWindowsFormsEditorService)provider.GetService
					( typeof( System.Windows.Forms.Design.IWindowsFormsEditorService ) );

				if (this.service != null)
				{
					System.Windows.Forms.ListBox listBox = new System.Windows.Forms.ListBox();
					listBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
					FillValues( listBox );

					int i = values.Length;
					while (i-- > 0)
					{
						if ( values[i].Equals( value ) )
						{
							listBox.SelectedIndex = i;
							break;
						}
					}

					listBox.Click += new System.EventHandler( this.OnListClick );

					if ( listBox.Height >= listBox.PreferredHeight )
						listBox.Height = listBox.PreferredHeight + 1;

					this.service.DropDownControl( listBox );

					if ( listBox.SelectedItem != null && this.clicked )
					{
						this.clicked = false;
						i = listBox.SelectedIndex;
						if ( i >= 0 )
							return values[i];
					}

				}
			}
			return value;
		}


		private void FillValues( System.Windows.Forms.ListBox listBox )
		{
			// The key's default value is joined directly to the file name, so it must end with a
			// path separator for the XML file to be found. If the key is absent, the built-in
			// masks are used.
			Microsoft.Win32.RegistryKey key =
				Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("Infragistics.UltraWebDataInput.NET\\Version1\\InstallDir");

			int i = 0;
			System.Xml.XmlTextReader reader = null;

			if ( key != null )
			{
				string filePath = (string)key.GetValue( null ) + "FormatMasks.xml";
				key.Close();
				try
				{
					reader = new System.Xml.XmlTextReader( filePath );
					// With no resolver, the reader does not fetch external DTDs or entities named
					// in the file.
					reader.XmlResolver = null;
				}
				catch(System.IO.FileNotFoundException)
				{
				}
			}

			if ( reader != null )
			{
				System.Collections.ArrayList arr = null;
				do
				{
					// A missing file can surface on the first Read rather than when the reader is
					// constructed, so it is caught here as well and ends the scan.
					try
					{
						if ( ! reader.Read() )
							break;
					}
					catch(System.IO.FileNotFoundException)
					{
						break;
					}

					// Any element with a non-empty Name and Value becomes one entry. List items
					// and arr are added together so that their indexes stay aligned; elements
					// missing either attribute are skipped.
					if ( reader.NodeType == System.Xml.XmlNodeType.Element )
					{
						if ( arr == null )
							arr = new System.Collections.ArrayList();

						string name = reader.GetAttribute("Name");
						string val = reader.GetAttribute("Value");

						if ( name != null && name.Length > 0 )
						{
							if ( val != null && val.Length > 0 )
							{
								listBox.Items.Add( name );
								arr.Add( val );
								++i;
							}
						}
					}
				} while ( true );
				reader.Close();

				// If the file gave no entries, nothing was added to the list, so the built-in
				// masks below fill it instead.
				if ( i > 0 )
				{
					this.values = arr.ToArray();
					return;
				}
			}


			i = maskNames.Length;
			int n = -1;
			// values is filled index by index alongside the list items, because EditValue maps
			// SelectedIndex straight into values.
			this.values = new string[i];
			while ( ++n < i )
			{
				listBox.Items.Add( GetLocalizedName( n, true ) );
				this.values[n] = GetLocalizedName( n, false );
			}
		}


		/// <summary>
		/// Builds the key the same way as the date editor, then adds "_Name" or "_Value". For
		/// example, "Zip Code" gives "LD_MaskPropertyEditor_ZipCode_Name". A missing or empty
		/// resource falls back to the built-in name or mask at the same index.
		/// </summary>
		private string GetLocalizedName( int id, bool isName )
		{
			string str = maskNames[id];
			System.Text.StringBuilder strBuilder = new System.Text.StringBuilder( str );

			int n = strBuilder.Length - 2;
			while ( n-- > 2 )
				if ( strBuilder[n] == ' ' )
					strBuilder.Remove(n, 1);

			strBuilder.Append( isName ? "_Name" : "_Value" );
			strBuilder.Insert( 0, "LD_MaskPropertyEditor_" );

			try
			{
				string lstr = SR.GetString( strBuilder.ToString() );
				if ( lstr != null && lstr.Length > 0 )
					return lstr;
			}
			catch ( System.Resources.MissingManifestResourceException )
			{
			}
			return isName ? str : maskValues[id];
		}


		public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle( System.ComponentModel.ITypeDescriptorContext context )
		{
			return System.Drawing.Design.UITypeEditorEditStyle.DropDown;
		}

		public override bool GetPaintValueSupported( System.ComponentModel.ITypeDescriptorContext context )
		{
			return false;
		}

		private bool clicked = false;
		private System.Windows.Forms.Design.IWindowsFormsEditorService service;
		private Object[] values;

		private void OnListClick(object sender, System.EventArgs e)
		{
			this.clicked = true;
			if ( this.service != null )
				this.service.CloseDropDown();
		}
	}
	#endregion  // MaskUITypeEditor
}
