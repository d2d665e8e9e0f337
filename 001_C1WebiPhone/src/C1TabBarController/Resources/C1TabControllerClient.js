// Placeholder client script: registers the client type(s) the server descriptors name.
// The client behaviour comes with the client scripts issue.
Type.registerNamespace("C1.Web.iPhone.C1TabBarController");
C1.Web.iPhone.C1TabBarController.C1TabBarController = function (element) {
    C1.Web.iPhone.C1TabBarController.C1TabBarController.initializeBase(this, [element]);
};
C1.Web.iPhone.C1TabBarController.C1TabBarController.registerClass("C1.Web.iPhone.C1TabBarController.C1TabBarController", Sys.UI.Control);
C1.Web.iPhone.C1TabBarController.C1TabBarItem = function (element) {
    C1.Web.iPhone.C1TabBarController.C1TabBarItem.initializeBase(this, [element]);
};
C1.Web.iPhone.C1TabBarController.C1TabBarItem.registerClass("C1.Web.iPhone.C1TabBarController.C1TabBarItem", Sys.UI.Control);
if (typeof (Sys) !== "undefined") { Sys.Application.notifyScriptLoaded(); }
