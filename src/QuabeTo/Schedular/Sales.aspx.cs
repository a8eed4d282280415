/*
 * Runs a data-entry page for one sales record. On the first GET, Page_Load binds the nationality
 * list and, depending on the query string and session, calls filldata to prefill the form from
 * tbl_SalesDetails. On postback, btnSave_Click sends every form field to the stored procedure
 * sp_Sales_InsertData, then writes an alert-and-redirect script. The two methods share the conn
 * field, each opening it only when closed and closing it afterwards. Values set during load, such
 * as lblAgent and lblsrno, are read back on save, and any exception is shown in the mpPopup modal
 * through lblMP.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using AjaxControlToolkit;
using System.Data.OleDb;
using System.Data.Sql;

namespace QuabeTo.Schedular
{
    public partial class Sales : System.Web.UI.Page
    {
        /// <summary>
        /// Created with each page instance from the "myConnectionString" entry. If that entry is
        /// missing, the indexer returns null and ToString throws while the page is being
        /// constructed. filldata and btnSave_Click both use this one connection, so each checks the
        /// state before opening and closes it when done.
        /// </summary>
        SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["myConnectionString"].ToString());
        /// <summary>
        /// Assigned a fresh clsFill each time FillNationality or FillTime runs, so no instance
        /// carries over between calls.
        /// </summary>
        clsFill objfill;

        /// <summary>
        /// Holds the "RedirectUr" query value; btnSave_Click only tests it for null when choosing
        /// the success redirect.
        /// </summary>
        string previousurl = "";
        /// <summary>
        /// Picks the load source in a fixed order: query-string AgentName plus Contact first, then
        /// the session agent, otherwise nothing is prefilled and the agent label stays empty.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Read before the IsPostBack test so it is set on postbacks too, when btnSave_Click
            // runs.
            previousurl = Request.QueryString["RedirectUr"];

            // Prefilling only on the first request matters because filldata overwrites the text
            // boxes; running it on a postback would replace what the user typed before
            // btnSave_Click reads the fields.
            if (!IsPostBack)
            {
                // Must run before filldata, which selects a nationality by searching the items
                // this call binds.
                FillNationality(); 
                // Both keys must be non-empty; with only one of them, control falls through to the
                // session branch instead.
                if (!string.IsNullOrEmpty(Request.QueryString["AgentName"]) && !string.IsNullOrEmpty(Request.QueryString["Contact"]))
                {
                    // The agent comes from the URL here, so this path works without a session.
                    lblAgent.Text = Request.QueryString["AgentName"].ToString();
                    txtMobile.Text = Request.QueryString["Contact"].ToString();
                    filldata();
                }
                else if (Session["AgentName"] != null)
                {

                    // Session path, for example: ?c=n loads nothing, ?c=x&sn=123 loads by sn, ?c=x
                    // alone loads nothing, and no c at all always calls filldata.
                    lblAgent.Text = Session["AgentName"].ToString();

                    if (!string.IsNullOrEmpty(Request.QueryString["c"]))
                    {
                        // Ordinal, case-sensitive comparison, so "N" takes the else branch.
                        if (Request.QueryString["c"] == "n")
                        {

                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(Request.QueryString["sn"]))
                            {
                                filldata();
                            }
                        }
                    }
                    else
                    {
                        // Both branches call filldata, which repeats the sn test itself to choose
                        // between the phone query and the agent query.
                        if (!string.IsNullOrEmpty(Request.QueryString["sn"]))
                        {
                            filldata();
                        }
                        else
                        {
                            filldata();
                        }
                    }

                }
                else
                {
                    
                }
            }
        }

        /// <summary>
        /// Delegates the lookup to clsFill.FillNationality, which fills Dt using the connection
        /// string, then binds Nationality_Desc as the shown text and Nationality as the value.
        /// </summary>
        public void FillNationality()
        {
            objfill = new clsFill();
            DataTable Dt = new DataTable();
            string strCon = conn.ConnectionString;
            objfill.FillNationality(Dt, strCon);
            ddlNationality.DataSource = Dt;
            ddlNationality.DataTextField = "Nationality_Desc";         
            ddlNationality.DataValueField = "Nationality";            
            // With AppendDataBoundItems left at its default, DataBind replaces the existing items.
            // Calling this again therefore resets the list and clears any selection.
            ddlNationality.DataBind();
            // The placeholder is inserted after binding so the rebind does not drop it.
            // btnSave_Click treats index 0 as "no nationality" and sends NULL.
            ddlNationality.Items.Insert(0, "Select");
        }

        /// <summary>
        /// Only constructs a clsFill and binds nothing; its sole caller is
        /// txtBookingDate_TextChanged.
        /// </summary>
        public void FillTime()
        {
            objfill = new clsFill();
        }
        /// <summary>
        /// Chooses one of three queries with the same precedence as Page_Load, runs it into a
        /// DataTable and copies columns into the form. How many fields get copied depends on which
        /// branch chose the query. A missing session agent makes ToString throw, which the catch
        /// turns into the error popup.
        /// </summary>
        public void filldata()
        {
            try
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.CommandType = CommandType.Text;

                    // The same test is repeated in the row loop so that the fields copied match
                    // the query chosen here.
                    if (!string.IsNullOrEmpty(Request.QueryString["AgentName"]) && !string.IsNullOrEmpty(Request.QueryString["Contact"]))
                    {
                        lblAgent.Text = Request.QueryString["AgentName"].ToString();
                        // Can return several rows for one phone number. The loop overwrites the
                        // fields each time, so the last row returned wins, and without ORDER BY
                        // the server decides which row that is.
                        cmd.CommandText = " select  d.* from tbl_SalesDetails d  where d.PhoneNumber=@PhoneNumber";
                        // Bound as a parameter, so the phone text from the URL is never spliced
                        // into the SQL.
                        cmd.Parameters.Add("@PhoneNumber", SqlDbType.VarChar).Value = Request.QueryString["Contact"].ToString();
                    }
                    else if(!string.IsNullOrEmpty(Request.QueryString["sn"]))
                    {
                        lblAgent.Text = Session["AgentName"].ToString();
                        // TOP 1 limits the loop below to at most one pass for the sn path.
                        cmd.CommandText = " select  top 1 d.* from tbl_SalesDetails d  where d.PhoneNumber=@PhoneNumber";
                        cmd.Parameters.Add("@PhoneNumber", SqlDbType.VarChar).Value = Request.QueryString["sn"].ToString();
                    }
                    else
                    {
                        lblAgent.Text = Session["AgentName"].ToString();
                        // Filters on the session agent name; the value is again passed as a
                        // parameter.
                        cmd.CommandText = " select  d.* from tbl_SalesDetails d  where AgentName=@AgentName";
                        cmd.Parameters.Add("@AgentName", SqlDbType.VarChar).Value = Session["AgentName"].ToString();
                    }

                    if (conn != null && conn.State == ConnectionState.Closed)
                    {
                        conn.Open();
                    }
                    cmd.Connection = conn;
                    DataTable dt = new DataTable();
                    // The adapter uses the already-open conn and the command's parameters; Fill
                    // adds one DataRow per result row.
                    SqlDataAdapter adp = new SqlDataAdapter(cmd);
                    adp.Fill(dt);
                    // Closed as soon as the rows are buffered, so the copying below holds no
                    // connection.
                    conn.Close();
                    if (dt.Rows.Count > 0)
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            if (!string.IsNullOrEmpty(Request.QueryString["AgentName"]) && !string.IsNullOrEmpty(Request.QueryString["Contact"]))
                            {
                                txtName.Text = dr["Name"].ToString();
                                txtEmail.Text = dr["EmailId"].ToString();
                                // SrNo is kept in a label so btnSave_Click can send it back as
                                // @SrNo, tying the save to the row that was loaded.
                                lblsrno.Text = dr["SrNo"].ToString();
                                txtMobile.Text = dr["PhoneNumber"].ToString();
                            }
                            else if (!string.IsNullOrEmpty(Request.QueryString["sn"]))
                            {
                                // The sn path copies the customer, vehicle and contract fields, a
                                // wider set than the Contact path.
                                txtName.Text = dr["Name"].ToString();
                                txtEmail.Text = dr["EmailId"].ToString();
                                txtMobile.Text = dr["PhoneNumber"].ToString();
                                txtModel.Text = dr["Model"].ToString();
                                txtVIN.Text = dr["VIN"].ToString();
                                txtSerCont.Text = dr["Service_Contract"].ToString();
                                txtPlate.Text = dr["Plate"].ToString();
                                txtDob.Text = dr["Dob"].ToString();
                                txtAge.Text = dr["Age"].ToString();
                                // A NULL column becomes DBNull, whose ToString is empty, so NULL
                                // and empty nationality both take the else branch.
                                if (!string.IsNullOrEmpty(dr["Nationality"].ToString()))
                                {
                                    // Matches the stored value against the shown text
                                    // (Nationality_Desc), not the value field, because
                                    // btnSave_Click saves SelectedItem.Text. If no item matches,
                                    // FindByText returns null, IndexOf returns -1, and setting -1
                                    // clears the selection.
                                    ddlNationality.SelectedIndex = ddlNationality.Items.IndexOf(ddlNationality.Items.FindByText(dr["Nationality"].ToString()));
                                }
                                else
                                {
                                    // Rebinding resets the list to the "Select" placeholder, so a
                                    // record without a nationality does not keep an earlier
                                    // selection.
                                    FillNationality();
                                }
                             }
                            else
                            {
                            }
                        }
                    }
                    else
                    {

                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure in the lookup, including a bad session or SQL error, ends here and
                // is shown in the modal instead of reaching the error page.
                lblMP.Text = "Error. " + ex.Message;
                mpPopup.Show();
            }
        }
        /// <summary>
        /// Builds one parameter per form field for sp_Sales_InsertData; with
        /// CommandType.StoredProcedure, the names must match the procedure's declared parameters.
        /// Optional fields that are empty are sent as DBNull. Name, PhoneNumber, VIN, Plate,
        /// ServiceContract, SrNo, Model and Variant are always sent as text, so an empty box
        /// arrives as an empty string rather than NULL.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
                try
                {
                    int sno = 0;

                    // Opened before the command is built; the catch closes it again if anything
                    // below throws.
                    if (conn != null && conn.State == ConnectionState.Closed)
                    {
                        conn.Open();
                    }
                    using (SqlCommand cmd = new SqlCommand("sp_Sales_InsertData", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add("@Name", SqlDbType.VarChar).Value = txtName.Text;
                        if (!string.IsNullOrEmpty(txtEmail.Text))
                        {
                            cmd.Parameters.Add("@EmailId", SqlDbType.VarChar).Value = txtEmail.Text;
                        }
                        else
                        {
                           cmd.Parameters.Add("@EmailId", SqlDbType.VarChar).Value = System.DBNull.Value;
                        }
                        cmd.Parameters.Add("@PhoneNumber", SqlDbType.VarChar).Value = txtMobile.Text;

                        // Age is sent only alongside a DOB. For example, DOB "" with Age "35"
                        // sends NULL for both, while DOB "01/01/1990" with Age "" sends an empty
                        // Age string.
                        if (!string.IsNullOrEmpty(txtDob.Text))
                        {
                            cmd.Parameters.Add("@DOB", SqlDbType.VarChar).Value = txtDob.Text;
                            cmd.Parameters.Add("@Age", SqlDbType.VarChar).Value = txtAge.Text;
                        }
                        else
                        {
                            cmd.Parameters.Add("@DOB", SqlDbType.VarChar).Value = System.DBNull.Value;
                            cmd.Parameters.Add("@Age", SqlDbType.VarChar).Value = System.DBNull.Value;
                        }                     
                         
                        // Index 0 is the "Select" placeholder. Sending the shown text keeps the
                        // saved value in the form that filldata later searches with FindByText.
                        if (ddlNationality.SelectedIndex > 0)
                        {
                            cmd.Parameters.Add("@Nationality", SqlDbType.VarChar).Value = ddlNationality.SelectedItem.Text;
                        }
                        else
                        {
                            cmd.Parameters.Add("@Nationality", SqlDbType.VarChar).Value = System.DBNull.Value;
                        }
                        cmd.Parameters.Add("@VIN", SqlDbType.VarChar).Value = txtVIN.Text;
                        cmd.Parameters.Add("@Plate", SqlDbType.VarChar).Value = txtPlate.Text;
                        cmd.Parameters.Add("@ServiceContract", SqlDbType.VarChar).Value = txtSerCont.Text;
                        // Trimmed label text. A form that was not prefilled leaves the label
                        // empty, so the procedure receives "" here, not NULL.
                        cmd.Parameters.Add("@SrNo", SqlDbType.VarChar).Value = lblsrno.Text.Trim();
                        cmd.Parameters.Add("@Model", SqlDbType.VarChar).Value = txtModel.Text;
                        cmd.Parameters.Add("@Variant", SqlDbType.VarChar).Value = txtVariant.Text;
                       
                        if (!string.IsNullOrEmpty(txtColor.Text))
                        {
                            cmd.Parameters.Add("@Color", SqlDbType.VarChar).Value = txtColor.Text;
                        }
                        else
                        {
                            cmd.Parameters.Add("@Color", SqlDbType.VarChar).Value = System.DBNull.Value;
                        }
                        if (!string.IsNullOrEmpty(txtInterior.Text))
                        {
                        cmd.Parameters.Add("@Interior", SqlDbType.VarChar).Value = txtInterior.Text;
                    }
                        else
                        {
                            cmd.Parameters.Add("@Interior", SqlDbType.VarChar).Value = System.DBNull.Value;
                        }
                        if (!string.IsNullOrEmpty(txtInsurance.Text))
                        {
                            cmd.Parameters.Add("@Insurance", SqlDbType.VarChar).Value = txtInsurance.Text;
                        }
                        else
                        {
                            cmd.Parameters.Add("@Insurance", SqlDbType.VarChar).Value = System.DBNull.Value;
                        }
                        if (!string.IsNullOrEmpty(txtType.Text))
                        {
                            cmd.Parameters.Add("@Type", SqlDbType.VarChar).Value = txtType.Text;
                        }
                        else
                        {
                            cmd.Parameters.Add("@Type", SqlDbType.VarChar).Value = System.DBNull.Value;
                        }
                        if (!string.IsNullOrEmpty(txtTinting.Text))
                        {
                            cmd.Parameters.Add("@Tinting", SqlDbType.VarChar).Value = txtTinting.Text;
                        }
                        else
                        {
                            cmd.Parameters.Add("@Tinting", SqlDbType.VarChar).Value = System.DBNull.Value;
                        }
                        if (!string.IsNullOrEmpty(txtCeramic.Text))
                        {
                            cmd.Parameters.Add("@Ceramic", SqlDbType.VarChar).Value = txtCeramic.Text;
                        }
                        else
                        {
                            cmd.Parameters.Add("@Ceramic", SqlDbType.VarChar).Value = System.DBNull.Value;
                        }
                        if (!string.IsNullOrEmpty(txtReg.Text))
                        {
                            cmd.Parameters.Add("@Registration", SqlDbType.VarChar).Value = txtReg.Text;
                        }
                        else
                        {
                            cmd.Parameters.Add("@Registration", SqlDbType.VarChar).Value = System.DBNull.Value;
                        }
                        if (!string.IsNullOrEmpty(txtCampaign.Text))
                        {
                            cmd.Parameters.Add("@Campaign", SqlDbType.VarChar).Value = txtCampaign.Text;
                        }
                        else
                        {
                            cmd.Parameters.Add("@Campaign", SqlDbType.VarChar).Value = System.DBNull.Value;
                        }
                        if (!string.IsNullOrEmpty(txtPaymentMode.Text))
                        {
                            cmd.Parameters.Add("@PaymentMode", SqlDbType.VarChar).Value = txtPaymentMode.Text;
                        }
                        else
                        {
                            cmd.Parameters.Add("@PaymentMode", SqlDbType.VarChar).Value = System.DBNull.Value;
                        }
                        if (!string.IsNullOrEmpty(txtPayDetails.Text))
                        {
                            cmd.Parameters.Add("@PaymentModeDetail", SqlDbType.VarChar).Value = txtPayDetails.Text;
                        }
                        else
                        {
                            cmd.Parameters.Add("@PaymentModeDetail", SqlDbType.VarChar).Value = System.DBNull.Value;
                        }
                        if (!string.IsNullOrEmpty(txtBankType.Text))
                        {
                            cmd.Parameters.Add("@BankType", SqlDbType.VarChar).Value = txtBankType.Text;
                        }
                        else
                        {
                            cmd.Parameters.Add("@BankType", SqlDbType.VarChar).Value = System.DBNull.Value;
                        }
                        if (!string.IsNullOrEmpty(txtSC.Text))
                        {
                            cmd.Parameters.Add("@SC", SqlDbType.VarChar).Value = txtSC.Text;
                        }
                        else
                        {
                            cmd.Parameters.Add("@SC", SqlDbType.VarChar).Value = System.DBNull.Value;
                        }
                        if (!string.IsNullOrEmpty(txtQty.Text))
                        {
                            cmd.Parameters.Add("@Qty", SqlDbType.VarChar).Value = txtQty.Text;
                        }
                        else
                        {
                            cmd.Parameters.Add("@Qty", SqlDbType.VarChar).Value = System.DBNull.Value;
                        }
                        if (!string.IsNullOrEmpty(txtInvoice.Text))
                        {
                            cmd.Parameters.Add("@Invoice", SqlDbType.VarChar).Value = txtInvoice.Text;
                        }
                        else
                        {
                            cmd.Parameters.Add("@Invoice", SqlDbType.VarChar).Value = System.DBNull.Value;
                        }
                        if (!string.IsNullOrEmpty(txtDate.Text))
                        {
                           // Parsed with the current culture before the call, so an entry that is
                           // not a date throws FormatException here, goes to the catch, and the
                           // procedure never runs.
                           cmd.Parameters.Add("@Date", SqlDbType.VarChar).Value = Convert.ToDateTime(txtDate.Text);
                        }
                        else
                        {
                            cmd.Parameters.Add("@Date", SqlDbType.VarChar).Value = System.DBNull.Value;
                        }
                        if (!string.IsNullOrEmpty(txtCustAccount.Text))
                        {
                            cmd.Parameters.Add("@CustomerAccount", SqlDbType.VarChar).Value = txtCustAccount.Text;
                        }
                        else
                        {
                            cmd.Parameters.Add("@CustomerAccount", SqlDbType.VarChar).Value = System.DBNull.Value;
                        }
                        if (!string.IsNullOrEmpty(txtInvoiceAccount.Text))
                        {
                            cmd.Parameters.Add("@InvoiceAccount", SqlDbType.VarChar).Value = txtInvoiceAccount.Text;
                        }
                        else
                        {
                            cmd.Parameters.Add("@InvoiceAccount", SqlDbType.VarChar).Value = System.DBNull.Value;
                        }
                        if (!string.IsNullOrEmpty(txtSalesOrder.Text))
                        {
                            cmd.Parameters.Add("@SalesOrder", SqlDbType.VarChar).Value = txtSalesOrder.Text;
                        }
                        else
                        {
                            cmd.Parameters.Add("@SalesOrder", SqlDbType.VarChar).Value = System.DBNull.Value;
                        }
                        if (!string.IsNullOrEmpty(txtVoucher.Text))
                        {
                            cmd.Parameters.Add("@Voucher", SqlDbType.VarChar).Value = txtVoucher.Text;
                        }
                        else
                        {
                            cmd.Parameters.Add("@Voucher", SqlDbType.VarChar).Value = System.DBNull.Value;
                        }
                         if (!string.IsNullOrEmpty(txtInvoiceID.Text))
                        {
                            cmd.Parameters.Add("@ICInvoiceID", SqlDbType.VarChar).Value = txtInvoiceID.Text;
                        }
                        else
                        {
                            cmd.Parameters.Add("@ICInvoiceID", SqlDbType.VarChar).Value = System.DBNull.Value;
                        }
                        if (!string.IsNullOrEmpty(txtFTI.Text))
                        {
                            cmd.Parameters.Add("@FTInvoiceStatus", SqlDbType.VarChar).Value = txtFTI.Text;
                        }
                        else
                        {
                            cmd.Parameters.Add("@FTInvoiceStatus", SqlDbType.VarChar).Value = System.DBNull.Value;
                        }
                        if (!string.IsNullOrEmpty(txtDetails.Text))
                        {
                            cmd.Parameters.Add("@Details", SqlDbType.VarChar).Value = txtDetails.Text;
                        }
                        else
                        {
                            cmd.Parameters.Add("@Details", SqlDbType.VarChar).Value = System.DBNull.Value;
                        }
                        if (!string.IsNullOrEmpty(txtCurrency.Text))
                        {
                            cmd.Parameters.Add("@Currency", SqlDbType.VarChar).Value = txtCurrency.Text;
                        }
                        else
                        {
                            cmd.Parameters.Add("@Currency", SqlDbType.VarChar).Value = System.DBNull.Value;
                        }
                        if(!string.IsNullOrEmpty(txtInvoiceAmount.Text))
                        {
                            // txtInvoiceAmount's text is what fills @InvoiceName.
                            cmd.Parameters.Add("@InvoiceName", SqlDbType.VarChar).Value = txtInvoiceAmount.Text;
                        }
                        else
                        {
                            cmd.Parameters.Add("@InvoiceName", SqlDbType.VarChar).Value = System.DBNull.Value;
                        }
                        // Taken from the label set at load, which can come from either the query
                        // string or the session, rather than read from the session again.
                        cmd.Parameters.Add("@AgentName", SqlDbType.VarChar).Value = lblAgent.Text;
                        // Always an empty string, never NULL.
                        cmd.Parameters.Add("@CallStatus", SqlDbType.VarChar).Value = "";
                        if (!string.IsNullOrEmpty(txtInvoiceDate.Text))
                        {
                            // Same culture-dependent parse as @Date; a bad invoice date aborts the
                            // save before execution.
                            cmd.Parameters.Add("@InvoiceDate", SqlDbType.VarChar).Value = Convert.ToDateTime(txtInvoiceDate.Text);
                        }
                        else
                        {
                            cmd.Parameters.Add("@InvoiceDate", SqlDbType.VarChar).Value = System.DBNull.Value;
                        }
                        if (!string.IsNullOrEmpty(txtShowroom.Text))
                        {
                            cmd.Parameters.Add("@Showroom", SqlDbType.VarChar).Value = txtShowroom.Text;
                        }
                        else
                        {
                            cmd.Parameters.Add("@Showroom", SqlDbType.VarChar).Value = System.DBNull.Value;
                        }
                        if (!string.IsNullOrEmpty(txtSalesType.Text))
                        {
                            cmd.Parameters.Add("@SalesType", SqlDbType.VarChar).Value = txtSalesType.Text;
                        }
                        else
                        {
                            cmd.Parameters.Add("@SalesType", SqlDbType.VarChar).Value = System.DBNull.Value;
                        }
                        if (!string.IsNullOrEmpty(txDeliveryStatus.Text))
                        {
                            cmd.Parameters.Add("@DeliveryStatus", SqlDbType.VarChar).Value = txDeliveryStatus.Text;
                        }
                        else
                        {
                            cmd.Parameters.Add("@DeliveryStatus", SqlDbType.VarChar).Value = System.DBNull.Value;
                        }
                        if (!string.IsNullOrEmpty(txtDeliveryDate.Text))
                        {
                            // Same parse rule; an unparseable delivery date stops the insert.
                            cmd.Parameters.Add("@DeliveryDate", SqlDbType.VarChar).Value = Convert.ToDateTime(txtDeliveryDate.Text);
                        }
                        else
                        {
                            cmd.Parameters.Add("@DeliveryDate", SqlDbType.VarChar).Value = System.DBNull.Value;
                        }
                        if (!string.IsNullOrEmpty(txtAgeCategory.Text))
                        {
                            cmd.Parameters.Add("@AgeCategory", SqlDbType.VarChar).Value = txtAgeCategory.Text;
                        }
                        else
                        {
                            cmd.Parameters.Add("@AgeCategory", SqlDbType.VarChar).Value = System.DBNull.Value;
                        }
                        cmd.Connection = conn;
                        // The affected-row count is not read, so success here only means the
                        // procedure raised no error.
                        cmd.ExecuteNonQuery();
                        conn.Close();
                    }
                    // Chooses the confirmation and redirect from the query string, which stays on
                    // the URL across the postback.
                    if (sno == 0)
                    {
                        if (!string.IsNullOrEmpty(Request.QueryString["AgentName"]) && !string.IsNullOrEmpty(Request.QueryString["Contact"]))
                        {
                            lblMP.Text = "Saved.";
                            mpPopup.Show();
                            // The script written here goes out ahead of the page markup. The
                            // browser shows the alert, then navigates to SubmitForm.aspx.
                            Response.Write("<script language='javascript'>window.alert('Data Submitted Successfully');window.location='SubmitForm.aspx';</script>");
                        }
                        else if (!string.IsNullOrEmpty(Request.QueryString["c"]))
                        {
                            // Any non-empty c, "n" or otherwise, saves with no confirmation and no
                            // redirect, leaving the posted values on screen.
                            if (Request.QueryString["c"] == "n")
                            {

                            }
                        }
                        else if (previousurl != null)
                        {
                            // URL-encoding keeps spaces or '&' in the agent name inside the Agent
                            // parameter. If the session has expired, ToString throws after the
                            // insert has already run, so the user sees an error for a saved
                            // record.
                            string url2 = "SchedularList.aspx?Agent=" + HttpUtility.UrlEncode(Session["AgentName"].ToString());
                            Response.Write("<script language='javascript'>window.alert('Data Submitted Successfully');window.location='" + url2 + "';</script>");
                        }
                        else
                        {
                            // Same target and script as the branch above, so previousurl only
                            // decides which branch runs.
                            string url2 = "SchedularList.aspx?Agent=" + HttpUtility.UrlEncode(Session["AgentName"].ToString());
                            Response.Write("<script language='javascript'>window.alert('Data Submitted Successfully');window.location='" + url2 + "';</script>");
                        }
                    }
                  
                }
                catch (Exception ex)
                {
                // Close is a no-op on an already closed connection, so it is safe whether the
                // failure came before or after the open.
                conn.Close();
                lblMP.Text = "Error. " + ex.Message;
                // Shows the exception message, for example a FormatException from a date box,
                // without leaving the page.
                mpPopup.Show();
            }
            

        }

        /// <summary>
        /// Fires on the postback after the text changes and calls FillTime, which only builds a new
        /// clsFill.
        /// </summary>
        protected void txtBookingDate_TextChanged(object sender, EventArgs e)
        {
            FillTime();

        }
    }
}
