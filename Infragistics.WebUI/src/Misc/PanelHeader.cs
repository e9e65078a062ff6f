/*
 * Holds a header's text, alignment and visibility, three appearances for the expanded, hover and
 * collapsed states, and an expansion indicator button. Simple values live in this component's own
 * view state. The appearances and the indicator are created lazily on first access, and each saves
 * and restores its own state inside this object's state as a Pair of base state and a four-slot
 * array. The colour, border, cursor, font, height and padding properties are shortcuts that read
 * and write the expanded appearance's style. PrepareStyleDefaults must run before the collapsed
 * header is drawn, because it builds collapsedStyle from the collapsed and expanded appearances.
 */
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.WebUI.Misc;
using Infragistics.WebUI.WebControls;
using Infragistics.WebUI.Shared;
using Infragistics.WebUI.Design;

using IProvideImageDirectoryResolution = Infragistics.WebUI.WebControls.IProvideImageDirectoryResolution;

namespace Infragistics.WebUI.Misc
{
	public class PanelHeader : WebComponentBase
	{
		/// <summary>
		/// Each of these stays null until its property getter first runs. ShouldSerialize, Reset
		/// and TrackViewState test the fields directly so that they never allocate an object just
		/// to inspect it.
		/// </summary>
		private HeaderAppearance	expandedAppearance;
		private HeaderAppearance	hoverAppearance;
		private HeaderAppearance	collapsedAppearance;
		private TwoStateImageButton buttonImage;

		/// <summary>
		/// Handed to every appearance and to the indicator when they are created, and used by
		/// UpdateDesigner for change notification. It may be null, and UpdateDesigner checks for
		/// that.
		/// </summary>
		private System.Web.UI.WebControls.WebControl parentControl;

		/// <summary>
		/// PanelHeader constructor
		/// </summary>
		public PanelHeader(System.Web.UI.WebControls.WebControl parentControl) : this (parentControl, false) {}
		
		/// <summary>
		/// PanelHeader constructor
		/// </summary>
		public PanelHeader(System.Web.UI.WebControls.WebControl parentControl, bool isTrackingViewState)
		{
			this.parentControl = parentControl;
			// A header built after its owner has begun tracking starts tracking at once, so
			// changes made from now on are recorded. At this point every sub-object field is still
			// null, so only the base state starts tracking here.
			if (isTrackingViewState)
			{
				TrackViewState();
			}
		}

		private System.Web.UI.WebControls.WebControl ParentControl
		{
			get { return this.parentControl; }
			set { this.parentControl = value; }
		}

		[NotifyParentProperty(true)]
		[DefaultValue("")]
		[LocalizedDescription("LD_PanelHeader_P_Text")]
		public string Text 
		{
			get 
			{
				// A missing key reads as an empty string rather than null.
				object o = ViewState["Text"];
				return o == null ? string.Empty : o.ToString();
			}
			set 
			{
				ViewState["Text"] = value;
			}
		}

