/*
 * End-to-end tests drive the site through a Browser helper, requesting relative paths and
 * asserting on the returned status, HTML and redirect list. They cover page content, extensionless
 * URLs, mobile master selection by user agent, view switching in both directions, and an error
 * redirect.
 */
namespace QuabeTo.Tests
{
    public class SiteTests
    {
        /// <summary>
        /// Each row pairs a path with a fragment its HTML must contain; Login.aspx is matched on
        /// its password field id.
        /// </summary>
        [Theory]
        [InlineData("ErrorPage.aspx", "an error occurred")]
        [InlineData("WebForm1.aspx", "<div>WebForm1</div>")]
        [InlineData("SyncTest.aspx", "<div>SyncTest</div>")]
        [InlineData("Exceed/Enquiry.aspx", "<div>Enquiry</div>")]
        [InlineData("Exceed/SubmitForm.aspx", "Data Submitted Successfully")]
        [InlineData("Schedular/SubmitForm.aspx", "Data Submitted Successfully")]
        [InlineData("TelteVio/SubmitForm.aspx", "Data Submitted Successfully")]
        [InlineData("Login.aspx", "txtPassword")]
        public void PageIsServedWithItsContent(string path, string content)
        {
            var browser = new Browser();
            browser.Get(path);
            Assert.Equal(System.Net.HttpStatusCode.OK, browser.Status);
            Assert.Contains(content, browser.Html);
        }

        [Fact]
        public void ExtensionlessUrlServesItsPage()
        {
            var browser = new Browser();
            browser.Get("Login");
            Assert.Contains("btnSubmit", browser.Html);
            // The ctl00_Menu id marks the desktop master, so its presence shows which master
            // rendered.
            Assert.Contains("ctl00_Menu", browser.Html);
        }

        [Fact]
        public void MobileBrowserGetsMobileMasterWithViewSwitcher()
        {
            // An iPhone user agent makes the site choose the mobile master, which lacks the menu
            // but still renders the login button.
            var browser = new Browser("Mozilla/4.0 (iPhone; U; CPU like Mac OS X; en)");
            browser.Get("Login");
            Assert.Contains("Mobile view", browser.Html);
            Assert.DoesNotContain("ctl00_Menu", browser.Html);
            Assert.Contains("btnSubmit", browser.Html);
        }

        [Fact]
        public void ChosenViewSwitchesMastersBothWays()
        {
            var browser = new Browser();
            browser.Get("Login.aspx");
            Assert.DoesNotContain("viewSwitcher", browser.Html);
            // The switch route redirects to its ReturnUrl, and the page then renders in the chosen
            // view.
            browser.Get("__FriendlyUrls_SwitchView/Mobile?ReturnUrl=%2fLogin.aspx");
            Assert.Equal(new[] { "/Login.aspx" }, browser.Redirects);
            Assert.Contains("Mobile view", browser.Html);
            // The link's href is HTML-encoded and rooted, so it is decoded and its leading slash
            // trimmed to suit Get.
            var back = System.Text.RegularExpressions.Regex.Match(browser.Html, @"href=""([^""]*)"">Switch to Desktop").Groups[1].Value;
            browser.Get(System.Net.WebUtility.HtmlDecode(back).TrimStart('/'));
            Assert.Contains("ctl00_Menu", browser.Html);
            Assert.DoesNotContain("viewSwitcher", browser.Html);
        }

        [Fact]
        public void RequestWhosePageThrowsLandsOnErrorPage()
        {
            var browser = new Browser();
            browser.Get("Login.aspx");
            // A garbage __VIEWSTATE makes the page throw; StartsWith allows a query string on the
            // error redirect.
            browser.Post("btnSubmit", ("__VIEWSTATE", "broken"));
            Assert.StartsWith("/ErrorPage.aspx", browser.Redirects[0]);
            Assert.Contains("an error occurred", browser.Html);
        }
    }
}
