/*
 * Builds an earlier form of the call menu, whose buttons hand the serial label, agent and contact
 * to service, complaint, satisfaction and car buying or selling pages. On first load it sets the
 * serial and contact labels to fixed literals rather than query values, and it takes the agent
 * from the query string or, failing that, from the session. With a Contact in the query string
 * each button writes a script that opens its target in a new window. Without one it redirects to a
 * search page with a matching CallSource.
 */
namespace QuabeTo
{
    using System;
    using System.Configuration;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    using System.Net.Mail;
    using AjaxControlToolkit;
    using OfficeOpenXml;

    public partial class CRM_MenuOld : System.Web.UI.Page
    {
        clsFill objfill;
        private SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["myConnectionString"].ToString());

        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Labels are set only on the first request; on postbacks the handlers read the values
            // kept in view state.
            if (!IsPostBack)
            {

                // Any present Contact key, even an empty one, enters this branch, and the labels
                // receive fixed literals, not the query value.
                if (Request.QueryString["Contact"] != null || !string.IsNullOrEmpty(Request.QueryString["Contact"]))
                {
                    lblsrno.Text = "IN01222221234";
                    lblContact.Text = "055000000";
                }

                // An AgentName in the query string takes precedence over the session value.
                if (Request.QueryString["AgentName"] != null || !string.IsNullOrEmpty(Request.QueryString["AgentName"]))
                {
                    lblAgent.Text = Request.QueryString["AgentName"];
                }
                else
                {

                    // Falls back to the agent name that CRM_Menu stores in session. In that case
                    // the serial and contact labels get the same literals even when no Contact was
                    // passed.
                    if (!string.IsNullOrEmpty(Session["AgentName"] as string))
                    {
                        lblAgent.Text = Session["AgentName"].ToString();
                        lblsrno.Text = "IN01222221234";
                        lblContact.Text = "055000000";
                    }
                }

            }
        }

        /// <summary>
        /// Each handler passes lblsrno as the AccountCode parameter. Several handlers share
        /// AGServices.aspx and differ only in CallSource.
        /// </summary>
        protected void btnMinor_Click(object sender, EventArgs e)
        {
            if (Request.QueryString["Contact"] != null || !string.IsNullOrEmpty(Request.QueryString["Contact"]))
            {
                // The target opens in a new window, so this menu stays available for the next
                // choice.
                Response.Write("<script>window.open('TelteVio/AGServices.aspx?AccountCode=" + HttpUtility.UrlEncode(lblsrno.Text) + "&AgentName=" + HttpUtility.UrlEncode(lblAgent.Text) + "&Contact=" + HttpUtility.UrlEncode(lblContact.Text) + "&CallSource=Minor Service','_blank');</script>");
            }
            else
            {
                // Without a Contact the current window goes to the service search page with the
                // same CallSource.
                Response.Redirect("TelteVio/SearchServices.aspx?CallSource=Minor Service");
            }
        }

        /// <summary>
        /// Same target as btnMinor, with CallSource "Car Wash" on both branches.
        /// </summary>
        protected void btnCarWash_Click(object sender, EventArgs e)
        {
            if (Request.QueryString["Contact"] != null || !string.IsNullOrEmpty(Request.QueryString["Contact"]))
            {
                Response.Write("<script>window.open('TelteVio/AGServices.aspx?AccountCode=" + HttpUtility.UrlEncode(lblsrno.Text) + "&AgentName=" + HttpUtility.UrlEncode(lblAgent.Text) + "&Contact=" + HttpUtility.UrlEncode(lblContact.Text) + "&CallSource=Car Wash','_blank');</script>");
            }
            else
            {
                Response.Redirect("TelteVio/SearchServices.aspx?CallSource=Car Wash");
            }
        }

        /// <summary>
        /// Same target as btnMinor, with CallSource "Mechanical" on both branches.
        /// </summary>
        protected void btnMechanical_Click(object sender, EventArgs e)
        {
            if (Request.QueryString["Contact"] != null || !string.IsNullOrEmpty(Request.QueryString["Contact"]))
            {
                Response.Write("<script>window.open('TelteVio/AGServices.aspx?AccountCode=" + HttpUtility.UrlEncode(lblsrno.Text) + "&AgentName=" + HttpUtility.UrlEncode(lblAgent.Text) + "&Contact=" + HttpUtility.UrlEncode(lblContact.Text) + "&CallSource=Mechanical','_blank');</script>");
            }
            else
            {
                Response.Redirect("TelteVio/SearchServices.aspx?CallSource=Mechanical");
            }
        }

        /// <summary>
        /// Same target as btnMinor, with CallSource "Autobody" on both branches.
        /// </summary>
        protected void btnAutoBody_Click(object sender, EventArgs e)
        {
            if (Request.QueryString["Contact"] != null || !string.IsNullOrEmpty(Request.QueryString["Contact"]))
            {
                Response.Write("<script>window.open('TelteVio/AGServices.aspx?AccountCode=" + HttpUtility.UrlEncode(lblsrno.Text) + "&AgentName=" + HttpUtility.UrlEncode(lblAgent.Text) + "&Contact=" + HttpUtility.UrlEncode(lblContact.Text) + "&CallSource=Autobody','_blank');</script>");
            }
            else
            {
                Response.Redirect("TelteVio/SearchServices.aspx?CallSource=Autobody");
            }
        }

        /// <summary>
        /// Opens the complaint page; the fallback still uses the service search page.
        /// </summary>
        protected void btnComplaint_Click(object sender, EventArgs e)
        {
            if (Request.QueryString["Contact"] != null || !string.IsNullOrEmpty(Request.QueryString["Contact"]))
            {
                Response.Write("<script>window.open('TelteVio/AGComplaint.aspx?AccountCode=" + HttpUtility.UrlEncode(lblsrno.Text) + "&AgentName=" + HttpUtility.UrlEncode(lblAgent.Text) + "&Contact=" + HttpUtility.UrlEncode(lblContact.Text) + "&CallSource=Complaint','_blank');</script>");
            }
            else
            {
                Response.Redirect("TelteVio/SearchServices.aspx?CallSource=Complaint");
            }
        }

        /// <summary>
        /// Opens the satisfaction page with the account code included, unlike the CSAT handler in
        /// CRM_Menu.
        /// </summary>
        protected void btnCSAT_Click(object sender, EventArgs e)
        {
            if (Request.QueryString["Contact"] != null || !string.IsNullOrEmpty(Request.QueryString["Contact"]))
            {
                Response.Write("<script>window.open('TelteVio/AG_CSAT.aspx?AccountCode=" + HttpUtility.UrlEncode(lblsrno.Text) + "&AgentName=" + HttpUtility.UrlEncode(lblAgent.Text) + "&Contact=" + HttpUtility.UrlEncode(lblContact.Text) + "&CallSource=CSAT','_blank');</script>");
            }
            else
            {
                Response.Redirect("TelteVio/SearchServices.aspx?CallSource=CSAT");
            }
        }

        /// <summary>
        /// Buying and selling fall back to SearchBuySell rather than SearchServices.
        /// </summary>
        protected void btnBuying_Click(object sender, EventArgs e)
        {
            if (Request.QueryString["Contact"] != null || !string.IsNullOrEmpty(Request.QueryString["Contact"]))
            {
                Response.Write("<script>window.open('TelteVio/AG_BuyingCars.aspx?AccountCode=" + HttpUtility.UrlEncode(lblsrno.Text) + "&AgentName=" + HttpUtility.UrlEncode(lblAgent.Text) + "&Contact=" + HttpUtility.UrlEncode(lblContact.Text) + "&CallSource=BuyingCars','_blank');</script>");
            }
            else
            {
                Response.Redirect("TelteVio/SearchBuySell.aspx?CallSource=BuyingCars");
            }
        }

        protected void btnSelling_Click(object sender, EventArgs e)
        {
            if (Request.QueryString["Contact"] != null || !string.IsNullOrEmpty(Request.QueryString["Contact"]))
            {
                Response.Write("<script>window.open('TelteVio/AG_SellingCars.aspx?AccountCode=" + HttpUtility.UrlEncode(lblsrno.Text) + "&AgentName=" + HttpUtility.UrlEncode(lblAgent.Text) + "&Contact=" + HttpUtility.UrlEncode(lblContact.Text) + "&CallSource=SellingCars','_blank');</script>");
            }
            else
            {
                Response.Redirect("TelteVio/SearchBuySell.aspx?CallSource=SellingCars");
            }
        }

        /// <summary>
        /// Car-care variants reuse the service, complaint and satisfaction pages with their own
        /// CallSource values.
        /// </summary>
        protected void btnAGCarCare_Click(object sender, EventArgs e)
        {
            if (Request.QueryString["Contact"] != null || !string.IsNullOrEmpty(Request.QueryString["Contact"]))
            {
                Response.Write("<script>window.open('TelteVio/AGServices.aspx?AccountCode=" + HttpUtility.UrlEncode(lblsrno.Text) + "&AgentName=" + HttpUtility.UrlEncode(lblAgent.Text) + "&Contact=" + HttpUtility.UrlEncode(lblContact.Text) + "&CallSource=AGCarCare','_blank');</script>");
            }
            else
            {
                Response.Redirect("TelteVio/SearchServices.aspx?CallSource=AGCarCare");
            }
        }

        /// <summary>
        /// The CallSource "ComplaintCare" sets this apart from the plain complaint button.
        /// </summary>
        protected void btnCarCareComplaint_Click(object sender, EventArgs e)
        {
            if (Request.QueryString["Contact"] != null || !string.IsNullOrEmpty(Request.QueryString["Contact"]))
            {
                Response.Write("<script>window.open('TelteVio/AGComplaint.aspx?AccountCode=" + HttpUtility.UrlEncode(lblsrno.Text) + "&AgentName=" + HttpUtility.UrlEncode(lblAgent.Text) + "&Contact=" + HttpUtility.UrlEncode(lblContact.Text) + "&CallSource=ComplaintCare','_blank');</script>");
            }
            else
            {
                Response.Redirect("TelteVio/SearchServices.aspx?CallSource=ComplaintCare");
            }
        }

        /// <summary>
        /// The CallSource "CSATCare" sets this apart from the plain satisfaction button.
        /// </summary>
        protected void btnCareCSAT_Click(object sender, EventArgs e)
        {
            if (Request.QueryString["Contact"] != null || !string.IsNullOrEmpty(Request.QueryString["Contact"]))
            {
                Response.Write("<script>window.open('TelteVio/AG_CSAT.aspx?AccountCode=" + HttpUtility.UrlEncode(lblsrno.Text) + "&AgentName=" + HttpUtility.UrlEncode(lblAgent.Text) + "&Contact=" + HttpUtility.UrlEncode(lblContact.Text) + "&CallSource=CSATCare','_blank');</script>");
            }
            else
            {
                Response.Redirect("TelteVio/SearchServices.aspx?CallSource=CSATCare");
            }
        }

        protected void btnSukoon_Click(object sender, EventArgs e)
        {
        }

        protected void btnCompTesting_Click(object sender, EventArgs e)
        {
        }

        protected void btnEval_Click(object sender, EventArgs e)
        {
        }

    }
}
