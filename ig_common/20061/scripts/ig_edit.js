// Client side of WebTextEdit. igedit_init is called by the markup that RenderUpLevel writes.

// The editors of the page by their client ID ("igtxt" + id).
var igedit_all = {};

// props is the comma-separated init string: unique ID, client events ("code name " pairs),
// nullable, auto postback, custom button postback, Enter key postback, max length, delta,
// spin on arrow keys, spin only one field, hide Enter key, selection on focus, Alt+digits,
// spin wrap, button styles (-1 without buttons); with buttons then 4 image or colour fields for
// each of the custom, upper and lower buttons, speed-up rate, spin on read-only, delay, ensure
// focus, 4 button CSS classes and the layout flags.
function igedit_init(id, editType, props, values)
{
	var p = props.split(",");
	var edit = {
		ID: id, uniqueID: p[0], editType: editType,
		elem: document.getElementById(id + "_t") || document.getElementById("igtxt" + id),
		post: document.getElementById(id + "_p"),
		field: document.getElementById(id),
		events: {},
		autoPostBack: p[3] == "1", postCustomButton: p[4] == "1", postEnterKey: p[5] == "1",
		delta: parseFloat(p[7]) || 1, spinOnArrowKeys: p[8] == "1", hideEnterKey: p[10] == "1",
		selectionOnFocus: parseInt(p[11], 10), spinWrap: p[13] == "1",
		buttonStyles: parseInt(p[14], 10),
		spinOnReadOnly: p[28] == "1", delay: parseInt(p[29], 10) || 200, ensureFocus: p[30] == "1"
	};
	// Event codes as RenderUpLevel writes them.
	var codes = { "0": "keydown", "1": "keypress", "3": "mousedown", "4": "mouseup", "5": "mousemove",
		"7": "mouseout", "8": "focus", "9": "blur", "10": "Initialize", "11": "ValueChange",
		"12": "TextChanged", "14": "CustomButtonPress", "15": "Spin" };
	var ev = p[1].split(" ");
	for (var i = 0; i + 1 < ev.length; i += 2)
		if (codes[ev[i]])
			edit.events[codes[ev[i]]] = ev[i + 1];
	edit.initial = values.length > 0 ? values[0] : edit.elem.value;
	edit.oldValue = edit.elem.value;
	edit.getText = function () { return this.elem.value; };
	edit.setText = function (text) { this.elem.value = text; igedit_update(this); };
	igedit_all["igtxt" + id] = edit;
	igedit_update(edit);

	var elem = edit.elem;
	elem.addEventListener("input", function (e) {
		igedit_update(edit);
		igedit_fire(edit, "TextChanged", edit.getText(), e);
	});
	elem.addEventListener("focus", function () {
		var n = elem.value.length;
		if (edit.selectionOnFocus == 1) elem.select();
		else if (edit.selectionOnFocus == 2) elem.setSelectionRange(0, 0);
		else if (edit.selectionOnFocus == 3) elem.setSelectionRange(n, n);
	});
	elem.addEventListener("blur", function (e) { igedit_commit(edit, e); });
	elem.addEventListener("keydown", function (e) {
		if (e.keyCode == 13)
		{
			if (edit.hideEnterKey || edit.postEnterKey)
				e.preventDefault();
			if (edit.postEnterKey)
			{
				igedit_commit(edit, e, true);
				ig_postBack(edit.uniqueID, "2");
			}
		}
		else if ((e.keyCode == 38 || e.keyCode == 40) && edit.spinOnArrowKeys && document.getElementById(id + "_b1"))
		{
			e.preventDefault();
			igedit_spin(edit, e.keyCode == 38 ? 1 : -1, e);
		}
	});
	// The author's handlers of the text field's own DOM events get (oEdit, keyCode or text, oEvent).
	["keydown", "keypress", "mousedown", "mouseup", "mousemove", "mouseout", "focus", "blur"].forEach(function (name) {
		if (!edit.events[name])
			return;
		elem.addEventListener(name, function (e) {
			var arg = name.indexOf("key") == 0 ? e.keyCode : edit.getText();
			if (igedit_fire(edit, name, arg, e))
				e.preventDefault();
		});
	});

	igedit_button(edit, id + "_b0", p.slice(15, 19), p.slice(31, 35), function (e) {
		if (igedit_fire(edit, "CustomButtonPress", edit.getText(), e))
			return;
		if (edit.postCustomButton)
		{
			igedit_commit(edit, e, true);
			ig_postBack(edit.uniqueID, "1");
		}
	});
	igedit_button(edit, id + "_b1", p.slice(19, 23), p.slice(31, 35), function (e) { igedit_spin(edit, 1, e); }, true);
	igedit_button(edit, id + "_b2", p.slice(23, 27), p.slice(31, 35), function (e) { igedit_spin(edit, -1, e); }, true);

	igedit_fire(edit, "Initialize", edit.getText(), null);
}

