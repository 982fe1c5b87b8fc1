// The controls of frmTestParaMaster.aspx that the code-behind uses, declared as a web
// application project's designer file does.

public partial class MasterForms_frmTestParaMaster
{
    protected global::System.Web.UI.UpdatePanel upParaMaster;
    protected global::System.Web.UI.WebControls.DropDownList ddltestcategory;
    protected global::System.Web.UI.WebControls.DropDownList ddltesttype;
    protected global::System.Web.UI.WebControls.Label lblMsg;
    protected global::System.Web.UI.WebControls.GridView gdvParas;
    protected global::System.Web.UI.WebControls.Panel pnlNewPara;
    protected global::System.Web.UI.WebControls.DropDownList ddladdtestCategory;
    protected global::System.Web.UI.WebControls.DropDownList ddladdtesttype;
    protected global::System.Web.UI.WebControls.TextBox txtPara;
    protected global::System.Web.UI.WebControls.TextBox txtParaNomenclature;
    protected global::System.Web.UI.WebControls.TextBox txtDescription;
    protected global::System.Web.UI.WebControls.RadioButtonList rblAddUnit;
    protected global::System.Web.UI.WebControls.DropDownList ddladddatatype;
    protected global::System.Web.UI.WebControls.RadioButton rdbtnDefaultYes;
    protected global::System.Web.UI.WebControls.RadioButton rdbtnDefaultNo;
    protected global::System.Web.UI.WebControls.Button btnSavePara;
    protected global::System.Web.UI.WebControls.Button btnCancel;
    protected global::System.Web.UI.WebControls.Panel pnlUpdatePara;
    protected global::System.Web.UI.WebControls.DropDownList ddledittestcategory;
    protected global::System.Web.UI.WebControls.DropDownList ddledittesttype;
    protected global::System.Web.UI.WebControls.TextBox txtUpdatePara;
    protected global::System.Web.UI.WebControls.TextBox txtupdateParaNomenclature;
    protected global::System.Web.UI.WebControls.TextBox txtUpdateDesc;
    protected global::System.Web.UI.WebControls.RadioButtonList rblEditUnit;
    protected global::System.Web.UI.WebControls.DropDownList ddleditdatatype;
    protected global::System.Web.UI.WebControls.RadioButton rdbtneditDefaultYes;
    protected global::System.Web.UI.WebControls.RadioButton rdbtneditDefaultNo;
    protected global::System.Web.UI.WebControls.Button btnUpdatePara;
    protected global::System.Web.UI.WebControls.Button btnUpdateCancel;
    protected global::AjaxControlToolkit.ModalPopupExtender mdlPopupUpdatePara;
}
