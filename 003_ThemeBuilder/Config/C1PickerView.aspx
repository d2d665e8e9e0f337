<%@ Page Language="C#" %>
<%@ Register Assembly="C1.Web.iPhone.3" Namespace="C1.Web.iPhone.C1PickerView" TagPrefix="iph" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>C1PickerView</title>
    <script type="text/javascript" src="preview.js"></script>
</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<div id="preview">
    <iph:C1PickerView ID="C1PickerView1" runat="server" VisualStyle="IPhone" VisualStylePath="~/VisualStyles" UseEmbeddedVisualStyles="false">
        <Pickers>
            <iph:C1Picker Label="Fruit">
                <Items>
                    <iph:C1PickerItem Text="Apple" Value="a" />
                    <iph:C1PickerItem Text="Pear" Value="p" />
                </Items>
            </iph:C1Picker>
        </Pickers>
    </iph:C1PickerView>
</div>
<div id="inspectorTop" class="inspector"></div><div id="inspectorRight" class="inspector"></div><div id="inspectorBottom" class="inspector"></div><div id="inspectorLeft" class="inspector"></div>
</form>
</body>
</html>
