/*
 * Shows one lead record for a chosen business entity and saves the client team's status and
 * remarks for it. On first load, Page_Load copies query string values into page controls and uses
 * Entity and the session LoginType to pick one fill method. That method reads the row matching
 * SrNo from a view, writes its columns into labels, and shows or hides groups of rows. On the save
 * postback, btnSave_Click1 reads those labels back, runs sp_AG_ClientInsert, then sets
 * ClientUpdate in the entity's table. Every step uses the one shared connection, which each opens
 * and closes in turn.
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
    public partial class AGEntitys : System.Web.UI.Page
    {
        /// <summary>
        /// One connection per page instance, built from the myConnectionString entry. Every fill,
        /// save and update method uses it and closes it after its own call, so the next step can
        /// open it again. If the entry is missing, ToString throws as soon as the page is created.
        /// </summary>
        SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["myConnectionString"].ToString());
        string previousurl = "";
        public string agent = "";
        private clsFill objfill;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first GET reads the database. On the save postback, the labels and hidden
            // values written during this pass are read back through view state instead.
            if (!IsPostBack)
            {                
                // These controls hold the query string values across the postback, where
                // btnSave_Click1 tests Entity.Value again to pick the Update method.
                StartDate.Value = Request.QueryString["StartDate"];
                EndDate.Value = Request.QueryString["EndDate"];
                Entity.Value = Request.QueryString["Entity"];
                // The entity name must match exactly, including case. An unknown or missing Entity
                // runs no fill method and leaves the form at its markup defaults.
                if (Entity.Value == "AG Car Service")
                {
                    filldata();
                }
               else if (Entity.Value == "AG Used Car" && Convert.ToString(Session["LoginType"]) == "Buyer_Executive")
                {
                    filldata_Buying();
                }
               else  if (Entity.Value == "AG Used Car" && Convert.ToString(Session["LoginType"]) == "Sales_Executive")
                {
                    filldata_Selling();
                }
                else if (Entity.Value == "Vehicle Testing Centre" )
                {
                    fillVTC();
                }
                else if (Entity.Value == "AG Auto Dealership")
                {
                    fillDealership();
                }
                else if (Entity.Value == "Auto Trading")
                {
                    fillTrading();
                }

            }
            if (IsPostBack)
            {
               
            }
        }
        #region FillData
        /// <summary>
        /// Loads a car service record. It opens the shared connection only if it is closed, reads
        /// the CV_AGCarService rows whose SrNo equals the query parameter, and binds the first row
        /// to the labels. A missing SrNo parameter makes ToString throw, and nothing on the load
        /// path catches it.
        /// </summary>
        private void filldata()
        {
            string query = "";
            if (conn != null && conn.State == ConnectionState.Closed)
            {
                conn.Open();
            }
            query = " select  * from CV_AGCarService where SrNo=@SrNo ";
            // Fill runs on the connection opened above and leaves it open, which is why Close
            // follows it explicitly.
            SqlDataAdapter da_SF = new SqlDataAdapter(query, conn);
            da_SF.SelectCommand.Parameters.AddWithValue("@SrNo", Request.QueryString["SrNo"].ToString());
            DataTable dt_SF = new DataTable();
            da_SF.Fill(dt_SF);
            conn.Close();

            // Only the first row is used. When no row matches, the labels keep their markup text,
            // and a later save sends whatever lblsrno then holds.
            if (dt_SF.Rows.Count > 0)
            {
                // Car service sets every visibility flag the other fill methods set, except app,
                // year, branch and make. Those four stay as the markup defines them.
                trading.Visible = false;
                trading1.Visible = false;
                carcaresub.Visible = true;
                KnowAbout.Visible = true;
                plate.Visible = true;
                UsedCar.Visible = false;
                CustStatus.Visible = true;
                leadtypeSelling.Visible = false;
                calltype.Visible = true;
                camptype.Visible = true;
                leadchannel.Visible = true;
                // The save sends the hidden client id as @ID, and the SrNo, entity and subcategory
                // labels as the other keys. All of them must survive the postback through view
                // state.
                hdnClientID.Value = dt_SF.Rows[0]["Clientid"].ToString();     
                lblsrno.Text = dt_SF.Rows[0]["SrNo"].ToString();
                lblAgent.Text = dt_SF.Rows[0]["Agent_Name"].ToString();
                lblName.Text = dt_SF.Rows[0]["Customer_Name"].ToString();
                lblContact.Text = dt_SF.Rows[0]["Contact_Number"].ToString();
                lblEamail.Text = dt_SF.Rows[0]["email"].ToString();
                lblAltContact.Text = dt_SF.Rows[0]["Contact_Other"].ToString();
                lblLang.Text = dt_SF.Rows[0]["Language"].ToString();
                lblMake.Text = dt_SF.Rows[0]["Vehicle_Make"].ToString();
                lblModel.Text = dt_SF.Rows[0]["Vehicle_Model"].ToString();
                lblYear.Text = dt_SF.Rows[0]["Model_Year"].ToString();
                lblPlate.Text = dt_SF.Rows[0]["Plate_Number"].ToString();
                lblCallType.Text = dt_SF.Rows[0]["Call_Type"].ToString();
                lblLeadChannel.Text = dt_SF.Rows[0]["Lead_Channel"].ToString();
                lblCallStatus.Text = dt_SF.Rows[0]["Call_Status"].ToString();
                // Date and slot are joined with one space. A database null becomes an empty string
                // through ToString, so a missing slot leaves the date followed by a trailing
                // space.
                lblApp.Text = dt_SF.Rows[0]["Appointment_Date"].ToString() + " " + dt_SF.Rows[0]["Timing_Slot"].ToString();
                lblBranch.Text = dt_SF.Rows[0]["Branch"].ToString();                
                lblCustStatus.Text = dt_SF.Rows[0]["CustStatus"].ToString();
                lblAGEntity.Text = dt_SF.Rows[0]["AG_Entity"].ToString();
                lblAGSub.Text = dt_SF.Rows[0]["SubCategory"].ToString();
                lblCarCareSub.Text = dt_SF.Rows[0]["CarCareSub"].ToString();
                // Setting Text on the status list selects the entry whose value matches the stored
                // ClientStatus, so a status saved earlier shows as the current choice.
                ddlAGTeamStatus.Text = dt_SF.Rows[0]["ClientStatus"].ToString();
                txtCallSummary.Text = dt_SF.Rows[0]["ClientRemarks"].ToString();
                lblCallRemarks.Text = dt_SF.Rows[0]["Call_Remarks"].ToString();
                lblDescription.Text = dt_SF.Rows[0]["Description"].ToString();
                lblHow.Text = dt_SF.Rows[0]["KnowAbout"].ToString();
                lblCampaignType.Text = dt_SF.Rows[0]["Campaign_Type"].ToString();
            }
        }

        /// <summary>
        /// Same read-and-bind steps as filldata, but against CV_AGUsedCarBuying. It differs in
        /// which groups it shows, reads CallStatus instead of Call_Status, and also fills specs,
        /// mileage and expected value.
        /// </summary>
        private void filldata_Buying()
        {
            string query = "";
            if (conn != null && conn.State == ConnectionState.Closed)
            {
                conn.Open();
            }
            query = " select  * from CV_AGUsedCarBuying where SrNo=@SrNo ";
            SqlDataAdapter da_SF = new SqlDataAdapter(query, conn);
            da_SF.SelectCommand.Parameters.AddWithValue("@SrNo", Request.QueryString["SrNo"].ToString());
            DataTable dt_SF = new DataTable();
            da_SF.Fill(dt_SF);
            conn.Close();

            if (dt_SF.Rows.Count > 0)
            {
                trading.Visible = false;
                trading1.Visible = false;
                carcaresub.Visible = false;
                KnowAbout.Visible = false;
                plate.Visible = false;
                // The UsedCar group is shown for buying leads, while plate, car care, know-about
                // and customer status are hidden.
                UsedCar.Visible = true;
                CustStatus.Visible = false;
                leadtypeSelling.Visible = false;
                calltype.Visible = true;
                camptype.Visible = true;
                leadchannel.Visible = true;
                hdnClientID.Value = dt_SF.Rows[0]["Clientid"].ToString();
                lblsrno.Text = dt_SF.Rows[0]["SrNo"].ToString();
                lblAgent.Text = dt_SF.Rows[0]["Agent_Name"].ToString();
                lblName.Text = dt_SF.Rows[0]["Customer_Name"].ToString();
                lblContact.Text = dt_SF.Rows[0]["Contact_Number"].ToString();
                lblEamail.Text = dt_SF.Rows[0]["email"].ToString();
                lblAltContact.Text = dt_SF.Rows[0]["Contact_Other"].ToString();
                lblLang.Text = dt_SF.Rows[0]["Language"].ToString();
                lblMake.Text = dt_SF.Rows[0]["Vehicle_Make"].ToString();
                lblModel.Text = dt_SF.Rows[0]["Vehicle_Model"].ToString();
                lblYear.Text = dt_SF.Rows[0]["Model_Year"].ToString();
                lblCallType.Text = dt_SF.Rows[0]["Call_Type"].ToString();
                lblLeadChannel.Text = dt_SF.Rows[0]["Lead_Channel"].ToString();
                lblCallStatus.Text = dt_SF.Rows[0]["CallStatus"].ToString();
                // A single Preferred_Date_Time column takes the place of the date and slot pair
                // used for car service.
                lblApp.Text = dt_SF.Rows[0]["Preferred_Date_Time"].ToString();
                lblBranch.Text = dt_SF.Rows[0]["Branch"].ToString();

                lblAGEntity.Text = dt_SF.Rows[0]["AG_Entity"].ToString();
                // Fixed subcategory text, which the save later sends as @SubEntity for this
                // record.
                lblAGSub.Text = "Buying Cars";
                ddlAGTeamStatus.Text = dt_SF.Rows[0]["ClientStatus"].ToString();
                txtCallSummary.Text = dt_SF.Rows[0]["ClientRemarks"].ToString();
                lblCallRemarks.Text = dt_SF.Rows[0]["Call_Remarks"].ToString();
                lblVehicleSpecs.Text = dt_SF.Rows[0]["Vehicle_Specs"].ToString();
                lblMileage.Text = dt_SF.Rows[0]["Mileage"].ToString();
                lblCampaignType.Text = dt_SF.Rows[0]["Campaign_Type"].ToString();
                lblExpectedValue.Text = dt_SF.Rows[0]["Expected_Value"].ToString();
            }
        }

        /// <summary>
        /// Selling-side variant reading CV_AGUsedCarSelling. It shows the lead type group instead
        /// of UsedCar and sets the fixed subcategory Selling Cars.
        /// </summary>
        private void filldata_Selling()
        {
            string query = "";
            if (conn != null && conn.State == ConnectionState.Closed)
            {
                conn.Open();
            }
            query = " select  * from CV_AGUsedCarSelling where SrNo=@SrNo ";
            SqlDataAdapter da_SF = new SqlDataAdapter(query, conn);
            da_SF.SelectCommand.Parameters.AddWithValue("@SrNo", Request.QueryString["SrNo"].ToString());
            DataTable dt_SF = new DataTable();
            da_SF.Fill(dt_SF);
            conn.Close();

            if (dt_SF.Rows.Count > 0)
            {
                trading.Visible = false;
                trading1.Visible = false;
                carcaresub.Visible = false;
                KnowAbout.Visible = false;
                plate.Visible = false;
                UsedCar.Visible = false;
                CustStatus.Visible = false;
                leadtypeSelling.Visible = true;
                calltype.Visible = true;
                camptype.Visible = true;
                leadchannel.Visible = true;
                hdnClientID.Value = dt_SF.Rows[0]["Clientid"].ToString();
                lblsrno.Text = dt_SF.Rows[0]["SrNo"].ToString();
                lblAgent.Text = dt_SF.Rows[0]["Agent_Name"].ToString();
                lblName.Text = dt_SF.Rows[0]["Customer_Name"].ToString();
                lblContact.Text = dt_SF.Rows[0]["Contact_Number"].ToString();
                lblEamail.Text = dt_SF.Rows[0]["email"].ToString();
                lblAltContact.Text = dt_SF.Rows[0]["Contact_Other"].ToString();
                lblLang.Text = dt_SF.Rows[0]["Language"].ToString();
                lblMake.Text = dt_SF.Rows[0]["Vehicle_Make"].ToString();
                lblModel.Text = dt_SF.Rows[0]["Vehicle_Model"].ToString();
                lblYear.Text = dt_SF.Rows[0]["Model_Year"].ToString();
                lblCallType.Text = dt_SF.Rows[0]["Call_Type"].ToString();
                lblLeadChannel.Text = dt_SF.Rows[0]["Lead_Channel"].ToString();
                lblCallStatus.Text = dt_SF.Rows[0]["CallStatus"].ToString();
                lblApp.Text = dt_SF.Rows[0]["Preferred_Date_Time"].ToString();
                lblBranch.Text = dt_SF.Rows[0]["Branch"].ToString();

                lblAGEntity.Text = dt_SF.Rows[0]["AG_Entity"].ToString();
                lblAGSub.Text = "Selling Cars";
                lblCampaignType.Text = dt_SF.Rows[0]["Campaign_Type"].ToString();
                ddlAGTeamStatus.Text = dt_SF.Rows[0]["ClientStatus"].ToString();
                txtCallSummary.Text = dt_SF.Rows[0]["ClientRemarks"].ToString();
                lblCallRemarks.Text = dt_SF.Rows[0]["Call_Remarks"].ToString();
                // LeadType is read only for selling leads and goes into the group made visible
                // above.
                lblLeadType.Text = dt_SF.Rows[0]["LeadType"].ToString();
            }
        }

        /// <summary>
        /// Vehicle testing variant reading CV_AG_VTC, whose columns have other names (make, Model,
        /// PlateNumber, AppointmentDate, CallRemark). It hides the call type, campaign and lead
        /// channel groups.
        /// </summary>
        private void fillVTC()
        {
            string query = "";
            if (conn != null && conn.State == ConnectionState.Closed)
            {
                conn.Open();
            }
            query = " select  * from CV_AG_VTC where SrNo=@SrNo ";
            SqlDataAdapter da_SF = new SqlDataAdapter(query, conn);
            da_SF.SelectCommand.Parameters.AddWithValue("@SrNo", Request.QueryString["SrNo"].ToString());
            DataTable dt_SF = new DataTable();
            da_SF.Fill(dt_SF);
            conn.Close();

            if (dt_SF.Rows.Count > 0)
            {
                trading.Visible = false;
                trading1.Visible = false;
                carcaresub.Visible = false;
                KnowAbout.Visible = false;
                plate.Visible = true;
                UsedCar.Visible = false;
                CustStatus.Visible = false;
                leadtypeSelling.Visible = false;
                calltype.Visible = false;
                camptype.Visible = false;
                leadchannel.Visible = false;
                hdnClientID.Value = dt_SF.Rows[0]["Clientid"].ToString();
                lblsrno.Text = dt_SF.Rows[0]["SrNo"].ToString();
                lblAgent.Text = dt_SF.Rows[0]["Agent_Name"].ToString();
                lblName.Text = dt_SF.Rows[0]["Customer_Name"].ToString();
                lblContact.Text = dt_SF.Rows[0]["Contact_Number"].ToString();
                lblEamail.Text = dt_SF.Rows[0]["email"].ToString();
                lblAltContact.Text = dt_SF.Rows[0]["Contact_Other"].ToString();
                lblLang.Text = dt_SF.Rows[0]["Language"].ToString();
                lblMake.Text = dt_SF.Rows[0]["make"].ToString();
                lblModel.Text = dt_SF.Rows[0]["Model"].ToString();
                lblYear.Text = dt_SF.Rows[0]["Model_Year"].ToString();
                lblPlate.Text = dt_SF.Rows[0]["PlateNumber"].ToString();
                lblCallStatus.Text = dt_SF.Rows[0]["CallStatus"].ToString();
                lblApp.Text = dt_SF.Rows[0]["AppointmentDate"].ToString() + " " + dt_SF.Rows[0]["AppointmentTime"].ToString();
                lblBranch.Text = dt_SF.Rows[0]["Branch"].ToString();

                // The entity label is a fixed string here, not a column. It equals the Entity
                // value that the save compares against.
                lblAGEntity.Text = "Vehicle Testing Centre";
                lblAGSub.Text = dt_SF.Rows[0]["TestingType"].ToString();
                ddlAGTeamStatus.Text = dt_SF.Rows[0]["ClientStatus"].ToString();
                txtCallSummary.Text = dt_SF.Rows[0]["ClientRemarks"].ToString();
                lblCallRemarks.Text = dt_SF.Rows[0]["CallRemark"].ToString();
            }
        }

        /// <summary>
        /// Dealership variant reading CV_AG_Dealership. It also hides the appointment, year, branch
        /// and make groups.
        /// </summary>
        private void fillDealership()
        {
            string query = "";
            if (conn != null && conn.State == ConnectionState.Closed)
            {
                conn.Open();
            }
            query = " select  * from CV_AG_Dealership where SrNo=@SrNo ";
            SqlDataAdapter da_SF = new SqlDataAdapter(query, conn);
            da_SF.SelectCommand.Parameters.AddWithValue("@SrNo", Request.QueryString["SrNo"].ToString());
            DataTable dt_SF = new DataTable();
            da_SF.Fill(dt_SF);
            conn.Close();

            if (dt_SF.Rows.Count > 0)
            {
                trading.Visible = false;
                trading1.Visible = false;
                app.Visible = false;
                year.Visible = false;
                branch.Visible = false;
                make.Visible = false;
                carcaresub.Visible = false;
                KnowAbout.Visible = false;
                plate.Visible = false;
                UsedCar.Visible = false;
                CustStatus.Visible = false;
                leadtypeSelling.Visible = false;
                calltype.Visible = false;
                camptype.Visible = false;
                leadchannel.Visible = false;
                
                hdnClientID.Value = dt_SF.Rows[0]["Clientid"].ToString();
                lblsrno.Text = dt_SF.Rows[0]["SrNo"].ToString();
                lblAgent.Text = dt_SF.Rows[0]["Agent_Name"].ToString();
                lblName.Text = dt_SF.Rows[0]["Customer_Name"].ToString();
                // Dealership and trading rows keep the main number in Mobile_Number, which fills
                // the same contact label as Contact_Number does elsewhere.
                lblContact.Text = dt_SF.Rows[0]["Mobile_Number"].ToString();
                lblEamail.Text = dt_SF.Rows[0]["email"].ToString();
                lblAltContact.Text = dt_SF.Rows[0]["Contact_Other"].ToString();
                lblLang.Text = dt_SF.Rows[0]["Language"].ToString();
                lblModel.Text = dt_SF.Rows[0]["Model"].ToString();
                lblCallStatus.Text = dt_SF.Rows[0]["CallStatus"].ToString();

                lblAGEntity.Text = dt_SF.Rows[0]["AG_Entity"].ToString();
                lblAGSub.Text = dt_SF.Rows[0]["DealershipType"].ToString();
                ddlAGTeamStatus.Text = dt_SF.Rows[0]["ClientStatus"].ToString();
                txtCallSummary.Text = dt_SF.Rows[0]["ClientRemarks"].ToString();
                lblCallRemarks.Text = dt_SF.Rows[0]["Call_Remarks"].ToString();
            }
        }

        /// <summary>
        /// Trading variant reading CV_AG_Trading, and the only one that shows the trading and
        /// trading1 groups. It also fills units sold, nationality, calling and source country, line
        /// and trim.
        /// </summary>
        private void fillTrading()
        {
            string query = "";
            if (conn != null && conn.State == ConnectionState.Closed)
            {
                conn.Open();
            }
            query = " select  * from CV_AG_Trading where SrNo=@SrNo ";
            SqlDataAdapter da_SF = new SqlDataAdapter(query, conn);
            da_SF.SelectCommand.Parameters.AddWithValue("@SrNo", Request.QueryString["SrNo"].ToString());
            DataTable dt_SF = new DataTable();
            da_SF.Fill(dt_SF);
            conn.Close();

            if (dt_SF.Rows.Count > 0)
            {
                trading.Visible = true;
                trading1.Visible = true;
                // Year, make and lead channel are not set here, so they keep whatever visibility
                // the markup gives them.
                app.Visible = false;                
                branch.Visible = false;                
                carcaresub.Visible = false;
                KnowAbout.Visible = false;
                plate.Visible = false;
                UsedCar.Visible = false;
                CustStatus.Visible = false;
                leadtypeSelling.Visible = false;
                calltype.Visible = false;
                camptype.Visible = false;                
                hdnClientID.Value = dt_SF.Rows[0]["Clientid"].ToString();
                lblsrno.Text = dt_SF.Rows[0]["SrNo"].ToString();
                lblAgent.Text = dt_SF.Rows[0]["Agent_Name"].ToString();
                lblName.Text = dt_SF.Rows[0]["Customer_Name"].ToString();
                lblContact.Text = dt_SF.Rows[0]["Mobile_Number"].ToString();
                lblEamail.Text = dt_SF.Rows[0]["email"].ToString();
                lblAltContact.Text = dt_SF.Rows[0]["Contact_Other"].ToString();
                lblLang.Text = dt_SF.Rows[0]["Language"].ToString();
                lblMake.Text = dt_SF.Rows[0]["make"].ToString();
                lblModel.Text = dt_SF.Rows[0]["Model"].ToString();
                // Trading rows keep the year in a column named Year, not Model_Year.
                lblYear.Text = dt_SF.Rows[0]["Year"].ToString();
                lblLeadChannel.Text = dt_SF.Rows[0]["Lead_Channel"].ToString();
                lblCallStatus.Text = dt_SF.Rows[0]["CallStatus"].ToString();
                lblAGEntity.Text = dt_SF.Rows[0]["AG_Entity"].ToString();
                lblAGSub.Text = dt_SF.Rows[0]["TradingType"].ToString();
                ddlAGTeamStatus.Text = dt_SF.Rows[0]["ClientStatus"].ToString();
                txtCallSummary.Text = dt_SF.Rows[0]["ClientRemarks"].ToString();
                lblCallRemarks.Text = dt_SF.Rows[0]["Call_Remarks"].ToString();
                lblUnit.Text = dt_SF.Rows[0]["Units_Sold"].ToString();
                lblNationality.Text = dt_SF.Rows[0]["Nationality"].ToString();
                lblCalling.Text = dt_SF.Rows[0]["CallingCountry"].ToString();
                lblSource.Text = dt_SF.Rows[0]["Source_Country"].ToString();
                lblLine.Text = dt_SF.Rows[0]["Line"].ToString();
                lblTrim.Text = dt_SF.Rows[0]["Trim"].ToString();
            }
        }
        #endregion
        #region Save
        /// <summary>
        /// Saves the client team's decision in four steps: check the status choice, call
        /// sp_AG_ClientInsert with the displayed record's keys, flag the source row, then have the
        /// browser run submitAndClose. Any exception closes the connection and shows its message in
        /// the popup instead.
        /// </summary>
        protected void btnSave_Click1(object sender, EventArgs e)
        {
            try
            {
                // The placeholder entry is recognised by its display text. Choosing it shows the
                // popup and stops before any database call.
                if (ddlAGTeamStatus.SelectedItem.Text== "Select")
                {
                    mpPopup.Show();
                    lblMP.Text = "Please Select Status";
                    ddlAGTeamStatus.Focus();

                    // Returning here re-renders the postback without reloading data, so the typed
                    // remarks and the labels stay as they were.
                    return;

                }
                string Query = "";
                string ret = "";
                int chk = 0;
                // The connection is opened only when it is closed.
                if (conn != null && conn.State == ConnectionState.Closed)
                {
                    conn.Open();
                }
                using (SqlCommand cmd1 = new SqlCommand("sp_AG_ClientInsert", conn))
                {
                    cmd1.CommandType = CommandType.StoredProcedure;
                    // The keys sent come from labels filled on first load, not from the query
                    // string, so the save applies to whatever record the form showed.
                    cmd1.Parameters.Add("@DataSrNo", SqlDbType.VarChar).Value = lblsrno.Text;                        
                    cmd1.Parameters.Add("@Entity", SqlDbType.VarChar).Value = lblAGEntity.Text;
                    cmd1.Parameters.Add("@SubEntity", SqlDbType.VarChar).Value = lblAGSub.Text;
                    // A missing AgentName session value throws here, before the procedure runs,
                    // and ends in the catch popup.
                    cmd1.Parameters.Add("@ClientTeam", SqlDbType.VarChar).Value = Session["AgentName"].ToString();
                    cmd1.Parameters.Add("@ClientRemarks", SqlDbType.VarChar).Value = txtCallSummary.Text;
                    // The status is sent by its display text, not by its item value.
                    cmd1.Parameters.Add("@ClientStatus", SqlDbType.VarChar).Value = ddlAGTeamStatus.SelectedItem.Text;
                    // @ID comes from the hidden field written by the fill method. If no row was
                    // loaded, it keeps its markup value.
                    cmd1.Parameters.Add("@ID", SqlDbType.VarChar).Value = hdnClientID.Value;                        
                    cmd1.Connection = conn;                        
                    cmd1.ExecuteNonQuery();
                    // This Close is required. Each Update method calls Open on the same connection
                    // without checking its state, and Open on an already open SqlConnection
                    // throws.
                    conn.Close();
                }
                if (chk == 0)
                {
                    // The flag update repeats Page_Load's entity and role tests, using the
                    // persisted Entity value and the session. A null LoginType throws on ToString
                    // here after the procedure has already run, so the insert stands, the row
                    // stays unflagged, and the popup shows the error.
                    if (Entity.Value == "AG Car Service")
                    {
                        UpdateServiceData();
                    }
                    else if (Entity.Value == "AG Used Car" && Session["LoginType"].ToString() == "Buyer_Executive")
                    {
                        UpdateBuyingData();
                    }
                    else if (Entity.Value == "AG Used Car" && Session["LoginType"].ToString() == "Sales_Executive")
                    {
                        UpdateSellingData();
                    }
                    if (Entity.Value == "Vehicle Testing Centre")
                    {
                        UpdateVTCData();
                    }
                    // Both AG Auto Dealership and Auto Trading records are flagged through
                    // UpdateDealershipData, so both update tbl_AG_Autodealership.
                    if (Entity.Value == "AG Auto Dealership" || Entity.Value == "Auto Trading")
                    {
                        UpdateDealershipData();
                    }
                    // Registered only when the flag update finishes without an exception. The
                    // returned page then calls submitAndClose when it loads.
                    ClientScript.RegisterStartupScript(this.GetType(), "closeWindow", "submitAndClose();", true);
                }
            }
            catch (Exception ex)
            {
                // Returns the shared connection to closed whichever step failed. Closing an
                // already closed SqlConnection does not throw.
                conn.Close();
                lblMP.Text = "Error. " + ex.Message;
                mpPopup.Show();
                
            }
        }

        /// <summary>
        /// Marks the car service row for the displayed SrNo as updated by the client team. Open is
        /// called without a state check, so the connection must already be closed.
        /// </summary>
        public void UpdateServiceData()
        {
            conn.Open();
            // SrNo comes from the label text, so AddWithValue sends it as a string parameter.
            SqlCommand cmd = new SqlCommand("Update tbl_AG_Services set ClientUpdate='Y' where SrNo=@SrNo", conn);
            cmd.Parameters.AddWithValue("@SrNo", lblsrno.Text);
            cmd.ExecuteNonQuery();
            conn.Close();
        }

        /// <summary>
        /// Buying counterpart that sets ClientUpdate to 'Y' in tbl_AG_BuyingCars for the displayed
        /// SrNo.
        /// </summary>
        public void UpdateBuyingData()
        {
            conn.Open();
            SqlCommand cmd = new SqlCommand("Update tbl_AG_BuyingCars set ClientUpdate='Y' where SrNo=@SrNo", conn);
            cmd.Parameters.AddWithValue("@SrNo", lblsrno.Text);
            cmd.ExecuteNonQuery();
            conn.Close();
        }
        /// <summary>
        /// Runs the same tbl_AG_BuyingCars update as UpdateBuyingData for the displayed SrNo.
        /// </summary>
        public void UpdateSellingData()
        {
            conn.Open();
            SqlCommand cmd = new SqlCommand("Update tbl_AG_BuyingCars set ClientUpdate='Y' where SrNo=@SrNo", conn);
            cmd.Parameters.AddWithValue("@SrNo", lblsrno.Text);
            cmd.ExecuteNonQuery();
            conn.Close();
        }

        /// <summary>
        /// Sets ClientUpdate to 'Y' in tbl_AGVehicleTesting for the displayed SrNo.
        /// </summary>
        public void UpdateVTCData()
        {
            conn.Open();
            SqlCommand cmd = new SqlCommand("Update tbl_AGVehicleTesting set ClientUpdate='Y' where SrNo=@SrNo", conn);
            cmd.Parameters.AddWithValue("@SrNo", lblsrno.Text);
            cmd.ExecuteNonQuery();
            conn.Close();
        }
        /// <summary>
        /// Sets ClientUpdate to 'Y' in tbl_AG_Autodealership for the displayed SrNo. If no row
        /// matches, ExecuteNonQuery affects zero rows and raises no error.
        /// </summary>
        public void UpdateDealershipData()
        {
            conn.Open();
            SqlCommand cmd = new SqlCommand("Update tbl_AG_Autodealership set ClientUpdate='Y' where SrNo=@SrNo", conn);
            cmd.Parameters.AddWithValue("@SrNo", lblsrno.Text);
            cmd.ExecuteNonQuery();
            conn.Close();
        }
        #endregion

    }
}
