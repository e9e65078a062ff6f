// The grid's client script: the client grid object, its header handlers, expanding and collapsing child rows, the client state (selection, activation, column sizing and moving) in the hidden field, the edits, and the XmlHTTP requests of load on demand.

// The client grids by name.
var igtbl_gridState = {};

// Builds the client grid from the init block: its settings, images, the page author's handlers and its rows.
function igtbl_initGrid(gn, options)
{
	var g = {Id: gn, UniqueID: options.grid.UniqueID, Images: options.images, Events: options.events, Element: document.getElementById(gn + "_main"),
		StateField: document.getElementById(gn), Rows: {}, Xml: options.grid.Xml == "True", RowCount: parseInt(options.grid.RowCount), Page: options.grid.Page};
	igtbl_gridState[gn] = g;
	igtbl_addRows(g);
	igtbl_initState(g, options.state);
	igtbl_initXml(g);
	igtbl_initEdits(g, options);
	igtbl_fireEvent(g, "InitializeLayoutHandler", [gn]);
	return g;
}

// Reads the rows that the grid shows (rows "<grid>_r_<level>", their child rows "<grid>_cr_<level>"); a row read for the first time goes to InitializeRowHandler.
function igtbl_addRows(g)
{
	var rows = g.Element.getElementsByTagName("tr");
	for (var i = 0; i < rows.length; i++)
	{
		var tr = rows[i];
		if (tr.id.indexOf(g.Id + "_r_") == 0)
		{
			var cr = document.getElementById(g.Id + "_cr_" + tr.getAttribute("level")), first = !g.Rows[tr.id];
			g.Rows[tr.id] = {Id: tr.id, Element: tr, Level: tr.getAttribute("level"), Expanded: cr != null && cr.style.display != "none",
				ChildRowsElement: cr};
			if (first)
				igtbl_fireEvent(g, "InitializeRowHandler", [g.Id, tr.id]);
		}
	}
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
	igtbl_startHeaderDrag(evt, igtbl_gridState[gn], igtbl_pressedHeader);
}

function igtbl_headerClickUp(evt, gn)
{
	var th = igtbl_headerFromEvent(evt), g = igtbl_gridState[gn];
	if (g && th && th == igtbl_pressedHeader && !(igtbl_drag && igtbl_drag.Sizing))
	{
		igtbl_fireEvent(g, "ColumnHeaderClickHandler", [gn, th.id, evt.button]);
		igtbl_clickHeader(evt, g, th);
	}
	igtbl_pressedHeader = null;
}

function igtbl_headerMouseOut(evt, gn)
{
	var th = igtbl_headerFromEvent(evt);
	if (th && !igtbl_drag)
		th.style.cursor = "";
}

// Over a sizable column's right border the cursor shows that dragging sizes the column.
function igtbl_headerMouseMove(evt, gn)
{
	var th = igtbl_headerFromEvent(evt), g = igtbl_gridState[gn];
	if (g && th && !igtbl_drag)
		th.style.cursor = igtbl_onBorder(evt, g, th) ? "e-resize" : "";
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
	var th = igtbl_headerFromEvent(evt);
	if (th)
		igtbl_headerClickDown(evt, th.id.replace(/_c_\d+_\d+$/, ""));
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
	if (g && td && td.id.indexOf(gn + "_rc_") == 0 && !igtbl_fireEvent(g, "DblClickHandler", [gn, td.id]) && g.PostBack.indexOf("DbClick;") >= 0)
		igtbl_addChange(g, {Type: "DbClick", Level: td.id.substring(td.id.indexOf("_rc_") + 4)}, true);
}

// Shows or hides the row's child rows and turns its plus into a minus or back; under load on demand asks for them first.
function igtbl_toggleRow(evt, gn, rowId)
{
	var g = igtbl_gridState[gn], row = g ? g.Rows[rowId] : null;
	if (row && !row.ChildRowsElement && g.Xml)
		igtbl_loadChildRows(g, row);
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
	igtbl_addChange(g, {Type: expand ? "ExpandRow" : "CollapseRow", Level: row.Level});
	igtbl_fireEvent(g, "After" + name, [gn, rowId]);
}

// Paging: the pager's links and combo post "Page:<n>" to the grid.

function igtbl_pageGrid(gn, page)
{
	var g = igtbl_gridState[gn];
	if (g)
		igtbl_endRowEdit(g);
	if (g && g.Xml)
		igtbl_xmlRequest(g, "Page", [page, g.Page, g.Sort], igtbl_replaceGrid);
	else if (g)
		ig_postBack(g.UniqueID, "Page:" + page);
}

// Keeps a click on the pager to the pager: its links and combo do the paging.
function igtbl_onPagerClick(gn, evt)
{
	igtbl_cancelEvent(evt);
}

// The client state: selection, activation and the changes, kept in the hidden field as the server reads it.

