<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="frmTestParaMaster.aspx.cs" Inherits="MasterForms_frmTestParaMaster" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajaxToolkit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Test Parameter Master</title>
    <style type="text/css">
        .popup { display: none; position: fixed; top: 10%; left: 25%; padding: 12px; background: #fff; border: 1px solid #333; box-shadow: 0 0 0 2000px rgba(0, 0, 0, 0.4); }
    </style>
    <script type="text/javascript">
        function rowBoxes(hdr) {
            return Array.prototype.filter.call(hdr.closest('table').querySelectorAll('input[type=checkbox]'),
                function (c) { return c !== hdr; });
        }
        // Keeps the header box checked exactly when every row box is checked.
        function ChildClick(chk, headerId) {
            var hdr = document.getElementById(headerId);
            hdr.checked = rowBoxes(hdr).every(function (c) { return c.checked; });
        }
        // Checks or clears every row box with the header box. The click may come from its span.
        function HeaderClick(el) {
            var hdr = el.tagName == 'INPUT' ? el : el.getElementsByTagName('input')[0];
            rowBoxes(hdr).forEach(function (c) { c.checked = hdr.checked; });
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <h2>Test Parameter Master</h2>
        <asp:UpdatePanel ID="upParaMaster" runat="server" UpdateMode="Conditional" ChildrenAsTriggers="false">
            <Triggers>
                <asp:AsyncPostBackTrigger ControlID="ddltestcategory" />
                <asp:AsyncPostBackTrigger ControlID="ddltesttype" />
                <asp:AsyncPostBackTrigger ControlID="gdvParas" />
                <asp:AsyncPostBackTrigger ControlID="btnDeletePara" />
                <asp:AsyncPostBackTrigger ControlID="btnSavePara" />
                <asp:AsyncPostBackTrigger ControlID="btnUpdatePara" />
            </Triggers>
            <ContentTemplate>
                Category <asp:DropDownList ID="ddltestcategory" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddltestcategory_SelectedIndexChanged" />
                Test Type <asp:DropDownList ID="ddltesttype" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddltesttype_SelectedIndexChanged" />
                <asp:Button ID="btnAddPara" runat="server" Text="Add" OnClick="btnAddPara_Click" />
                <asp:Button ID="btnDeletePara" runat="server" Text="Delete" OnClick="btnDeletePara_Click" />
                <br />
                <asp:Label ID="lblMsg" runat="server" Text="No records found." Visible="false" />
                <asp:GridView ID="gdvParas" runat="server" AutoGenerateColumns="false" DataKeyNames="ParaID"
                    AllowPaging="true" PageSize="10" AllowSorting="true"
                    OnPageIndexChanging="gdvParas_PageIndexChanging" OnSorting="gdvParas_Sorting"
                    OnRowCommand="gdvParas_RowCommand" OnRowCreated="gdvParas_RowCreated">
                    <Columns>
                        <asp:TemplateField HeaderText="No.">
                            <ItemTemplate><%# Container.DataItemIndex + 1 %></ItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField>
                            <HeaderTemplate><asp:CheckBox ID="ChkAll" runat="server" onclick="HeaderClick(this);" /></HeaderTemplate>
                            <ItemTemplate><asp:CheckBox ID="Chk" runat="server" /></ItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="Parameter" SortExpression="ParaNm">
                            <ItemTemplate>
                                <asp:LinkButton ID="lnkbtnParaName" runat="server" CommandName="View"
                                    CommandArgument='<%# Eval("ParaID") %>' Text='<%# Eval("ParaNm") %>' />
                            </ItemTemplate>
                        </asp:TemplateField>
                        <asp:BoundField DataField="ParaNomenclature" HeaderText="Nomenclature" />
                        <asp:BoundField DataField="TestTypeNm" HeaderText="Test Type" SortExpression="TestTypeNm" />
                        <asp:BoundField DataField="TestCatNm" HeaderText="Category" SortExpression="TestCatNm" />
                        <asp:BoundField DataField="UnitNm" HeaderText="Unit" />
                        <asp:BoundField DataField="DataTypeNm" HeaderText="Data Type" />
                    </Columns>
                </asp:GridView>

                <asp:Panel ID="pnlNewPara" runat="server" CssClass="popup">
                    <h3>New Parameter</h3>
                    <asp:UpdatePanel ID="upNewPara" runat="server" UpdateMode="Conditional">
                        <ContentTemplate>
                            Category <asp:DropDownList ID="ddladdtestCategory" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddladdtestCategory_SelectedIndexChanged" /><br />
                            Test Type <asp:DropDownList ID="ddladdtesttype" runat="server" />
                        </ContentTemplate>
                    </asp:UpdatePanel>
                    Name <asp:TextBox ID="txtPara" runat="server" /><br />
                    Nomenclature <asp:TextBox ID="txtParaNomenclature" runat="server" /><br />
                    Description <asp:TextBox ID="txtDescription" runat="server" /><br />
                    Unit <asp:RadioButtonList ID="rblAddUnit" runat="server" RepeatDirection="Horizontal" />
                    Data Type <asp:DropDownList ID="ddladddatatype" runat="server" /><br />
                    Default <asp:RadioButton ID="rdbtnDefaultYes" runat="server" GroupName="AddDefault" Text="Yes" />
                    <asp:RadioButton ID="rdbtnDefaultNo" runat="server" GroupName="AddDefault" Text="No" Checked="true" /><br />
                    <asp:Button ID="btnSavePara" runat="server" Text="Save" OnClick="btnSavePara_Click" />
                    <asp:Button ID="btnCancel" runat="server" Text="Cancel" />
                </asp:Panel>
                <ajaxToolkit:ModalPopupExtender ID="mdlPopupNewPara" runat="server" TargetControlID="btnAddPara"
                    PopupControlID="pnlNewPara" CancelControlID="btnCancel" />

                <asp:Panel ID="pnlUpdatePara" runat="server" CssClass="popup">
                    <h3>Edit Parameter</h3>
                    <asp:UpdatePanel ID="upUpdatePara" runat="server" UpdateMode="Conditional">
                        <ContentTemplate>
                            Category <asp:DropDownList ID="ddledittestcategory" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddledittestcategory_SelectedIndexChanged" /><br />
                            Test Type <asp:DropDownList ID="ddledittesttype" runat="server" />
                        </ContentTemplate>
                    </asp:UpdatePanel>
                    Name <asp:TextBox ID="txtUpdatePara" runat="server" /><br />
                    Nomenclature <asp:TextBox ID="txtupdateParaNomenclature" runat="server" /><br />
                    Description <asp:TextBox ID="txtUpdateDesc" runat="server" /><br />
                    Unit <asp:RadioButtonList ID="rblEditUnit" runat="server" RepeatDirection="Horizontal" />
                    Data Type <asp:DropDownList ID="ddleditdatatype" runat="server" /><br />
                    Default <asp:RadioButton ID="rdbtneditDefaultYes" runat="server" GroupName="EditDefault" Text="Yes" />
                    <asp:RadioButton ID="rdbtneditDefaultNo" runat="server" GroupName="EditDefault" Text="No" Checked="true" /><br />
                    <asp:Button ID="btnUpdatePara" runat="server" Text="Update" OnClick="btnUpdatePara_Click" />
                    <asp:Button ID="btnUpdateCancel" runat="server" Text="Cancel" />
                </asp:Panel>
                <ajaxToolkit:ModalPopupExtender ID="mdlPopupUpdatePara" runat="server"
                    PopupControlID="pnlUpdatePara" CancelControlID="btnUpdateCancel" />
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
