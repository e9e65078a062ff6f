// The panel's client side: clicking the header expands or collapses the content, runs the page
// author's client events, writes the new state into <UniqueID>_hidden and posts back when asked.

// Called after each panel's markup with its client id and unique id, its options (the client
// event handler names), whether ExpandedStateChanging and ExpandedStateChanged post back, the
// header styles (expanded, collapsed, hover) and the indicator images (expanded, collapsed).
function igpnl_init(id, uniqueId, options, postBack, headerCss, images)
{
	var panel = {
		Id: id,
		UniqueId: uniqueId,
		Element: document.getElementById(id),
		ClientSideEvents: options.ClientSideEvents,
		postBack: postBack,
		headerCss: headerCss,
		images: images,
		hover: false,
		getExpanded: function () { return document.getElementById(id + "_content").style.display != "none"; }
	};

	var header = document.getElementById(id + "_header");
	if (!header)
		return;
	header.onclick = function () { igpnl_toggle(panel); };
	header.onmouseover = function () { panel.hover = true; igpnl_showHeader(panel, header); };
	header.onmouseout = function () { panel.hover = false; igpnl_showHeader(panel, header); };
}

// Draws the header for the panel's state: its style (the hover style over it while the mouse is
// on it) and the indicator image.
function igpnl_showHeader(panel, header)
{
	var state = panel.getExpanded() ? 0 : 1;
	header.style.cssText = panel.headerCss[state] + (panel.hover ? panel.headerCss[2] : "");
	document.getElementById(panel.Id + "_img").src = panel.images[state];
}

function igpnl_toggle(panel)
{
	var expanded = !panel.getExpanded();
	if (igpnl_fire(panel, "ExpandedStateChanging"))
		return;

	var field = document.getElementsByName(panel.UniqueId + "_hidden")[0];
	if (field)
		field.value = encodeURIComponent('<WebPanel Expanded="' + expanded + '"/>');
	// The server raises ExpandedStateChanging and, unless it cancels, changes the state.
	if (panel.postBack[0])
	{
		__doPostBack(panel.UniqueId, "");
		return;
	}

	document.getElementById(panel.Id + "_content").style.display = expanded ? "" : "none";
	igpnl_showHeader(panel, document.getElementById(panel.Id + "_header"));
	igpnl_fire(panel, "ExpandedStateChanged");
	if (panel.postBack[1])
		__doPostBack(panel.UniqueId, "");
}

// Calls the page author's handler for the event, if any, as handler(oWebPanel, oEvent); returns
// whether it set oEvent.cancel.
function igpnl_fire(panel, name)
{
	var handler = window[panel.ClientSideEvents[name]];
	var oEvent = { cancel: false };
	if (typeof handler == "function")
		handler(panel, oEvent);
	return oEvent.cancel;
}
