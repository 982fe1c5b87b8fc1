/*
 * Manages the master list of test parameters: a grid filtered by test category and type, an add
 * panel, an edit popup, and bulk delete through row checkboxes. Every database call goes through
 * the shared dbobj.dbManager in the same order: Open, CreateParameters with a fixed count,
 * AddParameters at indices from 0, execute a stored procedure, then in most places Dispose.
 * sp_tbTestParaMaster is called with @flag 1 in fnSavepara, 2 in BindParaList, 3 in
 * GetParaDetails, 4 in the delete handler and 5 in fnUpdatepara. View state carries three values
 * between postbacks: the sort column, the alternating sort direction, and the id of the parameter
 * open in the edit popup. A successful write records an audit entry and rebinds the grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;
using AjaxControlToolkit;
using DataAccessLayer;

public partial class MasterForms_frmTestParaMaster : System.Web.UI.Page
{
    private string strTableName = "";
    /// <summary>
    /// The methods below all share this object's dbManager, opening it, sizing its parameter set
    /// with CreateParameters, filling indices from 0, executing, and in most cases disposing it
    /// before the next method uses it.
    /// </summary>
    AccessDB dbobj = new AccessDB();

    /// <summary>
    /// Sends users who lack a session, a user id or a role to the login page. On the first request
    /// it seeds the sort state, loads the grid and fills the dropdowns and unit lists.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // A Session.Count of 0 covers a new or expired session before the individual keys are
        // checked.
        if ((Session.Count == 0) || (Session["UserId"] == null) || (Session["UserRole"] == null))
        {
            // Response.Redirect with only a URL ends the response, so the rest of Page_Load does
            // not run for a request without a session.
            Response.Redirect("~/frmLogin.aspx");

        }
        if (!Page.IsPostBack)
        {
            // The sortOrder getter calls ToString on this entry, so it has to exist before any
            // handler reads sortOrder. Starting from an empty string makes the first read return
            // "desc".
            ViewState["sortOrder"] = "";
            // The grid is bound before the category and type lists are filled, so both filter
            // dropdowns are still empty here, their SelectedIndex is -1, and no row filter is
            // applied.
            BindParaList("", "");
            ViewState["ParaID"] = "";
            FillTestCategory();
            FillTestType();
            BindAddUnit();
            // BindAdddatatype catches no exceptions either, so a failure in the data type query
            // ends Page_Load after the grid and the other lists are already filled.
            BindAdddatatype();
        }
    }


    protected void btnAddPara_Click(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// Deletes each checked grid row one at a time with flag 4 and records an audit entry for each
    /// success. It collects the names of rows the procedure refused, then shows one summary alert
    /// and rebinds the grid.
    /// </summary>
    protected void btnDeletePara_Click(object sender, EventArgs e)
    {
        // ParaId holds the key of the current row and is reused on each pass through the loop.
        CheckBox chk; int ParaId = 0;
        string strCanNOt_Delete = "";
        string strMessage = string.Empty;
        string strQuery_Status = string.Empty;


        // GridView.Rows holds only the rows of the page being shown, so checked rows on other grid
        // pages are not visited.
        foreach (GridViewRow Row in gdvParas.Rows)
        {

            // The cast and the Checked read are outside the try, so a data row without a Chk
            // checkbox throws out of the handler.
            chk = (CheckBox)Row.FindControl("Chk");
            if (chk.Checked)
            {
                // DataKeys is indexed by RowIndex, which is the row's position within the page
                // being shown.
                ParaId = Convert.ToInt32(gdvParas.DataKeys[Row.RowIndex].Value.ToString());


                // The try wraps a single row, so a failure on one row does not stop the loop from
                // trying the other checked rows.
                try
                {

                    // For flag 4 only @flag and @ParaID carry row data; the other inputs are
                    // constants, so the list keeps the same twelve entries as the other
                    // sp_tbTestParaMaster calls.
                    dbobj.dbManager.Open();
                    dbobj.dbManager.CreateParameters(12);
                    dbobj.dbManager.AddParameters(0, "@flag", 4, ParameterDirection.Input);
                    dbobj.dbManager.AddParameters(1, "@ParaID", ParaId, ParameterDirection.Input);
                    dbobj.dbManager.AddParameters(2, "@ParaNm", "", ParameterDirection.Input);
                    dbobj.dbManager.AddParameters(3, "@ParaNomenclature", "", ParameterDirection.Input);
                    dbobj.dbManager.AddParameters(4, "@ParaDescription", "", ParameterDirection.Input);
                    dbobj.dbManager.AddParameters(5, "@TestTypeID", "0", ParameterDirection.Input);
                    dbobj.dbManager.AddParameters(6, "@Unit", "", ParameterDirection.Input);
                    dbobj.dbManager.AddParameters(7, "@ParaDataType", "", ParameterDirection.Input);
                    dbobj.dbManager.AddParameters(8, "@SetAsDefault", "0", ParameterDirection.Input);
                    // The output parameters are read back by index after execution: 9 is the
                    // result code, 10 the id and 11 the table name. Moving an entry would shift
                    // these reads.
                    dbobj.dbManager.AddParameters(9, "@ResultId", "inoutparam", ParameterDirection.Output, 150);
                    dbobj.dbManager.AddParameters(10, "@OutParaID", "inoutparam", ParameterDirection.Output, 150);
                    dbobj.dbManager.AddParameters(11, "@OutParaTable", "inoutparam", ParameterDirection.Output, 150);
                    dbobj.dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "sp_tbTestParaMaster");

                    // For this flag a result code of "0" counts as deleted, while save and update
                    // treat "1" as success.
                    if (dbobj.dbManager.Parameters[9].Value.ToString().Trim() == "0")
                    {

                        // When @OutParaID comes back empty, newParaID keeps its earlier value: 0
                        // for the first deletion of the request, otherwise the id from an earlier
                        // row.
                        if (dbobj.dbManager.Parameters[10].Value.ToString().Trim() != "")
                        {

                            newParaID = Convert.ToInt32(dbobj.dbManager.Parameters[10].Value.ToString().Trim());
                        }

                        if (dbobj.dbManager.Parameters[11].Value.ToString().Trim() != "")
                        {

                            strTableName = dbobj.dbManager.Parameters[11].Value.ToString().Trim();
                        }
                        clsFunction objFunction = new clsFunction();
                        // This is a 24-hour clock. For example, 14:05 is written as "14:05".
                        string CurrentDate = DateTime.Now.ToString("MM/dd/yy HH:mm");
                        // The audit call takes the session user id, the timestamp string, the enum
                        // values cast to int, the id and table name from the output parameters,
                        // and the fixed text "Received".
                        objFunction.Insert_AuditData(Convert.ToInt32(Session["UserId"]),
                        CurrentDate,
                        Convert.ToInt32(clsFunction.eActionCategory.ParameterDeleted), newParaID, strTableName, Convert.ToInt32(clsFunction.eActionComment.ParameterDeleted),
                        "Received");
                    }

                    else
                    {
                        // The first refused name starts the list, so there is no leading comma.
                        if (strCanNOt_Delete == "")
                        {
                            // The name is the text of the row's lnkbtnParaName link. A row without
                            // that link throws here, and the catch shows the in-use alert.
                            strCanNOt_Delete = ((LinkButton)Row.FindControl("lnkbtnParaName")).Text;
                        }
                        else
                        {
                            // Names are joined by a comma with no space, so refusals for "A" and
                            // then "B" give "A,B".
                            strCanNOt_Delete = strCanNOt_Delete + ',' + ((LinkButton)Row.FindControl("lnkbtnParaName")).Text;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception for a row, including a database error, shows this alert, and
                    // that row's name is not added to strCanNOt_Delete.
                    strMessage = "Can not delete this Para. Because it is in use.";
                    strQuery_Status = "<script language=\"javascript\">alert('" + strMessage + "'); </script>";
                    ScriptManager.RegisterStartupScript(Page, typeof(Page), "UserMessage", strQuery_Status, false);
                }
            }

        }
        // An empty list gives the success text, and this includes the case where no row was
        // checked at all.
        if (strCanNOt_Delete == "")
        {
            strMessage = "Record Deleted Successfully. ";
        }
        else
        {
            strMessage = "Cannot Delete " + strCanNOt_Delete + " Because It is in used";
        }

        // JavaScriptStringEncode escapes quotes in the joined names, so a name cannot end the
        // single-quoted alert string early.
        strQuery_Status = "<script language=\"javascript\">alert('" + HttpUtility.JavaScriptStringEncode(strMessage) + "'); </script>";
        ScriptManager.RegisterStartupScript(Page, typeof(Page), "UserMessage", strQuery_Status, false);
        // Reading sortOrder flips the stored direction even though the empty sort expression
        // applies no sort here. This changes which direction the next column click gets.
        BindParaList("", sortOrder);
    }

    protected void btnSavePara_Click(object sender, EventArgs e)
    {
        fnSavepara();
    }

    //Update Para
    protected void btnUpdatePara_Click(object sender, EventArgs e)
    {
        fnUpdatepara();
    }

    /// <summary>
    /// Loads one parameter with flag 3 into the edit popup's controls, reading only the first row
    /// of the first table. An empty result leaves the controls as they were. Any exception is
    /// swallowed, so the caller still opens the popup.
    /// </summary>
    private void GetParaDetails(int ParaId)
    {
        try
        {
            dbobj.dbManager.Open();
            // The twelve-entry list matches the other sp_tbTestParaMaster calls, here with @flag 3
            // and the requested @ParaID.
            dbobj.dbManager.CreateParameters(12);
            dbobj.dbManager.AddParameters(0, "@flag", 3, ParameterDirection.Input);
            dbobj.dbManager.AddParameters(1, "@ParaID", ParaId, ParameterDirection.Input);
            dbobj.dbManager.AddParameters(2, "@ParaNm", "temp", ParameterDirection.Input);
            dbobj.dbManager.AddParameters(3, "@ParaNomenclature", "temp", ParameterDirection.Input);
            dbobj.dbManager.AddParameters(4, "@ParaDescription", "temp", ParameterDirection.Input);
            dbobj.dbManager.AddParameters(5, "@TestTypeID", "0", ParameterDirection.Input);
            dbobj.dbManager.AddParameters(6, "@Unit", "", ParameterDirection.Input);
            dbobj.dbManager.AddParameters(7, "@ParaDataType", "", ParameterDirection.Input);
            dbobj.dbManager.AddParameters(8, "@SetAsDefault", "0", ParameterDirection.Input);
            dbobj.dbManager.AddParameters(9, "@ResultId", "inoutparam", ParameterDirection.Output, 150);
            dbobj.dbManager.AddParameters(10, "@OutParaID", "inoutparam", ParameterDirection.Output, 150);
            dbobj.dbManager.AddParameters(11, "@OutParaTable", "inoutparam", ParameterDirection.Output, 150);
            // ExecuteDataSet returns a filled DataSet, so the rows below are read from memory even
            // after the category handler opens and disposes the shared manager.
            DataSet ds = dbobj.dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_tbTestParaMaster");


            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Under Mono, setting SelectedValue to a value the dropdown does not contain
                    // does not throw: the dropdown keeps its earlier selection.
                    ddledittestcategory.SelectedValue = Convert.ToString(ds.Tables[0].Rows[0]["TestCatID"]);
                    // An earlier category change may have narrowed the type list to another
                    // category, so it is refilled with this category's types first.
                    ddledittestcategory_SelectedIndexChanged(ddledittestcategory, EventArgs.Empty);
                    // This has to follow the category refill, because that refill clears
                    // ddledittesttype and would drop a type selected before it.
                    ddledittesttype.SelectedValue = Convert.ToString(ds.Tables[0].Rows[0]["TestTypeID"]).Trim();
                    txtUpdatePara.Text = Convert.ToString(ds.Tables[0].Rows[0]["ParaNm"]).Trim();
                    txtUpdateDesc.Text = Convert.ToString(ds.Tables[0].Rows[0]["ParaDescription"]).Trim();
                    txtupdateParaNomenclature.Text = Convert.ToString(ds.Tables[0].Rows[0]["ParaNomenclature"]).Trim();
                    // The save and update paths write unit 0 when no unit button is chosen, so "0"
                    // clears the selection and any other value is selected directly.
                    if (Convert.ToString(ds.Tables[0].Rows[0]["Unit"]) != "0")
                    {
                        rblEditUnit.SelectedValue = Convert.ToString(ds.Tables[0].Rows[0]["Unit"]);
                    }
                    else
                    {
                        rblEditUnit.ClearSelection();
                    }

                    // An empty data type leaves ddleditdatatype on whatever it showed before,
                    // which may come from a parameter viewed earlier.
                    if (Convert.ToString(ds.Tables[0].Rows[0]["ParaDataType"]) != "")
                    {
                        ddleditdatatype.SelectedValue = Convert.ToString(ds.Tables[0].Rows[0]["ParaDataType"]);
                    }



                    // Convert.ToString turns a bit column into "True" or "False" and DBNull into
                    // "". A null therefore leaves both radio buttons as they were, and so does any
                    // text other than the two matched below.
                    if (Convert.ToString(ds.Tables[0].Rows[0]["SetAsDefault"]) != "")
                    {
                        if (Convert.ToString(ds.Tables[0].Rows[0]["SetAsDefault"]) == "False")
                        {

                            rdbtneditDefaultNo.Checked = true;
                            rdbtneditDefaultYes.Checked = false;

                        }
                        else if (Convert.ToString(ds.Tables[0].Rows[0]["SetAsDefault"]) == "True")
                        {
                            rdbtneditDefaultYes.Checked = true;
                            rdbtneditDefaultNo.Checked = false;
                        }

                    }
                }
            }
        }
        catch (Exception ex)
        { }
        finally
        {
            // Dispose runs on every path, after the category handler's own Open and Dispose.
            dbobj.dbManager.Dispose();
        }
    }



    /// <summary>
    /// Reloads the grid. It fetches every parameter with flag 2, filters and sorts the rows in a
    /// DataView using the dropdowns and the given sort, and binds the result; when nothing remains,
    /// lblMsg is shown instead. Every call clears the stored ParaID.
    /// </summary>
    private void BindParaList(string sortExp, string sortDir)
    {
        try
        {
            // Unbinding first means a failed or empty load leaves the grid empty instead of
            // showing the old rows.
            gdvParas.DataSource = null;
            gdvParas.DataBind();
            // The sort of this bind is kept for the next page change.
            ViewState["sortExp"] = sortExp;
            dbobj.dbManager.Open();
            dbobj.dbManager.CreateParameters(12);
            // Flag 2 with ParaID 0 returns the list, and the category and type filtering is done
            // below in the DataView.
            dbobj.dbManager.AddParameters(0, "@flag", 2, ParameterDirection.Input);
            dbobj.dbManager.AddParameters(1, "@ParaID", 0, ParameterDirection.Input);
            dbobj.dbManager.AddParameters(2, "@ParaNm", "temp", ParameterDirection.Input);
            dbobj.dbManager.AddParameters(3, "@ParaNomenclature", "temp", ParameterDirection.Input);
            dbobj.dbManager.AddParameters(4, "@ParaDescription", "temp", ParameterDirection.Input);
            dbobj.dbManager.AddParameters(5, "@TestTypeID", "0", ParameterDirection.Input);
            dbobj.dbManager.AddParameters(6, "@Unit", "", ParameterDirection.Input);
            dbobj.dbManager.AddParameters(7, "@ParaDataType", "", ParameterDirection.Input);
            dbobj.dbManager.AddParameters(8, "@SetAsDefault", "0", ParameterDirection.Input);
            dbobj.dbManager.AddParameters(9, "@ResultId", "inoutparam", ParameterDirection.Output, 150);
            dbobj.dbManager.AddParameters(10, "@OutParaID", "inoutparam", ParameterDirection.Output, 150);
            dbobj.dbManager.AddParameters(11, "@OutParaTable", "inoutparam", ParameterDirection.Output, 150);
            DataSet ds = dbobj.dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_tbTestParaMaster");

            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    String strFilter = "";

                    DataView dv = ds.Tables[0].DefaultView;
                    // Index 0 is the "Select" item, so only a real choice adds a filter.
                    if (ddltestcategory.SelectedIndex > 0)
                    {
                        strFilter = "TestCatID=" + ddltestcategory.SelectedValue;
                    }
                    if (ddltesttype.SelectedIndex > 0)
                    {
                        // A chosen type replaces the category filter instead of being joined to
                        // it, so category 2 with type 7 gives the filter "TestTypeID=7".
                        strFilter = "TestTypeID=" + ddltesttype.SelectedValue;
                    }
                    // With no filter, RowFilter stays unset and every row is shown.
                    if (strFilter != "")
                    {
                        dv.RowFilter = strFilter;
                    }

                    if (sortExp != string.Empty)
                    {
                        // sortExp is the grid column's SortExpression and sortDir is "asc" or
                        // "desc", which gives for example "ParaNm desc".
                        dv.Sort = string.Format("{0} {1}", sortExp, sortDir);
                    }
                    // ToTable copies only the rows that pass the filter, in sorted order, so the
                    // count below is the filtered count and the grid binds to the sorted copy.
                    dv = dv.ToTable().DefaultView;
                    if (dv.Table.Rows.Count > 0)
                    {
                        gdvParas.DataSource = dv;
                        gdvParas.DataBind();
                        // upParaMaster.Update is called only when rows are bound; the empty-result
                        // paths only toggle lblMsg.
                        upParaMaster.Update();
                        lblMsg.Visible = false;
                    }
                    else
                    {
                        lblMsg.Visible = true;
                    }
                }
                else
                {
                    lblMsg.Visible = true;
                }
            }
            else
            { lblMsg.Visible = true;
            }
        }
        catch (Exception ex)
        {
            // Any failure, including a sort expression or filter the DataView rejects, shows this
            // alert and leaves the grid unbound.
            ScriptManager.RegisterStartupScript(Page, typeof(Page), "ListMessage", "<script language=\"javascript\">alert('The parameter list could not be loaded.'); </script>", false);
        }
        finally
        {
            // Every bind clears the stored id. A sort, page change or filter change between View
            // and Update therefore leaves fnUpdatepara with an empty id.
            ViewState["ParaID"] = "";
            dbobj.dbManager.Dispose();
        }
    }

    /// <summary>
    /// Each read of the getter toggles the stored direction before returning it: "" or "asc"
    /// becomes "desc", and "desc" becomes "asc". Two reads in a row return two different values.
    /// </summary>
    public string sortOrder
    {

        get
        {
            // ToString throws if the view-state entry is missing; Page_Load seeds it on the first
            // request.
            if (ViewState["sortOrder"].ToString() == "desc")
            {
                ViewState["sortOrder"] = "asc";
            }
            else
            {
                ViewState["sortOrder"] = "desc";
            }
            return ViewState["sortOrder"].ToString();
        }
        set { ViewState["sortOrder"] = value; }
    }

    /// <summary>
    /// The View command carries the parameter id as its argument. The id is kept in view state for
    /// fnUpdatepara, loaded into the edit controls, and then the modal popup is shown.
    /// </summary>
    protected void gdvParas_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName.Trim() == "View")
        {
            // CommandArgument has to be the numeric id: Convert.ToInt32 throws on anything else,
            // and nothing here catches it.
            int ParaId = Convert.ToInt32(e.CommandArgument);
            ViewState["ParaID"] = Convert.ToString(ParaId);
            GetParaDetails(ParaId);
            mdlPopupUpdatePara.Show();
        }
    }

    protected void gdvParas_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // PageIndex is set before the rebind, so the bind renders the new page.
        gdvParas.PageIndex = e.NewPageIndex;
        // The page keeps the sort of the last bind. The stored direction is read without the
        // sortOrder getter, so a page change does not flip it.
        BindParaList(Convert.ToString(ViewState["sortExp"]), ViewState["sortOrder"].ToString());
    }

    /// <summary>
    /// Each header click flips the direction whatever the column, so clicking ParaNm and then a
    /// different column sorts desc and then asc.
    /// </summary>
    protected void gdvParas_Sorting(object sender, GridViewSortEventArgs e)
    {
        BindParaList(e.SortExpression, sortOrder);
    }

    /// <summary>
    /// For plain and alternate data rows, points the row checkbox's client onclick at ChildClick
    /// with the header ChkAll checkbox. Rows whose state includes Edit or Selected fail the
    /// equality test and are skipped.
    /// </summary>
    protected void gdvParas_RowCreated(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {

            if (e.Row.RowState == DataControlRowState.Normal || e.Row.RowState == DataControlRowState.Alternate)
            {
                // The row checkbox is looked up in the second cell of the row.
                CheckBox chkRow = (e.Row.Cells[1].FindControl("Chk") as CheckBox);
                CheckBox chkHdr = (gdvParas.HeaderRow.FindControl("ChkAll") as CheckBox);

                // ClientID is passed so the script gets the rendered id of the header checkbox,
                // not its server id.
                chkRow.Attributes["onclick"] = string.Format("javascript:ChildClick(this,'{0}');", chkHdr.ClientID);
            }
        }
    }

    /// <summary>
    /// Rebinds with the chosen type; BindParaList reads the filter from the dropdown itself.
    /// </summary>
    protected void ddltesttype_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindParaList("", sortOrder);
    }

    /// <summary>
    /// With a real category, reloads the type filter list for it with sp_tbTestTypeMaster flag 6
    /// and leaves the grid unchanged until the next bind. Choosing "Select" resets the type list
    /// and rebinds the grid with no filter.
    /// </summary>
    protected void ddltestcategory_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (ddltestcategory.SelectedIndex > 0)
        {
            ddltesttype.Items.Clear();
            // This handler has no try/catch, so a database error here propagates out of the
            // postback.
            dbobj.dbManager.Open();
            // sp_tbTestTypeMaster takes ten parameters here: the category id at index 2, constants
            // for the other inputs, and the three outputs.
            dbobj.dbManager.CreateParameters(10);
            dbobj.dbManager.AddParameters(0, "@flag", 6, ParameterDirection.Input);
            dbobj.dbManager.AddParameters(1, "@TestTypeId", 0, ParameterDirection.Input);
            dbobj.dbManager.AddParameters(2, "@TestCatID", Convert.ToInt32(ddltestcategory.SelectedValue), ParameterDirection.Input);
            dbobj.dbManager.AddParameters(3, "@TestTypeNm", "temp", ParameterDirection.Input);
            dbobj.dbManager.AddParameters(4, "@TestTypeDescription", 0, ParameterDirection.Input);
            dbobj.dbManager.AddParameters(5, "@Observation", 0, ParameterDirection.Input);
            dbobj.dbManager.AddParameters(6, "@Remark", 0, ParameterDirection.Input);
            dbobj.dbManager.AddParameters(7, "@ResultId", "inoutparam", ParameterDirection.Output, 150);
            dbobj.dbManager.AddParameters(8, "@OutParaID", "inoutparam", ParameterDirection.Output, 150);
            dbobj.dbManager.AddParameters(9, "@OutParaTable", "inoutparam", ParameterDirection.Output, 150);
            DataSet ds = dbobj.dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_tbTestTypeMaster");
            // The manager is disposed right after the query, before the result is used.
            dbobj.dbManager.Dispose();


            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // The bind fills the cleared list, and then "Select" is added at index 0.
                    ddltesttype.DataSource = ds.Tables[0];
                    ddltesttype.DataTextField = "TestTypeNm";
                    ddltesttype.DataValueField = "TestTypeId";
                    ddltesttype.DataBind();
                    ddltesttype.Items.Insert(0, "Select");
                }
                else
                {
                    // When the category has no types, only "Select" is left in the list.
                    ddltesttype.Items.Insert(0, "Select");
                }
            }
            else
            {
                ddltesttype.Items.Insert(0, "Select");
            }
        }
        else
        {
            // Clearing the list and inserting "Select" leaves SelectedIndex at 0, so the rebind
            // below applies no type filter either.
            ddltesttype.Items.Clear();
            ddltesttype.Items.Insert(0, "Select");
            BindParaList("", sortOrder);
        }


    }
    /// <summary>
    /// Does the same refill as the filter category handler, but for the edit popup's type list. It
    /// compares the value to "Select" instead of checking the index and never touches the grid.
    /// GetParaDetails also calls it directly.
    /// </summary>
    protected void ddledittestcategory_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The "Select" item is inserted as text only, so its value is also "Select"; any other
        // value is a numeric category id.
        if (ddledittestcategory.SelectedValue != "Select")
        {
            ddledittesttype.Items.Clear();

            dbobj.dbManager.Open();
            dbobj.dbManager.CreateParameters(10);
            dbobj.dbManager.AddParameters(0, "@flag", 6, ParameterDirection.Input);
            dbobj.dbManager.AddParameters(1, "@TestTypeId", 0, ParameterDirection.Input);
            dbobj.dbManager.AddParameters(2, "@TestCatID", Convert.ToInt32(ddledittestcategory.SelectedValue), ParameterDirection.Input);
            dbobj.dbManager.AddParameters(3, "@TestTypeNm", "temp", ParameterDirection.Input);
            dbobj.dbManager.AddParameters(4, "@TestTypeDescription", 0, ParameterDirection.Input);
            dbobj.dbManager.AddParameters(5, "@Observation", 0, ParameterDirection.Input);
            dbobj.dbManager.AddParameters(6, "@Remark", 0, ParameterDirection.Input);
            dbobj.dbManager.AddParameters(7, "@ResultId", "inoutparam", ParameterDirection.Output, 150);
            dbobj.dbManager.AddParameters(8, "@OutParaID", "inoutparam", ParameterDirection.Output, 150);
            dbobj.dbManager.AddParameters(9, "@OutParaTable", "inoutparam", ParameterDirection.Output, 150);
            DataSet ds = dbobj.dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_tbTestTypeMaster");
            dbobj.dbManager.Dispose();

            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddledittesttype.DataSource = ds.Tables[0];
                    ddledittesttype.DataTextField = "TestTypeNm";
                    ddledittesttype.DataValueField = "TestTypeId";
                    ddledittesttype.DataBind();
                    ddledittesttype.Items.Insert(0, "Select");
                }
                else
                {
                    ddledittesttype.Items.Insert(0, "Select");
                }
            }
            else
            {
                ddledittesttype.Items.Insert(0, "Select");
            }
        }
        else
        {

            ddledittesttype.Items.Clear();
            ddledittesttype.Items.Insert(0, "Select");
        }
    }
    /// <summary>
    /// Refills the add panel's type list for the chosen category in the same way as the edit
    /// handler.
    /// </summary>
    protected void ddladdtestCategory_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (ddladdtestCategory.SelectedValue != "Select")
        {
            ddladdtesttype.Items.Clear();

            dbobj.dbManager.Open();
            dbobj.dbManager.CreateParameters(10);
            dbobj.dbManager.AddParameters(0, "@flag", 6, ParameterDirection.Input);
            dbobj.dbManager.AddParameters(1, "@TestTypeId", 0, ParameterDirection.Input);
            dbobj.dbManager.AddParameters(2, "@TestCatID", Convert.ToInt32(ddladdtestCategory.SelectedValue), ParameterDirection.Input);
            dbobj.dbManager.AddParameters(3, "@TestTypeNm", "temp", ParameterDirection.Input);
            dbobj.dbManager.AddParameters(4, "@TestTypeDescription", 0, ParameterDirection.Input);
            dbobj.dbManager.AddParameters(5, "@Observation", 0, ParameterDirection.Input);
            dbobj.dbManager.AddParameters(6, "@Remark", 0, ParameterDirection.Input);
            dbobj.dbManager.AddParameters(7, "@ResultId", "inoutparam", ParameterDirection.Output, 150);
            dbobj.dbManager.AddParameters(8, "@OutParaID", "inoutparam", ParameterDirection.Output, 150);
            dbobj.dbManager.AddParameters(9, "@OutParaTable", "inoutparam", ParameterDirection.Output, 150);
            DataSet ds = dbobj.dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_tbTestTypeMaster");
            dbobj.dbManager.Dispose();

            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddladdtesttype.DataSource = ds.Tables[0];
                    ddladdtesttype.DataTextField = "TestTypeNm";
                    ddladdtesttype.DataValueField = "TestTypeId";
                    ddladdtesttype.DataBind();
                    ddladdtesttype.Items.Insert(0, "Select");
                }
                else
                {
                    ddladdtesttype.Items.Insert(0, "Select");
                }
            }
            else
            {
                ddladdtesttype.Items.Insert(0, "Select");
            }
        }
        else
        {

            ddladdtesttype.Items.Clear();
            ddladdtesttype.Items.Insert(0, "Select");
        }
    }


    /// <summary>
    /// Loads the categories with sp_tbTestCategory flag 2 and binds the same table to the filter,
    /// add and edit dropdowns, each with its own "Select" item at index 0. Errors are swallowed, so
    /// a failure before binding leaves all three lists empty.
    /// </summary>
    private void FillTestCategory()
    {
        try
        {
            dbobj.dbManager.Open();
            dbobj.dbManager.CreateParameters(8);
            dbobj.dbManager.AddParameters(0, "@flag", 2, ParameterDirection.Input);
            dbobj.dbManager.AddParameters(1, "@TestCatId", 0, ParameterDirection.Input);
            dbobj.dbManager.AddParameters(2, "@TestCatNm", "temp", ParameterDirection.Input);
            dbobj.dbManager.AddParameters(3, "@TestCatDescription", 0, ParameterDirection.Input);
            dbobj.dbManager.AddParameters(4, "@Quantity", 0, ParameterDirection.Input);
            dbobj.dbManager.AddParameters(5, "@ResultId", "inoutparam", ParameterDirection.Output, 150);
            dbobj.dbManager.AddParameters(6, "@OutParaID", "inoutparam", ParameterDirection.Output, 150);
            dbobj.dbManager.AddParameters(7, "@OutParaTable", "inoutparam", ParameterDirection.Output, 150);
            DataSet ds = dbobj.dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_tbTestCategory");
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddltestcategory.DataSource = ds.Tables[0];
                    ddltestcategory.DataTextField = "TestCatNm";
                    ddltestcategory.DataValueField = "TestCatId";
                    ddltestcategory.DataBind();
                    ddltestcategory.Items.Insert(0, "Select");


                    // One DataTable can feed several controls; each DataBind copies the rows into
                    // that control's own items.
                    ddladdtestCategory.DataSource = ds.Tables[0];
                    ddladdtestCategory.DataTextField = "TestCatNm";
                    ddladdtestCategory.DataValueField = "TestCatId";
                    ddladdtestCategory.DataBind();
                    ddladdtestCategory.Items.Insert(0, "Select");

                    ddledittestcategory.DataSource = ds.Tables[0];
                    ddledittestcategory.DataTextField = "TestCatNm";
                    ddledittestcategory.DataValueField = "TestCatId";
                    ddledittestcategory.DataBind();
                    ddledittestcategory.Items.Insert(0, "Select");
                }
                else
                {
                    // With no categories each list still gets "Select", so the checks against
                    // "Select" or index 0 behave as on an unselected list.
                    ddltestcategory.Items.Insert(0, "Select");
                    ddladdtestCategory.Items.Insert(0, "Select");
                    ddledittestcategory.Items.Insert(0, "Select");
                }
            }
            else
            {
                ddltestcategory.Items.Insert(0, "Select");
                ddladdtestCategory.Items.Insert(0, "Select");
                ddledittestcategory.Items.Insert(0, "Select");
            }
        }
        catch (Exception ex)
        {


        }
        finally
        {
            dbobj.dbManager.Dispose();
        }
    }



    /// <summary>
    /// Loads test types with flag 2 and category 0 into the filter, add and edit type dropdowns.
    /// The category handlers later replace one of these lists with the types of a single category
    /// using flag 6.
    /// </summary>
    private void FillTestType()
    {
        try
        {
            dbobj.dbManager.Open();
            dbobj.dbManager.CreateParameters(10);
            dbobj.dbManager.AddParameters(0, "@flag", 2, ParameterDirection.Input);
            dbobj.dbManager.AddParameters(1, "@TestTypeId", 0, ParameterDirection.Input);
            dbobj.dbManager.AddParameters(2, "@TestCatID", 0, ParameterDirection.Input);
            dbobj.dbManager.AddParameters(3, "@TestTypeNm", "temp", ParameterDirection.Input);
            dbobj.dbManager.AddParameters(4, "@TestTypeDescription", 0, ParameterDirection.Input);
            dbobj.dbManager.AddParameters(5, "@Observation", 0, ParameterDirection.Input);
            dbobj.dbManager.AddParameters(6, "@Remark", 0, ParameterDirection.Input);
            dbobj.dbManager.AddParameters(7, "@ResultId", "inoutparam", ParameterDirection.Output, 150);
            dbobj.dbManager.AddParameters(8, "@OutParaID", "inoutparam", ParameterDirection.Output, 150);
            dbobj.dbManager.AddParameters(9, "@OutParaTable", "inoutparam", ParameterDirection.Output, 150);
            DataSet ds = dbobj.dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_tbTestTypeMaster");

            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddltesttype.DataSource = ds.Tables[0];
                    ddltesttype.DataTextField = "TestTypeNm";
                    ddltesttype.DataValueField = "TestTypeId";
                    ddltesttype.DataBind();
                    ddltesttype.Items.Insert(0, "Select");

                    ddladdtesttype.DataSource = ds.Tables[0];
                    ddladdtesttype.DataTextField = "TestTypeNm";
                    ddladdtesttype.DataValueField = "TestTypeId";
                    ddladdtesttype.DataBind();
                    ddladdtesttype.Items.Insert(0, "Select");

                    ddledittesttype.DataSource = ds.Tables[0];
                    ddledittesttype.DataTextField = "TestTypeNm";
                    ddledittesttype.DataValueField = "TestTypeId";
                    ddledittesttype.DataBind();
                    ddledittesttype.Items.Insert(0, "Select");

                }
                else
                {
                    ddltesttype.Items.Insert(0, "Select");
                    ddladdtesttype.Items.Insert(0, "Select");
                    ddledittesttype.Items.Insert(0, "Select");
                }
            }
            else
            {
                ddltesttype.Items.Insert(0, "Select");
                ddladdtesttype.Items.Insert(0, "Select");
                ddledittesttype.Items.Insert(0, "Select");
            }
        }
        catch (Exception ex)
        { }
        finally
        {
            dbobj.dbManager.Dispose();
        }
    }




    int newParaID;
    /// <summary>
    /// Inserts a new parameter from the add panel with flag 1. A result code of "1" records an
    /// audit entry, hides both panels, shows an alert and rebinds the grid. A code of "2" hides the
    /// panels and shows the already-exists alert.
    /// </summary>
    public void fnSavepara()
    {
        // Default becomes 1 only when the Yes button is checked; with neither button checked it
        // stays 0.
        int Default = 0;
        if (rdbtnDefaultNo.Checked)
        {
            Default = 0;
        }
        else if (rdbtnDefaultYes.Checked)
        {
            Default = 1;
        }
        try
        {
            // While the type is still "Select", no insert is attempted and no alert is shown.
            if (ddladdtesttype.SelectedValue != "Select")
            {
                // With no unit chosen, SelectedValue is an empty string and the else branch sends
                // unit 0, which GetParaDetails later reads as no unit.
                if (rblAddUnit.SelectedValue != string.Empty)
                {
                    dbobj.dbManager.Open();
                    dbobj.dbManager.CreateParameters(12);
                    dbobj.dbManager.AddParameters(0, "@flag", 1, ParameterDirection.Input);
                    // @ParaID is sent as the string "0"; the id used for the audit entry is read
                    // back from @OutParaID.
                    dbobj.dbManager.AddParameters(1, "@ParaID", "0", ParameterDirection.Input);
                    dbobj.dbManager.AddParameters(2, "@ParaNm", txtPara.Text, ParameterDirection.Input);
                    dbobj.dbManager.AddParameters(3, "@ParaNomenclature", txtParaNomenclature.Text, ParameterDirection.Input);
                    dbobj.dbManager.AddParameters(4, "@ParaDescription", txtDescription.Text, ParameterDirection.Input);
                    dbobj.dbManager.AddParameters(5, "@TestTypeID", Convert.ToInt32(ddladdtesttype.SelectedValue), ParameterDirection.Input);
                    dbobj.dbManager.AddParameters(6, "@Unit", Convert.ToInt32(rblAddUnit.SelectedValue), ParameterDirection.Input);
                    // The data type is passed as the selected string without conversion, so the
                    // "Select" item sends "Select".
                    dbobj.dbManager.AddParameters(7, "@ParaDataType", ddladddatatype.SelectedValue, ParameterDirection.Input);
                    dbobj.dbManager.AddParameters(8, "@SetAsDefault", Default, ParameterDirection.Input);
                    dbobj.dbManager.AddParameters(9, "@ResultId", "inoutparam", ParameterDirection.Output, 150);
                    dbobj.dbManager.AddParameters(10, "@OutParaID", "inoutparam", ParameterDirection.Output, 150);
                    dbobj.dbManager.AddParameters(11, "@OutParaTable", "inoutparam", ParameterDirection.Output, 150);
                    dbobj.dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "sp_tbTestParaMaster");
                }
                else
                {
                    dbobj.dbManager.Open();
                    dbobj.dbManager.CreateParameters(12);
                    dbobj.dbManager.AddParameters(0, "@flag", 1, ParameterDirection.Input);
                    dbobj.dbManager.AddParameters(1, "@ParaID", "0", ParameterDirection.Input);
                    dbobj.dbManager.AddParameters(2, "@ParaNm", txtPara.Text, ParameterDirection.Input);
                    dbobj.dbManager.AddParameters(3, "@ParaNomenclature", txtParaNomenclature.Text, ParameterDirection.Input);
                    dbobj.dbManager.AddParameters(4, "@ParaDescription", txtDescription.Text, ParameterDirection.Input);
                    dbobj.dbManager.AddParameters(5, "@TestTypeID", Convert.ToInt32(ddladdtesttype.SelectedValue), ParameterDirection.Input);
                    dbobj.dbManager.AddParameters(6, "@Unit", 0, ParameterDirection.Input);
                    dbobj.dbManager.AddParameters(7, "@ParaDataType", ddladddatatype.SelectedValue, ParameterDirection.Input);
                    dbobj.dbManager.AddParameters(8, "@SetAsDefault", Default, ParameterDirection.Input);
                    dbobj.dbManager.AddParameters(9, "@ResultId", "inoutparam", ParameterDirection.Output, 150);
                    dbobj.dbManager.AddParameters(10, "@OutParaID", "inoutparam", ParameterDirection.Output, 150);
                    dbobj.dbManager.AddParameters(11, "@OutParaTable", "inoutparam", ParameterDirection.Output, 150);
                    dbobj.dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "sp_tbTestParaMaster");
                }


                string strMessage = string.Empty;
                string strQuery_Status = string.Empty;
                // The output values are still on Parameters after ExecuteNonQuery, so the result
                // code is read from index 9 after either branch.
                if (dbobj.dbManager.Parameters[9].Value.ToString().Trim() == "1")
                {

                    if (dbobj.dbManager.Parameters[10].Value.ToString().Trim() != "")
                    {

                        // OutParaID is converted with Convert.ToInt32. A non-numeric value throws,
                        // and the catch below ends the save with the "Record Not Saved." alert.
                        newParaID = Convert.ToInt32(dbobj.dbManager.Parameters[10].Value.ToString().Trim());
                    }

                    if (dbobj.dbManager.Parameters[11].Value.ToString().Trim() != "")
                    {

                        strTableName = dbobj.dbManager.Parameters[11].Value.ToString().Trim();
                    }
                    clsFunction objFunction = new clsFunction();
                    // The timestamp is month/day/two-digit year with a 24-hour time; the slashes
                    // follow the current culture's date separator.
                    string CurrentDate = DateTime.Now.ToString("MM/dd/yy HH:mm");
                    objFunction.Insert_AuditData(Convert.ToInt32(Session["UserId"]),
                    CurrentDate,
                   Convert.ToInt32(clsFunction.eActionCategory.ParameterAdded), newParaID, strTableName, Convert.ToInt32(clsFunction.eActionComment.ParameterAdded),
                   "Received");

                    // Setting display:none hides the panels when the page renders after this
                    // postback.
                    pnlNewPara.Style.Add("display", "none");
                    pnlUpdatePara.Style.Add("display", "none");
                    strMessage = "Record Saved Successfully. ";
                    strQuery_Status = "<script language=\"javascript\">alert('" + strMessage + "'); </script>";
                    ScriptManager.RegisterStartupScript(Page, typeof(Page), "UserMessage", strQuery_Status, false);
                    // As in the delete handler, reading sortOrder here flips the stored sort
                    // direction.
                    BindParaList("", sortOrder);
                }
                else if (dbobj.dbManager.Parameters[9].Value.ToString().Trim() == "2")
                {
                    pnlNewPara.Style.Add("display", "none");
                    pnlUpdatePara.Style.Add("display", "none");
                    strMessage = "Role Already Exist! ";
                    strQuery_Status = "<script language=\"javascript\">alert('" + strMessage + "');</script>";
                    ScriptManager.RegisterStartupScript(Page, typeof(Page), "UserMessage", strQuery_Status, false);
                }
                // The button styles are reset for every result code, including codes other than
                // "1" and "2", which show no alert.
                btnCancel.Style.Add("Display", "");
                btnSavePara.Style.Add("Display", "");
            }

            // The text boxes are cleared even if the save was skipped because no type was chosen.
            txtPara.Text = string.Empty;
            txtDescription.Text = string.Empty;
            txtParaNomenclature.Text = "";
        }
        catch (Exception ex)
        {
            // The entered text stays in the open popup, so the user can correct it and save again.
            ScriptManager.RegisterStartupScript(Page, typeof(Page), "UserMessage", "<script language=\"javascript\">alert('Record Not Saved. '); </script>", false);
        }
        finally
        {
            dbobj.dbManager.Dispose();
        }
    }


    /// <summary>
    /// Updates the parameter whose id was stored in view state by the View command. If that id is
    /// empty, Convert.ToInt32 throws and the update is refused with a message.
    /// </summary>
    private void fnUpdatepara()
    {
        // Uses the same default rule as fnSavepara, read from the edit popup's radio buttons.
        int Default = 0;
        if (rdbtneditDefaultNo.Checked)
        {
            Default = 0;
        }
        else if (rdbtneditDefaultYes.Checked)
        {
            Default = 1;
        }

        try
        {
            // If the edit type list shows "Select", nothing is updated, no alert is shown, and the
            // edit text boxes are still cleared.
            if (ddledittesttype.SelectedValue != "Select")
            {
                // An empty unit selection sends unit 0, which matches the way GetParaDetails
                // clears the list for "0".
                if (rblEditUnit.SelectedValue != string.Empty)
                {
                    dbobj.dbManager.Open();
                    dbobj.dbManager.CreateParameters(12);
                    dbobj.dbManager.AddParameters(0, "@flag", 5, ParameterDirection.Input);
                    // ViewState["ParaID"] is set by the View command and cleared by every
                    // BindParaList call.
                    dbobj.dbManager.AddParameters(1, "@ParaID", Convert.ToInt32(ViewState["ParaID"]), ParameterDirection.Input);
                    dbobj.dbManager.AddParameters(2, "@ParaNm", txtUpdatePara.Text, ParameterDirection.Input);
                    dbobj.dbManager.AddParameters(3, "@ParaNomenclature", txtupdateParaNomenclature.Text, ParameterDirection.Input);
                    dbobj.dbManager.AddParameters(4, "@ParaDescription", txtUpdateDesc.Text, ParameterDirection.Input);
                    dbobj.dbManager.AddParameters(5, "@TestTypeID", Convert.ToInt32(ddledittesttype.SelectedValue), ParameterDirection.Input);
                    dbobj.dbManager.AddParameters(6, "@Unit", Convert.ToInt32(rblEditUnit.SelectedValue), ParameterDirection.Input);
                    dbobj.dbManager.AddParameters(7, "@ParaDataType", ddleditdatatype.SelectedValue, ParameterDirection.Input);
                    dbobj.dbManager.AddParameters(8, "@SetAsDefault", Default, ParameterDirection.Input);
                    dbobj.dbManager.AddParameters(9, "@ResultId", "inoutparam", ParameterDirection.Output, 150);
                    dbobj.dbManager.AddParameters(10, "@OutParaID", "inoutparam", ParameterDirection.Output, 150);
                    dbobj.dbManager.AddParameters(11, "@OutParaTable", "inoutparam", ParameterDirection.Output, 150);
                    dbobj.dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "sp_tbTestParaMaster");
                }
                else
                {
                    dbobj.dbManager.Open();
                    dbobj.dbManager.CreateParameters(12);
                    dbobj.dbManager.AddParameters(0, "@flag", 5, ParameterDirection.Input);
                    dbobj.dbManager.AddParameters(1, "@ParaID", Convert.ToInt32(ViewState["ParaID"]), ParameterDirection.Input);
                    dbobj.dbManager.AddParameters(2, "@ParaNm", txtUpdatePara.Text, ParameterDirection.Input);
                    dbobj.dbManager.AddParameters(3, "@ParaNomenclature", txtupdateParaNomenclature.Text, ParameterDirection.Input);
                    dbobj.dbManager.AddParameters(4, "@ParaDescription", txtUpdateDesc.Text, ParameterDirection.Input);
                    dbobj.dbManager.AddParameters(5, "@TestTypeID", Convert.ToInt32(ddledittesttype.SelectedValue), ParameterDirection.Input);
                    dbobj.dbManager.AddParameters(6, "@Unit", 0, ParameterDirection.Input);
                    dbobj.dbManager.AddParameters(7, "@ParaDataType", ddleditdatatype.SelectedValue, ParameterDirection.Input);
                    dbobj.dbManager.AddParameters(8, "@SetAsDefault", Default, ParameterDirection.Input);
                    dbobj.dbManager.AddParameters(9, "@ResultId", "inoutparam", ParameterDirection.Output, 150);
                    dbobj.dbManager.AddParameters(10, "@OutParaID", "inoutparam", ParameterDirection.Output, 150);
                    dbobj.dbManager.AddParameters(11, "@OutParaTable", "inoutparam", ParameterDirection.Output, 150);
                    dbobj.dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "sp_tbTestParaMaster");
                }
                string strMessage = string.Empty;
                string strQuery_Status = string.Empty;
                // Update treats "1" as success, as save does; other codes show no alert but still
                // reset the buttons below.
                if (dbobj.dbManager.Parameters[9].Value.ToString().Trim() == "1")
                {

                    if (dbobj.dbManager.Parameters[10].Value.ToString().Trim() != "")
                    {

                        newParaID = Convert.ToInt32(dbobj.dbManager.Parameters[10].Value.ToString().Trim());
                    }

                    if (dbobj.dbManager.Parameters[11].Value.ToString().Trim() != "")
                    {

                        strTableName = dbobj.dbManager.Parameters[11].Value.ToString().Trim();
                    }
                    clsFunction objFunction = new clsFunction();
                    string CurrentDate = DateTime.Now.ToString("MM/dd/yy HH:mm");
                    objFunction.Insert_AuditData(Convert.ToInt32(Session["UserId"]),
                    CurrentDate,
                   Convert.ToInt32(clsFunction.eActionCategory.ParameterUpdated), newParaID, strTableName, Convert.ToInt32(clsFunction.eActionComment.ParameterUpdated),
                   "Received");

                    // The stored id is cleared so a later Update without a new View cannot reuse
                    // it. BindParaList below clears it as well.
                    ViewState["ParaID"] = "";
                    pnlUpdatePara.Style.Add("display", "none");

                    pnlNewPara.Style.Add("display", "none");
                    strMessage = "Record Updated Successfully. ";
                    strQuery_Status = "<script language=\"javascript\">alert('" + strMessage + "'); </script>";
                    ScriptManager.RegisterStartupScript(Page, typeof(Page), "UserMessage", strQuery_Status, false);
                    BindParaList("", sortOrder);
                }
                btnUpdateCancel.Style.Add("Display", "");
                btnUpdatePara.Style.Add("Display", "");
            }

            // The edit text boxes are cleared unless the update threw.
            txtUpdatePara.Text = string.Empty;
            txtUpdateDesc.Text = string.Empty;
            txtupdateParaNomenclature.Text = string.Empty;
        }
        catch (Exception ex)
        {
            // The entered text stays in the open popup, so the user can correct it and try again.
            ScriptManager.RegisterStartupScript(Page, typeof(Page), "UserMessage", "<script language=\"javascript\">alert('Record Not Updated. '); </script>", false);
        }
        finally
        {
            dbobj.dbManager.Dispose();
        }
    }



    /// <summary>
    /// Fills the unit radio lists for both the add and edit panels from sp_tbUnitMaster with flag
    /// 2. This method has no try/catch, so a database error here propagates out of Page_Load.
    /// </summary>
    public void BindAddUnit()
    {
        // The unit procedure takes seven parameters: @flag 2, constant unit inputs, and the three
        // outputs.
        dbobj.dbManager.Open();
        dbobj.dbManager.CreateParameters(7);
        dbobj.dbManager.AddParameters(0, "@flag", 2, ParameterDirection.Input);
        dbobj.dbManager.AddParameters(1, "@UnitId", 0, ParameterDirection.Input);
        dbobj.dbManager.AddParameters(2, "@UnitNm", "temp", ParameterDirection.Input);
        dbobj.dbManager.AddParameters(3, "@Description", 0, ParameterDirection.Input);
        dbobj.dbManager.AddParameters(4, "@ResultId", "inoutparam", ParameterDirection.Output, 150);
        dbobj.dbManager.AddParameters(5, "@OutParaID", "inoutparam", ParameterDirection.Output, 150);
        dbobj.dbManager.AddParameters(6, "@OutParaTable", "inoutparam", ParameterDirection.Output, 150);
        DataSet dsUnit = dbobj.dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_tbUnitMaster");
        // The manager is disposed before binding; the DataSet it returned stays usable.
        dbobj.dbManager.Dispose();

        // The unit radio lists get no "Select" item, so an empty unit table leaves them with no
        // choices and every save sends unit 0.
        if (dsUnit.Tables.Count > 0)
        {
            if (dsUnit.Tables[0].Rows.Count > 0)
            {
                rblAddUnit.DataSource = dsUnit.Tables[0];
                rblAddUnit.DataTextField = "UnitNm";
                rblAddUnit.DataValueField = "UnitId";
                rblAddUnit.DataBind();

                rblEditUnit.DataSource = dsUnit.Tables[0];
                rblEditUnit.DataTextField = "UnitNm";
                rblEditUnit.DataValueField = "UnitId";
                rblEditUnit.DataBind();
            }
        }

    }
    /// <summary>
    /// Fills the add and edit data type dropdowns from sp_tbDataType with flag 2, each with a
    /// "Select" item at index 0.
    /// </summary>
    public void BindAdddatatype()
    {
        dbobj.dbManager.Open();
        dbobj.dbManager.CreateParameters(6);
        dbobj.dbManager.AddParameters(0, "@flag", 2, ParameterDirection.Input);
        dbobj.dbManager.AddParameters(1, "@DataTypeID", 0, ParameterDirection.Input);
        dbobj.dbManager.AddParameters(2, "@DataTypeNm", "temp", ParameterDirection.Input);
        dbobj.dbManager.AddParameters(3, "@ResultId", "inoutparam", ParameterDirection.Output, 150);
        dbobj.dbManager.AddParameters(4, "@OutParaID", "inoutparam", ParameterDirection.Output, 150);
        dbobj.dbManager.AddParameters(5, "@OutParaTable", "inoutparam", ParameterDirection.Output, 150);
        DataSet dsdatatype = dbobj.dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_tbDataType");
        dbobj.dbManager.Dispose();

        if (dsdatatype.Tables.Count > 0)
        {
            if (dsdatatype.Tables[0].Rows.Count > 0)
            {
                ddladddatatype.DataSource = dsdatatype.Tables[0];
                ddladddatatype.DataTextField = "DataTypeNm";
                ddladddatatype.DataValueField = "DataTypeID";
                ddladddatatype.DataBind();
                // "Select" is inserted after DataBind, because binding replaces the list's items
                // and would remove an item inserted earlier.
                ddladddatatype.Items.Insert(0, "Select");
                ddleditdatatype.DataSource = dsdatatype.Tables[0];
                ddleditdatatype.DataTextField = "DataTypeNm";
                ddleditdatatype.DataValueField = "DataTypeID";
                ddleditdatatype.DataBind();
                ddleditdatatype.Items.Insert(0, "Select");
            }
            else
            {

                ddladddatatype.Items.Insert(0, "Select");
                ddleditdatatype.Items.Insert(0, "Select");
            }
        }
        else
        {
            ddladddatatype.Items.Insert(0, "Select");
            ddleditdatatype.Items.Insert(0, "Select");
        }

    }
}
