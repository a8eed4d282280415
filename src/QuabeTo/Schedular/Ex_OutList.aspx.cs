/*
 * Lists the signed-in agent's outbound leads for a date range and lets a row be marked as handled.
 * The agent name is taken from Session on the first request and kept in ViewState; loadgrid reads
 * it from there on every later postback. loadgrid binds the grid from sp_Ex_Outbound_LeadsList
 * using the two date text boxes. Confirming a row edit stamps that record as updated, then rebinds
 * the grid.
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
    public partial class Ex_OutList : System.Web.UI.Page
    {
        private clsFill objfill;
        SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["myConnectionString"].ToString());
        public string callsource = "";
        public string agent;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Response.Redirect without a second argument ends the response, so a visitor
                // without a session agent never reaches the loadgrid calls below.
                if (!string.IsNullOrEmpty(Session["AgentName"] as string))
                {
                    // The name is copied into ViewState so postbacks still work after it has been
                    // read once from Session.
                    this.ViewState["AgentName"] = Session["AgentName"] as string;
                    loadgrid();
                }
                else
                {
                    Response.Redirect("~/Login.aspx");
                }
            }
            // This runs on every request, postbacks included, so the grid is rebound before the
            // button and row event handlers run.
            loadgrid();
        }

        public void loadgrid()
        {
            try
            {
                using (SqlCommand cmd = new SqlCommand("sp_Ex_Outbound_LeadsList", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add("@StartDate", SqlDbType.VarChar).Value = txtrangestart.Text;
                    cmd.Parameters.Add("@EndDate", SqlDbType.VarChar).Value = txtrangeend.Text;
                    // If ViewState has no AgentName, ToString throws here; the catch turns that
                    // into an alert.
                    cmd.Parameters.Add("@AgentName", SqlDbType.VarChar).Value = this.ViewState["AgentName"].ToString();

                    DataSet ds = new DataSet();
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);
                    // The whole result set is serialized into the page's view state, so page size
                    // grows with the number of rows.
                    this.ViewState["Paging"] = ds;
                    GVSearch.DataSource = ds;
                    GVSearch.DataBind();

                }
            }
            catch (Exception ex)
            {
                Response.Write("<script language='javascript'>window.alert('" + HttpUtility.JavaScriptStringEncode("Error. " + ex.Message) + "');</script>");
            }
        }

        protected void btndaterange_Click(object sender, EventArgs e)
        {
            loadgrid();
        }

        protected void GVSearch_RowCommand(object sender, GridViewCommandEventArgs e)
        {



        }

        /// <summary>
        /// Reads the record key from the row's lbl_ID label, then sets Updated='Y' and records the
        /// click time as server-local text. It leaves edit mode and rebinds. Convert.ToInt32 throws
        /// on empty or non-numeric label text, and nothing here catches it.
        /// </summary>
        protected void GVSearch_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            Label lblSrNo = GVSearch.Rows[e.RowIndex].FindControl("lbl_ID") as Label;

            conn.Open();
            SqlCommand cmd;
            cmd = new SqlCommand("Update Exceed_Outbound set Updated='Y',ClickedDate=@ClickedDate where SrNo=@SrNo", conn);
            cmd.Parameters.Add("@ClickedDate", SqlDbType.VarChar).Value = System.DateTime.Now.ToString();
            cmd.Parameters.Add("@SrNo", SqlDbType.Int).Value = Convert.ToInt32(lblSrNo.Text);
            cmd.ExecuteNonQuery();
            conn.Close();

            // -1 takes the grid out of edit mode, so the rebind shows the row read-only again.
            GVSearch.EditIndex = -1;

            loadgrid();


        }

        protected void GVSearch_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // The grid must be rebound after setting EditIndex for the row to be rendered with its
            // edit template.
            GVSearch.EditIndex = e.NewEditIndex;
            loadgrid();
        }


    }
}
