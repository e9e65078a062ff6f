// The tree's client script: expands, collapses, selects, checks, edits and drags nodes, keeps the
// client state in the hidden field named after the tree's UniqueID and posts back as the Fire flags ask.

var igtree_trees = {};
var igtree_drag = null;

// Keeps the settings of the tree's init block; once the markup is there, scrolls to the chosen node and raises InitializeTree.
function igtree_init(name, tree)
{
	tree.name = name;
	tree.state = {};
	tree.initial = {};
	tree.initialSelected = tree.selected;
	igtree_trees[name] = tree;
	var ready = function ()
	{
		var node = tree.scrollNode ? document.getElementById(tree.scrollNode) : null;
		if (node)
			node.scrollIntoView();
		igtree_fire(tree, "InitializeTree");
	};
	if (document.readyState == "loading")
		document.addEventListener("DOMContentLoaded", ready);
	else
		ready();
}

// The element with the id, for the tree's scroll script.
function igtree_getElementById(id)
{
	return document.getElementById(id);
}

// Runs the handler named in the tree's client-side events with the tree's name and the arguments; true when it cancelled.
function igtree_fire(tree, name)
{
	return ig_fireEvent(tree.events[name], [tree.name].concat([].slice.call(arguments, 2), [{ cancel: false }]));
}

// The one handler of the tree's markup: finds the tree, the node and its part (x plus or minus, t text, k checkbox), then acts.
function igtree_event(e)
{
	var tree = null, node = null, part = null, el;
	for (el = e.target; el && el.getAttribute; el = el.parentNode)
	{
		if (part == null)
			part = el.type == "checkbox" ? "k" : el.getAttribute("igt") || "";
		if (!node && /^[^_]+(_\d+)+$/.test(el.id))
			node = el;
		if (el.id.indexOf("T_") == 0 && igtree_trees[el.id.substr(2)])
		{
			tree = igtree_trees[el.id.substr(2)];
			break;
		}
	}
	var type = e.type;
	if (!tree || part == "e")
		return;
	if (type == "scroll")
		igtree_set(tree, "", "ScrollTopPos", el.scrollTop, 0);
	else if (type == "keydown" || type == "keyup")
		igtree_key(tree, e);
	else if (!node || node.getAttribute("igd"))
		return;
	else if (type.indexOf("drag") == 0 || type == "drop")
		igtree_dragEvent(tree, node, part, e);
	else if (part == "t" && (type == "mouseover" || type == "mouseout"))
		igtree_class(node, tree.hoverClass, type == "mouseover");
	else if (part == "x" && type == "click")
		igtree_toggle(tree, node);
	else if (part == "k" && type == "click")
		igtree_check(tree, node, e.target);
	else if (part == "t" && type == "click")
		igtree_click(tree, node, e);
	else if (part == "t" && type == "dblclick" && tree.editable)
		igtree_beginEdit(tree, node);
}

// The node's own part: "x" its plus or minus, "t" its text, "c" its children's block, "k" its checkbox.
function igtree_part(node, part)
{
	for (var el = node.firstChild; el; el = el.nextSibling)
		if (el.getAttribute && (el.getAttribute("igt") == part || part == "k" && el.type == "checkbox"))
			return el;
	return null;
}

// Adds or removes the space-separated classes on the node's text.
function igtree_class(node, classes, add)
{
	var text = igtree_part(node, "t");
	(classes || "").split(" ").forEach(function (c) { if (c) text.classList.toggle(c, add); });
}

// Records a change in the client state; a value back to the one rendered drops it.
function igtree_set(tree, id, attribute, value, old)
{
	var state = tree.state[id] || (tree.state[id] = {}), key = id + " " + attribute;
	if (!(key in tree.initial))
		tree.initial[key] = old;
	if (tree.initial[key] === value)
		delete state[attribute];
	else
		state[attribute] = value;
	igtree_write(tree);
}

