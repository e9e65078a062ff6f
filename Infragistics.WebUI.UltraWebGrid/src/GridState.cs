using System.Collections;
using System.ComponentModel;

namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// A change that the client reports on postback, of the kind that Type names, with the row or cell level, band, column and value it concerns.
	/// </summary>
	public class StateChange
	{
		public string Type { get; set; }
		public string Level { get; set; }
		public int Band { get; set; }
		public int Column { get; set; }
		public string Value { get; set; }
	}

	/// <summary>
	/// The changes that the client reports on postback, in order.
	/// </summary>
	public class StateChanges : CollectionBase
	{
		public StateChange this[int index] { get { return (StateChange)List[index]; } }
	}

	/// <summary>The selected rows of a grid.</summary>
	public class SelectedRowsCollection : CollectionBase
	{
		public SelectedRowsCollection( UltraGridLayout layout ) { }

		public UltraGridRow this[int index] { get { return (UltraGridRow)List[index]; } }

		public int Add( UltraGridRow row ) { return List.Add( row ); }
	}

	/// <summary>The selected cells of a grid.</summary>
	public class SelectedCellsCollection : CollectionBase
	{
		public SelectedCellsCollection( UltraGridLayout layout ) { }

		public UltraGridCell this[int index] { get { return (UltraGridCell)List[index]; } }

		public int Add( UltraGridCell cell ) { return List.Add( cell ); }
	}

	/// <summary>The selected columns of a grid.</summary>
	public class SelectedColsCollection : CollectionBase
	{
		public SelectedColsCollection( UltraGridLayout layout ) { }

		public UltraGridColumn this[int index] { get { return (UltraGridColumn)List[index]; } }

		public int Add( UltraGridColumn column ) { return List.Add( column ); }
	}

	/// <summary>The columns that a band's rows are sorted or grouped by, in order.</summary>
	public class SortedColsCollection : CollectionBase
	{
		public UltraGridColumn this[int index] { get { return (UltraGridColumn)List[index]; } }

		public int Add( UltraGridColumn column ) { return List.Add( column ); }

		public void Insert( int index, UltraGridColumn column ) { List.Insert( index, column ); }

		public void Remove( UltraGridColumn column ) { if ( List.Contains( column ) ) List.Remove( column ); }

		public bool Contains( UltraGridColumn column ) { return List.Contains( column ); }
	}

	/// <summary>A changed cell and the value posted for it.</summary>
	internal class ChangedCellPair
	{
		public ChangedCellPair( UltraGridCell cell, object changedValue ) { this.Cell = cell; this.ChangedValue = changedValue; }
		public readonly UltraGridCell Cell;
		public readonly object ChangedValue;
	}

	/// <summary>A validator that checks a column's changed cells, by its ID.</summary>
	public class ValidatorItem
	{
		public string Value;
	}

	/// <summary>What the server sends back for an XmlHTTP request: the row it concerns.</summary>
	public class XmlHTTPResponse
	{
		[Browsable(false)]
		public UltraGridRow Row { get; set; }
	}

	/// <summary>The renderers' consumer of the grid.</summary>
	internal class RendererConsumerBase
	{
	}
}