// Reads the state that the server rendered; cells, row selectors and headers select and activate on a press.
function igtbl_initState(g, state)
{
	g.Changes = [];
	g.Selected = {SelectedRows: {}, SelectedCells: {}, SelectedColumns: {}};
	for (var type in g.Selected)
	{
		var levels = state[type] ? state[type].split(";") : [];
		for (var i = 0; i < levels.length; i++)
			igtbl_select(g, type, levels[i], true);
	}
	g.ActiveRow = state.ActiveRow;
	g.ActiveCell = state.ActiveCell;
	igtbl_showActive(g, true);
	g.Sizable = state.Sizable;
	g.Movable = state.Movable;
	g.MovableOnServer = state.MovableOnServer;
	g.PostBack = state.PostBack;
	g.Sortable = state.Sortable;
	g.Element.addEventListener("mousedown", function (evt) { igtbl_keyGrid = g; igtbl_cellMouseDown(evt, g); });
	["mousedown", "mouseup", "mouseover", "mouseout", "click"].forEach(function (type) { g.Element.addEventListener(type, function (evt) { igtbl_cellMouse(evt, g); }); });
	document.addEventListener("keydown", igtbl_gridKey);
	document.addEventListener("keyup", igtbl_gridKey);
}

// The elements that show a row ("<level>"), cell ("<level>_<column>") or column ("<band>_<column>").
function igtbl_elementsOf(g, type, level)
{
	if (type == "SelectedRows")
	{
		var tr = document.getElementById(g.Id + "_r_" + level);
		return tr ? tr.cells : [];
	}
	if (type == "SelectedCells")
		return [document.getElementById(g.Id + "_rc_" + level)];
	var parts = level.split("_"), found = [document.getElementById(g.Id + "_c_" + level)];
	var cells = g.Element.getElementsByTagName("td");
	for (var i = 0; i < cells.length; i++)
	{
		var m = new RegExp("^" + g.Id + "_rc_[\\d_]+_" + parts[1] + "$").exec(cells[i].id);
		if (m && cells[i].parentNode.parentNode.parentNode.getAttribute("bandNo") == parts[0])
			found.push(cells[i]);
	}
	return found;
}

function igtbl_select(g, type, level, on)
{
	var elements = igtbl_elementsOf(g, type, level);
	for (var i = 0; i < elements.length; i++)
		if (elements[i])
		{
			elements[i].style.backgroundColor = on ? "Highlight" : "";
			elements[i].style.color = on ? "HighlightText" : "";
		}
	if (on)
		g.Selected[type][level] = true;
	else
		delete g.Selected[type][level];
}

// Selects the row, cell or column; a press without Ctrl clears the other selections first.
function igtbl_selectOnly(g, evt, type, level)
{
	var on = !(evt.ctrlKey && g.Selected[type][level]);
	if (!evt.ctrlKey)
		for (var t in g.Selected)
			for (var l in g.Selected[t])
				igtbl_select(g, t, l, false);
	igtbl_select(g, type, level, on);
}

function igtbl_showActive(g, on)
{
	var cell = g.ActiveCell ? document.getElementById(g.Id + "_rc_" + g.ActiveCell) : null;
	if (cell)
		cell.style.outline = on ? "1px dotted" : "";
}

// A press on a cell activates it and its row and selects it; one on a row selector selects the row.
function igtbl_cellMouseDown(evt, g)
{
	var td = igtbl_srcElement(evt, "TD", /_(rc|l)_[\d_]+$/);
	if (!td || td.id.indexOf(g.Id + "_") != 0 || evt.button != 0)
		return;
	var m = /_(rc|l)_([\d_]+)$/.exec(td.id), level = m[2], row = m[1] == "l" ? level : level.substring(0, level.lastIndexOf("_"));
	if (g.Editor && g.Editor.Cell != td)
		igtbl_endEdit(g, true);
	if (g.RowEdit && g.RowEdit.Level != row)
		igtbl_endRowEdit(g);
	if (!igtbl_fireEvent(g, "BeforeSelectChangeHandler", [g.Id, td.id]))
	{
		igtbl_selectOnly(g, evt, m[1] == "l" ? "SelectedRows" : "SelectedCells", level);
		igtbl_fireEvent(g, "AfterSelectChangeHandler", [g.Id, td.id]);
	}
	var change = m[1] == "rc" && level != g.ActiveCell;
	if (!(change && igtbl_fireEvent(g, "BeforeCellChangeHandler", [g.Id, td.id])) && !igtbl_fireEvent(g, "BeforeRowActivateHandler", [g.Id, g.Id + "_r_" + row]))
	{
		igtbl_showActive(g, false);
		g.ActiveRow = row;
		if (m[1] == "rc")
			g.ActiveCell = level;
		igtbl_showActive(g, true);
		igtbl_fireEvent(g, "AfterRowActivateHandler", [g.Id, g.Id + "_r_" + row]);
		if (change)
			igtbl_fireEvent(g, "CellChangeHandler", [g.Id, td.id]);
	}
	igtbl_writeState(g);
}

