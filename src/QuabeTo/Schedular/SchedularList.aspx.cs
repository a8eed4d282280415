/*
 * Lists appointments for one showroom and date in a grid whose rows can be paged, sorted, opened,
 * or have their status edited. Page_Load records the agent the same way as the complaint dashboard
 * and fills the date box with today's UTC date, but loads nothing until the user searches.
 * loadgrid requires a showroom other than the Select placeholder, calls a stored procedure with
 * the date and showroom, and caches the DataSet in ViewState for sorting. The edit, cancel and
 * update handlers set EditIndex and then call loadgrid so the grid is rebound in its new state.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Configuration;
using System.Data.SqlClient;

namespace QuabeTo.Schedular
{
    public partial class SchedularList : System.Web.UI.Page
    {
        /// <summary>
        /// Shared by every query on this page; Fill opens it when closed, and the update handler
        /// opens and closes it explicitly.
        /// </summary>
        SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["myConnectionString"].ToString());

        public string agent;
        /// <summary>
        /// Unlike the dashboard's constants, these have no leading space, because SortGridView
        /// inserts one.
        /// </summary>
        private const string ASCENDING = "ASC";
        private const string DESCENDING = "DESC";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                if (Request.QueryString["AgentName"] != null)
                {
                    ViewState["agent"] = Request.QueryString["AgentName"];
                }
                // The session value wins over the query string when both are set.
                if (!string.IsNullOrEmpty(Session["AgentName"] as string))
                {
                    ViewState["agent"] = Session["AgentName"].ToString();
                }

                // Date part only, written as year-month-day with dashes; the procedure receives it
                // as text.
                DateTime date = DateTime.UtcNow.Date;
                txtrangestart.Text = date.ToString("yyyy-MM-dd");
            }
        }

        public void closeConnection()
        {
            if (conn != null && conn.State == ConnectionState.Open)
            {
                conn.Close();
            }
        }
        public void OpenConection()
        {
            if (conn != null && conn.State == ConnectionState.Closed)
            {
                conn.Open();
            }
        }
        protected void loadgrid()
        {
            // The placeholder text Select means no showroom was chosen, so only a prompt is shown
            // and the grid keeps its current contents.
            if (ddlShowroom.SelectedItem.Text == "Select")
            {
                lblMessage.Text = "Please select Showroom";
            }
            else
            {
                lblMessage.Text = "";
                try
                {
                    using (SqlCommand cmd = new SqlCommand("sp_Sechedular", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add("@Date", SqlDbType.VarChar).Value = txtrangestart.Text;
                        cmd.Parameters.Add("@Showroom", SqlDbType.VarChar).Value = ddlShowroom.SelectedItem.Text;

                        DataSet ds = new DataSet();
                        SqlDataAdapter adapter = new SqlDataAdapter(cmd);
                        adapter.Fill(ds);
                        ViewState["Paging"] = ds;
                        GVSearch.DataSource = ds;
                        GVSearch.DataBind();
                    }
                }
                catch (Exception exp)
                {
                    // Errors appear in the message label, not in a browser alert.
                    lblMessage.Text = "Error. " + exp.Message;
                }
                finally
                {
                    closeConnection();
                }
            }
        }
        protected void loadData()
        {
            try
            {
                string str;
                if (txtrangestart.Text == "")
                {
                    str = "SELECT * FROM vw_ComplaintCounts where AGENT_NAME =@Agent";
                }
                else
                {
                    str = "SELECT * FROM vw_ComplaintCounts where AGENT_NAME =@Agent and dataloaddate between cast(@StartDate as date) and cast(@StartDate as date) ";

                }
                OpenConection();
                SqlDataAdapter adp = new SqlDataAdapter(str, conn);
                // ViewState["agent"] must be set; when it is null, ToString throws and the error
                // goes to lblMessage.
                adp.SelectCommand.Parameters.Add("@Agent", SqlDbType.VarChar).Value = ViewState["agent"].ToString();
                adp.SelectCommand.Parameters.Add("@StartDate", SqlDbType.VarChar).Value = txtrangestart.Text;
                DataTable dt = new DataTable();
                adp.Fill(dt);
                if (dt.Rows.Count > 0)
                {
                    lblDials.Text = dt.Rows[0]["Recieved"].ToString();
                    lblNew.Text = dt.Rows[0]["CaseOpen"].ToString();
                    lblMeeting.Text = dt.Rows[0]["CaseClosed"].ToString();
                }
            }
            catch (Exception exp)
            {
                lblMessage.Text = "Error. " + exp.Message;
            }
            finally
            {
                closeConnection();
            }
        }
        /// <summary>
        /// Handles two commands: srno reloads this page with the row's serial number and the
        /// referrer, and View opens the sales page with the serial number, the agent and the
        /// referrer.
        /// </summary>
        protected void GVSearch_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "srno")
            {
                string url = Convert.ToString(Request.UrlReferrer);
                LinkButton gvcmd = (LinkButton)e.CommandSource;
                string SrNo = gvcmd.CommandArgument;
                Response.Redirect("SchedularList.aspx?sn=" + SrNo + "&RedirectUr=" + HttpUtility.UrlEncode(url.Replace("Agent", "a")));
            }
            if (e.CommandName == "View")
            {
                string url = Convert.ToString(Request.UrlReferrer);
                LinkButton gvcmd = (LinkButton)e.CommandSource;
                string SrNo = gvcmd.CommandArgument;
                Response.Redirect("Sales.aspx?sn=" + SrNo + "&agent=" + HttpUtility.UrlEncode(Convert.ToString(ViewState["agent"])) + "&RedirectUr=" + HttpUtility.UrlEncode(url.Replace("Agent", "a")));
            }
        }

        /// <summary>
        /// Paging runs loadgrid again, so the showroom check and the current date apply to every
        /// page.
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
        /// Same toggle as on the dashboard: the stored direction flips on every click, and the
        /// first click sorts descending.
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
        /// Needs ViewState["Paging"] from an earlier loadgrid; the space between the column and the
        /// direction is added here, giving for example "Name DESC".
        /// </summary>
        private void SortGridView(string sortExpression, string direction)
        {
            object viewList = this.ViewState["Paging"];
            DataTable dt = ((DataSet)viewList).Tables[0];

            DataView dv = new DataView(dt);
            dv.Sort = sortExpression + " " + direction;
            GVSearch.DataSource = dv;
            GVSearch.DataBind();
        }

        /// <summary>
        /// Unlike the dashboard's date button, this refreshes only the grid and not the counters.
        /// </summary>
        protected void btndaterange_Click(object sender, EventArgs e)
        {
            loadgrid();
        }
        /// <summary>
        /// Reads the row's id label and status dropdown, writes the status to tbl_Appointment, then
        /// leaves edit mode and reloads; the label text must parse as an integer or Convert.ToInt32
        /// throws.
        /// </summary>
        protected void GVSearch_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            Label txtSrno = GVSearch.Rows[e.RowIndex].FindControl("lbl_ID") as Label;

            DropDownList ddlstatus = GVSearch.Rows[e.RowIndex].FindControl("ddlStatus") as DropDownList;
            conn.Open();
            SqlCommand objCmd = new SqlCommand("Update tbl_Appointment set App_Status=@Status where SrNo=@SrNo", conn);
            objCmd.Parameters.Add("@Status", SqlDbType.VarChar).Value = ddlstatus.Text;
            objCmd.Parameters.Add("@SrNo", SqlDbType.Int).Value = Convert.ToInt32(txtSrno.Text);
            objCmd.ExecuteNonQuery();
            conn.Close();
            // An EditIndex of -1 returns every row to read-only before the rebind.
            GVSearch.EditIndex = -1;
            loadgrid();
        }

        protected void GVSearch_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
            GVSearch.EditIndex = -1;
            loadgrid();
        }

        protected void GVSearch_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // Setting EditIndex does not redraw the grid on its own; loadgrid rebinds it so the
            // chosen row renders its edit template.
            GVSearch.EditIndex = e.NewEditIndex;
            loadgrid();
        }
        protected void GVSearch_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DropDownList ddlstatus = e.Row.FindControl("ddlStatus") as DropDownList;
            }
        }
    }
}
