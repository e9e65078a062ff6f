using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Infragistics.WebUI.Shared
{
	/// <summary>
	/// The mouse cursors that a style can set. The names are written out as CSS.
	/// </summary>
	public enum Cursors
	{
		NotSet,
		Default,
		Auto,
		Crosshair,
		Hand,
		Pointer,
		Move,
		Text,
		Wait,
		Help,
		Progress,
	}

	/// <summary>
	/// Four sides, each a Unit, kept in their own view state.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class Rectangle : IStateManager
	{
		private StateBag viewState = new StateBag();

		private Unit Get( string key )
		{
			object o = this.viewState[key];
			return o == null ? Unit.Empty : (Unit)o;
		}

		[NotifyParentProperty(true), DefaultValue(typeof(Unit), "")]
		public Unit Top { get { return Get( "Top" ); } set { this.viewState["Top"] = value; } }

		[NotifyParentProperty(true), DefaultValue(typeof(Unit), "")]
		public Unit Left { get { return Get( "Left" ); } set { this.viewState["Left"] = value; } }

		[NotifyParentProperty(true), DefaultValue(typeof(Unit), "")]
		public Unit Bottom { get { return Get( "Bottom" ); } set { this.viewState["Bottom"] = value; } }

		[NotifyParentProperty(true), DefaultValue(typeof(Unit), "")]
		public Unit Right { get { return Get( "Right" ); } set { this.viewState["Right"] = value; } }

		/// <summary>
		/// True when no side is set.
		/// </summary>
		public bool IsEmpty()
		{
			return Top.IsEmpty && Left.IsEmpty && Bottom.IsEmpty && Right.IsEmpty;
		}

		/// <summary>
		/// Takes over the sides that the source has set.
		/// </summary>
		public void Copy( Rectangle source )
		{
			if ( source == null )
				return;
			if ( !source.Top.IsEmpty ) Top = source.Top;
			if ( !source.Left.IsEmpty ) Left = source.Left;
			if ( !source.Bottom.IsEmpty ) Bottom = source.Bottom;
			if ( !source.Right.IsEmpty ) Right = source.Right;
		}

		public void Reset()
		{
			this.viewState.Clear();
		}

		/// <summary>
		/// The sides as a CSS value: top right bottom left.
		/// </summary>
		internal string ToCss()
		{
			return Side( Top ) + " " + Side( Right ) + " " + Side( Bottom ) + " " + Side( Left );
		}

		private static string Side( Unit unit )
		{
			return unit.IsEmpty ? "0" : unit.ToString( System.Globalization.CultureInfo.InvariantCulture );
		}

		public override string ToString()
		{
			return IsEmpty() ? string.Empty : ToCss();
		}

		bool IStateManager.IsTrackingViewState { get { return ((IStateManager)this.viewState).IsTrackingViewState; } }
		void IStateManager.TrackViewState() { ((IStateManager)this.viewState).TrackViewState(); }
		object IStateManager.SaveViewState() { return ((IStateManager)this.viewState).SaveViewState(); }
		void IStateManager.LoadViewState( object state ) { if ( state != null ) ((IStateManager)this.viewState).LoadViewState( state ); }
	}

	/// <summary>
	/// The space between an element's border and its content.
	/// </summary>
	public class Padding : Rectangle
	{
	}

	/// <summary>
	/// The space around an element's border.
	/// </summary>
	public class Margin : Rectangle
	{
	}

	/// <summary>
	/// Style, colour and width of each side of a border, over the style's border settings.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class BorderDetails : IStateManager
	{
		private static readonly string[] Sides = { "Top", "Left", "Bottom", "Right" };
		private StateBag viewState = new StateBag();

		private BorderStyle GetStyle( string side )
		{
			object o = this.viewState["Style" + side];
			return o == null ? BorderStyle.NotSet : (BorderStyle)o;
		}

		private Color GetColor( string side )
		{
			object o = this.viewState["Color" + side];
			return o == null ? Color.Empty : (Color)o;
		}

		private Unit GetWidth( string side )
		{
			object o = this.viewState["Width" + side];
			return o == null ? Unit.Empty : (Unit)o;
		}

		[NotifyParentProperty(true), DefaultValue(BorderStyle.NotSet)]
		public BorderStyle StyleTop { get { return GetStyle( "Top" ); } set { this.viewState["StyleTop"] = value; } }
		[NotifyParentProperty(true), DefaultValue(BorderStyle.NotSet)]
		public BorderStyle StyleLeft { get { return GetStyle( "Left" ); } set { this.viewState["StyleLeft"] = value; } }
		[NotifyParentProperty(true), DefaultValue(BorderStyle.NotSet)]
		public BorderStyle StyleBottom { get { return GetStyle( "Bottom" ); } set { this.viewState["StyleBottom"] = value; } }
		[NotifyParentProperty(true), DefaultValue(BorderStyle.NotSet)]
		public BorderStyle StyleRight { get { return GetStyle( "Right" ); } set { this.viewState["StyleRight"] = value; } }

		[NotifyParentProperty(true), TypeConverter(typeof(WebColorConverter)), DefaultValue(typeof(Color), "")]
		public Color ColorTop { get { return GetColor( "Top" ); } set { this.viewState["ColorTop"] = value; } }
		[NotifyParentProperty(true), TypeConverter(typeof(WebColorConverter)), DefaultValue(typeof(Color), "")]
		public Color ColorLeft { get { return GetColor( "Left" ); } set { this.viewState["ColorLeft"] = value; } }
		[NotifyParentProperty(true), TypeConverter(typeof(WebColorConverter)), DefaultValue(typeof(Color), "")]
		public Color ColorBottom { get { return GetColor( "Bottom" ); } set { this.viewState["ColorBottom"] = value; } }
		[NotifyParentProperty(true), TypeConverter(typeof(WebColorConverter)), DefaultValue(typeof(Color), "")]
		public Color ColorRight { get { return GetColor( "Right" ); } set { this.viewState["ColorRight"] = value; } }

		[NotifyParentProperty(true), DefaultValue(typeof(Unit), "")]
		public Unit WidthTop { get { return GetWidth( "Top" ); } set { this.viewState["WidthTop"] = value; } }
		[NotifyParentProperty(true), DefaultValue(typeof(Unit), "")]
		public Unit WidthLeft { get { return GetWidth( "Left" ); } set { this.viewState["WidthLeft"] = value; } }
		[NotifyParentProperty(true), DefaultValue(typeof(Unit), "")]
		public Unit WidthBottom { get { return GetWidth( "Bottom" ); } set { this.viewState["WidthBottom"] = value; } }
		[NotifyParentProperty(true), DefaultValue(typeof(Unit), "")]
		public Unit WidthRight { get { return GetWidth( "Right" ); } set { this.viewState["WidthRight"] = value; } }

		/// <summary>
		/// True when no side has a style, colour or width.
		/// </summary>
		public bool IsEmpty()
		{
			foreach ( string side in Sides )
				if ( GetStyle( side ) != BorderStyle.NotSet || !GetColor( side ).IsEmpty || !GetWidth( side ).IsEmpty )
					return false;
			return true;
		}

		/// <summary>
		/// Takes over the settings that the source has set.
		/// </summary>
		public void CopyFrom( BorderDetails source )
		{
			if ( source == null )
				return;
			foreach ( string side in Sides )
			{
				if ( source.GetStyle( side ) != BorderStyle.NotSet ) this.viewState["Style" + side] = source.GetStyle( side );
				if ( !source.GetColor( side ).IsEmpty ) this.viewState["Color" + side] = source.GetColor( side );
				if ( !source.GetWidth( side ).IsEmpty ) this.viewState["Width" + side] = source.GetWidth( side );
			}
		}

		public void Reset()
		{
			this.viewState.Clear();
		}

		/// <summary>
		/// Adds a border-{side}-style, -color and -width declaration for each side that is set.
		/// </summary>
		internal void FillStyleAttributes( CssStyleCollection attributes )
		{
			foreach ( string side in Sides )
			{
				string name = "border-" + side.ToLowerInvariant();
				if ( GetStyle( side ) != BorderStyle.NotSet )
					attributes.Add( name + "-style", GetStyle( side ).ToString().ToLowerInvariant() );
				if ( !GetColor( side ).IsEmpty )
					attributes.Add( name + "-color", ColorTranslator.ToHtml( GetColor( side ) ) );
				if ( !GetWidth( side ).IsEmpty )
					attributes.Add( name + "-width", GetWidth( side ).ToString( System.Globalization.CultureInfo.InvariantCulture ) );
			}
		}

		public override string ToString()
		{
			return IsEmpty() ? string.Empty : SR.GetString( "LS_HasData" );
		}

		bool IStateManager.IsTrackingViewState { get { return ((IStateManager)this.viewState).IsTrackingViewState; } }
		void IStateManager.TrackViewState() { ((IStateManager)this.viewState).TrackViewState(); }
		object IStateManager.SaveViewState() { return ((IStateManager)this.viewState).SaveViewState(); }
		void IStateManager.LoadViewState( object state ) { if ( state != null ) ((IStateManager)this.viewState).LoadViewState( state ); }
	}

	/// <summary>
	/// The style of the controls: the web control style with a background image, a cursor,
	/// padding, margin, per-side borders and custom CSS rules.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class Style : System.Web.UI.WebControls.Style, IStateManager
	{
		// Marks the base style as set when only an added member holds a value, so that a web
		// control still renders it.
		private const int ExtendedBit = 0x40000000;

		private Padding padding;
		private Margin margin;
		private BorderDetails borderDetails;

		public Style() : this( false )
		{
		}

		public Style( bool trackViewState )
		{
			if ( trackViewState )
				((IStateManager)this).TrackViewState();
		}

		[NotifyParentProperty(true), DefaultValue("")]
		public string BackgroundImage
		{
			get
			{
				object o = ViewState["BackgroundImage"];
				return o == null ? string.Empty : (string)o;
			}
			set
			{
				ViewState["BackgroundImage"] = value;
				SetBit( ExtendedBit );
			}
		}

		[NotifyParentProperty(true), DefaultValue(Cursors.NotSet)]
		public Cursors Cursor
		{
			get
			{
				object o = ViewState["Cursor"];
				return o == null ? Cursors.NotSet : (Cursors)o;
			}
			set
			{
				ViewState["Cursor"] = value;
				SetBit( ExtendedBit );
			}
		}

		/// <summary>
		/// CSS declarations written after the others, as they are.
		/// </summary>
		[NotifyParentProperty(true), DefaultValue("")]
		public string CustomRules
		{
			get
			{
				object o = ViewState["CustomRules"];
				return o == null ? string.Empty : (string)o;
			}
			set
			{
				ViewState["CustomRules"] = value;
				SetBit( ExtendedBit );
			}
		}

		[NotifyParentProperty(true), PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Padding Padding
		{
			get
			{
				if ( this.padding == null )
					this.padding = (Padding)Tracked( new Padding() );
				return this.padding;
			}
		}

		[NotifyParentProperty(true), PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Margin Margin
		{
			get
			{
				if ( this.margin == null )
					this.margin = (Margin)Tracked( new Margin() );
				return this.margin;
			}
		}

		[NotifyParentProperty(true), PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public BorderDetails BorderDetails
		{
			get
			{
				if ( this.borderDetails == null )
					this.borderDetails = (BorderDetails)Tracked( new BorderDetails() );
				return this.borderDetails;
			}
		}

		private IStateManager Tracked( IStateManager part )
		{
			if ( IsTrackingViewState )
				part.TrackViewState();
			SetBit( ExtendedBit );
			return part;
		}

		/// <summary>
		/// True when no setting holds a value. Values are tested, not whether they were assigned.
		/// </summary>
		public new bool IsEmpty()
		{
			FontInfo font = Font;
			return BackColor.IsEmpty && ForeColor.IsEmpty && BorderColor.IsEmpty
				&& BorderStyle == BorderStyle.NotSet && BorderWidth.IsEmpty
				&& Height.IsEmpty && Width.IsEmpty && CssClass.Length == 0
				&& font.Names.Length == 0 && font.Size.IsEmpty && !font.Bold && !font.Italic
				&& !font.Underline && !font.Overline && !font.Strikeout
				&& BackgroundImage.Length == 0 && Cursor == Cursors.NotSet && CustomRules.Length == 0
				&& ( this.padding == null || this.padding.IsEmpty() )
				&& ( this.margin == null || this.margin.IsEmpty() )
				&& ( this.borderDetails == null || this.borderDetails.IsEmpty() );
		}

		public override void CopyFrom( System.Web.UI.WebControls.Style s )
		{
			base.CopyFrom( s );
			Style source = s as Style;
			if ( source == null || source == this )
				return;
			if ( source.BackgroundImage.Length > 0 ) BackgroundImage = source.BackgroundImage;
			if ( source.Cursor != Cursors.NotSet ) Cursor = source.Cursor;
			if ( source.CustomRules.Length > 0 ) CustomRules = source.CustomRules;
			if ( source.padding != null ) Padding.Copy( source.padding );
			if ( source.margin != null ) Margin.Copy( source.margin );
			if ( source.borderDetails != null ) BorderDetails.CopyFrom( source.borderDetails );
		}

		public override void MergeWith( System.Web.UI.WebControls.Style s )
		{
			base.MergeWith( s );
			Style source = s as Style;
			if ( source == null || source == this )
				return;
			if ( BackgroundImage.Length == 0 ) BackgroundImage = source.BackgroundImage;
			if ( Cursor == Cursors.NotSet ) Cursor = source.Cursor;
			if ( CustomRules.Length == 0 ) CustomRules = source.CustomRules;
			if ( source.padding != null && Padding.IsEmpty() ) Padding.Copy( source.padding );
			if ( source.margin != null && Margin.IsEmpty() ) Margin.Copy( source.margin );
			if ( source.borderDetails != null && BorderDetails.IsEmpty() ) BorderDetails.CopyFrom( source.borderDetails );
		}

		public override void Reset()
		{
			base.Reset();
			ViewState.Remove( "BackgroundImage" );
			ViewState.Remove( "Cursor" );
			ViewState.Remove( "CustomRules" );
			if ( this.padding != null ) this.padding.Reset();
			if ( this.margin != null ) this.margin.Reset();
			if ( this.borderDetails != null ) this.borderDetails.Reset();
		}

		/// <summary>
		/// Takes over the settings of the source: with reset, after clearing this style; without,
		/// over this style's settings (only the values that the source has set).
		/// </summary>
		public void Merge( Style source, bool reset )
		{
			if ( reset )
				Reset();
			CopyFrom( source );
		}

		/// <summary>
		/// Names the control and its property that hold this style. Only a designer would read
		/// them, and there is none at run time, so nothing is kept.
		/// </summary>
		public void SetDesignerOwner( Control owner, string propName )
		{
		}

		/// <summary>
		/// Tells a designer that the property of the control changed. Outside a designer it does nothing.
		/// </summary>
		public static void UpdateDesigner( Control owner, string propName )
		{
			if ( owner == null || owner.Site == null || !owner.Site.DesignMode )
				return;
			IComponentChangeService service = (IComponentChangeService)owner.Site.GetService( typeof( IComponentChangeService ) );
			if ( service != null )
				service.OnComponentChanged( owner, TypeDescriptor.GetProperties( owner )[propName], null, null );
		}

		protected override void FillStyleAttributes( CssStyleCollection attributes, IUrlResolutionService urlResolver )
		{
			base.FillStyleAttributes( attributes, urlResolver );
			if ( BackgroundImage.Length > 0 )
			{
				string url = urlResolver != null ? urlResolver.ResolveClientUrl( BackgroundImage ) : BackgroundImage;
				attributes.Add( "background-image", "url(" + url + ")" );
			}
			if ( Cursor != Cursors.NotSet )
				attributes.Add( "cursor", Cursor == Cursors.Hand ? "pointer" : Cursor.ToString().ToLowerInvariant() );
			if ( this.padding != null && !this.padding.IsEmpty() )
				attributes.Add( "padding", this.padding.ToCss() );
			if ( this.margin != null && !this.margin.IsEmpty() )
				attributes.Add( "margin", this.margin.ToCss() );
			if ( this.borderDetails != null )
				this.borderDetails.FillStyleAttributes( attributes );
			if ( CustomRules.Length > 0 )
			{
				foreach ( string rule in CustomRules.Split( ';' ) )
				{
					int colon = rule.IndexOf( ':' );
					if ( colon > 0 )
						attributes.Add( rule.Substring( 0, colon ).Trim(), rule.Substring( colon + 1 ).Trim() );
				}
			}
		}

		protected override object SaveViewState()
		{
			object baseState = base.SaveViewState();
			object[] parts = new object[]
			{
				this.padding == null ? null : ((IStateManager)this.padding).SaveViewState(),
				this.margin == null ? null : ((IStateManager)this.margin).SaveViewState(),
				this.borderDetails == null ? null : ((IStateManager)this.borderDetails).SaveViewState(),
			};
			if ( baseState == null && parts[0] == null && parts[1] == null && parts[2] == null )
				return null;
			return new Pair( baseState, parts );
		}

		// The base class's LoadViewState is not virtual, so IStateManager is implemented again here
		// to load the added members too.
		void IStateManager.LoadViewState( object state )
		{
			// Mono's CopyFrom and MergeWith take the font only from a style whose Font was made, so it is made for the loaded one.
			_ = Font;
			Pair pair = state as Pair;
			if ( pair == null || !( pair.Second is object[] ) )
			{
				base.LoadViewState( state );
				return;
			}
			base.LoadViewState( pair.First );
			object[] parts = (object[])pair.Second;
			if ( parts[0] != null ) ((IStateManager)Padding).LoadViewState( parts[0] );
			if ( parts[1] != null ) ((IStateManager)Margin).LoadViewState( parts[1] );
			if ( parts[2] != null ) ((IStateManager)BorderDetails).LoadViewState( parts[2] );
		}

		protected override void TrackViewState()
		{
			base.TrackViewState();
			if ( this.padding != null ) ((IStateManager)this.padding).TrackViewState();
			if ( this.margin != null ) ((IStateManager)this.margin).TrackViewState();
			if ( this.borderDetails != null ) ((IStateManager)this.borderDetails).TrackViewState();
		}

		bool IStateManager.IsTrackingViewState { get { return IsTrackingViewState; } }
		void IStateManager.TrackViewState() { TrackViewState(); }
		object IStateManager.SaveViewState() { return SaveViewState(); }
	}
}
