using System;
using System.Collections;
using System.ComponentModel;
using System.Web.UI;
using Infragistics.WebUI.Shared;

namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// The bands of a grid, by index or key.
	/// </summary>
	public class BandsCollection : KeyedObjectCollectionBase
	{
		private UltraGridLayout lo;

		public override bool IsReadOnly { get { return false; } }

		/// <summary>The layout that the bands belong to.</summary>
		internal UltraGridLayout Lo
		{
			get { return this.lo; }
			set
			{
				this.lo = value;
				foreach ( UltraGridBand band in this )
					band.Layout = value;
			}
		}

		public UltraGridBand this[int index] { get { return (UltraGridBand)GetItem( index ); } }

		public UltraGridBand this[string key] { get { return (UltraGridBand)GetItem( key ); } }

		public UltraGridBand FromKey( string key ) { return this[key]; }

		public int Add( UltraGridBand band )
		{
			band.Layout = this.lo;
			return InternalAdd( band );
		}

		internal object SaveViewState()
		{
			object[] state = new object[Count];
			for ( int i = 0; i < Count; i++ )
				state[i] = this[i].SaveViewState();
			return state;
		}

		/// <summary>Loads the bands' states, adding the bands that binding had made.</summary>
		internal void LoadViewState( object savedState )
		{
			object[] state = (object[])savedState;
			for ( int i = 0; i < state.Length; i++ )
			{
				if ( i == Count )
					Add( new UltraGridBand() );
				this[i].LoadViewState( state[i] );
			}
		}
	}

	/// <summary>
	/// The columns of a band, by index or key.
	/// </summary>
	public class ColumnsCollection : KeyedObjectCollectionBase
	{
		private UltraGridBand band;

		public override bool IsReadOnly { get { return false; } }

		public UltraGridBand Band { get { return this.band; } }

		internal void setBand( UltraGridBand band )
		{
			this.band = band;
		}

		public UltraGridColumn this[int index] { get { return (UltraGridColumn)GetItem( index ); } }

		public UltraGridColumn this[string key] { get { return (UltraGridColumn)GetItem( key ); } }

		public UltraGridColumn FromKey( string key ) { return this[key]; }

		public int Add( UltraGridColumn column )
		{
			return InternalAdd( column );
		}

		public void Clear()
		{
			while ( Count > 0 )
				RemoveAt( Count - 1 );
		}

		/// <summary>Moves the column to the index, and its cells in the band's rows with it.</summary>
		internal void Move( UltraGridColumn column, int index, RowsCollection rows )
		{
			int from = column.Index;
			RemoveAt( from );
			InternalInsert( index, column );
			column.setPrimaryCollection( this );
			MoveCells( rows, from, index );
		}

		private void MoveCells( RowsCollection rows, int from, int index )
		{
			foreach ( UltraGridRow row in rows )
			{
				if ( row.Band == this.band && from < row.Cells.Count && index < row.Cells.Count )
					row.Cells.Move( row.Cells[from], index );
				if ( row.HasRows )
					MoveCells( row.Rows, from, index );
			}
		}

		/// <summary>Links each column to this collection as the grid starts.</summary>
		internal void OnInit()
		{
			foreach ( UltraGridColumn column in this )
				column.setPrimaryCollection( this );
		}

		internal object SaveViewState()
		{
			object[] state = new object[Count];
			for ( int i = 0; i < Count; i++ )
				state[i] = this[i].SaveViewState();
			return state;
		}

		/// <summary>Loads the columns' states, adding the columns that binding had made.</summary>
		internal void LoadViewState( object savedState )
		{
			object[] state = (object[])savedState;
			for ( int i = 0; i < state.Length; i++ )
			{
				if ( i == Count )
					Add( new UltraGridColumn() );
				this[i].LoadViewState( state[i] );
			}
		}
	}

	/// <summary>
	/// The rows of a band under one parent row, or the grid's top rows.
	/// </summary>
	public class RowsCollection : IEnumerable
	{
		private readonly ArrayList list = new ArrayList();
		private UltraGridRow owner;
		private UltraGridBand band;

		public RowsCollection()
		{
		}

		/// <summary>The band of the rows: set, or the first band whose parent is the owner's band.</summary>
		public UltraGridBand Band
		{
			get
			{
				if ( this.band == null && this.owner != null && this.owner.Band != null && this.owner.Band.Layout != null )
				{
					foreach ( UltraGridBand child in this.owner.Band.Layout.Bands )
						if ( child.ParentBandIndex == this.owner.Band.Index )
							return child;
				}
				return this.band;
			}
			set { this.band = value; }
		}

		/// <summary>The row that holds these rows; null for the top rows.</summary>
		public UltraGridRow Owner { get { return this.owner; } }

		internal void setOwner( UltraGridRow owner )
		{
			this.owner = owner;
		}

		public int Count { get { return this.list.Count; } }

		public UltraGridRow this[int index] { get { return (UltraGridRow)this.list[index]; } }

		public int IndexOf( UltraGridRow row ) { return this.list.IndexOf( row ); }

		public int Add( UltraGridRow row )
		{
			row.setParentCollection( this );
			return this.list.Add( row );
		}

		/// <summary>Adds the row; raises InitializeRow when initializeRow is set, and marks it added when added is set.</summary>
		internal int Add( UltraGridRow row, bool initializeRow, bool added )
		{
			int index = Add( row );
			if ( added )
				row.DataChanged = DataChanged.Added;
			UltraWebGrid grid = Band == null || Band.Layout == null ? null : Band.Layout.Grid;
			if ( initializeRow && grid != null )
				grid.OnInitializeRow( row );
			return index;
		}

		/// <summary>Removes the row; the grid then knows that rows were deleted on the server.</summary>
		public void RemoveAt( int index )
		{
			this.list.RemoveAt( index );
			UltraWebGrid grid = Band == null || Band.Layout == null ? null : Band.Layout.Grid;
			if ( grid != null )
				grid.RowsDeleted = true;
		}

		/// <summary>Moves the row to the index among these rows.</summary>
		internal void Move( UltraGridRow row, int index )
		{
			this.list.Remove( row );
			this.list.Insert( index, row );
		}

		public void Clear()
		{
			this.list.Clear();
		}

		/// <summary>Removes all rows; with clearSelection, the layout's selected rows and cells too.</summary>
		public void Clear( bool clearSelection )
		{
			Clear();
			UltraGridLayout layout = Band == null ? null : Band.Layout;
			if ( clearSelection && layout != null )
			{
				layout.SelectedRows.Clear();
				layout.SelectedCells.Clear();
			}
		}

		public IEnumerator GetEnumerator()
		{
			return this.list.GetEnumerator();
		}

		internal object SaveViewState()
		{
			object[] state = new object[Count];
			for ( int i = 0; i < Count; i++ )
				state[i] = this[i].SaveViewState();
			return state;
		}

		/// <summary>Rebuilds the rows from their saved states.</summary>
		internal void LoadViewState( object savedState, UltraGridBand band )
		{
			object[] state = (object[])savedState;
			if ( band != null )
				this.band = band;
			this.list.Clear();
			BandsCollection bands = band != null ? band.Layout.Bands : this.owner.Band.Layout.Bands;
			foreach ( object rowState in state )
			{
				UltraGridRow row = rowState is Pair ? new GroupByRow() : new UltraGridRow();
				Add( row );
				row.LoadViewState( rowState, bands );
			}
		}
	}

	/// <summary>
	/// The cells of a row, by index or by their column's key.
	/// </summary>
	public class CellsCollection : IEnumerable
	{
		private readonly ArrayList list = new ArrayList();
		private readonly UltraGridRow row;

		internal CellsCollection( UltraGridRow row )
		{
			this.row = row;
		}

		public int Count { get { return this.list.Count; } }

		public UltraGridCell this[int index] { get { return (UltraGridCell)this.list[index]; } }

		public int IndexOf( UltraGridCell cell ) { return this.list.IndexOf( cell ); }

		/// <summary>The cell of the column with the key, or null.</summary>
		public UltraGridCell FromKey( string key )
		{
			UltraGridBand band = this.row.Band;
			UltraGridColumn column = band == null ? null : band.Columns.FromKey( key );
			return column == null || column.Index >= Count ? null : this[column.Index];
		}

		public int Add( UltraGridCell cell )
		{
			cell.row = this.row;
			return this.list.Add( cell );
		}

		/// <summary>Moves the cell to the index among the row's cells.</summary>
		internal void Move( UltraGridCell cell, int index )
		{
			this.list.Remove( cell );
			this.list.Insert( index, cell );
		}

		public UltraGridCell Add()
		{
			UltraGridCell cell = new UltraGridCell();
			Add( cell );
			return cell;
		}

		public IEnumerator GetEnumerator()
		{
			return this.list.GetEnumerator();
		}
	}
}
