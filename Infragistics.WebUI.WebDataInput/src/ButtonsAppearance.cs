/*
 * Holds the look of a set of buttons: four lazily created styles (normal, hover, pressed and
 * disabled) and the custom button's image URLs, tooltip, display and image options, kept in a
 * lazily created StateBag under one-letter keys. Getters fall back to defaults when nothing is
 * stored, so an empty bag reads as all defaults. The class does its own view-state work:
 * TrackViewState passes tracking on to the bag and to any styles that exist, and members created
 * later begin tracking through the shared isTrackingViewState flag. SaveViewState packs the bag
 * and the styles into one five-slot array, and LoadViewState unpacks it, creating members as
 * needed.
 */
namespace Infragistics.WebUI.WebDataInput
{
	using System.ComponentModel;
	using System.Drawing.Design;
	using System.Web.UI;
	using Style = Infragistics.WebUI.Shared.Style;

	/// <summary>
	/// The styles of all buttons and the images, tooltip and place of the custom button.
	/// </summary>
	public class ButtonsAppearance : IStateManager
	{
		#region (constants ids)

		/// <summary>
		/// All properties share one StateBag, so each key must differ from every other key in this
		/// region.
		/// </summary>
		private const string CustomButtonImageUrlID			= "A";
		private const string CustomButtonHoverImageUrlID	= "B";
		private const string CustomButtonPressedImageUrlID	= "C";
		private const string CustomButtonDisabledImageUrlID	= "D";
		private const string CustomButtonTooltipID			= "E";
		private const string CustomButtonDisplayID			= "F";
		private const string CustomButtonDefaultTriangleImagesID = "G";
		private const string StretchedImagesID				= "H";

		#endregion (constants ids)

		#region Properties

		/// <summary>
		/// The index given to GetStyle fixes the style's slot in styles, and so its place in saved
		/// state: slot 0 to 3 is saved at array position 1 to 4.
		/// </summary>
		[NotifyParentProperty(true), PersistenceMode(PersistenceMode.InnerProperty)]
		public Style ButtonStyle { get { return GetStyle( 0 ); } }

		[NotifyParentProperty(true), PersistenceMode(PersistenceMode.InnerProperty)]
		public Style ButtonHoverStyle { get { return GetStyle( 1 ); } }

		[NotifyParentProperty(true), PersistenceMode(PersistenceMode.InnerProperty)]
		public Style ButtonPressedStyle { get { return GetStyle( 2 ); } }

		[NotifyParentProperty(true), PersistenceMode(PersistenceMode.InnerProperty)]
		public Style ButtonDisabledStyle { get { return GetStyle( 3 ); } }

		[Editor( typeof( Infragistics.WebUI.Design.FilePathUIEditor ), typeof(UITypeEditor) ), DefaultValue(""), NotifyParentProperty(true)]
		public string CustomButtonImageUrl
		{
			// A missing entry reads as the empty string, which matches the DefaultValue of "".
			get { return GetString( CustomButtonImageUrlID ); }
			set { this.ViewState[ CustomButtonImageUrlID ] = value; }
		}

		[Editor( typeof( Infragistics.WebUI.Design.FilePathUIEditor ), typeof(UITypeEditor) ), DefaultValue(""), NotifyParentProperty(true)]
		public string CustomButtonHoverImageUrl
		{
			get { return GetString( CustomButtonHoverImageUrlID ); }
			set { this.ViewState[ CustomButtonHoverImageUrlID ] = value; }
		}

		[Editor( typeof( Infragistics.WebUI.Design.FilePathUIEditor ), typeof(UITypeEditor) ), DefaultValue(""), NotifyParentProperty(true)]
		public string CustomButtonPressedImageUrl
		{
			get { return GetString( CustomButtonPressedImageUrlID ); }
			set { this.ViewState[ CustomButtonPressedImageUrlID ] = value; }
		}

		[Editor( typeof( Infragistics.WebUI.Design.FilePathUIEditor ), typeof(UITypeEditor) ), DefaultValue(""), NotifyParentProperty(true)]
		public string CustomButtonDisabledImageUrl
		{
			get { return GetString( CustomButtonDisabledImageUrlID ); }
			set { this.ViewState[ CustomButtonDisabledImageUrlID ] = value; }
		}

		[DefaultValue(""), NotifyParentProperty(true)]
		public string CustomButtonTooltip
		{
			get { return GetString( CustomButtonTooltipID ); }
			set { this.ViewState[ CustomButtonTooltipID ] = value; }
		}

		[DefaultValue( ButtonDisplay.None ), NotifyParentProperty(true)]
		public ButtonDisplay CustomButtonDisplay
		{
			get
			{
				// A type test instead of a cast makes a missing entry return None, the same value
				// as the DefaultValue attribute.
				object o = this.ViewState[ CustomButtonDisplayID ];
				return o is ButtonDisplay ? (ButtonDisplay)o : ButtonDisplay.None;
			}
			set { this.ViewState[ CustomButtonDisplayID ] = value; }
		}

