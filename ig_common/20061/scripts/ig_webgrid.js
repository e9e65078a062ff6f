// The grid's client script: the client grid object, its header handlers, expanding and collapsing child rows.

// The client grids by name.
var igtbl_gridState = {};

// Builds the client grid from the init block: its settings, images, the page author's handlers,
// and its rows and columns by the ids the markup writes (rows "<grid>_r_<level>", headers "<grid>_c_<band>_<column>").
function igtbl_initGrid(gn, options)
{
	var g = {Id: gn, UniqueID: options.grid.UniqueID, ViewType: options.grid.ViewType, ReadOnly: options.grid.ReadOnly,
		Images: options.images, Events: options.events, Element: document.getElementById(gn + "_main"),
		StateField: document.getElementById(gn), Rows: {}, Columns: {}};
	igtbl_gridState[gn] = g;
	var rows = g.Element.getElementsByTagName("tr");
	for (var i = 0; i < rows.length; i++)
	{
		var tr = rows[i];
		if (tr.id.indexOf(gn + "_r_") == 0)
			g.Rows[tr.id] = {Id: tr.id, Element: tr, Level: tr.getAttribute("level"), Expanded: false,
				ChildRowsElement: document.getElementById(gn + "_cr_" + tr.getAttribute("level"))};
	}
	var headers = g.Element.getElementsByTagName("th");
	for (var i = 0; i < headers.length; i++)
	{
		var th = headers[i], m = /_c_(\d+)_(\d+)$/.exec(th.id);
		if (m && th.id.indexOf(gn + "_c_") == 0)
			g.Columns[th.id] = {Id: th.id, Element: th, Band: parseInt(m[1]), Index: parseInt(m[2])};
	}
	igtbl_fireEvent(g, "InitializeLayoutHandler", [gn]);
	return g;
}

function igtbl_getGridById(gn)
{
	return igtbl_gridState[gn];
}

function igtbl_getRowById(id)
{
	var g = igtbl_gridState[id.substring(0, id.indexOf("_r_"))];
	return g ? g.Rows[id] : null;
}

function igtbl_getColumnById(id)
{
	var g = igtbl_gridState[id.substring(0, id.indexOf("_c_"))];
	return g ? g.Columns[id] : null;
}

// A cell by its id "<grid>_rc_<row level>_<column index>", with its row.
function igtbl_getCellById(id)
{
	var element = document.getElementById(id), at = id.indexOf("_rc_");
	if (!element || at < 0)
		return null;
	var level = id.substring(at + 4, id.lastIndexOf("_"));
	return {Id: id, Element: element, Row: igtbl_getRowById(id.substring(0, at) + "_r_" + level),
		Index: parseInt(id.substring(id.lastIndexOf("_") + 1))};
}

// Calls the page author's handler for the event, with an event object last; true when it cancelled.
function igtbl_fireEvent(g, name, args)
{
	return ig_fireEvent(g.Events[name], args.concat([{event: window.event, cancel: false}]));
}

// The element of the event, then its nearest ancestor with the tag and an id matching the pattern.
function igtbl_srcElement(evt, tag, pattern)
{
	var e = evt.target || evt.srcElement;
	while (e && !(e.tagName == tag && pattern.test(e.id)))
		e = e.parentNode;
	return e;
}

function igtbl_headerFromEvent(evt)
{
	return igtbl_srcElement(evt, "TH", /_c_\d+_\d+$/);
}

// The header pressed; a click is a press and release on the same header.
var igtbl_pressedHeader = null;

function igtbl_headerClickDown(evt, gn)
{
	igtbl_pressedHeader = igtbl_headerFromEvent(evt);
}

function igtbl_headerClickUp(evt, gn)
{
	var th = igtbl_headerFromEvent(evt), g = igtbl_gridState[gn];
	if (g && th && th == igtbl_pressedHeader)
		igtbl_fireEvent(g, "ColumnHeaderClickHandler", [gn, th.id, evt.button]);
	igtbl_pressedHeader = null;
}

function igtbl_headerMouseOut(evt, gn)
{
}

function igtbl_headerMouseMove(evt, gn)
{
}

function igtbl_headerMouseOver(evt, gn)
{
}

function igtbl_headerContextMenu(evt, gn)
{
}

// A read-only grid's headers: the grid's name is the header's id before "_c_".
function igtblro_headerClickDown(evt)
{
	igtbl_pressedHeader = igtbl_headerFromEvent(evt);
}

function igtblro_headerClickUp(evt, uniqueID)
{
	var th = igtbl_headerFromEvent(evt);
	if (th)
		igtbl_headerClickUp(evt, th.id.replace(/_c_\d+_\d+$/, ""));
}

function igtblro_headerMouseMove(evt)
{
}

function igtbl_cellDblClick(evt, gn)
{
	var g = igtbl_gridState[gn], td = igtbl_srcElement(evt, "TD", /_rc_[\d_]+$/);
	if (g && td && td.id.indexOf(gn + "_rc_") == 0)
		igtbl_fireEvent(g, "DblClickHandler", [gn, td.id]);
}

// Shows or hides the row's child rows and turns its plus into a minus or back; the Before handler may cancel.
function igtbl_toggleRow(evt, gn, rowId)
{
	var g = igtbl_gridState[gn], row = g ? g.Rows[rowId] : null;
	if (!row || !row.ChildRowsElement)
		return;
	var expand = !row.Expanded, name = expand ? "RowExpandedHandler" : "RowCollapsedHandler";
	if (igtbl_fireEvent(g, "Before" + name, [gn, rowId]))
		return;
	row.ChildRowsElement.style.display = expand ? "" : "none";
	var img = row.Element.cells[0].getElementsByTagName("img")[0];
	if (img)
		img.src = expand ? g.Images.Collapse : g.Images.Expand;
	row.Expanded = expand;
	igtbl_fireEvent(g, "After" + name, [gn, rowId]);
}

// Paging: the pager's links and combo post "Page:<n>" to the grid.

function igtbl_pageGrid(gn, page)
{
	var g = igtbl_gridState[gn];
	if (g)
		ig_postBack(g.UniqueID, "Page:" + page);
}

// Keeps a click on the pager to the pager: its links and combo do the paging.
function igtbl_onPagerClick(gn, evt)
{
	if (evt.stopPropagation)
		evt.stopPropagation();
	evt.cancelBubble = true;
}
