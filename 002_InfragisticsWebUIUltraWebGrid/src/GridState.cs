using System.Collections;
using System.ComponentModel;

namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// A change that the client reports on postback, of the kind that Type names.
	/// </summary>
	public class StateChange
	{
		public string Type;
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
		private readonly UltraGridLayout layout;

		public SelectedRowsCollection( UltraGridLayout layout ) { this.layout = layout; }
	}

	/// <summary>The selected cells of a grid.</summary>
	public class SelectedCellsCollection : CollectionBase
	{
		private readonly UltraGridLayout layout;

		public SelectedCellsCollection( UltraGridLayout layout ) { this.layout = layout; }
	}

	/// <summary>The selected columns of a grid.</summary>
	public class SelectedColsCollection : CollectionBase
	{
		private readonly UltraGridLayout layout;

		public SelectedColsCollection( UltraGridLayout layout ) { this.layout = layout; }
	}

	/// <summary>The columns that a band's rows are sorted or grouped by, in order.</summary>
	public class SortedColsCollection : CollectionBase
	{
		public UltraGridColumn this[int index] { get { return (UltraGridColumn)List[index]; } }

		public int Add( UltraGridColumn column ) { return List.Add( column ); }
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
