// Client side of C1CoverFlow: the current cover faces the viewer in the middle, the others turn
// away by FlowAngle on either side. A swipe or a tap on another cover makes it current; a tap on
// the current cover flips it to its back when it may be opened (allowopen), and back again.
Type.registerNamespace("C1.Web.iPhone.C1CoverFlow");
C1.Web.iPhone.C1CoverFlow.C1CoverFlow = function (element) {
    C1.Web.iPhone.C1CoverFlow.C1CoverFlow.initializeBase(this, [element]);
    this._current = 0;
};
C1.Web.iPhone.C1CoverFlow.C1CoverFlow.prototype = {
    initialize: function () {
        C1.Web.iPhone.C1CoverFlow.C1CoverFlow.callBaseMethod(this, "initialize");
        var self = this, moved = false;
        this._covers = C1.Web.iPhone.findByClass(this.get_element(), "C1Cover");
        C1.Web.iPhone.trackPointer(this.get_element(), function () { moved = false; }, function (dx) {
            moved = moved || Math.abs(dx) > 5;
        }, function (dx, dy) {
            if (Math.abs(dx) > 30 && Math.abs(dx) > Math.abs(dy)) { self.set_selectedIndex(self._current + (dx < 0 ? 1 : -1)); }
        });
        $addHandlers(this.get_element(), { click: function (e) {
            if (moved) { return; }
            for (var node = e.target; node && node !== this.get_element(); node = node.parentNode) {
                var index = Array.indexOf(this._covers, node);
                if (index === this._current) { this.flip(); return; }
                if (index >= 0) { this.set_selectedIndex(index); return; }
            }
        } }, this);
        this._layout();
    },
    dispose: function () {
        $clearHandlers(this.get_element());
        C1.Web.iPhone.C1CoverFlow.C1CoverFlow.callBaseMethod(this, "dispose");
    },
    get_selectedIndex: function () { return this._current; },
    set_selectedIndex: function (index) {
        if (index < 0 || index >= this._covers.length || index === this._current) { return; }
        this.close();
        this._current = index;
        this._layout();
    },
    get_isOpened: function () {
        var cover = this._covers[this._current];
        return !!cover && Sys.UI.DomElement.containsCssClass(cover, "C1Opened");
    },
    // Shows the back of the current cover, or its front again.
    flip: function () {
        if (this.get_isOpened()) { this.close(); } else { this.open(); }
    },
    open: function () {
        var cover = this._covers[this._current];
        if (cover && cover.getAttribute("allowopen") === "true" && !Sys.UI.DomElement.containsCssClass(cover, "C1Disabled")) { Sys.UI.DomElement.addCssClass(cover, "C1Opened"); }
    },
    close: function () {
        var cover = this._covers[this._current];
        if (cover) { Sys.UI.DomElement.removeCssClass(cover, "C1Opened"); }
    },
    _layout: function () {
        var state = this.get_state(), width = state.CoverWidth || 150, angle = state.FlowAngle === undefined ? 70 : state.FlowAngle;
        var middle = (this.get_element().offsetWidth - width) / 2, step = width / 3;
        for (var i = 0; i < this._covers.length; i++) {
            var offset = i - this._current, style = this._covers[i].style;
            var left = offset === 0 ? middle : middle + offset * step + (offset < 0 ? -width / 2 : width / 2);
            style.left = left + "px";
            style.zIndex = 100 - Math.abs(offset);
            style.webkitTransform = style.transform = "perspective(600px) rotateY(" + (offset === 0 ? 0 : (offset < 0 ? angle : -angle)) + "deg)";
            if (offset === 0) { Sys.UI.DomElement.addCssClass(this._covers[i], "C1Current"); }
            else { Sys.UI.DomElement.removeCssClass(this._covers[i], "C1Current"); }
        }
    }
};
C1.Web.iPhone.C1CoverFlow.C1CoverFlow.registerClass("C1.Web.iPhone.C1CoverFlow.C1CoverFlow", C1.Web.iPhone.C1Control);
if (typeof (Sys) !== "undefined") { Sys.Application.notifyScriptLoaded(); }
