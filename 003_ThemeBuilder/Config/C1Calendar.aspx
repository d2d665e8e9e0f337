<%@ Page Language="C#" %>
<%@ Register Assembly="C1.Web.iPhone.3" Namespace="C1.Web.iPhone.C1Calendar" TagPrefix="iph" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>C1Calendar</title>
    <script type="text/javascript" src="preview.js"></script>
</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<div id="preview">
    <iph:C1Calendar ID="C1Calendar1" runat="server" VisualStyle="IPhone" VisualStylePath="~/VisualStyles" UseEmbeddedVisualStyles="false" />
</div>
<div id="inspectorTop" class="inspector"></div><div id="inspectorRight" class="inspector"></div><div id="inspectorBottom" class="inspector"></div><div id="inspectorLeft" class="inspector"></div>
</form>
</body>
</html>
