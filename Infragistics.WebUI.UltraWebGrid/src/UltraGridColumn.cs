using System;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.WebUI.Shared;

namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// A column of a band: the field it shows, its header and footer, and its settings.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class UltraGridColumn : KeyedObjectBase, IStateManager
	{
		private readonly StateBag viewState = new StateBag();
		private ColumnHeader header;
		private ColumnFooter footer;
		private ArrayList validators;

		public UltraGridColumn()
		{
			// A column keeps all its settings: columns made by binding are rebuilt from them on postback.
			((IStateManager)this.viewState).TrackViewState();
			this.header = new ColumnHeader( this );
			this.footer = new ColumnFooter( this );
		}

		public UltraGridColumn( string key, string caption ) : this()
		{
			Key = key;
			this.header.Caption = caption;
		}

		private T Get<T>( string key, T defaultValue )
		{
			object o = this.viewState[key];
			return o == null ? defaultValue : (T)o;
		}

		public override string Key { get { return (string)this.viewState["Key"]; } set { this.viewState["Key"] = value; } }

		/// <summary>The data field that the column shows; the Key when not set.</summary>
		[DefaultValue("")]
		public string BaseColumnName { get { return Get( "BaseColumnName", "" ); } set { this.viewState["BaseColumnName"] = value; } }

		internal string BaseColumnNameResolved { get { return BaseColumnName.Length > 0 ? BaseColumnName : Key; } }

		/// <summary>The type of the column's values; string when not set.</summary>
		[DefaultValue("System.String")]
		public string DataType { get { return Get( "DataType", "System.String" ); } set { this.viewState["DataType"] = value; } }

		/// <summary>The format that the cells' values are shown in.</summary>
		[DefaultValue("")]
		public string Format { get { return Get( "Format", "" ); } set { this.viewState["Format"] = value; } }

		[DefaultValue(false)]
		public bool Hidden { get { return Get( "Hidden", false ); } set { this.viewState["Hidden"] = value; } }

		/// <summary>True for a column kept on the server and not sent to the client.</summary>
		[DefaultValue(false)]
		public bool ServerOnly { get { return Get( "ServerOnly", false ); } set { this.viewState["ServerOnly"] = value; } }

		public Unit Width { get { return Get( "Width", Unit.Empty ); } set { this.viewState["Width"] = value; } }

		internal Unit WidthResolved { get { return Width.IsEmpty ? Unit.Pixel( 100 ) : Width; } }

		[DefaultValue(false)]
		public bool IsGroupByColumn { get { return Get( "IsGroupByColumn", false ); } set { this.viewState["IsGroupByColumn"] = value; } }

		[DefaultValue(SortIndicator.NotSet)]
		public SortIndicator SortIndicator { get { return Get( "SortIndicator", SortIndicator.NotSet ); } set { this.viewState["SortIndicator"] = value; } }

		[DefaultValue(AllowGroupBy.NotSet)]
		public AllowGroupBy AllowGroupBy { get { return Get( "AllowGroupBy", AllowGroupBy.NotSet ); } set { this.viewState["AllowGroupBy"] = value; } }

		[DefaultValue(AllowSizing.NotSet)]
		public AllowSizing AllowResize { get { return Get( "AllowResize", AllowSizing.NotSet ); } set { this.viewState["AllowResize"] = value; } }

		internal AllowSizing AllowResizeResolved
		{
			get
			{
				if ( AllowResize != AllowSizing.NotSet ) return AllowResize;
				UltraGridLayout layout = Band == null ? null : Band.Layout;
				return layout != null && layout.AllowSizingDefault != AllowSizing.NotSet ? layout.AllowSizingDefault : AllowSizing.Fixed;
			}
		}

		[DefaultValue(HeaderClickAction.NotSet)]
		public HeaderClickAction HeaderClickAction { get { return Get( "HeaderClickAction", HeaderClickAction.NotSet ); } set { this.viewState["HeaderClickAction"] = value; } }

		internal HeaderClickAction HeaderClickActionResolved
		{
			get
			{
				if ( HeaderClickAction != HeaderClickAction.NotSet ) return HeaderClickAction;
				UltraGridLayout layout = Band == null ? null : Band.Layout;
				return layout != null && layout.HeaderClickActionDefault != HeaderClickAction.NotSet ? layout.HeaderClickActionDefault : HeaderClickAction.Select;
			}
		}

		[PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ColumnHeader Header { get { return this.header; } }

		[PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ColumnFooter Footer { get { return this.footer; } }

		/// <summary>The validators, by ID, that check the column's changed cells.</summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public ArrayList Validators
		{
			get
			{
				if ( this.validators == null )
					this.validators = new ArrayList();
				return this.validators;
			}
		}

		[Browsable(false)]
		public bool HasValidators { get { return this.validators != null && this.validators.Count > 0; } }

		[Browsable(false)]
		public UltraGridBand Band { get { return PrimaryCollection == null ? null : ((ColumnsCollection)PrimaryCollection).Band; } }

		[Browsable(false)]
		public int Index { get { return PrimaryCollection == null ? -1 : PrimaryCollection.IndexOf( this ); } }

		internal void setPrimaryCollection( ColumnsCollection columns )
		{
			PrimaryCollection = columns;
		}

		/// <summary>The text made safe for the page: for an attribute value, quotes are encoded too.</summary>
		internal string ConvertToBrowserFriendly( string text, bool attribute )
		{
			return attribute ? HttpUtility.HtmlAttributeEncode( text ) : HttpUtility.HtmlEncode( text );
		}

		/// <summary>The value as the column's type: from the culture's text; empty text is DBNull for other types than string.</summary>
		internal object Parse( string text, IFormatProvider culture )
		{
			Type type = Type.GetType( DataType ) ?? typeof( string );
			if ( type == typeof( string ) )
				return text;
			if ( text == null || text.Length == 0 )
				return DBNull.Value;
			TypeConverter converter = TypeDescriptor.GetConverter( type );
			return converter.ConvertFromString( null, culture as System.Globalization.CultureInfo, text );
		}

		#region IStateManager
		bool IStateManager.IsTrackingViewState { get { return true; } }

		void IStateManager.TrackViewState()
		{
		}

		internal object SaveViewState()
		{
			return new object[] { ((IStateManager)this.viewState).SaveViewState(), this.header.SaveViewState(), this.footer.SaveViewState() };
		}

		internal void LoadViewState( object savedState )
		{
			object[] state = (object[])savedState;
			((IStateManager)this.viewState).LoadViewState( state[0] );
			this.header.LoadViewState( state[1] );
			this.footer.LoadViewState( state[2] );
		}

		object IStateManager.SaveViewState() { return SaveViewState(); }
		void IStateManager.LoadViewState( object state ) { LoadViewState( state ); }
		#endregion IStateManager

		public override string ToString()
		{
			return Key ?? string.Empty;
		}
	}

	/// <summary>
	/// Where a header stands in a header layout of several rows.
	/// </summary>
	public class RowLayoutColumnInfo
	{
		public int OriginY;
		public int SpanY = 1;
	}

	/// <summary>
	/// A header or footer cell: its caption and title.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public abstract class HeaderBase : WebComponentBase
	{
		private readonly RowLayoutColumnInfo rowLayoutColumnInfo = new RowLayoutColumnInfo();

		internal readonly UltraGridColumn Column;

		protected HeaderBase( UltraGridColumn column )
		{
			this.Column = column;
			TrackViewState();
		}

		[DefaultValue("")]
		public string Caption { get { return (string)ViewState["Caption"] ?? ""; } set { ViewState["Caption"] = value; } }

		/// <summary>The tooltip.</summary>
		[DefaultValue("")]
		public string Title { get { return (string)ViewState["Title"] ?? ""; } set { ViewState["Title"] = value; } }

		/// <summary>True for a header that stays in place while the other columns scroll: none does.</summary>
		internal bool IsFixed { get { return false; } }

		[Browsable(false)]
		public RowLayoutColumnInfo RowLayoutColumnInfo { get { return this.rowLayoutColumnInfo; } }

		internal abstract void Render( StringBuilder res, GridRendererBase renderer, string indent );

		internal void Render( GridRendererBase renderer )
		{
			StringBuilder res = new StringBuilder();
			Render( res, renderer, "" );
			renderer.w( res.ToString() );
		}

		public override string ToString()
		{
			return Caption;
		}
	}

	/// <summary>
	/// The header of a column.
	/// </summary>
	public class ColumnHeader : HeaderBase
	{
		internal ColumnHeader( UltraGridColumn column ) : base( column )
		{
		}

		internal override void Render( StringBuilder res, GridRendererBase renderer, string indent )
		{
			renderer.ws( res, "<th", indent );
			renderer.RenderColumnHeaderPreArea( res, this.Column );
			res.Append( ">" );
			renderer.RenderColumnHeaderBeforeText( res, this.Column );
			res.Append( this.Column.ConvertToBrowserFriendly( Caption.Length > 0 ? Caption : this.Column.Key ?? "", false ) );
			SortIndicator sort = this.Column.SortIndicator;
			if ( ( sort == SortIndicator.Ascending || sort == SortIndicator.Descending ) && this.Column.Band != null && this.Column.Band.Layout != null )
				res.Append( "<img src='" + ( sort == SortIndicator.Ascending ? this.Column.Band.Layout.ImageUrls.SortAscendingResolved
					: this.Column.Band.Layout.ImageUrls.SortDescendingResolved ) + "' border='0' imgType='sort' />" );
			res.Append( "</th>" );
		}
	}

	/// <summary>
	/// The footer of a column.
	/// </summary>
	public class ColumnFooter : HeaderBase
	{
		internal ColumnFooter( UltraGridColumn column ) : base( column )
		{
		}

		internal override void Render( StringBuilder res, GridRendererBase renderer, string indent )
		{
			renderer.ws( res, "<th", indent );
			renderer.RenderColumnFooterPreArea( res, this.Column );
			res.Append( ">" );
			res.Append( Caption.Length > 0 ? this.Column.ConvertToBrowserFriendly( Caption, false ) : "&nbsp;" );
			res.Append( "</th>" );
		}
	}

	/// <summary>
	/// The arrangement of a band's headers (or footers): the default one, a single row in column order.
	/// </summary>
	public class HeaderLayout : IEnumerable
	{
		private readonly UltraGridBand band;
		private readonly bool footers;

		internal HeaderLayout( UltraGridBand band, bool footers )
		{
			this.band = band;
			this.footers = footers;
		}

		/// <summary>True for the default arrangement.</summary>
		public bool IsDefault()
		{
			return true;
		}

		/// <summary>The number of header rows.</summary>
		public int GetHeight()
		{
			return 1;
		}

		/// <summary>Renders the headers in their arrangement.</summary>
		internal void Render( StringBuilder res, GridRendererBase renderer, string indent )
		{
			foreach ( HeaderBase header in this )
				header.Render( res, renderer, indent );
		}

		internal void Render( GridRendererBase renderer )
		{
			foreach ( HeaderBase header in this )
				header.Render( renderer );
		}

		public IEnumerator GetEnumerator()
		{
			ArrayList headers = new ArrayList();
			foreach ( UltraGridColumn column in this.band.Columns )
				headers.Add( this.footers ? (HeaderBase)column.Footer : column.Header );
			return headers.GetEnumerator();
		}
	}
}
