// Placeholder client script: registers the client type(s) the server descriptors name.
// The client behaviour comes with the client scripts issue.
Type.registerNamespace("C1.Web.iPhone.C1Slider");
C1.Web.iPhone.C1Slider.C1Slider = function (element) {
    C1.Web.iPhone.C1Slider.C1Slider.initializeBase(this, [element]);
};
C1.Web.iPhone.C1Slider.C1Slider.registerClass("C1.Web.iPhone.C1Slider.C1Slider", Sys.UI.Control);
if (typeof (Sys) !== "undefined") { Sys.Application.notifyScriptLoaded(); }
