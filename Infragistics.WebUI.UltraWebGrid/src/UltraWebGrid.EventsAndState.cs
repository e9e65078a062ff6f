/*
 * Exposes the grid's server events and applies what the browser posted back as changes to rows,
 * cells, columns and selection. Raise returns each handler's Cancel flag, so most callers apply a
 * change first, raise its event and then undo the change when a handler cancels. ProcessChanges
 * resolves every row, cell and column that the client names before it applies any change, then
 * compares the final selections with the oldSel collections. PreRenderGrid sets the page count and
 * picks the renderer, which Render then uses, so Render relies on PreRender having run first. View
 * state is a Pair of the base control's state and the layout's state, and it is read back in the
 * same order.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Web.UI.WebControls;
using System.Web.UI;
using Infragistics.WebUI.Shared;
using Infragistics.WebUI.Shared.Util;

namespace Infragistics.WebUI.UltraWebGrid
{
	public partial class UltraWebGrid
	{
		#region Events
		/// <summary>
		/// Each event's add and remove accessors change a private delegate field, and the raising
		/// methods below read that field.
		/// </summary>
		public event ActiveCellChangeEventHandler ActiveCellChange { add { ActiveCellChangeHandler += value; } remove { ActiveCellChangeHandler -= value; } }
		public event ActiveRowChangeEventHandler ActiveRowChange { add { ActiveRowChangeHandler += value; } remove { ActiveRowChangeHandler -= value; } }
		public event AddRowEventHandler AddRow { add { AddRowHandler += value; } remove { AddRowHandler -= value; } }
		public event AddRowBatchEventHandler AddRowBatch { add { AddRowBatchHandler += value; } remove { AddRowBatchHandler -= value; } }
		public event ClickCellButtonEventHandler ClickCellButton { add { ClickCellButtonHandler += value; } remove { ClickCellButtonHandler -= value; } }
		public event ClickEventHandler ClickHeader { add { ClickHeaderHandler += value; } remove { ClickHeaderHandler -= value; } }
		/// <summary>
		/// DblClick is stored in DbClickHandler, which is also the name that ProcessChanges and
		/// HandledClicks use.
		/// </summary>
		public event ClickEventHandler DblClick { add { DbClickHandler += value; } remove { DbClickHandler -= value; } }
		public event CollapseRowEventHandler CollapseRow { add { CollapseRowHandler += value; } remove { CollapseRowHandler -= value; } }
		public event ColumnMoveEventHandler ColumnMove { add { ColumnMoveHandler += value; } remove { ColumnMoveHandler -= value; } }
		public event ColumnSizeChangeEventHandler ColumnSizeChange { add { ColumnSizeChangeHandler += value; } remove { ColumnSizeChangeHandler -= value; } }
		public event DeleteRowEventHandler DeleteRow { add { DeleteRowHandler += value; } remove { DeleteRowHandler -= value; } }
		public event DeleteRowBatchEventHandler DeleteRowBatch { add { DeleteRowBatchHandler += value; } remove { DeleteRowBatchHandler -= value; } }
		public event ExpandRowEventHandler ExpandRow { add { ExpandRowHandler += value; } remove { ExpandRowHandler -= value; } }
		public event GroupColumnEventHandler GroupColumn { add { GroupColumnHandler += value; } remove { GroupColumnHandler -= value; } }
		public event InitializeBandEventHandler InitializeBand { add { InitializeBandHandler += value; } remove { InitializeBandHandler -= value; } }
		public event InitializeDataSourceEventHandler InitializeDataSource { add { InitializeDataSourceHandler += value; } remove { InitializeDataSourceHandler -= value; } }
		public event XmlHTTPRequestEventHandler XmlHTTPRequest { add { XmlHTTPRequestHandler += value; } remove { XmlHTTPRequestHandler -= value; } }
		public event InitializeLayoutEventHandler InitializeLayout { add { InitializeLayoutHandler += value; } remove { InitializeLayoutHandler -= value; } }
		public event InitializeRowEventHandler InitializeRow { add { InitializeRowHandler += value; } remove { InitializeRowHandler -= value; } }
		public event InitializeGroupByRowEventHandler InitializeGroupByRow { add { InitializeGroupByRowHandler += value; } remove { InitializeGroupByRowHandler -= value; } }
		public event MoveRowEventHandler MoveRow { add { MoveRowHandler += value; } remove { MoveRowHandler -= value; } }
		public event PageIndexChangedEventHandler PageIndexChanged { add { PageIndexChangedHandler += value; } remove { PageIndexChangedHandler -= value; } }
		public event RowSizeChangeEventHandler RowSizeChange { add { RowSizeChangeHandler += value; } remove { RowSizeChangeHandler -= value; } }
		public event SelectedCellsChangeEventHandler SelectedCellsChange { add { SelectedCellsChangeHandler += value; } remove { SelectedCellsChangeHandler -= value; } }
		public event SelectedColumnsChangeEventHandler SelectedColumnsChange { add { SelectedColumnsChangeHandler += value; } remove { SelectedColumnsChangeHandler -= value; } }
		public event SelectedRowsChangeEventHandler SelectedRowsChange { add { SelectedRowsChangeHandler += value; } remove { SelectedRowsChangeHandler -= value; } }
		public event SortColumnEventHandler SortColumn { add { SortColumnHandler += value; } remove { SortColumnHandler -= value; } }
		public event UnGroupColumnEventHandler UnGroupColumn { add { UnGroupColumnHandler += value; } remove { UnGroupColumnHandler -= value; } }
		/// <summary>
		/// UpdateGrid is stored in DataChangedHandler and is raised only through OnUpdateGrid.
		/// </summary>
		public event UpdateGridEventHandler UpdateGrid { add { DataChangedHandler += value; } remove { DataChangedHandler -= value; } }
		public event UpdateCellEventHandler UpdateCell { add { UpdateCellHandler += value; } remove { UpdateCellHandler -= value; } }
		public event UpdateCellBatchEventHandler UpdateCellBatch { add { UpdateCellBatchHandler += value; } remove { UpdateCellBatchHandler -= value; } }
		public event UpdateRowEventHandler UpdateRow { add { UpdateRowHandler += value; } remove { UpdateRowHandler -= value; } }
		public event UpdateRowBatchEventHandler UpdateRowBatch { add { UpdateRowBatchHandler += value; } remove { UpdateRowBatchHandler -= value; } }
		#endregion Events

		#region Raising the events
		/// <summary>Raises InitializeDataSource and binds; false when no handler supplies the data.</summary>
		internal bool OnInitializeDataSource()
		{
			// Returning false tells the caller to bind by itself, as the load step does on a first
			// request.
			if ( InitializeDataSourceHandler == null )
				return false;
			// The Cancel flag of these args is not read; DataBind runs after any handler, so
			// whatever DataSource the handler set gets bound.
			InitializeDataSourceHandler( this, new CancelableEventArgs() );
			DataBind();
			return true;
		}

		/// <summary>
		/// Reports only whether a handler is attached, without raising it; the load step uses this
		/// to require a handler when the layout loads on demand through Xml.
		/// </summary>
		internal bool InitializeDataSourceHandled()
		{
			return InitializeDataSourceHandler != null;
		}

		/// <summary>
		/// These notifications call the handler directly and return nothing, so no cancel is read
		/// and no change is undone.
		/// </summary>
		internal void OnInitializeLayout( UltraGridLayout layout )
		{
			if ( InitializeLayoutHandler != null )
				InitializeLayoutHandler( this, new LayoutEventArgs( layout ) );
		}

		internal void OnInitializeBand( UltraGridBand band )
		{
			if ( InitializeBandHandler != null )
				InitializeBandHandler( this, new BandEventArgs( band ) );
		}

		internal void OnInitializeRow( UltraGridRow row )
		{
			if ( InitializeRowHandler != null )
				InitializeRowHandler( this, new RowEventArgs( row, null ) );
		}

		/// <summary>Raises UpdateCell; true when a handler cancels.</summary>
		internal bool OnUpdateCell( UltraGridCell cell, object oldValue )
		{
			return Raise( UpdateCellHandler, new CellEventArgs( cell, oldValue ) );
		}

		/// <summary>Raises UpdateRow; oldRow holds the former values; true when a handler cancels.</summary>
		internal bool OnUpdateRow( UltraGridRow row, object oldRow )
		{
			return Raise( UpdateRowHandler, new RowEventArgs( row, oldRow ) );
		}

		/// <summary>Raises AddRow; true when a handler cancels.</summary>
		internal bool OnAddRow( UltraGridRow row )
		{
			return Raise( AddRowHandler, new RowEventArgs( row, null ) );
		}

		/// <summary>Raises DeleteRow for the row at the index; true when a handler cancels.</summary>
		internal bool OnDeleteRow( UltraGridRow row, int index )
		{
			// The index goes into the args in the place that holds the old row for an update.
			return Raise( DeleteRowHandler, new RowEventArgs( row, index ) );
		}

		/// <summary>Raises PageIndexChanged; true when a handler cancels.</summary>
		internal bool OnPageIndexChanged( int newPageIndex, int oldPageIndex )
		{
			return Raise( PageIndexChangedHandler, new PageEventArgs( newPageIndex, oldPageIndex ) );
		}

		/// <summary>
		/// The handler receives the given grid as its sender, not necessarily this one.
		/// </summary>
		internal void OnUpdateGrid( UltraWebGrid grid )
		{
			if ( DataChangedHandler != null )
				DataChangedHandler( grid, new CancelableEventArgs() );
		}

		/// <summary>Raises XmlHTTPRequest; true when a handler cancels, having answered the request itself.</summary>
		internal bool OnXmlHTTPRequest( XmlHTTPRequestType requestType, UltraGridBand band, UltraGridColumn column, int rowIndex, object[] key, object row )
		{
			// The key comes as typed values, as CreateDataKeyArray builds them; the next overload
			// passes it as raw text.
			return Raise( XmlHTTPRequestHandler, new XmlHTTPRequestEventArgs( requestType, band, column, rowIndex, key, row ) );
		}

		internal bool OnXmlHTTPRequest( XmlHTTPRequestType requestType, UltraGridBand band, UltraGridColumn column, int rowIndex, string key, object row )
		{
			return Raise( XmlHTTPRequestHandler, new XmlHTTPRequestEventArgs( requestType, band, column, rowIndex, key, row ) );
		}

		#endregion Raising the events

		#region State of the request
		/// <summary>True on a designer's surface.</summary>
		internal bool IsDesign
		{
			// Site is null outside a design surface, so this is false at run time.
			get { return this.Site != null && this.Site.DesignMode; }
		}

		/// <summary>Tells a designer that the grid's settings changed.</summary>
		internal void RaiseComponentChanged()
		{
			Infragistics.WebUI.Shared.Style.UpdateDesigner( this, "DisplayLayout" );
		}

		/// <summary>True while an XmlHTTP request is served.</summary>
		internal bool IsXmlHttpRequest
		{
			get { return this.isXmlHttpRequest; }
			set { this.isXmlHttpRequest = value; }
		}

		/// <summary>True once rows were removed on the server in this request.</summary>
		internal bool RowsDeleted { get; set; }

		/// <summary>
		/// Returns the license that the constructors got from LicenseManager.Validate.
		/// </summary>
		Infragistics.WebUI.Shared.UltraLicense IUltraLicensedComponent.License
		{
			get { return this.license; }
		}

		string Infragistics.WebUI.WebControls.IProvideImageDirectoryResolution.ResolveImageUrl( string imageName )
		{
			// The image name is appended to the resolved directory as it is: "/images/" and
			// "up.gif" give "/images/up.gif".
			return ClientScript.ResolveImageDirectory( lo.ImageUrls.ImageDirectory, this ) + imageName;
		}
		#endregion State of the request

		#region Data binding
		/// <summary>Binds DataSource and DataMember into the bands, columns, rows and cells.</summary>
		public override void DataBind()
		{
			// The base step comes first; its control-hierarchy step is empty here, so the rows
			// come only from the grid's own binder.
			base.DataBind();
			this.dataBinding.DataBind();
		}

		/// <summary>The rows are the grid's own objects: no child controls are made from the data.</summary>
		protected override void CreateControlHierarchy( bool useDataSource )
		{
		}

		/// <summary>
		/// Also empty: the renderer picked in PreRenderGrid writes all the markup and styles.
		/// </summary>
		protected override void PrepareControlHierarchy()
		{
		}

		/// <summary>The band's key values, as the types of its DataKeyField columns.</summary>
		internal object[] CreateDataKeyArray( UltraGridBand band, string[] values )
		{
			// Value i is matched with key field i. With DataKeyField "Id, Name" and values
			// ["7","x"], "7" is parsed as the Id column's type in the invariant culture.
			string[] fields = band.DataKeyField.Split( ',' );
			object[] key = new object[values.Length];
			for ( int i = 0; i < values.Length; i++ )
			{
				// A value beyond the listed fields, or one whose field names no column, stays a
				// string, and the array's length follows values.
				UltraGridColumn column = i < fields.Length ? band.Columns.FromKey( fields[i].Trim() ) : null;
				key[i] = column == null ? values[i] : column.Parse( values[i], CultureInfo.InvariantCulture );
			}
			return key;
		}

		/// <summary>Sets the cell's value from the client's text, as its column's type.</summary>
		internal void SetCellValue( UltraGridCell cell, string value, CultureInfo culture )
		{
			UltraGridColumn column = cell.Column;
			// Cell edits are parsed in the caller's culture, while key values above always use the
			// invariant culture.
			cell.Value = column == null ? value : column.Parse( value, culture );
		}

		/// <summary>The row at the client's level, '_'-separated row indexes from the top ("2_0": row 0 under row 2); null when there is none.</summary>
		internal UltraGridRow ResolveRowLevel( string level )
		{
			if ( level == null || level.Length == 0 )
				return null;
			RowsCollection rows = Rows;
			UltraGridRow row = null;
			// For "2_0" the loop takes Rows[2], then Rows[0] of that row's child rows.
			foreach ( string part in level.Split( '_' ) )
			{
				int index;
				// A part that is not a number, or is negative or out of range, gives null instead
				// of a partially resolved row.
				if ( !int.TryParse( part, out index ) || index < 0 || index >= rows.Count )
					return null;
				row = rows[index];
				rows = row.Rows;
			}
			return row;
		}

		/// <summary>The cell at the client's level: the row's level, then '_' and the cell's index.</summary>
		internal UltraGridCell ResolveCellLevel( string level )
		{
			// For "2_0_3" the last '_' is at index 3, so the row level is "2_0" and the cell index
			// is 3; a level with no '_' gives null.
			int last = level == null ? -1 : level.LastIndexOf( '_' );
			UltraGridRow row = last < 0 ? null : ResolveRowLevel( level.Substring( 0, last ) );
			int index;
			if ( row == null || !int.TryParse( level.Substring( last + 1 ), out index ) || index < 0 || index >= row.Cells.Count )
				return null;
			return row.Cells[index];
		}
		#endregion Data binding

		#region Client state
		/// <summary>Applies the changes that the client reported, in order, raising each one's event; a handler that cancels keeps the old state.</summary>
		internal void ProcessChanges( StateChanges changes, bool afterLoad )
		{
			// the client names rows, cells and columns as rendered, before any move: resolve them all first
			object[,] resolved = new object[changes.Count, 3];
			// Each level is tried both as a row and as a cell, because the change type decides
			// which one it names; "2_0" resolves to row 0 under row 2 and also to cell 0 of row 2.
			for ( int i = 0; i < changes.Count; i++ )
			{
				StateChange change = changes[i];
				resolved[i, 0] = ResolveRowLevel( change.Level );
				resolved[i, 1] = ResolveCellLevel( change.Level );
				// A band or column index out of range leaves the column null, and each case then
				// skips the change.
				resolved[i, 2] = change.Band >= 0 && change.Band < Bands.Count && change.Column >= 0 && change.Column < Bands[change.Band].Columns.Count
					? Bands[change.Band].Columns[change.Column] : null;
			}
			for ( int i = 0; i < changes.Count; i++ )
			{
				StateChange change = changes[i];
				UltraGridRow row = (UltraGridRow)resolved[i, 0];
				UltraGridCell cell = (UltraGridCell)resolved[i, 1];
				UltraGridColumn column = (UltraGridColumn)resolved[i, 2];
				// A change type that no case matches is ignored.
				switch ( change.Type )
				{
					case "SelectedRows":
						// Selections are added without events here; the comparison after the loop
						// raises one event for each kind of selection.
						if ( row != null ) lo.SelectedRows.Add( row );
						break;
					case "SelectedCells":
						if ( cell != null ) lo.SelectedCells.Add( cell );
						break;
					case "SelectedColumns":
						if ( column != null ) lo.SelectedColumns.Add( column );
						break;
					case "ActiveRow":
						UltraGridRow oldRow = lo.ActiveRow;
						// The assignment inside the args sets the new active row before the
						// handler runs, so the handler sees it; on cancel the old row comes back.
						// A null or unchanged row raises nothing.
						if ( row != null && row != oldRow && Raise( ActiveRowChangeHandler, new RowEventArgs( lo.ActiveRow = row, null ) ) )
							lo.ActiveRow = oldRow;
						break;
					case "ActiveCell":
						UltraGridCell oldCell = lo.ActiveCell;
						if ( cell != null && cell != oldCell && Raise( ActiveCellChangeHandler, new CellEventArgs( lo.ActiveCell = cell, null ) ) )
							lo.ActiveCell = oldCell;
						break;
					case "ExpandRow":
					case "CollapseRow":
						// One branch serves both types; nothing happens when the row is already in
						// the requested state.
						bool expand = change.Type == "ExpandRow";
						if ( row != null && row.Expanded != expand )
						{
							row.Expanded = expand;
							// The cast to Delegate gives the conditional operator one type, since
							// the two handler types differ.
							if ( Raise( expand ? (Delegate)ExpandRowHandler : CollapseRowHandler, new RowEventArgs( row, null ) ) )
								row.Expanded = !expand;
						}
						break;
					case "ColumnSize":
						if ( column == null ) break;
						Unit oldWidth = column.Width;
						// The width text is parsed in the invariant culture, for example "120px".
						column.Width = Unit.Parse( change.Value, CultureInfo.InvariantCulture );
						if ( Raise( ColumnSizeChangeHandler, new ColumnEventArgs( column ) ) )
							column.Width = oldWidth;
						break;
					case "RowSize":
						// The row's size is not changed here; the new size reaches the handler
						// only as the args' second value.
						if ( row != null ) Raise( RowSizeChangeHandler, new RowEventArgs( row, change.Value ) );
						break;
					case "ColumnMove":
						// Moves that the resolved setting forbids are dropped without an event.
						if ( column == null || MovingResolved( column.Band ) == AllowColumnMoving.None ) break;
						int oldIndex = column.Index;
						column.Band.Columns.Move( column, int.Parse( change.Value ), Rows );
						if ( Raise( ColumnMoveHandler, new ColumnEventArgs( column ) ) )
							column.Band.Columns.Move( column, oldIndex, Rows );
						break;
					case "MoveRow":
						if ( row == null ) break;
						int oldRowIndex = row.Index;
						row.ParentCollection.Move( row, int.Parse( change.Value ) );
						// The handler gets the row's index from before the move.
						if ( Raise( MoveRowHandler, new RowEventArgs( row, oldRowIndex ) ) )
							row.ParentCollection.Move( row, oldRowIndex );
						break;
					case "ClickHeader":
						if ( column != null ) Raise( ClickHeaderHandler, new ClickEventArgs( null, null, column ) );
						break;
					case "DbClick":
						// A cell gives the handler the cell, its row and its column; a row alone
						// gives the row with null cell and column.
						if ( row != null || cell != null ) Raise( DbClickHandler, new ClickEventArgs( cell, cell != null ? cell.Row : row, cell != null ? cell.Column : null ) );
						break;
					case "ClickCellButton":
						if ( cell != null ) Raise( ClickCellButtonHandler, new CellEventArgs( cell, null ) );
						break;
					case "SortedColumns":
						// Multi-column sorting happens only when the client sent "ctrl" and the
						// column's header action is SortMulti; any other click sorts by this
						// column alone.
						if ( column != null ) SortByHeader( column, change.Value == "ctrl" && column.HeaderClickActionResolved == HeaderClickAction.SortMulti );
						break;
					case "ColumnGroup":
						// Any value other than "false" groups; "false" ungroups.
						if ( column != null ) GroupBy( column, change.Value != "false" );
						break;
					case "UpdateCell":
						// When the level named nothing before the loop, it is resolved again now,
						// after earlier changes in this batch such as an added row.
						UpdateCellChange( cell ?? ResolveCellLevel( change.Level ), change.Value );
						break;
					case "AddNewRow":
						AddRowChange( row ?? ResolveRowLevel( change.Level ), change.Band );
						break;
					case "DeleteRow":
						// Only the row resolved before the loop is used; a null row is passed on
						// as it is.
						DeleteRowChange( row );
						break;
				}
			}
			// When no old row selection was saved, all three selection checks are skipped.
			if ( oldSelRows == null )
				return;
			// Same ignores order, so {A,B} and {B,A} raise nothing. On cancel the saved collection
			// replaces the field itself.
			if ( !Same( oldSelRows, lo.SelectedRows ) && Raise( SelectedRowsChangeHandler, new SelectedRowsEventArgs( lo.SelectedRows ) ) )
				lo.selectedRows = oldSelRows;
			if ( !Same( oldSelCells, lo.SelectedCells ) && Raise( SelectedCellsChangeHandler, new SelectedCellsEventArgs( lo.SelectedCells ) ) )
				lo.selectedCells = oldSelCells;
			if ( !Same( oldSelCols, lo.SelectedColumns ) && Raise( SelectedColumnsChangeHandler, new SelectedColumnsEventArgs( lo.SelectedColumns ) ) )
				lo.selectedColumns = oldSelCols;
		}

		/// <summary>Raises the event through the handler, if any; true when a handler cancels.</summary>
		private bool Raise( Delegate handler, CancelableEventArgs e )
		{
			// DynamicInvoke wraps any exception a handler throws in a TargetInvocationException.
			try
			{
				if ( handler != null )
					handler.DynamicInvoke( this, e );
			}
			catch ( System.Reflection.TargetInvocationException ex )
			{
				// The page author's own exception, as a direct call would throw it.
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture( ex.InnerException ).Throw();
			}
			// With no handler the args keep their initial Cancel value.
			return e.Cancel;
		}

		private static bool Same( CollectionBase before, CollectionBase after )
		{
			// The counts must match, and then every item in after must be found in before.
			if ( before.Count != after.Count )
				return false;
			foreach ( object item in after )
				if ( !( (IList)before ).Contains( item ) )
					return false;
			return true;
		}

		/// <summary>Where the band's columns may be moved: its own setting, else the layout's; None when neither is set.</summary>
		internal AllowColumnMoving MovingResolved( UltraGridBand band )
		{
			// With the band NotSet and the layout OnServer this gives OnServer; with both NotSet
			// it gives None.
			AllowColumnMoving moving = band.AllowColumnMoving != AllowColumnMoving.NotSet ? band.AllowColumnMoving : lo.AllowColumnMovingDefault;
			return moving == AllowColumnMoving.NotSet ? AllowColumnMoving.None : moving;
		}

		/// <summary>The clicks with a server handler, which post back at once.</summary>
		internal string HandledClicks()
		{
			// With handlers for ClickHeader and ClickCellButton only, this gives
			// "ClickHeader;ClickCellButton;".
			return ( ClickHeaderHandler != null ? "ClickHeader;" : "" ) + ( DbClickHandler != null ? "DbClick;" : "" ) + ( ClickCellButtonHandler != null ? "ClickCellButton;" : "" );
		}

		/// <summary>The selection and the active row and cell by their levels, for the view state and the client.</summary>
		internal string[] SaveClientState()
		{
			// The result holds five entries: selected rows, cells and columns, each joined with
			// ';', then the active row's level and the active cell's level. A cell at index 3 in
			// row "2_0" gives "2_0_3", and column 4 of band 1 gives "1_4".
			ArrayList rows = new ArrayList(), cells = new ArrayList(), columns = new ArrayList();
			foreach ( UltraGridRow row in lo.SelectedRows ) rows.Add( row.Level );
			foreach ( UltraGridCell cell in lo.SelectedCells ) cells.Add( cell.Row.Level + "_" + cell.Index );
			foreach ( UltraGridColumn column in lo.SelectedColumns ) columns.Add( column.Band.Index + "_" + column.Index );
			return new string[] { string.Join( ";", (string[])rows.ToArray( typeof( string ) ) ), string.Join( ";", (string[])cells.ToArray( typeof( string ) ) ),
				string.Join( ";", (string[])columns.ToArray( typeof( string ) ) ), lo.ActiveRow == null ? "" : lo.ActiveRow.Level,
				lo.ActiveCell == null ? "" : lo.ActiveCell.Row.Level + "_" + lo.ActiveCell.Index };
		}

		/// <summary>
		/// Expects the five entries in SaveClientState's order. An empty entry splits to one empty
		/// level, which resolves to null or has the wrong part count and is skipped.
		/// </summary>
		internal void LoadClientState( string[] state )
		{
			foreach ( string level in state[0].Split( ';' ) )
				if ( ResolveRowLevel( level ) != null ) lo.SelectedRows.Add( ResolveRowLevel( level ) );
			foreach ( string level in state[1].Split( ';' ) )
				if ( ResolveCellLevel( level ) != null ) lo.SelectedCells.Add( ResolveCellLevel( level ) );
			foreach ( string level in state[2].Split( ';' ) )
			{
				string[] parts = level.Split( '_' );
				if ( parts.Length == 2 ) lo.SelectedColumns.Add( Bands[int.Parse( parts[0] )].Columns[int.Parse( parts[1] )] );
			}
			// An empty entry clears the active row or cell, because resolving an empty level gives
			// null.
			lo.ActiveRow = ResolveRowLevel( state[3] );
			lo.ActiveCell = ResolveCellLevel( state[4] );
		}

		public void RaisePostDataChangedEvent()
		{
			// Client edits are raised as server events at the page's post-data-changed stage.
			RaiseEditEvents();
		}

		/// <summary>Runs what the grid's script posted: "Page:&lt;n&gt;" turns to page n; "GroupByDrop:group:&lt;band&gt;:&lt;column&gt;:…" groups by the column (ungroup for another word); "AddNewRow:&lt;band&gt;[:&lt;parent level&gt;]" adds a row to the band, below the first band under the parent row or else the active row.</summary>
		public void RaisePostBackEvent( string eventArgument )
		{
			// "Page:3" splits into ["Page","3"]; arguments with an unknown first word are ignored.
			string[] args = eventArgument.Split( ':' );
			switch ( args[0] )
			{
				case "Page":
					PageTo( int.Parse( args[1] ) );
					break;
				case "GroupByDrop":
					GroupBy( Bands[int.Parse( args[2] )].Columns[int.Parse( args[3] )], args[1] == "group" );
					break;
				case "AddNewRow":
					// With a third part the parent row comes from that level; otherwise band "0"
					// has no parent, and any other band uses the active row.
					AddRowChange( args.Length > 2 ? ResolveRowLevel( args[2] ) : args[1] == "0" ? null : lo.ActiveRow, int.Parse( args[1] ) );
					// The added row's events are raised at once rather than waiting for the
					// post-data stage.
					RaiseEditEvents();
					break;
			}
		}

		/// <summary>Turns to the page unless it is out of range or PageIndexChanged cancels; then the data source handler may bind the page's rows.</summary>
		private void PageTo( int page )
		{
			Pager pager = lo.Pager;
			int old = pager.CurrentPageIndex;
			// Pages count from 1 to PageCount, and a page outside that range is ignored without an
			// event.
			if ( page < 1 || page > pager.PageCount )
				return;
			pager.CurrentPageIndex = page;
			if ( OnPageIndexChanged( page, old ) )
				pager.CurrentPageIndex = old;
			else
				OnInitializeDataSource();
		}

		/// <summary>Counts the pages of rows unless the page author gives the count, keeping the current page among them, and picks the renderer for the client; an up-level one gets the grid's scripts.</summary>
		private void PreRenderGrid( object sender, EventArgs e )
		{
			lo.Name = GetGridName();
			Pager pager = lo.Pager;
			if ( pager.AllowPaging && !pager.AllowCustomPaging )
			{
				// The page count rounds up: 25 rows with PageSize 10 give (25+9)/10 = 3, and zero
				// rows still give one page.
				pager.PageCount = Math.Max( 1, ( Rows.Count + pager.PageSize - 1 ) / pager.PageSize );
				pager.CurrentPageIndex = Math.Min( pager.CurrentPageIndex, pager.PageCount ); // grouping or deleting may leave fewer pages
			}
			// Auto asks the requesting client's capabilities; UpLevel and Xml are taken as given.
			bool upLevel = Browser == BrowserLevel.UpLevel || Browser == BrowserLevel.Xml
				|| Browser == BrowserLevel.Auto && new Infragistics.Shared.ClientMachine( this ).IsUpLevel;
			this.renderer = upLevel ? (GridRendererBase)new RenderDHTMLGrid( lo ) : new RenderDnLvlHTML( lo );
			// Registering for postback makes the page call the grid's post-data methods, and the
			// reference call makes the page emit its postback script.
			this.Page.RegisterRequiresPostBack( this );
			this.Page.ClientScript.GetPostBackEventReference( this, "" );
			// A down-level renderer gets no script includes.
			if ( !upLevel )
				return;
			ClientScript.ResolveAndRegisterClientScriptInclude( DefJavaScript, string.Empty, DefJavaScript, DefJavaScriptFile, this, "IGGrid" );
			ClientScript.RegisterCommonScriptResource( this.Page, DefJavaScriptCommon );
		}
		#endregion Client state

		#region Rendering
		internal const string DefJavaScript = "/ig_common/20061/scripts/ig_webgrid.js";
		internal const string DefJavaScriptCommon = "/ig_common/20061/scripts/ig_shared.js";
		internal const string DefJavaScriptFile = "ig_webgrid.js";

		/// <summary>Writes the markup of the renderer that PreRender picked.</summary>
		protected override void Render( HtmlTextWriter writer )
		{
			// The renderer builds its markup in its own output buffer, and the whole of that
			// buffer is then written out.
			this.renderer.RenderGrid();
			writer.Write( this.renderer.output.ToString() );
		}
		#endregion Rendering

		#region View state
		protected override void TrackViewState()
		{
			base.TrackViewState();
			// The layout starts tracking after the base control, so later changes to either are
			// saved.
			lo.TrackViewState();
		}

		/// <summary>The control's own state, then the layout's: settings, bands, columns and rows.</summary>
		protected override object SaveViewState()
		{
			// First holds the base control's state and Second the layout's; LoadViewState reads
			// them in the same order.
			return new Pair( base.SaveViewState(), lo.SaveViewState() );
		}

		protected override void LoadViewState( object savedState )
		{
			Pair state = (Pair)savedState;
			base.LoadViewState( state.First );
			lo.LoadViewState( state.Second );
		}
		#endregion View state

		#region Calculation manager
		/// <summary>Registers with the page's calculation manager, if it has one.</summary>
		private void FindCalcManagerAndRegisterWithIt()
		{
			// Nothing happens when the page has no manager or when the grid is already registered
			// with the one found.
			Infragistics.WebUI.CalcEngine.IUltraCalcManager manager = FindCalcManager( this.Page );
			if ( manager == null || manager == this.lastCalcManagerGridRegisteredTo )
				return;
			this.calcManager = manager;
			RegisterWithCalcManager();
		}

		private static Infragistics.WebUI.CalcEngine.IUltraCalcManager FindCalcManager( Control control )
		{
			// The search is depth-first through the control tree and returns the first manager it
			// finds.
			foreach ( Control child in control.Controls )
			{
				Infragistics.WebUI.CalcEngine.IUltraCalcManager manager = child as Infragistics.WebUI.CalcEngine.IUltraCalcManager ?? FindCalcManager( child );
				if ( manager != null )
					return manager;
			}
			return null;
		}

		private void RegisterWithCalcManager()
		{
			this.calcManager.AddParticipant( this );
			// Recording the manager lets the load step skip registering with it a second time.
			this.lastCalcManagerGridRegisteredTo = this.calcManager;
		}
		#endregion Calculation manager
	}
}
