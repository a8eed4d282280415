/*
 * Drives the complaint dashboard and the appointment search through Browser, against rows that
 * each test seeds straight into the database with Db. Unique agent, customer and plate names let
 * the tests share one database, and each assertion reads either the returned HTML or
 * Browser.Redirects. Most dashboard tests sign in first. One test instead names the agent only in
 * the AgentName query string and still expects that agent's list.
 */
using System.Text.RegularExpressions;

namespace QuabeTo.Tests
{
    public class ComplaintTests
    {
        /// <summary>
        /// Seeds one complaint for the agent. The four values bind in order to $1 through $4. A
        /// null loaded makes the cast null, so coalesce stamps the row with the current time and it
        /// falls inside the page's opening range.
        /// </summary>
        static void Complaint(string agent, string customer, string status, string loaded = null)
        {
            Db.Execute("insert into tbl_Complaint (Agent_Name, Customer_Name, Contact, Comp_Status, DataLoadDate) values ($1, $2, '0500', $3, coalesce($4::timestamp, now()))",
                agent, customer, status, loaded);
        }

        /// <summary>
        /// Reads a server label's text by its rendered client id. When the label is absent, the
        /// failed match's group is empty, so the result is an empty string and no exception is
        /// thrown.
        /// </summary>
        static string Label(Browser browser, string id)
        {
            return Regex.Match(browser.Html, "id=\"ctl00_MainContent_" + id + "\">([^<]*)<").Groups[1].Value;
        }

        [Fact]
        public void DashboardShowsTheAgentsCountsAndComplaints()
        {
            string agent = Db.User("Agent");
            Complaint(agent, "Cust Open", "Open");
            Complaint(agent, "Cust Closed", "Closed");
            Complaint(Db.Unique("other"), "Cust Other", "Open");
            var browser = new Browser();
            browser.SignIn(agent, "pw");
            browser.Get("Complaint/DashBoard.aspx");
            // The three labels read as total, Open and Closed for the signed-in agent only. Two
            // rows, one of them Open and one Closed, give "2 1 1", and the other agent's Open row
            // is not counted.
            Assert.Equal("2 1 1", Label(browser, "lblDials") + " " + Label(browser, "lblNew") + " " + Label(browser, "lblMeeting"));
            Assert.Contains("Cust Open", browser.Html);
            Assert.Contains("Cust Closed", browser.Html);
            Assert.DoesNotContain("Cust Other", browser.Html);
        }

        [Fact]
        public void DashboardRangeAndSearchNarrowTheList()
        {
            string agent = Db.User("Agent");
            Complaint(agent, "Cust January", "Open", "2024-01-10");
            Complaint(agent, "Cust March", "Closed", "2024-03-05");
            Complaint(agent, "Cust March Two", "Closed", "2024-03-06");
            var browser = new Browser();
            browser.SignIn(agent, "pw");
            browser.Get("Complaint/DashBoard.aspx");
            // Only the two rows loaded inside the posted range remain, and both are Closed, hence
            // "2 0 2". The first row falls outside the range and leaves the list.
            browser.Post("btndaterange", ("txtrangestart", "2024-03-01"), ("txtrangeend", "2024-03-31"));
            Assert.Equal("2 0 2", Label(browser, "lblDials") + " " + Label(browser, "lblNew") + " " + Label(browser, "lblMeeting"));
            Assert.Contains("Cust March", browser.Html);
            Assert.DoesNotContain("Cust January", browser.Html);
            // The search narrows the current range's list, and "Two" matches only the third
            // customer.
            browser.Post("btnSearch", ("txtSearch", "Two"));
            Assert.Contains("Cust March Two", browser.Html);
            // The "<" anchors the name to the end of its cell. Without it, "Cust March" would also
            // match inside "Cust March Two" and the check could never pass.
            Assert.DoesNotContain("Cust March<", browser.Html);
            // A range with no rows shows zeros in all three labels rather than blanks.
            browser.Post("btndaterange", ("txtrangestart", "2025-03-01"), ("txtrangeend", "2025-03-31"));
            Assert.Equal("0 0 0", Label(browser, "lblDials") + " " + Label(browser, "lblNew") + " " + Label(browser, "lblMeeting"));
        }

