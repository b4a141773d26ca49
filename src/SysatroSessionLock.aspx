<%@ Page Language="vb" AutoEventWireup="false" CodeFile="SysatroSessionLock.aspx.vb" Inherits="IP_SysatroSessionLock" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">

<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>Ellíder Session Lock</title>
     <meta name="viewport" content="width=device-width, initial-scale=1.0, maximum-scale=1.0, user-scalable=0">
    <link href="../CSS/EMRStyle.css" rel="stylesheet" type="text/css" />
    <link href="../CSS/EMRPatientRecord.css" rel="stylesheet" type="text/css" />   
    <link href="../jqueryui/css/cupertino/jquery-ui-1.10.0.custom.css" rel="stylesheet"
        type="text/css" />
        <link href="../CSS/jquery-DT-pagination.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        var killBtnId = '<%= KillBtn.ClientID %>';
        var getLockBtnId = '<%= GetLockBtn.ClientID %>';
        function selectchange() {
            document.getElementById(getLockBtnId).click();
        }
        // A row's Kill button: hands the row's hidden values to the page's fields and posts KillBtn
        document.onclick = function (e) {
            var row = e.target.parentNode;
            if (e.target.type != 'button' || e.target.value != 'Kill') return;
            var fields = { vscHidden: 'vscslnohidden', orasidHiddenRpt: 'orasidHidden', oraSerialHiddenRpt: 'oraSerialHidden',
                docodeHiddenRpt: 'docodeHidden', tscrnHiddenRpt: 'tscrnHidden', tscwebsessidHiddenRpt: 'tscwebsessionid' };
            for (var id in fields)
                document.getElementById(fields[id]).value = row.querySelector('#' + id).value;
            document.getElementById(killBtnId).click();
        };
    </script>
</head>
<body>
    <form id="form1" runat="server">
    <div id="outermostdivforcss" style="height: 1100px; width: 100%; margin-left: 0%;
        margin-top: 1%;">
        <div id="top-left-mainhead">
        </div>
        <div id="">
            <asp:ScriptManager ID="ScriptManager1" runat="server">
            </asp:ScriptManager>
             <asp:UpdatePanel ID="updpnl2" runat="server">
        <ContentTemplate>
     
            <b style="margin-left:-20%">Lock Sessions</b>  
           <select id="SessionSelect" runat="server" style="margin-left:1%" onchange="selectchange()">
               <option value="1">Discharge Bill Generation Lock</option>
               <option value="2">Dischrge Bill Edit Lock</option>
               <option value="3">Credit Note Generation Lock</option>
               <option value="4">Receipt Entry Lock</option>
               <option value="5">Cash Close Generation Lock</option>
           </select>
             <asp:Button ID="GetLockBtn" runat="server" CssClass="hide" OnClick="GetLockBtn_Click" />    
              <asp:Button ID="KillBtn" runat="server" CssClass="hide" OnClick="KillBtn_Click" />    
             <input type="hidden" runat="server" id="vscslnohidden" /> 
             <input type="hidden" runat="server" id="orasidHidden" /> 
             <input type="hidden" runat="server" id="oraSerialHidden" /> 
             <input type="hidden" runat="server" id="docodeHidden" /> 
             <input type="hidden" runat="server" id="tscrnHidden" />     
                  <input type="hidden" runat="server" id="tscwebsessionid" />      
             </ContentTemplate>    
                 <Triggers>   
                    <asp:AsyncPostBackTrigger ControlID="GetLockBtn" />  
                    <asp:AsyncPostBackTrigger ControlID="KillBtn" />                   
                </Triggers>        
                </asp:UpdatePanel>     
                <asp:UpdatePanel ID="UpdatePanel1" runat="server">
                <ContentTemplate>     
              <div class="spacerdiv"></div>       
             <asp:Repeater ID="SessionLockSearch" runat="server">
                    <HeaderTemplate>
                    
                    <table>
                            
                                <tr>
                                    <td>
                                                        
                                        
                                        
                                        
                                    </td>                                 
                                    <td>
                                        Operator Process Date
                                    </td>
                                    <td>
                                      Oracle SID                          
                                    </td>
                                    <td>
                                   Oracle Serial
                                    </td>
                                        <td>
                                        Oracle Machine ID
                                    </td>  
                                       <td>
                                        Oracle OSUser
                                    </td>
                                    <td>
                                        User Login ID
                                    </td>
                                        <td>
                                    Screen Number
                                    </td>           
                                    
                                    
                                       <td>
                                        Web Session ID
                                    </td>   
                                    
                                    
                               </tr>
                                   
                    </HeaderTemplate>
                    <ItemTemplate>

                    <body>
                            
                                <tr>
                                    <td>
                                                        
                                        <%# If(IsDBNull(Container.DataItem("OPS_PROCESSDT")), "", New GenFunction().GetDateString(Container.DataItem("OPS_PROCESSDT"), "dd/MM/yyyy"))%>                 
                                    </td>                                 
                                    <td>
                                        <%# Container.DataItem("OPN_ORASID")%>                                          
                                    </td>
                                    <td>
                                      <%# Container.DataItem("OPN_ORASERIAL")%>                                                                       
                                    </td>
                                    <td>
                                   <%# Container.DataItem("OPC_MACHINE")%>
                                    </td>
                                        <td>
                                        <%# Container.DataItem("OPC_OSUSER")%>
                                    </td>  
                                       <td>
                                        <%# Container.DataItem("USCALIAS")%>
                                    </td>
                                    <td>
                                        <%# Container.DataItem("DOCALIAS")%>                                       
                                    </td>
                                        <td>
                                     <%# Container.DataItem("DM_NO")%>                                
                                    </td>           
                                    
                                       <td>
                                        <%# Container.DataItem("PT_NO")%>
                                    </td>   
                                     <td>
                                        <input type="hidden" id="docodeHiddenRpt" value='<%# Container.DataItem("do_code")%>' /> 
                                       <input type="button" id="KillBtn" value="Kill" runat="server" style="width:50px; cursor:pointer" />
                                        <input type="hidden" id="oraSerialHiddenRpt" value='<%# Container.DataItem("OPN_ORASERIAL")%>' />  
                                        <input type="hidden" id="orasidHiddenRpt" value='<%# Container.DataItem("OPN_ORASID")%>' /> 
                                       <input type="hidden" value='<%# Container.DataItem("VSC_SLNOUNIQ")%>' id="vscHidden" />
                                         <input type="hidden" id="tscrnHiddenRpt" value='<%# Container.DataItem("TRC_SCREEN")%>' /> 
                                            <input type="hidden" id="tscwebsessidHiddenRpt" value='<%# Container.DataItem("TRC_WEBSESSIONID")%>' /> 
                                    </td>                        
                                
                                </tr>                     
                                
                                                                                            

                    </body>

                    </ItemTemplate>
                    <FooterTemplate>
                            </table>
                    </FooterTemplate>
                </asp:Repeater>           
                          
             </ContentTemplate>
                </asp:UpdatePanel>
           
           
             <div class="spacerdiv"></div>  <div class="spacerdiv"></div><div class="spacerdiv"></div>

          
            </div>      
                           
          
                
      
    </div>
    </form>
</body>
</html>
