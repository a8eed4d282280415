/*
 * Checks a user name and password against the m_user table and, on a match, stores the user's
 * name, login type and entity in session and redirects by role. Page_Load clears the session on
 * every fresh visit, so any earlier login is dropped before a new attempt. The redirect chain is
 * tested top to bottom and the first matching condition picks the landing page; several entity
 * values are rewritten to a shared entity name before the redirect. A failed match keeps the user
 * on the page with both boxes marked red.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace TelteVio
{
    public partial class Login : System.Web.UI.Page
    {
        /// <summary>
        /// Connection from the myConnectionString setting; the adapter's Fill opens and closes it
        /// around the single query.
        /// </summary>
        SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["myConnectionString"].ToString());

        protected void Page_Load(object sender, EventArgs e)
        {
            if(!IsPostBack)
            {
                // Clearing on the first load means that opening this page logs out the previous
                // user.
                Session.Clear();
                txtUserName.Text = "";
                txtPassword.Text = "";
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // Any row matching both values counts as a successful login, and only the first row's
            // columns are read below.
            string sqlquery = "Select * from m_user where UserName=@UserName and Password=@Password";
            SqlDataAdapter adp = new SqlDataAdapter(sqlquery, conn);
            adp.SelectCommand.Parameters.Add("@UserName", SqlDbType.VarChar).Value = txtUserName.Text;
            // The password is trimmed before the comparison while the user name is sent as typed;
            // the name stored in session on the next lines is the trimmed one.
            adp.SelectCommand.Parameters.Add("@Password", SqlDbType.VarChar).Value = txtPassword.Text.Trim();
            DataTable dt = new DataTable();
            adp.Fill(dt);
            if (dt.Rows.Count > 0)
            {
                Session["AgentName"] = txtUserName.Text.Trim();
                Session["LoginType"] = dt.Rows[0]["LoginType"].ToString();
                Session["Entity"] = dt.Rows[0]["Entity"].ToString();
                // The login type is tested before any entity, so an Ex_ServiceAdvisor goes to the
                // scheduler list whatever its entity is.
                if (Session["LoginType"].ToString() == "Ex_ServiceAdvisor")
                {
                    Response.Redirect("Schedular/SchedularList.aspx");
                }
                else if (Session["Entity"].ToString() == "Vehicle Testing Centre")
                {
                    Response.Redirect("TelteVio/AG_LeadsList_TeamNew.aspx");
                }
                else if (Session["Entity"].ToString() == "Sales")
                {
                    Response.Redirect("Schedular/Ex_TeamSalesListNew.aspx");
                }
                else if (Session["Entity"].ToString() == "Service")
                {
                    Response.Redirect("Schedular/Ex_TeamServiceListNew.aspx");
                }
                else if (Session["Entity"].ToString() == "Spare parts")
                {
                    Response.Redirect("Schedular/Ex_TeamServiceListNew.aspx");
                }
                else if (Session["Entity"].ToString() == "AGService_Deira")
                {
                    // Several branch entity values are replaced by one shared entity name, so
                    // later pages treat all of these branches as a single entity.
                    Session["Entity"] = "AG Car Service";
                    Response.Redirect("TelteVio/AG_LeadsList_TeamNew.aspx");
                }
                else if (Session["Entity"].ToString() == "AGService_DIP")
                {
                    Session["Entity"] = "AG Car Service";
                    Response.Redirect("TelteVio/AG_LeadsList_TeamNew.aspx");
                }
                else if (Session["Entity"].ToString() == "AGService_Mamzar")
                {
                    Session["Entity"] = "AG Car Service";
                    Response.Redirect("TelteVio/AG_LeadsList_TeamNew.aspx");
                }
                else if (Session["Entity"].ToString() == "AGService_AUH")
                {
                    Session["Entity"] = "AG Car Service";
                    Response.Redirect("TelteVio/AG_LeadsList_TeamNew.aspx");
                }
                else if (Session["Entity"].ToString() == "AGService_AlQuoz")
                {
                    Session["Entity"] = "AG Car Service";
                    Response.Redirect("TelteVio/AG_LeadsList_TeamNew.aspx");
                }
                else if (Session["Entity"].ToString() == "AGService_AlAin")
                {
                    Session["Entity"] = "AG Car Service";
                    Response.Redirect("TelteVio/AG_LeadsList_TeamNew.aspx");
                }
                else if (Session["Entity"].ToString() == "AGService_RAQ")
                {
                    Session["Entity"] = "AG Car Service";
                    Response.Redirect("TelteVio/AG_LeadsList_TeamNew.aspx");
                }
                else if (Session["Entity"].ToString() == "AGService_Sharjah")
                {
                    Session["Entity"] = "AG Car Service";
                    Response.Redirect("TelteVio/AG_LeadsList_TeamNew.aspx");
                }
                else if (Session["Entity"].ToString() == "AG Used Car")
                {
                    Response.Redirect("TelteVio/AG_LeadsList_TeamNew.aspx");
                }
                else if (Session["Entity"].ToString() == "Auto Trading_V")
                {
                    // The two trading entity variants are merged into one entity name in the same
                    // way.
                    Session["Entity"] = "Auto Trading";
                    Response.Redirect("TelteVio/AG_LeadsList_TeamNew.aspx");
                }
                else if (Session["Entity"].ToString() == "Auto Trading_P")
                {
                    Session["Entity"] = "Auto Trading";
                    Response.Redirect("TelteVio/AG_LeadsList_TeamNew.aspx");
                }
                else if (Session["LoginType"].ToString() == "AGAdmin" || Session["LoginType"].ToString() == "DDAdmin")
                {
                    Response.Redirect("TelteVio/AG_LeadsList_TL.aspx");
                }
                else if (Session["Entity"].ToString() == "AGDealership_K")
                {
                    Session["Entity"] = "AG Auto Dealership";
                    Response.Redirect("TelteVio/AG_LeadsList_TeamNew.aspx");
                }
                else if (Session["Entity"].ToString() == "AGDealership_C")
                {
                    Session["Entity"] = "AG Auto Dealership";
                    Response.Redirect("TelteVio/AG_LeadsList_TeamNew.aspx");
                }
                else
                {
                    // Any other combination lands on the CRM menu.
                    Response.Redirect("CRM_Menu.aspx");
                }
           
            }
            else
            {
                // Marks both boxes red and appends a validation style class; the session stays
                // empty, so no role is stored.
                lblerror.Text = "Wrong Credentials";
                txtUserName.BorderColor = System.Drawing.Color.Red;
                txtPassword.BorderColor = System.Drawing.Color.Red;
                txtUserName.CssClass += " alert-validate";
                txtPassword.CssClass += " alert-validate";
            }
        }
    }
}
