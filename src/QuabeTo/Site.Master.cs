/*
 * Shows or hides the master page's navigation items according to Session["LoginType"]. Each known
 * login type gets a fixed set of visible items, and visitors with no login type see only the
 * booking and search items, without logout. A login type that is set but matches none of the
 * branches leaves every item at its markup default. The Agent branch does not set NewSales or
 * NewService, so for agents those two keep their markup defaults.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace TelteVio
{
    public partial class SiteMaster : MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(Session["LoginType"] as string))
            {
                // These are exact, case-sensitive string comparisons, so the values must match the
                // LoginType column that the login page copies into session.
                if (Session["LoginType"].ToString() == "Ex_ServiceAdvisor")
                {
                    SalesAd.Visible = true;
                    Booking.Visible = false;
                    Search.Visible = false;
                    SalesList.Visible = false;
                    ServiceList.Visible = false;
                    logout.Visible = true;
                    Outbound.Visible = false;
                    NewSales.Visible = false;
                    NewService.Visible = false;
                    crmmenu.Visible = false;
                }
                else if (Session["LoginType"].ToString() == "Agent")
                {
                    SalesAd.Visible = false;
                    Booking.Visible = true;
                    Search.Visible = true;
                    SalesList.Visible = true;
                    ServiceList.Visible = true;
                    logout.Visible = true;
                    Outbound.Visible = true;
                    crmmenu.Visible = true;
                }
                else if (Session["LoginType"].ToString() == "Dubai_Sales" || Session["LoginType"].ToString() == "Abudhabi_Sales")
                {
                    SalesAd.Visible = false;
                    Booking.Visible = false;
                    Search.Visible = false;
                    SalesList.Visible = true;
                    ServiceList.Visible = false;
                    logout.Visible = true;
                    Outbound.Visible = false;
                    NewSales.Visible = false;
                    NewService.Visible = false;
                    crmmenu.Visible = false;
                }
                else if (Session["LoginType"].ToString() == "Abudhabi_Ser" || Session["LoginType"].ToString() == "Dubai_Ser")
                {
                    SalesAd.Visible = false;
                    Booking.Visible = false;
                    Search.Visible = false;
                    SalesList.Visible = false;
                    ServiceList.Visible = true;
                    logout.Visible = true;
                    Outbound.Visible = false;
                    NewSales.Visible = false;
                    NewService.Visible = false;
                    crmmenu.Visible = false;
                }
                else if (Session["LoginType"].ToString() == "Dubai_Sp" || Session["LoginType"].ToString() == "Abudhabi_Sp")
                {
                    SalesAd.Visible = false;
                    Booking.Visible = false;
                    Search.Visible = false;
                    SalesList.Visible = false;
                    ServiceList.Visible = true;
                    logout.Visible = true;
                    Outbound.Visible = false;
                    NewSales.Visible = false;
                    NewService.Visible = false;
                    crmmenu.Visible = false;
                }
            }
            else
            {
                // Anonymous visitors see booking and search; every item tied to a signed-in role,
                // logout included, is hidden.
                SalesAd.Visible = false;
                Booking.Visible = true;
                Search.Visible = true;
                SalesList.Visible = false;
                ServiceList.Visible = false;
                logout.Visible = false;
                Outbound.Visible = false;
                NewSales.Visible = false;
                NewService.Visible = false;
                crmmenu.Visible = false;
            }
        }
    }
}
