/*
 * Decides which header and menu items the master page shows. A request carrying a non-empty
 * Contact query value is treated as a contact lookup and shows a reduced set, cut down further
 * when CallSource is Complaint. Any other request is decided from the session: only a signed-in
 * user whose LoginType is "Agent" gets the full menu, and every other case shows just ag_log among
 * the items set here.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Web.SessionState;
using System.Web.Configuration;

namespace QuabeTo.TelteVio
{
    public class Site1 : System.Web.UI.MasterPage
    {
        protected System.Web.UI.HtmlControls.HtmlImage headerimg;

        protected System.Web.UI.HtmlControls.HtmlGenericControl Menu;

        protected System.Web.UI.HtmlControls.HtmlGenericControl ag_list;

        protected System.Web.UI.HtmlControls.HtmlGenericControl Outbound;

        protected System.Web.UI.HtmlControls.HtmlGenericControl ag_service;

        protected System.Web.UI.HtmlControls.HtmlGenericControl schedular;

        protected System.Web.UI.HtmlControls.HtmlGenericControl ag_newservice;

        protected System.Web.UI.HtmlControls.HtmlGenericControl ag_newused;

        protected System.Web.UI.HtmlControls.HtmlGenericControl ag_newvtc;

        protected System.Web.UI.HtmlControls.HtmlGenericControl ag_newdeal;

        protected System.Web.UI.HtmlControls.HtmlGenericControl ag_newauto;

        protected System.Web.UI.HtmlControls.HtmlGenericControl ag_login;
        protected System.Web.UI.HtmlControls.HtmlGenericControl ag_log;

        protected System.Web.UI.WebControls.ContentPlaceHolder MainContent;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Checked before the session, so a Contact link sets the menu by the query string
            // alone, whether or not anyone is signed in.
            if (Request.QueryString["Contact"] != null && !string.IsNullOrEmpty(Request.QueryString["Contact"]))
            {
                // CallSource=Complaint hides the header image as well as the menu items; any other
                // CallSource, or none, keeps the header and the list and service items.
                if (Request.QueryString["CallSource"] == "Complaint")
                {
                    ag_login.Visible = false;
                    ag_service.Visible = false;
                    headerimg.Visible = false;
                    ag_list.Visible = false;
                    Outbound.Visible = false;
                    schedular.Visible = false;
                }
                else
                {
                    ag_login.Visible = false;
                    ag_service.Visible = true;
                    headerimg.Visible = true;
                    ag_list.Visible = true;
                    Outbound.Visible = false;
                    schedular.Visible = false;
                }
                // Returning here leaves ag_log and the ag_new items as the markup declares them in
                // both contact cases.
                return;
            }
            else
            {
                // A missing or non-string AgentName counts as not signed in because of the as
                // cast.
                if (!string.IsNullOrEmpty(Session["AgentName"] as string))
                {
                    if (!string.IsNullOrEmpty(Session["LoginType"] as string))
                    {
                        // The comparison is exact and case-sensitive, so only the value "Agent"
                        // opens the full menu.
                        if (Session["LoginType"].ToString() == "Agent")
                        {
                            ag_login.Visible = true;
                            ag_log.Visible = true;
                            ag_list.Visible = true;
                            ag_service.Visible = true;
                            Outbound.Visible = true;
                            // ag_newvtc is not set in any branch, so its visibility always comes
                            // from the markup.
                            ag_newauto.Visible = true;
                            ag_newdeal.Visible = true;
                            ag_newservice.Visible = true;
                            ag_newused.Visible = true;
                            schedular.Visible = true;
                        }
                        else
                        {
                            // Any other login type sees only ag_log, the same as a session with no
                            // login type.
                            ag_login.Visible = false;
                            ag_log.Visible = true;
                            ag_list.Visible = false;
                            ag_service.Visible = false;
                            Outbound.Visible = false;
                            ag_newauto.Visible = false;
                            ag_newdeal.Visible = false;
                            ag_newservice.Visible = false;
                            ag_newused.Visible = false;
                            schedular.Visible = false;
                        }
                    }
                    else
                    {
                        ag_login.Visible = false;
                        ag_log.Visible = true;
                        ag_list.Visible = false;
                        ag_service.Visible = false;
                        Outbound.Visible = false;
                        ag_newauto.Visible = false;
                        ag_newdeal.Visible = false;
                        ag_newservice.Visible = false;
                        ag_newused.Visible = false;
                        schedular.Visible = false;
                    }
                }
                else
                {
                    // Without a signed-in agent, every menu item set here except ag_log is hidden.
                    ag_login.Visible = false;
                    ag_list.Visible = false;
                    ag_service.Visible = false;
                    Outbound.Visible = false;
                    ag_newauto.Visible = false;
                    ag_newdeal.Visible = false;
                    ag_newservice.Visible = false;
                    ag_newused.Visible = false;
                    ag_log.Visible = true;
                    schedular.Visible = false;
                }
            }

        }
    }


}
