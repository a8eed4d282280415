/*
 * Shows the campaigns an agent may open as a DataList and redirects to a campaign's URL when one
 * is selected. AssignAccess loads the list once, on the first request, from the campaign table
 * joined to the agent's access rows. dlImages_ItemCommand runs an access query for the chosen
 * item, stores its campaign name in session and redirects to the URL column of the first row. Both
 * methods read Session["AgentName"], which the login page sets.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace TelteVio
{
    public partial class Menu : System.Web.UI.Page
    {
        /// <summary>
        /// Shared connection, opened and closed explicitly around each query on this page.
        /// </summary>
        SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["myConnectionString"].ToString());

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                AssignAccess();
            }
        }
        public void AssignAccess()
        {
            try
            {
                string queryString = "";

                    queryString = "select * from tbl_Campaign a inner join  tbl_CRMAccess b on a.CampID=b.Camp_ID and b.AgentName=@AgentName";
              
                SqlCommand command = new SqlCommand(queryString, conn);
                // Session["AgentName"] must be set; if it is missing, ToString throws and the
                // catch below shows the error as an alert.
                command.Parameters.Add("@AgentName", SqlDbType.VarChar).Value = Session["AgentName"].ToString();
                conn.Open();

                SqlDataAdapter adp = new SqlDataAdapter(command);
                DataTable dt = new DataTable();
                adp.Fill(dt);

                dlImages.DataSource = dt;
                dlImages.DataBind();

               
            }
            catch (Exception exp)
            {
                Response.Write("<script language='javascript'>window.alert('" + HttpUtility.JavaScriptStringEncode("Error. " + exp.Message) + "');</script>");
            }
            finally
            {
                conn.Close();
            }
        }

        protected void dlImages_ItemCommand(object source, DataListCommandEventArgs e)
        {
            if (e.CommandName == "Select")
            {


                ImageButton ibtn;
                ibtn = (ImageButton)e.Item.FindControl("btnApprove");




                string strid;

                ibtn.PostBackUrl = "yourpage.aspx?title='" + ibtn + "'";
                strid = (ibtn.CommandArgument);
                var queryString = "";
                string agentName;
                // The admin user is looked up in the portal access and image tables, limited to
                // Report entries; every other user is checked against the same campaign access
                // join that built the list, narrowed to one campaign.
                if (Session["AgentName"].ToString() == "admin")
                {
                    queryString = @"Select  a.ID,A.Campaign,Active,b.Image,b.URL from t_PortalAccess a inner join tbl_CRMImages b on  a.Campaign=b.Campaign where Agent=@Agent and a.ID=@ID and Type='Report'";
                    agentName = Session["AgentName"].ToString();
                }
                else
                {
                    queryString = @"Select  * from tbl_Campaign a inner join  tbl_CRMAccess b on a.CampID=b.Camp_ID and b.AgentName=@Agent AND campid=@ID";
                    agentName = Session["AgentName"].ToString();
                }
                SqlCommand command = new SqlCommand(queryString, conn);
                command.Parameters.Add("@Agent", SqlDbType.VarChar).Value = agentName;
                command.Parameters.Add("@ID", SqlDbType.VarChar).Value = strid;
                conn.Open();
                SqlDataAdapter adp = new SqlDataAdapter(command);
                DataTable dt = new DataTable();
                adp.Fill(dt);
                conn.Close();
                // With no matching row nothing happens and the page stays as it is, without a
                // message.
                if (dt.Rows.Count > 0)
                {
                    Session["Campaign"] = dt.Rows[0]["Campaign"].ToString();
                    var URL = dt.Rows[0]["URL"].ToString();

                    Response.Redirect(URL);
                }

            }
        }

        protected void dlImages_ItemDataBound(object sender, DataListItemEventArgs e)
        {

        }
    }
}
