/*
 * Lists service leads for the logged-in agent over a chosen date range and lets the user open a
 * lead's appointment page in a new window. Page_Load only checks the session and copies the agent
 * name into ViewState, so nothing is queried until btndaterange_Click runs the stored procedure
 * with both text box dates and that saved name. GVSearch_RowCommand then answers a row link by
 * writing a window.open script.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;
using System.Data;

namespace QuabeTo.Schedular
{
    public partial class Ex_ServiceList : System.Web.UI.Page
    {
        private SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["myConnectionString"].ToString());
        public string agent;
        public string callsource = "";
        clsFill objfill;
        protected void Page_Load(object sender, EventArgs e)
        {


            // The session check runs only on the first GET; postbacks depend on the agent name
            // already saved in ViewState.
            if (!IsPostBack)
            {
                if (!string.IsNullOrEmpty(Session["AgentName"] as string))
                {
                    ViewState["AgentName"] = Session["AgentName"] as string;
                }
                else
                {
                    Response.Redirect("~/Login.aspx");
                }
            }
        }

        
        protected void btndaterange_Click(object sender, EventArgs e)
        {
            try
            {

                using (SqlCommand cmd = new SqlCommand("sp_Ex_ServiceLeadsList", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add("@StartDate", SqlDbType.VarChar).Value = txtrangestart.Text;
                    cmd.Parameters.Add("@EndDate", SqlDbType.VarChar).Value = txtrangeend.Text;
                    // Taken from ViewState rather than Session, so the name read at first load is
                    // reused on every postback.
                    cmd.Parameters.Add("@AgentName", SqlDbType.VarChar).Value = ViewState["AgentName"].ToString();


                    DataSet ds = new DataSet();
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    // Fill opens and closes conn itself when it starts closed, so no explicit Open
                    // is needed.
                    da.Fill(ds);
                    ViewState["Paging"] = ds;

                    GVSearch.DataSource = ds;
                    GVSearch.DataBind();


                }
            }
            catch (Exception ex)
            {
                
                
            }

        }
        protected void GVSearch_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "srno")
            {
                
                System.Web.UI.WebControls.LinkButton lnk = (System.Web.UI.WebControls.LinkButton)e.CommandSource;
                // CommandArgument carries the row's serial number, which becomes the sn query
                // value.
                string serialnum = lnk.CommandArgument;
                Response.Write("<script>window.open('E_Appointment.aspx?sn="+serialnum+"&CallSource=Ex_ServiceLeads','_blank');</script>");
            }
        }
    }
}
