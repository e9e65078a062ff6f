/*
 * Server control for a collapsible panel. Its header, panel style, auto-postback settings and
 * client-side event bindings are created lazily and kept in custom view state. During PreRender it
 * registers a hidden field, postback handling, CSS and script through a single renderer object,
 * which also writes the markup in Render. On postback the client's XML in the hidden field is
 * parsed in LoadPostData. When Expanded changed, the cancellable ExpandedStateChanging event is
 * raised, and the page then calls RaisePostDataChangedEvent to raise ExpandedStateChanged.
 * Expanded, ExpandEffect and the script path live in the ViewState bag with built-in defaults.
 */
using System;
using System.Drawing;
using System.Collections.Specialized;
using System.Resources;
using System.Reflection;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;
using Infragistics.WebUI.Misc.Util;
using Infragistics.WebUI.Design;
using Infragistics.WebUI.Shared;

namespace Infragistics.WebUI.Misc
{
	// Panel control built on WebPanelBase. The attributes tie it to its designer, toolbox bitmap
	// and licensing, and make Text and ExpandedStateChanging the defaults the designer shows.
	[ToolboxBitmapAttribute(typeof(WebPanel), "WebPanel.WebPanel.bmp")]
	[DesignerAttribute( AssemblyRef.PanelDesigner )]	
    [IntellisenseTargetNamespace( "http://schemas.webcontrols.example/ASPNET/WebControls/WebMisc" )]    
    [UltraLicense("WebPanel")]
    [LicenseProvider(typeof(Infragistics.WebUI.Shared.UltraLicenseProvider))]
    #region Base Class Attribute Override
    [DefaultProperty("Text")]
	[DefaultEvent("ExpandedStateChanging")]
	#endregion Base Class Attribute Override
	
	public class WebPanel : Infragistics.WebUI.WebControls.WebPanelBase, IPostBackEventHandler, IPostBackDataHandler, IGetClientSideEvents, IUltraLicensedComponent
	{
		internal const string JS_FileName = "ig_webpanel.js";
		/// <summary>
		/// Constants may refer to ones declared later, so this is the root path followed by the
		/// file name. It is also the default of JavaScriptFileName.
		/// </summary>
		internal const string JS_FilePath = JS_RootPath + JS_FileName;
		internal const string JS_ResourcePath = null; //don't store on resources...
		internal const  string JS_RootPath = "/ig_common/20061/scripts/";

		/// <summary>
		/// Result of validation in the constructor, or null when the validated license is not an
		/// UltraLicense. It is exposed only through the explicit IUltraLicensedComponent member.
		/// </summary>
		private Infragistics.WebUI.Shared.UltraLicense license;
		#region Private Variables
		internal const string						DefaultClassName        = "igpnlctl"; 
		internal const string						DefaultClassName_Header = "igpnlhdr";
		/// <summary>
		/// Cached by CreateControlStyle so that the base ControlStyle, SaveViewState and
		/// TrackViewState all work on one instance.
		/// </summary>
		Infragistics.WebUI.Shared.Style				controlStyle		= null;

		/// <summary>
		/// These sub-object fields stay null until their property getters first run. Reset and
		/// TrackViewState test the fields so they do not create objects needlessly.
		/// </summary>
		PanelHeader									header				= null;
		Infragistics.WebUI.Shared.Style				panelStyle			= null;
		WebPanelAutoPostBack						autoPostBack		= null;
		WebPanelClientSideEvents					clientSideEvents	= null;
		#endregion

		public WebPanel() : base(HtmlTextWriterTag.Div)
		{
			// LicenseManager.Validate throws a LicenseException when no valid license can be
			// granted, so construction fails in that case.
			license = LicenseManager.Validate(typeof(WebPanel), this) as Infragistics.WebUI.Shared.UltraLicense;
		}


		UltraLicense IUltraLicensedComponent.License { get { return this.license; } }

		
		protected override void OnInit( System.EventArgs e )
		{
			base.OnInit( e );
		}

