<%@ Page Language="C#" %>
<%@ Register Assembly="Infragistics.WebUI" Namespace="Infragistics.WebUI.Misc" TagPrefix="ig" %>
<%@ Register Assembly="Infragistics.WebUI.UltraWebNavigator" Namespace="Infragistics.WebUI.UltraWebNavigator" TagPrefix="ignav" %>
<%@ Register Assembly="Infragistics.WebUI.WebDataInput" Namespace="Infragistics.WebUI.WebDataInput" TagPrefix="igtxt" %>
<%@ Register Assembly="Infragistics.WebUI.UltraWebGrid" Namespace="Infragistics.WebUI.UltraWebGrid" TagPrefix="igtbl" %>
<script runat="server">
	void Panel1_ExpandedStateChanged( object sender, Infragistics.WebUI.Misc.WebPanel.ExpandedStateChangedEventArgs e )
	{
		PanelState.Text = e.Expanded ? "The server saw the panel expand." : "The server saw the panel collapse.";
	}
	void Tree1_NodeEvent( object sender, Infragistics.WebUI.UltraWebNavigator.WebTreeNodeEventArgs e )
	{
		TreeState.Text = "The server saw a change on the node " + e.Node.Text + ".";
	}

	void Menu_ItemClicked( object sender, Infragistics.WebUI.UltraWebNavigator.WebMenuItemEventArgs e )
	{
		MenuState.Text = "The server saw a click on the menu item " + e.Item.Text + ".";
	}
	void Menu_ItemChecked( object sender, Infragistics.WebUI.UltraWebNavigator.WebMenuItemCheckedEventArgs e )
	{
		MenuState.Text = "The server saw the menu item " + e.Item.Text + ( e.Item.Checked ? " checked." : " unchecked." );
	}
	void Menu2_Init( object sender, EventArgs e )
	{
		Infragistics.WebUI.UltraWebNavigator.Item colours = new Infragistics.WebUI.UltraWebNavigator.Item( "Colours", null );
		colours.Items.Add( new Infragistics.WebUI.UltraWebNavigator.Item( "Red", null ) );
		colours.Items.Add( new Infragistics.WebUI.UltraWebNavigator.Item( "Blue", null ) );
		Menu2.Items.Add( colours );
		Menu2.Items.Add( new Infragistics.WebUI.UltraWebNavigator.Item( "About", null ) { TargetUrl = "Default.aspx" } );
	}

	// The grid's data: customers and their orders, related by CustomerId.
	void Grid1_InitializeDataSource( object sender, Infragistics.WebUI.UltraWebGrid.CancelableEventArgs e )
	{
		System.Data.DataSet set = new System.Data.DataSet();
		System.Data.DataTable customers = set.Tables.Add( "Customers" );
		customers.Columns.Add( "Id", typeof( int ) );
		customers.Columns.Add( "Name", typeof( string ) );
		customers.Rows.Add( 1, "Ann" );
		customers.Rows.Add( 2, "Bob" );
		System.Data.DataTable orders = set.Tables.Add( "Orders" );
		orders.Columns.Add( "OrderId", typeof( int ) );
		orders.Columns.Add( "CustomerId", typeof( int ) );
		orders.Rows.Add( 10, 1 );
		orders.Rows.Add( 11, 2 );
		set.Relations.Add( "CustomerOrders", customers.Columns["Id"], orders.Columns["CustomerId"] );
		Grid1.DataSource = set;
	}
</script>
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
  <ig:WebPanel ID="Panel1" runat="server" Text="A panel: click to collapse or expand" Width="300px"
    OnExpandedStateChanged="Panel1_ExpandedStateChanged">
    <asp:TextBox ID="PanelText" runat="server" Text="Content inside the panel." />
  </ig:WebPanel>
  <p><asp:Label ID="PanelState" runat="server" /></p>
  <ignav:UltraWebTree ID="Tree1" runat="server" BrowserTarget="DownLevel" CheckBoxes="true"
    OnNodeClicked="Tree1_NodeEvent" OnNodeExpanded="Tree1_NodeEvent" OnNodeCollapsed="Tree1_NodeEvent" OnNodeChecked="Tree1_NodeEvent">
    <Nodes>
      <ignav:Node Text="Fruit" Expanded="true">
        <Nodes>
          <ignav:Node Text="Apple" />
          <ignav:Node Text="Pear" />
        </Nodes>
      </ignav:Node>
      <ignav:Node Text="Vegetables">
        <Nodes>
          <ignav:Node Text="Leek" />
        </Nodes>
      </ignav:Node>
    </Nodes>
  </ignav:UltraWebTree>
  <p><asp:Label ID="TreeState" runat="server" /></p>
  <igtbl:UltraWebGrid ID="Grid1" runat="server" OnInitializeDataSource="Grid1_InitializeDataSource">
    <DisplayLayout>
      <HeaderStyleDefault BackColor="LightSteelBlue" />
    </DisplayLayout>
  </igtbl:UltraWebGrid>
  <ignav:UltraWebMenu ID="Menu1" runat="server" BrowserTarget="UpLevel"
    OnMenuItemClicked="Menu_ItemClicked" OnMenuItemChecked="Menu_ItemChecked">
    <HoverItemStyle BackColor="Navy" ForeColor="White" />
    <IslandStyle BackColor="White" BorderStyle="Solid" BorderWidth="1px" BorderColor="Gray" />
    <Items>
      <ignav:Item Text="File">
        <Items>
          <ignav:Item Text="New" />
          <ignav:Item Text="Autosave" CheckBox="true" />
          <ignav:Item Separator="true" />
          <ignav:Item Text="Recent">
            <Items>
              <ignav:Item Text="Notes" />
            </Items>
          </ignav:Item>
        </Items>
      </ignav:Item>
      <ignav:Item Text="Help" TargetUrl="Default.aspx" />
    </Items>
  </ignav:UltraWebMenu>
  <ignav:UltraWebMenu ID="Menu2" runat="server" BrowserTarget="DownLevel" WebMenuTarget="VerticalMenu"
    OnInit="Menu2_Init" OnMenuItemClicked="Menu_ItemClicked" />
  <ignav:UltraWebMenu ID="Menu3" runat="server" BrowserTarget="UpLevel" WebMenuTarget="PopupMenu" OnMenuItemClicked="Menu_ItemClicked">
    <IslandStyle BackColor="White" BorderStyle="Solid" BorderWidth="1px" BorderColor="Gray" />
    <Items>
      <ignav:Item Text="Cut" />
      <ignav:Item Text="Copy" />
    </Items>
  </ignav:UltraWebMenu>
  <input type="button" value="Open the popup menu" onclick="igmenu_showMenu('Menu3', 200, 400)" />
  <p><asp:Label ID="MenuState" runat="server" /></p>
</form>
</body>
</html>
