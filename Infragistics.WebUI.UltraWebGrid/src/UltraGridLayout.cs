/*
 * Holds the grid-wide settings in the base ViewState and owns the bands, rows, selections and five
 * styles. It also owns lazily built sub-objects such as the pager, image URLs, client events,
 * AddNew and GroupBy boxes and the default AddNew row. Bands read its ...Default settings and
 * styles whenever their own values are unset. A sub-object created after TrackViewState starts
 * tracking at once, while TrackViewState reaches those built earlier, so every existing part ends
 * up tracking. SaveViewState writes an eleven-slot array that LoadViewState reads back by
 * position, loading bands before rows and finishing with the grid's client state.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.WebUI.Shared;

namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// The grid's settings: its bands and rows, the defaults that bands and columns resolve to, its styles and sub-objects.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class UltraGridLayout : WebComponentBase
	{
		/// <summary>
		/// Slot numbers for the styles array. Slot 0 is the frame, which bands have no counterpart
		/// for, so band and layout indexes for the same kind of style differ by one.
		/// </summary>
		private const int FrameStyleIndex = 0, HeaderStyleIndex = 1, RowStyleIndex = 2, FooterStyleIndex = 3, RowSelectorStyleIndex = 4;
		/// <summary>
		/// Null until first read. SaveViewState writes null for untouched styles, and LoadViewState
		/// creates only those with saved state.
		/// </summary>
		private readonly GridItemStyle[] styles = new GridItemStyle[5];
		private BandsCollection bands;
		private RowsCollection rows;
		private UltraWebGrid grid;
		private Pager pager;
		private ImageUrls imageUrls;
		private ClientSideEvents clientSideEvents;
		private AddNewBox addNewBox;
		private GroupByBox groupByBox;
		private AddNewRow addNewRowDefault;
		private StateChanges stateChanges;
		/// <summary>
		/// Built once in the constructor with a reference to this layout. They are not part of the
		/// state that SaveViewState writes.
		/// </summary>
		internal SelectedRowsCollection selectedRows;
		internal SelectedCellsCollection selectedCells;
		internal SelectedColsCollection selectedColumns;

		/// <summary>The grid's name on the client.</summary>
		[Browsable(false)]
		public string Name { get; set; }

		public UltraGridLayout()
		{
			this.bands = new BandsCollection();
			// bands.Lo is set here and again in setBands, so a bands collection held by this
			// layout always points back at it.
			this.bands.Lo = this;
			this.rows = new RowsCollection();
			this.selectedRows = new SelectedRowsCollection( this );
			this.selectedCells = new SelectedCellsCollection( this );
			this.selectedColumns = new SelectedColsCollection( this );
		}

		private T Get<T>( string key, T defaultValue )
		{
			object o = ViewState[key];
			return o == null ? defaultValue : (T)o;
		}

		/// <summary>The grid that owns the layout.</summary>
		[Browsable(false)]
		public UltraWebGrid Grid
		{
			get { return this.grid; }
			// Setting Grid also passes it to ImageUrls, which reading the property creates if
			// needed. An ImageUrls created later copies grid itself when built.
			set { this.grid = value; ImageUrls.grid = value; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public BandsCollection Bands { get { return this.bands; } }

		internal void setBands( BandsCollection bands )
		{
			this.bands = bands;
			// When Adopt hands over the replaced layout's collection, its Lo moves to this layout.
			bands.Lo = this;
		}

		/// <summary>Takes from the layout that this one replaces what this one has none of: its settings, frame style, bands and rows.</summary>
		internal void Adopt( UltraGridLayout replaced )
		{
			// Only keys this layout has no value for are copied, so settings already made here
			// win. For example, a replaced ViewType is kept only if this layout never set
			// ViewType.
			foreach ( string key in replaced.ViewState.Keys )
				if ( ViewState[key] == null )
					ViewState[key] = replaced.ViewState[key];
			// The frame style is merged rather than replaced, and reading FrameStyle on either
			// layout creates it if missing.
			FrameStyle.MergeWith( replaced.FrameStyle );
			// Bands and rows are taken whole, and only when this layout has none of its own; a
			// layout with even one band keeps its own set.
			if ( this.bands.Count == 0 )
				setBands( replaced.bands );
			if ( this.rows.Count == 0 )
				this.rows = replaced.rows;
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RowsCollection Rows
		{
			get { return this.rows; }
			set { this.rows = value; }
		}

		#region Settings
		[DefaultValue(LoadOnDemand.NotSet), NotifyParentProperty(true)]
		public LoadOnDemand LoadOnDemand { get { return Get( "LoadOnDemand", LoadOnDemand.NotSet ); } set { ViewState["LoadOnDemand"] = value; } }

		[DefaultValue(ReadOnly.NotSet), NotifyParentProperty(true)]
		public ReadOnly ReadOnly { get { return Get( "ReadOnly", ReadOnly.NotSet ); } set { ViewState["ReadOnly"] = value; } }

		/// <summary>
		/// Unlike most settings here, ViewType has no NotSet: an unset value reads as Hierarchical.
		/// </summary>
		[DefaultValue(ViewType.Hierarchical), NotifyParentProperty(true)]
		public ViewType ViewType { get { return Get( "ViewType", ViewType.Hierarchical ); } set { ViewState["ViewType"] = value; } }

		[DefaultValue(AllowColumnMoving.NotSet), NotifyParentProperty(true)]
		public AllowColumnMoving AllowColumnMovingDefault { get { return Get( "AllowColumnMovingDefault", AllowColumnMoving.NotSet ); } set { ViewState["AllowColumnMovingDefault"] = value; } }

		[DefaultValue(AllowSizing.NotSet), NotifyParentProperty(true)]
		public AllowSizing AllowSizingDefault { get { return Get( "AllowSizingDefault", AllowSizing.NotSet ); } set { ViewState["AllowSizingDefault"] = value; } }

		[DefaultValue(HeaderClickAction.NotSet), NotifyParentProperty(true)]
		public HeaderClickAction HeaderClickActionDefault { get { return Get( "HeaderClickActionDefault", HeaderClickAction.NotSet ); } set { ViewState["HeaderClickActionDefault"] = value; } }

		/// <summary>
		/// 0 here, unlike the band's -1, is a real value, and bands with CellPadding -1 resolve to
		/// it.
		/// </summary>
		[DefaultValue(0), NotifyParentProperty(true)]
		public int CellPaddingDefault { get { return Get( "CellPaddingDefault", 0 ); } set { ViewState["CellPaddingDefault"] = value; } }

		[DefaultValue(0), NotifyParentProperty(true)]
		public int CellSpacingDefault { get { return Get( "CellSpacingDefault", 0 ); } set { ViewState["CellSpacingDefault"] = value; } }

		[DefaultValue(UltraGridLines.Both), NotifyParentProperty(true)]
		public UltraGridLines GridLinesDefault { get { return Get( "GridLinesDefault", UltraGridLines.Both ); } set { ViewState["GridLinesDefault"] = value; } }

		[DefaultValue(BorderCollapse.NotSet), NotifyParentProperty(true)]
		public BorderCollapse BorderCollapseDefault { get { return Get( "BorderCollapseDefault", BorderCollapse.NotSet ); } set { ViewState["BorderCollapseDefault"] = value; } }

		[DefaultValue(ShowMarginInfo.NotSet), NotifyParentProperty(true)]
		public ShowMarginInfo ColHeadersVisibleDefault { get { return Get( "ColHeadersVisibleDefault", ShowMarginInfo.NotSet ); } set { ViewState["ColHeadersVisibleDefault"] = value; } }

		[DefaultValue(ShowMarginInfo.NotSet), NotifyParentProperty(true)]
		public ShowMarginInfo ColFootersVisibleDefault { get { return Get( "ColFootersVisibleDefault", ShowMarginInfo.NotSet ); } set { ViewState["ColFootersVisibleDefault"] = value; } }

		[DefaultValue(GroupByColumnsHidden.NotSet), NotifyParentProperty(true)]
		public GroupByColumnsHidden GroupByColumnsHiddenDefault { get { return Get( "GroupByColumnsHiddenDefault", GroupByColumnsHidden.NotSet ); } set { ViewState["GroupByColumnsHiddenDefault"] = value; } }

		/// <summary>
		/// Bands with Indentation -1 resolve to this, so by default band rows indent by 22, shown
		/// as "22px" when rendered in pixels.
		/// </summary>
		[DefaultValue(22), NotifyParentProperty(true)]
		public int IndentationDefault { get { return Get( "IndentationDefault", 22 ); } set { ViewState["IndentationDefault"] = value; } }

		[DefaultValue(IndentationType.NotSet), NotifyParentProperty(true)]
		public IndentationType IndentationTypeDefault { get { return Get( "IndentationTypeDefault", IndentationType.NotSet ); } set { ViewState["IndentationTypeDefault"] = value; } }

		[DefaultValue(RowSelectors.NotSet), NotifyParentProperty(true)]
		public RowSelectors RowSelectorsDefault { get { return Get( "RowSelectorsDefault", RowSelectors.NotSet ); } set { ViewState["RowSelectorsDefault"] = value; } }

		[NotifyParentProperty(true)]
		public Unit RowHeightDefault { get { return Get( "RowHeightDefault", Unit.Empty ); } set { ViewState["RowHeightDefault"] = value; } }

		/// <summary>
		/// Only the band at index 0 reads this, through its HasStationaryHeader and
		/// HasStationaryFooter.
		/// </summary>
		[DefaultValue(StationaryMargins.No), NotifyParentProperty(true)]
		public StationaryMargins StationaryMargins { get { return Get( "StationaryMargins", StationaryMargins.No ); } set { ViewState["StationaryMargins"] = value; } }

		[DefaultValue(false), NotifyParentProperty(true)]
		public bool StationaryMarginsOutlookGroupBy { get { return Get( "StationaryMarginsOutlookGroupBy", false ); } set { ViewState["StationaryMarginsOutlookGroupBy"] = value; } }

		[DefaultValue(false), NotifyParentProperty(true)]
		public bool UseFixedHeaders { get { return Get( "UseFixedHeaders", false ); } set { ViewState["UseFixedHeaders"] = value; } }

		[DefaultValue(false), NotifyParentProperty(true)]
		public bool Section508Compliant { get { return Get( "Section508Compliant", false ); } set { ViewState["Section508Compliant"] = value; } }

		[DefaultValue(false), NotifyParentProperty(true)]
		public bool CompactRendering { get { return Get( "CompactRendering", false ); } set { ViewState["CompactRendering"] = value; } }

		/// <summary>
		/// When false, a band's Merged styles hold only the band's own values.
		/// </summary>
		[DefaultValue(true), NotifyParentProperty(true)]
		public bool MergeStyles { get { return Get( "MergeStyles", true ); } set { ViewState["MergeStyles"] = value; } }

		/// <summary>The number of rows that an XmlHTTP request loads at a time; 0 for all.</summary>
		[DefaultValue(0), NotifyParentProperty(true)]
		public int RowsRange { get { return Get( "RowsRange", 0 ); } set { ViewState["RowsRange"] = value; } }
		#endregion Settings

		#region Styles
		private GridItemStyle GetStyle( int index )
		{
			// The new style starts tracking only if the layout already is; styles made before that
			// are reached later by TrackViewState.
			if ( this.styles[index] == null )
				this.styles[index] = new GridItemStyle( IsTrackingViewState );
			return this.styles[index];
		}

		/// <summary>The style of the grid's frame.</summary>
		[NotifyParentProperty(true), PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GridItemStyle FrameStyle { get { return GetStyle( FrameStyleIndex ); } }

		[NotifyParentProperty(true), PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GridItemStyle HeaderStyleDefault { get { return GetStyle( HeaderStyleIndex ); } }

		[NotifyParentProperty(true), PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GridItemStyle RowStyleDefault { get { return GetStyle( RowStyleIndex ); } }

		[NotifyParentProperty(true), PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GridItemStyle FooterStyleDefault { get { return GetStyle( FooterStyleIndex ); } }

		[NotifyParentProperty(true), PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GridItemStyle RowSelectorStyleDefault { get { return GetStyle( RowSelectorStyleIndex ); } }

		/// <summary>A copy of the style, to be merged with those of lower levels.</summary>
		internal static GridItemStyle Copy( GridItemStyle style )
		{
			// Always a fresh object, so callers can merge lower levels into the result without
			// altering the layout's default.
			GridItemStyle copy = new GridItemStyle();
			copy.CopyFrom( style );
			return copy;
		}

		internal GridItemStyle HeaderStyleMerged { get { return Copy( HeaderStyleDefault ); } }
		internal GridItemStyle RowStyleMerged { get { return Copy( RowStyleDefault ); } }
		internal GridItemStyle FooterStyleMerged { get { return Copy( FooterStyleDefault ); } }
		#endregion Styles

		#region Sub-objects
		[NotifyParentProperty(true), PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Pager Pager
		{
			get
			{
				// Pager, like the sub-objects below, is built on first read and given this layout
				// where it needs it. It tracks at once only if the layout is already tracking.
				if ( this.pager == null )
				{
					this.pager = new Pager();
					this.pager.lo = this;
					if ( IsTrackingViewState ) this.pager.TrackViewState();
				}
				return this.pager;
			}
		}

		[NotifyParentProperty(true), PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ImageUrls ImageUrls
		{
			get
			{
				if ( this.imageUrls == null )
				{
					this.imageUrls = new ImageUrls();
					this.imageUrls.grid = this.grid;
					if ( IsTrackingViewState ) ((IStateManager)this.imageUrls).TrackViewState();
				}
				return this.imageUrls;
			}
		}

		[NotifyParentProperty(true), PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ClientSideEvents ClientSideEvents
		{
			get
			{
				if ( this.clientSideEvents == null )
				{
					this.clientSideEvents = new ClientSideEvents();
					if ( IsTrackingViewState ) this.clientSideEvents.TrackViewState();
				}
				return this.clientSideEvents;
			}
		}

		[NotifyParentProperty(true), PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AddNewBox AddNewBox
		{
			get
			{
				if ( this.addNewBox == null )
				{
					this.addNewBox = new AddNewBox();
					this.addNewBox.lo = this;
					if ( IsTrackingViewState ) this.addNewBox.TrackViewState();
				}
				return this.addNewBox;
			}
		}

		[Browsable(false)]
		public bool HasAddNewBox { get { return this.addNewBox != null; } }

		[NotifyParentProperty(true), PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GroupByBox GroupByBox
		{
			get
			{
				if ( this.groupByBox == null )
				{
					this.groupByBox = new GroupByBox();
					this.groupByBox.lo = this;
					if ( IsTrackingViewState ) this.groupByBox.TrackViewState();
				}
				return this.groupByBox;
			}
		}

		/// <summary>The AddNew row settings that bands take unless they set their own.</summary>
		[NotifyParentProperty(true), PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AddNewRow AddNewRowDefault
		{
			get
			{
				if ( this.addNewRowDefault == null )
				{
					this.addNewRowDefault = new AddNewRow();
					// Linked through Layout, while a band's AddNewRow is linked through Band.
					this.addNewRowDefault.Layout = this;
					if ( IsTrackingViewState ) this.addNewRowDefault.TrackViewState();
				}
				return this.addNewRowDefault;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public StateChanges StateChanges
		{
			get
			{
				// Created on first read, and not part of the saved state.
				if ( this.stateChanges == null )
					this.stateChanges = new StateChanges();
				return this.stateChanges;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SelectedRowsCollection SelectedRows { get { return this.selectedRows; } }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SelectedCellsCollection SelectedCells { get { return this.selectedCells; } }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SelectedColsCollection SelectedColumns { get { return this.selectedColumns; } }

		/// <summary>The row that the user activated on the client.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraGridRow ActiveRow { get; set; }

		/// <summary>The cell that the user activated on the client.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraGridCell ActiveCell { get; set; }
		#endregion Sub-objects

		#region Browser
		private static HttpBrowserCapabilities Browser
		{
			// Null outside a web request, and every browser check below then reports false.
			get { return HttpContext.Current == null ? null : HttpContext.Current.Request.Browser; }
		}

		/// <summary>True for a browser of the Netscape family (Netscape, Mozilla, Firefox).</summary>
		internal bool IsNetscape()
		{
			HttpBrowserCapabilities browser = Browser;
			// Compares the reported browser name exactly against three values. Any other name,
			// including one cased differently, gives false.
			return browser != null && ( browser.Browser == "Netscape" || browser.Browser == "Mozilla" || browser.Browser == "Firefox" );
		}

		/// <summary>True for a Netscape-family browser that gets the DHTML markup (version 6 on).</summary>
		internal bool IsNetscapeUpLevelBrowser()
		{
			// Browser is read again here. It cannot be null once IsNetscape has returned true.
			// MajorVersion 5 passes; 4 does not.
			return IsNetscape() && Browser.MajorVersion >= 5;
		}

		/// <summary>True for a browser that runs the scripts but is not Internet Explorer.</summary>
		internal bool IsMiddleLevelBrowser()
		{
			HttpBrowserCapabilities browser = Browser;
			// Any browser whose name is not exactly "IE" and that reports ECMAScript version 1 or
			// later counts, so the family tested above passes here as well.
			return browser != null && browser.Browser != "IE" && browser.EcmaScriptVersion.Major >= 1;
		}
		#endregion Browser

		#region View state
		private static object Save( IStateManager part )
		{
			// A part never created saves null, which LoadViewState reads as nothing to load.
			return part == null ? null : part.SaveViewState();
		}

		private static void Track( IStateManager part )
		{
			if ( part != null )
				part.TrackViewState();
		}

		public override void TrackViewState()
		{
			// The base call starts tracking the settings. The loop and the calls after it reach
			// only parts already created, since Track skips nulls.
			base.TrackViewState();
			foreach ( GridItemStyle style in this.styles )
				Track( style );
			Track( this.pager );
			Track( this.imageUrls );
			Track( this.clientSideEvents );
			Track( this.addNewBox );
			Track( this.groupByBox );
			Track( this.addNewRowDefault );
		}

		/// <summary>The settings, then the bands with their columns, then the rows with their cells.</summary>
		public override object SaveViewState()
		{
			object[] styleStates = new object[this.styles.Length];
			for ( int i = 0; i < this.styles.Length; i++ )
				styleStates[i] = Save( this.styles[i] );
			// Slots: 0 settings, 1 styles, 2 to 7 the sub-objects in the order listed, 8 bands, 9
			// rows, 10 the grid's client state. LoadViewState reads each by this position.
			return new object[] { base.SaveViewState(), styleStates, Save( this.pager ), Save( this.imageUrls ), Save( this.clientSideEvents ),
				Save( this.addNewBox ), Save( this.groupByBox ), Save( this.addNewRowDefault ), this.bands.SaveViewState(), this.rows.SaveViewState(),
				this.grid == null ? null : this.grid.SaveClientState() };
		}

		public override void LoadViewState( object savedState )
		{
			// Anything other than an object array, including null, leaves the layout unchanged.
			object[] state = savedState as object[];
			if ( state == null )
				return;
			base.LoadViewState( state[0] );
			object[] styleStates = (object[])state[1];
			for ( int i = 0; i < this.styles.Length; i++ )
				if ( styleStates[i] != null )
					((IStateManager)GetStyle( i )).LoadViewState( styleStates[i] );
			// Going through the properties creates each sub-object, with its links to this layout,
			// before state is loaded into it.
			if ( state[2] != null ) Pager.LoadViewState( state[2] );
			if ( state[3] != null ) ((IStateManager)ImageUrls).LoadViewState( state[3] );
			if ( state[4] != null ) ClientSideEvents.LoadViewState( state[4] );
			if ( state[5] != null ) AddNewBox.LoadViewState( state[5] );
			if ( state[6] != null ) GroupByBox.LoadViewState( state[6] );
			if ( state[7] != null ) AddNewRowDefault.LoadViewState( state[7] );
			// Bands load before rows because rows take the first band, or null when there is none,
			// to rebuild against.
			this.bands.LoadViewState( state[8] );
			this.rows.LoadViewState( state[9], this.bands.Count > 0 ? this.bands[0] : null );
			// Client state is applied last, after bands and rows exist, and only when the layout
			// has a grid; without one, the saved value is dropped.
			if ( state[10] != null && this.grid != null )
				this.grid.LoadClientState( (string[])state[10] );
		}
		#endregion View state

		public override string ToString()
		{
			return string.Empty;
		}
	}
}