		[DefaultValue( DefaultTriangleImages.Normal ), NotifyParentProperty(true)]
		public DefaultTriangleImages CustomButtonDefaultTriangleImages
		{
			get
			{
				object o = this.ViewState[ CustomButtonDefaultTriangleImagesID ];
				return o is DefaultTriangleImages ? (DefaultTriangleImages)o : DefaultTriangleImages.Normal;
			}
			set { this.ViewState[ CustomButtonDefaultTriangleImagesID ] = value; }
		}

		/// <summary>
		/// Stretches the button images over their cells.
		/// </summary>
		[DefaultValue( false ), NotifyParentProperty(true)]
		public bool StretchedImages
		{
			get
			{
				object o = this.ViewState[ StretchedImagesID ];
				return o is bool ? (bool)o : false;
			}
			set { this.ViewState[ StretchedImagesID ] = value; }
		}

		/// <summary>
		/// The bag is created on first use, and it starts tracking if tracking has already begun,
		/// so later changes are marked dirty and saved; new StateBag(false) makes the keys
		/// case-sensitive.
		/// </summary>
		internal StateBag ViewState
		{
			get
			{
				if ( this.viewState == null )
				{
					this.viewState = new StateBag( false );
					if ( this.isTrackingViewState )
						((IStateManager)this.viewState).TrackViewState();
				}
				return this.viewState;
			}
		}

		#endregion Properties

		#region Ctor

		/// <summary>
		/// Starting to track here, before any member exists, works because the bag and the styles
		/// pick up isTrackingViewState when they are created.
		/// </summary>
		internal ButtonsAppearance( WebTextEdit owner, bool trackViewState )
		{
			if ( trackViewState )
				((IStateManager)this).TrackViewState();
		}

		#endregion Ctor

		#region Methods

		private string GetString( string id )
		{
			object o = this.ViewState[ id ];
			// A missing or non-string entry gives "", so the string properties never return null.
			return o is string ? (string)o : "";
		}

		/// <summary>
		/// Creates the style for slot i on first request with the current tracking flag; i must be
		/// 0 to 3 or the array access throws.
		/// </summary>
		private Style GetStyle( int i )
		{
			if ( this.styles[i] == null )
				this.styles[i] = new Style( this.isTrackingViewState );
			return this.styles[i];
		}

		/// <summary>
		/// Reads the fields rather than ViewState or GetStyle, so the check never creates a bag or
		/// a style.
		/// </summary>
		internal bool HasData()
		{
			if ( this.viewState != null && this.viewState.Count > 0 )
				return true;
			foreach ( Style style in this.styles )
				if ( style != null && !style.IsEmpty() )
					return true;
			return false;
		}

		/// <summary>
		/// Clears the contents but keeps the bag and the styles, so their tracking state stays as
		/// it is.
		/// </summary>
		public void Reset()
		{
			if ( this.viewState != null )
				this.viewState.Clear();
			foreach ( Style style in this.styles )
				if ( style != null )
					style.Reset();
		}

		#endregion Methods

		#region private members

		private StateBag viewState;
		/// <summary>
		/// A slot stays null until GetStyle or LoadViewState first asks for it.
		/// </summary>
		private Style[] styles = new Style[4];

		#endregion private members

		#region IStateManager stuff

		private bool isTrackingViewState = false;
		bool IStateManager.IsTrackingViewState { get { return this.isTrackingViewState; } }

		/// <summary>
		/// The state is the bag's followed by the four styles', or null when all are null.
		/// </summary>
		object IStateManager.SaveViewState()
		{
			// Slot 0 holds the bag's state and slots 1 to 4 the styles'; an absent or unchanged
			// member leaves its slot null. If only the hover style changed, only state[2] is set
			// and any becomes true.
			object[] state = new object[5];
			bool any = false;
			if ( this.viewState != null )
				any = ( state[0] = ((IStateManager)this.viewState).SaveViewState() ) != null;
			for ( int i = 0; i < 4; i++ )
				if ( this.styles[i] != null )
					any |= ( state[i + 1] = ((IStateManager)this.styles[i]).SaveViewState() ) != null;
			// Returning null when nothing changed lets the caller skip this object altogether.
			return any ? state : null;
		}

		void IStateManager.LoadViewState( object savedState )
		{
			// Null or anything other than an object array is ignored, and the current state stays
			// as it is.
			object[] state = savedState as object[];
			if ( state == null )
				return;
			if ( state[0] != null )
				((IStateManager)this.ViewState).LoadViewState( state[0] );
			for ( int i = 0; i < 4; i++ )
				if ( state[i + 1] != null )
					((IStateManager)GetStyle( i )).LoadViewState( state[i + 1] );
		}

		void IStateManager.TrackViewState()
		{
			// The flag is set first, so members created later also start tracking.
			this.isTrackingViewState = true;
			if ( this.viewState != null )
				((IStateManager)this.viewState).TrackViewState();
			foreach ( Style style in this.styles )
				if ( style != null )
					((IStateManager)style).TrackViewState();
		}

		#endregion IStateManager stuff
	}
}
