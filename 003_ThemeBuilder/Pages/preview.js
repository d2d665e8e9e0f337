// Script of the preview pages that ThemeBuilder generates from Config/<Control>.aspx: the DOM
// inspector's frame and the area the HSL preview captures.

// Draws the four inspector edges around the element, within the visible width and height.
function setInspectorRectBounds(element, width, height) {
    var r = element.getBoundingClientRect();
    var x = r.left + (window.pageXOffset || 0), y = r.top + (window.pageYOffset || 0);
    var w = Math.min(r.width, width - r.left), h = Math.min(r.height, height - r.top);
    place("inspectorTop", x, y, w, 2);
    place("inspectorBottom", x, y + h - 2, w, 2);
    place("inspectorLeft", x, y, 2, h);
    place("inspectorRight", x + w - 2, y, 2, h);
}

function place(id, x, y, w, h) {
    var s = document.getElementById(id).style;
    s.position = "absolute"; s.background = "#0000ff"; s.display = "block";
    s.left = x + "px"; s.top = y + "px"; s.width = Math.max(w, 0) + "px"; s.height = Math.max(h, 0) + "px";
}

// The id of the element the HSL preview captures.
function GetPreviewElementInfo() {
    return "preview";
}

// Hides the inspector frame once the preview is captured.
function HidePreviewElement() {
    var ids = ["inspectorTop", "inspectorRight", "inspectorBottom", "inspectorLeft"];
    for (var i = 0; i < ids.length; i++) document.getElementById(ids[i]).style.display = "none";
}
