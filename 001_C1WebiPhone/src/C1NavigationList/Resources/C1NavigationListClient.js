// Client navigation list. The list's state (CurrentPath and the "ClientEvents" for the server)
// is in <ClientID>_data; the items of each level are in <ClientID>_<Path>_children_state, which
// this script keeps up to date as the user drills down, types, flips switches and picks options.
// Each level opened is a history entry, so the browser's back (or the view port's back button)
// shows the level before it without a request.
Type.registerNamespace("C1.Web.iPhone.C1NavigationList");
C1.Web.iPhone.C1NavigationList.C1NavigationList = function (element) {
    C1.Web.iPhone.C1NavigationList.C1NavigationList.initializeBase(this, [element]);
};
C1.Web.iPhone.C1NavigationList.C1NavigationList.prototype = {
    initialize: function () {
        C1.Web.iPhone.C1NavigationList.C1NavigationList.callBaseMethod(this, "initialize");
        this._onClickHandler = Function.createDelegate(this, this._onClick);
        this._onInputHandler = Function.createDelegate(this, this._onInput);
        $addHandler(this.get_element(), "click", this._onClickHandler);
        $addHandler(this.get_element(), "change", this._onInputHandler);
        $addHandler(this.get_element(), "keyup", this._onInputHandler);
        this._initialPath = C1.Web.iPhone.getClientState(this).CurrentPath || "";
        this._onPopStateHandler = Function.createDelegate(this, this._onPopState);
        $addHandler(window, "popstate", this._onPopStateHandler);
    },
    dispose: function () {
        $clearHandlers(this.get_element());
        $removeHandler(window, "popstate", this._onPopStateHandler);
        C1.Web.iPhone.C1NavigationList.C1NavigationList.callBaseMethod(this, "dispose");
    },
    // Shows the level of the item at the path ("" is the first level).
    showLevel: function (path, fromHistory) {
        var state = C1.Web.iPhone.getClientState(this);
        var shown = this._container(state.CurrentPath || ""), next = this._container(path);
        if (!next) { return; }
        if (shown) { shown.style.display = "none"; }
        next.style.display = "block";
        state.CurrentPath = path;
        C1.Web.iPhone.setClientState(this, state);
        if (!fromHistory && window.history.pushState) {
            var entry = window.history.state || {};
            entry[this.get_id()] = path;
            window.history.pushState(entry, "");
        }
        // A level loaded on demand arrives with the next postback.
        if (state.LoadOnDemand && !next.getElementsByTagName("li").length) { this._submit(state); }
    },
    // Goes back to the level the shown one was opened from.
    back: function () {
        var path = C1.Web.iPhone.getClientState(this).CurrentPath || "";
        if (!path) { return; }
        var item = this._item(path);
        this.showLevel(item ? item.UpperItemPath : "");
    },
    _onPopState: function (e) {
        var entry = e.rawEvent.state, path = entry && entry[this.get_id()] !== undefined ? entry[this.get_id()] : this._initialPath;
        this.showLevel(path, true);
    },
    _container: function (path) {
        var divs = this.get_element().getElementsByTagName("div");
        for (var i = 0; i < divs.length; i++) {
            if (Sys.UI.DomElement.containsCssClass(divs[i], "C1Container-" + path)) { return divs[i]; }
        }
        return null;
    },
    _field: function (ownerPath) {
        return $get(this.get_id() + "_" + ownerPath + "_children_state");
    },
    // The client data of the item at the path, read from its level's field.
    _item: function (path) {
        var cut = path.lastIndexOf("_"), field = this._field(path.substring(0, cut));
        if (!field) { return null; }
        var level = Sys.Serialization.JavaScriptSerializer.deserialize(field.value);
        return level.Items[parseInt(path.substring(cut + 1), 10)];
    },
    _saveItem: function (path, change) {
        var cut = path.lastIndexOf("_"), field = this._field(path.substring(0, cut));
        var level = Sys.Serialization.JavaScriptSerializer.deserialize(field.value);
        change(level.Items[parseInt(path.substring(cut + 1), 10)], level.Items);
        field.value = Sys.Serialization.JavaScriptSerializer.serialize(level);
    },
    _path: function (li) {
        var names = li.className.split(" ");
        for (var i = 0; i < names.length; i++) {
            if (names[i].indexOf("C1Path_") === 0) { return names[i].substring(7); }
        }
        return null;
    },
    _li: function (node) {
        while (node && node !== this.get_element()) {
            if (node.tagName === "LI" && this._path(node) !== null) { return node; }
            node = node.parentNode;
        }
        return null;
    },
    _submit: function (state, eventName) {
        if (eventName) { (state.ClientEvents = state.ClientEvents || []).push(eventName); }
        C1.Web.iPhone.setClientState(this, state);
        var form = this.get_element();
        while (form && form.tagName !== "FORM") { form = form.parentNode; }
        if (form) { form.submit(); }
    },
    _onInput: function (e) {
        var input = e.target, li = this._li(input);
        if (!li || !Sys.UI.DomElement.containsCssClass(input, "C1InputElement")) { return; }
        this._saveItem(this._path(li), function (item) { item.Value = input.value; });
        if (input.value) { Sys.UI.DomElement.removeCssClass(li, "C1WaterMarkShown"); }
        else { Sys.UI.DomElement.addCssClass(li, "C1WaterMarkShown"); }
    },
    _onClick: function (e) {
        var li = this._li(e.target);
        if (!li || Sys.UI.DomElement.containsCssClass(li, "C1GroupItem") || Sys.UI.DomElement.containsCssClass(li, "C1InputItem")) { return; }
        var path = this._path(li), item = this._item(path), state = C1.Web.iPhone.getClientState(this);
        if (!item || item.Enabled === false) { return; }
        if (Sys.UI.DomElement.containsCssClass(li, "C1SwitchItem") || Sys.UI.DomElement.containsCssClass(li, "C1OptionItem")) {
            var option = Sys.UI.DomElement.containsCssClass(li, "C1OptionItem");
            if (option && item.Checked) { return; }
            this._saveItem(path, function (it, items) {
                if (option) { for (var i = 0; i < items.length; i++) { items[i].Checked = false; } }
                it.Checked = !item.Checked;
            });
            if (option) {
                var siblings = li.parentNode.childNodes;
                for (var i = 0; i < siblings.length; i++) { if (siblings[i].tagName === "LI") { Sys.UI.DomElement.removeCssClass(siblings[i], "C1Checked"); } }
            }
            Sys.UI.DomElement.toggleCssClass(li, "C1Checked");
            if (item.PostBackOnCheckedChanged || state.PostBackOnItemCheckedChanged) { this._submit(state, "CheckedChanged" + path); }
            return;
        }
        if (Sys.UI.DomElement.containsCssClass(li, "C1HasChildItems")) {
            // Without its level in the page, the item's link asks the server for it.
            if (this._container(path)) { e.preventDefault(); this.showLevel(path); }
            return;
        }
        if (item.PostBackOnClick || state.PostBackOnItemClick) {
            e.preventDefault();
            this._submit(state, "ItemClick" + path);
        }
    }
};
C1.Web.iPhone.C1NavigationList.C1NavigationList.registerClass("C1.Web.iPhone.C1NavigationList.C1NavigationList", Sys.UI.Control);
if (typeof (Sys) !== "undefined") { Sys.Application.notifyScriptLoaded(); }