// The mouse on a cell or row selector calls MouseDown, MouseUp, MouseOver or MouseOut, and a click CellClick or RowSelectorClick.
function igtbl_cellMouse(evt, g)
{
	var td = igtbl_srcElement(evt, "TD", /_(rc|l)_[\d_]+$/), name = {mousedown: "MouseDown", mouseup: "MouseUp", mouseover: "MouseOver", mouseout: "MouseOut"}[evt.type];
	if (!td || td.id.indexOf(g.Id + "_") != 0 || td.contains(evt.relatedTarget))
		return;
	var selector = /_l_[\d_]+$/.test(td.id);
	if (name)
		igtbl_fireEvent(g, name + "Handler", [g.Id, td.id, /Over|Out/.test(name) ? (selector ? "RowSelector" : "Cell") : evt.button]);
	else
		igtbl_fireEvent(g, selector ? "RowSelectorClickHandler" : "CellClickHandler", [g.Id, selector ? td.id.replace(/_l_([\d_]+)$/, "_r_$1") : td.id, evt.button]);
}

// A click on a header selects its column, and posts back at once when the server handles header clicks.
function igtbl_clickHeader(evt, g, th)
{
	if (igtbl_sortHeader(evt, g, th))
		return;
	var m = /_c_(\d+)_(\d+)$/.exec(th.id);
	igtbl_selectOnly(g, evt, "SelectedColumns", m[1] + "_" + m[2]);
	if (g.PostBack.indexOf("ClickHeader;") >= 0)
		igtbl_addChange(g, {Type: "ClickHeader", Band: m[1], Column: m[2]}, true);
	else
		igtbl_writeState(g);
}

// Records a change and rewrites the field; posts back at once when asked to, the row's edit ended first.
function igtbl_addChange(g, change, postBack)
{
	g.Changes.push(change);
	if (postBack)
		igtbl_endRowEdit(g);
	igtbl_writeState(g);
	if (postBack)
		ig_postBack(g.UniqueID, "");
}

// The changes in order, then the whole selection and the active row and cell, escaped as the server decodes them.
function igtbl_writeState(g)
{
	var xml = "";
	var changes = g.Changes.slice(0);
	for (var type in g.Selected)
		for (var level in g.Selected[type])
			changes.push(type == "SelectedColumns" ? {Type: type, Band: level.split("_")[0], Column: level.split("_")[1]} : {Type: type, Level: level});
	if (g.ActiveRow)
		changes.push({Type: "ActiveRow", Level: g.ActiveRow});
	if (g.ActiveCell)
		changes.push({Type: "ActiveCell", Level: g.ActiveCell});
	for (var i = 0; i < changes.length; i++)
	{
		xml += "<StateChange";
		for (var name in changes[i])
			xml += " " + name + "=\"" + encodeURIComponent(changes[i][name]) + "\"";
		xml += "/>";
	}
	g.StateField.value = escape("<DisplayLayout><StateChanges>" + xml + "</StateChanges></DisplayLayout>");
}

// The header's column as "<band>_<column>;", as the server lists sizable and movable columns.
function igtbl_columnKey(th)
{
	var m = /_c_(\d+)_(\d+)$/.exec(th.id);
	return m[1] + "_" + m[2] + ";";
}

function igtbl_onBorder(evt, g, th)
{
	var box = th.getBoundingClientRect();
	return (";" + g.Sizable).indexOf(";" + igtbl_columnKey(th)) >= 0 && box.right - evt.clientX <= 4;
}

// The header or column being dragged: sized from its right border, or moved.
var igtbl_drag = null;

function igtbl_startHeaderDrag(evt, g, th)
{
	if (!g || !th || evt.button != 0)
		return;
	var key = ";" + igtbl_columnKey(th);
	if (igtbl_onBorder(evt, g, th))
	{
		if (!igtbl_fireEvent(g, "BeforeColumnSizeChangeHandler", [g.Id, th.id]))
			igtbl_drag = {Grid: g, Header: th, Sizing: true, X: evt.clientX, Width: th.offsetWidth};
	}
	else if ((";" + g.Movable).indexOf(key) >= 0 || (";" + g.MovableOnServer).indexOf(key) >= 0)
		igtbl_drag = {Grid: g, Header: th, Sizing: false};
	else if (document.getElementById(g.Id + "_groupBox"))
		igtbl_drag = {Grid: g, Header: th, Sizing: false, GroupOnly: true};
	if (!igtbl_drag)
		return;
	document.addEventListener("mousemove", igtbl_dragMove);
	document.addEventListener("mouseup", igtbl_dragEnd);
	evt.preventDefault();
}

// A sized column follows the mouse; a moved header calls ColumnDrag with each header of its band that it reaches.
function igtbl_dragMove(evt)
{
	var d = igtbl_drag, target = igtbl_headerFromEvent(evt);
	if (d.Sizing)
		igtbl_setWidth(d.Header, Math.max(4, d.Width + evt.clientX - d.X));
	else if (target && target != d.Over && target.parentNode == d.Header.parentNode)
		igtbl_fireEvent(d.Grid, "ColumnDragHandler", [d.Grid.Id, d.Header.id, (d.Over = target).id]);
}

