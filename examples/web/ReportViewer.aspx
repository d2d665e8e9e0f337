<%@ Page Language="C#" %>
<%@ Register Assembly="C1.Web.UI.Controls.C1Report" Namespace="C1.Web.UI.Controls.C1Report" TagPrefix="c1" %>
<script runat="server">
	// ?report=<name> views another report of the sample file.
	protected void Page_Load(object sender, EventArgs e)
	{
		if (!string.IsNullOrEmpty(Request.QueryString["report"]))
			ReportViewer1.ReportName = Request.QueryString["report"];
	}
</script>
<!DOCTYPE html>
<html>
<head runat="server">
	<title>Report viewer</title>
</head>
<body>
	<form id="form1" runat="server">
		<c1:C1ReportViewer ID="ReportViewer1" runat="server" FileName="~/reports/Sample.txt"
			ReportName="Regional Sales" Height="720px" />
	</form>
</body>
</html>
