// Client framework shared by the controls' scripts. The state of a control travels in its
// hidden field <ClientID>_data as JSON: its properties by name, and the events for the server
// in a "ClientEvents" list, e.g. {"Checked":true,"ClientEvents":["CheckedChanged"]}.
Type.registerNamespace("C1.Web.iPhone");
C1.Web.iPhone.getClientState = function (control) {
    var field = $get(control.get_id() + "_data");
    return field && field.value ? Sys.Serialization.JavaScriptSerializer.deserialize(field.value) : {};
};
C1.Web.iPhone.setClientState = function (control, state) {
    var field = $get(control.get_id() + "_data");
    if (field) { field.value = Sys.Serialization.JavaScriptSerializer.serialize(state); }
};
if (typeof (Sys) !== "undefined") { Sys.Application.notifyScriptLoaded(); }
