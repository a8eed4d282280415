/*
 * Shows a signed-in agent's outbound sales summary and lets the agent drill into lead lists. On
 * first load the session agent name is copied into ViewState and the summary grid GVSearch is
 * filled, and a date-range button can rebind GVSearch from a stored procedure instead. Commands on
 * GVSearch rows fill the second grid gvAGServices with the agent's leads in one call status. A
 * command on a gvAGServices row opens the entry form for that lead in a new window. All queries
 * share the one connection field and are filtered by agent name.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
namespace QuabeTo.TelteVio
{
    public class Ex_OutboundList : System.Web.UI.Page
    {
        /// <summary>
        /// One connection per page instance, built from the "myConnectionString" entry.
        /// SqlDataAdapter.Fill opens it when it is closed and closes it again, so the methods here
        /// never open it themselves.
        /// </summary>
        private SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["myConnectionString"].ToString());
        public string agent;
        public string callsource = "";
        clsFill objfill;

        protected System.Web.UI.WebControls.TextBox txtrangestart;
        protected System.Web.UI.WebControls.TextBox txtrangeend;
        protected System.Web.UI.WebControls.Button btndaterange;
        protected System.Web.UI.WebControls.Label lblMessage;
        protected System.Web.UI.WebControls.GridView GVSearch;
        protected System.Web.UI.WebControls.GridView gvAGServices;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                if (!string.IsNullOrEmpty(Session["AgentName"] as string))
                {
                    // Kept in ViewState so btndaterange_Click can read the agent name on postbacks
                    // without going back to the session.
                    this.ViewState["AgentName"] = Session["AgentName"] as string;
                    OutBoundData();
                }
                else
                {
                    // Any first request without a non-empty string in Session["AgentName"] goes to
                    // the login page; a non-string value counts as missing because of the as cast.
                    Response.Redirect("~/Login.aspx");
                }
            }

        }
        /// <summary>
        /// Binds GVSearch to the agent's rows of Ex_Sales_Pivot. When the query returns no rows the
        /// grid is left unbound, and any database error is shown in lblMessage instead of being
        /// thrown.
        /// </summary>
        public  void OutBoundData()
        {
            try
            {
                string strSearch = "Select  * from Ex_Sales_Pivot where  agent_name=@AgentName";
                SqlCommand cmdSearch = new SqlCommand(strSearch, conn);
                cmdSearch.Parameters.AddWithValue("@AgentName", Session["AgentName"].ToString());
                SqlDataAdapter odbcDACategorySearch = new SqlDataAdapter(cmdSearch);
                DataTable dsSearchResult = new DataTable();
                odbcDACategorySearch.Fill(dsSearchResult);
                if (dsSearchResult.Rows.Count > 0)
                {
                    GVSearch.DataSource = dsSearchResult;
                    GVSearch.DataBind();
                }
            }
            catch(Exception ex)
            {
                lblMessage.Text = "Error. " + ex.Message;
            }
        }

        /// <summary>
        /// Handles the three row commands of GVSearch, which differ only in the CallStatus they
        /// list: NewLead uses 'Not Called', Followups '1' and Appointments '3'. Each records the
        /// clicked row's second cell in Session["OutboundSource"], loads the agent's matching
        /// EX_SALESDetails rows, keeps them in ViewState["Data"] and binds them to gvAGServices.
        /// The agent comes from the session here, not from ViewState, so the session must still
        /// hold it.
        /// </summary>
        protected void GVSearch_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "NewLead")
            {

                //Find Clicked Linkbutton
                LinkButton lb = (LinkButton)e.CommandSource;
                //Find CommsndArgument from LinBbutton
                string srnumber = lb.CommandArgument;
                // The command argument is read as the row index into GVSearch.Rows; a non-numeric
                // argument makes Convert.ToInt32 throw.
                int eIndex = Convert.ToInt32(e.CommandArgument);
                GridViewRow gr = GVSearch.Rows[eIndex];
                // Cells[1].Text is the rendered text of the cell, so it holds a value for a bound
                // field column but not for a template column.
                string srnumber1 = gr.Cells[1].Text;
                Session["OutboundSource"] = srnumber1;
                string agentname = gr.Cells[2].Text;
                SqlCommand cmd = new SqlCommand();
                // The constant empty DataLoadDate column gives every returned row a DataLoadDate
                // column.
                string strSearch = "select SrNo,Customer_Name,Type,Contact_Number,agent_name,Lead_Channel,CallStatus,'' as DataLoadDate from EX_SALESDetails where [CallStatus] ='Not Called' and agent_name=@AgentName ";

                 SqlDataAdapter odbcDACategorySearch = new SqlDataAdapter(strSearch, conn);
                odbcDACategorySearch.SelectCommand.Parameters.AddWithValue("@AgentName", Session["AgentName"].ToString());
                DataSet dsSearchResult = new DataSet();

                odbcDACategorySearch.Fill(dsSearchResult);
                this.ViewState["Data"] = dsSearchResult;
                gvAGServices.DataSource = dsSearchResult;
                gvAGServices.DataBind();
                // This call leaves conn closed whatever state Fill left it in.
                conn.Close();
            }

            if (e.CommandName == "Followups")
            {

                //Find Clicked Linkbutton
                LinkButton lb = (LinkButton)e.CommandSource;
                //Find CommsndArgument from LinBbutton
                string srnumber = lb.CommandArgument;
                int eIndex = Convert.ToInt32(e.CommandArgument);
                GridViewRow gr = GVSearch.Rows[eIndex];
                string srnumber1 = gr.Cells[1].Text;
                Session["OutboundSource"] = srnumber1;
                string agentname = gr.Cells[2].Text;
                SqlCommand cmd = new SqlCommand();
                string strSearch = " select  SrNo,Customer_Name,Type,Contact_Number,agent_name,Lead_Channel,CallStatus,'' as DataLoadDate from EX_SALESDetails  where [CallStatus] ='1'  and agent_name=@AgentName";
                SqlDataAdapter odbcDACategorySearch = new SqlDataAdapter(strSearch, conn);
                odbcDACategorySearch.SelectCommand.Parameters.AddWithValue("@AgentName", Session["AgentName"].ToString());
                DataSet dsSearchResult = new DataSet();

                odbcDACategorySearch.Fill(dsSearchResult);
                this.ViewState["Data"] = dsSearchResult;
                gvAGServices.DataSource = dsSearchResult;
                gvAGServices.DataBind();
                conn.Close();
            }


            if (e.CommandName == "Appointments")
            {

                //Find Clicked Linkbutton
                LinkButton lb = (LinkButton)e.CommandSource;
                //Find CommsndArgument from LinBbutton
                string srnumber = lb.CommandArgument;
                int eIndex = Convert.ToInt32(e.CommandArgument);
                GridViewRow gr = GVSearch.Rows[eIndex];
                string srnumber1 = gr.Cells[1].Text;
                Session["OutboundSource"] = srnumber1;
                string agentname = gr.Cells[2].Text;
                SqlCommand cmd = new SqlCommand();
                string strSearch = " select  SrNo,Customer_Name,Type,Contact_Number,agent_name,Lead_Channel,CallStatus,'' as DataLoadDate from EX_SALESDetails where [CallStatus] ='3' and  agent_name=@AgentName";
                SqlDataAdapter odbcDACategorySearch = new SqlDataAdapter(strSearch, conn);
                odbcDACategorySearch.SelectCommand.Parameters.AddWithValue("@AgentName", Session["AgentName"].ToString());
                DataSet dsSearchResult = new DataSet();

                odbcDACategorySearch.Fill(dsSearchResult);
                this.ViewState["Data"] = dsSearchResult;
                gvAGServices.DataSource = dsSearchResult;
                gvAGServices.DataBind();
                conn.Close();
            }

        }

        /// <summary>
        /// Replaces GVSearch's contents with the result of sp_Ex_LeadsList for the typed start and
        /// end dates and the agent kept in ViewState. The dates go as varchar exactly as typed, so
        /// the procedure does the parsing. The DataSet is also kept in ViewState["Paging"], and
        /// errors appear in lblMessage.
        /// </summary>
        protected void btndaterange_Click(object sender, EventArgs e)
        {
            try
            {
                // The using block disposes only the command; the shared connection field stays
                // usable.
                using (SqlCommand cmddisp = new SqlCommand("sp_Ex_LeadsList", conn))
                {
                    cmddisp.CommandType = CommandType.StoredProcedure;
                    cmddisp.Parameters.Add("@StartDate", SqlDbType.VarChar).Value = txtrangestart.Text;
                    cmddisp.Parameters.Add("@EndDate", SqlDbType.VarChar).Value = txtrangeend.Text;
                    cmddisp.Parameters.Add("@AgentName", SqlDbType.VarChar).Value = this.ViewState["AgentName"].ToString(); 
                    SqlDataAdapter odbcDataAdapter = new SqlDataAdapter(cmddisp);
                    DataSet ds = new DataSet();
                    odbcDataAdapter.Fill(ds);
                    this.ViewState["Paging"] = ds;
                    GVSearch.DataSource = ds;
                    GVSearch.DataBind();
                }

            }
            catch (Exception ex)
            {
                lblMessage.Text = "Error. " + ex.Message;
            }
        }

        /// <summary>
        /// For the srno command, writes a script into the response that opens Ex_Entry.aspx for the
        /// clicked lead in a new window with CallSource=Sales, while this page stays where it is.
        /// </summary>
        protected void gvAGServices_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "srno")
            {
                string lstUrl = Convert.ToString(Request.UrlReferrer);

                //Find Clicked Linkbutton
                LinkButton lb = (LinkButton)e.CommandSource;
                //Find CommsndArgument from LinBbutton
                string srnumber = lb.CommandArgument;
                //Open Edit Form in another browser window
                Response.Write("<script>window.open('Ex_Entry.aspx?srno=" + srnumber + "&CallSource=Sales','_blank');</script>");
            }
        }
    }
}
