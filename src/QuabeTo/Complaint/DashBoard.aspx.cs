/*
 * Shows one agent's complaint dashboard: a grid of complaint rows and three summed counters, both
 * filtered by the agent and an optional date range. Page_Load takes the agent from the query
 * string or, overriding it, the session, and keeps it in ViewState so later postbacks reuse it.
 * loadgrid fills the grid from a stored procedure and caches the whole DataSet in
 * ViewState["Paging"], which SortGridView re-sorts without another database call. loadData totals
 * the counters from a view. Both share one connection field, handled through OpenConection and
 * closeConnection.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Configuration;
using System.Data.SqlClient;

namespace TelteVio.Complaint
{
    public partial class DashBoard : System.Web.UI.Page
    {
        public string agent;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The session value is checked second, so it wins when both are present; if
                // neither exists, ViewState["agent"] stays null and Convert.ToString sends an
                // empty string to the queries below.
                if (Request.QueryString["AgentName"] != null)
                {
                    ViewState["agent"] = Request.QueryString["AgentName"];
                }
                if (!string.IsNullOrEmpty(Session["AgentName"] as string))
                {
                    ViewState["agent"] = Session["AgentName"].ToString();
                }

                // Data loads only on the first request; postbacks rely on the event handlers below
                // to reload.
                loadgrid();
                loadData();
            }
        }

        /// <summary>
        /// One connection per page instance, built from the myConnectionString entry when the page
        /// object is constructed and shared by every query on this page.
        /// </summary>
        SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["myConnectionString"].ToString());

        /// <summary>
        /// Guarded close called from the finally blocks; it acts only when the connection is Open.
        /// </summary>
        public void closeConnection()
        {
            if (conn != null && conn.State == ConnectionState.Open)
            {
                conn.Close();
            }
        }
        /// <summary>
        /// Opens only from the Closed state, so a second call while the connection is open does
        /// nothing.
        /// </summary>
        public void OpenConection()
        {
            if (conn != null && conn.State == ConnectionState.Closed)
            {
                conn.Open();
            }
        }
        /// <summary>
        /// Sends the two date boxes, the agent and the search text to the stored procedure as
        /// strings; empty boxes go as empty strings and the procedure decides what they mean.
        /// </summary>
        protected void loadgrid()
        {
            try
            {   
                using (SqlCommand cmd = new SqlCommand("sp_ComplaintGetData", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add("@StartDate", SqlDbType.VarChar).Value = txtrangestart.Text;
                    cmd.Parameters.Add("@EndDate", SqlDbType.VarChar).Value = txtrangeend.Text;
                    cmd.Parameters.Add("@Agent", SqlDbType.VarChar).Value = Convert.ToString(ViewState["agent"]);
                    cmd.Parameters.Add("@SearchVar", SqlDbType.VarChar).Value = txtSearch.Text;
                    DataSet ds = new DataSet();
                    // Fill opens the shared connection itself when it is closed and closes it
                    // again afterwards, so no OpenConection call is needed here.
                    SqlDataAdapter adapter = new SqlDataAdapter(cmd);
                    adapter.Fill(ds);
                    // The full result is kept in ViewState so sorting can rebind from it, while
                    // paging and searching query again.
                    ViewState["Paging"] = ds;
                    GVSearch.DataSource = ds;
                    GVSearch.DataBind();
                }
            }
            catch (Exception exp)
            {
                throw;
            }
            finally
            {
                closeConnection();
            }
        }
        /// <summary>
        /// Sums the counters over every row returned: a range covering two load dates with Recieved
        /// values 3 and 5 shows 8 in lblDials.
        /// </summary>
        protected void loadData()
        {
            try
            {
                string str;
                // The date filter is dropped only when both boxes are empty; any other combination
                // uses the ranged query, which casts each box value to a date in SQL.
                if (txtrangestart.Text == "" && txtrangeend.Text == "")
                {
                    str = "SELECT * FROM vw_ComplaintCounts where AGENT_NAME =@Agent";
                }
                else
                {
                    str = "SELECT * FROM vw_ComplaintCounts where AGENT_NAME =@Agent and dataloaddate between cast(@StartDate as date) and cast(@EndDate as date)";

                }
                OpenConection();
                SqlDataAdapter adp = new SqlDataAdapter(str, conn);
                // Both date parameters are added even for the unranged query, which ignores them.
                adp.SelectCommand.Parameters.Add("@Agent", SqlDbType.VarChar).Value = Convert.ToString(ViewState["agent"]);
                adp.SelectCommand.Parameters.Add("@StartDate", SqlDbType.VarChar).Value = txtrangestart.Text;
                adp.SelectCommand.Parameters.Add("@EndDate", SqlDbType.VarChar).Value = txtrangeend.Text;
                DataTable dt = new DataTable();
                adp.Fill(dt);
                if (dt.Rows.Count > 0)
                {
                    lblDials.Text = dt.Compute("Sum(Recieved)", "").ToString();
                    lblNew.Text = dt.Compute("Sum(CaseOpen)", "").ToString();
                    lblMeeting.Text = dt.Compute("Sum(CaseClosed)", "").ToString();
                }
                else
                {
                    // With no matching rows, all three counters show zero instead of keeping their
                    // earlier values.
                    lblDials.Text = lblNew.Text = lblMeeting.Text = "0";
                }
            }
            catch (Exception exp)
            {
                // Errors appear as a browser alert, with the message escaped for a JavaScript
                // string literal.
                Response.Write("<script language='javascript'>window.alert('" + HttpUtility.JavaScriptStringEncode("Error. " + exp.Message) + "');</script>");
            }
            finally
            {
                closeConnection();
            }
        }
        /// <summary>
        /// Opens the detail page for the clicked row, passing its serial number, the URL-encoded
        /// agent, and the referring URL with "Agent" replaced by "a".
        /// </summary>
        protected void GVSearch_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "srno")
            {
                string url = Convert.ToString(Request.UrlReferrer);
                LinkButton gvcmd = (LinkButton)e.CommandSource;
                string SrNo = gvcmd.CommandArgument;
                Response.Redirect("Default.aspx?sn=" + SrNo + "&agent=" + HttpUtility.UrlEncode(Convert.ToString(ViewState["agent"])) + "&RedirectUr=" + HttpUtility.UrlEncode(url.Replace("Agent","a")));
            }
        } 
        /// <summary>
        /// Paging queries again instead of using the cached DataSet, so the current date and search
        /// boxes apply to the new page.
        /// </summary>
        protected void GVSearch_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            GVSearch.PageIndex = e.NewPageIndex;
            loadgrid();
        }
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            loadgrid();

        }
        /// <summary>
        /// Direction of the last sort, kept in ViewState and set to Ascending the first time it is
        /// read.
        /// </summary>
        public SortDirection CurrentSortDirection
        {
            get
            {
                if (ViewState["sortDirection"] == null)
                {
                    ViewState["sortDirection"] = SortDirection.Ascending;
                }
                return (SortDirection)ViewState["sortDirection"];
            }
            set
            { ViewState["sortDirection"] = value; }
        }
        /// <summary>
        /// The leading space lets SortGridView append these directly to the column name, giving for
        /// example "Name DESC".
        /// </summary>
        private const string ASCENDING = " ASC";
        private const string DESCENDING = " DESC";
        /// <summary>
        /// Each click flips the stored direction whatever column is clicked, so the first click on
        /// any column sorts descending.
        /// </summary>
        protected void GVSearch_Sorting(object sender, GridViewSortEventArgs e)
        {
            string sortExpression = e.SortExpression;
            if (CurrentSortDirection == SortDirection.Ascending)
            {
                CurrentSortDirection = SortDirection.Descending;
                SortGridView(sortExpression, DESCENDING);
            }
            else
            {
                CurrentSortDirection = SortDirection.Ascending;
                SortGridView(sortExpression, ASCENDING);

            }
        }
        /// <summary>
        /// Sorts the first table of the DataSet cached by loadgrid, so loadgrid must have run on an
        /// earlier request to fill ViewState["Paging"].
        /// </summary>
        private void SortGridView(string sortExpression, string direction)
        {
            object viewList = this.ViewState["Paging"];
            DataTable dt = ((DataSet)viewList).Tables[0];

            DataView dv = new DataView(dt);
            dv.Sort = sortExpression + direction;
            GVSearch.DataSource = dv;
            GVSearch.DataBind();
        }

        /// <summary>
        /// Refreshes the counters and then the grid, so both reflect the new date range.
        /// </summary>
        protected void btndaterange_Click(object sender, EventArgs e)
        {
            loadData();
            loadgrid();
        }
    }
}
