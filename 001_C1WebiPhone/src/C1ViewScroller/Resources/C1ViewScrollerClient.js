// Client side of C1ViewScroller: a tap on an item, or a finger moved along the items, scrolls the
// target (ResolvedScrollTargetId, else the nearest scrolling parent, else the page) to the item's
// element (c1_scrolltoid) or to its offsets (c1_topoffset, c1_leftoffset), along the axes of
// ScrollMode (0 top, 1 left, 2 both).
Type.registerNamespace("C1.Web.iPhone.C1ViewScroller");
C1.Web.iPhone.C1ViewScroller.C1ViewScroller = function (element) {
    C1.Web.iPhone.C1ViewScroller.C1ViewScroller.initializeBase(this, [element]);
};
C1.Web.iPhone.C1ViewScroller.C1ViewScroller.prototype = {
    initialize: function () {
        C1.Web.iPhone.C1ViewScroller.C1ViewScroller.callBaseMethod(this, "initialize");
        var self = this, items = C1.Web.iPhone.findByClass(this.get_element(), "C1ScrollerItem");
        var jump = function (x, y) {
            var node = document.elementFromPoint(x, y);
            for (; node; node = node.parentNode) {
                if (Array.indexOf(items, node) >= 0) { self.scrollTo(node); return; }
            }
        };
        var x0, y0;
        C1.Web.iPhone.trackPointer(this.get_element(), function (p) {
            x0 = p.x; y0 = p.y;
            jump(x0, y0);
        }, function (dx, dy) {
            jump(x0 + dx, y0 + dy);
        });
    },
    _target: function () {
        var id = this.get_state().ResolvedScrollTargetId, target = id ? $get(id) : null;
        for (var node = this.get_element().parentNode; !target && node && node.nodeType === 1; node = node.parentNode) {
            var overflow = window.getComputedStyle(node).overflowY;
            if ((overflow === "auto" || overflow === "scroll") && node.scrollHeight > node.clientHeight) { target = node; }
        }
        return target || document.scrollingElement || document.documentElement;
    },
    // Scrolls the target to what the item points at.
    scrollTo: function (item) {
        var target = this._target(), mode = this.get_state().ScrollMode || 0;
        var top = parseInt(item.getAttribute("c1_topoffset"), 10) || 0, left = parseInt(item.getAttribute("c1_leftoffset"), 10) || 0;
        var to = item.getAttribute("c1_scrolltoid"), element = to ? $get(to) : null;
        if (element) {
            var box = element.getBoundingClientRect(), frame = target.getBoundingClientRect();
            var isPage = target === document.scrollingElement || target === document.documentElement;
            top += target.scrollTop + box.top - (isPage ? 0 : frame.top);
            left += target.scrollLeft + box.left - (isPage ? 0 : frame.left);
        }
        if (mode !== 1) { target.scrollTop = top; }
        if (mode !== 0) { target.scrollLeft = left; }
    }
};
C1.Web.iPhone.C1ViewScroller.C1ViewScroller.registerClass("C1.Web.iPhone.C1ViewScroller.C1ViewScroller", C1.Web.iPhone.C1Control);
if (typeof (Sys) !== "undefined") { Sys.Application.notifyScriptLoaded(); }