// Ends a drag: a sized column records its width; a header dropped on another of its band moves there.
function igtbl_dragEnd(evt)
{
	var d = igtbl_drag, g = d.Grid, m = /_c_(\d+)_(\d+)$/.exec(d.Header.id);
	document.removeEventListener("mousemove", igtbl_dragMove);
	document.removeEventListener("mouseup", igtbl_dragEnd);
	igtbl_drag = null;
	if (!d.Sizing && igtbl_dropOnGroupBox(evt, d))
		return;
	if (d.Sizing)
	{
		igtbl_addChange(g, {Type: "ColumnSize", Band: m[1], Column: m[2], Value: d.Header.offsetWidth + "px"});
		igtbl_fireEvent(g, "AfterColumnSizeChangeHandler", [g.Id, d.Header.id]);
		return;
	}
	var target = igtbl_headerFromEvent(evt);
	if (!target || target == d.Header || target.parentNode != d.Header.parentNode || igtbl_fireEvent(g, "BeforeColumnMoveHandler", [g.Id, d.Header.id]))
		return;
	var headers = igtbl_bandHeaders(d.Header), to = headers.indexOf(target);
	if ((";" + g.MovableOnServer).indexOf(";" + igtbl_columnKey(d.Header)) >= 0)
	{
		igtbl_addChange(g, {Type: "ColumnMove", Band: m[1], Column: m[2], Value: to}, true);
		return;
	}
	igtbl_moveColumn(g, m[1], headers.indexOf(d.Header), to);
	igtbl_addChange(g, {Type: "ColumnMove", Band: m[1], Column: m[2], Value: to});
	igtbl_fireEvent(g, "AfterColumnMoveHandler", [g.Id, d.Header.id]);
}

// The column headers in the header's row, in order.
function igtbl_bandHeaders(th)
{
	var headers = [], cells = th.parentNode.cells;
	for (var i = 0; i < cells.length; i++)
		if (/_c_\d+_\d+$/.test(cells[i].id))
			headers.push(cells[i]);
	return headers;
}

// Sets the column's width on its header and on its col in the table's colgroup.
function igtbl_setWidth(th, width)
{
	var table = th.parentNode.parentNode.parentNode, cols = table.getElementsByTagName("col"), shown = 0;
	for (var i = 0; i < th.cellIndex; i++)
		if (th.parentNode.cells[i].style.display != "none")
			shown++;
	th.style.width = width + "px";
	if (cols[shown])
		cols[shown].width = width;
}

// Moves the column from one position to another among its band's headers, in every table of the band.
function igtbl_moveColumn(g, band, from, to)
{
	var tables = g.Element.getElementsByTagName("table");
	for (var t = 0; t < tables.length; t++)
	{
		if (tables[t].getAttribute("bandNo") != band)
			continue;
		var rows = tables[t].rows;
		for (var r = 0; r < rows.length; r++)
		{
			var cells = [], all = rows[r].cells;
			for (var i = 0; i < all.length; i++)
				if (/_(c|rc|f)_[\d_]+$/.test(all[i].id))
					cells.push(all[i]);
			if (cells.length > Math.max(from, to))
				igtbl_moveBefore(cells, from, to);
		}
		var cols = [], all = tables[t].getElementsByTagName("col"), offset = 0;
		for (var i = 0; i < all.length; i++)
			if (all[i].parentNode.parentNode == tables[t])
				cols.push(all[i]);
		while (offset < rows[0].cells.length && !/_c_\d+_\d+$/.test(rows[0].cells[offset].id))
			offset++;
		if (cols.length > offset + Math.max(from, to))
			igtbl_moveBefore(cols.slice(offset), from, to);
	}
}

// Puts the element at from where the element at to stands, shifting those between.
function igtbl_moveBefore(elements, from, to)
{
	elements[from].parentNode.insertBefore(elements[from], to > from ? elements[to].nextSibling : elements[to]);
}

// Sorting and grouping: a sortable header's click is recorded and posted back; headers dropped on the group-by box group, its buttons dragged out ungroup.

// Posts the argument to the grid, as the group-by links in the headers do.
function igtbl_doPostBack(uniqueID, argument)
{
	ig_postBack(uniqueID, argument);
}

// Keeps the event from the elements around; false so that the handler cancels it.
function igtbl_cancelEvent(evt)
{
	if (evt.stopPropagation)
		evt.stopPropagation();
	evt.cancelBubble = true;
	return false;
}

// A header that the markup marks sortable, or that the server lists, sorts: the click is recorded with Ctrl and posted back; true when it sorted.
function igtbl_sortHeader(evt, g, th)
{
	if (!th.getAttribute("sortable") && (";" + g.Sortable).indexOf(";" + igtbl_columnKey(th)) < 0)
		return false;
	var m = /_c_(\d+)_(\d+)$/.exec(th.id);
	if (igtbl_fireEvent(g, "BeforeSortColumnHandler", [g.Id, th.id]))
		return true;
	igtbl_endRowEdit(g);
	if (g.Xml)
		igtbl_xmlSort(g, th, m[1], m[2]);
	else
	{
		igtbl_addChange(g, {Type: "SortedColumns", Band: m[1], Column: m[2], Value: evt.ctrlKey ? "ctrl" : ""}, true);
		igtbl_fireEvent(g, "AfterSortColumnHandler", [g.Id, th.id]);
	}
	return true;
}

