// Placeholder client script: registers the client type(s) the server descriptors name.
// The client behaviour comes with the client scripts issue.
Type.registerNamespace("C1.Web.iPhone.C1MultiView");
C1.Web.iPhone.C1MultiView.C1MultiView = function (element) {
    C1.Web.iPhone.C1MultiView.C1MultiView.initializeBase(this, [element]);
};
C1.Web.iPhone.C1MultiView.C1MultiView.registerClass("C1.Web.iPhone.C1MultiView.C1MultiView", Sys.UI.Control);
if (typeof (Sys) !== "undefined") { Sys.Application.notifyScriptLoaded(); }
