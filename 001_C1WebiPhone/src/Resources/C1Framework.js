// Client framework shared by the controls' scripts. The state of a control travels in its
// hidden field <ClientID>_data as JSON: its properties by name, and the events for the server
// in a "ClientEvents" list, e.g. {"Checked":true,"ClientEvents":["CheckedChanged"]}.
Type.registerNamespace("C1.Web.iPhone");
C1.Web.iPhone.getClientState = function (control) {
    var field = $get(control.get_id() + "_data");
    return field && field.value ? Sys.Serialization.JavaScriptSerializer.deserialize(field.value) : {};
};
C1.Web.iPhone.setClientState = function (control, state) {
    var field = $get(control.get_id() + "_data");
    if (field) { field.value = Sys.Serialization.JavaScriptSerializer.serialize(state); }
};

// Calls a client side handler named in the state: the name of a global function, a function
// expression, or a script body that sees the arguments under the given names. Returns its result.
C1.Web.iPhone.callHandler = function (handler, names, args) {
    if (!handler) { return undefined; }
    var fn = typeof (handler) === "function" ? handler : window[handler];
    if (typeof (fn) !== "function" && /^\s*function\b/.test(handler)) { fn = eval("(" + handler + ")"); }
    if (typeof (fn) !== "function") { fn = new Function(names, handler); }
    return fn.apply(null, args);
};

// Follows a press of the mouse or a finger on the element: start(point, event) may refuse it by
// returning false; move(dx, dy, event) and end(dx, dy, event) get the distance from the start.
C1.Web.iPhone.trackPointer = function (element, start, move, end) {
    var lastTouch = 0;
    function point(e) {
        var t = e.touches && e.touches.length ? e.touches[0] : (e.changedTouches && e.changedTouches.length ? e.changedTouches[0] : e);
        return { x: t.clientX, y: t.clientY };
    }
    function down(e) {
        var touch = e.type === "touchstart";
        if (touch) { lastTouch = new Date().getTime(); }
        else if (e.button !== 0 || new Date().getTime() - lastTouch < 1000) { return; }
        var p0 = point(e);
        if (start && start(p0, e) === false) { return; }
        var moveName = touch ? "touchmove" : "mousemove", upName = touch ? "touchend" : "mouseup";
        function onMove(ev) {
            var p = point(ev);
            if (move) { move(p.x - p0.x, p.y - p0.y, ev); }
            if (ev.cancelable) { ev.preventDefault(); }
        }
        function onUp(ev) {
            document.removeEventListener(moveName, onMove, false);
            document.removeEventListener(upName, onUp, false);
            var p = point(ev);
            if (end) { end(p.x - p0.x, p.y - p0.y, ev); }
        }
        document.addEventListener(moveName, onMove, false);
        document.addEventListener(upName, onUp, false);
        if (!touch && !/^(INPUT|SELECT|TEXTAREA|BUTTON)$/.test(e.target.tagName)) { e.preventDefault(); }
    }
    element.addEventListener("mousedown", down, false);
    element.addEventListener("touchstart", down, false);
};

// Returns the direct children of the element that carry the css class, in order.
C1.Web.iPhone.childrenByClass = function (element, cssClass) {
    var list = [];
    for (var child = element ? element.firstChild : null; child; child = child.nextSibling) {
        if (child.nodeType === 1 && Sys.UI.DomElement.containsCssClass(child, cssClass)) { list.push(child); }
    }
    return list;
};

// Returns the descendants of the element that carry the css class, in document order.
C1.Web.iPhone.findByClass = function (element, cssClass) {
    var list = [], all = element.getElementsByTagName("*");
    for (var i = 0; i < all.length; i++) {
        if (Sys.UI.DomElement.containsCssClass(all[i], cssClass)) { list.push(all[i]); }
    }
    return list;
};

// Base of the controls' client types: reads and writes the state field, lists the events for
// the server and posts the page back.
C1.Web.iPhone.C1Control = function (element) {
    C1.Web.iPhone.C1Control.initializeBase(this, [element]);
    this._state = null;
};
C1.Web.iPhone.C1Control.prototype = {
    initialize: function () {
        C1.Web.iPhone.C1Control.callBaseMethod(this, "initialize");
        // After a partial post back the fields out of the updated panels stay in the page: their
        // events have been sent, so they are cleared.
        var prm = Sys.WebForms && Sys.WebForms.PageRequestManager ? Sys.WebForms.PageRequestManager.getInstance() : null;
        if (prm && !C1.Web.iPhone._endRequestBound) {
            C1.Web.iPhone._endRequestBound = true;
            prm.add_endRequest(function () {
                var components = Sys.Application.getComponents();
                for (var i = 0; i < components.length; i++) {
                    if (C1.Web.iPhone.C1Control.isInstanceOfType(components[i]) && components[i].get_state().ClientEvents) {
                        delete components[i].get_state().ClientEvents;
                        components[i].saveState();
                    }
                }
            });
        }
    },
    get_state: function () {
        if (!this._state) { this._state = C1.Web.iPhone.getClientState(this); }
        return this._state;
    },
    saveState: function () {
        C1.Web.iPhone.setClientState(this, this.get_state());
    },
    // The name the server knows the control by: the state field is posted as <UniqueID>_data.
    get_uniqueId: function () {
        var field = $get(this.get_id() + "_data");
        return field ? field.name.substr(0, field.name.length - 5) : (this.get_state().UniqueID || this.get_id());
    },
    // Lists an event for the server once; events whose name starts with the same prefix (such
    // as "SelectedIndexChanged:") are replaced by the newest one.
    addClientEvent: function (name, prefix) {
        var state = this.get_state(), events = state.ClientEvents || [];
        var kept = [];
        for (var i = 0; i < events.length; i++) {
            if (events[i] !== name && !(prefix && events[i].indexOf(prefix) === 0)) { kept.push(events[i]); }
        }
        kept.push(name);
        state.ClientEvents = kept;
        this.saveState();
    },
    callHandler: function (name, names, args) {
        return C1.Web.iPhone.callHandler(this.get_state()[name], names, args);
    },
    // Only the first post back of a user action is sent; every state field goes with it.
    postBack: function (argument) {
        this.saveState();
        if (C1.Web.iPhone._postingBack) { return; }
        C1.Web.iPhone._postingBack = true;
        window.setTimeout(function () { C1.Web.iPhone._postingBack = false; }, 0);
        __doPostBack(this.get_uniqueId(), argument === undefined ? "" : String(argument));
    },
    isDisabled: function () {
        var element = this.get_element();
        return element.getAttribute("disabled") !== null || Sys.UI.DomElement.containsCssClass(element, "C1Disabled");
    }
};
C1.Web.iPhone.C1Control.registerClass("C1.Web.iPhone.C1Control", Sys.UI.Control);
if (typeof (Sys) !== "undefined") { Sys.Application.notifyScriptLoaded(); }
