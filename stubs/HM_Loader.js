// Stand-in for HM_Loader.js, a third-party menu loader that is not in this code and can't be had.
// It shows the sub-menus that the down-level menu writes into HM_Arrays.js as boxes of links:
// hovering an item whose id names an array opens that array's sub-menu beside it (below the
// items of a horizontal bar), and HM_Check records a check as "<id>:Chck=1|0<%;" in the menu's
// hidden field for the next postback.
var HM_Open = [];

function HM_Close(depth) {
	while (HM_Open.length > depth) HM_Open.pop().style.display = "none";
}

function HM_Show(id, anchor, depth) {
	HM_Close(depth);
	var box = document.getElementById(id + "_hm");
	if (!box) {
		box = document.createElement("div");
		box.id = id + "_hm";
		box.hm = true;
		box.style.cssText = "position:absolute;background:#fff;border:1px solid #808080;padding:2px;z-index:1000";
		var rows = HM_Arrays[id];
		for (var i = 0; i < rows.length; i++) box.appendChild(HM_Row(rows[i], depth + 1));
		document.body.appendChild(box);
	}
	var r = anchor.getBoundingClientRect(), below = anchor.getAttribute("data-hm") == "below";
	box.style.left = (below ? r.left : r.right) + window.pageXOffset + "px";
	box.style.top = (below ? r.bottom : r.top) + window.pageYOffset + "px";
	box.style.display = "block";
	HM_Open.push(box);
}

// A row: [id, markup, link, target frame, has a sub-menu, check mark, its link, style, class]; a separator has no markup.
function HM_Row(e, depth) {
	var row = document.createElement("div");
	if (e[1] == null) {
		row.appendChild(document.createElement("hr"));
		return row;
	}
	row.style.whiteSpace = "nowrap";
	if (e[5]) {
		var mark = document.createElement("a");
		mark.id = e[0] + "c";
		mark.href = e[6];
		mark.innerHTML = e[5];
		row.appendChild(mark);
		row.appendChild(document.createTextNode(" "));
	}
	var a = document.createElement("a");
	a.id = e[0];
	a.innerHTML = e[1];
	if (e[2]) a.href = e[2];
	if (e[3]) a.target = e[3];
	if (e[7]) a.style.cssText = e[7];
	if (e[8]) a.className = e[8];
	row.appendChild(a);
	row.onmouseover = function () {
		if (e[4]) HM_Show(e[0], a, depth); else HM_Close(depth);
	};
	return row;
}

function HM_Check(field, id, markId) {
	var mark = document.getElementById(markId), on = mark.innerHTML != "[x]";
	mark.innerHTML = on ? "[x]" : "[ ]";
	document.getElementsByName(field)[0].value += id + ":Chck=" + (on ? 1 : 0) + "<%;";
}

window.addEventListener("load", function () {
	for (var id in HM_Arrays) {
		var top = document.getElementById(id);
		if (top) top.onmouseover = (function (id, top) { return function () { HM_Show(id, top, 0); }; })(id, top);
	}
	document.addEventListener("mouseover", function (ev) {
		for (var t = ev.target; t; t = t.parentNode) if (t.hm || (t.id && HM_Arrays[t.id])) return;
		HM_Close(0);
	});
});
