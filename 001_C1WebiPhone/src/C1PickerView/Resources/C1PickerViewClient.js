// Client side of C1PickerView: each picker's wheel spins with a drag, the mouse wheel or a tap on
// an item, and snaps to an item under the ruler. A new item runs
// OnClientSelectedIndexChanging(cancelArgs), which may cancel it, then keeps the new index as
// PendingSelectIndex_<picker>, lists "SelectedIndexChanged_<picker>" for the server, runs
// OnClientSelectedIndexChanged(args) and, with AutoPostBackOnSelect, posts back.
Type.registerNamespace("C1.Web.iPhone.C1PickerView");
C1.Web.iPhone.C1PickerView.C1PickerView = function (element) {
    C1.Web.iPhone.C1PickerView.C1PickerView.initializeBase(this, [element]);
};
C1.Web.iPhone.C1PickerView.C1PickerView.prototype = {
    initialize: function () {
        C1.Web.iPhone.C1PickerView.C1PickerView.callBaseMethod(this, "initialize");
        var Dom = C1.Web.iPhone, state = this.get_state();
        var container = Dom.childrenByClass(this.get_element(), "C1PickersContainer")[0];
        var indexes = String(state.SelectedIndexes || "").split(",");
        this._pickers = Dom.childrenByClass(container, "C1Picker");
        this._selected = [];
        for (var i = 0; i < this._pickers.length; i++) {
            var pending = state["PendingSelectIndex_" + i];
            this._selected[i] = pending !== undefined ? pending : (parseInt(indexes[i], 10) || 0);
            this._bind(i);
            this._show(i, 0);
        }
    },
    _data: function (i) {
        return C1.Web.iPhone.findByClass(this._pickers[i], "C1PickerData")[0];
    },
    _items: function (i) {
        return C1.Web.iPhone.childrenByClass(this._data(i), "C1PickerItem");
    },
    _bind: function (i) {
        var self = this, picker = this._pickers[i], height = this.get_state().PickerItemHeight || 44, moved = false;
        var enabled = function () { return !Sys.UI.DomElement.containsCssClass(picker, "C1Disabled"); };
        C1.Web.iPhone.trackPointer(picker, function () {
            moved = false;
            return enabled();
        }, function (dx, dy) {
            moved = moved || Math.abs(dy) > 5;
            self._show(i, dy);
        }, function (dx, dy) {
            if (moved) { self.select(i, self._selected[i] - Math.round(dy / height)); }
        });
        picker.addEventListener("click", function (e) {
            if (moved || !enabled()) { return; }
            for (var node = e.target; node && node !== picker; node = node.parentNode) {
                var index = Array.indexOf(self._items(i), node);
                if (index >= 0) { self.select(i, index); return; }
            }
        }, false);
        picker.addEventListener("wheel", function (e) {
            if (!enabled()) { return; }
            e.preventDefault();
            self.select(i, self._selected[i] + (e.deltaY > 0 ? 1 : -1));
        }, false);
    },
    get_selectedIndex: function (picker) { return this._selected[picker]; },
    // Selects the item of the picker (kept in range); returns false when the change was cancelled.
    select: function (picker, index) {
        var state = this.get_state(), items = this._items(picker);
        index = Math.max(0, Math.min(items.length - 1, index));
        if (index === this._selected[picker] || items.length === 0) { this._show(picker, 0); return true; }
        var cancelArgs = new Sys.CancelEventArgs();
        cancelArgs.picker = picker;
        cancelArgs.newIndex = index;
        if (this.callHandler("OnClientSelectedIndexChanging", ["cancelArgs"], [cancelArgs]) === false || cancelArgs.get_cancel()) {
            this._show(picker, 0);
            return false;
        }
        this._selected[picker] = index;
        state["PendingSelectIndex_" + picker] = index;
        this.addClientEvent("SelectedIndexChanged_" + picker);
        this._show(picker, 0);
        this.callHandler("OnClientSelectedIndexChanged", ["args"], [{ picker: picker, index: index, value: items[index].getAttribute("value") }]);
        if (state.AutoPostBackOnSelect) { this.postBack(); }
        return true;
    },
    // Puts the selected item of the picker under the ruler, moved by dy pixels while dragged.
    _show: function (i, dy) {
        var state = this.get_state(), items = this._items(i), data = this._data(i);
        var top = (state.RulerPosition || 0) - this._selected[i] * (state.PickerItemHeight || 44) + dy;
        data.style.webkitTransform = data.style.transform = "translate3d(0," + top + "px,0)";
        data.style.top = "0px";
        for (var k = 0; k < items.length; k++) {
            if (k === this._selected[i]) { Sys.UI.DomElement.addCssClass(items[k], "C1Selected"); }
            else { Sys.UI.DomElement.removeCssClass(items[k], "C1Selected"); }
        }
    }
};
C1.Web.iPhone.C1PickerView.C1PickerView.registerClass("C1.Web.iPhone.C1PickerView.C1PickerView", C1.Web.iPhone.C1Control);
if (typeof (Sys) !== "undefined") { Sys.Application.notifyScriptLoaded(); }
