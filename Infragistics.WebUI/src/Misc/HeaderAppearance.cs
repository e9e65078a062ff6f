using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

using Infragistics.WebUI.Shared;
using Style = Infragistics.WebUI.Shared.Style;

namespace Infragistics.WebUI.Misc
{
	/// <summary>
	/// Class that manages the header appearance.
	/// </summary>
	/// Provides functional members to manage the HeaderAppearance of the <see cref="WebPanel"/>
	public class HeaderAppearance : WebComponentBase
	{
		private WebControl parentControl;
		private Style style;

		/// <summary>
		/// Creates an instance of this HeaderAppearance
		/// </summary>
		/// <param name="parentControl">the web control this instance will apply styles to</param>
		public HeaderAppearance(WebControl parentControl) : this(parentControl, false)
		{
		}

		/// <summary>
		/// Creates an instance of this HeaderAppearance
		/// </summary>
		/// <param name="parentControl">the web control this instance will apply styles to</param>
		/// <param name="isTrackingViewState">true if tracking viewstate</param>
		public HeaderAppearance( WebControl parentControl, bool isTrackingViewState )
		{
			if( isTrackingViewState ) TrackViewState( );
			// The parent is stored but never used to apply the style in this class.
			this.parentControl = parentControl;
		}

		private WebControl ParentControl
		{
			get { return this.parentControl; }
			set { this.parentControl = value; }
		}

		/// <summary>
		/// Gets the control style.
		/// </summary>
		/// <remarks>
		/// Use the CSS2.0 CSS Style syntax to define new styles.
		/// </remarks>
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter)),DesignerSerializationVisibility(DesignerSerializationVisibility.Content), LocalizedDescription("LD_HeaderAppearance_P_Style"), NotifyParentProperty(true), PersistenceMode(PersistenceMode.InnerProperty)]
		public Style Style
		{
			get
			{
				// The style is created on first access and starts tracking only if this object
				// already tracks, so changes made before tracking are not saved.
				if( this.style == null )
					this.style = new Style( base.IsTrackingViewState );
				
				return this.style;
			}
		}

		/// <summary>
		/// Determines whether the properties in this object have been set
		/// </summary>
		/// <returns>true if any properties of this object have been set.</returns>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable( false )]
		public bool ShouldSerializeStyle( ) { return ( this.style != null && !this.Style.IsEmpty() ); }

		/// <summary>
		/// Resets the properties within this object to their default values.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable( false )]
		public void ResetStyle( ) { this.Style.Reset( ); }

		
		/// <summary>
		/// Determines whether the properties in this object have been set
		/// </summary>
		/// <returns>true if any properties of this object have been set.</returns>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable( false )]
		public bool ShouldSerialize( ) { return ShouldSerializeStyle( ); }

		/// <summary>
		/// Resets the properties within this object to their default values.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable( false )]
		public override void Reset( )
		{
			// Base state is cleared before the style, which is the order in which SaveViewState
			// packs them.
			base.Reset( );
			this.ResetStyle( );
		}

		/// <summary>
		/// Loads the viewstate of this object from the specified value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable( false )]
		public override void LoadViewState(object state)
		{
			// Any state that is not a Pair is ignored, leaving current values unchanged.
			if (state is Pair)
			{
				Pair pair = (Pair)state;
				base.LoadViewState(pair.First);
				// A null second half means the style was empty when saved, so the style is not
				// created on load.
				if (pair.Second != null)
					((IStateManager)this.Style).LoadViewState(pair.Second);
			}
		}

		/// <summary>
		/// Saves this object's viewstate.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable( false )]
		public override object SaveViewState()
		{
			object savedState = base.SaveViewState();
			// The first half holds base state and the second holds style state. The second is null
			// when there is no style or it is empty, which keeps saved state smaller.
			return new Pair(savedState, this.style != null && !this.style.IsEmpty() ? ((IStateManager)this.style).SaveViewState() : null);
		}
		
		/// <summary>
		/// Tells this class to begin tracking its ViewState.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable( false )]
		public override void TrackViewState()
		{
			base.TrackViewState();
			// A style that does not exist yet is skipped here. The Style getter later creates it
			// already tracking, because IsTrackingViewState is then true.
			if ( this.style != null )
				((IStateManager)this.Style).TrackViewState();
		}

		/// <summary>
		/// Override of ToString method.
		/// </summary>
		public override string ToString( )
		{
			if (!ShouldSerialize())
				return string.Empty;
			
			return SR.GetString("LS_HasData");
		}
	}
}
