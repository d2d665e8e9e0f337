// Placeholder client script: registers the client type(s) the server descriptors name.
// The client behaviour comes with the client scripts issue.
Type.registerNamespace("C1.Web.iPhone.C1Button");
C1.Web.iPhone.C1Button.C1Button = function (element) {
    C1.Web.iPhone.C1Button.C1Button.initializeBase(this, [element]);
};
C1.Web.iPhone.C1Button.C1Button.registerClass("C1.Web.iPhone.C1Button.C1Button", Sys.UI.Control);
if (typeof (Sys) !== "undefined") { Sys.Application.notifyScriptLoaded(); }
