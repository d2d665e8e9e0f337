// Client side of C1Dialog: show() opens the dialog at its Top over the page, hide() closes it, as
// does a tap beside its content; DisplayVisible in the state follows.
Type.registerNamespace("C1.Web.iPhone.C1Dialog");
C1.Web.iPhone.C1Dialog.C1Dialog = function (element) {
    C1.Web.iPhone.C1Dialog.C1Dialog.initializeBase(this, [element]);
};
C1.Web.iPhone.C1Dialog.C1Dialog.prototype = {
    initialize: function () {
        C1.Web.iPhone.C1Dialog.C1Dialog.callBaseMethod(this, "initialize");
        $addHandlers(this.get_element(), { click: function (e) {
            if (e.target === this.get_element()) { this.hide(); }
        } }, this);
    },
    dispose: function () {
        $clearHandlers(this.get_element());
        C1.Web.iPhone.C1Dialog.C1Dialog.callBaseMethod(this, "dispose");
    },
    get_displayVisible: function () { return !!this.get_state().DisplayVisible; },
    set_displayVisible: function (value) {
        var element = this.get_element(), state = this.get_state();
        state.DisplayVisible = !!value;
        this.saveState();
        element.style.top = state.Top || "0px";
        element.style.display = value ? "block" : "none";
    },
    show: function () { this.set_displayVisible(true); },
    hide: function () { this.set_displayVisible(false); }
};
C1.Web.iPhone.C1Dialog.C1Dialog.registerClass("C1.Web.iPhone.C1Dialog.C1Dialog", C1.Web.iPhone.C1Control);
if (typeof (Sys) !== "undefined") { Sys.Application.notifyScriptLoaded(); }
