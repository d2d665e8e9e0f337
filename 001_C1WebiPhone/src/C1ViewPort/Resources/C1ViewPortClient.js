// Client side of C1ViewPort: the left (back) button of the navigation bar shows, with
// LeftButtonVisibility Auto, when it has a text and the page was reached from another; a tap on
// it follows its NavigateUrl or, with neither that nor AutoPostBack, goes back in the history.
// The right button is a plain button (C1ButtonClient.js).
Type.registerNamespace("C1.Web.iPhone.C1ViewPort");
C1.Web.iPhone.C1ViewPort.C1ViewPort = function (element) {
    C1.Web.iPhone.C1ViewPort.C1ViewPort.initializeBase(this, [element]);
};
C1.Web.iPhone.C1ViewPort.C1ViewPort.prototype = {
    initialize: function () {
        C1.Web.iPhone.C1ViewPort.C1ViewPort.callBaseMethod(this, "initialize");
        var left = $get(this.get_id() + "_NavBarPnl_LeftButton"), state = this.get_state();
        if (!left) { return; }
        this._leftButton = left;
        if (!state.LeftButtonVisibility && state.InitialLeftButtonText && document.referrer) {
            left.style.display = "";
        }
        $addHandlers(left, { click: this._onBack }, this);
    },
    dispose: function () {
        if (this._leftButton) { $clearHandlers(this._leftButton); }
        C1.Web.iPhone.C1ViewPort.C1ViewPort.callBaseMethod(this, "dispose");
    },
    _onBack: function () {
        var button = $find(this._leftButton.id), state = button ? button.get_state() : {};
        if (!state.NavigateUrl && !state.AutoPostBack && !this._leftButton.getAttribute("disabled")) { window.history.back(); }
    }
};
C1.Web.iPhone.C1ViewPort.C1ViewPort.registerClass("C1.Web.iPhone.C1ViewPort.C1ViewPort", C1.Web.iPhone.C1Control);
if (typeof (Sys) !== "undefined") { Sys.Application.notifyScriptLoaded(); }
