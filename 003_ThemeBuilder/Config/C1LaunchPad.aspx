<%@ Page Language="C#" %>
<%@ Register Assembly="C1.Web.iPhone.3" Namespace="C1.Web.iPhone.C1LaunchPad" TagPrefix="iph" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>C1LaunchPad</title>
    <script type="text/javascript" src="preview.js"></script>
</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<div id="preview">
    <iph:C1LaunchPad ID="C1LaunchPad1" runat="server" VisualStyle="IPhone" VisualStylePath="~/VisualStyles" UseEmbeddedVisualStyles="false">
        <Pages>
            <iph:C1LaunchPage>
                <Items>
                    <iph:C1LaunchPadItem Text="Mail" />
                    <iph:C1LaunchPadItem Text="Maps" />
                </Items>
            </iph:C1LaunchPage>
        </Pages>
    </iph:C1LaunchPad>
</div>
<div id="inspectorTop" class="inspector"></div><div id="inspectorRight" class="inspector"></div><div id="inspectorBottom" class="inspector"></div><div id="inspectorLeft" class="inspector"></div>
</form>
</body>
</html>
