<%@ Page Language="C#" %>
<%-- Stand-in for the program's sign-in page, which is not part of this project. It puts a numeric
     user id and a role into the session and opens the test parameter master: no users, no passwords. --%>
<script runat="server">
    protected void btnLogin_Click(object sender, EventArgs e)
    {
        int userId;
        if (!int.TryParse(txtUserId.Text.Trim(), out userId))
        {
            lblLoginMsg.Text = "Enter a numeric user id.";
            return;
        }
        Session["UserId"] = userId;
        Session["UserRole"] = txtUserRole.Text.Trim();
        Response.Redirect("frmTestParaMaster.aspx");
    }
</script>
<!DOCTYPE html>
<html>
<head><title>Sign in</title></head>
<body>
    <form id="form1" runat="server">
        <h2>Sign in</h2>
        User id <asp:TextBox ID="txtUserId" runat="server" /><br />
        Role <asp:TextBox ID="txtUserRole" runat="server" Text="Admin" /><br />
        <asp:Button ID="btnLogin" runat="server" Text="Sign in" OnClick="btnLogin_Click" />
        <asp:Label ID="lblLoginMsg" runat="server" />
    </form>
</body>
</html>