        [Fact]
        public void DashboardSortingTogglesAndPagingPages()
        {
            string agent = Db.User("Agent");
            // Eleven rows are inserted from Cust 20 down to Cust 10, so only sorting can put Cust
            // 10 first. Every number has two digits, so text order equals numeric order.
            for (int i = 20; i >= 10; i--) Complaint(agent, "Cust " + i, "Open");
            var browser = new Browser();
            browser.SignIn(agent, "pw");
            browser.Get("Complaint/DashBoard.aspx");
            // The first sort postback puts Cust 20 first, and the same postback again reverses the
            // order.
            browser.PostBack("GVSearch", "Sort$customer_name");
            Assert.Equal("Cust 20", Regex.Match(browser.Html, @"Cust \d+").Value);
            browser.PostBack("GVSearch", "Sort$customer_name");
            Assert.Equal("Cust 10", Regex.Match(browser.Html, @"Cust \d+").Value);
            // With eleven rows, page 2 should hold only the last row of the ascending order, Cust
            // 20, which means ten rows per page.
            browser.PostBack("GVSearch", "Page$2");
            Assert.Contains("Cust 20", browser.Html);
            Assert.DoesNotContain("Cust 19", browser.Html);
        }

        [Fact]
        public void DashboardOfTheDiallersAgentOpensTheComplaint()
        {
            string agent = Db.Unique("agent");
            Complaint(agent, "Cust Dialler", "Open");
            var browser = new Browser();
            // No sign-in here: the agent comes only from the query string.
            browser.Get("Complaint/DashBoard.aspx?AgentName=" + agent);
            Assert.Contains("Cust Dialler", browser.Html);
            browser.PostBack("lnkSrNo");
            Assert.StartsWith("/Complaint/Default.aspx?sn=", browser.Redirects[0]);
            Assert.Contains("&agent=" + agent + "&RedirectUr=http%3a%2f%2f", browser.Redirects[0]);
        }

        [Fact]
        public void AppointmentSearchByThePlateChosen()
        {
            string plate = Db.Unique("P");
            Db.Execute("insert into tbl_Appointment (Name, PhoneNumber, Plate, VIN) values ('Plate Owner', '0501', $1, 'V1')", plate);
            Db.Execute("insert into tbl_Appointment (Name, PhoneNumber, Plate, VIN) values ('Someone Else', '0502', 'X1', 'V2')");
            var browser = new Browser();
            browser.Get("Complaint/Search.aspx");
            // Both the radio choice and the text are posted. The other row's plate differs, so it
            // must not be listed.
            browser.Post("btnSubmit", ("rdlCheck", "Plate"), ("txtSearchh", plate));
            Assert.Contains("Plate Owner", browser.Html);
            Assert.DoesNotContain("Someone Else", browser.Html);
        }

        [Fact]
        public void AppointmentRowOpensAfterTheSessionEnded()
        {
            string plate = Db.Unique("P"), agent = Db.User("Agent");
            Db.Execute("insert into tbl_Appointment (Name, PhoneNumber, Plate) values ('Late Owner', '0503', $1)", plate);
            var browser = Browser.SignedIn(agent);
            browser.Get("Complaint/Search.aspx");
            browser.Post("btnSubmit", ("rdlCheck", "Plate"), ("txtSearchh", plate));
            // The result page is kept, Login.aspx is then visited to end the session, and the old
            // HTML and URL are put back. The row link is therefore posted from a stale page, and
            // the redirect must still name the agent under the key "Agent".
            string html = browser.Html;
            browser.Get("Login.aspx");
            browser.Html = html;
            browser.Url = new System.Uri(Browser.Root, "Complaint/Search.aspx");
            browser.PostBack("lnkSrNo");
            Assert.Contains("&Agent=" + agent + "&RedirectUr=", browser.Redirects[0]);
        }

        [Fact]
        public void AppointmentSearchAsksForWhatIsMissing()
        {
            var browser = new Browser();
            browser.Get("Complaint/Search.aspx");
            // Omitting the radio gives one message, and choosing a radio with empty text gives
            // another.
            browser.Post("btnSubmit", ("txtSearchh", "x"));
            Assert.Contains("Please check radio buttons", browser.Html);
            browser.Post("btnSubmit", ("rdlCheck", "VIN"), ("txtSearchh", ""));
            Assert.Contains("Please enter search detail", browser.Html);
        }
    }
}