// A header dragged onto the group-by box posts the group-by drop; true when the drag ends here.
function igtbl_dropOnGroupBox(evt, d)
{
	var box = document.getElementById(d.Grid.Id + "_groupBox"), m = /_c_(\d+)_(\d+)$/.exec(d.Header.id);
	if (!box || !box.contains(evt.target))
		return !!d.GroupOnly;
	igtbl_doPostBack(d.Grid.UniqueID, "GroupByDrop:group:" + m[1] + ":" + m[2] + ":true:band:" + m[1]);
	return true;
}

// A group-by button pressed in the box: released outside the box, it ungroups its column.
function igtbl_groupButtonDown(evt, gn)
{
	var g = igtbl_gridState[gn], button = evt.target, m = /_gb_(\d+)_(\d+)$/.exec(button.id);
	if (!g || !m || evt.button != 0)
		return;
	evt.preventDefault();
	document.addEventListener("mouseup", function up(e)
	{
		document.removeEventListener("mouseup", up);
		if (!document.getElementById(gn + "_groupBox").contains(e.target))
			igtbl_addChange(g, {Type: "ColumnGroup", Band: m[1], Column: m[2], Value: "false"}, true);
	});
}

// Edits: cells edited in place, rows added through the AddNewBox and the AddNewRow, the selected rows deleted with the Delete key.

// The grid that the user pressed last, which takes the keys.
var igtbl_keyGrid = null;

function igtbl_initEdits(g, options)
{
	for (var name in options.editEvents)
		g.Events[name] = options.editEvents[name];
	g.Keys = options.edits.Keys;
	if (options.edits.Editable != "True")
		return;
	g.Editable = true;
	g.Element.addEventListener("click", function (evt) { igtbl_editClick(evt, g); });
}

// A click on a cell or on a cell of an AddNewRow edits it.
function igtbl_editClick(evt, g)
{
	var td = igtbl_srcElement(evt, "TD", /_(rc|anc)[\d_]+$/);
	if (td && td.id.indexOf(g.Id + "_") == 0 && !g.Editor)
		igtbl_editCell(g, td);
}

// A key on the grid pressed last, outside the editor, calls KeyDown or KeyUp with the active cell; in an editable grid a key down edits.
function igtbl_gridKey(evt)
{
	var g = igtbl_keyGrid;
	if (!g || g.Editor || /^(INPUT|TEXTAREA|SELECT)$/.test(evt.target.tagName))
		return;
	igtbl_fireEvent(g, evt.type == "keydown" ? "KeyDownHandler" : "KeyUpHandler", [g.Id, g.ActiveCell ? g.Id + "_rc_" + g.ActiveCell : "", evt.keyCode]);
	if (evt.type == "keydown" && g.Editable)
		igtbl_editKeyDown(evt, g);
}

// Typing or F2 edits the active cell; Delete deletes the selected rows.
function igtbl_editKeyDown(evt, g)
{
	if (evt.ctrlKey || evt.altKey)
		return;
	var td = g.ActiveCell ? document.getElementById(g.Id + "_rc_" + g.ActiveCell) : null;
	if (evt.keyCode == 46)
		igtbl_deleteSelectedRows(g);
	else if (td && (evt.keyCode == 113 || evt.key && evt.key.length == 1))
		igtbl_editCell(g, td, evt.keyCode != 113);
}

// The cell's text; a space alone is empty.
function igtbl_cellText(td)
{
	return td.textContent.replace(/^\u00a0$/, "");
}

function igtbl_setCellText(td, text)
{
	td.textContent = text;
	if (text == "")
		td.innerHTML = "&nbsp;";
}

// Puts a text box in the cell, its text selected; Enter, Tab or leaving it ends the edit, Escape cancels it. Typing into it starts empty.
function igtbl_editCell(g, td, typing)
{
	if (igtbl_fireEvent(g, "BeforeEnterEditModeHandler", [g.Id, td.id]))
		return;
	var input = document.createElement("input"), old = igtbl_cellText(td);
	input.value = typing ? "" : old;
	input.style.width = Math.max(20, td.clientWidth - 6) + "px";
	g.Editor = {Cell: td, Input: input, Old: old};
	td.innerHTML = "";
	td.appendChild(input);
	input.focus();
	input.select();
	input.addEventListener("keyup", function (evt) { igtbl_fireEvent(g, "EditKeyUpHandler", [g.Id, td.id, evt.keyCode]); });
	input.addEventListener("keydown", function (evt)
	{
		evt.stopPropagation();
		igtbl_fireEvent(g, "EditKeyDownHandler", [g.Id, td.id, evt.keyCode]);
		if (evt.keyCode == 13 || evt.keyCode == 9 || evt.keyCode == 27)
		{
			if (evt.keyCode != 9)
				evt.preventDefault();
			igtbl_endEdit(g, evt.keyCode != 27);
		}
	});
	input.addEventListener("blur", function () { igtbl_endEdit(g, true); });
	igtbl_fireEvent(g, "AfterEnterEditModeHandler", [g.Id, td.id]);
}

