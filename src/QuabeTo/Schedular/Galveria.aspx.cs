/*
 * Shows one sales or service lead, chosen by the SrNo and Entity query parameters, and records the
 * client team's status and remarks for it. On the first load, Entity decides whether filldata
 * reads CV_EX_SALES or fillServicedata reads CV_EX_SERVICE; each fills the labels and shows or
 * hides the rows for that kind of lead. On Save, sp_AG_ClientInsert stores the status and remarks,
 * then Entity again picks which source table gets ClientUpdate='Y'. Finally, a client script
 * closes the window. The posted Entity value carries the choice from the load request to the save
 * postback.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;
using System.Data;


namespace QuabeTo.Schedular
{
    public partial class Galveria : System.Web.UI.Page
    {
        SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["myConnectionString"].ToString());
        private string previousurl = "";
        public string agent = "";
        private clsFill objfill;

        protected void Page_Load(object sender, EventArgs e)
        {
            if(!IsPostBack)
            {
              
                // The query values are copied into controls with a Value property, so they post
                // back with the form and stay available on Save.
                StartDate.Value = Request.QueryString["StartDate"];
                EndDate.Value = Request.QueryString["EndDate"];
                Entity.Value = Request.QueryString["Entity"];
                // Only the exact, case-sensitive values "Sales" and "Service" load a record; any
                // other value, or a missing one, leaves the form unfilled.
                if(Entity.Value=="Sales")
                {
                    filldata();
                }
                else if(Entity.Value=="Service")
                {
                    fillServicedata();
                }
           
            }
        }
            
         /// <summary>
         /// Loads the sales lead whose SrNo matches the query string. If SrNo is missing, ToString
         /// throws NullReferenceException, which this method does not catch. The connection is
         /// opened here and not closed by this method.
         /// </summary>
         private void filldata()
        {
            string STRSQL = "";
            // Open the connection if it is closed.
            if (conn != null && conn.State == System.Data.ConnectionState.Closed)
            {
                conn.Open();
            }

            STRSQL = " select  * from CV_EX_SALES where SrNo=@SrNo ";
            SqlDataAdapter da = new SqlDataAdapter(STRSQL, conn);
            da.SelectCommand.Parameters.Add("@SrNo", SqlDbType.VarChar).Value = Request.QueryString["SrNo"].ToString();
            DataTable Dt = new DataTable();

            da.Fill(Dt);
            // Only the first matching row is used; with no match, the controls keep their markup
            // defaults and the visibility toggles below are skipped.
            if (Dt.Rows.Count > 0 )
            {
                // For sales leads, the lead-id row is shown and the mileage, description, plate
                // and selling-type rows are hidden.
                leadid.Visible = true;
                carmileage.Visible = false;
                desc.Visible = false;
                plate.Visible = false;
                leadtypeSelling.Visible = false;
                calltype.Visible = true;
                camptype.Visible=true;
                leadchannel.Visible=true;
                   // hdnClientID keeps the existing client record id, so Save can pass it to
                   // sp_AG_ClientInsert as @ID.
                   hdnClientID.Value = Dt.Rows[0]["Clientid"].ToString();
                   lblsrno.Text = Dt.Rows[0]["SrNo"].ToString();
                   lblAgent.Text = Dt.Rows[0]["Agent_Name"].ToString();
                   lblName.Text = Dt.Rows[0]["Customer_Name"].ToString();
                   lblContact.Text = Dt.Rows[0]["Contact"].ToString();
                   lblEamail.Text = Dt.Rows[0]["email"].ToString();
                   lblAltContact.Text = Dt.Rows[0]["Contact_Other"].ToString();
                   lblLang.Text = Dt.Rows[0]["Language"].ToString();
                   lblMake.Text = Dt.Rows[0]["Model"].ToString();
                   lblModel.Text = Dt.Rows[0]["CarMake"].ToString();
                   lblYear.Text = Dt.Rows[0]["CarYear"].ToString();
                   lblLine.Text = Dt.Rows[0]["Line"].ToString();
                   lblTrim.Text = Dt.Rows[0]["Trim"].ToString();
                   lblCallType.Text = Dt.Rows[0]["Process"].ToString();
                   lblLeadChannel.Text = Dt.Rows[0]["Source"].ToString();
                   lblCallStatus.Text = Dt.Rows[0]["CallStatus"].ToString();
                   lblBranch.Text = Dt.Rows[0]["Preferred_Showroom_Location"].ToString();
                   // Setting the list's Text selects the item whose value equals the stored
                   // status.
                   ddlAGTeamStatus.Text = Dt.Rows[0]["ClientStatus"].ToString();
                  
                   txtCallSummary.Text = Dt.Rows[0]["ClientRemarks"].ToString();
                   lblCallRemarks.Text = Dt.Rows[0]["Description"].ToString();
                   lblLeadType.Text = Dt.Rows[0]["LeadStatus"].ToString();
               
                   lbllead.Text = Dt.Rows[0]["Lead_ID"].ToString();
                   lblEmirates.Text = Dt.Rows[0]["Emirates"].ToString();

            }
        }


        /// <summary>
        /// Loads the service lead whose SrNo matches the query string, following the same pattern
        /// as filldata but with the service view's column names. A missing SrNo throws
        /// NullReferenceException here as well.
        /// </summary>
        private void fillServicedata()
        {
            string STRSQL = "";
            // Open the connection if it is closed.
            if (conn != null && conn.State == System.Data.ConnectionState.Closed)
            {
                conn.Open();
            }

            STRSQL = " select  * from CV_EX_SERVICE where SrNo=@SrNo ";
            SqlDataAdapter da = new SqlDataAdapter(STRSQL, conn);
            da.SelectCommand.Parameters.Add("@SrNo", SqlDbType.VarChar).Value = Request.QueryString["SrNo"].ToString();
            DataTable Dt = new DataTable();

            da.Fill(Dt);
            if (Dt.Rows.Count > 0)
            {
                // For service leads, the description, plate and mileage rows are shown, and the
                // trading, selling-type and lead-id rows are hidden.
                desc.Visible = true;
                plate.Visible = true;
                trading1.Visible = false;
                leadtypeSelling.Visible = false;
                calltype.Visible = true;
                camptype.Visible = true;
                leadchannel.Visible = true;
                leadid.Visible = false;
                carmileage.Visible = true;
                hdnClientID.Value = Dt.Rows[0]["Clientid"].ToString();
                lblsrno.Text = Dt.Rows[0]["SrNo"].ToString();
                lblAgent.Text = Dt.Rows[0]["AgentName"].ToString();
                lblName.Text = Dt.Rows[0]["Name"].ToString();
                lblContact.Text = Dt.Rows[0]["PhoneNumber"].ToString();
                lblEamail.Text = Dt.Rows[0]["emailid"].ToString();
                lblAltContact.Text = Dt.Rows[0]["Contact_Other"].ToString();
                lblLang.Text = Dt.Rows[0]["Language"].ToString();
                lblModel.Text = Dt.Rows[0]["Model"].ToString();
                lblPlate.Text = Dt.Rows[0]["Plate"].ToString();
                lblCallType.Text = Dt.Rows[0]["InquiryType"].ToString();
                lblCallStatus.Text = Dt.Rows[0]["CallStatus"].ToString();
                lblBranch.Text = Dt.Rows[0]["Showroom"].ToString();
                ddlAGTeamStatus.Text = Dt.Rows[0]["ClientStatus"].ToString();
               
                txtCallSummary.Text = Dt.Rows[0]["ClientRemarks"].ToString();
                lblCallRemarks.Text = Dt.Rows[0]["Remarks"].ToString();
                lblEmirates.Text = Dt.Rows[0]["Nationality"].ToString();
                lblDesc.Text = Dt.Rows[0]["Description_Hours"].ToString();
                lblService.Text = Dt.Rows[0]["Service_Contract"].ToString();
            }
        }
       
        /// <summary>
        /// Saves the client team's update. If no status was chosen, it shows a message in the popup
        /// and returns before any database work. Otherwise it runs sp_AG_ClientInsert, marks the
        /// source record, and registers the close script. Any exception, including a missing
        /// session agent, is shown in the same popup.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // "Select" is the placeholder item's text; choosing it counts as having no status.
                if (ddlAGTeamStatus.SelectedItem.Text == "Select")
                {
                    mpPopup.Show();
                    lblMP.Text = "Please Select Status";
                    ddlAGTeamStatus.Focus();
                    return;
                }
               
                
                    string SrNoC = "";
                    string Identification = "";
                    int chk = 0;
                    if (conn != null &&
                    conn.State == System.Data.ConnectionState.Closed)
                    {
                        conn.Open();
                    }

                    using (SqlCommand cmd = new SqlCommand("sp_AG_ClientInsert", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;

                        cmd.Parameters.Add("@DataSrNo", SqlDbType.VarChar).Value = lblsrno.Text;
                        cmd.Parameters.Add("@Entity", SqlDbType.VarChar).Value = Entity.Value;
                        cmd.Parameters.Add("@SubEntity", SqlDbType.VarChar).Value = "";
                        // If the session has expired, Session["AgentName"] is null and ToString
                        // throws; the catch reports it in the popup.
                        cmd.Parameters.Add("@ClientTeam", SqlDbType.VarChar).Value = Session["AgentName"].ToString();
                        cmd.Parameters.Add("@ClientRemarks", SqlDbType.VarChar).Value = txtCallSummary.Text;
                        cmd.Parameters.Add("@ClientStatus", SqlDbType.VarChar).Value = ddlAGTeamStatus.SelectedItem.Text;
                        
                        cmd.Parameters.Add("@ID", SqlDbType.VarChar).Value = hdnClientID.Value;
                   
                        cmd.Connection = conn;
                        cmd.ExecuteNonQuery();
                        // The connection must be closed here, because UpdateSalesData and
                        // UpdateServiceData call Open without checking its state.
                        conn.Close();
                    }
                    if (chk == 0)
                    {

                        // Entity still holds the value set on the first load, so the same table
                        // family chosen by Page_Load is updated here.
                        if(Entity.Value=="Sales")
                        {
                            UpdateSalesData();
                        }
                        else if (Entity.Value == "Service")
                        {
                            UpdateServiceData();
                        }
                    
                    // Register the script to close the window
                    ClientScript.RegisterStartupScript(this.GetType(), "closeWindow", "submitAndClose();", true);
                }
            }
            catch (Exception ex)
            {
                // The error text goes into the same popup label used for the missing-status
                // message.
                lblMP.Text = "Error. " + ex.Message;
                mpPopup.Show();
            }
        }


        /// <summary>
        /// Sets ClientUpdate='Y' on the tbl_Exceed_Services row with lblsrno's SrNo. The connection
        /// must be closed on entry, or Open throws InvalidOperationException.
        /// </summary>
        public void UpdateSalesData()
        {
            conn.Open();
            SqlCommand cmd;
            cmd = new SqlCommand("Update tbl_Exceed_Services set ClientUpdate='Y' where SrNo=@SrNo", conn);
            cmd.Parameters.Add("@SrNo", SqlDbType.VarChar).Value = lblsrno.Text;
            cmd.ExecuteNonQuery();
            conn.Close();
        }

        /// <summary>
        /// Sets ClientUpdate='Y' on the tbl_Appointment row with lblsrno's SrNo. Like
        /// UpdateSalesData, it requires the connection to be closed on entry.
        /// </summary>
        public void UpdateServiceData()
        {
            conn.Open();
            SqlCommand cmd;
            cmd = new SqlCommand("Update tbl_Appointment set ClientUpdate='Y' where SrNo=@SrNo", conn);
            cmd.Parameters.Add("@SrNo", SqlDbType.VarChar).Value = lblsrno.Text;
            cmd.ExecuteNonQuery();
            conn.Close();
        }
    }
}