		[NotifyParentProperty(true)]
		[DefaultValue(TextAlignment.Center)]
		[LocalizedDescription("LD_PanelHeader_P_TextAlignment")]
		public TextAlignment TextAlignment
		{
			get 
			{
				object o = ViewState["TextAlignment"];
				// A missing key falls back to Center, which matches the DefaultValue attribute, so
				// an untouched header is not treated as changed.
				return o == null ? Infragistics.WebUI.Misc.TextAlignment.Center : (Infragistics.WebUI.Misc.TextAlignment)o;
			}
			set 
			{
				ViewState["TextAlignment"] = value;
			}
		}
		
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_PanelHeader_P_ExpandedAppearance")]
		[LocalizedCategory("LC_Appearances")]
		public HeaderAppearance ExpandedAppearance
		{
			get
			{
				if (this.expandedAppearance == null)
				{
					// The current IsTrackingViewState is passed to the new appearance. An
					// appearance created after TrackViewState has already run still gets the
					// tracking state, since TrackViewState only reaches appearances that already
					// exist.
					this.expandedAppearance = new HeaderAppearance(ParentControl, IsTrackingViewState);
				}
				return this.expandedAppearance;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool ShouldSerializeExpandedAppearance()
		{
			// The field is tested first so that asking whether to serialize never creates an empty
			// appearance.
			return this.expandedAppearance != null && ExpandedAppearance.ShouldSerialize();
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public void ResetExpandedAppearance()
		{
			// If the appearance was never created it holds no settings, so there is nothing to
			// reset and nothing is allocated.
			if (this.expandedAppearance != null)
			{
				ExpandedAppearance.Reset();
			}
		}

		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_PanelHeader_P_HoverAppearance")]
		[LocalizedCategory("LC_Appearances")]
		public HeaderAppearance HoverAppearance
		{
			get
			{
				if (this.hoverAppearance == null)
				{
					// This follows the same lazy pattern and tracking flag as ExpandedAppearance.
					this.hoverAppearance = new HeaderAppearance(ParentControl, IsTrackingViewState);
				}
				return this.hoverAppearance;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool ShouldSerializeHoverAppearance()
		{
			return this.hoverAppearance != null && HoverAppearance.ShouldSerialize();
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public void ResetHoverAppearance()
		{
			if (this.hoverAppearance != null)
			{
				HoverAppearance.Reset();
			}
		}

		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_PanelHeader_P_CollapsedAppearance")]
		[LocalizedCategory("LC_Appearances")]
		public HeaderAppearance CollapsedAppearance
		{
			get
			{
				if (this.collapsedAppearance == null)
				{
					// This follows the same lazy pattern. The collapsed appearance holds only its
					// own overrides, and PrepareStyleDefaults fills the rest.
					this.collapsedAppearance = new HeaderAppearance(ParentControl, IsTrackingViewState);
				}
				return this.collapsedAppearance;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool ShouldSerializeCollapsedAppearance()
		{
			return this.collapsedAppearance != null && CollapsedAppearance.ShouldSerialize();
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public void ResetCollapsedAppearance()
		{
			if (this.collapsedAppearance != null)
			{
				CollapsedAppearance.Reset();
			}
		}

		/// <summary>
		/// Background color of the header.
		/// </summary>
		[NotifyParentProperty(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[LocalizedDescription("LD_PanelHeader_P_BackColor")]
		[LocalizedCategory("LC_Default Appearance")]
		public System.Drawing.Color BackColor 
		{
			// Even reading this property creates the expanded appearance through its getter. This
			// and the following shortcut properties all store into ExpandedAppearance.Style.
			get { return ExpandedAppearance.Style.BackColor; }
			set { ExpandedAppearance.Style.BackColor = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public void ResetBackColor()
		{
			if (this.expandedAppearance != null)
			{
				// Color.Empty is the unset value. The field check keeps a reset from creating an
				// appearance that was never used.
				ExpandedAppearance.Style.BackColor = System.Drawing.Color.Empty;
			}
		}

		/// <summary>
		/// Gets or sets the color that will be applied to the foreground of 
		/// the content of the header.
		/// </summary>
		[NotifyParentProperty(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[LocalizedDescription("LD_PanelHeader_P_ForeColor")]
		[LocalizedCategory("LC_Default Appearance")]
		public System.Drawing.Color ForeColor 
		{
			get { return ExpandedAppearance.Style.ForeColor; }
			set { ExpandedAppearance.Style.ForeColor = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public void ResetForeColor()
		{
			if (this.expandedAppearance != null)
			{
				ExpandedAppearance.Style.ForeColor = System.Drawing.Color.Empty;
			}
		}

		[NotifyParentProperty(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor),typeof(System.Drawing.Design.UITypeEditor))]
		[LocalizedDescription("LD_PanelHeader_P_BackgroundImage")]
		[LocalizedCategory("LC_Default Appearance")]
		public string BackgroundImage 
		{
			get { return ExpandedAppearance.Style.BackgroundImage; }
			set { ExpandedAppearance.Style.BackgroundImage = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public void ResetBackgroundImage()
		{
			if (this.expandedAppearance != null)
			{
				// An empty string clears the image path in the same way Color.Empty clears the
				// colours above.
				ExpandedAppearance.Style.BackgroundImage = string.Empty;
			}
		}

		/// <summary>
		/// Gets or sets style of a line that surrounds the header.
		/// </summary>		
		[DefaultValue(BorderStyle.NotSet)]
		[NotifyParentProperty(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[LocalizedDescription("LD_PanelHeader_P_BorderStyle")]
		[LocalizedCategory("LC_Default Appearance")]
		public BorderStyle BorderStyle
		{
			get { return ExpandedAppearance.Style.BorderStyle; }
			set { ExpandedAppearance.Style.BorderStyle = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public void ResetBorderStyle()
		{
			if (this.expandedAppearance != null)
			{
				// NotSet matches this property's DefaultValue attribute, so after a reset the
				// designer treats it as unchanged.
				ExpandedAppearance.Style.BorderStyle = BorderStyle.NotSet;
			}
		}

		/// <summary>
		/// Gets or sets the border color of the header.
		/// </summary>
		[NotifyParentProperty(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[LocalizedDescription("LD_PanelHeader_P_BorderColor")]
		[LocalizedCategory("LC_Default Appearance")]
		public System.Drawing.Color BorderColor 
		{
			get { return ExpandedAppearance.Style.BorderColor; }
			set { ExpandedAppearance.Style.BorderColor = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public void ResetBorderColor()
		{
			if (this.expandedAppearance != null)
			{
				ExpandedAppearance.Style.BorderColor = System.Drawing.Color.Empty;
			}
		}

		/// <summary>
		/// Gets or sets the width of the border. 
		/// </summary>
		[NotifyParentProperty(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[LocalizedDescription("LD_PanelHeader_P_BorderWidth")]
		[LocalizedCategory("LC_Default Appearance")]
		public Unit BorderWidth 
		{
			get { return ExpandedAppearance.Style.BorderWidth; }
			set { ExpandedAppearance.Style.BorderWidth = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public void ResetBorderWidth()
		{
			if (this.expandedAppearance != null)
			{
				// Unit.Empty is the unset width. BorderWidth and Height both reset to it.
				ExpandedAppearance.Style.BorderWidth = Unit.Empty;
			}
		}

		/// <summary>
		/// Gets or sets the cursor.
		/// </summary>
		[DefaultValue(typeof(Cursors),"NotSet")]
		[NotifyParentProperty(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[LocalizedDescription("LD_PanelHeader_P_Cursor")]
		[LocalizedCategory("LC_Default Appearance")]
		public Infragistics.WebUI.Shared.Cursors Cursor 
		{
			get { return ExpandedAppearance.Style.Cursor; }
			set { ExpandedAppearance.Style.Cursor = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public void ResetCursor()
		{
			if (this.expandedAppearance != null)
			{
				ExpandedAppearance.Style.Cursor = Cursors.NotSet;
			}
		}

		/// <summary>
		/// Gets the font attributes associated with the content of the header.
		/// </summary>
		[ NotifyParentProperty(true), 
		  TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter)),
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		  LocalizedDescription("LD_PanelHeader_P_Font"),
		  LocalizedCategory("LC_Default Appearance")
		]
		public System.Web.UI.WebControls.FontInfo Font 
		{
			// There is no setter. Callers change the returned FontInfo in place, and those changes
			// land in the expanded appearance's style.
			get { return ExpandedAppearance.Style.Font; }
		}

		/// <summary>
		/// Padding of the header.
		/// </summary>
		[NotifyParentProperty(true),
		  TypeConverter(typeof(ExpandableObjectConverter)),
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		  LocalizedDescription("LD_PanelHeader_P_Padding"),
		  LocalizedCategory("LC_Default Appearance")]
		public Padding Padding
		{
			get
			{
				return ExpandedAppearance.Style.Padding;
			}
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public void ResetPadding()
		{
			if (this.expandedAppearance != null)
			{
				// Padding is an object with its own Reset, so it is cleared in place rather than
				// replaced.
				ExpandedAppearance.Style.Padding.Reset();
			}
		}
		
		/// <summary>
		/// Gets or sets the height of the header.
		/// </summary>
		[NotifyParentProperty(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[LocalizedDescription("LD_PanelHeader_P_Height")]
		[LocalizedCategory("LC_Default Appearance")]
		public Unit Height
		{
			get { return ExpandedAppearance.Style.Height; }
			set { ExpandedAppearance.Style.Height = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public void ResetHeight()
		{
			if (this.expandedAppearance != null)
			{
				ExpandedAppearance.Style.Height = Unit.Empty;
			}
		}

		[DefaultValue(true)]
		[NotifyParentProperty(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[LocalizedDescription("LD_PanelHeader_P_Visible")]
		[LocalizedCategory("LC_Default Appearance")]
		public bool Visible
		{
			get 
			{
				// A missing key means visible. Visible, Text and TextAlignment live in this
				// object's own view state, so setting any of them makes ViewState.Count non-zero
				// and ShouldSerialize true.
				object o = ViewState["Visible"];
				return o == null ? true : (bool)o;
			}
			set 
			{
				ViewState["Visible"] = value;
			}
		}

        [NotifyParentProperty(true)]
	    [PersistenceMode(PersistenceMode.InnerProperty)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
		[LocalizedDescription("LD_PanelHeader_P_ExpansionIndicator")]
		public TwoStateImageButton ExpansionIndicator
		{
			get
			{
				if (this.buttonImage == null)
				{
					// The 'as' cast passes null when the parent is null or does not provide image
					// directory resolution.
					this.buttonImage = new TwoStateImageButton(this.ParentControl as IProvideImageDirectoryResolution, IsTrackingViewState);
				}
				return this.buttonImage;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool ShouldSerializeExpansionIndicator()
		{
			return this.buttonImage != null && this.buttonImage.ShouldSerialize();
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public void ResetExpansionIndicator()
		{
			if (this.buttonImage != null)
			{
				this.ExpansionIndicator.Reset();
			}

			// This runs even when no indicator exists, so the designer is told the parent changed
			// after every reset of the indicator.
			UpdateDesigner();
		}

		/// <summary>
		/// The style that the collapsed header is drawn with; set by PrepareStyleDefaults.
		/// </summary>
		internal Infragistics.WebUI.Shared.Style collapsedStyle;

		/// <summary>
		/// Prepares the header and appearance default styles before rendering: what the collapsed
		/// appearance leaves unset comes from the expanded one. The settings themselves are kept.
		/// </summary>
		internal void PrepareStyleDefaults()
		{
			// A fresh Style is built on every call. Repeated calls therefore replace the result
			// rather than merge into an earlier one.
			this.collapsedStyle = new Infragistics.WebUI.Shared.Style();
			// The order is what gives the collapsed settings priority. Collapsed values are copied
			// first, and the expanded ones only fill what is still unset. For example, collapsed
			// BackColor red with expanded BackColor blue and ForeColor white gives a red
			// background with white text. Swapping these two calls would let the expanded values
			// win. Both getters also create their appearances if they do not exist yet.
			this.collapsedStyle.CopyFrom( this.CollapsedAppearance.Style );
			this.collapsedStyle.MergeWith( this.ExpandedAppearance.Style );
		}

		private void UpdateDesigner()
		{
			// Notification happens only when the parent is sited, as on a design surface, and that
			// site supplies a component change service. Otherwise nothing happens.
			if (parentControl != null && parentControl.Site != null)
			{
				System.ComponentModel.Design.IComponentChangeService changeService = parentControl.Site.GetService(typeof(System.ComponentModel.Design.IComponentChangeService)) as System.ComponentModel.Design.IComponentChangeService;
				if (changeService != null)
					changeService.OnComponentChanged(parentControl, null, null, null);
			}
		}

		/// <summary>
		/// Save the current object layout value into the StateBag object.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public override object SaveViewState() 
		{
			object baseState = base.SaveViewState();

			// The slot order is 0 expanded, 1 hover, 2 collapsed, 3 indicator. LoadViewState reads
			// the same order and requires exactly four slots.
			object[] myState = new object[4];

			// A slot stays null when its object does not exist or has nothing to serialize. The
			// ShouldSerialize checks test the fields first, so saving never creates sub-objects.
			myState[0] = this.ShouldSerializeExpandedAppearance() ? ((IStateManager)this.ExpandedAppearance).SaveViewState() : null;
			myState[1] = this.ShouldSerializeHoverAppearance() ? ((IStateManager)this.HoverAppearance).SaveViewState() : null;
			myState[2] = this.ShouldSerializeCollapsedAppearance() ? ((IStateManager)this.CollapsedAppearance).SaveViewState() : null;
			myState[3] = this.ShouldSerializeExpansionIndicator() ? ((IStateManager)this.ExpansionIndicator).SaveViewState() : null;
		
			// The base state and the sub-object array travel together so that LoadViewState can
			// split them apart again.
			return new Pair(baseState, myState);
		}

		/// <summary>
		/// Load the previous state data (taken from the StateBag object) into the current properties.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public override void LoadViewState(object state) 
		{
			// State that is not a Pair is ignored entirely, and nothing is loaded.
			Pair p = state as Pair;

			if (p != null)
			{
				// The base state is restored before the array is examined, so simple values such
				// as Text come back even when the array is unusable.
				base.LoadViewState(p.First);

				object[] pState = p.Second as object[];

				// An array of any other length is skipped as a whole. Adding a slot here means
				// changing the size in SaveViewState to match.
				if( pState != null && pState.Length == 4 )
				{
					// Each getter runs only when its slot holds data, so sub-objects are created
					// during loading only when there is state to put into them.
					if( pState[0] != null )
						((IStateManager)this.ExpandedAppearance).LoadViewState(pState[0]);

					if( pState[1] != null )
						((IStateManager)this.HoverAppearance).LoadViewState(pState[1]);

					if( pState[2] != null )
						((IStateManager)this.CollapsedAppearance).LoadViewState(pState[2]);

					if( pState[3] != null )
						((IStateManager)this.ExpansionIndicator).LoadViewState(pState[3]);
				}
			}
		}

		/// <summary>
		/// Start state maintenance for the object. This method is called only if
		/// the IsTrackingViewState is true.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public override void TrackViewState() 
		{
			// Only sub-objects that already exist are told to track. Any created later receive
			// IsTrackingViewState through their constructors.
			base.TrackViewState();

			if (this.expandedAppearance != null)
				((IStateManager)this.ExpandedAppearance).TrackViewState();

			if( this.hoverAppearance != null )
				((IStateManager)this.hoverAppearance).TrackViewState();
		
			if( this.collapsedAppearance != null)
				((IStateManager)this.collapsedAppearance).TrackViewState();

			if( this.buttonImage != null)
				((IStateManager)this.buttonImage).TrackViewState();
		}

		/// <summary>
		/// Determines whether any object properties have been modified.
		/// </summary>
		/// <returns>true if any properties are non-default.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public bool ShouldSerialize()
		{
			//if ViewState.Count > 0 then a property has been set !
			return ( ViewState.Count > 0 
				|| this.ShouldSerializeCollapsedAppearance()
				|| this.ShouldSerializeExpandedAppearance()
				|| this.ShouldSerializeHoverAppearance()
				|| this.ShouldSerializeExpansionIndicator() );
		}

		/// <summary>
		/// Resets all properties to their default values.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]		
		public override void Reset()
		{
			// The base settings are cleared first, then each sub-object. The last step, resetting
			// the indicator, also raises the designer change notification.
			base.Reset();
			this.ResetCollapsedAppearance();
			this.ResetExpandedAppearance();
			this.ResetHoverAppearance();
			this.ResetExpansionIndicator();
		}
		public override string ToString()
		{
			// When any setting or sub-object would be serialized, this returns a localized marker
			// text. For an untouched header it returns an empty string.
			return this.ShouldSerialize()
				? Infragistics.WebUI.Shared.SR.GetString( "LS_HasData" )
				: string.Empty;
		}
	}
}
