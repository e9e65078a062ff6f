namespace Infragistics.WebUI.WebDataInput { 
    using System;
    using System.ComponentModel;
    using System.Web.UI;
    using System.Web.UI.WebControls; 
    using Infragistics.WebUI.Shared;
    using Infragistics.Shared;
    using System.Globalization;
    using System.Drawing.Design;
    using System.Text;
    using System.Collections.Specialized;
    using Infragistics.WebUI.WebControls;
    using Infragistics.WebUI.Util.Serialization;
    using System.Xml;
    using System.IO;
    using System.Reflection;
    using Style = Infragistics.WebUI.Shared.Style;

	/// <summary>
	/// Control for creating advanced text input field.
	/// </summary>
	[
	Infragistics.WebUI.Shared.UltraLicense( "WebDataInput.WebTextEdit" )
	,LicenseProvider( typeof( UltraLicenseProvider ) )
	,DefaultProperty("Text")
	,DefaultEvent("ValueChange")
	,ValidationProperty("Text")
	,Designer("Infragistics.WebUI.WebDataInput.Design.WebTextEditDesigner, Infragistics.WebUI.WebDataInput.v6.1.Design, Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb")
	,Infragistics.WebUI.Design.IntellisenseTargetNamespace("http://schemas.example/ASPNET/WebControls/WebDataInput")
	,ToolboxData("<{0}:WebTextEdit runat=server></{0}:WebTextEdit>")
	]
	public class WebTextEdit : WebControl, IPostBackDataHandler, IPostBackEventHandler, IProvidesEmbeddableEditor, Infragistics.WebUI.Design.IGetClientSideEvents, IUltraLicensedComponent, ISupportPresetSerialization

	{
		#region PresetSerialization

		#region Constants

		/// <summary>
		/// Removes the styles that are the same 
		/// if the xmlpresets file is created by the user
		/// </summary>
		private XmlDocument filterDoc = null;

		#endregion

		// interface implementation
		XmlDocument ISupportPresetSerialization.FilterDocument
		{
			get
			{
				// Cached after the first successful load. A missing resource returns null, and a
				// failed load leaves the cache empty so the next call tries again.
				if ( this.filterDoc != null )
					return this.filterDoc;

				XmlDocument	xmlDoc	= null;
                Stream xmlStream                    = null;
				XmlTextReader reader	= null;
				
                try
				{
					xmlStream = typeof(WebTextEdit).Assembly.GetManifestResourceStream(
                            "Infragistics.WebUI.WebDataInput.WebTextEditPresetMask.xml");
					
					// A missing embedded resource is not an error; callers get null.
					if ( xmlStream == null )
						return null;

					reader = new XmlTextReader( xmlStream );
							
					if ( reader != null )
					{
						xmlDoc = new XmlDocument(); 
						xmlDoc.Load( reader );
					}
					
					this.filterDoc = xmlDoc;
				}
				catch ( System.Exception )
				{
				}
				finally
				{
					// Reader and stream are both closed whatever the outcome.
					if ( reader != null )
						reader.Close();
					reader = null;

					if ( xmlStream != null )
						xmlStream.Close();
					xmlStream = null;
				}

				return this.filterDoc;
			}
		} //ISupportPresetSerialization.FilterDocument

		/// <summary>
		/// Save the Preset for this instance, at the specified path.
		/// </summary>
		/// <param name="filePath">The path to save the preset to</param>
		/// <param name="name">Name of the preset</param>
		/// <param name="desc">Discription of the preset</param>
		/// <param name="presetType">PresetType. CSS, Style or Bin </param>
		public void SavePreset( string filePath,
			string name, string desc, PresetType presetType )
		{
			Serializer.SavePreset( this, filePath, name, desc, presetType );
		}

		/// <summary>
		/// Save the Preset for this instance.
		/// </summary>
		/// <param name="xtw">TextWriter</param>
		/// <param name="name">Name of the preset</param>
		/// <param name="desc">Discription of the preset</param>
		/// <param name="presetType">PresetType. CSS, Style or Bin </param>
		public void SavePreset( TextWriter xtw,
			string name, string desc, PresetType presetType )
		{
			Serializer.SavePreset( this, xtw, name, desc, presetType );
		}//SavePreset

		/// <summary>
		/// Save the Preset for this instance.
		/// </summary>
		/// <param name="stream">file's stream</param>
		/// <param name="name">Name of the preset</param>
		/// <param name="desc">Discription of the preset</param>
		/// <param name="presetType">PresetType. CSS, Style or Bin </param>
		
		public void SavePreset( Stream stream, 
			string name, string desc, PresetType presetType )
		{
			Serializer.SavePreset( this, stream, name, desc, presetType );
		}//SavePreset


		/// <summary>
		/// Load a preset for this instance, from the specified file path.
		/// </summary>
		/// <param name="filePath">The file path to load the preset from.</param>
		/// <param name="reset">True if this instance should be reset before loading the preset</param>
		public void LoadPreset( string filePath, bool reset )
		{
			Serializer.LoadPreset( this, filePath, reset );
		}

		/// <summary>
		/// Load a preset for this instance, from a Stream.
		/// </summary>
		/// <param name="xtw">the Stream to read from</param>
		/// <param name="reset">True if this instance should be reset before loading the preset</param>
		public void LoadPreset( Stream xtw, bool reset )
		{
			Serializer.LoadPreset( this, xtw, reset );
		}

		/// <summary>
		/// Load a preset for this instance, from a TextReader.
		/// </summary>
		/// <param name="xtw">The TextWriter to read from</param>
		/// <param name="reset">True if this instance should be reset before loading the preset</param>
		public void LoadPreset( TextReader xtw, bool reset )
		{
			Serializer.LoadPreset( this, xtw, reset );
		}


		#endregion // Preset Serialization

		#region Events
		/// <summary>
		/// Event raised on client-side when value is changed by user.
		/// </summary>
		[LocalizedCategory("LC_Action")]
		[LocalizedDescription("LD_TextEdit_ValueChange")]
		public event ValueChangeHandler ValueChange
		{
			add	{ 
				valueChange += value; 
			}
			remove { valueChange -= value; }
		}

		/// <summary>
		/// Event raised on client by custom button clicking.
		/// </summary>
		[LocalizedCategory("LC_Action")]
		[LocalizedDescription("LD_TextEdit_CustomButtonPress")]
		public event CustomButtonPressHandler CustomButtonPress
		{
			add	{ 
				custButtonPress += value; 
			}
			remove { custButtonPress -= value; }
		}

		/// <summary>
		/// Event raised by pressing enter key.
		/// </summary>
		[LocalizedCategory("LC_Action")]
		[LocalizedDescription("LD_TextEdit_EnterKeyPress")]
		public event EnterKeyPressHandler EnterKeyPress
		{
			add	{ 
				enterKeyPress += value; 
			}
			remove { enterKeyPress -= value; }
		}

		#endregion

		#region Private fields
		/// <summary>
		/// View-state keys. They must stay distinct and unchanged, or saved state loads into the
		/// wrong property.
		/// </summary>
		internal const string BrowserTargetID      = "A";
		internal const string JavaScriptID         = "B";
		internal const string JavaScriptCommonID   = "C";
		internal const string ImageDirectoryID     = "D";
		internal const string TextID               = "E";
		internal const string DataModeID           = "F";
		internal const string ReadOnlyID           = "G";
		internal const string UseBrowserDefaultsID = "I";
		internal const string NullableID           = "J";
		internal const string NullTextID           = "K";
		internal const string PadCharID            = "L";
		internal const string PromptCharID         = "M";
		internal const string HorizontalAlignID    = "N";
		internal const string EmptyPositionCharID  = "O";
		internal const string InputMaskID          = "P";
		internal const string MinValueID           = "R";
		internal const string MaxValueID           = "S";
		internal const string FormatID             = "T";
		internal const string HideEnterKeyID       = "Q";
		internal const string DisplayFormatID      = "U";
		internal const string MaxLengthID          = "X";
		internal const string AutoPostBackID       = "Y";
		internal const string SelectionOnFocusID   = "Z";
		internal const string AllowAltPlusDigitsID = "W";
		internal const string CellSpacingID        = "V";
		internal const string Section508CompliantID = "AA";
		internal const string PasswordModeID       = "BB";
		internal const string SpinWrapID           = "CC";
		internal const string DefImageDirectory    = "/ig_common/images/";
		internal const string DefJavaScript        = "/ig_common/20061/scripts/ig_edit.js";
		internal const string DefJavaScriptCommon  = "/ig_common/20061/scripts/ig_shared.js";
		internal const string DefJavaScriptFile    = "ig_edit.js";

		internal    StylePreset   stylePreset  = StylePreset.NoChange;
		private UltraLicense    license;

		/// <summary>
		/// 0 means not yet known, 1 means design time, -1 or -2 means run time. IsDesign reads only
		/// the sign. Client doubles the value once it fills client data, so at run time -1 becomes
		/// -2 and no further fills happen. A value of 0 stays 0 and can fill again.
		/// </summary>
		private int designModeFlag              = 0; // design-time and completed yet ...
		internal int editType					= 0;
		internal bool isBadBrowser				= false;
		private ClientSideEvents clientSideEvents;
		private Padding			padding;
		private BorderDetails   borderDetails;
		private ButtonsAppearance buttonsAppearance;
		private SpinButtons		spinButtons;
		internal RendererBase	renderer;
		internal string			htmlID;

		private ClientMachine client;


		#endregion

		#region Events

		private ValueChangeHandler		valueChange;
		private CustomButtonPressHandler custButtonPress;
		private EnterKeyPressHandler	enterKeyPress;

		#endregion

		/// <summary>
		/// Constructor. Initializes the object.
		/// </summary>
		public WebTextEdit():base() 
		{
			this.license = LicenseManager.Validate( GetType(), this ) as UltraLicense;
		}

		#region Properties

		#region Nested types filling

		/// <summary>
		/// Return object with options of padding around control.
		/// </summary>
		[LocalizedDescription("LD_TextEdit_Padding")]
		[LocalizedCategory("LC_Appearance")]
		[PersistenceMode( PersistenceMode.InnerProperty )]
		public Padding Padding
		{
			get
			{
				if ( this.padding == null )
				{
					this.padding = new Padding();
					// An object created after tracking has started must track at once, or its
					// later changes are missing from SaveViewState.
					if (IsTrackingViewState) ((IStateManager)this.padding).TrackViewState();
				}
				
				return this.padding;
			}
		}

		/// <summary>
		/// Determines whether the Padding property should persist its value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		protected bool ShouldSerializePadding() 
		{
			return this.padding != null && !this.padding.IsEmpty();
		}
		
		/// <summary>
		/// Removes any local property settings for the Padding property.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void ResetPadding()
		{
			if ( this.padding != null ) 
			{
				this.padding.Reset(); this.UpdateDesigner("Padding");
			}
		}

        /// <summary>
		/// Return object with options of BorderDetails
		/// </summary>
		[LocalizedDescription("LD_TextEdit_BorderDetails")]
		[LocalizedCategory("LC_Appearance")]
		[PersistenceMode( PersistenceMode.InnerProperty )]
		public BorderDetails BorderDetails
		{
			get
			{
				if ( this.borderDetails == null )
				{
					this.borderDetails = new BorderDetails();
					// Same reason as Padding: late creation still has to track changes.
					if (IsTrackingViewState) ((IStateManager)this.borderDetails).TrackViewState();
				}
				
				return this.borderDetails;
			}
		}

		/// <summary>
		/// Determines whether the BorderDetails property should persist its value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		protected bool ShouldSerializeBorderDetails() 
		{
            return this.borderDetails != null && !this.borderDetails.IsEmpty();
		}
		
		/// <summary>
		/// Removes any local property settings for the BorderDetails property.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void ResetBorderDetails()
		{
			if ( this.borderDetails != null ) 
			{
				this.borderDetails.Reset(); this.UpdateDesigner("BorderDetails");
			}
		}

		internal void CopyToStyle(Style style) 
		{
			// Reset first so nothing from a previous copy survives. Border and padding are layered
			// over the control style only when set.
			style.Reset();
			style.CopyFrom(ControlStyle);
			if (this.borderDetails != null) 
				style.BorderDetails.CopyFrom(this.borderDetails);
			if (this.padding != null) 
				style.Padding.Copy(this.padding);
		}

		#endregion

		#region Behavior

		/// <summary>
		/// Gets or sets the client control's autoPostBack behavior
		/// </summary>
		[DefaultValue(false)]
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_TextEdit_AutoPostBack")]
		public bool AutoPostBack
		{
			get
			{
				object val = this.ViewState[AutoPostBackID];
				return val is bool? (bool) val: false;
			}
			set
			{
				this.ViewState[AutoPostBackID] = value;	
			}
		}

		/// <summary>
		/// Identifies whether the text in an editor may be changed.
		/// </summary>
		[DefaultValue( false )]
		[LocalizedDescription("LD_TextEdit_ReadOnly")]
		[LocalizedCategory("LC_Behavior")]
		public bool ReadOnly
		{
			get
			{
				object val = this.ViewState[ReadOnlyID];
				return val is bool? (bool) val: false;
			}
			set
			{
				this.ViewState[ReadOnlyID] = value;	
			}
		}
		/// <summary>
		/// Indicates whether a client-side control should render its UI to use browser defined attributes.
		/// </summary>
		[DefaultValue(true)]
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_TextEdit_UseBrowserDefaults")]
		public bool UseBrowserDefaults
		{
			get
			{
				object val = this.ViewState[UseBrowserDefaultsID];
				return val is bool? (bool) val: true;
			}
			set
			{
				this.ViewState[UseBrowserDefaultsID] = value;	
			}
		}

		/// <summary>
		/// Indicates that the control should allow input of characters with ascii values larger than 128
		/// </summary>
		[DefaultValue(true)]
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_TextEdit_AllowAltPlusDigits")]
		public virtual bool AllowAltPlusDigits
		{
			get
			{
				object val = this.ViewState[AllowAltPlusDigitsID];
				return val is bool? (bool) val: true;
			}
			set
			{
				this.ViewState[AllowAltPlusDigitsID] = value;	
			}
		}
				
		/// <summary>
		/// Indicates whether hit of Enter key disabled.
		/// </summary>
		[DefaultValue(false)]
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_TextEdit_HideEnterKey")]
		public bool HideEnterKey
		{
			get
			{
				object val = this.ViewState[HideEnterKeyID];
				return val is bool? (bool) val: false;
			}
			set
			{
				this.ViewState[HideEnterKeyID] = value;	
			}
		}
				
		/// <summary>
		/// Sets the number of characters that can be entered into the WebTextEdit. 
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(0)]
		[LocalizedDescription("LD_TextEdit_MaxLength")]
		public virtual int MaxLength
		{
			get
			{
				object val = this.ViewState[MaxLengthID];
				return val is int? (int) val: 0;
			}
			set
			{
				this.ViewState[MaxLengthID] = value;	
			}
		}

		/// <summary>
		/// Determines whether to replace input by symbols '*'.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue( false )]
		[LocalizedDescription("LD_TextEdit_PasswordMode")]
		public virtual bool PasswordMode
		{
			get
			{
				object val = this.ViewState[PasswordModeID];
				return val is bool? (bool) val: false;
			}
			set
			{
				this.ViewState[PasswordModeID] = value;	
			}
		}
		
		/// <summary> 
		/// Value of the editor.
		/// </summary>
		[LocalizedCategory("LC_Data")]
		[LocalizedDescription("LD_TextEdit_Value")]
		[TypeConverter(typeof(StringConverter))]
		[Bindable(true)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden)]
		public virtual object Value
		{
			get
			{
				return this.Text;
			}
			set
			{
				// Null becomes ""; other values are stored through ToString.
				this.Text = value == null? "": value.ToString();
				UpdateDesigner("Text");
			}
		}

		/// <summary> 
		/// Value of the editor as text.
		/// </summary>
		[LocalizedCategory("LC_Data")]
		[LocalizedDescription("LD_TextEdit_Text")]
		public virtual string Text
		{
			get
			{
				return this.PersistantText;
			}
			set
			{
				this.PersistantText = value;
			}
		}


		/// <summary> 
		/// Determines whether the Text property should persist its value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		protected virtual bool ShouldSerializeText()
		{
			return this.Text.Length > 0;
		}
		
		/// <summary>
		/// Reset the text to an empty string
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public virtual void ResetText()
		{
			this.Text = string.Empty;
			this.UpdateDesigner("Text");
		}

		/// <summary> 
		/// Value of the editor.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		[Browsable( false )]
		protected virtual string PersistantText
		{
			get
			{
				string val = this.ViewState[ TextID ] as string;
				return val != null? val: string.Empty;
			}
			set
			{
				// Null is stored as "", so Text never returns null.
				if ( value == null ) value = "";
				else if ( editType >=4 && editType <= 6 ) value = value.ToUpper(CultureInfo.InvariantCulture);
				if ( value != null ) this.ViewState[TextID] = value; 
				UpdateDesigner0();
			}
		}

		/// <summary>
		/// Determines whether to allow empty (or null) value for the editor.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_TextEdit_Nullable")]
		[DefaultValue( true )]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public virtual bool Nullable
		{
			get
			{
				object val = this.ViewState[NullableID];
				return val is bool? (bool) val: true;
			}
			set
			{
				this.ViewState[NullableID] = value;	
			}
		}

		/// <summary>
		/// Determines whether to wrap value on spin button click.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue( false )]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[LocalizedDescription("LD_TextEdit_SpinWrap")]
		public virtual bool SpinWrap
		{
			get
			{
				object val = this.ViewState[SpinWrapID];
				return val is bool? (bool) val: false;
			}
			set
			{
				this.ViewState[SpinWrapID] = value;	
			}
		}

		/// <summary>
		/// Gets or sets the text horizontal alignment. It's valid for the NONE buttons appearance behavior
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue( HorizontalAlign.NotSet )]
		[LocalizedDescription("LD_TextEdit_HorizontalAlign")]
		public virtual HorizontalAlign HorizontalAlign
		{
			get
			{
				object val = this.ViewState[HorizontalAlignID];
				return val is HorizontalAlign? (HorizontalAlign) val: HorizontalAlign.NotSet;
			}
			set
			{
				this.ViewState[HorizontalAlignID] = value;	
			}
		}

		/// <summary>
		/// Gets or sets the text selection when the control receives the focus
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue( SelectionOnFocus.CaretToEnd )]
		[LocalizedDescription("LD_TextEdit_SelectionOnFocus")]
		public virtual SelectionOnFocus SelectionOnFocus
		{
			get
			{
				object val = this.ViewState[SelectionOnFocusID];
				return val is SelectionOnFocus? (SelectionOnFocus) val: SelectionOnFocus.CaretToEnd;
			}
			set
			{
				this.ViewState[SelectionOnFocusID] = value;	
			}
		}

		/// <summary>
		/// Gets or sets the cell spacing on the client
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(0)]
		[LocalizedDescription("LD_TextEdit_CellSpacing")]
		public int CellSpacing
		{
			get
			{
				object val = this.ViewState[CellSpacingID];
				return val is int? (int) val: 0;
			}
			set
			{
				this.ViewState[CellSpacingID] = value;	
			}
		}

		/// <summary>
		/// Registration functions for sctipting client-side events
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[LocalizedDescription("LD_TextEdit_ClientSideEvents")]
		public ClientSideEvents ClientSideEvents
		{
            get
            {
                if (this.clientSideEvents == null) 
                    this.clientSideEvents = new ClientSideEvents(this.IsTrackingViewState);
                return this.clientSideEvents;
            }
		}

		/// <summary>
		/// Gets a value indicating whether the ClientSideEvents property should be persisted.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeClientSideEvents()
		{
			return this.clientSideEvents != null && this.clientSideEvents.HasData();
		}

		/// <summary>
		/// Resets the ClientSideEvents property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetClientSideEvents()
		{
            if (this.clientSideEvents != null) 
            {
                this.clientSideEvents.Reset();
                Infragistics.WebUI.Shared.Style.UpdateDesigner(this, "ClientSideEvents");
            }
		}

		/// <summary>
		/// Parameters of appearance of custom buttons. Valid only for the NONE behavior.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_TextEdit_ButtonsAppearance")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public ButtonsAppearance ButtonsAppearance
		{
			get
			{
                if (this.buttonsAppearance == null) 
                    this.buttonsAppearance = new ButtonsAppearance(this, IsTrackingViewState);
                return this.buttonsAppearance;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the ButtonsAppearance property should be persisted.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeButtonsAppearance()
		{
			return this.buttonsAppearance != null && buttonsAppearance.HasData();
		}

		/// <summary>
		/// Resets the ButtonsAppearance property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetButtonsAppearance()
		{
			if (this.buttonsAppearance != null) 
            {
                this.buttonsAppearance.Reset();
                Infragistics.WebUI.Shared.Style.UpdateDesigner(this, "ButtonsAppearance");
            }
		}

		/// <summary>
		/// Contains style parameters and images of the smart spin buttons. Valid only for the SPIN buttons behavior.  
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_TextEdit_SpinButtons")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public virtual SpinButtons SpinButtons
		{
			get
			{
                if (this.spinButtons == null) 
                    this.spinButtons = new SpinButtons(this, IsTrackingViewState);
                return this.spinButtons;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the SpinButtons property should be persisted.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeSpinButtons()
		{
			return this.spinButtons != null && spinButtons.HasData();
		}

		/// <summary>
		/// Resets the SpinButtons property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetSpinButtons()
		{
			if (this.spinButtons != null) 
            {
                this.spinButtons.Reset();
                Infragistics.WebUI.Shared.Style.UpdateDesigner(this, "SpinButtons");
            }
		}

		#endregion

		#region Appearance
		/// <summary>
		/// Click here to apply preset.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_TextEdit_StylePreset")]
		[DefaultValue(StylePreset.NoChange)]
		public StylePreset StylePreset 
		{
			get { return this.stylePreset; }
			set 
			{
				StylePresetFromCode.Preset( this, this.stylePreset = value, true );
			}
		}

		#endregion

		#region Design

		/// <summary> 
		/// Shows the about dialog box.
		/// </summary>
		[
		LocalizedDescription("LD_TextEdit_About")
		,LocalizedCategory("LC_Design")
		,ParenthesizePropertyName( true )
		,DesignOnly( true )
		,EditorBrowsable( EditorBrowsableState.Never )
		,DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		,Editor("Infragistics.WebUI.Shared.AboutDialogEditor, Infragistics.WebUI.Design.v6.1, Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof( UITypeEditor ) )
		]
		public object About { get { return null;	} }

		UltraLicense IUltraLicensedComponent.License { get { return this.license; } }
		#endregion

		/// <summary>
		/// Determines the client browser to use
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_TextEdit_BrowserTarget")]
		[DefaultValue( BrowserTarget.Auto )]
		public BrowserTarget BrowserTarget
		{
			get
			{
				object val = this.ViewState[BrowserTargetID];
				// Any non-null stored value is cast, so the slot must hold a BrowserTarget.
				return val != null? (BrowserTarget) val: BrowserTarget.Auto;
			}
			set
			{
				this.ViewState[BrowserTargetID] = value;	
				// Drops the cached renderer so GetRenderer picks the matching up-level or
				// down-level one.
				renderer = null;
			}
		}

		/// <summary>
		/// Gets or sets the JavaScript file used to render the client control
		/// </summary>
		[LocalizedCategory("LC_JavaScriptFiles")]
		[LocalizedDescription("LD_TextEdit_JavaScriptFileName")]
		[DefaultValue( DefJavaScript )]
		public string JavaScriptFileName
		{
			get
			{
				object val = this.ViewState[JavaScriptID];
				// Stored names are trimmed on read; an unset value gives the default path.
				return val is string? ((string)val).Trim(): DefJavaScript;
			}
			set
			{
				this.ViewState[JavaScriptID] = value;	
			}
		}
		/// <summary>
		/// Gets or sets the JavaScript file containing common startup routines used to instantiate client controls
		/// </summary>
		[LocalizedCategory("LC_JavaScriptFiles")]
		[LocalizedDescription("LD_TextEdit_JavaScriptFileNameCommon")]
		[DefaultValue( DefJavaScriptCommon )]
		public string JavaScriptFileNameCommon
		{
			get
			{
				object val = this.ViewState[JavaScriptCommonID];
				return val is string? ((string)val).Trim(): DefJavaScriptCommon;
			}
			set
			{
				this.ViewState[JavaScriptCommonID] = value;	
			}
		}
		/// <summary>
		/// Gets or sets the image directory relative to the page used to render the UI
		/// </summary>
		[LocalizedCategory("LC_Images")]
		[LocalizedDescription("LD_TextEdit_ImageDirectory")]
		[DefaultValue( DefImageDirectory )]
		public string ImageDirectory
		{
			get
			{
				object val = this.ViewState[ImageDirectoryID];
				return val is string? ((string)val).Trim(): DefImageDirectory;
			}
			set
			{
				this.ViewState[ImageDirectoryID] = value;	
			}
		}

		/// <summary>
		/// If the control should render accessible markup
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(false)]
		[LocalizedDescription("LD_TextEdit_Section508Compliant")]
		public bool Section508Compliant
		{
			get
			{
				object val = this.ViewState[Section508CompliantID];
				return val is bool? (bool) val: false;
			}
			set
			{
				this.ViewState[Section508CompliantID] = value;	
			}
		}


		#endregion

		#region Methods

		/// <summary>
		/// designer updates
		/// </summary>
		internal void UpdateDesigner(string propName)
		{
			Infragistics.WebUI.Shared.Style.UpdateDesigner(this, propName);
		}
	
		/// <summary>
		/// Creates Style object.
		/// </summary>
		private Style CreateStyle(string propName)
		{
			Style style = new Style(this.IsTrackingViewState);
			style.SetDesignerOwner(this, propName);
			return style;
		}

		/// <summary>
		/// updates the designer
		/// </summary>
		protected virtual void UpdateDesigner0()	{ UpdateDesigner("Text"); UpdateDesigner("Value"); }
		#region IProvidesEmbeddableEditor members

		string IProvidesEmbeddableEditor.EditorID { get { return this.ID; } }

		string IProvidesEmbeddableEditor.EditorClientID
		{ 
			get 
			{ 
				InitID();
				// Uplevel pages address the editor object; downlevel pages address the plain
				// element.
				return IsRenderUp()? editorID: htmlID;
			} 
		} // ClientID


		/// <summary>
		/// determines if this can be used to render and edit the specified type
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public virtual bool CanEditType(Type type)
		{
			// Only the exact string type is accepted; null gives false.
			return type != null && type.Equals(typeof(string));
		}

		/// <summary>
		/// returns true if the editor can be used to render
		/// a read only version of the value
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public virtual bool CanRenderType(Type type)
		{
			return this.CanEditType(type);
		}

		/// <summary>
		/// renders a value as either plain text or html
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public virtual string RenderValue(object value)
		{
			// Null renders as an empty string.
			return value != null ? value.ToString(): string.Empty;
		}
		#endregion

		#region IGetClientSideEvents Members

		object Infragistics.WebUI.Design.IGetClientSideEvents.GetClientSideEvents()
		{
			return this.ClientSideEvents;
		}

		string Infragistics.WebUI.Design.IGetClientSideEvents.GetClientSideControlName()
		{
			return this.ID;
		}

		#endregion

		/// <summary>
		/// Appends the quoted client text of the editor.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public virtual void RenderProps(StringBuilder str)
		{
			// The text is emitted as a double-quoted JavaScript literal, escaped by
			// ToClientString.
			str.Append('"').Append(ToClientString(Text)).Append('"');
		}

		/// <summary>
		/// loads the state
		/// </summary>
		protected override void LoadViewState(object savedState)
		{
			// Nothing to do if there's no state to load.
			if (savedState==null) return;
	
			// Object type is Pair or Object[2] where
			// optional array is inside the Pair/Object[2].
			object[] state=null;
	
			// Reverses the Pair forms built by SaveViewState. Only a 6-item array carries the
			// base's Second, in slot 5; any shorter array was put there by this control, so the
			// base must see null.
			if (savedState is Pair) 
			{
				object base2 = ((Pair) savedState).Second;
				
				if (base2 != null && base2 is object[]) 
				{
					state=(object[])base2;

					if (state.Length == 6) 
					{
						base2 = state[5];
						// Slot 5 is cleared so the sub-object loop, which reads only slots 0-4,
						// never touches the base state.
						state[5] = null;
					}
					else 
						base2=null;
				
					((Pair) savedState).Second=base2;
				}
				
				// Base is skipped when nothing of its own was saved, i.e. First and the recovered
				// Second are both null.
				if (((Pair) savedState).First!=null || base2 != null)
					base.LoadViewState(savedState);
			}
			else if (savedState is object[]) 
			{
				object[] os=(object[])savedState;
				if (os.Length==2) 
				{
					if (os[1] is object[])
						state=(object[])os[1];
					base.LoadViewState(os[0]);
				}
			}
		 
			// If there's no optional array, there's no state to load.
			if (state==null) return;

			// Slots are read in the same order SaveViewState wrote them. The Length checks let a
			// trimmed array end early; later sub-objects then keep their current state.
			object val;
			int num = 0;
			
			// 0. BorderDetails
            if (state.Length > num) if ((val = state[num]) != null) 
                ((IStateManager)this.BorderDetails).LoadViewState(val);
			num++;
			
			// 1. ButtonsAppearance
			if (state.Length > num) if ((val = state[num]) != null) 
				((IStateManager)this.ButtonsAppearance).LoadViewState(val);
			num++;

			// 2. SpinButtons
			if (state.Length > num) if ((val = state[num]) != null) 
				((IStateManager)this.SpinButtons).LoadViewState(val);
			num++;

			// 3. ClientSideEvents
			if (state.Length > num) if ((val = state[num]) != null) 
				((IStateManager)this.ClientSideEvents).LoadViewState(val);
			num++;

			// 4. Padding
			if (state.Length > num) if ((val = state[num]) != null) 
				((IStateManager)Padding).LoadViewState(val);
			num++;
		}
		
		/// <summary>
		/// saves the state
		/// </summary>
		protected override object SaveViewState()
		{		
			// Layout shared with LoadViewState. Slots 0-4 hold the sub-object states in this
			// order: BorderDetails, ButtonsAppearance, SpinButtons, ClientSideEvents, Padding.
			// Slot 5 is only filled when the base state is a Pair whose Second is in use. A full
			// 6-slot array is what tells LoadViewState that the base Second was moved into slot 5.
			object[] optArray=null;

			object[] array=new Object[6];
			int nArray=0;

			array[nArray++] = this.borderDetails == null? null: ((IStateManager)this.borderDetails).SaveViewState();
			array[nArray++] = this.buttonsAppearance == null? null: ((IStateManager)this.buttonsAppearance).SaveViewState();
			array[nArray++] = this.spinButtons == null? null: ((IStateManager)this.spinButtons).SaveViewState();
			array[nArray++] = this.clientSideEvents == null? null: ((IStateManager)this.clientSideEvents).SaveViewState();
			array[nArray++] = this.padding == null? null: ((IStateManager)this.padding).SaveViewState();
			
			// Walks back from slot 4 to the last non-null sub-state. If all five are null, nArray
			// ends at -1 and no optional array is built.
			while (nArray-->0)
				if (array[nArray]!=null)
					break;
			if (nArray >= 0)
			{
				// Trims trailing nulls. If only Padding (slot 4) has state, the array has 5 items;
				// if only BorderDetails has state, it has 1. It can never reach 6, so it cannot be
				// mistaken for the embedded form.
				optArray=new Object[(uint)(nArray= unchecked (nArray+1))];
				while (nArray-->0)
					optArray[nArray]=array[nArray];
			}

			object state=base.SaveViewState();

			if (state==null) 
			{
				if (optArray == null)
					return null;
				
				return new Pair(null, optArray);
			}
			else if (state is Pair)
			{
				// The base's own Second is parked in slot 5 of the untrimmed 6-slot array. The
				// 6-slot array then takes the base's place, and LoadViewState restores it before
				// calling base.
				if (((Pair)state).Second != null)
				{
					array[5] = ((Pair)state).Second;
					
					((Pair)state).Second=array;
				}
				else
					((Pair)state).Second=optArray;
				
				return state;
			}

			// Plain base state is wrapped as object[2] { baseState, optionalArray }. LoadViewState
			// takes this branch only when the length is exactly 2.
			object[] objArray = new Object[2];
			objArray[0]=state;
			objArray[1]=optArray;

			return objArray;
		}
		
		/// <summary>
		/// tracks changes
		/// </summary>
		protected override void TrackViewState()
		{
			// Only sub-objects that already exist are switched on here; the getters switch on the
			// ones created later.
			base.TrackViewState();

			if (this.borderDetails != null) ((IStateManager)this.borderDetails).TrackViewState();
			if (this.buttonsAppearance != null) ((IStateManager)this.buttonsAppearance).TrackViewState();
			if (this.spinButtons != null) ((IStateManager)this.spinButtons).TrackViewState();
			if (this.clientSideEvents != null) 
				((IStateManager)this.clientSideEvents).TrackViewState();
			if (this.padding != null) ((IStateManager)this.padding).TrackViewState();
		}

		/// <summary>
		///  the viewstate for this control
		/// </summary>
		internal StateBag GetBag() { return this.ViewState; }

		/// <summary>
		/// Renders the contents of the control to a provided output stream for client browser.
		/// </summary>
		protected override void Render( HtmlTextWriter output )
		{
			InitID();

			// Fixes run-time mode before BeforeRenderToClient and GetRenderer, which may read
			// Client.
			if ( designModeFlag == 0 && !IsDesign ) designModeFlag = -1;
			if ( !IsDesign ) BeforeRenderToClient();

			GetRenderer().Render( output );
		}

		/// <summary>
		/// occurs before render
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		protected virtual void BeforeRenderToClient()
		{
		}

		/// <summary>
		/// An attached server handler is what makes the client post back for this action.
		/// </summary>
		internal bool IsAutoPostCustomButton() { return this.custButtonPress != null; }
		internal bool IsAutoPostEnterKey() { return this.enterKeyPress != null; }

        /// <summary>
        /// Returns the client machine
        /// </summary>
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal ClientMachine Client
		{
			get
			{
				if ( client == null )
				{
					client = new ClientMachine();
				}
				if ( !client.IsReady ) 
				{
					if ( designModeFlag == 0 || designModeFlag == -1 ) 
					{
						// -1 * 2 = -2 still counts as run time for IsDesign but blocks another
						// FillValues call.
						designModeFlag *= 2;
						client.FillValues( this );
					}
				}
				return client;
			}
		}

		/// <summary>
		/// event override
		/// </summary>
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);

			InitID();

			if ( IsDesign ) return; 

			// Resolves run-time mode before Client is read for the browser checks just below.
			if ( designModeFlag == 0) designModeFlag = -1;
			// Mac browsers, or browsers that are neither IE nor Netscape, are flagged.
			isBadBrowser = Client.IsMac || ( !Client.IsIE && !Client.IsNetscape );


			Page page = Page;
			
			if ( page == null ) return; 
			// Makes the page call RaisePostBackEvent on this control, which dispatches the "1",
			// "2" and "3" arguments.
			page.RegisterRequiresRaiseEvent( this );
			// LoadPostData must run even though the field is posted under htmlPostID, which is
			// derived from ClientID rather than the UniqueID the page would match on its own.
			page.RegisterRequiresPostBack( this ); 

			Page.GetPostBackEventReference( this );

			string url = JSFile;

			// Script includes are registered only when the uplevel script applies.
			if ( url == null ) return;
				
			Infragistics.WebUI.Shared.Util.ClientScript.ResolveAndRegisterClientScriptInclude( 
				DefJavaScript, 
				string.Empty,
				url, 
				DefJavaScriptFile, 
				this, 
				"IGTxt" );
			
			url = JavaScriptFileNameCommon;

			// The same 4-char minimum applies; a shorter name falls back to the default common
			// script.
			if ( url.Length < 4 ) url = DefJavaScriptCommon;

			Infragistics.WebUI.Shared.Util.ClientScript.RegisterCommonScriptResource( page, url );
		}

		/// <summary>
		/// deffault renderer
		/// </summary>
		private RendererBase GetRenderer()
		{
			// The renderer is cached until BrowserTarget changes.
			if ( renderer != null ) return renderer;

            if (IsRenderUp()) 
                renderer = new RenderUpLevel(this);
            else 
                renderer = new RenderDownLevel(this);
		
			return renderer;
		}

		/// <summary>
		/// determines if we want uplevel
		/// </summary>
		private bool IsRenderUp()
		{
			// UpLevel and DownLevel force the choice; Auto defers to the detected client.
			return BrowserTarget == BrowserTarget.UpLevel || 
				( BrowserTarget != BrowserTarget.DownLevel && 
				Client.IsUpLevel );
		}

		internal string JSFile
		{
			get
			{
				// Downlevel output needs no script file. A name shorter than 4 chars is treated as
				// unusable and yields null.
				if ( !IsRenderUp() ) return null;
				string url = this.JavaScriptFileName;
				if ( url.Length == 0 ) url = DefJavaScript;
				return url.Length >= 4 ? url: null;
			}
		}

		private void InitID()
		{
			// htmlID is computed once and cached. A later BrowserTarget change re-picks the
			// renderer but keeps the ID chosen here.
			if ( htmlID == null ) 
			{
				htmlID = ClientID;
				if ( htmlID.Length == 0 ) htmlID = "x";
				else
				{
					if ( IsRenderUp() )
					{
						// For uplevel output the ID is forced to start with a letter or digit,
						// e.g. "_a" becomes "x_a". An empty ClientID becomes "x".
						if ( !char.IsLetterOrDigit(htmlID[0]) )	htmlID = "x" + htmlID;
					}
				}
			}
		}
		/// <summary> 
		/// Name of the form field that posts the value of the editor.
		/// </summary>
		internal string htmlPostID
		{
			// Uplevel posts the value under a separate "_p" field; downlevel posts under the
			// element ID itself.
			get { InitID(); return IsRenderUp() ? htmlID + "_p" : htmlID; }
		}

		/// <summary> 
		/// Client id of the editor object.
		/// </summary>
		internal string editorID
		{
			// Name of the client-side editor object, e.g. htmlID "t1" gives "igtxt1".
			get { InitID(); return "igtxt" + htmlID; }
		}

		#endregion
		
		#region  IPostBackEventHandler Members
		void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
		{
			// Client arguments: "1" custom button, "2" Enter key, "3" value change. A "3" is
			// ignored when RaisePostDataChangedEvent has already raised the change, because
			// OnValueChange makes oldValue equal postValue.
			if ( "1".Equals( eventArgument ) )
				OnCustomButtonPress(); // UWG2582
			
            else if ("2".Equals(eventArgument))
				OnEnterKeyPress();

			else if ( "3".Equals( eventArgument ) && !Equal( postValue, oldValue ) )
				OnValueChange();
		}

        #endregion
		
		#region IPostBackDataHandler Members
		bool IPostBackDataHandler.LoadPostData(string key, NameValueCollection names)
		{
			// Both are captured before the posted text is applied, so Equal can detect a change
			// afterwards.
			oldValue = postValue = this.Value;
			
			string result = names[htmlPostID];

			// A missing field means no change and no events for this request.
			if ( result == null ) return false;

			if ( this.IsRenderUp() )
				SetPostValue( result, result.Length == 1 && result[0] == '\x1e' );
			else
				this.Text = result;

			postValue = this.Value;

            // A pending invalid value also forces RaisePostDataChangedEvent, even if the text did
            // not change.
            return invalidValue != null || !Equal( postValue, oldValue );
		}

		void IPostBackDataHandler.RaisePostDataChangedEvent()
		{
			if ( invalidValue != null )	OnInvalidValue();
			// Cleared so the invalid-value notice is raised only once per postback.
			invalidValue = null;
			if ( !Equal( postValue, oldValue ) ) OnValueChange();
		}
		#endregion

		/// <summary>
		/// called to set the value getting with form submitted
		/// </summary>
		/// <param name="old">true if the string === old value, 
		/// which may be different than current valu, depending on the edit</param>
		[EditorBrowsable( EditorBrowsableState.Never )]
		protected virtual void SetPostValue(string value, bool old)
		{
			if ( !old ) this.Value = value;
		}

		#region Value and Old Value

		private object postValue, oldValue;

		internal EventArgs invalidValue = null;

		/// <summary>
		/// called to compare two values
		/// </summary>
		protected virtual bool Equal( object o1, object o2 )
		{
			// Two nulls are equal; null and non-null are not.
			if ( o1 == null ) return o2 == null;// dibsent come up but to be safe
			if ( o2 == null ) return o1 == null;
			// Values of the same IComparable type compare by content. Other values fall back to
			// reference equality, so two distinct non-comparable objects always count as changed.
			if ( o1.GetType() == o2.GetType() && o1 is IComparable )
			{
				return ((IComparable)o1).CompareTo( o2 ) == 0;
			}
			return o1 == o2;
		}

		/// <summary>
		/// called to raise the event if need be
		/// </summary>
		protected virtual void OnValueChange()
		{
			if ( valueChange == null ) return;
			ValueChangeEventArgs ea = new ValueChangeEventArgs( postValue, oldValue );
			this.valueChange( this, ea );
			// A cancelled change restores the value held before the post.
			if ( ea.Cancel ) Value = oldValue;
			// After this, Equal(postValue, oldValue) is true, so a later call in the same request
			// raises nothing.
			oldValue = postValue;
		}


		/// <summary>
		/// called to raise the event if need be
		/// </summary>
		protected virtual void OnCustomButtonPress()
		{
			if ( custButtonPress != null ) custButtonPress( this, new EventArgs() );
		}

		/// <summary>
		/// called to raise the event if need be
		/// </summary>
		protected virtual void OnEnterKeyPress()
		{
			if ( enterKeyPress != null ) enterKeyPress( this, new EventArgs() );
		}

		/// <summary>
		/// called when the posted value is invalid
		/// </summary>
		protected virtual void OnInvalidValue()
		{
		}

		#endregion

		#region Image Helper
		internal string ImagePath( string img ) { return ImagePath( img, 0, RenderUpLevel.Button, false ); }
		internal string ImagePath( string img, int def, int but, bool enabled )
		{
			StringBuilder str = new StringBuilder(img);
			str.Replace( '\\', '/' );
			int len = str.Length;
			if ( len > 0 )
			{
				// Paths starting with '.' or '/', or holding a ':' after the first char, are
				// returned without ImageDirectory (backslashes already turned into '/').
				if ( str[0] == '.' || str[0] == '/' || img.IndexOf(':') > 0 ) return str.ToString();
			}
			string imgDir = ImageDirectory;
			if ( len == 0 )
			{
				if ( def <= 0 ) def = 1;
				// Builds a default name from the button number. With the defaults (but 2, enabled
				// false, def 0 which becomes 1) the result is "ig_edit_01.gif"; def 2 adds 'b', as
				// in "ig_edit_01b.gif".
				str.Append("ig_edit_").Append(but - RenderUpLevel.Button);
				if ( !enabled ) str.Append('1');
				if ( def == 2 ) str.Append('b');
				str.Append(".gif");
			}
			// Only the built-in default directory is resolved against the application. A user-set
			// directory is prefixed as given.
			if ( DefImageDirectory.Equals(imgDir) )
				imgDir = Infragistics.WebUI.Shared.Util.ClientScript.ResolveImageDirectory( imgDir, this );
			return str.Insert( 0, imgDir ).ToString();
		}

		#endregion


		[EditorBrowsable( EditorBrowsableState.Never )]
		public virtual string GetClientText()
		{
			return Text;
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public virtual string GetValidatorValue()
		{
			return Text;
		}


		#region Internal and Static Tools
		/// <summary>
		/// Escapes one char for a JavaScript string literal in either quote style, e.g. ' becomes
		/// \' and \n becomes the two chars \ n.
		/// </summary>
		internal static string ToClientString(char ch)
		{
			switch ( ch )
			{
				case '\\':
				case '\"':
				case '\'':
					return "\\" + ch;
				case '\n':
					return "\\n";
				case '\r':
					return "\\r";
				case '\t':
					return "\\t";
				// <, > and & become hex escapes, so text such as "</script>" cannot end an inline
				// script block or form an entity.
				case '<':
					return "\\x3c";
				case '>':
					return "\\x3e";
				case '&':
					return "\\x26";
			}
			if ( ch < ' ' || ch == '\u2028' || ch == '\u2029' )
				return "\\u" + ((int)ch).ToString( "x4", CultureInfo.InvariantCulture );
			return ch.ToString( CultureInfo.InvariantCulture );
		}
		internal static string ToClientString(string s)
		{
			// s must not be null; s.Length would throw. The capacity is only a starting size,
			// since escapes grow the output.
			StringBuilder str = new StringBuilder( s.Length );
			for ( int i = 0; i < s.Length; i++ )
				str.Append( ToClientString( s[i] ) );
			return str.ToString();
		}
		internal static string ToElementValue(string s)
		{
			// Only double quotes are encoded, so the result belongs inside a double-quoted
			// attribute.
			return s.Replace("\"", "&quot;");
		}


		#endregion

		#region Dispose
		/// <summary>
		/// Releases the license and disposes the control.
		/// </summary>
		public override void Dispose()
		{
			// The license is released once and then cleared, so a second Dispose skips it.
			if ( this.license != null )	this.license.Dispose(); 
			this.license = null;
			base.Dispose();
		}
		#endregion

		#region Internal internal helpers

		internal bool IsDesign
		{
			get
			{
				// Once set, the cached flag wins over Site/Page checks. Only the design-time
				// result (1) is stored here.
				if ( designModeFlag != 0 ) return designModeFlag > 0;
				if ( Site != null && Site.DesignMode || 
					Page != null && Page.Site != null && Page.Site.DesignMode ) 
					return (designModeFlag = 1) > 0; 
				return false;
			}
		}
		#endregion
	}
}
