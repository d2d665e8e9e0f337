// Placeholder client script: registers the client type(s) the server descriptors name.
// The client behaviour comes with the client scripts issue.
Type.registerNamespace("C1.Web.iPhone.C1ViewScroller");
C1.Web.iPhone.C1ViewScroller.C1ViewScroller = function (element) {
    C1.Web.iPhone.C1ViewScroller.C1ViewScroller.initializeBase(this, [element]);
};
C1.Web.iPhone.C1ViewScroller.C1ViewScroller.registerClass("C1.Web.iPhone.C1ViewScroller.C1ViewScroller", Sys.UI.Control);
if (typeof (Sys) !== "undefined") { Sys.Application.notifyScriptLoaded(); }
