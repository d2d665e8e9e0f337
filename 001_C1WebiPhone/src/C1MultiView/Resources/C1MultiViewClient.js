// Client side of C1MultiView: a swipe over the views or a tap on a dot of the page indicator
// selects a view. SelectedIndex is kept in the state; with AutoPostBack, a server handler, or
// when the view was not rendered (the page without script renders the selected one only), the
// page posts back with the index as the event argument.
Type.registerNamespace("C1.Web.iPhone.C1MultiView");
C1.Web.iPhone.C1MultiView.C1MultiView = function (element) {
    C1.Web.iPhone.C1MultiView.C1MultiView.initializeBase(this, [element]);
};
C1.Web.iPhone.C1MultiView.C1MultiView.prototype = {
    initialize: function () {
        C1.Web.iPhone.C1MultiView.C1MultiView.callBaseMethod(this, "initialize");
        var element = this.get_element(), self = this, Dom = C1.Web.iPhone;
        this._container = Dom.childrenByClass(element, "C1PageContainer")[0];
        this._pages = Dom.childrenByClass(this._container, "C1Pages")[0];
        this._indicators = Dom.childrenByClass(element, "C1ViewIndicators")[0];
        if (this._indicators) { $addHandlers(this._indicators, { click: this._onIndicatorClick }, this); }
        C1.Web.iPhone.trackPointer(this._container, function () {
            return self.get_state().Enabled !== false;
        }, function (dx) {
            if (self._allRendered()) { self._slide(dx); }
        }, function (dx, dy) {
            var index = self.get_selectedIndex();
            if (Math.abs(dx) > 30 && Math.abs(dx) > Math.abs(dy)) { index += dx < 0 ? 1 : -1; }
            self._slide(0);
            self.set_selectedIndex(index);
        });
        this._layout();
    },
    dispose: function () {
        if (this._indicators) { $clearHandlers(this._indicators); }
        C1.Web.iPhone.C1MultiView.C1MultiView.callBaseMethod(this, "dispose");
    },
    add_selectedIndexChanged: function (handler) { this.get_events().addHandler("selectedIndexChanged", handler); },
    remove_selectedIndexChanged: function (handler) { this.get_events().removeHandler("selectedIndexChanged", handler); },
    get_views: function () { return C1.Web.iPhone.childrenByClass(this._pages, "C1Page"); },
    get_viewCount: function () { return (this.get_state().Views || []).length; },
    // Without script the server renders only the selected view.
    _allRendered: function () { return this.get_views().length === this.get_viewCount(); },
    get_selectedIndex: function () { return this.get_state().SelectedIndex || 0; },
    set_selectedIndex: function (index) {
        var state = this.get_state();
        if (index === this.get_selectedIndex() || index < 0 || index >= this.get_viewCount()) { return; }
        state.SelectedIndex = index;
        this.saveState();
        this._layout();
        var handler = this.get_events().getHandler("selectedIndexChanged");
        if (handler) { handler(this, Sys.EventArgs.Empty); }
        if (state.AutoPostBack || state.PostbackOnSelectedIndexChanged || !this._allRendered()) {
            if (state.CausesValidation && typeof (Page_ClientValidate) === "function" && !Page_ClientValidate(state.ValidationGroup || "")) { return; }
            this.postBack(index);
        }
    },
    _onIndicatorClick: function (e) {
        var index = Array.indexOf(this._dots(), e.target);
        if (index >= 0) {
            e.preventDefault();
            if (this.get_state().Enabled !== false) { this.set_selectedIndex(index); }
        }
    },
    _dots: function () {
        var list = [];
        for (var child = this._indicators.firstChild; child; child = child.nextSibling) {
            if (child.nodeType === 1) { list.push(child); }
        }
        return list;
    },
    // Lays the rendered views side by side, one container width each, and shows the selected.
    _layout: function () {
        var index = this.get_selectedIndex(), dots = this._dots(), i;
        for (i = 0; i < dots.length; i++) { dots[i].className = i === index ? "C1Active" : "C1Inactive"; }
        if (!this._allRendered()) { return; }
        var width = this._container.offsetWidth, views = this.get_views();
        this._width = width;
        this._pages.style.width = width * views.length + "px";
        for (i = 0; i < views.length; i++) { views[i].style.width = width + "px"; }
        this._slide(0);
    },
    _slide: function (dx) {
        if (this._allRendered()) { this._pages.style.left = (dx - this.get_selectedIndex() * (this._width || 0)) + "px"; }
    }
};
C1.Web.iPhone.C1MultiView.C1MultiView.registerClass("C1.Web.iPhone.C1MultiView.C1MultiView", C1.Web.iPhone.C1Control);
if (typeof (Sys) !== "undefined") { Sys.Application.notifyScriptLoaded(); }
