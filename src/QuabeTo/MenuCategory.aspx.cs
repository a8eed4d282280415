/*
 * Shows one category of service buttons and sends the agent to the matching page. On first load,
 * the CallSource query value picks which of four page sections is visible. Each button handler
 * reads Agent and Contact straight from the query string. With a Contact present, it writes a
 * script that replaces the current window with the target page; without one, it redirects to a
 * search page. Nothing is stored in labels or session, so every handler depends on the original
 * query string surviving postbacks.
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
    using System.Data.OleDb;


    public partial class MenuCategory : System.Web.UI.Page
    {
        clsFill objfill;
        private SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["myConnectionString"].ToString());

        protected void Page_Load(object sender, EventArgs e)
        {
            // Visibility is set only on the first request; on postbacks the sections keep their
            // state through view state.
            if (!IsPostBack)
            {

                if (Request.QueryString["Contact"] != null || !string.IsNullOrEmpty(Request.QueryString["Contact"]))
                {
                    
                }

                if (Request.QueryString["AgentName"] != null || !string.IsNullOrEmpty(Request.QueryString["AgentName"]))
                {
                }
                else
                {

                    if (!string.IsNullOrEmpty(Session["AgentName"] as string))
                    {

                    }
                }

                // A missing CallSource skips this block, leaving all four sections as the markup
                // defines them.
                if (Request.QueryString["CallSource"] != null || !string.IsNullOrEmpty(Request.QueryString["CallSource"]))
                {

                    // Comparisons are exact and case-sensitive. An unrecognised value, such as
                    // "agservices", matches no branch and also leaves the markup defaults.
                    if (Request.QueryString["CallSource"].ToString() == "AGServices")
                    {
                        // Each branch shows exactly one section and hides the other three. For
                        // example, CallSource=AGUsedCars leaves only the buying and selling
                        // buttons visible.
                        AGServices.Visible = true;
                        AGCarCare.Visible = false;
                        AGUsedCars.Visible = false;
                        AGVTC.Visible = false;

                    }
                    else if (Request.QueryString["CallSource"].ToString() == "AGCarCare")
                    {
                        AGServices.Visible = false;
                        AGCarCare.Visible = true;
                        AGUsedCars.Visible = false;
                        AGVTC.Visible = false;

                    }

                    else if (Request.QueryString["CallSource"].ToString() == "AGUsedCars")
                    {
                        AGServices.Visible = false;
                        AGCarCare.Visible = false;
                        AGUsedCars.Visible = true;
                        AGVTC.Visible = false;

                    }
                    else if (Request.QueryString["CallSource"].ToString() == "AGVTC")
                    {
                        AGServices.Visible = false;
                        AGCarCare.Visible = false;
                        AGUsedCars.Visible = false;
                        AGVTC.Visible = true;

                    }

                }

            }
        }

        /// <summary>
        /// Unlike CRM_Menu, these handlers take AgentName and Contact from the query string itself.
        /// They pass no AccountCode, and they open the target in '_self', so the category page is
        /// replaced.
        /// </summary>
        protected void MinorService_Click(object sender, ImageClickEventArgs e)
        {
            if (Request.QueryString["Contact"] != null || !string.IsNullOrEmpty(Request.QueryString["Contact"]))
            {
                // Both query values are URL-encoded before going into the script.
                Response.Write("<script>window.open('TelteVio/AGServices.aspx?AgentName=" + HttpUtility.UrlEncode(Request.QueryString["AgentName"]) + "&Contact=" + HttpUtility.UrlEncode(Request.QueryString["Contact"]) + "&CallSource=Minor Service','_self');</script>");
            }
            else
            {
                // Without a Contact the server redirects to the service search page with the same
                // CallSource.
                Response.Redirect("TelteVio/SearchServices.aspx?CallSource=Minor Service");
            }
        }

        /// <summary>
        /// Same service page as MinorService, with CallSource "CarWash" on both branches.
        /// </summary>
        protected void CarWash_Click(object sender, ImageClickEventArgs e)
        {
            if (Request.QueryString["Contact"] != null || !string.IsNullOrEmpty(Request.QueryString["Contact"]))
            {
                Response.Write("<script>window.open('TelteVio/AGServices.aspx?AgentName=" + HttpUtility.UrlEncode(Request.QueryString["AgentName"]) + "&Contact=" + HttpUtility.UrlEncode(Request.QueryString["Contact"]) + "&CallSource=CarWash','_self');</script>");
            }
            else
            {
                Response.Redirect("TelteVio/SearchServices.aspx?CallSource=CarWash");
            }
        }

        /// <summary>
        /// Same service page as MinorService, with CallSource "AutoMechanical" on both branches.
        /// </summary>
        protected void Mechanical_Click(object sender, ImageClickEventArgs e)
        {
            if (Request.QueryString["Contact"] != null || !string.IsNullOrEmpty(Request.QueryString["Contact"]))
            {
                Response.Write("<script>window.open('TelteVio/AGServices.aspx?AgentName=" + HttpUtility.UrlEncode(Request.QueryString["AgentName"]) + "&Contact=" + HttpUtility.UrlEncode(Request.QueryString["Contact"]) + "&CallSource=AutoMechanical','_self');</script>");
            }
            else
            {
                Response.Redirect("TelteVio/SearchServices.aspx?CallSource=AutoMechanical");
            }
        }

        /// <summary>
        /// Opens the complaint page; its fallback is the service search page.
        /// </summary>
        protected void Complaint_Click(object sender, ImageClickEventArgs e)
        {
            if (Request.QueryString["Contact"] != null || !string.IsNullOrEmpty(Request.QueryString["Contact"]))
            {
                Response.Write("<script>window.open('TelteVio/AGComplaint.aspx?AgentName=" + HttpUtility.UrlEncode(Request.QueryString["AgentName"]) + "&Contact=" + HttpUtility.UrlEncode(Request.QueryString["Contact"]) + "&CallSource=ServiceComplaint','_self');</script>");
            }
            else
            {
                Response.Redirect("TelteVio/SearchServices.aspx?CallSource=ServiceComplaint");
            }
        }

        /// <summary>
        /// Buying and selling fall back to SearchBuySell instead of SearchServices.
        /// </summary>
        protected void BuyingCars_Click(object sender, ImageClickEventArgs e)
        {
            if (Request.QueryString["Contact"] != null || !string.IsNullOrEmpty(Request.QueryString["Contact"]))
            {
                Response.Write("<script>window.open('TelteVio/AG_BuyingCars.aspx?AgentName=" + HttpUtility.UrlEncode(Request.QueryString["AgentName"]) + "&Contact=" + HttpUtility.UrlEncode(Request.QueryString["Contact"]) + "&CallSource=BuyingCars','_self');</script>");
            }
            else
            {
                Response.Redirect("TelteVio/SearchBuySell.aspx?CallSource=BuyingCars");
            }
        }

        /// <summary>
        /// Targets AG_SellingCars with CallSource "SellingCars" on both branches.
        /// </summary>
        protected void SellingCars_Click(object sender, ImageClickEventArgs e)
        {
            if (Request.QueryString["Contact"] != null || !string.IsNullOrEmpty(Request.QueryString["Contact"]))
            {
                Response.Write("<script>window.open('TelteVio/AG_SellingCars.aspx?AgentName=" + HttpUtility.UrlEncode(Request.QueryString["AgentName"]) + "&Contact=" + HttpUtility.UrlEncode(Request.QueryString["Contact"]) + "&CallSource=SellingCars','_self');</script>");
            }
            else
            {
                Response.Redirect("TelteVio/SearchBuySell.aspx?CallSource=SellingCars");
            }
        }

        /// <summary>
        /// Routes the car-care button to the service page with CallSource "AGCarCare".
        /// </summary>
        protected void AGCareCare_Click(object sender, ImageClickEventArgs e)
        {
            if (Request.QueryString["Contact"] != null || !string.IsNullOrEmpty(Request.QueryString["Contact"]))
            {
                Response.Write("<script>window.open('TelteVio/AGServices.aspx?AgentName=" + HttpUtility.UrlEncode(Request.QueryString["AgentName"]) + "&Contact=" + HttpUtility.UrlEncode(Request.QueryString["Contact"]) + "&CallSource=AGCarCare','_self');</script>");
            }
            else
            {
                Response.Redirect("TelteVio/SearchServices.aspx?CallSource=AGCarCare");
            }
        }

        /// <summary>
        /// Car-care complaints use the complaint page with their own CallSource value.
        /// </summary>
        protected void CarCareComplaint_Click(object sender, ImageClickEventArgs e)
        {
            if (Request.QueryString["Contact"] != null || !string.IsNullOrEmpty(Request.QueryString["Contact"]))
            {
                Response.Write("<script>window.open('TelteVio/AGComplaint.aspx?AgentName=" + HttpUtility.UrlEncode(Request.QueryString["AgentName"]) + "&Contact=" + HttpUtility.UrlEncode(Request.QueryString["Contact"]) + "&CallSource=CarCareComplaint','_self');</script>");
            }
            else
            {
                Response.Redirect("TelteVio/SearchServices.aspx?CallSource=CarCareComplaint");
            }
        }

    }
}
