using System;
using System.Collections;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Infragistics.WebUI.UltraWebGrid
{
	public partial class UltraWebGrid
	{
		#region Edits
		/// <summary>The cells that the client changed, each with its posted text, in order.</summary>
		private readonly ArrayList changedCells = new ArrayList();

		/// <summary>How many of the changed cells were set already.</summary>
		private int cellsSet;

		/// <summary>The rows that the client added, changed or deleted, in order, until their events are raised.</summary>
		private readonly ArrayList changedRows = new ArrayList();

		/// <summary>Holds the cell's posted text until the validators have seen it; marks the cell and its row.</summary>
		private void UpdateCellChange( UltraGridCell cell, string text )
		{
			if ( cell == null )
				return;
			cell.DataChanged = true;
			this.changedCells.Add( new ChangedCellPair( cell, text ?? "" ) );
			MarkRow( cell.Row, DataChanged.Modified );
		}

		/// <summary>Adds an empty row to the band: under the parent row, or at the end of the top rows.</summary>
		private void AddRowChange( UltraGridRow parent, int bandIndex )
		{
			if ( bandIndex < 0 || bandIndex >= Bands.Count || ( parent == null ) != ( bandIndex == 0 ) )
				return;
			UltraGridBand band = Bands[bandIndex];
			UltraGridRow row = parent == null ? band.AddNewInternal() : new UltraGridRow();
			if ( parent != null )
			{
				if ( parent.Rows.Count == 0 )
					parent.Rows.Band = band;
				parent.Rows.Add( row );
				for ( int i = 0; i < band.Columns.Count; i++ )
					row.Cells.Add();
				parent.Expanded = true;
			}
			MarkRow( row, DataChanged.Added );
		}

		private void DeleteRowChange( UltraGridRow row )
		{
			if ( row != null )
				MarkRow( row, DataChanged.Deleted );
		}

		/// <summary>Lists the row once; an added row stays added unless it is deleted.</summary>
		private void MarkRow( UltraGridRow row, DataChanged how )
		{
			if ( !this.changedRows.Contains( row ) )
				this.changedRows.Add( row );
			if ( row.DataChanged != DataChanged.Added || how == DataChanged.Deleted )
				row.DataChanged = how;
		}

		/// <summary>The column's next changed cell after the given one (the first for null), with its posted text; null when there are no more.</summary>
		private ChangedCellPair GetChangedPostBackValue( UltraGridColumn column, UltraGridCell after )
		{
			bool passed = after == null;
			foreach ( ChangedCellPair pair in this.changedCells )
				if ( pair.Cell.Column == column )
				{
					if ( passed )
						return pair;
					passed = pair.Cell == after;
				}
			return null;
		}

		/// <summary>Runs the page's validators of the grid, in order, so that the cells they refuse are kept in invalidChangedCellPairs.</summary>
		private void ValidateChangedCells()
		{
			foreach ( IValidator validator in Page.Validators )
				if ( validator is BaseValidator && ( (BaseValidator)validator ).ControlToValidate == ID )
					validator.Validate();
			this.validatorNumber = -1;
		}

		/// <summary>
		/// Validates the changed cells and sets them, raising UpdateCellBatch for each cell of a row that was there; then, for each row, its batch event and its single one (UpdateRow with the old values, AddRow, DeleteRow); then UpdateGrid. A cell that its validators or its column's type refuse keeps its old value; a handler that cancels keeps the old value or row.
		/// </summary>
		internal void RaiseEditEvents()
		{
			if ( this.changedRows.Count == 0 )
				return;
			ValidateChangedCells();
			CultureInfo culture = CultureInfo.CreateSpecificCulture( "en-US" );
			Hashtable oldValues = new Hashtable();
			for ( ; this.cellsSet < this.changedCells.Count; this.cellsSet++ )
			{
				ChangedCellPair pair = (ChangedCellPair)this.changedCells[this.cellsSet];
				UltraGridCell cell = pair.Cell;
				if ( !oldValues.Contains( cell.Row ) )
					oldValues[cell.Row] = Values( cell.Row );
				object old = cell.Value;
				if ( !this.invalidChangedCellPairs.Contains( pair ) )
				{
					try
					{
						SetCellValue( cell, (string)pair.ChangedValue, culture );
					}
					catch ( Exception )
					{
						this.invalidChangedCellPairs.Add( pair );
					}
				}
				if ( this.invalidChangedCellPairs.Contains( pair ) || cell.Row.DataChanged == DataChanged.Modified
					&& Raise( UpdateCellBatchHandler, new CellEventArgs( cell, old ) ) )
				{
					cell.Value = old;
					cell.DataChanged = false;
				}
			}
			foreach ( UltraGridRow row in this.changedRows )
			{
				int index = row.Index;
				switch ( row.DataChanged )
				{
					case DataChanged.Added:
						if ( Raise( AddRowBatchHandler, new RowEventArgs( row, null ) ) || OnAddRow( row ) )
							row.ParentCollection.RemoveAt( index );
						break;
					case DataChanged.Deleted:
						if ( Raise( DeleteRowBatchHandler, new RowEventArgs( row, index ) ) || OnDeleteRow( row, index ) )
							row.DataChanged = DataChanged.Unchanged;
						else
							row.ParentCollection.RemoveAt( index );
						break;
					case DataChanged.Modified:
						object[] old = (object[])oldValues[row];
						bool changed = false;
						foreach ( UltraGridCell cell in row.Cells )
							changed |= cell.DataChanged;
						if ( changed && !Raise( UpdateRowBatchHandler, new RowEventArgs( row, old ) ) && !OnUpdateRow( row, old ) )
							break;
						for ( int i = 0; i < old.Length; i++ )
						{
							row.Cells[i].Value = old[i];
							row.Cells[i].DataChanged = false;
						}
						row.DataChanged = DataChanged.Unchanged;
						break;
				}
			}
			this.changedRows.Clear();
			this.gridUpdated = true;
			OnUpdateGrid( this );
		}

		private static object[] Values( UltraGridRow row )
		{
			object[] values = new object[row.Cells.Count];
			for ( int i = 0; i < values.Length; i++ )
				values[i] = row.Cells[i].Value;
			return values;
		}
		#endregion Edits
	}
}