		#region Base Class Overrides
		#region Text

		[NotifyParentProperty(true)] 
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[LocalizedDescription("LD_ExpandedStateChangingEventArgs_P_Text")]
		public string Text
		{
			// Reading Text creates the header if it does not exist yet.
			get { return this.Header.Text; }
			set
			{
				this.Header.Text = value;
				// Text itself is hidden from serialization, so the designer is told that Header
				// changed, and Header is what gets persisted.
				this.UpdateDesigner(TypeDescriptor.GetProperties(this)["Header"], this.Header);
			}
		}
		[Browsable(false)] 
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeText() { return false; }

		[Browsable(false)] 
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetText() 
		{ 
			// Tests the field first so that resetting does not create a header only to clear it.
			if ( this.header != null ) 
				this.Header.Text = string.Empty; 
		}
		#endregion //Text

		[LocalizedCategory("LC_Appearance")] 
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[NotifyParentProperty(true)]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[LocalizedDescription("LD_ExpandedStateChangingEventArgs_P_PanelStyle")]
		public Infragistics.WebUI.Shared.Style PanelStyle
		{
			get
			{
				if ( this.panelStyle == null )
					this.panelStyle = new Infragistics.WebUI.Shared.Style( this.IsTrackingViewState );
				return this.panelStyle;
			}
		}
	
		[Browsable(false)] 
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializePanelStyle()
		{ return this.panelStyle != null && this.panelStyle.IsEmpty() == false; }

		[Browsable(false)] 
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetPanelStyle()
		{ if ( this.panelStyle != null ) this.PanelStyle.Reset(); }

		[LocalizedCategory("LC_Appearance")] 
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[NotifyParentProperty(true)]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[LocalizedDescription("LD_ExpandedStateChangingEventArgs_P_Header")]
		public PanelHeader Header
		{
			get
			{ 
				if ( this.header == null )
					this.header = new PanelHeader( this, this.IsTrackingViewState );
				return this.header;
			}
		}

		[Browsable(false)] 
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeHeader()
		{ return this.header != null && this.header.ShouldSerialize(); }

		[Browsable(false)] 
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetHeader()
		{ this.Header.Reset(); }

		[LocalizedCategory("LC_ClientSideEvents")] 
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[NotifyParentProperty(true)]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[LocalizedDescription("LD_ExpandedStateChangingEventArgs_P_AutoPostBack")]
		public WebPanelAutoPostBack AutoPostBack
		{
			get
			{
				if ( this.autoPostBack == null )
					this.autoPostBack = new WebPanelAutoPostBack( this.IsTrackingViewState );
				return this.autoPostBack;
			}
		}
		
		[Browsable(false)] 
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeAutoPostBack()
		{ return this.autoPostBack != null && this.autoPostBack.ShouldSerialize(); }

		[Browsable(false)] 
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetAutoPostBack() { if ( this.autoPostBack != null ) this.autoPostBack.Reset(); }

