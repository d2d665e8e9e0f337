// Client side of C1ViewPort: the left (back) button of the navigation bar shows, with
// LeftButtonVisibility Auto, when it has a text and the page was reached from another; a tap on
// it that OnClientClick does not cancel follows its NavigateUrl or, with neither that nor
// AutoPostBack, goes back in the history. The right button is a plain button (C1ButtonClient.js).
Type.registerNamespace("C1.Web.iPhone.C1ViewPort");
C1.Web.iPhone.C1ViewPort.C1ViewPort = function (element) {
    C1.Web.iPhone.C1ViewPort.C1ViewPort.initializeBase(this, [element]);
};
C1.Web.iPhone.C1ViewPort.C1ViewPort.prototype = {
    initialize: function () {
        C1.Web.iPhone.C1ViewPort.C1ViewPort.callBaseMethod(this, "initialize");
        var id = this.get_id() + "_NavBarPnl_LeftButton", left = $get(id), state = this.get_state();
        if (!left) { return; }
        if (!state.LeftButtonVisibility && state.InitialLeftButtonText && document.referrer) {
            left.style.display = "";
        }
        // The button's client object is created after this one.
        var bind = function () {
            Sys.Application.remove_load(bind);
            var button = $find(id);
            if (!button) { return; }
            var click = button.click;
            button.click = function () {
                var done = click.apply(button, arguments), buttonState = button.get_state();
                if (done && !buttonState.NavigateUrl && !buttonState.AutoPostBack) { window.history.back(); }
                return done;
            };
        };
        Sys.Application.add_load(bind);
    }
};
C1.Web.iPhone.C1ViewPort.C1ViewPort.registerClass("C1.Web.iPhone.C1ViewPort.C1ViewPort", C1.Web.iPhone.C1Control);
if (typeof (Sys) !== "undefined") { Sys.Application.notifyScriptLoaded(); }
