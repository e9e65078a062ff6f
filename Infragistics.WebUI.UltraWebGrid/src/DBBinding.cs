using System;
using System.Collections;
using System.ComponentModel;
using System.Data;

namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// Binds the grid's DataSource into bands, columns, rows and cells: a DataSet (its relations make child bands and child rows), a DataTable, a DataView, or a list of objects.
	/// </summary>
	internal class DBBinding
	{
		private readonly UltraWebGrid grid;

		public DBBinding( UltraWebGrid grid )
		{
			this.grid = grid;
		}

		/// <summary>Rebuilds the rows from the data source, raising InitializeBand, InitializeLayout and InitializeRow.</summary>
		internal void DataBind()
		{
			object source = this.grid.DataSource;
			if ( source == null )
				return;
			this.grid.Initialize();
			UltraGridLayout layout = this.grid.DisplayLayout;
			UltraGridBand band = layout.Bands[0];
			layout.Rows.Clear();
			layout.Rows.Band = band;

			DataView view = TableView( source, this.grid.DataMember );
			IEnumerable items = view ?? ( source is IListSource ? ((IListSource)source).GetList() : (IEnumerable)source );
			if ( view != null )
				AddBands( band, view.Table );
			else
				AddColumns( band, ItemProperties( items ) );

			foreach ( UltraGridBand next in layout.Bands )
				this.grid.OnInitializeBand( next );
			this.grid.OnInitializeLayout( layout );

			foreach ( object item in items )
				AddRow( layout.Rows, band, item );
			// an XmlHTTP request's sort order: the request finds the rows in the order that the user sees
			if ( !string.IsNullOrEmpty( this.grid.sortOrder ) )
				this.grid.SortBand( this.grid.sortOrder );
			this.grid.SortRows( layout.Rows );
		}

		/// <summary>The rows of the table that the source names, or null for a source that holds no table.</summary>
		private static DataView TableView( object source, string member )
		{
			DataSet set = source as DataSet;
			if ( set != null )
			{
				if ( set.Tables.Count == 0 )
					return null;
				return ( member != null && member.Length > 0 ? set.Tables[member] : set.Tables[0] ).DefaultView;
			}
			if ( source is DataTable )
				return ((DataTable)source).DefaultView;
			return source as DataView;
		}

		/// <summary>The properties of the list's items: from a typed list, or from its first item.</summary>
		private static PropertyDescriptorCollection ItemProperties( IEnumerable items )
		{
			if ( items is ITypedList )
				return ((ITypedList)items).GetItemProperties( null );
			foreach ( object item in items )
				return TypeDescriptor.GetProperties( item );
			return PropertyDescriptorCollection.Empty;
		}

		/// <summary>Gives the band the table's columns, and a child band for each relation of the table.</summary>
		private void AddBands( UltraGridBand band, DataTable table )
		{
			band.BaseTableName = table.TableName;
			if ( band.Key == null )
				band.Key = table.TableName;
			PropertyDescriptorCollection properties = ((ITypedList)table.DefaultView).GetItemProperties( null );
			ArrayList columns = new ArrayList();
			foreach ( PropertyDescriptor property in properties )
				if ( table.Columns.Contains( property.Name ) )
					columns.Add( property );
			AddColumns( band, new PropertyDescriptorCollection( (PropertyDescriptor[])columns.ToArray( typeof( PropertyDescriptor ) ) ) );

			BandsCollection bands = band.Layout.Bands;
			foreach ( DataRelation relation in table.ChildRelations )
			{
				UltraGridBand child = bands.FromKey( relation.RelationName );
				if ( child == null )
				{
					child = new UltraGridBand();
					child.Key = relation.RelationName;
					bands.Add( child );
				}
				child.ParentBandIndex = band.Index;
				AddBands( child, relation.ChildTable );
			}
		}

		/// <summary>Adds a column for each field that no column of the band shows yet.</summary>
		private static void AddColumns( UltraGridBand band, PropertyDescriptorCollection properties )
		{
			foreach ( PropertyDescriptor property in properties )
			{
				if ( FindColumn( band, property.Name ) != null )
					continue;
				UltraGridColumn column = new UltraGridColumn( property.Name, property.Name );
				column.DataType = ( Nullable.GetUnderlyingType( property.PropertyType ) ?? property.PropertyType ).FullName;
				band.Columns.Add( column );
			}
		}

		private static UltraGridColumn FindColumn( UltraGridBand band, string field )
		{
			foreach ( UltraGridColumn column in band.Columns )
				if ( string.Compare( column.BaseColumnNameResolved, field, StringComparison.OrdinalIgnoreCase ) == 0 )
					return column;
			return null;
		}

		/// <summary>Adds a row for the item, with a cell for each column, its DataKey, and its child rows.</summary>
		private void AddRow( RowsCollection rows, UltraGridBand band, object item )
		{
			UltraGridRow row = new UltraGridRow();
			row.Band = band;
			rows.Add( row );
			PropertyDescriptorCollection properties = TypeDescriptor.GetProperties( item );
			foreach ( UltraGridColumn column in band.Columns )
			{
				PropertyDescriptor property = properties.Find( column.BaseColumnNameResolved ?? "", true );
				row.Cells.Add().Value = property == null ? null : property.GetValue( item );
			}
			if ( band.DataKeyField.Length > 0 )
				row.DataKey = DataKey( band.DataKeyField.Split( ',' ), properties, item );
			this.grid.OnInitializeRow( row );

			DataRowView data = item as DataRowView;
			if ( data == null )
				return;
			foreach ( DataRelation relation in data.Row.Table.ChildRelations )
			{
				UltraGridBand child = band.Layout.Bands.FromKey( relation.RelationName );
				foreach ( DataRowView childData in data.CreateChildView( relation ) )
					AddRow( row.Rows, child, childData );
			}
		}

		/// <summary>The value of the key field, or the values of the key fields.</summary>
		private static object DataKey( string[] fields, PropertyDescriptorCollection properties, object item )
		{
			object[] key = new object[fields.Length];
			for ( int i = 0; i < fields.Length; i++ )
			{
				PropertyDescriptor property = properties.Find( fields[i].Trim(), true );
				key[i] = property == null ? null : property.GetValue( item );
			}
			return key.Length == 1 ? key[0] : key;
		}
	}
}
