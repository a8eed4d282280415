/*
 * Logs and routes an incoming call for an agent. On the first request, Page_Load copies the
 * query-string values into labels, derives a language from Skill, and calls SearchName to pre-fill
 * a stored customer name for the contact. It then calls Insert to record the call through
 * sp_CallData_Insert and saves the agent name in Session for the Schedular pages. The image
 * buttons either open an entry page in a new window, passing the agent and contact, or redirect to
 * a list page when no contact was given. The Save button calls Update, which looks up the
 * contact's highest serial number and runs the same procedure again. Every method shares the one
 * connection field, and each opens and closes it itself.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;
using System.Data.SqlClient;
using System.Data;

namespace QuabeTo
{
    public partial class CRM_MenuNoComp : System.Web.UI.Page
    {
        private clsFill objfill;
        /// <summary>
        /// A new connection is built for each page instance from the "myConnectionString" entry; if
        /// that entry is missing, ToString throws while the page is being constructed.
        /// </summary>
        SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["myConnectionString"].ToString());
        protected void Page_Load(object sender, EventArgs e)
        {
            // The labels are filled only on the first request, and Insert runs only then; Update
            // later reads these same labels on the Save postback.
            if (!IsPostBack)
            {
                // Because of the OR, this test is the same as "not null": an empty Contact=
                // parameter still enters the block. The same holds for every Contact, Skill and
                // AgentName check on this page.
                if (Request.QueryString["Contact"] != null || !String.IsNullOrEmpty(Request.QueryString["Contact"]))
                {
                    lblAccountCode.Text = Request.QueryString["AccountCode"];
                    lblContact.Text = Request.QueryString["Contact"].ToString();
                    // The call date is the server's local time when the page first loads, in the
                    // server culture's default DateTime format.
                    lblCallDate.Text = System.DateTime.Now.ToString();

                        if (Request.QueryString["Skill"] != null || !String.IsNullOrEmpty(Request.QueryString["Skill"]))
                        {
                            lblSkill.Text = Request.QueryString["Skill"].ToString();
                            // EN is checked before AR, so a skill such as "EN_AR" gives English.
                            // Contains is case-sensitive, so "en" matches neither and leaves the
                            // language empty.
                            if (Request.QueryString["Skill"].ToString().Contains("EN"))
                            {
                                lblLang.Text = "English";
                            }
                            else if (Request.QueryString["Skill"].ToString().Contains("AR"))
                            {
                                lblLang.Text = "Arabic";
                            }
                            else
                            {
                                lblLang.Text = "";
                            }
                        }
                        else { lblLang.Text = ""; }

                    // This runs before Insert on the same request, so a name found for this
                    // contact is already in txtCustName when Insert sends @Name.
                    SearchName();
                }
                if (Request.QueryString["AgentName"] != null || !String.IsNullOrEmpty(Request.QueryString["AgentName"]))
                {
                    lblAgent.Text = Request.QueryString["AgentName"];
                    // Insert reads lblContact, lblSkill and lblLang, which are set above only when
                    // Contact was present; without it they keep whatever the markup gives them.
                    Insert();
                   Session["AgentName"] = Request.QueryString["AgentName"].ToString();

                }
                else if (!string.IsNullOrEmpty(Session["AgentName"] as string))
                {
                }
            }
        }

        /// <summary>
        /// Fills txtCustName with a name previously stored for lblContact, or clears it. The
        /// adapter opens and closes the shared connection itself when it is closed. With no ORDER
        /// BY, TOP 1 does not fix which of several matching names is returned.
        /// </summary>
        public void SearchName()
        {
            string STRSQL = " Select top 1 Name from tbl_CallData where contact=@Contact and name is not NULL";
            SqlCommand cmd = new SqlCommand(STRSQL, conn);
            cmd.Parameters.Add("@Contact", SqlDbType.VarChar).Value = lblContact.Text;
            SqlDataAdapter da = new SqlDataAdapter(cmd);
            DataTable dt = new DataTable();          
            da.Fill(dt);

            // This means at least one row was returned.
            if (!(dt.Rows.Count < 1))
            {
                txtCustName.Text = dt.Rows[0]["Name"].ToString();
            }
            else
            {
                txtCustName.Text = "";
            }
        }

        /// <summary>
        /// With a contact, a window.open script is written into the response so the entry page
        /// opens in a new tab, keeping this page in place. Agent and contact are URL-encoded so
        /// spaces or '&amp;' survive. Without a contact, the browser is redirected to the list page
        /// in the same window.
        /// </summary>
        protected void AGServices_Click(object sender, ImageClickEventArgs e)
        {
            if (Request.QueryString["Contact"] != null || !String.IsNullOrEmpty(Request.QueryString["Contact"]))
            {
                Response.Write("<script>window.open('TelteVio/AGServices.aspx?AgentName=" + HttpUtility.UrlEncode(lblAgent.Text) + "&Contact=" + HttpUtility.UrlEncode(lblContact.Text) + "&CallSource=AG Car Service','_blank');</script>");
            }
            else
            {
                Response.Redirect("TelteVio/AG_List.aspx?CallSource=AG Car Service");
            }
        }

        /// <summary>
        /// Same routing as AGServices_Click; only the target pages and the CallSource text differ.
        /// CallSource is sent unencoded, and its space is written as-is into the URL.
        /// </summary>
        protected void AGUsedCars_Click(object sender, ImageClickEventArgs e)
        {
            if (Request.QueryString["Contact"] != null || !String.IsNullOrEmpty(Request.QueryString["Contact"]))
            {
                Response.Write("<script>window.open('TelteVio/AG_BuyingCars.aspx?AgentName=" + HttpUtility.UrlEncode(lblAgent.Text) + "&Contact=" + HttpUtility.UrlEncode(lblContact.Text) + "&CallSource=AG Used Car','_blank');</script>");
            }
            else
            {
                Response.Redirect("TelteVio/AG_List.aspx?CallSource=AG Used Car");
            }
        }

        /// <summary>
        /// Same routing as AGServices_Click, aimed at the dealership pages with CallSource "AG Auto
        /// Dealership".
        /// </summary>
        protected void AGCarCare_Click(object sender, ImageClickEventArgs e)
        {
            if (Request.QueryString["Contact"] != null || !String.IsNullOrEmpty(Request.QueryString["Contact"]))
            {
                Response.Write("<script>window.open('TelteVio/AG_Dealership.aspx?AgentName=" + HttpUtility.UrlEncode(lblAgent.Text) + "&Contact=" + HttpUtility.UrlEncode(lblContact.Text) + "&CallSource=AG Auto Dealership','_blank');</script>");
            }
            else
            {
                Response.Redirect("TelteVio/AG_List.aspx?CallSource=AG Auto Dealership");
            }
        }

        /// <summary>
        /// Same routing as AGServices_Click, aimed at the vehicle-testing pages with CallSource
        /// "Vehicle Testing Center".
        /// </summary>
        protected void AGVTC_Click(object sender, ImageClickEventArgs e)
        {
            if (Request.QueryString["Contact"] != null || !String.IsNullOrEmpty(Request.QueryString["Contact"]))
            {
                Response.Write("<script>window.open('TelteVio/AG_VehicleTesting.aspx?AgentName=" + HttpUtility.UrlEncode(lblAgent.Text) + "&Contact=" + HttpUtility.UrlEncode(lblContact.Text) + "&CallSource=Vehicle Testing Center','_blank');</script>");
            }
            else
            {
                Response.Redirect("TelteVio/AG_List.aspx?CallSource=Vehicle Testing Center");
            }
        }
        /// <summary>
        /// Records the call by running sp_CallData_Insert with the page's label and control values.
        /// It opens the shared connection only when it is closed and closes it on both success and
        /// failure. Any error, including a null ddlDisp.SelectedItem, is shown as a browser alert
        /// instead of being rethrown.
        /// </summary>
        public void Insert()
        {
            try
            {
                if (conn != null &&
               conn.State == System.Data.ConnectionState.Closed)
                {
                    conn.Open();
                }

                using (SqlCommand cmd = new SqlCommand("sp_CallData_Insert", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add("@AccountCode", SqlDbType.VarChar).Value = lblAccountCode.Text;
                    cmd.Parameters.Add("@AgentName", SqlDbType.VarChar).Value = lblAgent.Text;
                    cmd.Parameters.Add("@Contact", SqlDbType.VarChar).Value = lblContact.Text;
                    cmd.Parameters.Add("@Skill", SqlDbType.VarChar).Value = lblSkill.Text;
                    cmd.Parameters.Add("@SrNo", SqlDbType.VarChar).Value = lblSrNo.Text;
                    // An empty language, disposition or name is sent as DBNull, so the procedure
                    // receives SQL NULL rather than an empty string. AccountCode, AgentName,
                    // Contact, Skill and SrNo are sent as-is, even when empty.
                    if (!String.IsNullOrEmpty(lblLang.Text))
                    {
                        cmd.Parameters.Add("@Language", SqlDbType.VarChar).Value = lblLang.Text;
                    }
                    else
                    {
                        cmd.Parameters.Add("@Language", SqlDbType.VarChar).Value = System.DBNull.Value;
                    }

                    if (!String.IsNullOrEmpty(ddlDisp.SelectedItem.Text))
                    {
                        cmd.Parameters.Add("@Disposition", SqlDbType.VarChar).Value = ddlDisp.SelectedItem.Text;
                    }
                    else
                    {
                        cmd.Parameters.Add("@Disposition", SqlDbType.VarChar).Value = System.DBNull.Value;
                    }
                    if (!String.IsNullOrEmpty(txtCustName.Text))
                    {
                        cmd.Parameters.Add("@Name", SqlDbType.VarChar).Value = txtCustName.Text;
                    }
                    else
                    {
                        cmd.Parameters.Add("@Name", SqlDbType.VarChar).Value = System.DBNull.Value;
                    }

                    cmd.Connection = conn;
                    cmd.ExecuteNonQuery();
                    // The connection is closed here and again in the catch, so it never stays open
                    // after this method.
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                conn.Close();
                // JavaScriptStringEncode escapes quotes and line breaks in the exception message
                // so they cannot end the alert string early.
                Response.Write("<script language='javascript'>window.alert('" + HttpUtility.JavaScriptStringEncode("Error. " + ex.Message) + "');</script>");
            }
        }

        /// <summary>
        /// Saves the agent's changes on postback. It first copies the contact's highest srno into
        /// lblSrNo, then runs sp_CallData_Insert with the same parameter set as Insert, now using
        /// the current disposition and name. A success alert is written only when both steps finish
        /// without an exception.
        /// </summary>
        public void Update()
        {
            try
            {
                if (conn != null &&
                conn.State == System.Data.ConnectionState.Closed)
                {
                    conn.Open();
                }

                // MAX over no rows still returns one row holding NULL. So for a new contact, the
                // row check below passes and lblSrNo becomes "" (DBNull.ToString()). With srno
                // values 101 and 107, it becomes "107".
                string STRSQL = " select MAX(srno) as srno from tbl_CallData where contact=@Contact ";
                SqlCommand cmd = new SqlCommand(STRSQL, conn);
                cmd.Parameters.Add("@Contact", SqlDbType.VarChar).Value = lblContact.Text;
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                DataTable dt = new DataTable();
                // Fill AND EXECUTE THE QUERY.
                da.Fill(dt);
                if (!(dt.Rows.Count < 1))
                {
                    lblSrNo.Text =dt.Rows[0]["srno"].ToString();
                }

                using (SqlCommand cmd1 = new SqlCommand("sp_CallData_Insert", conn))
                {
                    cmd1.CommandType = CommandType.StoredProcedure;
                    cmd1.Parameters.Add("@AccountCode", SqlDbType.VarChar).Value = lblAccountCode.Text;
                    cmd1.Parameters.Add("@AgentName", SqlDbType.VarChar).Value = lblAgent.Text;
                    cmd1.Parameters.Add("@Contact", SqlDbType.VarChar).Value = lblContact.Text;
                    cmd1.Parameters.Add("@Skill", SqlDbType.VarChar).Value = lblSkill.Text;
                    cmd1.Parameters.Add("@SrNo", SqlDbType.VarChar).Value = lblSrNo.Text;
                    if (!String.IsNullOrEmpty(lblLang.Text))
                    {
                        cmd1.Parameters.Add("@Language", SqlDbType.VarChar).Value = lblLang.Text;
                    }
                    else
                    {
                        cmd1.Parameters.Add("@Language", SqlDbType.VarChar).Value = System.DBNull.Value;
                    }

                    if (!String.IsNullOrEmpty(ddlDisp.SelectedItem.Text))
                    {
                        cmd1.Parameters.Add("@Disposition", SqlDbType.VarChar).Value = ddlDisp.SelectedItem.Text;
                    }
                    else
                    {
                        cmd1.Parameters.Add("@Disposition", SqlDbType.VarChar).Value = System.DBNull.Value;
                    }
                    if (!String.IsNullOrEmpty(txtCustName.Text))
                    {
                        cmd1.Parameters.Add("@Name", SqlDbType.VarChar).Value = txtCustName.Text;
                    }
                    else
                    {
                        cmd1.Parameters.Add("@Name", SqlDbType.VarChar).Value = System.DBNull.Value;
                    }
                    cmd1.Connection = conn;
                    cmd1.ExecuteNonQuery();
                    conn.Close();
                }

                // This is reached only if both the lookup and the procedure succeeded; any failure
                // jumps to the catch and shows the error instead.
                Response.Write("<script language='javascript'>window.alert('Data Submitted Successfully');</script>");
            }
            catch (Exception ex)
            {
                conn.Close();
                Response.Write("<script language='javascript'>window.alert('" + HttpUtility.JavaScriptStringEncode("Error. " + ex.Message) + "');</script>");
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            // All work is done in Update, including its error reporting.
            Update();
        }

        /// <summary>
        /// Same routing as AGServices_Click, aimed at the Schedular sales pages. With a contact,
        /// CallSource is "Ex_Sales"; without one, the list is opened with "Ex_SalesLeads".
        /// </summary>
        protected void Ex_Sales_Click(object sender, ImageClickEventArgs e)
        {
            if (Request.QueryString["Contact"] != null || !String.IsNullOrEmpty(Request.QueryString["Contact"]))
            {
                Response.Write("<script>window.open('Schedular/Ex_Entry.aspx?AgentName=" + HttpUtility.UrlEncode(lblAgent.Text) + "&Contact=" + HttpUtility.UrlEncode(lblContact.Text) + "&CallSource=Ex_Sales','_blank');</script>");
            }
            else
            {
                Response.Redirect("Schedular/Ex_SalesList.aspx?CallSource=Ex_SalesLeads");
            }
        }

        /// <summary>
        /// Same routing as AGServices_Click, aimed at the Schedular appointment pages. With a
        /// contact, CallSource is "Ex_Service"; without one, the list is opened with
        /// "Ex_ServiceLeads".
        /// </summary>
        protected void Ex_Service_Click(object sender, ImageClickEventArgs e)
        {
            if (Request.QueryString["Contact"] != null || !String.IsNullOrEmpty(Request.QueryString["Contact"]))
            {
                Response.Write("<script>window.open('Schedular/E_Appointment.aspx?AgentName=" + HttpUtility.UrlEncode(lblAgent.Text) + "&Contact=" + HttpUtility.UrlEncode(lblContact.Text) + "&CallSource=Ex_Service','_blank');</script>");
            }
            else
            {
                Response.Redirect("Schedular/Ex_ServiceList?CallSource=Ex_ServiceLeads");
            }
        }
    }
}
