// Client side of C1Button: a tap runs OnClientClick(button, cancelArgs), lists "Click" for the
// server, then follows NavigateUrl or, with AutoPostBack, posts back.
Type.registerNamespace("C1.Web.iPhone.C1Button");
C1.Web.iPhone.C1Button.C1Button = function (element) {
    C1.Web.iPhone.C1Button.C1Button.initializeBase(this, [element]);
};
C1.Web.iPhone.C1Button.C1Button.prototype = {
    initialize: function () {
        C1.Web.iPhone.C1Button.C1Button.callBaseMethod(this, "initialize");
        var element = this.get_element();
        $addHandlers(element, {
            click: this._onClick,
            mousedown: this._onPress, touchstart: this._onPress,
            mouseup: this._onRelease, mouseout: this._onRelease, touchend: this._onRelease
        }, this);
    },
    dispose: function () {
        $clearHandlers(this.get_element());
        C1.Web.iPhone.C1Button.C1Button.callBaseMethod(this, "dispose");
    },
    _onPress: function () {
        if (!this.isDisabled()) { Sys.UI.DomElement.addCssClass(this.get_element(), "C1Active"); }
    },
    _onRelease: function () {
        Sys.UI.DomElement.removeCssClass(this.get_element(), "C1Active");
    },
    _onClick: function (e) {
        if (this.isDisabled()) { return; }
        this.click();
    },
    // Returns false when OnClientClick cancelled the click.
    click: function () {
        var state = this.get_state();
        var cancelArgs = new Sys.CancelEventArgs();
        if (this.callHandler("OnClientClick", ["button", "cancelArgs"], [this, cancelArgs]) === false || cancelArgs.get_cancel()) {
            return false;
        }
        this.addClientEvent("Click");
        if (state.NavigateUrl) {
            window.location.href = state.NavigateUrl;
        } else if (state.AutoPostBack) {
            this.postBack();
        }
        return true;
    },
    get_text: function () { return this.get_state().Text || ""; },
    set_text: function (value) {
        this.get_state().Text = value;
        this.saveState();
        var nodes = C1.Web.iPhone.childrenByClass(this.get_element(), "C1TextNode");
        if (nodes.length) { nodes[0].innerHTML = ""; nodes[0].appendChild(document.createTextNode(value)); }
    }
};
C1.Web.iPhone.C1Button.C1Button.registerClass("C1.Web.iPhone.C1Button.C1Button", C1.Web.iPhone.C1Control);
if (typeof (Sys) !== "undefined") { Sys.Application.notifyScriptLoaded(); }