		[LocalizedCategory("LC_ClientSideEvents")] 
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[NotifyParentProperty(true)]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[LocalizedDescription("LD_ExpandedStateChangingEventArgs_P_ClientSideEvents")]
		public WebPanelClientSideEvents ClientSideEvents
		{
			get
			{
				if ( this.clientSideEvents == null )
					this.clientSideEvents = new WebPanelClientSideEvents( this.IsTrackingViewState );
				return this.clientSideEvents;
			}
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeClientSideEvents()
		{ return this.clientSideEvents != null && this.clientSideEvents.ShouldSerialize(); }

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetClientSideEvents()
		{ if ( this.clientSideEvents != null ) this.clientSideEvents.Reset(); }
		#endregion

		#region Public Properties
		
		#region Behavior category

		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_ExpandedStateChangingEventArgs_P_Expanded")]
		[DefaultValue(true)]
		[NotifyParentProperty(true)]
		public bool Expanded 
		{ 
			get	
			{
				object o = this.ViewState["Expanded"];
				// A missing entry means expanded; only values that were set explicitly are stored.
				return (o == null) ? true : (bool) o;
			} 
			set 
			{
				this.ViewState["Expanded"] = value;
			}
		}
		#endregion //Behavior category

		#region Appearance category

		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_ExpandedStateChangingEventArgs_P_ExpandEffect")]
		[DefaultValue(ExpandEffect.Slide)]
		public ExpandEffect ExpandEffect
		{
			get	
			{
				object o = this.ViewState["ExpandEffect"];
				// A missing entry falls back to Slide, matching the DefaultValue attribute and
				// WebPanelDefaultConstants.ExpandEffectDefault.
				return (o == null) ? ExpandEffect.Slide : (ExpandEffect)o;
			} 
			set 
			{
				this.ViewState["ExpandEffect"] = value;				
			}
		}
		#endregion //Appearance category

		#region Behavior category

		protected override System.Web.UI.WebControls.Style CreateControlStyle()
		{
			// WebControl calls this when ControlStyle is first needed. The instance is kept in
			// controlStyle so that TrackViewState can reach it through the field.
			if (controlStyle == null)
				controlStyle = new Infragistics.WebUI.Shared.Style( ((IStateManager)this.ViewState).IsTrackingViewState );

			return controlStyle;
		}

		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_ExpandedStateChangingEventArgs_P_JavaScriptFileName")]
		[DefaultValue(JS_FilePath)]
		public string JavaScriptFileName
		{
			get
			{
				Object o = this.ViewState["js"];
				if (o == null)
					return WebPanel.JS_FilePath;
				return (string)o;
			}
			set
			{
				this.ViewState["js"] = value;
			}
		}
		#endregion //Behavior category
		#endregion Public Properties

		#region Internal Properties
		internal bool HasExpandedStateChangingHandler
		{
			// True when at least one handler is attached; the next property does the same for
			// ExpandedStateChanged.
			get { return this.ExpandedStateChanging != null; }
		}

		internal bool HasExpandedStateChangedHandler
		{
			get { return this.ExpandedStateChanged != null; }
		}
		#endregion //Internal Properties

		#region Overrides for custommizing view state

		protected override object SaveViewState()
		{
			object baseState = base.SaveViewState();

			// The slot order is fixed and must match LoadViewState: header, panel style,
			// auto-postback, client-side events, control style. A slot is null when its object has
			// nothing to persist.
			object[] states = new object[5];

			// The ShouldSerialize checks are false for objects never created, so saving does not
			// create them.
			states[0] = this.ShouldSerializeHeader() ? ((IStateManager)this.Header).SaveViewState() : null;
			states[1] = this.ShouldSerializePanelStyle() ? ((IStateManager)this.PanelStyle).SaveViewState() : null;
			states[2] = this.ShouldSerializeAutoPostBack() ? ((IStateManager)this.AutoPostBack).SaveViewState() : null;
			states[3] = this.ShouldSerializeClientSideEvents() ? ((IStateManager)this.ClientSideEvents).SaveViewState() : null;
			states[4] = (this.ControlStyle != null) ? ((IStateManager)this.ControlStyle).SaveViewState() : null;

			// Base state travels separately in Pair.First, so base.LoadViewState receives exactly
			// what base.SaveViewState produced.
			return new Pair(baseState, states);
		}
		protected override void LoadViewState( object state )
		{
			Pair pair = state as Pair;
			// State of any other shape is ignored entirely, including the base state.
			if (pair != null)
			{
				base.LoadViewState(pair.First);

				object[] states = pair.Second as object[];
				// Each sub-object receives its slot, null included, and reading the properties
				// creates objects that did not exist yet. An array of any other length is skipped.
				if (states != null && states.Length == 5)
				{
					((IStateManager)this.Header).LoadViewState(states[0]);
					((IStateManager)this.PanelStyle).LoadViewState(states[1]);
					((IStateManager)this.AutoPostBack).LoadViewState(states[2]);
					((IStateManager)this.ClientSideEvents).LoadViewState(states[3]);
					((IStateManager)this.ControlStyle).LoadViewState(states[4]);
				}
			}
		}
		protected override void TrackViewState()
		{
			base.TrackViewState();

			// Objects created before tracking began are switched to tracking here; those created
			// later get the flag in their constructor.
			if ( this.controlStyle != null )
				((IStateManager)this.controlStyle).TrackViewState();
			if ( this.header != null )
				((IStateManager)this.Header).TrackViewState();
			if ( this.panelStyle != null )
				((IStateManager)this.PanelStyle).TrackViewState();
			if ( this.autoPostBack != null )
				((IStateManager)this.AutoPostBack).TrackViewState();
			if ( this.clientSideEvents != null )
				((IStateManager)this.ClientSideEvents).TrackViewState();
		}
		#endregion

		#region Miscellaneous Private Properties and Methods
		private MiscRenderUpLevelBase renderer = null; 
		private MiscRenderUpLevelBase Renderer
		{
			get
			{
				// Created once and reused. IsDesignMode is captured at creation, so the renderer
				// keeps that mode for the control's lifetime.
				if (renderer == null)
				{
					// Down and up level browsers use the same renderer.
					renderer = new RenderUpLevelPanel(this, this.IsDesignMode);
				}

				return renderer;
			}
		}

		protected override void Render(HtmlTextWriter writer)
		{
			this.Renderer.VisitObjects(writer);
		}

		internal virtual void RenderBeginTag(HtmlTextWriter writer, string tagname)
		{
			// Writes the control's own attributes, then zero cellspacing and cellpadding, and then
			// opens the tag. The caller must write the matching end tag.
			AddAttributesToRender(writer);
			writer.AddAttribute(HtmlTextWriterAttribute.Cellspacing, "0");
			writer.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "0");
			writer.RenderBeginTag(tagname);
		}

