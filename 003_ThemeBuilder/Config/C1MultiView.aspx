<%@ Page Language="C#" %>
<%@ Register Assembly="C1.Web.iPhone.3" Namespace="C1.Web.iPhone.C1MultiView" TagPrefix="iph" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>C1MultiView</title>
    <script type="text/javascript" src="preview.js"></script>
</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<div id="preview">
    <iph:C1MultiView ID="C1MultiView1" runat="server" VisualStyle="IPhone" VisualStylePath="~/VisualStyles" UseEmbeddedVisualStyles="false" Height="120px">
        <Views>
            <iph:C1View ID="View1" runat="server">First view</iph:C1View>
            <iph:C1View ID="View2" runat="server">Second view</iph:C1View>
        </Views>
    </iph:C1MultiView>
</div>
<div id="inspectorTop" class="inspector"></div><div id="inspectorRight" class="inspector"></div><div id="inspectorBottom" class="inspector"></div><div id="inspectorLeft" class="inspector"></div>
</form>
</body>
</html>
