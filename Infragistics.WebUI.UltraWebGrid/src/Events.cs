using System;

namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>The arguments of a grid event; a handler may cancel the grid's own action.</summary>
	public class CancelableEventArgs : EventArgs
	{
		/// <summary>Set by a handler to stop the grid's own action.</summary>
		public bool Cancel;
	}

	/// <summary>The arguments of an event about the layout.</summary>
	public class LayoutEventArgs : CancelableEventArgs
	{
		public LayoutEventArgs( UltraGridLayout layout ) { this.Layout = layout; }
		public readonly UltraGridLayout Layout;
	}

	/// <summary>The arguments of an event about a band.</summary>
	public class BandEventArgs : CancelableEventArgs
	{
		public BandEventArgs( UltraGridBand band ) { this.Band = band; }
		public readonly UltraGridBand Band;
	}

	/// <summary>The arguments of an event about a row; Data is the row's former values where the event carries them.</summary>
	public class RowEventArgs : CancelableEventArgs
	{
		public RowEventArgs( UltraGridRow row, object data ) { this.Row = row; this.Data = data; }
		public readonly UltraGridRow Row;
		public readonly object Data;
	}

	/// <summary>The arguments of an event about a cell; Data is its former value where the event carries it.</summary>
	public class CellEventArgs : CancelableEventArgs
	{
		public CellEventArgs( UltraGridCell cell, object data ) { this.Cell = cell; this.Data = data; }
		public readonly UltraGridCell Cell;
		public readonly object Data;
	}

	/// <summary>The arguments of an event about a column.</summary>
	public class ColumnEventArgs : CancelableEventArgs
	{
		public ColumnEventArgs( UltraGridColumn column ) { this.Column = column; }
		public readonly UltraGridColumn Column;
	}

	/// <summary>The arguments of a click on a cell, row or column header.</summary>
	public class ClickEventArgs : CancelableEventArgs
	{
		public ClickEventArgs( UltraGridCell cell, UltraGridRow row, UltraGridColumn column ) { this.Cell = cell; this.Row = row; this.Column = column; }
		public readonly UltraGridCell Cell;
		public readonly UltraGridRow Row;
		public readonly UltraGridColumn Column;
	}

	/// <summary>The arguments of a sort of a column.</summary>
	public class SortColumnEventArgs : CancelableEventArgs
	{
		public SortColumnEventArgs( int bandNo, int columnNo ) { this.BandNo = bandNo; this.ColumnNo = columnNo; }
		public readonly int BandNo;
		public readonly int ColumnNo;
	}

	/// <summary>The arguments of a change of page.</summary>
	public class PageEventArgs : CancelableEventArgs
	{
		public PageEventArgs( int newPageIndex, int oldPageIndex ) { this.NewPageIndex = newPageIndex; this.OldPageIndex = oldPageIndex; }
		public readonly int NewPageIndex;
		public readonly int OldPageIndex;
	}

	/// <summary>The arguments of a change of the selected rows.</summary>
	public class SelectedRowsEventArgs : CancelableEventArgs
	{
		public SelectedRowsEventArgs( SelectedRowsCollection selectedRows ) { this.SelectedRows = selectedRows; }
		public readonly SelectedRowsCollection SelectedRows;
	}

	/// <summary>The arguments of a change of the selected cells.</summary>
	public class SelectedCellsEventArgs : CancelableEventArgs
	{
		public SelectedCellsEventArgs( SelectedCellsCollection selectedCells ) { this.SelectedCells = selectedCells; }
		public readonly SelectedCellsCollection SelectedCells;
	}

	/// <summary>The arguments of a change of the selected columns.</summary>
	public class SelectedColumnsEventArgs : CancelableEventArgs
	{
		public SelectedColumnsEventArgs( SelectedColsCollection selectedColumns ) { this.SelectedColumns = selectedColumns; }
		public readonly SelectedColsCollection SelectedColumns;
	}

	/// <summary>The arguments of an XmlHTTP request: what it asks for and the band, column, row and key it names.</summary>
	public class XmlHTTPRequestEventArgs : CancelableEventArgs
	{
		public XmlHTTPRequestEventArgs( XmlHTTPRequestType requestType, UltraGridBand band, UltraGridColumn column, int rowIndex, object key, object row )
		{
			this.RequestType = requestType; this.Band = band; this.Column = column; this.RowIndex = rowIndex; this.Key = key; this.Row = row;
		}
		public readonly XmlHTTPRequestType RequestType;
		public readonly UltraGridBand Band;
		public readonly UltraGridColumn Column;
		public readonly int RowIndex;
		public readonly object Key;
		public readonly object Row;
	}

	public delegate void ActiveCellChangeEventHandler( object sender, CellEventArgs e );
	public delegate void ActiveRowChangeEventHandler( object sender, RowEventArgs e );
	public delegate void AddRowEventHandler( object sender, RowEventArgs e );
	public delegate void AddRowBatchEventHandler( object sender, RowEventArgs e );
	public delegate void ClickCellButtonEventHandler( object sender, CellEventArgs e );
	public delegate void ClickEventHandler( object sender, ClickEventArgs e );
	public delegate void CollapseRowEventHandler( object sender, RowEventArgs e );
	public delegate void ColumnMoveEventHandler( object sender, ColumnEventArgs e );
	public delegate void ColumnSizeChangeEventHandler( object sender, ColumnEventArgs e );
	public delegate void DeleteRowEventHandler( object sender, RowEventArgs e );
	public delegate void DeleteRowBatchEventHandler( object sender, RowEventArgs e );
	public delegate void ExpandRowEventHandler( object sender, RowEventArgs e );
	public delegate void GroupColumnEventHandler( object sender, ColumnEventArgs e );
	public delegate void InitializeBandEventHandler( object sender, BandEventArgs e );
	public delegate void InitializeDataSourceEventHandler( object sender, CancelableEventArgs e );
	public delegate void XmlHTTPRequestEventHandler( object sender, XmlHTTPRequestEventArgs e );
	public delegate void InitializeFooterEventHandler( object sender, RowEventArgs e );
	public delegate void InitializeLayoutEventHandler( object sender, LayoutEventArgs e );
	public delegate void InitializeRowEventHandler( object sender, RowEventArgs e );
	public delegate void InitializeGroupByRowEventHandler( object sender, RowEventArgs e );
	public delegate void MoveRowEventHandler( object sender, RowEventArgs e );
	public delegate void PageIndexChangedEventHandler( object sender, PageEventArgs e );
	public delegate void RowSizeChangeEventHandler( object sender, RowEventArgs e );
	public delegate void SelectedCellsChangeEventHandler( object sender, SelectedCellsEventArgs e );
	public delegate void SelectedColumnsChangeEventHandler( object sender, SelectedColumnsEventArgs e );
	public delegate void SelectedRowsChangeEventHandler( object sender, SelectedRowsEventArgs e );
	public delegate void SortColumnEventHandler( object sender, SortColumnEventArgs e );
	public delegate void UnGroupColumnEventHandler( object sender, ColumnEventArgs e );
	public delegate void UpdateGridEventHandler( object sender, CancelableEventArgs e );
	public delegate void UpdateCellEventHandler( object sender, CellEventArgs e );
	public delegate void UpdateCellBatchEventHandler( object sender, CellEventArgs e );
	public delegate void UpdateRowEventHandler( object sender, RowEventArgs e );
	public delegate void UpdateRowBatchEventHandler( object sender, RowEventArgs e );
	public delegate void DemandLoadEventHandler( object sender, RowEventArgs e );
	public delegate void TemplatedColumnRestoredEventHandler( object sender, ColumnEventArgs e );
	public delegate void ItemCommandEventHandler( object sender, EventArgs e );
}
