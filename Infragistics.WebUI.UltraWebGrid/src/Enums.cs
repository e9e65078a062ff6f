namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>Which bands show an AddNew box.</summary>
	public enum AddNewBoxView { Full, Compact }

	/// <summary>Where the AddNew row stands in its band.</summary>
	public enum AddNewRowView { NotSet, Top, Bottom }

	/// <summary>Whether the AddNew row shows.</summary>
	public enum AddNewRowVisible { NotSet, Yes, No }

	/// <summary>Where a box stands relative to the rows.</summary>
	public enum BoxLocation { Top, Bottom }

	/// <summary>The markup that the grid renders: chosen from the browser, DHTML, plain HTML, or DHTML with XmlHTTP requests.</summary>
	public enum BrowserLevel { Auto, UpLevel, DownLevel, Xml }

	/// <summary>The pager's alignment.</summary>
	public enum PagerAlignment { Left, Center, Right }

	/// <summary>Where the pager shows.</summary>
	public enum PagerAppearance { Top, Bottom, Both }

	/// <summary>How the pager offers the pages.</summary>
	public enum PagerStyleMode { Numeric, PrevNext, QuickPages, ComboBox, CustomLabels }

	/// <summary>The grid lines drawn between cells.</summary>
	public enum UltraGridLines { NotSet, None, Horizontal, Vertical, Both }

	/// <summary>How far the grid is read-only; No, False and NotSet all mean an editable grid.</summary>
	public enum ReadOnly { NotSet, No = NotSet, False = NotSet, LevelOne, LevelTwo }

	/// <summary>How the bands are shown: nested, flat (FlatView is the same), or grouped.</summary>
	public enum ViewType { Hierarchical, Flat, FlatView = Flat, OutlookGroupBy }

	/// <summary>How rows are loaded.</summary>
	public enum LoadOnDemand { NotSet, Xml }

	/// <summary>Whether and where columns can be moved.</summary>
	public enum AllowColumnMoving { NotSet, None, OnServer, OnClient }

	/// <summary>The sort state of a column.</summary>
	public enum SortIndicator { NotSet, None, Ascending, Descending, Disabled }

	/// <summary>The kind of an XmlHTTP request.</summary>
	public enum XmlHTTPRequestType { None, LoadChildRows, LoadMoreRows, Sort, UpdateCell, UpdateRow, AddNewRow, DeleteRow, Custom, Page }

	/// <summary>How a row changed on the client.</summary>
	public enum DataChanged { Unchanged, Added, Modified, Deleted }

	/// <summary>Whether rows show a selector.</summary>
	public enum RowSelectors { NotSet, Yes, No }

	/// <summary>Whether the columns that the rows are grouped by are hidden.</summary>
	public enum GroupByColumnsHidden { NotSet, Yes, No }

	/// <summary>Whether headers or footers show.</summary>
	public enum ShowMarginInfo { NotSet, Yes, No }

	/// <summary>How child bands are indented.</summary>
	public enum IndentationType { NotSet, Indented, Flat }

	/// <summary>Which margins stay in place while the rows scroll.</summary>
	public enum StationaryMargins { No, Header, Footer, HeaderAndFooter }

	/// <summary>The table's border-collapse.</summary>
	public enum BorderCollapse { NotSet, Collapse, Separate }

	/// <summary>Whether columns can be sized.</summary>
	public enum AllowSizing { NotSet, Fixed, Free }

	/// <summary>What a click on a column header does.</summary>
	public enum HeaderClickAction { NotSet, Select, SortSingle, SortMulti }

	/// <summary>Whether rows can be grouped by a column.</summary>
	public enum AllowGroupBy { NotSet, Yes, No }
}
