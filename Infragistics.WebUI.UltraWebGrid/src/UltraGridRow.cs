using System;
using System.Collections;
using System.ComponentModel;
using System.Web.UI;

namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// A row of a band: its cells, its child rows and the key of its data.
	/// </summary>
	public class UltraGridRow
	{
		private CellsCollection cells;
		private RowsCollection rows;
		private RowsCollection parentCollection;
		private UltraGridBand band;

		public UltraGridRow()
		{
			this.cells = new CellsCollection( this );
		}

		public CellsCollection Cells { get { return this.cells; } }

		/// <summary>The child rows.</summary>
		public RowsCollection Rows
		{
			get
			{
				if ( this.rows == null )
				{
					this.rows = new RowsCollection();
					this.rows.setOwner( this );
				}
				return this.rows;
			}
		}

		internal bool HasRows { get { return this.rows != null && this.rows.Count > 0; } }

		/// <summary>The key of the row's data: the values of its band's DataKeyField.</summary>
		public object DataKey { get; set; }

		/// <summary>True when the row shows its child rows.</summary>
		public bool Expanded { get; set; }

		/// <summary>The row's level on the client: the row indexes from the top, '_'-separated.</summary>
		internal string Level { get { return ( ParentRow == null ? "" : ParentRow.Level + "_" ) + Index; } }

		/// <summary>How the row changed on the client.</summary>
		public DataChanged DataChanged { get; set; }

		public RowsCollection ParentCollection { get { return this.parentCollection; } }

		internal void setParentCollection( RowsCollection rows )
		{
			this.parentCollection = rows;
		}

		/// <summary>The row that holds this one; null for a row of the first band.</summary>
		public UltraGridRow ParentRow { get { return this.parentCollection == null ? null : this.parentCollection.Owner; } }

		public UltraGridBand Band
		{
			get { return this.band ?? ( this.parentCollection == null ? null : this.parentCollection.Band ); }
			set { this.band = value; }
		}

		public int Index { get { return this.parentCollection == null ? -1 : this.parentCollection.IndexOf( this ); } }

		/// <summary>The row's state for the view state: its band, cell values, key, change, child rows and the cells' set texts.</summary>
		internal virtual object SaveViewState()
		{
			object[] values = new object[this.cells.Count];
			string[] texts = new string[values.Length];
			for ( int i = 0; i < values.Length; i++ )
			{
				values[i] = this.cells[i].Value;
				texts[i] = this.cells[i].text;
			}
			return new object[] { Band == null ? 0 : Band.Index, values, DataKey, DataChanged, this.rows == null ? null : this.rows.SaveViewState(), Expanded, texts };
		}

		internal virtual void LoadViewState( object savedState, BandsCollection bands )
		{
			object[] state = (object[])savedState;
			int bandIndex = (int)state[0];
			if ( bandIndex < bands.Count )
				this.band = bands[bandIndex];
			foreach ( object value in (object[])state[1] )
				this.cells.Add().Value = value;
			string[] texts = (string[])state[6];
			for ( int i = 0; i < texts.Length; i++ )
				this.cells[i].Text = texts[i];
			DataKey = state[2];
			DataChanged = (DataChanged)state[3];
			if ( state[4] != null )
				Rows.LoadViewState( state[4], null );
			Expanded = (bool)state[5];
		}
	}

	/// <summary>
	/// A row that stands for a group of rows with the same value in the column they are grouped by.
	/// </summary>
	public class GroupByRow : UltraGridRow
	{
		/// <summary>The column that the rows are grouped by.</summary>
		public UltraGridColumn Column { get; internal set; }

		/// <summary>The value that the group's rows share.</summary>
		public object Value { get; set; }

		/// <summary>The shown text: the column's caption, the value and the number of rows.</summary>
		public string Text { get; set; }

		/// <summary>The row's state, then its column's index, value and text.</summary>
		internal override object SaveViewState()
		{
			return new Pair( base.SaveViewState(), new object[] { Column.Index, Value, Text } );
		}

		internal override void LoadViewState( object savedState, BandsCollection bands )
		{
			Pair state = (Pair)savedState;
			base.LoadViewState( state.First, bands );
			object[] group = (object[])state.Second;
			Column = Band.Columns[(int)group[0]];
			Value = group[1];
			Text = (string)group[2];
			Rows.Band = Band;
		}
	}

	/// <summary>
	/// A cell of a row: its value and the text shown for it.
	/// </summary>
	public class UltraGridCell
	{
		internal string text;

		internal UltraGridRow row;

		public UltraGridRow Row { get { return this.row; } }

		public object Value { get; set; }

		/// <summary>The shown text: set, or the value formatted by the column's Format.</summary>
		public string Text
		{
			get
			{
				if ( this.text != null ) return this.text;
				if ( Value == null || Value is DBNull ) return string.Empty;
				UltraGridColumn column = Column;
				if ( column != null && column.Format.Length > 0 && Value is IFormattable )
					return ((IFormattable)Value).ToString( column.Format, null );
				return Value.ToString();
			}
			set { this.text = value; }
		}

		/// <summary>True when the client changed the value.</summary>
		public bool DataChanged { get; set; }

		public int Index { get { return this.row == null ? -1 : this.row.Cells.IndexOf( this ); } }

		/// <summary>The column of the cell in its row's band.</summary>
		public UltraGridColumn Column
		{
			get
			{
				UltraGridBand band = this.row == null ? null : this.row.Band;
				int index = Index;
				return band == null || index < 0 || index >= band.Columns.Count ? null : band.Columns[index];
			}
		}
	}
}