		protected override void OnPreRender(EventArgs e)
		{
			// Design-time rendering skips all postback and script registration.
			if (this.Site == null || !this.Site.DesignMode)
			{
				if (this.Page != null)
				{
					// Starts empty. LoadPostData reads this field back under the same name,
					// UniqueID followed by _hidden.
					this.Page.RegisterHiddenField(this.UniqueID+"_hidden", string.Empty);
					// Ensures LoadPostData runs on every postback, even though no posted field is
					// named after UniqueID itself.
					this.Page.RegisterRequiresPostBack(this);
					// Makes the page call RaisePostBackEvent on this control.
					this.Page.RegisterRequiresRaiseEvent(this);
					// The returned reference is discarded; the call makes the page emit its
					// postback script.
					this.Page.GetPostBackEventReference(this);
				}

				// Renderer setup runs even when Page is null; only the page registrations above
				// need a page.
				this.Renderer.PrepareStyleDefaults();

				// Register style for as many CSS classes are available.
				this.Renderer.RegisterAllCssClasses();

				this.Renderer.RegisterGeneralJavaScript();
			}

			base.OnPreRender( e );
		}

		/// <summary>
		/// Exposes the protected RenderContents to other types in the assembly.
		/// </summary>
		internal void RenderContentsInternal(HtmlTextWriter writer)
		{
			this.RenderContents(writer);
		}

        [Browsable(false)] 
        [EditorBrowsable(EditorBrowsableState.Never)]			
        public bool ShouldSerializeBrowserTarget() { return this.BrowserTarget != Infragistics.WebUI.WebControls.BrowserTarget.Auto; }

        [Browsable(false)] 
        [EditorBrowsable(EditorBrowsableState.Never)]			
        public void ResetBrowserTarget() { this.BrowserTarget = Infragistics.WebUI.WebControls.BrowserTarget.Auto; }

        [Browsable(false)] 
        [EditorBrowsable(EditorBrowsableState.Never)]		
        public override Infragistics.WebUI.WebControls.BrowserTarget BrowserTarget { get { return base.BrowserTarget; } set { base.BrowserTarget = value; } }

