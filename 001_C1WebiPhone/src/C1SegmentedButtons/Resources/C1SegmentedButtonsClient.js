// Placeholder client script: registers the client type(s) the server descriptors name.
// The client behaviour comes with the client scripts issue.
Type.registerNamespace("C1.Web.iPhone.C1SegmentedButtons");
C1.Web.iPhone.C1SegmentedButtons.C1SegmentedButtons = function (element) {
    C1.Web.iPhone.C1SegmentedButtons.C1SegmentedButtons.initializeBase(this, [element]);
};
C1.Web.iPhone.C1SegmentedButtons.C1SegmentedButtons.registerClass("C1.Web.iPhone.C1SegmentedButtons.C1SegmentedButtons", Sys.UI.Control);
C1.Web.iPhone.C1SegmentedButtons.C1SegmentedButton = function (element) {
    C1.Web.iPhone.C1SegmentedButtons.C1SegmentedButton.initializeBase(this, [element]);
};
C1.Web.iPhone.C1SegmentedButtons.C1SegmentedButton.registerClass("C1.Web.iPhone.C1SegmentedButtons.C1SegmentedButton", Sys.UI.Control);
if (typeof (Sys) !== "undefined") { Sys.Application.notifyScriptLoaded(); }
