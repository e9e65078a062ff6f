<%@ Page Language="C#" %>
<%@ Register Assembly="Infragistics.WebUI" Namespace="Infragistics.WebUI.Misc" TagPrefix="ig" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Controls example</title></head>
<body>
<form id="form1" runat="server">
  <ig:WebGroupBox ID="GroupBox1" runat="server" Text="A group box" ForeColor="#336699">
    <p>Content inside the group box.</p>
  </ig:WebGroupBox>
</form>
</body>
</html>