// Calls the author's handler of the event; true when it cancelled.
function igedit_fire(edit, name, arg, e)
{
	if (!edit.events[name])
		return false;
	var args = [edit, arg];
	if (e !== null)
		args.push({ event: e, cancel: false });
	return ig_fireEvent(edit.events[name], args);
}

// Keeps the posted field in step: a lone \x1e while the text is the one the server sent.
function igedit_update(edit)
{
	var text = edit.getText();
	edit.post.value = text == edit.initial ? "\x1e" : text;
	if (edit.field)
		edit.field.value = text;
}

// Ends an edit: a changed value raises ValueChange (a cancelling handler restores the old value)
// and, with AutoPostBack, posts back with "3" unless another postback follows (noPost).
function igedit_commit(edit, e, noPost)
{
	var text = edit.getText();
	if (text == edit.oldValue)
		return;
	if (igedit_fire(edit, "ValueChange", edit.oldValue, e))
	{
		edit.setText(edit.oldValue);
		return;
	}
	edit.oldValue = text;
	if (edit.autoPostBack && !noPost)
		ig_postBack(edit.uniqueID, "3");
}

// Adds direction * Delta to the numeric value (an empty or non-numeric text counts as 0).
// The text editor has no limits, so SpinWrap has nothing to wrap here.
function igedit_spin(edit, direction, e)
{
	if (edit.elem.readOnly && !edit.spinOnReadOnly || edit.elem.disabled)
		return;
	var delta = direction * edit.delta;
	if (igedit_fire(edit, "Spin", delta, e))
		return;
	var value = parseFloat(edit.getText());
	if (isNaN(value))
		value = 0;
	edit.setText(String(parseFloat((value + delta).toPrecision(12))));
	igedit_commit(edit, e);
}

// Wires a button cell: state classes and images on hover and press, the action on click
// (repeated every Delay milliseconds while a spin button is held down).
function igedit_button(edit, cellID, images, classes, action, repeat)
{
	var cell = document.getElementById(cellID);
	if (!cell)
		return;
	var img = cell.getElementsByTagName("img")[0];
	var src = img ? img.src : null;
	var timer = null;
	function state(n)
	{
		if (edit.buttonStyles > 0 && (n == 0 || (edit.buttonStyles & n) != 0))
			cell.className = edit.ID + n + (classes[n] ? " " + classes[n] : "");
		if (img && images[0].indexOf("/") >= 0)
			img.src = n > 0 && images[n] ? images[n] : src;
	}
	function stop()
	{
		if (timer)
			clearInterval(timer);
		timer = null;
	}
	cell.addEventListener("mouseover", function () { state(1); });
	cell.addEventListener("mouseout", function () { stop(); state(0); });
	cell.addEventListener("mouseup", function () { stop(); state(1); });
	cell.addEventListener("mousedown", function (e) {
		e.preventDefault();
		if (edit.elem.disabled)
			return;
		state(2);
		if (edit.ensureFocus)
			edit.elem.focus();
		action(e);
		if (repeat)
		{
			stop();
			timer = setInterval(function () { action(e); }, edit.delay);
		}
	});
}
