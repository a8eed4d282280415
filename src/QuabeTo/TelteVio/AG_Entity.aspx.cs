/*
 * Shows one service record, read from CV_AGCarService by the SrNo query-string value, and lets the
 * user set a team status and remarks on it. On first load, filldata fills read-only labels, the
 * status dropdown and the remarks box. On save, the record number, entity, sub-category, session
 * agent name, remarks and selected status go to the sp_AG_ClientInsert stored procedure over the
 * page's shared connection. After saving, the browser is sent to a submit form, to one of several
 * list pages matched from RedirectUr, or to a scheduler list, depending on query-string values.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;
using System.Configuration;
namespace QuabeTo.TelteVio
{
    public partial class AG_Entity : System.Web.UI.Page
    {
        /// <summary>
        /// One connection per page instance is shared by filldata and btnSave_Click; each opens it
        /// only when it is closed and closes it itself.
        /// </summary>
        private SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["myConnectionString"].ToString());
        private clsFill objfill;
        /// <summary>
        /// Holds the RedirectUr query-string value, which is null when absent; null selects the
        /// scheduler redirect in btnSave_Click.
        /// </summary>
        private string previousurl = "";
        public string agent = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // Read on every request, postbacks included, so the save handler can choose its
            // redirect target.
            previousurl = Request.QueryString["RedirectUr"];
            // Loading only on the first request keeps the user's dropdown and remarks edits from
            // being replaced by database values when Save posts back.
            if (!Page.IsPostBack)
            {
                filldata();
                
            }
        }

        private void filldata()
        {
            string q = "";
            if (conn != null)
            {
                if (conn.State == ConnectionState.Closed)
                {
                    conn.Open();
                }
            }
            q = " select    * from CV_AGCarService where SrNo=@SrNo ";
            SqlDataAdapter da = new SqlDataAdapter(q, conn);
            // The SrNo query-string value must be present, since ToString on a missing value
            // throws NullReferenceException.
            da.SelectCommand.Parameters.AddWithValue("@SrNo", Request.QueryString["SrNo"].ToString());
            DataTable dt = new DataTable();

            da.Fill(dt);
            conn.Close();

            // When no row matches, every control keeps its markup default and Save later sends
            // those defaults.
            if (dt.Rows.Count > 0)
            {
                lblsrno.Text = dt.Rows[0]["SrNo"].ToString();
                lblAgent.Text = dt.Rows[0]["Agent_Name"].ToString();
                lblName.Text = dt.Rows[0]["Customer_Name"].ToString();
                lblContact.Text = dt.Rows[0]["Contact_Number"].ToString();
                lblEamail.Text = dt.Rows[0]["email"].ToString();
                lblAltContact.Text = dt.Rows[0]["Contact_Other"].ToString();
                lblLang.Text = dt.Rows[0]["Language"].ToString();
                lblMake.Text = dt.Rows[0]["Vehicle_Make"].ToString();
                lblModel.Text = dt.Rows[0]["Vehicle_Model"].ToString();
                lblYear.Text = dt.Rows[0]["Model_Year"].ToString();
                lblPlate.Text = dt.Rows[0]["Plate_Number"].ToString();
                lblCallType.Text = dt.Rows[0]["Call_Type"].ToString();
                lblLeadChannel.Text = dt.Rows[0]["Lead_Channel"].ToString();
                lblCallStatus.Text = dt.Rows[0]["Call_Status"].ToString();
                // The appointment label joins two columns, the date and the timing slot, separated
                // by one space.
                lblApp.Text = dt.Rows[0]["Appointment_Date"].ToString() + " " + dt.Rows[0]["Timing_Slot"].ToString();
                lblBranch.Text = dt.Rows[0]["Branch"].ToString();
                lblCustStatus.Text= dt.Rows[0]["CustStatus"].ToString();
                lblAGEntity.Text= dt.Rows[0]["AG_Entity"].ToString();
                lblAGSub.Text= dt.Rows[0]["SubCategory"].ToString();
                lblCarCareSub.Text= dt.Rows[0]["CarCareSub"].ToString();
                // Setting Text on the dropdown selects the item whose value matches the stored
                // ClientStatus.
                ddlAGTeamStatus.Text= dt.Rows[0]["ClientStatus"].ToString();
                txtCallSummary.Text= dt.Rows[0]["ClientRemarks"].ToString();

            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                string q = "";
                string q1 = "";
                int i = 0;


                if (conn != null)
                {
                    if (conn.State == ConnectionState.Closed)
                    {
                        conn.Open();
                    }
                }
                using (SqlCommand cmd = new SqlCommand("sp_AG_ClientInsert", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    // These values are read back from the labels that filldata set on first load,
                    // not from the database.
                    cmd.Parameters.Add("@DataSrNo", SqlDbType.VarChar).Value = lblsrno.Text;
                    cmd.Parameters.Add("@Entity", SqlDbType.VarChar).Value = lblAGEntity.Text;
                    cmd.Parameters.Add("@SubEntity", SqlDbType.VarChar).Value = lblAGSub.Text;
                    // Session AgentName must be set; if it is missing, ToString throws and the
                    // catch block shows the error in the popup.
                    cmd.Parameters.Add("@ClientTeam", SqlDbType.VarChar).Value = Session["AgentName"].ToString();
                    cmd.Parameters.Add("@ClientRemarks", SqlDbType.VarChar).Value = txtCallSummary.Text;
                    // The status sent is the selected item's display text, not its value.
                    cmd.Parameters.Add("@ClientStatus", SqlDbType.VarChar).Value = ddlAGTeamStatus.SelectedItem.Text;
                    cmd.ExecuteNonQuery();
                    conn.Close();
                }
                if (i == 0)
                {
                    // When both AgentName and Contact are in the query string, the user gets an
                    // alert and is sent to SubmitForm.aspx.
                    if (!string.IsNullOrEmpty(Request.QueryString["AgentName"]) && (!string.IsNullOrEmpty(Request.QueryString["Contact"])))
                    {

                        lblMP.Text = "Saved.";
                        mpPopup.Show();

                        Response.Write("<script language='javascript'>window.alert('Data Submitted Successfully');window.location='SubmitForm.aspx';</script>");

                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(Request.QueryString["c"]))
                        {
                            if (Request.QueryString["c"] == "n")
                            {
                             
                            }

                        }
                        else
                        {
                            if (previousurl != null)
                            {
                                string target = "";
                                // Matching is case-insensitive because both sides are uppercased.
                                // The checks run in order, so a later match overrides an earlier
                                // one: a URL containing both Search and Followups goes to
                                // Followups. With no match, target stays empty.
                                if (previousurl.ToUpper().Contains("DashBoard".ToUpper()))
                                {
                                    target = "DashBoard.aspx?Agent=" + Session["AgentName"].ToString();
                                }
                                if (previousurl.ToUpper().Contains("Search".ToUpper()))
                                {
                                    target = "Search.aspx?Agent=" + Session["AgentName"].ToString();
                                }
                                if (previousurl.ToUpper().Contains("Followups".ToUpper()))
                                {
                                    target = "Followups.aspx?Agent=" + Session["AgentName"].ToString();
                                }
                                if (previousurl.ToUpper().Contains("CompEntry".ToUpper()))
                                {
                                    target = "CompEntry.aspx?Agent=" + Session["AgentName"].ToString();
                                }
                                // The navigation runs as a startup script registered with the
                                // ScriptManager, so it executes when the response is loaded in the
                                // browser.
                                ScriptManager.RegisterStartupScript(this.Page, typeof(System.Web.UI.Page), "OpenWindow", "window.location.href='" + target + "';", true);                            }
                            else {

                                // Only this target URL-encodes the agent name.
                                string target = "../Schedular/SchedularList.aspx?Agent=" + HttpUtility.UrlEncode(Session["AgentName"].ToString());
                                Response.Write("<script language='javascript'>window.alert('Data Submitted Successfully');window.location='" + target + "';</script>");                            
                            }

                        }
                    }
                }





            }
            catch (Exception ex)
            {
                // Closes the shared connection when any step fails, then shows the exception
                // message in the modal popup.
                conn.Close();
                lblMP.Text = "Error. " + ex.Message;
                mpPopup.Show();
               

            }
        }

       
    }
}
