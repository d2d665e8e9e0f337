// Placeholder client script: registers the client type(s) the server descriptors name.
// The client behaviour comes with the client scripts issue.
Type.registerNamespace("C1.Web.iPhone.C1LaunchPad");
C1.Web.iPhone.C1LaunchPad.C1LaunchPad = function (element) {
    C1.Web.iPhone.C1LaunchPad.C1LaunchPad.initializeBase(this, [element]);
};
C1.Web.iPhone.C1LaunchPad.C1LaunchPad.registerClass("C1.Web.iPhone.C1LaunchPad.C1LaunchPad", Sys.UI.Control);
if (typeof (Sys) !== "undefined") { Sys.Application.notifyScriptLoaded(); }