		/// <summary>
		/// Notifies the designer about changes to specific properties of the control
		/// </summary>
		private void UpdateDesigner( MemberDescriptor prop, object val )
		{
			// Outside a designer there is no Site, so this does nothing at run time.
			if  ( this.Site != null )
			{
				System.ComponentModel.Design.IComponentChangeService changeService = this.Site.GetService( typeof( System.ComponentModel.Design.IComponentChangeService ) ) as System.ComponentModel.Design.IComponentChangeService;
				if ( changeService != null )
					changeService.OnComponentChanged( this, prop, null, val );
			}
		}

		string IGetClientSideEvents.GetClientSideControlName()
		{
			// Uses ID, not ClientID or UniqueID, as the client-side name.
			return this.ID;
		}

		object IGetClientSideEvents.GetClientSideEvents()
		{
			return this.ClientSideEvents;
		}

		#endregion
		
		/// <summary>
		/// Does nothing; expansion changes arrive through LoadPostData instead.
		/// </summary>
		void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
		{
		}

		bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection values)
		{
			// Keeps the value from before the client state is applied, so that a change can be
			// detected.
			bool previous = this.Expanded;

			string xmldata = values[this.UniqueID+"_hidden"];

			if ( xmldata != null && xmldata.Length > 0 )
			{
				XmlDocument xmlDoc = new XmlDocument();
				// With no resolver, DTDs and external entities referenced in the posted XML are
				// not fetched.
				xmlDoc.XmlResolver = null;
				XmlNode xmlNode = null;

				// The field arrives URL-encoded. Malformed XML makes LoadXml throw an
				// XmlException, which is not caught here.
				xmlDoc.LoadXml( HttpUtility.UrlDecode( xmldata ).Trim() );

				if ( xmlDoc.HasChildNodes )
				{
					// Top-level nodes are scanned in order, skipping anything before the WebPanel
					// element, such as an XML declaration.
					xmlNode = xmlDoc.FirstChild;
				
					while ( xmlNode != null && xmlNode.Name != "WebPanel" ) 
						xmlNode = xmlNode.NextSibling;
				}

				if ( xmlNode != null && xmlNode.Name == "WebPanel" )
				{
					// Applies the posted client state to this control; afterwards Expanded is
					// compared with its earlier value.
					ClientStateXmlParser.ProcessXmlData( this, xmlNode, this );
				}
			}

			if ( previous != this.Expanded )
			{
				// The old value is restored first, so handlers see the current state on the
				// control while the event args carry the proposed one. For example, with previous
				// true and a posted collapse, Expanded goes back to true and the event offers
				// false. If the event is not cancelled, the flip below sets it to false and true
				// is returned.
				this.Expanded = previous;
				bool cancel = this.OnExpandedStateChanging(); 
				if( !cancel )
				{
					this.Expanded = !this.Expanded;
					// Returning true makes the page call RaisePostDataChangedEvent, which raises
					// ExpandedStateChanged.
					return true;
				}
			}

			// Reached when nothing was posted, the state did not change, or the change was
			// cancelled. In the cancelled case Expanded keeps its old value.
			return false;
		}
		
		void IPostBackDataHandler.RaisePostDataChangedEvent()
		{
			this.OnExpandedStateChanged();
		}

		#region OnExpandedStateChanged

		public class ExpandedStateChangedEventArgs : EventArgs
		{
			private bool expand;

			public ExpandedStateChangedEventArgs(bool expand)
			{
				this.expand	= expand;
			}			

			/// <summary>
			/// The new expanded state.
			/// </summary>
			public bool Expanded
			{
				get { return this.expand; }
			}
		}