// Ends the edit: a new value goes to the edit of its row (on postback an UpdateCell change too), unless the Before handler cancels; typed into an AddNewRow, it adds a row that holds it.
function igtbl_endEdit(g, save)
{
	var ed = g.Editor;
	if (!ed || save && igtbl_fireEvent(g, "BeforeExitEditModeHandler", [g.Id, ed.Cell.id]))
		return;
	g.Editor = null;
	var td = ed.Cell, value = ed.Input.value, addNew = /_anc((?:_\d+)*)_(\d+)$/.exec(td.id);
	var update = save && value != ed.Old && !igtbl_fireEvent(g, "BeforeCellUpdateHandler", [g.Id, td.id, value]);
	igtbl_setCellText(td, update && !addNew ? value : ed.Old);
	igtbl_fireEvent(g, "AfterExitEditModeHandler", [g.Id, td.id]);
	if (!update)
		return;
	if (addNew)
	{
		var level = igtbl_addRow(g, parseInt(td.parentNode.getAttribute("bandNo")), addNew[1].substring(1));
		td = level == null ? null : document.getElementById(g.Id + "_rc_" + level + "_" + addNew[2]);
		if (!td)
			return;
		igtbl_setCellText(td, value);
	}
	var level = td.id.substring(td.id.indexOf("_rc_") + 4);
	igtbl_editRow(g, level.substring(0, level.lastIndexOf("_")), false).Cells[level.split("_").pop()] = true;
	if (!g.Xml)
		igtbl_rowChange(g, {Type: "UpdateCell", Level: level, Value: value});
	igtbl_fireEvent(g, "AfterCellUpdateHandler", [g.Id, td.id]);
}

// The AddNewBox's band button: adds a row to the band, under the active row (or its ancestor) of the band above.
function igtbl_addNew(gn, band)
{
	var g = igtbl_gridState[gn], parts = g && g.ActiveRow ? g.ActiveRow.split("_") : [];
	if (g && parts.length >= band)
		igtbl_addRow(g, band, parts.slice(0, band).join("_"));
}

// The last of the rows in the band's table, or null; with a count, the last of those numbered below it.
function igtbl_lastRow(g, table, count)
{
	var rows = table ? table.tBodies[0].rows : [], last = null;
	for (var i = 0; i < rows.length; i++)
		if (rows[i].id.indexOf(g.Id + "_r_") == 0 && !(parseInt(rows[i].getAttribute("level")) >= count))
			last = rows[i];
	return last;
}

// The row's child rows after it, or the row.
function igtbl_rowEnd(g, tr)
{
	return document.getElementById(g.Id + "_cr_" + tr.getAttribute("level")) || tr;
}

// Adds an empty row after the band's last row under the parent level, numbered after it (a top row after all of the server's rows), and begins its edit; returns its level, or null (with no row to copy the server adds it).
function igtbl_addRow(g, band, parent)
{
	if (igtbl_fireEvent(g, "BeforeRowInsertHandler", [g.Id, band]))
		return null;
	var last = igtbl_lastRow(g, document.getElementById(g.Id + "_t" + (parent ? "_" + parent : "")));
	if (!last)
	{
		igtbl_addChange(g, {Type: "AddNewRow", Band: band, Level: parent}, true);
		return null;
	}
	var index = Math.max(parseInt(last.getAttribute("level").split("_").pop()) + 1, parent ? 0 : g.RowCount), level = (parent ? parent + "_" : "") + index;
	var tr = last.cloneNode(true), after = igtbl_rowEnd(g, last);
	tr.id = g.Id + "_r_" + level;
	tr.setAttribute("level", level);
	tr.style.display = "";
	for (var i = 0; i < tr.cells.length; i++)
	{
		var td = tr.cells[i], m = /_(rc|l)_[\d_]+?(_\d+)?$/.exec(td.id);
		td.style.backgroundColor = td.style.color = td.style.outline = "";
		if (/_e$/.test(td.id))
			td.id = tr.id + "_e";
		else if (m)
			td.id = g.Id + "_" + m[1] + "_" + level + (m[1] == "rc" ? m[2] : "");
		if (!m || m[1] == "rc")
			td.innerHTML = "&nbsp;";
	}
	after.parentNode.insertBefore(tr, after.nextSibling);
	g.Rows[tr.id] = {Id: tr.id, Element: tr, Level: level, Expanded: false, ChildRowsElement: null};
	var owner = g.Rows[g.Id + "_r_" + parent];
	if (owner && !owner.Expanded)
		igtbl_toggleRow(null, g.Id, owner.Id);
	igtbl_editRow(g, level, true);
	if (g.Xml)
		igtbl_xmlRequest(g, "AddNewRow", [band + "\x02" + index]);
	else
		igtbl_rowChange(g, {Type: "AddNewRow", Band: band, Level: parent});
	igtbl_fireEvent(g, "AfterRowInsertHandler", [g.Id, tr.id]);
	return level;
}

// The edit of the row at the level, begun (for an added row, or one whose cell was edited) after the edit of another row ends: its edited cells by column and its changes.
function igtbl_editRow(g, level, added)
{
	if (g.RowEdit && g.RowEdit.Level != level)
		igtbl_endRowEdit(g);
	if (!g.RowEdit)
		g.RowEdit = {Level: level, Added: added, Cells: {}, Changes: []};
	return g.RowEdit;
}

