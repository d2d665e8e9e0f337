// Client side of C1SegmentedButtons: the tab controller's selection (C1TabControllerClient.js)
// over the segments.
Type.registerNamespace("C1.Web.iPhone.C1SegmentedButtons");
C1.Web.iPhone.C1SegmentedButtons.C1SegmentedButtons = function (element) {
    C1.Web.iPhone.C1SegmentedButtons.C1SegmentedButtons.initializeBase(this, [element]);
};
C1.Web.iPhone.C1SegmentedButtons.C1SegmentedButtons.prototype = {
    _itemClass: "C1SegmentedButton"
};
C1.Web.iPhone.C1SegmentedButtons.C1SegmentedButtons.registerClass("C1.Web.iPhone.C1SegmentedButtons.C1SegmentedButtons", C1.Web.iPhone.C1TabBarController.C1TabBarControllerBase);
C1.Web.iPhone.C1SegmentedButtons.C1SegmentedButton = function (element) {
    C1.Web.iPhone.C1SegmentedButtons.C1SegmentedButton.initializeBase(this, [element]);
};
C1.Web.iPhone.C1SegmentedButtons.C1SegmentedButton.registerClass("C1.Web.iPhone.C1SegmentedButtons.C1SegmentedButton", C1.Web.iPhone.C1Button.C1Button);
if (typeof (Sys) !== "undefined") { Sys.Application.notifyScriptLoaded(); }
