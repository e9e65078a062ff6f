// Helpers shared by the controls' client scripts.

// Calls the page author's handler named in ClientSideEvents with the given arguments.
// The last argument is the event object {event, cancel}; returns true when the handler cancelled.
function ig_fireEvent(name, args)
{
	var handler = name ? window[name] : null;
	if (typeof handler != "function")
		return false;
	handler.apply(null, args);
	var oEvent = args[args.length - 1];
	return oEvent != null && oEvent.cancel == true;
}

// Posts the page back to the control with the argument that its RaisePostBackEvent reads.
function ig_postBack(uniqueID, argument)
{
	if (typeof __doPostBack == "function")
		__doPostBack(uniqueID, argument);
}
