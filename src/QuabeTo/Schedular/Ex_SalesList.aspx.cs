/*
 * Lists an agent's sales leads for a typed date range. On the first request the page requires a
 * non-empty AgentName in session, otherwise it redirects to login. It copies that name into
 * ViewState, then LoadData runs sp_Ex_LeadsList with the two date boxes and the agent name and
 * binds the result to GVSearch. The date button runs the query again. A grid command named srno
 * opens the entry page for that row in a new tab. Query errors appear in lblMessage instead of
 * being thrown.
 */
#region

using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using QuabeTo.TelteVio;

#endregion

namespace QuabeTo.TelteVio
{
    public partial class Ex_SalesList : Page
    {
        private clsFill objfill;
        /// <summary>
        /// SqlDataAdapter.Fill opens a closed connection and closes it again, so the code never
        /// opens this connection itself.
        /// </summary>
        private SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["myConnectionString"].ToString());
        public string callsource = "";
        public string agent;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                if (!string.IsNullOrEmpty(Session["AgentName"] as string))
                {
                    // LoadData reads the agent from ViewState, not Session, so this copy must come
                    // first; on postbacks the value comes back with the page state.
                    this.ViewState["AgentName"] = Session["AgentName"] as string;
                    LoadData();
                }
                else
                {
                    Response.Redirect("~/Login.aspx");
                }
            }
        }


        protected void GVSearch_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Only the srno command is handled; any other grid command does nothing.
            if (e.CommandName == "srno")
            {
                string url = Request.UrlReferrer.ToString();
                var lnk = (LinkButton)e.CommandSource;
                string id = lnk.CommandArgument;
                // The script is written ahead of the page markup, and the browser runs it to open
                // Ex_Entry.aspx with this row's argument and a fixed CallSource of Ex_SalesLeads.
                Response.Write("<script>window.open('Ex_Entry.aspx?srno=" + id + "&CallSource=Ex_SalesLeads','_blank');</script>");
            }
        }

        protected void btndaterange_Click(object sender, EventArgs e)
        {
            LoadData();
        }

        public void LoadData()
        {
            try
            {
                using (SqlCommand cmd = new SqlCommand("sp_Ex_LeadsList", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    // The dates go to the procedure as the raw text from the boxes, so empty boxes
                    // send empty strings.
                    cmd.Parameters.Add("@StartDate", SqlDbType.VarChar).Value = txtrangestart.Text;
                    cmd.Parameters.Add("@EndDate", SqlDbType.VarChar).Value = txtrangeend.Text;
                    // If ViewState has no AgentName, this line throws, and the catch below shows
                    // the message.
                    cmd.Parameters.Add("@AgentName", SqlDbType.VarChar).Value = ViewState["AgentName"].ToString();
                    DataSet ds = new DataSet();
                    using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                    {
                        da.Fill(ds);
                    }
                    // The whole DataSet is kept under Paging in ViewState, so it travels to the
                    // browser and back with the page state.
                    ViewState["Paging"] = ds;

                    GVSearch.DataSource = ds;
                    GVSearch.DataBind();
                }
            }
            catch (Exception ex)
            { lblMessage.Text = "Error. " + ex.Message; }
        }
    }
}