		/// <summary> 
		/// This event is fired after the expanded state of the control has changed.
		/// </summary>
		/// <remarks>
		/// It is fired only when the preceding ExpandedStateChanging event was not cancelled.
		/// </remarks>
		[LocalizedDescription("LD_WebPanel_E_ExpandedStateChanged")] 
		public event ExpandedStateChangedEventHandler ExpandedStateChanged;

		/// <summary>
		/// You can assign an event-handling method to the control's ExpandedStateChanged event type.
		/// This type represents the method that will handle the ExpandedStateChanged event of the control.
		/// Methods that handle this event must not return any value.
		/// </summary>
		[LocalizedDescription("LD_WebPanel_M_void")]
		public delegate void ExpandedStateChangedEventHandler(object sender, ExpandedStateChangedEventArgs e);

		/// <summary>
		/// Raises the ExpandedStateChanged event.
		/// </summary>				
		protected virtual void OnExpandedStateChanged()
		{
			// Runs after LoadPostData has committed the new value, so e.Expanded is the new state.
			ExpandedStateChangedEventArgs e = new ExpandedStateChangedEventArgs( this.Expanded );

			if ( this.ExpandedStateChanged != null )
				this.ExpandedStateChanged( this, e );
		}
		#endregion OnExpandedStateChanged

		#region OnExpandedStateChanging

		public class ExpandedStateChangingEventArgs : EventArgs
		{
			// When you cancel the event by setting this to true
			// the changed value does not propogate to the back-end and stays
			// at its previous value.
			//  
			private bool cancel = false; 

			// The new value to which Expanded will 
			// be promoted if the event is not cancelled.
			private bool expand;			

			public ExpandedStateChangingEventArgs(bool expand)
			{
				this.expand	= expand;
			}

			public bool Cancel
			{
				get { return this.cancel; }
				set { this.cancel = value; }
			}

			/// <summary>
			/// The expanded state that the panel takes unless the event is cancelled.
			/// </summary>
			public bool Expanded
			{
				get { return this.expand; }
			}
		}

		/// <summary>
		/// This event is fired before the expanded state of the control is changed.
		/// </summary>		
		/// <remarks>
		/// <p class="body">You can use the ExpandedStateChanging Event to cancel the ExpandedStateChange interaction.</p>
		/// <p class="body">If the ExpandedStateChanging Event is not cancelled, the ExpandedStateChanged Event is fired.</p>
		/// </remarks>
		[LocalizedDescription("LD_ExpandedStateChangedEventArgs_E_ExpandedStateChanging")] 
		public event ExpandedStateChangingEventHandler ExpandedStateChanging;

		/// <summary>
		/// You can assign an event-handling method to the control's ExpandedStateChanging event type.
		/// This type represents the method that will handle the ExpandedStateChanging event of the control.
		/// Methods that handle this event must not return any value.
		/// </summary>
		[LocalizedDescription("LD_ExpandedStateChangedEventArgs_M_void")]
		public delegate void ExpandedStateChangingEventHandler(object sender, ExpandedStateChangingEventArgs e);

		/// <summary>
		/// Raises the ExpandedStateChanging event and returns whether it was cancelled.
		/// </summary>	
		protected virtual bool OnExpandedStateChanging()
		{
			// Must run while Expanded still holds the old value, since the proposed state is its
			// negation. With no handler attached, Cancel stays false and the change goes ahead.
			ExpandedStateChangingEventArgs e = new ExpandedStateChangingEventArgs( !this.Expanded );

			if ( this.ExpandedStateChanging != null )
				this.ExpandedStateChanging( this, e );

			return e.Cancel;
		}
		#endregion OnExpandedStateChanging

		#region Resource Path Property Overrides
		#region PresetMaskResourcePath Property

		protected override string PresetMaskResourcePath
		{
			get
			{
				// Embedded resource name of the preset mask XML. It must match the resource's
				// manifest name in the assembly.
				return "Infragistics.WebUI.Misc.WebPanel.WebPanelPresetMask.xml";
			}

		}
		#endregion //PresetMaskResourcePath Property

		#endregion //Resource Path Property Overrides
	}
}
