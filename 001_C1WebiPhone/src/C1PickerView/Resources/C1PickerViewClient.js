// Placeholder client script: registers the client type(s) the server descriptors name.
// The client behaviour comes with the client scripts issue.
Type.registerNamespace("C1.Web.iPhone.C1PickerView");
C1.Web.iPhone.C1PickerView.C1PickerView = function (element) {
    C1.Web.iPhone.C1PickerView.C1PickerView.initializeBase(this, [element]);
};
C1.Web.iPhone.C1PickerView.C1PickerView.registerClass("C1.Web.iPhone.C1PickerView.C1PickerView", Sys.UI.Control);
if (typeof (Sys) !== "undefined") { Sys.Application.notifyScriptLoaded(); }
