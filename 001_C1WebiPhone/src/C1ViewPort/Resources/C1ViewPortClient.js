// Placeholder client script: registers the client type(s) the server descriptors name.
// The client behaviour comes with the client scripts issue.
Type.registerNamespace("C1.Web.iPhone.C1ViewPort");
C1.Web.iPhone.C1ViewPort.C1ViewPort = function (element) {
    C1.Web.iPhone.C1ViewPort.C1ViewPort.initializeBase(this, [element]);
};
C1.Web.iPhone.C1ViewPort.C1ViewPort.registerClass("C1.Web.iPhone.C1ViewPort.C1ViewPort", Sys.UI.Control);
if (typeof (Sys) !== "undefined") { Sys.Application.notifyScriptLoaded(); }
