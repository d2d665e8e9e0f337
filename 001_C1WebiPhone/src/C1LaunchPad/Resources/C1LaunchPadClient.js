// Client side of C1LaunchPad: a swipe over the pages or a tap on a dot of the pager turns the
// page; SelectedPageIndex is kept in the state. The page without script renders the selected
// page only: then the page posts back to show the new one. A tap on an item follows its
// NavigateUrl (the page without script renders a link).
Type.registerNamespace("C1.Web.iPhone.C1LaunchPad");
C1.Web.iPhone.C1LaunchPad.C1LaunchPad = function (element) {
    C1.Web.iPhone.C1LaunchPad.C1LaunchPad.initializeBase(this, [element]);
};
C1.Web.iPhone.C1LaunchPad.C1LaunchPad.prototype = {
    initialize: function () {
        C1.Web.iPhone.C1LaunchPad.C1LaunchPad.callBaseMethod(this, "initialize");
        var element = this.get_element(), self = this, Dom = C1.Web.iPhone;
        this._strip = Dom.childrenByClass(element, "C1LaunchPageStrip")[0];
        this._container = Dom.childrenByClass(this._strip, "C1Container")[0];
        this._pager = Dom.childrenByClass(element, "C1Pager")[0];
        $addHandlers(this._pager, { click: this._onPagerClick }, this);
        Dom.trackPointer(this._strip, null, function (dx) {
            if (self._allRendered()) { self._slide(dx); }
        }, function (dx, dy) {
            if (Math.abs(dx) > 5) { self._swipedAt = new Date().getTime(); }
            var index = self.get_selectedPageIndex();
            if (Math.abs(dx) > 30 && Math.abs(dx) > Math.abs(dy)) { index += dx < 0 ? 1 : -1; }
            self._slide(0);
            self.set_selectedPageIndex(index);
        });
        // A tap on an item follows its NavigateUrl; a swipe that ends over an item does not.
        $addHandlers(element, { click: function (e) {
            if (new Date().getTime() - (this._swipedAt || 0) < 400) { e.preventDefault(); } else { this._onItemClick(e); }
        } }, this);
        this._layout();
    },
    dispose: function () {
        $clearHandlers(this._pager);
        $clearHandlers(this.get_element());
        C1.Web.iPhone.C1LaunchPad.C1LaunchPad.callBaseMethod(this, "dispose");
    },
    get_pages: function () { return C1.Web.iPhone.childrenByClass(this._container, "C1LaunchPage"); },
    _dots: function () {
        var list = [];
        for (var child = this._pager.firstChild; child; child = child.nextSibling) {
            if (child.nodeType === 1) { list.push(child); }
        }
        return list;
    },
    _allRendered: function () { return this.get_pages().length === this._dots().length; },
    get_selectedPageIndex: function () { return this.get_state().SelectedPageIndex || 0; },
    set_selectedPageIndex: function (index) {
        if (index === this.get_selectedPageIndex() || index < 0 || index >= this._dots().length) { return; }
        this.get_state().SelectedPageIndex = index;
        this.saveState();
        this._layout();
        if (!this._allRendered()) { this.postBack(); }
    },
    // The state lists the items of each page and of the toolbar (C1Fav) in the rendered order.
    _onItemClick: function (e) {
        var Dom = C1.Web.iPhone, state = this.get_state();
        for (var node = e.target; node && node !== this.get_element(); node = node.parentNode) {
            if (Sys.UI.DomElement.containsCssClass(node, "C1LaunchPadItem")) {
                var list = Dom.childrenByClass(node.parentNode, "C1LaunchPadItem"), page = Array.indexOf(this.get_pages(), node.parentNode);
                var items = page >= 0 ? ((state.Pages || [])[page] || {}).Items : state.ToolbarItems;
                var item = (items || [])[Array.indexOf(list, node)] || {};
                if (item.NavigateUrl && item.Enabled !== false && node.getAttribute("disabled") === null && !node.getElementsByTagName("a").length) {
                    window.location.href = item.NavigateUrl;
                }
                return;
            }
        }
    },
    _onPagerClick: function (e) {
        var index = Array.indexOf(this._dots(), e.target);
        if (index >= 0) {
            e.preventDefault();
            this.set_selectedPageIndex(index);
        }
    },
    // Lays the pages side by side, one strip width each, and shows the selected one.
    _layout: function () {
        var index = this.get_selectedPageIndex(), dots = this._dots(), i;
        for (i = 0; i < dots.length; i++) { dots[i].className = i === index ? "C1Active" : "C1Inactive"; }
        if (!this._allRendered()) { return; }
        var width = this._strip.offsetWidth, pages = this.get_pages();
        this._width = width;
        this._container.style.width = width * pages.length + "px";
        for (i = 0; i < pages.length; i++) { pages[i].style.width = width + "px"; }
        this._slide(0);
    },
    _slide: function (dx) {
        if (this._allRendered()) { this._container.style.left = (dx - this.get_selectedPageIndex() * (this._width || 0)) + "px"; }
    }
};
C1.Web.iPhone.C1LaunchPad.C1LaunchPad.registerClass("C1.Web.iPhone.C1LaunchPad.C1LaunchPad", C1.Web.iPhone.C1Control);
if (typeof (Sys) !== "undefined") { Sys.Application.notifyScriptLoaded(); }
