// Placeholder client script: registers the client type(s) the server descriptors name.
// The client behaviour comes with the client scripts issue.
Type.registerNamespace("C1.Web.iPhone.C1CoverFlow");
C1.Web.iPhone.C1CoverFlow.C1CoverFlow = function (element) {
    C1.Web.iPhone.C1CoverFlow.C1CoverFlow.initializeBase(this, [element]);
};
C1.Web.iPhone.C1CoverFlow.C1CoverFlow.registerClass("C1.Web.iPhone.C1CoverFlow.C1CoverFlow", Sys.UI.Control);
if (typeof (Sys) !== "undefined") { Sys.Application.notifyScriptLoaded(); }
