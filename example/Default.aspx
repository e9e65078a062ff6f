<%@ Page Language="C#" %>
<%@ Register Assembly="Infragistics.WebUI" Namespace="Infragistics.WebUI.Misc" TagPrefix="ig" %>
<%@ Register Assembly="Infragistics.WebUI.WebDataInput" Namespace="Infragistics.WebUI.WebDataInput" TagPrefix="igtxt" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Controls example</title></head>
<body>
<form id="form1" runat="server">
  <ig:WebGroupBox ID="GroupBox1" runat="server" Text="A group box" ForeColor="#336699">
    <p>Content inside the group box.</p>
  </ig:WebGroupBox>
  <igtxt:WebTextEdit ID="TextEdit1" runat="server" Text="10">
    <SpinButtons Display="OnRight" Delta="2" />
    <ButtonsAppearance CustomButtonDisplay="OnLeft" />
  </igtxt:WebTextEdit>
</form>
</body>
</html>