// Records a change of the row under edit, which a cancelled row update drops.
function igtbl_rowChange(g, change)
{
	g.RowEdit.Changes.push(change);
	igtbl_addChange(g, change);
}

// Ends the edit of the row under edit: BeforeRowUpdate may cancel, which drops its changes; with XmlHTTP the row goes to the server; then AfterRowUpdate.
function igtbl_endRowEdit(g)
{
	var ed = g.RowEdit, tr = ed && document.getElementById(g.Id + "_r_" + ed.Level);
	g.RowEdit = null;
	if (!tr)
		return;
	if (igtbl_fireEvent(g, "BeforeRowUpdateHandler", [g.Id, tr.id]))
	{
		g.Changes = g.Changes.filter(function (c) { return ed.Changes.indexOf(c) < 0; });
		igtbl_writeState(g);
		return;
	}
	if (g.Xml)
		igtbl_updateRow(g, ed, tr);
	igtbl_fireEvent(g, "AfterRowUpdateHandler", [g.Id, tr.id]);
}

// Sends the row in an UpdateRow request: flags (1 for an added row), band, level, key, range and the sort order; then an added row's AddNewRow under its parent
// and the values of its cells, or an UpdateCell for each edited cell, by its column's key.
function igtbl_updateRow(g, ed, tr)
{
	var band = igtbl_bandOf(tr.cells[0]), keys = g.Keys.split("\x01")[band].split("\x02"), cells = [], parts = [[ed.Added ? 1 : 0, band, ed.Level, "", 0, g.Sort].join("\x02")];
	for (var i = 0; i < tr.cells.length; i++)
	{
		var m = /_rc_[\d_]+_(\d+)$/.exec(tr.cells[i].id), text = m && igtbl_cellText(tr.cells[i]);
		if (m && ed.Added)
			cells.push([keys[m[1]], m[1], text].join("\x05"));
		else if (m && ed.Cells[m[1]])
			parts.push("UpdateCell\x06" + keys[m[1]] + "\x02" + text);
	}
	if (ed.Added)
		parts.push("AddNewRow\x06" + ed.Level.replace(/_?\d+$/, "") + "\x02", "CellValues\x06" + cells.join("\x03"));
	igtbl_xmlRequest(g, "UpdateRow", [parts.join("\x04")]);
}

// Hides each selected row with its child rows and records its deletion, unless the Before handler cancels; a deleted row's edit goes with it.
function igtbl_deleteSelectedRows(g)
{
	for (var level in g.Selected.SelectedRows)
	{
		var id = g.Id + "_r_" + level, cr = document.getElementById(g.Id + "_cr_" + level);
		if (igtbl_fireEvent(g, "BeforeRowDeletedHandler", [g.Id, id]))
			continue;
		igtbl_select(g, "SelectedRows", level, false);
		if (g.RowEdit && g.RowEdit.Level == level)
			g.RowEdit = null;
		var tr = document.getElementById(id);
		tr.style.display = "none";
		if (cr)
			cr.style.display = "none";
		if (g.Xml)
			igtbl_xmlRequest(g, "DeleteRow", [[igtbl_bandOf(tr.cells[0]), level.split("_").pop(), "", level, g.Sort].join("\x02")]);
		else
			igtbl_addChange(g, {Type: "DeleteRow", Level: level});
		igtbl_fireEvent(g, "AfterRowDeletedHandler", [g.Id, id]);
	}
}

// XmlHTTP requests (load on demand): child rows, more rows, sorting, paging and edits, answered with the grid rendered alone; each carries the first band's
// order of the last sort (g.Sort, "0|<column>:false:<1 ascending, 2 descending>"), as the server binds the rows in that order to find them.

// Scrolling the rows' frame or the page until the rows' end shows asks for the next rows while the server has more.
function igtbl_initXml(g)
{
	var div = document.getElementById(g.Id + "_div");
	if (!g.Xml || !div)
		return;
	var check = function ()
	{
		if (igtbl_gridState[g.Id] == g && div.scrollTop + div.clientHeight >= div.scrollHeight - 2 && div.getBoundingClientRect().bottom <= window.innerHeight + 2)
			igtbl_loadMoreRows(g);
	};
	div.addEventListener("scroll", check);
	window.addEventListener("scroll", check);
}

// The band of the cell's table.
function igtbl_bandOf(td)
{
	return td.parentNode.parentNode.parentNode.getAttribute("bandNo");
}

// The text in the protocol that the server decodes: escaped, a '+' as "%2b", other than ASCII as UTF-7.
function igtbl_escape(text)
{
	return text.replace(/[^\x00-\x7f]+|[\s\S]/g, function (m)
	{
		if (m.charCodeAt(0) < 128)
			return m == "+" ? "%2b" : escape(m);
		var bytes = "";
		for (var i = 0; i < m.length; i++)
			bytes += String.fromCharCode(m.charCodeAt(i) >> 8, m.charCodeAt(i) & 255);
		return "%2B" + btoa(bytes).replace(/=+$/, "").replace(/\+/g, "%2B") + "-";
	});
}

