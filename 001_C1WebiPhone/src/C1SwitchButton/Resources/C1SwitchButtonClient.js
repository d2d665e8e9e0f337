// Placeholder client script: registers the client type(s) the server descriptors name.
// The client behaviour comes with the client scripts issue.
Type.registerNamespace("C1.Web.iPhone.C1SwitchButton");
C1.Web.iPhone.C1SwitchButton.C1SwitchButton = function (element) {
    C1.Web.iPhone.C1SwitchButton.C1SwitchButton.initializeBase(this, [element]);
};
C1.Web.iPhone.C1SwitchButton.C1SwitchButton.registerClass("C1.Web.iPhone.C1SwitchButton.C1SwitchButton", Sys.UI.Control);
if (typeof (Sys) !== "undefined") { Sys.Application.notifyScriptLoaded(); }
