// Client side of C1SwitchButton: a tap flips Checked, runs OnClientCheckedChanged(button), lists
// "CheckedChanged" for the server and posts back with AutoPostBack or a server handler.
Type.registerNamespace("C1.Web.iPhone.C1SwitchButton");
C1.Web.iPhone.C1SwitchButton.C1SwitchButton = function (element) {
    C1.Web.iPhone.C1SwitchButton.C1SwitchButton.initializeBase(this, [element]);
};
C1.Web.iPhone.C1SwitchButton.C1SwitchButton.prototype = {
    initialize: function () {
        C1.Web.iPhone.C1SwitchButton.C1SwitchButton.callBaseMethod(this, "initialize");
        $addHandlers(this.get_element(), { click: this._onClick }, this);
    },
    dispose: function () {
        $clearHandlers(this.get_element());
        C1.Web.iPhone.C1SwitchButton.C1SwitchButton.callBaseMethod(this, "dispose");
    },
    _onClick: function () {
        if (!this.isDisabled()) { this.set_checked(!this.get_checked()); }
    },
    get_checked: function () {
        return !!this.get_state().Checked;
    },
    set_checked: function (value) {
        value = !!value;
        if (value === this.get_checked()) { return; }
        var state = this.get_state();
        state.Checked = value;
        if (value) { Sys.UI.DomElement.addCssClass(this.get_element(), "C1Checked"); }
        else { Sys.UI.DomElement.removeCssClass(this.get_element(), "C1Checked"); }
        this.addClientEvent("CheckedChanged");
        this.callHandler("OnClientCheckedChanged", ["button"], [this]);
        if (state.AutoPostBack || state.PostbackOnCheckedChanged) { this.postBack(); }
    }
};
C1.Web.iPhone.C1SwitchButton.C1SwitchButton.registerClass("C1.Web.iPhone.C1SwitchButton.C1SwitchButton", C1.Web.iPhone.C1Control);
if (typeof (Sys) !== "undefined") { Sys.Application.notifyScriptLoaded(); }
