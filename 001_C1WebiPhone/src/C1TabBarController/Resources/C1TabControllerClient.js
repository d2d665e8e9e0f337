// Client side of C1TabBarController (and the base of C1SegmentedButtons): a tap on an item selects
// it, runs OnClientSelectedIndexChanged(tabController, index), keeps SelectedIndex, lists
// "SelectedIndexChanged:<index>" for the server, shows the item's view of the bound multiview
// and posts back with AutoPostBack or a server handler.
Type.registerNamespace("C1.Web.iPhone.C1TabBarController");
C1.Web.iPhone.C1TabBarController.C1TabBarControllerBase = function (element) {
    C1.Web.iPhone.C1TabBarController.C1TabBarControllerBase.initializeBase(this, [element]);
};
C1.Web.iPhone.C1TabBarController.C1TabBarControllerBase.prototype = {
    // The css class of the items; the derived types set their own.
    _itemClass: "C1TabBarItem",
    initialize: function () {
        C1.Web.iPhone.C1TabBarController.C1TabBarControllerBase.callBaseMethod(this, "initialize");
        $addHandlers(this.get_element(), { click: this._onClick }, this);
        // In gesture mode a swipe of the bound multiview selects the matching tab; the multiview
        // may be created after this control, so it is looked up once the page has loaded.
        if (this.get_state().MultiViewBehaviorMode === 1) {
            var self = this, bind = function () {
                Sys.Application.remove_load(bind);
                var multiView = self._multiView();
                if (multiView && multiView.add_selectedIndexChanged) {
                    multiView.add_selectedIndexChanged(function (sender) {
                        var items = self.get_items();
                        for (var i = 0; i < items.length; i++) {
                            if (self._viewIndex(i) === sender.get_selectedIndex()) { self.set_selectedIndex(i); }
                        }
                    });
                }
            };
            Sys.Application.add_load(bind);
        }
    },
    dispose: function () {
        $clearHandlers(this.get_element());
        C1.Web.iPhone.C1TabBarController.C1TabBarControllerBase.callBaseMethod(this, "dispose");
    },
    get_items: function () {
        return C1.Web.iPhone.findByClass(this.get_element(), this._itemClass);
    },
    _onClick: function (e) {
        var items = this.get_items();
        for (var node = e.target; node && node !== this.get_element(); node = node.parentNode) {
            var index = Array.indexOf(items, node);
            if (index >= 0) {
                if (node.getAttribute("disabled") === null) { this.set_selectedIndex(index); }
                return;
            }
        }
    },
    get_selectedIndex: function () { return this.get_state().SelectedIndex || 0; },
    set_selectedIndex: function (index) {
        var items = this.get_items(), state = this.get_state();
        if (index === this.get_selectedIndex() || index < 0 || index >= items.length) { return; }
        for (var i = 0; i < items.length; i++) {
            if (i === index) { Sys.UI.DomElement.addCssClass(items[i], "C1Selected"); }
            else { Sys.UI.DomElement.removeCssClass(items[i], "C1Selected"); }
        }
        state.SelectedIndex = index;
        this.addClientEvent("SelectedIndexChanged:" + index, "SelectedIndexChanged:");
        this.callHandler("OnClientSelectedIndexChanged", ["tabController", "index"], [this, index]);
        var multiView = this._multiView();
        if (multiView) { multiView.set_selectedIndex(this._viewIndex(index)); }
        if (state.AutoPostBack || state.PostbackOnSelectedIndexChanged) { this.postBack(); }
    },
    // The view an item shows: its ViewIndex, or its own index when that is -1 (left out).
    _viewIndex: function (index) {
        var item = $find(this.get_items()[index].id);
        var viewIndex = item ? item.get_state().ViewIndex : undefined;
        return viewIndex === undefined || viewIndex < 0 ? index : viewIndex;
    },
    _multiView: function () {
        var id = this.get_state().ResolvedMultiViewID;
        return id ? $find(id) : null;
    }
};
C1.Web.iPhone.C1TabBarController.C1TabBarControllerBase.registerClass("C1.Web.iPhone.C1TabBarController.C1TabBarControllerBase", C1.Web.iPhone.C1Control);

C1.Web.iPhone.C1TabBarController.C1TabBarController = function (element) {
    C1.Web.iPhone.C1TabBarController.C1TabBarController.initializeBase(this, [element]);
};
C1.Web.iPhone.C1TabBarController.C1TabBarController.registerClass("C1.Web.iPhone.C1TabBarController.C1TabBarController", C1.Web.iPhone.C1TabBarController.C1TabBarControllerBase);

// An item is a button: its own tap behaviour (OnClientClick, NavigateUrl) stays.
C1.Web.iPhone.C1TabBarController.C1TabBarItem = function (element) {
    C1.Web.iPhone.C1TabBarController.C1TabBarItem.initializeBase(this, [element]);
};
C1.Web.iPhone.C1TabBarController.C1TabBarItem.registerClass("C1.Web.iPhone.C1TabBarController.C1TabBarItem", C1.Web.iPhone.C1Button.C1Button);
if (typeof (Sys) !== "undefined") { Sys.Application.notifyScriptLoaded(); }
