// Placeholder client script: registers the client type(s) the server descriptors name.
// The client behaviour comes with the client scripts issue.
Type.registerNamespace("C1.Web.iPhone.C1Dialog");
C1.Web.iPhone.C1Dialog.C1Dialog = function (element) {
    C1.Web.iPhone.C1Dialog.C1Dialog.initializeBase(this, [element]);
};
C1.Web.iPhone.C1Dialog.C1Dialog.registerClass("C1.Web.iPhone.C1Dialog.C1Dialog", Sys.UI.Control);
if (typeof (Sys) !== "undefined") { Sys.Application.notifyScriptLoaded(); }
