/*
 * Holds one band of grid rows. Its settings live in a StateBag that starts tracking at
 * construction, so every value set is saved. Styles, header and footer layouts and an AddNew row
 * are built lazily. Each public setting has an unset value (NotSet, -1 or empty), and an internal
 * Resolved twin falls back to the owning layout's default. Layout must therefore be set before any
 * Resolved, Merged or stationary-margin member is read. SaveViewState packs settings, styles,
 * AddNew row, columns and sorted-column indexes into a five-slot array, and LoadViewState reads it
 * back by position.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.WebUI.Shared;

namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// A level of the grid's rows: its columns and the settings that override the layout's defaults.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class UltraGridBand : KeyedObjectBase, IStateManager
	{
		/// <summary>
		/// Slots in the styles array. Each public style property and its Merged twin share one
		/// index, and SaveViewState writes the styles in this order.
		/// </summary>
		private const int HeaderStyleIndex = 0, RowStyleIndex = 1, FooterStyleIndex = 2, RowSelectorStyleIndex = 3;
		/// <summary>
		/// Entries stay null until a style property is first read. A band whose style was never
		/// touched saves null for it, and Merged starts from an empty style.
		/// </summary>
		private readonly GridItemStyle[] styles = new GridItemStyle[4];
		private readonly StateBag viewState = new StateBag();
		private ColumnsCollection columns;
		private UltraGridLayout layout;
		private AddNewRow addNewRow;
		private HeaderLayout headerLayout;
		private HeaderLayout footerLayout;
		/// <summary>
		/// Holds column objects from Columns. View state keeps only their indexes, which
		/// LoadViewState maps back through Columns.
		/// </summary>
		private SortedColsCollection sortedColumns = new SortedColsCollection();
		/// <summary>The client's order of the columns, as an XmlHTTP request reports it.</summary>
		internal string columnsOrder;

		public UltraGridBand()
		{
			// A band keeps all its settings: bands made by binding are rebuilt from them on postback.
			((IStateManager)this.viewState).TrackViewState();
			// setBand links the collection back to this band. The field is only assigned here, so
			// the link holds for the band's life.
			this.columns = new ColumnsCollection();
			this.columns.setBand( this );
		}

		private T Get<T>( string key, T defaultValue )
		{
			// A missing key yields defaultValue, so an unset setting reads as NotSet, -1, "" or
			// Unit.Empty. A stored value is unboxed to T, so it must be stored as exactly that
			// type, as the setters here do.
			object o = this.viewState[key];
			return o == null ? defaultValue : (T)o;
		}

		/// <summary>
		/// Key has no default: an unset key reads as null, which ToString turns into an empty
		/// string.
		/// </summary>
		public override string Key { get { return (string)this.viewState["Key"]; } set { this.viewState["Key"] = value; } }

		/// <summary>The name of the data table that the band's rows come from.</summary>
		[DefaultValue("")]
		public string BaseTableName { get { return Get( "BaseTableName", "" ); } set { this.viewState["BaseTableName"] = value; } }

		/// <summary>The fields, ','-separated, whose values make each row's DataKey.</summary>
		[DefaultValue("")]
		public string DataKeyField { get { return Get( "DataKeyField", "" ); } set { this.viewState["DataKeyField"] = value; } }

		/// <summary>The index of the band whose rows hold this band's rows; -1 for the first band.</summary>
		[Browsable(false), DefaultValue(-1)]
		public int ParentBandIndex { get { return Get( "ParentBandIndex", -1 ); } set { this.viewState["ParentBandIndex"] = value; } }

		[PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ColumnsCollection Columns { get { return this.columns; } }

		[Browsable(false)]
		public UltraGridLayout Layout { get { return this.layout; } set { this.layout = value; } }

		[Browsable(false)]
		public int Index { get { return this.layout == null ? 0 : this.layout.Bands.IndexOf( this ); } }

		[Browsable(false)]
		public SortedColsCollection SortedColumns { get { return this.sortedColumns; } }

		/// <summary>True when the rows are grouped by a column.</summary>
		public bool IsGrouped()
		{
			// Grouping means a column that is both sorted and marked IsGroupByColumn, so only the
			// sorted list is searched. An empty sort list gives false.
			foreach ( UltraGridColumn column in this.sortedColumns )
				if ( column.IsGroupByColumn )
					return true;
			return false;
		}

		#region Settings and what they resolve to
		[DefaultValue(AllowColumnMoving.NotSet)]
		public AllowColumnMoving AllowColumnMoving { get { return Get( "AllowColumnMoving", AllowColumnMoving.NotSet ); } set { this.viewState["AllowColumnMoving"] = value; } }

		[DefaultValue(-1)]
		public int CellPadding { get { return Get( "CellPadding", -1 ); } set { this.viewState["CellPadding"] = value; } }
		/// <summary>
		/// -1 marks unset, and any value from 0 up, including 0 itself, overrides the layout. For
		/// example, CellPadding -1 with CellPaddingDefault 3 resolves to 3, while CellPadding 0
		/// stays 0.
		/// </summary>
		internal int CellPaddingResolved { get { return CellPadding >= 0 ? CellPadding : this.layout.CellPaddingDefault; } }

		[DefaultValue(-1)]
		public int CellSpacing { get { return Get( "CellSpacing", -1 ); } set { this.viewState["CellSpacing"] = value; } }
		internal int CellSpacingResolved { get { return CellSpacing >= 0 ? CellSpacing : this.layout.CellSpacingDefault; } }

		[DefaultValue(BorderCollapse.NotSet)]
		public BorderCollapse BorderCollapse { get { return Get( "BorderCollapse", BorderCollapse.NotSet ); } set { this.viewState["BorderCollapse"] = value; } }
		/// <summary>
		/// Three levels: band, then layout, then Collapse. Band NotSet and layout NotSet gives
		/// Collapse; band NotSet with the layout set gives the layout's value.
		/// </summary>
		internal BorderCollapse BorderCollapseResolved { get { return Resolve( BorderCollapse, this.layout.BorderCollapseDefault, BorderCollapse.Collapse ); } }

		[DefaultValue(ShowMarginInfo.NotSet)]
		public ShowMarginInfo ColHeadersVisible { get { return Get( "ColHeadersVisible", ShowMarginInfo.NotSet ); } set { this.viewState["ColHeadersVisible"] = value; } }
		internal ShowMarginInfo ColHeadersVisibleResolved { get { return Resolve( ColHeadersVisible, this.layout.ColHeadersVisibleDefault, ShowMarginInfo.Yes ); } }

		[DefaultValue(ShowMarginInfo.NotSet)]
		public ShowMarginInfo ColFootersVisible { get { return Get( "ColFootersVisible", ShowMarginInfo.NotSet ); } set { this.viewState["ColFootersVisible"] = value; } }
		/// <summary>
		/// Footers fall back to No while headers fall back to Yes, so with nothing set a band shows
		/// headers but no footers.
		/// </summary>
		internal ShowMarginInfo ColFootersVisibleResolved { get { return Resolve( ColFootersVisible, this.layout.ColFootersVisibleDefault, ShowMarginInfo.No ); } }

		[DefaultValue(GroupByColumnsHidden.NotSet)]
		public GroupByColumnsHidden GroupByColumnsHidden { get { return Get( "GroupByColumnsHidden", GroupByColumnsHidden.NotSet ); } set { this.viewState["GroupByColumnsHidden"] = value; } }
		internal GroupByColumnsHidden GroupByColumnsHiddenResolved { get { return Resolve( GroupByColumnsHidden, this.layout.GroupByColumnsHiddenDefault, GroupByColumnsHidden.Yes ); } }

		[DefaultValue(-1)]
		public int Indentation { get { return Get( "Indentation", -1 ); } set { this.viewState["Indentation"] = value; } }
		internal int IndentationResolved { get { return Indentation >= 0 ? Indentation : this.layout.IndentationDefault; } }

		[DefaultValue(IndentationType.NotSet)]
		public IndentationType IndentationType { get { return Get( "IndentationType", IndentationType.NotSet ); } set { this.viewState["IndentationType"] = value; } }
		internal IndentationType IndentationTypeResolved { get { return Resolve( IndentationType, this.layout.IndentationTypeDefault, IndentationType.Indented ); } }

		[DefaultValue(RowSelectors.NotSet)]
		public RowSelectors RowSelectors { get { return Get( "RowSelectors", RowSelectors.NotSet ); } set { this.viewState["RowSelectors"] = value; } }
		internal RowSelectors RowSelectorsResolved { get { return Resolve( RowSelectors, this.layout.RowSelectorsDefault, RowSelectors.Yes ); } }

		public Unit RowHeight { get { return Get( "RowHeight", Unit.Empty ); } set { this.viewState["RowHeight"] = value; } }
		/// <summary>
		/// Unit.Empty is the unset marker here. The layout's RowHeightDefault is returned as is, so
		/// the result may be empty too.
		/// </summary>
		internal Unit RowHeightResolved { get { return RowHeight.IsEmpty ? this.layout.RowHeightDefault : RowHeight; } }

		/// <summary>The band's own setting unless NotSet (0), else the layout's default unless NotSet, else the fallback.</summary>
		private static T Resolve<T>( T own, T layoutDefault, T fallback ) where T : struct
		{
			// Convert.ToInt32 reads the enum's underlying value, which is why T must be an enum
			// whose NotSet is 0. A 0 at one level passes the choice to the next.
			if ( Convert.ToInt32( own ) != 0 ) return own;
			if ( Convert.ToInt32( layoutDefault ) != 0 ) return layoutDefault;
			return fallback;
		}

		/// <summary>The indentation of the band's rows, with "px" when pixels is true.</summary>
		internal string GetIndentationString( bool pixels )
		{
			// With band Indentation -1 and layout IndentationDefault 22, this gives "22px" when
			// pixels is true and "22" otherwise.
			return IndentationResolved + ( pixels ? "px" : "" );
		}

		internal string GetRowSelectorWidthString()
		{
			Unit width = RowSelectorStyleMerged.Width;
			// Width comes from the merged style, so a width set only on the layout's row selector
			// style counts when MergeStyles is on. With no width anywhere, the string is 22px.
			return width.IsEmpty ? "22px" : width.ToString();
		}

		internal bool HasStationaryHeader
		{
			// Stationary margins are a layout setting that only the band at index 0 honours.
			// HeaderAndFooter turns on both this and HasStationaryFooter.
			get { return Index == 0 && ( this.layout.StationaryMargins == StationaryMargins.Header || this.layout.StationaryMargins == StationaryMargins.HeaderAndFooter ); }
		}

		internal bool HasStationaryFooter
		{
			get { return Index == 0 && ( this.layout.StationaryMargins == StationaryMargins.Footer || this.layout.StationaryMargins == StationaryMargins.HeaderAndFooter ); }
		}
		#endregion Settings and what they resolve to

		#region Styles
		private GridItemStyle GetStyle( int index )
		{
			if ( this.styles[index] == null )
				this.styles[index] = new GridItemStyle( true );
			return this.styles[index];
		}

		private GridItemStyle Merged( int index, GridItemStyle layoutStyle )
		{
			// Builds a fresh style on every call, so changes to the result never reach the band's
			// or the layout's stored styles.
			GridItemStyle merged = new GridItemStyle();
			if ( this.styles[index] != null )
				merged.CopyFrom( this.styles[index] );
			// The band's own values are copied first and the layout's default is merged in after.
			// With MergeStyles off, the layout's style is left out entirely.
			if ( this.layout.MergeStyles )
				merged.MergeWith( layoutStyle );
			return merged;
		}

		[PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GridItemStyle HeaderStyle { get { return GetStyle( HeaderStyleIndex ); } }

		[PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GridItemStyle RowStyle { get { return GetStyle( RowStyleIndex ); } }

		[PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GridItemStyle FooterStyle { get { return GetStyle( FooterStyleIndex ); } }

		[PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GridItemStyle RowSelectorStyle { get { return GetStyle( RowSelectorStyleIndex ); } }

		[Browsable(false)]
		public bool HasHeaderStyle { get { return this.styles[HeaderStyleIndex] != null && !this.styles[HeaderStyleIndex].IsEmpty(); } }

		internal GridItemStyle HeaderStyleMerged { get { return Merged( HeaderStyleIndex, this.layout.HeaderStyleDefault ); } }
		internal GridItemStyle RowStyleMerged { get { return Merged( RowStyleIndex, this.layout.RowStyleDefault ); } }
		internal GridItemStyle FooterStyleMerged { get { return Merged( FooterStyleIndex, this.layout.FooterStyleDefault ); } }
		internal GridItemStyle RowSelectorStyleMerged { get { return Merged( RowSelectorStyleIndex, this.layout.RowSelectorStyleDefault ); } }
		#endregion Styles

		#region Header and footer layouts, AddNew row
		[Browsable(false)]
		public HeaderLayout HeaderLayout
		{
			get
			{
				// Created on first use. The false here and the true in FooterLayout are what set
				// the header and footer layouts apart.
				if ( this.headerLayout == null )
					this.headerLayout = new HeaderLayout( this, false );
				return this.headerLayout;
			}
		}

		[Browsable(false)]
		public HeaderLayout FooterLayout
		{
			get
			{
				if ( this.footerLayout == null )
					this.footerLayout = new HeaderLayout( this, true );
				return this.footerLayout;
			}
		}

		/// <summary>
		/// Reading these creates the layouts if needed. They count only once they differ from the
		/// default.
		/// </summary>
		internal bool HasHeaderLayout { get { return !HeaderLayout.IsDefault(); } }
		internal bool HasFooterLayout { get { return !FooterLayout.IsDefault(); } }

		[PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AddNewRow AddNewRow
		{
			get
			{
				if ( this.addNewRow == null )
				{
					// Band is set and tracking started before the row is returned, so settings
					// made through it are linked to this band and saved.
					this.addNewRow = new AddNewRow();
					this.addNewRow.Band = this;
					this.addNewRow.TrackViewState();
				}
				return this.addNewRow;
			}
		}

		/// <summary>Adds an empty row, one cell a column, to the band's rows and returns it.</summary>
		internal UltraGridRow AddNewInternal()
		{
			// Rows of the first band go into the layout's Rows; for any other band, the row is
			// placed in a new collection tied to this band.
			RowsCollection rows = Index == 0 ? this.layout.Rows : new RowsCollection();
			rows.Band = this;
			UltraGridRow row = new UltraGridRow();
			rows.Add( row );
			// One empty cell per column, so cell i lines up with column i as the columns stand at
			// the time of the call.
			for ( int i = 0; i < this.columns.Count; i++ )
				row.Cells.Add();
			return row;
		}

		/// <summary>Adds a new row, marked as added, to the band's rows and returns it.</summary>
		public UltraGridRow AddNew()
		{
			UltraGridRow row = AddNewInternal();
			// AddNewInternal leaves DataChanged as it comes, and only this public path marks the
			// row Added.
			row.DataChanged = DataChanged.Added;
			return row;
		}
		#endregion Header and footer layouts, AddNew row

		#region IStateManager
		bool IStateManager.IsTrackingViewState { get { return true; } }

		void IStateManager.TrackViewState()
		{
		}

		/// <summary>The settings, the styles, the AddNew row, the columns and the sorted columns' indexes.</summary>
		internal object SaveViewState()
		{
			// A null slot stands for a style never created, and LoadViewState then leaves that
			// style uncreated.
			object[] styleStates = new object[this.styles.Length];
			for ( int i = 0; i < this.styles.Length; i++ )
				styleStates[i] = this.styles[i] == null ? null : ((IStateManager)this.styles[i]).SaveViewState();
			// Sorted columns are saved as indexes into Columns, not as objects, and restored in
			// the same order, so the sort priority survives.
			int[] sorted = new int[this.sortedColumns.Count];
			for ( int i = 0; i < sorted.Length; i++ )
				sorted[i] = this.sortedColumns[i].Index;
			return new object[] { ((IStateManager)this.viewState).SaveViewState(), styleStates, this.addNewRow == null ? null : this.addNewRow.SaveViewState(), this.columns.SaveViewState(), sorted };
		}

		internal void LoadViewState( object savedState )
		{
			// Expects the array built by SaveViewState; any other shape fails at the casts.
			object[] state = (object[])savedState;
			((IStateManager)this.viewState).LoadViewState( state[0] );
			object[] styleStates = (object[])state[1];
			for ( int i = 0; i < this.styles.Length; i++ )
				if ( styleStates[i] != null )
					((IStateManager)GetStyle( i )).LoadViewState( styleStates[i] );
			// AddNewRow is read through the property, so the row is created, linked to this band
			// and tracking before its state is loaded.
			if ( state[2] != null ) AddNewRow.LoadViewState( state[2] );
			// Columns must load before the sorted list is rebuilt, since the saved indexes are
			// resolved through Columns. Clearing first keeps a second load from adding the same
			// columns twice.
			this.columns.LoadViewState( state[3] );
			this.sortedColumns.Clear();
			foreach ( int index in (int[])state[4] )
				this.sortedColumns.Add( this.columns[index] );
		}

		object IStateManager.SaveViewState() { return SaveViewState(); }
		void IStateManager.LoadViewState( object state ) { LoadViewState( state ); }
		#endregion IStateManager

		public override string ToString()
		{
			return Key ?? string.Empty;
		}
	}
}