// Writes the client state into the hidden field as the server parses it: values UTF-7 then URL-encoded, the whole URL-encoded again.
function igtree_write(tree)
{
	var xml = "<WebTree" + igtree_attributes(tree.state[""] || {}) + "><Nodes>";
	for (var id in tree.state)
		if (id)
			xml += "<" + id + igtree_attributes(tree.state[id]) + "/>";
	document.getElementById(tree.name + "_hidden").value = encodeURIComponent(xml + "</Nodes></WebTree>");
}

// The attributes of one element; nodeData is read as it stands.
function igtree_attributes(state)
{
	var text = "";
	for (var name in state)
		text += " " + name + "=\"" + (name == "nodeData" ? String(state[name]).replace(/&/g, "&amp;").replace(/</g, "&lt;").replace(/"/g, "&quot;")
			: encodeURIComponent(igtree_utf7(state[name]))) + "\"";
	return text;
}

// UTF-7: the characters outside its direct set as "+", the base64 of their UTF-16, "-".
function igtree_utf7(value)
{
	return String(value).replace(/[^\w '(),\-.\/:?!"#$%&*;<=>@[\]^`{|}]+/g, function (run)
	{
		var bytes = "";
		for (var i = 0; i < run.length; i++)
			bytes += String.fromCharCode(run.charCodeAt(i) >> 8, run.charCodeAt(i) & 255);
		return "+" + btoa(bytes).replace(/=+$/, "") + "-";
	});
}

// Posts back "id:action" (or the argument given) when the action's Fire flag is set; true when it did.
function igtree_post(tree, action, id, argument)
{
	if (!tree.fire[action])
		return false;
	ig_postBack(tree.uniqueId, argument != null ? argument : id + ":" + action);
	return true;
}

// Shows or hides the node's children and swaps its plus and minus.
function igtree_show(tree, node, expand)
{
	igtree_part(node, "c").style.display = expand ? "" : "none";
	var image = igtree_part(node, "x");
	if (image)
		image.src = expand ? tree.collapseImage : tree.expandImage;
}

// Expands or collapses the node unless NodeExpand or NodeCollapse cancels; SingleBranchExpand closes the other branches; a hidden selection moves to the node.
function igtree_toggle(tree, node)
{
	var children = igtree_part(node, "c");
	if (!children)
		return;
	var expand = children.style.display == "none";
	if (igtree_fire(tree, expand ? "NodeExpand" : "NodeCollapse", node.id))
		return;
	if (expand && tree.singleBranchExpand)
	{
		var open = document.getElementById("T_" + tree.name).querySelectorAll("[igt=c]");
		for (var i = 0; i < open.length; i++)
			if (open[i].style.display != "none" && !open[i].contains(node))
			{
				igtree_show(tree, open[i].parentNode, false);
				igtree_set(tree, open[i].parentNode.id, "Expanded", false, true);
			}
	}
	if (!expand && tree.selected && children.contains(document.getElementById(tree.selected)))
		igtree_select(tree, node);
	igtree_show(tree, node, expand);
	if (tree.loadOnDemand == 2 || tree.loadOnDemand == 4)
		igtree_set(tree, node.id, "Collapsed", !expand, false);
	if (expand && tree.loadOnDemand && !children.firstChild)
		igtree_load(tree, node, children);
	else if (!igtree_post(tree, expand ? "Expand" : "Collapse", node.id))
		igtree_set(tree, node.id, "Expanded", expand, !expand);
}

// Loads the children of a node expanded without them, unless DemandLoad cancels, the prompt showing meanwhile: the smart modes put in those that a callback returns, the others post back.
function igtree_load(tree, node, children)
{
	var smart = tree.loadOnDemand > 2;
	if (igtree_fire(tree, "DemandLoad", node.id) || !smart && !tree.fire.DemandLoad)
		return igtree_set(tree, node.id, "Expanded", true, false);
	children.innerHTML = tree.loadOnDemandPrompt;
	if (!smart)
	{
		igtree_set(tree, node.id, "Expanded", true, false);
		return igtree_post(tree, "DemandLoad", node.id);
	}
	igtree_write(tree);
	var form = document.getElementById(tree.name + "_hidden").form, data = new FormData(form), request = new XMLHttpRequest();
	data.set("__CALLBACKID", tree.uniqueId);
	data.set("__CALLBACKPARAM", "nodeId~" + node.id + "|dataPath~" + (node.getAttribute("igp") || "") + "|displayChain~|level~" + (node.id.split("_").length - 1));
	request.onload = function ()
	{
		var answer = /_ig_start\[\[\["[^"]*"\],\["([^"]*)"\]\]\]_ig_end/.exec(request.responseText);
		var image = igtree_part(node, "x");
		children.innerHTML = answer ? answer[1].replace(/\^/g, "\"") : "";
		if (image && !children.firstChild)
			image.style.visibility = "hidden";
		igtree_set(tree, node.id, "Expanded", true, false);
	};
	request.open("POST", form.action);
	request.send(new URLSearchParams(data));
}

// Selects the node unless BeforeNodeSelectionChange cancels; false when the selection stays where it was.
function igtree_select(tree, node)
{
	if (!tree.selectable || tree.selected == node.id || igtree_fire(tree, "BeforeNodeSelectionChange", tree.selected, node.id))
		return false;
	var old = tree.selected ? document.getElementById(tree.selected) : null;
	if (old)
		igtree_class(old, tree.selectedClass, false);
	igtree_class(node, tree.selectedClass, true);
	tree.selected = node.id;
	igtree_set(tree, "", "SelectedNode", node.id, tree.initialSelected);
	igtree_fire(tree, "AfterNodeSelectionChange", node.id);
	return true;
}

// A click on the text: NodeClick with the mouse button (can cancel), the selection, then a postback as the Fire flags ask; a link navigates instead.
function igtree_click(tree, node, e)
{
	if (igtree_fire(tree, "NodeClick", node.id, e.button))
	{
		e.preventDefault();
		return;
	}
	if (!igtree_select(tree, node) && tree.selected != node.id)
		return;
	if (e.target.tagName != "A" && !igtree_post(tree, "Clicked", node.id) && tree.selected != tree.initialSelected)
		igtree_post(tree, "Selection", node.id, "");
}

// Checks or unchecks the node as its checkbox says, unless NodeChecked cancels.
function igtree_check(tree, node, box)
{
	if (igtree_fire(tree, "NodeChecked", node.id, box.checked))
	{
		box.checked = !box.checked;
		return;
	}
	if (!igtree_post(tree, box.checked ? "Checked" : "Unchecked", node.id))
		igtree_set(tree, node.id, "Checked", box.checked, !box.checked);
}

// Puts an edit box in place of the node's text unless BeforeBeginNodeEdit cancels; Enter or leaving keeps the text, Escape drops it.
function igtree_beginEdit(tree, node)
{
	var text = igtree_part(node, "t");
	if (tree.editing || igtree_fire(tree, "BeforeBeginNodeEdit", node.id))
		return;
	var box = document.createElement("input");
	box.setAttribute("igt", "e");
	box.className = tree.editClass;
	box.value = text.textContent;
	box.onkeydown = function (e)
	{
		igtree_fire(tree, "EditKeyDown", node.id, e.keyCode);
		if (e.keyCode == 13 || e.keyCode == 27)
		{
			e.preventDefault();
			igtree_endEdit(tree, node, e.keyCode == 13);
		}
	};
	box.onkeyup = function (e) { igtree_fire(tree, "EditKeyUp", node.id, e.keyCode); };
	box.onblur = function () { igtree_endEdit(tree, node, true); };
	text.style.display = "none";
	node.insertBefore(box, text.nextSibling);
	tree.editing = box;
	box.focus();
	box.select();
	igtree_fire(tree, "AfterBeginNodeEdit", node.id);
}

// Ends the edit: the new text stays unless BeforeEndNodeEdit or BeforeNodeUpdate cancels; it goes into the client state and posts back as NodeChanged asks.
function igtree_endEdit(tree, node, keep)
{
	var box = tree.editing, text = igtree_part(node, "t"), old = text.textContent;
	if (!box)
		return;
	tree.editing = null;
	box.parentNode.removeChild(box);
	text.style.display = "";
	if (!keep || box.value == old || igtree_fire(tree, "BeforeEndNodeEdit", node.id, box.value) || igtree_fire(tree, "BeforeNodeUpdate", node.id, box.value))
		return;
	text.textContent = box.value;
	igtree_set(tree, node.id, "Text", box.value, old);
	igtree_fire(tree, "AfterEndNodeEdit", node.id);
	igtree_fire(tree, "AfterNodeUpdate", node.id);
	igtree_post(tree, "Edit", node.id);
}

// Keys: KeyDown (can cancel) and KeyUp, then on the selected node the arrows move past disabled nodes and open or close, Enter clicks, space checks, F2 edits.
function igtree_key(tree, e)
{
	var down = e.type == "keydown", k = e.keyCode;
	if (igtree_fire(tree, down ? "KeyDown" : "KeyUp", k) || !down || !tree.selected)
		return;
	var node = document.getElementById(tree.selected), children = igtree_part(node, "c"), open = children && children.style.display != "none";
	var texts = [].filter.call(document.getElementById("T_" + tree.name).querySelectorAll("[igt=t]"), function (t) { return t.offsetParent != null && !t.parentNode.getAttribute("igd"); });
	var next = texts[texts.indexOf(igtree_part(node, "t")) + (k == 38 ? -1 : 1)], parent = node.parentNode.parentNode;
	if ((k == 38 || k == 40) && next)
		igtree_select(tree, next.parentNode);
	else if (k == 37 && !open && parent.id.indexOf(tree.name + "_") == 0 && !parent.getAttribute("igd"))
		igtree_select(tree, parent);
	else if (k == 37 && open || k == 39 && children && !open)
		igtree_toggle(tree, node);
	else if (k == 13)
		igtree_click(tree, node, e);
	else if (k == 32 && igtree_part(node, "k"))
		igtree_part(node, "k").click();
	else if (k == 113 && tree.editable)
		igtree_beginEdit(tree, node);
	else
		return;
	e.preventDefault();
}

// Drags a node (AllowDrag) onto a node of a tree that allows drops; the drag handlers get the tree, the node and the data and can cancel; the drop is kept for NodeDropped or posted back as its Fire flag asks.
function igtree_dragEvent(tree, node, part, e)
{
	var type = e.type, data = e.dataTransfer;
	var names = { dragstart: "DragStart", drag: "Drag", dragend: "DragEnd", dragenter: "DragEnter", dragover: "DragOver", dragleave: "DragLeave", drop: "Drop" };
	var cancel = ig_fireEvent(tree.events[names[type]], [tree, node, data, { event: e, cancel: false }]);
	if (type == "dragstart" && cancel)
		e.preventDefault();
	else if (type == "dragstart")
	{
		igtree_drag = { tree: tree, node: node };
		data.setData("text", igtree_part(node, "t").textContent);
	}
	else if (type == "dragend")
		igtree_drag = null;
	else if ((type == "dragover" || type == "dragenter") && tree.allowDrop && part == "t" && !cancel)
		e.preventDefault();
	else if (type == "drop" && tree.allowDrop && !cancel)
	{
		e.preventDefault();
		var source = igtree_drag ? igtree_drag.tree.uniqueId : "", nodeData = igtree_drag ? igtree_drag.node.id : data.getData("text");
		if (!igtree_post(tree, "Dropped", node.id, node.id + ":Dropped:" + source + ":" + encodeURIComponent(nodeData)))
		{
			igtree_set(tree, node.id, "Drop", source, null);
			igtree_set(tree, node.id, "nodeData", nodeData, null);
		}
	}
}
