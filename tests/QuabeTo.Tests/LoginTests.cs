/*
 * Checks sign-in routing, the failed sign-in feedback and the master page menu for several login
 * types. Each test creates a fresh user with Db.User. MenuItems loads a page and collects the
 * master's li ids after the ctl00_ prefix in page order, and the expected strings follow that
 * order.
 */
using System.Linq;
using System.Text.RegularExpressions;

namespace QuabeTo.Tests
{
    public class LoginTests
    {
        [Theory]
        [InlineData("Ex_ServiceAdvisor", "Sales", "/Schedular/SchedularList.aspx")]
        [InlineData("Dubai_Sales", "Sales", "/Schedular/Ex_TeamSalesListNew.aspx")]
        [InlineData("Team", "AGService_Deira", "/TelteVio/AG_LeadsList_TeamNew.aspx")]
        [InlineData("Agent", "", "/CRM_Menu.aspx")]
        public void SignInRedirectsAsTheUserBranches(string loginType, string entity, string target)
        {
            var browser = new Browser();
            browser.SignIn(Db.User(loginType, entity), "pw");
            Assert.Equal(target, browser.Redirects[0]);
        }

        [Fact]
        public void WrongPasswordShowsWrongCredentialsInRedBoxes()
        {
            var browser = new Browser();
            browser.SignIn(Db.User("Agent"), "wrong");
            // A failed sign-in stays on the login page with no redirect.
            Assert.Empty(browser.Redirects);
            Assert.Contains("Wrong Credentials", browser.Html);
            // Exactly two red borders are expected, one on each credential box.
            Assert.Equal(2, Regex.Matches(browser.Html, "border-color:Red").Count);
        }

        static string[] MenuItems(Browser browser)
        {
            browser.Get("Complaint/Search.aspx");
            // Any page using the master works here. Search.aspx is reachable without sign-in, so
            // anonymous visitors can be checked too.
            return Regex.Matches(browser.Html, @"<li id=""ctl00_(\w+)""").Select(m => m.Groups[1].Value).ToArray();
        }

        [Theory]
        [InlineData("Agent", "Booking Search SalesList ServiceList Outbound NewSales NewService crmmenu logout")]
        [InlineData("Ex_ServiceAdvisor", "SalesAd logout")]
        [InlineData("Dubai_Sales", "SalesList logout")]
        [InlineData("Abudhabi_Ser", "ServiceList logout")]
        [InlineData("Dubai_Sp", "ServiceList logout")]
        public void MasterShowsTheItemsOfTheLoginType(string loginType, string items)
        {
            var browser = new Browser();
            browser.SignIn(Db.User(loginType), "pw");
            Assert.Equal(items, string.Join(" ", MenuItems(browser)));
        }

        [Fact]
        public void SignedOutVisitorSeesBookingAndSearch()
        {
            Assert.Equal("Booking Search", string.Join(" ", MenuItems(new Browser())));
        }

        [Fact]
        public void OpeningLoginAgainClearsTheSession()
        {
            var browser = new Browser();
            browser.SignIn(Db.User("Ex_ServiceAdvisor"), "pw");
            // Visiting Login.aspx again drops the menu back to the anonymous items, so the session
            // has ended.
            browser.Get("Login.aspx");
            Assert.Equal("Booking Search", string.Join(" ", MenuItems(browser)));
        }
    }
}
