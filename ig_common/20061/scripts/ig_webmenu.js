// The menu's client script: opens and closes the sub-menus' islands, clicks and checks items with the page author's
// handlers, records checks in the hidden field named after the menu's UniqueID and posts back as the Fire flags ask.

var igmenu_menus = {};

// Keeps the settings of the menu's init block; once the markup is there, moves the islands (and a popup menu) to the body, listens to the menu and raises InitializeMenu.
function igmenu_init(name, menu)
{
	menu.name = name;
	menu.open = [];
	igmenu_menus[name] = menu;
	var ready = function ()
	{
		var top = document.getElementById("M_" + name), islands = document.getElementById("M_" + name + "_islands");
		if (menu.target == 2)
			islands.appendChild(top);
		document.body.appendChild(islands);
		menu.parts = menu.target == 2 ? [islands] : [top, islands];
		menu.parts.forEach(function (part)
		{
			["mouseover", "mouseout", "click"].forEach(function (type) { part.addEventListener(type, function (e) { igmenu_event(menu, e); }); });
		});
		document.addEventListener("mousedown", function (e)
		{
			if (!igmenu_inside(menu, e.target))
				igmenu_close(menu, 0);
		});
		igmenu_fire(menu, "InitializeMenu");
	};
	if (document.readyState == "loading")
		document.addEventListener("DOMContentLoaded", ready);
	else
		ready();
}

// Runs the handler named in the menu's client-side events with the menu's name and the arguments; true when it cancelled.
function igmenu_fire(menu, name)
{
	return ig_fireEvent(menu.events[name], [menu.name].concat([].slice.call(arguments, 2), [{ cancel: false }]));
}

// True when the element is a part of the menu or its islands.
function igmenu_inside(menu, el)
{
	return el != null && menu.parts.some(function (part) { return part.contains(el); });
}

// Adds or removes the space-separated classes on the element.
function igmenu_class(el, classes, add)
{
	(classes || "").split(" ").forEach(function (c) { if (c) el.classList.toggle(c, add); });
}

// The one handler of the menu's parts: hover and leave, then a click on an item's check mark checks it, elsewhere clicks it.
function igmenu_event(menu, e)
{
	var item = e.target.closest("[igt=i]");
	if (e.type == "mouseout")
	{
		if (item && !item.contains(e.relatedTarget))
		{
			igmenu_class(item, menu.hoverClass, false);
			menu.hovered = null;
		}
		if (!igmenu_inside(menu, e.relatedTarget))
			menu.timer = setTimeout(function () { igmenu_close(menu, menu.target == 2 ? 1 : 0); }, 500);
		return;
	}
	clearTimeout(menu.timer);
	if (!item || item.getAttribute("igd"))
		return;
	if (e.type == "mouseover")
		igmenu_hover(menu, item);
	else if (e.target.closest("[igt=k]"))
		igmenu_check(menu, item);
	else
		igmenu_click(menu, item);
}

// Hovers the item unless ItemHover cancels, and opens its sub-menu (or closes the deeper ones) after the ExpandEffects delay.
function igmenu_hover(menu, item)
{
	if (menu.hovered == item || igmenu_fire(menu, "ItemHover", item.id))
		return;
	if (menu.hovered)
		igmenu_class(menu.hovered, menu.hoverClass, false);
	igmenu_class(item, menu.hoverClass, true);
	menu.hovered = item;
	clearTimeout(menu.openTimer);
	menu.openTimer = setTimeout(function () { igmenu_open(menu, item); }, menu.delay);
}

// Closes the islands deeper than the item and opens its own unless SubMenuDisplay cancels: below a top item of a horizontal menu, else beside the item (left with LeftHandDisplay).
function igmenu_open(menu, item)
{
	var level = item.id.split("_").length - 2, island = document.getElementById(item.id + "_s");
	igmenu_close(menu, level + (menu.target == 2 ? 1 : 0));
	if (!island || igmenu_fire(menu, "SubMenuDisplay", item.id))
		return;
	island.style.display = "";
	var r = item.getBoundingClientRect(), below = level == 0 && menu.target == 0;
	island.style.left = (below ? r.left : menu.leftHand ? r.left - island.offsetWidth : r.right) + window.pageXOffset + "px";
	island.style.top = (below ? r.bottom : r.top) + window.pageYOffset + "px";
	if (level == 0)
		igmenu_class(item, menu.topSelectedClass, true);
	menu.open.push(island);
}

// Hides the open islands until depth are left.
function igmenu_close(menu, depth)
{
	while (menu.open.length > depth)
	{
		var island = menu.open.pop(), owner = document.getElementById(island.id.slice(0, -2));
		island.style.display = "none";
		if (owner)
			igmenu_class(owner, menu.topSelectedClass, false);
	}
}

// Opens the popup menu of that name at the page position x, y, as a page script calls it.
function igmenu_showMenu(name, x, y)
{
	var menu = igmenu_menus[name], top = document.getElementById("M_" + name);
	igmenu_close(menu, 0);
	top.style.left = x + "px";
	top.style.top = y + "px";
	top.style.display = "";
	menu.open.push(top);
}

// The item's id as the server reads it: "M_" then its positions.
function igmenu_address(menu, item)
{
	return item.id.substr(menu.name.length);
}

// Clicks the item unless ItemClick cancels: its URL opens (in its frame), else its sub-menu opens, else it posts back as FireMenuItemClickedEvent asks.
function igmenu_click(menu, item)
{
	if (igmenu_fire(menu, "ItemClick", item.id))
		return;
	var url = item.getAttribute("igu"), frame = item.getAttribute("igf");
	if (!url && document.getElementById(item.id + "_s"))
		return igmenu_open(menu, item);
	igmenu_close(menu, 0);
	if (url && frame)
		window.open(url, frame);
	else if (url)
		location.href = url;
	else if (menu.fire.Click)
		ig_postBack(menu.uniqueId, igmenu_address(menu, item) + ":MenuClick");
}

// Checks or unchecks the item unless ItemChecked cancels; posts back as FireMenuItemCheckedEvent asks, else records it in the hidden field for the next postback.
function igmenu_check(menu, item)
{
	var mark = item.querySelector("[igt=k]"), checked = mark.getAttribute("igc") != "1", address = igmenu_address(menu, item);
	if (igmenu_fire(menu, "ItemChecked", item.id, checked))
		return;
	mark.setAttribute("igc", checked ? "1" : "0");
	mark.innerHTML = checked ? menu.checkedMark : menu.uncheckedMark;
	if (menu.fire.Check)
		ig_postBack(menu.uniqueId, address + (checked ? ":Check" : ":Uncheck"));
	else
		document.getElementsByName(menu.uniqueId)[0].value += address + ":Chck=" + (checked ? 1 : 0) + "<%;";
}