// Posts the form with the request "<type>\x01<arguments>" in the grid's field unless BeforeXmlHttpRequest cancels; done gets the answer; true when sent.
function igtbl_xmlRequest(g, type, args, done)
{
	if (igtbl_fireEvent(g, "BeforeXmlHttpRequest", [g.Id, type]))
		return false;
	var form = g.Element, body = [];
	while (form && form.tagName != "FORM")
		form = form.parentNode;
	var fields = form ? form.elements : [];
	for (var i = 0; i < fields.length; i++)
	{
		var f = fields[i];
		if (f.name && !/^(__EVENTTARGET|__EVENTARGUMENT)$/.test(f.name) && f.name != g.UniqueID && !/^(submit|button|image)$/.test(f.type)
			&& !(/^(checkbox|radio)$/.test(f.type) && !f.checked))
			body.push(encodeURIComponent(f.name) + "=" + encodeURIComponent(f.value));
	}
	body.push("__EVENTTARGET=" + encodeURIComponent(g.UniqueID), "__EVENTARGUMENT=XmlHttpRequest",
		encodeURIComponent(g.UniqueID) + "=" + encodeURIComponent(igtbl_escape([type].concat(args).join("\x01"))));
	var xhr = new XMLHttpRequest();
	xhr.open("POST", form ? form.action : location.href);
	xhr.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
	xhr.onload = function ()
	{
		var answer = document.createElement("div");
		answer.innerHTML = xhr.responseText;
		if (done)
			done(g, answer);
		igtbl_fireEvent(g, "AfterXmlHttpResponseProcessed", [g.Id, type]);
	};
	xhr.send(body.join("&"));
	return true;
}

// The element of the answer with the id.
function igtbl_find(answer, id)
{
	return answer.querySelector("[id='" + id + "']");
}

// Asks for the row's child rows, in the first band's order of the last sort, and expands it when they come.
function igtbl_loadChildRows(g, row)
{
	igtbl_xmlRequest(g, "LODXml", [[row.Level, "", g.Sort].join("\x02")], function (g, answer)
	{
		var cr = igtbl_find(answer, g.Id + "_cr_" + row.Level);
		if (!cr || row.ChildRowsElement)
			return;
		cr.style.display = "none";
		row.Element.parentNode.insertBefore(cr, row.Element.nextSibling);
		igtbl_addRows(g);
		igtbl_toggleRow(null, g.Id, row.Id);
	});
}

// Asks for the first band's rows after the last of the server's rows shown and puts them after it, before the rows added on the client.
function igtbl_loadMoreRows(g)
{
	var table = document.getElementById(g.Id + "_t"), last = igtbl_lastRow(g, table, g.RowCount);
	var next = last ? parseInt(last.getAttribute("level")) + 1 : 0;
	if (g.Loading || next >= g.RowCount)
		return;
	igtbl_fireEvent(g, "XmlVirtualScrollHandler", [g.Id, next]);
	g.Loading = igtbl_xmlRequest(g, "NeedMoreRows", [[next, next, "", g.Sort].join("\x02")], function (g, answer)
	{
		g.Loading = false;
		var more = igtbl_find(answer, g.Id + "_t"), at = last ? igtbl_rowEnd(g, last).nextSibling : igtbl_find(table, g.Id + "_anr");
		if (!more)
			return;
		var add = [], got = more.tBodies[0].rows;
		for (var i = 0; i < got.length; i++)
			if (/_c?r_\d+$/.test(got[i].id))
				add.push(got[i]);
		for (var i = 0; i < add.length; i++)
			table.tBodies[0].insertBefore(add[i], at);
		igtbl_addRows(g);
	});
}

// A header click sorts the band by the column alone, ascending, or descending when it is already ascending.
function igtbl_xmlSort(g, th, band, column)
{
	var img = th.querySelector("img[imgType=sort]"), table = th;
	while (table.tagName != "TABLE")
		table = table.parentNode;
	var parent = table.id.substring(g.Id.length + 3) || "-1";
	var sort = band + "|" + column + ":false:" + (img && img.getAttribute("src") == g.Images.SortAscending ? 2 : 1), order = band == "0" ? sort : g.Sort;
	igtbl_xmlRequest(g, "Sort", [[parent, "", order, "", sort].join("\x02")], function (g, answer)
	{
		g.Sort = order;
		igtbl_replaceGrid(g, answer);
		igtbl_fireEvent(igtbl_gridState[g.Id], "AfterSortColumnHandler", [g.Id, th.id]);
	});
}

// Puts the answer's grid in the place of the grid: its frame, its styles, and its init block run again; the new grid keeps the sort order.
function igtbl_replaceGrid(g, answer)
{
	var main = igtbl_find(answer, g.Id + "_main"), styles = answer.getElementsByTagName("style"), scripts = answer.getElementsByTagName("script");
	if (!main)
		return;
	g.Element.parentNode.replaceChild(main, g.Element);
	for (var i = 0; i < styles.length; i++)
		document.getElementsByTagName("head")[0].appendChild(styles[i].cloneNode(true));
	for (var i = 0; i < scripts.length; i++)
		if (scripts[i].text.indexOf("igtbl_initGrid(") >= 0)
			new Function(scripts[i].text)();
	igtbl_gridState[g.Id].Sort = g.Sort;
}
